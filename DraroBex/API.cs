/*
 * The program's client of its project server, at the address in the "сервер" setting. Every call
 * is a POST of a JSON object to сервер + action, and the answer is JSON. The two sharing statuses
 * are also written into MainWindow.doc, where ScopeButtonsInit reads them after a reload.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace DraroBex
{
    /// <summary>Calls to the project server for the sharing tab and its dialogs.</summary>
    public static class API
    {
        /// <summary>Base address of the project server, ending in "/".</summary>
        public static string Сервер = ConfigurationManager.AppSettings["сервер"];

        /// <summary>Sets the list-access status (1 on, 0 off) of the project.</summary>
        public static void SetShare(int status, string projectId)
        {
            Send("share", new JObject { ["project"] = projectId, ["status"] = status });
            BXMLData.ЭлементКорня(MainWindow.doc, "статусдоступа").SetAttributeValue("статус", status);
        }

        /// <summary>Sets the open-code status (1 on, 0 off) of the project.</summary>
        public static void SetOpenShare(int status, string projectId)
        {
            Send("openshare", new JObject { ["project"] = projectId, ["status"] = status });
            BXMLData.ЭлементКорня(MainWindow.doc, "статускода").SetAttributeValue("статус", status);
        }

        /// <summary>The users that the current project is shared with.</summary>
        public static StringCollection GetProjectUsers(MainWindow f)
        {
            return Список(Send("users", new JObject { ["project"] = f.CurrentProjectID }));
        }

        /// <summary>Shares the current project with the user.</summary>
        public static void AddUser(string name, MainWindow f)
        {
            Send("adduser", new JObject { ["project"] = f.CurrentProjectID, ["name"] = name });
        }

        /// <summary>Takes the user off the current project.</summary>
        public static void DelUser(string name, MainWindow f)
        {
            Send("deluser", new JObject { ["project"] = f.CurrentProjectID, ["name"] = name });
        }

        /// <summary>The categories a project can be put in.</summary>
        public static StringCollection GetCategories()
        {
            return Список(Send("categories", new JObject()));
        }

        /// <summary>Puts the current project in the category.</summary>
        public static void SetCategory(string category, MainWindow f)
        {
            Send("category", new JObject { ["project"] = f.CurrentProjectID, ["category"] = category });
        }

        /// <summary>The subscriptions a project can be added to.</summary>
        public static StringCollection GetSubscriptions()
        {
            return Список(Send("subscriptions", new JObject()));
        }

        /// <summary>Adds the project to the subscription; "0" takes it out of its subscription.</summary>
        public static void AddProjectToSubscribe(string subscription, string projectId)
        {
            Send("subscribe", new JObject { ["project"] = projectId, ["subscription"] = subscription });
        }

        static JToken Send(string action, JObject body)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return JToken.Parse(client.UploadString(Сервер + action, body.ToString()));
            }
        }

        static StringCollection Список(JToken names)
        {
            StringCollection list = new StringCollection();
            foreach (JToken name in names)
            {
                list.Add((string)name);
            }
            return list;
        }
    }
}
