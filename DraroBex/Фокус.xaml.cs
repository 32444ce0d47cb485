using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a DomFocus block, after the block handed in or at the end of the current branch.
    /// </summary>
    public partial class Фокус : Window
    {
        string id;

        public Фокус(MainWindow f, string id)
        {
            InitializeComponent();
            Owner = f;
            this.id = id;
        }

        //добавление блока фокуса
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("DomFocus", new XAttribute("xpath", textBoxFocusXpath.Text)), id);
            Close();
        }
    }
}
