using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds an add-tab block at the end of the current branch.
    /// </summary>
    public partial class ДобавитьВкладку : Window
    {
        public ДобавитьВкладку(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока добавления вкладки
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("добавитьвкладку", new XAttribute("url", textBoxAddTab.Text)), null);
            Close();
        }
    }
}
