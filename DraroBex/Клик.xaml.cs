using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a Click block, one child per step, after the block handed in or at the end of the
    /// current branch.
    /// </summary>
    public partial class Клик : Window
    {
        string id;

        public Клик(MainWindow f, string id)
        {
            InitializeComponent();
            Owner = f;
            this.id = id;
            f.конструктор.СписокЭлементовИниц(comboBoxClick);
        }

        //добавление блока клика
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            // As on the Click tab, every step gets the chosen element, or "" when none is chosen.
            string key = comboBoxClick.SelectedItem == null ? "" : ((ProjectData)comboBoxClick.SelectedItem).key;
            EventWriter.Добавить(new XElement("Click", new XAttribute("text", textBoxText.Text),
                Шаг("mousedown", textBoxMousedown.Text, key),
                Шаг("focus", textBoxFocus.Text, key),
                Шаг("mouseup", textBoxMouseup.Text, key),
                Шаг("click", textBoxClick.Text, key)), id);
            Close();
        }

        static XElement Шаг(string type, string xpath, string key)
        {
            return new XElement("событие", new XAttribute("type", type), new XAttribute("xpath", xpath), new XAttribute("элемент", key));
        }
    }
}
