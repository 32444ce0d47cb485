using System.Linq;

namespace DraroBex
{
    public static class Runner
    {
        /// <summary>
        /// The type code of the variable that a {*key*} path names in MainWindow.doc, or "" when
        /// no variable has that name.
        /// </summary>
        public static string GetTypeOfVar(string path)
        {
            string key = path.Replace("{*", "").Replace("*}", "");
            ProjectData var = BXMLData.GetProjectVars(MainWindow.doc).FirstOrDefault(v => v.key == key);
            return var == null ? "" : var.type;
        }
    }
}
