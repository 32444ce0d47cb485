/*
 * Adds blocks to MainWindow.doc. New blocks go at the end of the current branch: project/events
 * until SetParent makes a container (если, For, перебор) the branch, and ExitCycle leaves it for
 * the container's parent. A block handed an id that names a block goes right after that block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace DraroBex
{
    public static class EventWriter
    {
        /// <summary>Id of the container that new blocks go into; null for project/events.</summary>
        static string родитель;

        /// <summary>
        /// Gives the block a fresh id and puts it right after the block whose id is handed, or at
        /// the end of the current branch when no block has that id.
        /// </summary>
        public static void Добавить(XElement блок, string id)
        {
            блок.SetAttributeValue("id", НовыйID());
            XElement после = id == null ? null : Блок(id);
            if (после != null)
            {
                после.AddAfterSelf(блок);
            }
            else
            {
                Ветка().Add(блок);
            }
        }

        public static void SetParent(string id, MainWindow f)
        {
            родитель = id;
            f.RefreshEditors();
        }

        /// <summary>Leaves the current container: the next blocks come after it.</summary>
        public static void ExitCycle(MainWindow f)
        {
            XElement выше = Ветка().Parent;
            родитель = выше.Attribute("id") == null ? null : выше.Attribute("id").Value;
        }

        public static void CloseTab(MainWindow f)
        {
            Добавить(new XElement("закрытьвкладку"), null);
        }

        public static void УдалитьКуки(MainWindow f)
        {
            Добавить(new XElement("УдалитьКуки"), null);
        }

        public static void Break(MainWindow f)
        {
            Добавить(new XElement("break"), null);
        }

        public static void Continue(MainWindow f)
        {
            Добавить(new XElement("continue"), null);
        }

        public static void Конец(MainWindow f)
        {
            Добавить(new XElement("конец"), null);
        }

        /// <summary>Each id that repeats gets a fresh one; its first holder keeps it.</summary>
        public static void Уникализировать2()
        {
            HashSet<string> ids = new HashSet<string>();
            foreach (XElement el in MainWindow.doc.Descendants().ToList())
            {
                string id = SafeAccess.GetXMLValue(el.Attribute("id"));
                if (id == "") continue;
                if (!ids.Add(id))
                {
                    el.SetAttributeValue("id", НовыйID());
                    ids.Add(el.Attribute("id").Value);
                }
            }
        }

        static XElement Блок(string id)
        {
            return MainWindow.doc.Descendants().FirstOrDefault(el => SafeAccess.GetXMLValue(el.Attribute("id")) == id);
        }

        static XElement Ветка()
        {
            XElement контейнер = родитель == null ? null : Блок(родитель);
            return контейнер ?? MainWindow.doc.Root.Element("events");
        }

        static string НовыйID()
        {
            HashSet<string> ids = new HashSet<string>(MainWindow.doc.Descendants().Select(el => SafeAccess.GetXMLValue(el.Attribute("id"))));
            int n = 1;
            while (ids.Contains(n.ToString())) n++;
            return n.ToString();
        }
    }
}
