using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a string-processing block at the end of the current branch.
    /// </summary>
    public partial class ОбработкаСтрок : Window
    {
        public ОбработкаСтрок(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
            КнопкиКонструктора.СписокПеременныхИниц(comboBoxVars);
            // The same functions as the tab's list; an item cannot sit in two combos, so each is copied.
            foreach (ComboBoxItem item in f.конструктор.comboBox2.Items)
            {
                comboBox2.Items.Add(new ComboBoxItem { Content = item.Content });
            }
        }

        //выдача значений переменных в поле строки
        private void comboBoxVars_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxVars.SelectedItem != null)
                textBoxStrPr.Text += "{*" + ((ProjectData)comboBoxVars.SelectedItem).key + "*}";
        }

        //выдача значений списка функций
        private void comboBox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            textBoxStrPr.Text += ((ComboBoxItem)comboBox2.SelectedItem).Content;
        }

        //добавление блока обработки строки
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("обработкастроки", new XAttribute("значение", textBoxStrPr.Text)), null);
            Close();
        }
    }
}
