/*
 * The program's window: opens the project file named on the command line and shows the
 * constructor panel over it. RefreshEditors redraws the panel and writes the project back.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml.Linq;

namespace DraroBex
{
    public class MainWindow : Window
    {
        public static XDocument doc;
        /// <summary>Id of the block selected in the tree.</summary>
        public static string current_id;
        /// <summary>The project file's name without extension.</summary>
        public string CurrentProjectID;
        public Аргументы args = new Аргументы();
        public КнопкиКонструктора конструктор;
        string путь;

        public class Аргументы
        {
            /// <summary>The project's variables by name, with their values.</summary>
            public Dictionary<string, string> vars = new Dictionary<string, string>();
        }

        public MainWindow(string путь)
        {
            this.путь = путь;
            if (!File.Exists(путь))
            {
                new XDocument(new XElement("project", new XElement("events"))).Save(путь);
            }
            doc = XDocument.Load(путь);
            CurrentProjectID = Path.GetFileNameWithoutExtension(путь);
            Title = CurrentProjectID;
            ОбновитьПеременные();
            конструктор = new КнопкиКонструктора(this);
            Content = конструктор;
        }

        public void RefreshEditors()
        {
            ОбновитьПеременные();
            конструктор.RefreshTree();
            конструктор.DataGridVarsInit();
            doc.Save(путь);
        }

        void ОбновитьПеременные()
        {
            args.vars.Clear();
            foreach (ProjectData var in BXMLData.GetProjectVars(doc))
            {
                args.vars[var.key] = var.value;
            }
        }
    }
}
