using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds an expression block at the end of the current branch.
    /// </summary>
    public partial class Арифметика : Window
    {
        public Арифметика(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока выражения
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("выражение", new XAttribute("значение", textBoxExpression.Text)), null);
            Close();
        }
    }
}
