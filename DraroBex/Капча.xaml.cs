using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a разгадкакапчи block, after the block handed in or at the end of the current branch.
    /// </summary>
    public partial class Капча : Window
    {
        string id;

        public Капча(MainWindow f, string id)
        {
            InitializeComponent();
            Owner = f;
            this.id = id;
            КнопкиКонструктора.СписокПеременныхИниц(comboBoxCaptchaVar);
        }

        //добавление блока разгадки капчи
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            string key = comboBoxCaptchaVar.SelectedItem == null ? "" : ((ProjectData)comboBoxCaptchaVar.SelectedItem).key;
            EventWriter.Добавить(new XElement("разгадкакапчи", new XAttribute("xpath", textBoxCaptchaXpath.Text), new XAttribute("переменная", key)), id);
            Close();
        }
    }
}
