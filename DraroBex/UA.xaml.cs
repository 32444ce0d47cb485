using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a user-agent block at the end of the current branch.
    /// </summary>
    public partial class UA : Window
    {
        public UA(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока юзерагента
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("юзерагент", new XAttribute("юа", textBoxUA.Text)), null);
            Close();
        }
    }
}
