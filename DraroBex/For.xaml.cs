using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    /// <summary>
    /// Adds a For block over a numeric variable, after the block handed in or at the end of the
    /// current branch.
    /// </summary>
    public partial class For : Window
    {
        string id;

        public For(MainWindow f, string id)
        {
            InitializeComponent();
            Owner = f;
            this.id = id;
            КнопкиКонструктора.СписокЧисловыхПеременныхИниц(comboBoxCounter);
        }

        //добавление блока цикла
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            // The start value is kept in an attribute named by the counter, so a counter is needed.
            if (comboBoxCounter.SelectedItem == null) return;
            string key = ((ProjectData)comboBoxCounter.SelectedItem).key;
            EventWriter.Добавить(new XElement("For", new XAttribute("countName", key),
                new XAttribute(key, numControlBeginFor.Text),
                new XAttribute("end", numControlEndFor.Text),
                new XAttribute("step", numControlStepFor.Text)), id);
            Close();
        }
    }
}
