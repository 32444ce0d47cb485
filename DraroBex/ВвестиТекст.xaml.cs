using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a set_input block, after the block handed in or at the end of the current branch.
    /// </summary>
    public partial class ВвестиТекст : Window
    {
        string id;

        public ВвестиТекст(MainWindow f, string id)
        {
            InitializeComponent();
            Owner = f;
            this.id = id;
        }

        //добавление блока ввода текста
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("set_input", new XAttribute("xpath", textBoxInputXpath.Text), new XAttribute("value", textBoxInputText.Text)), id);
            Close();
        }
    }
}
