/*
 * Stand-in for the program's project server (the one API talks to), which can't be had here. It
 * listens on http://127.0.0.1:PORT/ and keeps, in memory, per project id: the list-access and
 * open-code statuses, the users, the category and the subscription. The categories and the
 * subscriptions come from data.json beside it. Every request is a POST of a JSON object to
 * /ACTION; project actions carry "project". Answers are JSON, 400 with a message on a bad request.
 *   share, openshare  {"status": 0|1}            categories, subscriptions  -> ["..."]
 *   adduser, deluser  {"name": "..."}            users                      -> ["..."]
 *   category  {"category": one of categories}    subscribe  {"subscription": one of them or "0"}
 * Changes answer the project's state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace ProjectServer
{
    /// <summary>What the server keeps for one project.</summary>
    public class Project
    {
        public int share;
        public int openShare;
        public List<string> users = new List<string>();
        public string category = "";
        public string subscription = "0";
    }

    /// <summary>The server: Start listens on the port until Stop.</summary>
    public class Server
    {
        public readonly Dictionary<string, Project> Projects = new Dictionary<string, Project>();
        readonly HttpListener listener = new HttpListener();
        readonly JObject data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));

        public Server(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            new Server(int.Parse(args[0])).Start();
            Console.WriteLine("Project server on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                int code = 200;
                JToken answer;
                try
                {
                    JObject body = JObject.Parse(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd());
                    lock (Projects)
                    {
                        answer = Do(context.Request.Url.AbsolutePath.Trim('/'), body);
                    }
                }
                catch (Exception e)
                {
                    code = 400;
                    answer = e.Message;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Newtonsoft.Json.Formatting.None));
                context.Response.StatusCode = code;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        JToken Do(string action, JObject body)
        {
            if (action == "categories" || action == "subscriptions") return data[action];
            string id = (string)body["project"] ?? throw new ArgumentException("no project");
            if (!Projects.TryGetValue(id, out Project p)) Projects[id] = p = new Project();
            switch (action)
            {
                case "users":
                    return JArray.FromObject(p.users);
                case "share":
                    p.share = (int)body["status"];
                    break;
                case "openshare":
                    p.openShare = (int)body["status"];
                    break;
                case "adduser":
                    string name = (string)body["name"];
                    if (!p.users.Contains(name)) p.users.Add(name);
                    break;
                case "deluser":
                    p.users.Remove((string)body["name"]);
                    break;
                case "category":
                    p.category = OneOf(body, "category", "categories");
                    break;
                case "subscribe":
                    p.subscription = (string)body["subscription"] == "0" ? "0" : OneOf(body, "subscription", "subscriptions");
                    break;
                default:
                    throw new ArgumentException("unknown action " + action);
            }
            return JObject.FromObject(p);
        }

        string OneOf(JObject body, string key, string list)
        {
            string value = (string)body[key];
            foreach (JToken known in data[list])
            {
                if ((string)known == value) return value;
            }
            throw new ArgumentException("unknown " + key + " " + value);
        }
    }
}
