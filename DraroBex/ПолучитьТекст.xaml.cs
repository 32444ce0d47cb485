using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a получитьтекст block at the end of the current branch.
    /// </summary>
    public partial class ПолучитьТекст : Window
    {
        public ПолучитьТекст(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
            КнопкиКонструктора.СписокПеременныхИниц(comboBoxGetTextVar);
        }

        //добавление блока получения текста
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            string key = comboBoxGetTextVar.SelectedItem == null ? "" : ((ProjectData)comboBoxGetTextVar.SelectedItem).key;
            EventWriter.Добавить(new XElement("получитьтекст", new XAttribute("xpath", textBoxXpathGetText.Text), new XAttribute("переменная", key)), null);
            Close();
        }
    }
}
