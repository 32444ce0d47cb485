using System.Windows;

namespace DraroBex
{
    /// <summary>
    /// Lists the server's subscriptions and adds the project to the chosen one.
    /// </summary>
    public partial class Подписки : Window
    {
        MainWindow f;

        public Подписки(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
            this.f = f;
            foreach (string name in API.GetSubscriptions())
            {
                listBoxSubscriptions.Items.Add(name);
            }
        }

        //добавление проекта в подписку
        private void buttonChoose_Click(object sender, RoutedEventArgs e)
        {
            if (listBoxSubscriptions.SelectedItem == null) return;
            string name = listBoxSubscriptions.SelectedItem.ToString();
            API.AddProjectToSubscribe(name, f.CurrentProjectID);
            f.конструктор.labelSubscribe.Content = "Состоит в подписке: " + name;
            Close();
        }
    }
}
