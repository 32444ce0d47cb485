/*
 * Runs API calls against the in-process project server and checks the server's per-project state
 * and, for the access statuses, the elements written to MainWindow.doc. The constructor picks a
 * free loopback port, starts a Server there and points API.Сервер at it; Dispose stops it. xUnit
 * builds a new instance for each test, so every test gets its own server and an empty Projects
 * dictionary. Project ids are created on the server the first time any project action names them.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using ProjectServer;
using Xunit;

namespace DraroBex.Tests
{
    /// <summary>API against the stand-in project server, started here on a free loopback port.</summary>
    public class APITests : IDisposable
    {
        readonly Server server;
        readonly MainWindow f = new MainWindow { CurrentProjectID = "проект1" };

        public APITests()
        {
            // Port 0 makes the system choose a free port. The listener is stopped at once so that
            // Server can bind that same port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = new Server(port);
            server.Start();
            // API.Сервер is static, so it is reset here for each test. The trailing slash matches
            // the prefix that Server listens on.
            API.Сервер = "http://127.0.0.1:" + port + "/";
        }

        public void Dispose()
        {
            server.Stop();
        }

        [Fact]
        public void Statuses_reach_the_server_and_the_doc()
        {
            // MainWindow.doc is static and receives the status elements, so each run starts from a
            // bare root.
            MainWindow.doc = new XDocument(new XElement("проект"));
            API.SetShare(1, "проект1");
            API.SetOpenShare(1, "проект1");
            Assert.Equal(1, server.Projects["проект1"].share);
            Assert.Equal(1, server.Projects["проект1"].openShare);
            // SetOpenShare is expected to record its status in a статускода element, apart from
            // the статусдоступа one.
            Assert.Equal("1", MainWindow.doc.Root.Element("статускода").Attribute("статус").Value);

            API.SetShare(0, "проект1");
            Assert.Equal(0, server.Projects["проект1"].share);
            // Single checks that a second SetShare rewrites the existing статусдоступа element
            // instead of adding another.
            Assert.Equal("0", MainWindow.doc.Root.Elements("статусдоступа").Single().Attribute("статус").Value);
        }

        [Fact]
        public void Users_are_added_once_per_project_and_removed()
        {
            API.AddUser("иван", f);
            API.AddUser("пётр", f);
            API.AddUser("иван", f);
            // The repeated иван is kept once, because the server's adduser skips names already
            // listed. The order is the order of adding.
            Assert.Equal(new[] { "иван", "пётр" }, API.GetProjectUsers(f).Cast<string>());
            // проект2 has never been named, so the server creates it empty and answers an empty
            // user list.
            Assert.Empty(API.GetProjectUsers(new MainWindow { CurrentProjectID = "проект2" }));

            API.DelUser("иван", f);
            Assert.Equal(new[] { "пётр" }, API.GetProjectUsers(f).Cast<string>());
        }

        [Fact]
        public void Category_must_be_one_of_the_list()
        {
            // Index 1 requires data.json to list at least two categories.
            string category = API.GetCategories()[1];
            API.SetCategory(category, f);
            Assert.Equal(category, server.Projects["проект1"].category);
            // An unknown category makes the server answer 400, which the API call is expected to
            // raise as WebException.
            Assert.Throws<WebException>(() => API.SetCategory("нет такой", f));
            // OneOf throws before the assignment, so the category set before stays.
            Assert.Equal(category, server.Projects["проект1"].category);
        }

        [Fact]
        public void Subscription_is_set_and_taken_off_with_0()
        {
            string subscription = API.GetSubscriptions()[0];
            API.AddProjectToSubscribe(subscription, "проект1");
            Assert.Equal(subscription, server.Projects["проект1"].subscription);
            Assert.Throws<WebException>(() => API.AddProjectToSubscribe("нет такой", "проект1"));

            // "0" skips the list check on the server and takes the project out of its
            // subscription.
            API.AddProjectToSubscribe("0", "проект1");
            Assert.Equal("0", server.Projects["проект1"].subscription);
        }
    }
}
