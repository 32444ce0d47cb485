using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a GoToUrl block at the end of the current branch.
    /// </summary>
    public partial class ПереходКUrl : Window
    {
        public ПереходКUrl(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока перехода по url
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("GoToUrl", new XAttribute("url", textBoxUrl.Text)), null);
            Close();
        }
    }
}
