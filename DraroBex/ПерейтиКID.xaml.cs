using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a перейтикid block, after the block handed in or at the end of the current branch.
    /// </summary>
    public partial class ПерейтиКID : Window
    {
        string id;

        public ПерейтиКID(MainWindow f, string id)
        {
            InitializeComponent();
            Owner = f;
            this.id = id;
        }

        //добавление блока перехода к id
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("перейтикid", new XAttribute("id_", textBoxGoToId.Text)), id);
            Close();
        }
    }
}
