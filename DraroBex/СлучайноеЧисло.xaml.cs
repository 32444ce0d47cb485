using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a random-number block at the end of the current branch.
    /// </summary>
    public partial class СлучайноеЧисло : Window
    {
        public СлучайноеЧисло(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока случайного числа
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("рандом",
                new XAttribute("переменная", textBoxRandomVar.Text),
                new XAttribute("мин", textBoxRandomMin.Text),
                new XAttribute("макс", textBoxRandomMax.Text)), null);
            Close();
        }
    }
}
