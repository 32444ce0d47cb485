using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a set-cookies block after the block handed in or at the end of the current branch.
    /// </summary>
    public partial class УстановитьКуки : Window
    {
        string id;

        public УстановитьКуки(MainWindow f, string id)
        {
            InitializeComponent();
            Owner = f;
            this.id = id;
            f.конструктор.СписокКукиИниц(comboBoxSetSetCookiesTab);
        }

        //выбор файла куки в поле пути
        private void comboBoxSetSetCookiesTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxSetSetCookiesTab.SelectedItem == null) return;
            // As on the tab, the pick becomes a "{*key*}" path and the selection is cleared.
            textBoxCookiesPath.Text = "{*" + ((ProjectData)comboBoxSetSetCookiesTab.SelectedItem).key + "*}";
            comboBoxSetSetCookiesTab.SelectedIndex = -1;
        }

        //добавление блока установки куки
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("установитькуки",
                new XAttribute("путь", textBoxCookiesPath.Text),
                new XAttribute("индекс", textBoxCookiesIndex.Text)), id);
            Close();
        }
    }
}
