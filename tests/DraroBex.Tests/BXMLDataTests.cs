/*
 * Checks how BXMLData reads and writes project variables, interface variables and clients inside
 * an XDocument, and also covers Runner.GetTypeOfVar and SafeAccess.GetXMLValue. Проект builds a
 * document holding one variable of each type "0" to "5", written by SaveVarsToFile. The tests then
 * read filtered lists back and compare their keys in order.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace DraroBex.Tests
{
    public class BXMLDataTests
    {
        static XDocument Проект()
        {
            var doc = new XDocument(new XElement("project", new XElement("events")));
            // The arguments are type, key and value, as the saved[5] assertions below confirm.
            BXMLData.SaveVarsToFile(new[]
            {
                new ProjectData("0", "s", "a"), new ProjectData("1", "n", "5"), new ProjectData("2", "file", "c:/f.txt"),
                new ProjectData("3", "cookie", ""), new ProjectData("4", "list", ""), new ProjectData("5", "coll", ""),
            }, doc);
            return doc;
        }

        static string[] Ключи(ObservableCollection<ProjectData> vars) => vars.Select(v => v.key).ToArray();

        [Fact]
        public void EachListReturnsTheVariablesOfItsTypesInDocumentOrder()
        {
            var doc = Проект();
            // The full list keeps document order. The lists below pick by type: for example,
            // ПолучитьСписокПеребора takes the variables of types 2, 4 and 5, which are file, list
            // and coll.
            Assert.Equal(new[] { "s", "n", "file", "cookie", "list", "coll" }, Ключи(BXMLData.GetProjectVars(doc)));
            Assert.Equal(new[] { "s", "n", "cookie", "list", "coll" }, Ключи(BXMLData.GetProjectVarsWithoutFiles(doc)));
            Assert.Equal(new[] { "n" }, Ключи(BXMLData.GetIntProjectVars(doc)));
            Assert.Equal(new[] { "file" }, Ключи(BXMLData.ПолучитьСписокФайлов(doc)));
            Assert.Equal(new[] { "cookie" }, Ключи(BXMLData.ПолучитьСписокКуки(doc)));
            Assert.Equal(new[] { "file", "list", "coll" }, Ключи(BXMLData.ПолучитьСписокПеребора(doc)));
            Assert.Equal(new[] { "coll" }, Ключи(BXMLData.GetCollectionsProjectVars(doc)));
            Assert.Equal(new[] { "coll" }, Ключи(BXMLData.ПолучитьСписокЭлементов(doc)));
        }

        [Fact]
        public void ListsOfAProjectWithoutVariablesAreEmpty()
        {
            var doc = new XDocument(new XElement("project", new XElement("events")));
            Assert.Empty(BXMLData.GetProjectVars(doc));
            Assert.Empty(BXMLData.ПолучитьСписокПеребора(doc));
            // A document with no clients gives an empty user list, not an error.
            Assert.Empty(BXMLData.GetUsers(doc));
        }

        [Fact]
        public void SaveVarsToFile_LandsAddedEditedAndDeletedRows()
        {
            var doc = Проект();
            var vars = BXMLData.GetProjectVars(doc);
            // The new row goes last, the first row is edited in place, and RemoveAt(1) drops n.
            vars.Add(new ProjectData("1", "added", "7"));
            vars[0].value = "edited";
            vars.RemoveAt(1);

            BXMLData.SaveVarsToFile(vars, doc);

            var saved = BXMLData.GetProjectVars(doc);
            // n is gone and added sits last, so saving replaces the stored variables with the
            // collection as given instead of merging into them.
            Assert.Equal(new[] { "s", "file", "cookie", "list", "coll", "added" }, Ключи(saved));
            Assert.Equal("edited", saved[0].value);
            Assert.Equal(new[] { "1", "7" }, new[] { saved[5].type, saved[5].value });
        }

        [Fact]
        public void GetTypeOfVar_GivesTheTypeOfTheNamedVariable()
        {
            // GetTypeOfVar reads the static MainWindow.doc and takes the name in its "{*key*}"
            // form. An unknown name gives "".
            MainWindow.doc = Проект();
            Assert.Equal("5", Runner.GetTypeOfVar("{*coll*}"));
            Assert.Equal("", Runner.GetTypeOfVar("{*missing*}"));
        }

        [Fact]
        public void InterfaceVariables_RoundTripAndReplaceTheOldList()
        {
            var block = new XElement("интерфейс", new XAttribute("id", "1"));
            BXMLData.ОбновитьИнтерфейс(block, new[] { new ProjectData("0", "old", "") });
            // The second call must replace the old list, not append to it.
            BXMLData.ОбновитьИнтерфейс(block, new[] { new ProjectData("0", "a", "x"), new ProjectData("1", "b", "2") });

            var list = BXMLData.ПолучитьПеременныеИнтерфейса(block);
            Assert.Equal(new[] { "a", "b" }, Ключи(list));
            Assert.Equal("2", list[1].value);
            // The block's own attributes survive the rewrite.
            Assert.Equal("1", block.Attribute("id").Value);
        }

        [Fact]
        public void Clients_RoundTripAndAccessIsReset()
        {
            var doc = Проект();
            BXMLData.СохранитьКлиентов(new[] { new Клиент { логин = "first" } }, doc);
            // As with variables, the second save replaces the first client list.
            BXMLData.СохранитьКлиентов(new[] { new Клиент { логин = "ivan" }, new Клиент { логин = "petr" } }, doc);
            Assert.Equal(new[] { "ivan", "petr" }, BXMLData.GetUsers(doc).Select(c => c.логин));

            doc.Root.Add(new XElement("статусдоступа", new XAttribute("статус", "1")));
            // СбросДоступа is expected to set an existing статусдоступа back to "0".
            BXMLData.СбросДоступа(doc);
            Assert.Equal("0", doc.Root.Element("статусдоступа").Attribute("статус").Value);
        }

        [Fact]
        public void GetXMLValue_OfAMissingAttributeIsEmpty()
        {
            // XElement.Attribute returns null for a missing attribute, so this checks that
            // GetXMLValue turns null into "".
            Assert.Equal("", SafeAccess.GetXMLValue(new XElement("a").Attribute("b")));
        }
    }
}
