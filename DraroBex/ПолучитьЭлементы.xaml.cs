using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a получитьэлементы block at the end of the current branch.
    /// </summary>
    public partial class ПолучитьЭлементы : Window
    {
        public ПолучитьЭлементы(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
            КнопкиКонструктора.СписокКоллекцийИниц(comboBoxVarEls);
        }

        //добавление блока получения элементов
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            string key = comboBoxVarEls.SelectedItem == null ? "" : ((ProjectData)comboBoxVarEls.SelectedItem).key;
            EventWriter.Добавить(new XElement("получитьэлементы", new XAttribute("имя", key), new XAttribute("xpath", textBoxGetEls.Text)), null);
            Close();
        }
    }
}
