using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a create-file block at the end of the current branch.
    /// </summary>
    public partial class СоздатьФайл : Window
    {
        public СоздатьФайл(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
        }

        //добавление блока создания файла
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("создатьфайл", new XAttribute("путь", textBoxFilePath.Text)), null);
            Close();
        }
    }
}
