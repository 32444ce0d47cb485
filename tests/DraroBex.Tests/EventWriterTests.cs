/*
 * Checks where EventWriter places new blocks in MainWindow.doc and how SetParent and ExitCycle
 * move the static branch that later blocks are added to. Each test starts from events holding
 * blocks 1, 2 and 4, with Delay 3 nested inside For 2. New blocks take the next id above the
 * largest one anywhere in the document, so they get 5, then 6, and so on.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace DraroBex.Tests
{
    public class EventWriterTests
    {
        readonly MainWindow f = new MainWindow();

        public EventWriterTests()
        {
            MainWindow.doc = XDocument.Parse(
                "<project><events><GoToUrl id='1' url=''/><For id='2'><Delay id='3' delay=''/></For><перебор id='4'/></events></project>");
            // The branch is static: leaving it twice brings it back to events whatever the test
            // before left.
            EventWriter.ExitCycle(f);
            EventWriter.ExitCycle(f);
        }

        static XElement Events => MainWindow.doc.Root.Element("events");

        static string[] Ids(XElement parent) => parent.Elements().Select(el => el.Attribute("id").Value).ToArray();

        [Fact]
        public void Add_PutsTheBlockAtTheEndOfEventsWithAFreshId()
        {
            EventWriter.Добавить(new XElement("js", new XAttribute("код", "")), null);

            // Id 5 is one more than 4, the highest id, even though 3 is nested deeper.
            Assert.Equal(new[] { "1", "2", "4", "5" }, Ids(Events));
            Assert.Equal("js", Events.Elements().Last().Name.LocalName);
        }

        [Fact]
        public void Add_WithAHandedIdPutsTheBlockRightAfterThatBlock()
        {
            // Block 3 lies inside For, so the new block lands after it there with id 5. The
            // unknown id then falls back to the end of the current branch, events, and takes id 6.
            EventWriter.Добавить(new XElement("js"), "3");
            EventWriter.Добавить(new XElement("js"), "no such id");

            Assert.Equal(new[] { "3", "5" }, Ids(Events.Element("For")));
            Assert.Equal(new[] { "1", "2", "4", "6" }, Ids(Events));
        }

        [Fact]
        public void SetParentThenExitCycle_MoveTheBranchIntoAndOutOfContainers()
        {
            // SetParent makes For 2 the branch, so Break lands inside it with id 5. The window's
            // update count is expected to rise by one.
            EventWriter.SetParent("2", f);
            EventWriter.Break(f);
            Assert.Equal(new[] { "3", "5" }, Ids(Events.Element("For")));
            Assert.Equal(1, f.обновлений);

            // The если block gets id 6 inside For. Entering it and leaving it with ExitCycle
            // returns the branch to For, where Конец takes id 7.
            EventWriter.Добавить(new XElement("если", new XAttribute("если", "")), null);
            EventWriter.SetParent("6", f);
            EventWriter.ExitCycle(f);
            EventWriter.Конец(f);
            Assert.Equal(new[] { "3", "5", "6", "7" }, Ids(Events.Element("For")));

            // The first ExitCycle goes from For to events. The second one, already at events,
            // stays there, so blocks 8 and 9 land at its end.
            EventWriter.ExitCycle(f);
            EventWriter.CloseTab(f);
            EventWriter.ExitCycle(f);
            EventWriter.УдалитьКуки(f);
            Assert.Equal(new[] { "1", "2", "4", "8", "9" }, Ids(Events));
            // Skip(3) passes the three starting blocks.
            Assert.Equal(new[] { "закрытьвкладку", "УдалитьКуки" }, Events.Elements().Skip(3).Select(el => el.Name.LocalName));
        }

        [Fact]
        public void Уникализировать2_GivesRepeatedIdsFreshOnesAndKeepsTheFirstHolders()
        {
            // These copies repeat ids 1 and 2, one at the top level and one nested inside For.
            Events.Add(new XElement("js", new XAttribute("id", "1"), new XAttribute("код", "second")));
            Events.Element("For").Add(new XElement("js", new XAttribute("id", "2")));

            EventWriter.Уникализировать2();

            var ids = MainWindow.doc.Descendants().Select(el => el.Attribute("id")?.Value).Where(id => id != null).ToList();
            Assert.Equal(ids.Count, ids.Distinct().Count());
            // The first holder of each id in document order keeps it, and only the later copies
            // are renumbered.
            Assert.Equal("GoToUrl", Events.Elements().First(el => el.Attribute("id").Value == "1").Name.LocalName);
            Assert.Equal("For", Events.Elements().First(el => el.Attribute("id").Value == "2").Name.LocalName);
        }
    }
}
