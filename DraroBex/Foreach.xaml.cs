using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a перебор block over a list, after the block handed in or at the end of the current
    /// branch.
    /// </summary>
    public partial class Foreach : Window
    {
        string id;

        public Foreach(MainWindow f, string id)
        {
            InitializeComponent();
            Owner = f;
            this.id = id;
            f.конструктор.СписокПеребораИниц(comboBoxForeachFiles);
            КнопкиКонструктора.СписокПеременныхБезФайловИниц(comboBoxVarName);
        }

        //добавление блока перебора
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            // As on the Foreach tab, the list is stored as a {*key*} reference.
            string путь = comboBoxForeachFiles.SelectedItem == null ? "" : "{*" + ((ProjectData)comboBoxForeachFiles.SelectedItem).key + "*}";
            string key = comboBoxVarName.SelectedItem == null ? "" : ((ProjectData)comboBoxVarName.SelectedItem).key;
            EventWriter.Добавить(new XElement("перебор", new XAttribute("путь", путь), new XAttribute("переменная", key)), id);
            Close();
        }
    }
}
