using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a JavaScript block at the end of the current branch.
    /// </summary>
    public partial class JS : Window
    {
        public JS(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока js
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("js", new XAttribute("код", textBoxJSCode.Text)), null);
            Close();
        }
    }
}
