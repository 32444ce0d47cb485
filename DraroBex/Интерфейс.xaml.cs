using System.Collections.ObjectModel;
using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds an interface block, listing the chosen variables, at the end of the current branch.
    /// </summary>
    public partial class Интерфейс : Window
    {
        ObservableCollection<ProjectData> списокПеременныхИнтерфейса = new ObservableCollection<ProjectData>();

        public Интерфейс(MainWindow f)
        {
            InitializeComponent();
            Owner = f;
            dataGridInterface.ItemsSource = списокПеременныхИнтерфейса;
            КнопкиКонструктора.СписокПеременныхИниц(comboBoxInterface);
        }

        //добавление переменной в список интерфейса
        private void buttonAddItemInterface_Click(object sender, RoutedEventArgs e)
        {
            if (comboBoxInterface.SelectedItem == null) return;
            списокПеременныхИнтерфейса.Add((ProjectData)comboBoxInterface.SelectedItem);
        }

        //добавление блока интерфейса
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            XElement блок = new XElement("интерфейс");
            BXMLData.ОбновитьИнтерфейс(блок, списокПеременныхИнтерфейса);
            EventWriter.Добавить(блок, null);
            Close();
        }
    }
}
