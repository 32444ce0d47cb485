using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a switch-tab block at the end of the current branch.
    /// </summary>
    public partial class ПереключитьВкладку : Window
    {
        public ПереключитьВкладку(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока переключения вкладки
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("переключитьвкладку", new XAttribute("номер", textBoxChangeTab.Text)), null);
            Close();
        }
    }
}
