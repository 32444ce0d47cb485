using System.Xml.Linq;

// The tests share the static MainWindow.doc and EventWriter's branch, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DraroBex
{
    /// <summary>Test-only window: just the members that the logic files use.</summary>
    public class MainWindow
    {
        public static XDocument doc;
        public static string current_id;
        public string CurrentProjectID;
        public int обновлений;

        public void RefreshEditors()
        {
            обновлений++;
        }
    }
}
