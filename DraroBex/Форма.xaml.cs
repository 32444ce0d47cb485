using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a форма block at the end of the current branch.
    /// </summary>
    public partial class Форма : Window
    {
        public Форма(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока формы
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("форма", new XAttribute("xpath", textBoxFormXpath.Text),
                new XAttribute("тип", textBoxFormType.Text),
                new XAttribute("значение", textBoxFormValue.Text)), null);
            Close();
        }
    }
}
