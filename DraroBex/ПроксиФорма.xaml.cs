using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a proxy block at the end of the current branch.
    /// </summary>
    public partial class ПроксиФорма : Window
    {
        public ПроксиФорма(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока смены прокси
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("прокси", new XAttribute("индекс", textBoxProxyIndex.Text)), null);
            Close();
        }
    }
}
