/*
 * Reads and writes the project's data in MainWindow.doc. Variables are kept under the root as
 * <переменные><переменная тип="1" имя="x" значение="5"/></переменные>, clients as
 * <клиенты><клиент логин="..."/></клиенты>, and an интерфейс block lists its variables as
 * переменная children of the same form. Type codes: 0 Строка, 1 Число, 2 Файл, 3 Куки,
 * 4 Список, 5 Коллекция.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace DraroBex
{
    public static class BXMLData
    {
        public static ObservableCollection<ProjectData> GetProjectVars(XDocument doc)
        {
            return Переменные(doc.Root.Element("переменные"));
        }

        public static ObservableCollection<ProjectData> GetProjectVarsWithoutFiles(XDocument doc)
        {
            return Переменные(doc, "0", "1", "3", "4", "5");
        }

        public static ObservableCollection<ProjectData> GetIntProjectVars(XDocument doc)
        {
            return Переменные(doc, "1");
        }

        public static ObservableCollection<ProjectData> ПолучитьСписокФайлов(XDocument doc)
        {
            return Переменные(doc, "2");
        }

        public static ObservableCollection<ProjectData> ПолучитьСписокКуки(XDocument doc)
        {
            return Переменные(doc, "3");
        }

        public static ObservableCollection<ProjectData> ПолучитьСписокПеребора(XDocument doc)
        {
            return Переменные(doc, "2", "4", "5");
        }

        public static ObservableCollection<ProjectData> GetCollectionsProjectVars(XDocument doc)
        {
            return Переменные(doc, "5");
        }

        public static ObservableCollection<ProjectData> ПолучитьСписокЭлементов(XDocument doc)
        {
            return Переменные(doc, "5");
        }

        /// <summary>Writes the whole list under the root in place of the variables kept there.</summary>
        public static void SaveVarsToFile(IEnumerable<ProjectData> vars, XDocument doc)
        {
            ЗаписатьПеременные(ЭлементКорня(doc, "переменные"), vars);
        }

        public static ObservableCollection<ProjectData> ПолучитьПеременныеИнтерфейса(XElement el)
        {
            return Переменные(el);
        }

        /// <summary>Writes the list into the интерфейс block in place of the old one.</summary>
        public static void ОбновитьИнтерфейс(XElement el, IEnumerable<ProjectData> list)
        {
            ЗаписатьПеременные(el, list);
        }

        public static ObservableCollection<Клиент> GetUsers(XDocument doc)
        {
            XElement клиенты = doc.Root.Element("клиенты");
            if (клиенты == null) return new ObservableCollection<Клиент>();
            return new ObservableCollection<Клиент>(клиенты.Elements("клиент")
                .Select(el => new Клиент { логин = SafeAccess.GetXMLValue(el.Attribute("логин")) }));
        }

        public static void СохранитьКлиентов(IEnumerable<Клиент> clients, XDocument doc)
        {
            ЭлементКорня(doc, "клиенты").ReplaceNodes(clients.Select(c => new XElement("клиент", new XAttribute("логин", c.логин ?? ""))));
        }

        /// <summary>Turns list access off: статусдоступа/@статус becomes "0".</summary>
        public static void СбросДоступа(XDocument doc)
        {
            ЭлементКорня(doc, "статусдоступа").SetAttributeValue("статус", "0");
        }

        /// <summary>The root's child of that name, added first when the root has none.</summary>
        public static XElement ЭлементКорня(XDocument doc, string name)
        {
            if (doc.Root.Element(name) == null)
            {
                doc.Root.Add(new XElement(name));
            }
            return doc.Root.Element(name);
        }

        static ObservableCollection<ProjectData> Переменные(XDocument doc, params string[] types)
        {
            return new ObservableCollection<ProjectData>(GetProjectVars(doc).Where(v => types.Contains(v.type)));
        }

        static ObservableCollection<ProjectData> Переменные(XElement parent)
        {
            if (parent == null) return new ObservableCollection<ProjectData>();
            return new ObservableCollection<ProjectData>(parent.Elements("переменная").Select(el => new ProjectData(
                SafeAccess.GetXMLValue(el.Attribute("тип")),
                SafeAccess.GetXMLValue(el.Attribute("имя")),
                SafeAccess.GetXMLValue(el.Attribute("значение")))));
        }

        static void ЗаписатьПеременные(XElement parent, IEnumerable<ProjectData> vars)
        {
            parent.Elements("переменная").Remove();
            parent.Add(vars.Select(v => new XElement("переменная",
                new XAttribute("тип", v.type ?? ""),
                new XAttribute("имя", v.key ?? ""),
                new XAttribute("значение", v.value ?? ""))).ToList());
        }
    }
}
