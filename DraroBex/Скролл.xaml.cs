using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a скролить block at the end of the current branch.
    /// </summary>
    public partial class Скролл : Window
    {
        public Скролл(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока скролла
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            // Stored as a whole number, since the Scroll tab reads it back with int.Parse.
            EventWriter.Добавить(new XElement("скролить", new XAttribute("скролл", ((int)(numControlScroll.Value ?? 0)).ToString())), null);
            Close();
        }
    }
}
