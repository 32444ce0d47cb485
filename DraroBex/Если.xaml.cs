using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds an если block with its condition at the end of the current branch.
    /// </summary>
    public partial class Если : Window
    {
        public Если(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока если
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("если", new XAttribute("если", textBoxIf.Text)), null);
            Close();
        }
    }
}
