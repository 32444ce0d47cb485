using System.Windows;

namespace DraroBex
{
    /// <summary>
    /// Lists the server's categories and puts the project in the chosen one.
    /// </summary>
    public partial class ВыборКатегории : Window
    {
        MainWindow f;

        public ВыборКатегории(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
            this.f = f;
            foreach (string name in API.GetCategories())
            {
                listBoxCategories.Items.Add(name);
            }
        }

        //выбор категории проекта
        private void buttonChoose_Click(object sender, RoutedEventArgs e)
        {
            if (listBoxCategories.SelectedItem == null) return;
            string name = listBoxCategories.SelectedItem.ToString();
            API.SetCategory(name, f);
            f.конструктор.labelCat.Content = "Категория: " + name;
            Close();
        }
    }
}
