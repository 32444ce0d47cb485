using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a write-to-file block after the block handed in or at the end of the current branch.
    /// </summary>
    public partial class ЗаписатьВФайл : Window
    {
        string id;

        public ЗаписатьВФайл(MainWindow f, string id)
        {
            InitializeComponent();
            Owner = f;
            this.id = id;
            f.конструктор.СписокФайловИниц(comboBoxWriteFile);
        }

        //выбор файла в поле пути
        private void setWriteFileValue_Click(object sender, RoutedEventArgs e)
        {
            // As on the tab, the path is the chosen file variable's value, and nothing changes
            // while no file is chosen.
            if (comboBoxWriteFile.SelectedValue == null) return;
            textBoxWriteFilePath.Text = comboBoxWriteFile.SelectedValue.ToString();
        }

        //добавление блока записи в файл
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            EventWriter.Добавить(new XElement("записатьвфайлтекст",
                new XAttribute("путь", textBoxWriteFilePath.Text),
                new XAttribute("текст", textBoxWriteFile.Text)), id);
            Close();
        }
    }
}
