using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a message block at the end of the current branch.
    /// </summary>
    public partial class Сообщение : Window
    {
        public Сообщение(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока сообщения
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("сообщение", new XAttribute("тело", textBoxMessage.Text)), null);
            Close();
        }
    }
}
