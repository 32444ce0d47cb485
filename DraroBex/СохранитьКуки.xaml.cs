using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a save-cookies block after the block handed in or at the end of the current branch.
    /// </summary>
    public partial class СохранитьКуки : Window
    {
        string id;

        public СохранитьКуки(MainWindow f, string id)
        {
            InitializeComponent();
            Owner = f;
            this.id = id;
            f.конструктор.СписокКукиИниц(comboBoxSaveCookies);
        }

        //добавление блока сохранения куки
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            // As on the save-cookies tab, the chosen cookie variable is stored as "{*key*}".
            string путь = comboBoxSaveCookies.SelectedItem == null ? "" : "{*" + ((ProjectData)comboBoxSaveCookies.SelectedItem).key + "*}";
            EventWriter.Добавить(new XElement("сохранитькуки", new XAttribute("путь", путь)), id);
            Close();
        }
    }
}
