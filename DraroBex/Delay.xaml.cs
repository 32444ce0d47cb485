using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a Delay block at the end of the current branch.
    /// </summary>
    public partial class Delay : Window
    {
        public Delay(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока задержки
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("Delay", new XAttribute("delay", textBoxDelay.Text)), null);
            Close();
        }
    }
}
