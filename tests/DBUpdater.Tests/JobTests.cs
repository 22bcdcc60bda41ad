/*
 * Runs the program's jobs end to end against a real database. One test reads a served feed into
 * score rows, others parse golf, race, tennis and odds documents into topics, custom rows and
 * tags, and others drive form buttons for database and feed tests, feed start and stop, flow URL
 * lookup, update checks and verbose logging. All tests share Globals and the single form behind
 * App, so tests that change a setting or a field put it back in finally. Db.Reset runs in the
 * constructor before every test, and the asserts read rows and their tags back through the Db
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using DBUpdater;
using MySql.Data.MySqlClient;
using StatsFeed;
using Xunit;

namespace DBUpdater.Tests
{
    /// <summary>
    /// One test a job, through the program's own code as it joins it.
    /// </summary>
    public class JobTests
    {
        public JobTests()
        {
            Db.Reset();
        }

        [Fact]
        public void TeamScoresFromTheFeedLandInTheDatabase()
        {
            // The feed serves the nba document. The read stops once two score rows exist, one for
            // each of the games 900101 and 900102 checked below.
            StatsFeedServer feed = App.StartFeed(App.DocFile("nba.xml"));
            try
            {
                App.UseFeed(feed);
                App.Read(new SocketWorker(), () => Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM score")) == 2);
            }
            finally
            {
                // Stopping the feed in finally frees it even when the read or its condition
                // throws.
                feed.Stop();
            }

            Assert.Equal("NBA", Db.Scalar("SELECT code FROM league"));
            // The two games bring four distinct teams, which are stored once each and compared in
            // code order.
            Assert.Equal(new[] { "BOS", "GSW", "LAL", "NYK" }, Db.Rows("SELECT code FROM team ORDER BY code").Select(r => (string)r[0]));
            object[] game = Db.Rows("SELECT ID, vscore, hscore, gamestate, status FROM score WHERE datafeedID=900101").Single();
            // Skip(1) leaves out the row ID, which is kept only to look up the game's tags.
            Assert.Equal(new object[] { "61", "58", "In-Progress", "5:07 3rd" }, game.Skip(1));
            Dictionary<string, string> tags = Db.Tags("score", game[0]);
            Assert.Equal("3rd", tags["period"]);
            Assert.Equal("5:07", tags["clock"]);
            Assert.Equal("10-5", tags["vrecord"]);
            // Before the start the status is the start time and a stray 0 is no score.
            Assert.Equal(new object[] { "10:00PM", "Pregame", "" }, Db.Rows("SELECT status, gamestate, vscore FROM score WHERE datafeedID=900102").Single());
        }

        [Fact]
        public void GolfLeaderboardLandsAsTopicAndGolfers()
        {
            // The golf document goes straight through XMLParser.ParseXML, with no socket or feed
            // server involved.
            XMLParser.ParseXML(App.Doc("golf.xml"));

            object topic = Db.Scalar("SELECT ID FROM custom_topic WHERE name='PGA TOUR'");
            Dictionary<string, string> topicTags = Db.Tags("custom_topic", topic);
            Assert.Equal("The Open Invitational", topicTags["tournament"]);
            Assert.Equal("2", topicTags["round"]);
            // Golfers are read in descending priority, so golfers[1] is 502 and golfers[2] is 503
            // in the checks below.
            List<object[]> golfers = Db.Rows("SELECT ID, datafeedID, priority FROM custom ORDER BY priority DESC");
            Assert.Equal(new long[] { 501, 502, 503 }, golfers.Select(g => (long)g[1]));
            Assert.Equal(new[] { 3, 2, 1 }, golfers.Select(g => (int)g[2]));
            Assert.Equal("T2", Db.Tags("custom", golfers[1][0])["place"]);
            // currentHole exists as a key even when it has no value, and it reads back as an empty
            // string.
            Assert.Equal("", Db.Tags("custom", golfers[1][0])["currentHole"]);
            Assert.Equal("False", Db.Tags("custom", golfers[2][0])["madeCut"]);
            // Only the presence of teeTime is checked. Its value is not compared.
            Assert.True(Db.Tags("custom", golfers[2][0]).ContainsKey("teeTime"));
        }

        [Fact]
        public void AutoRaceLandsAsTopicAndDrivers()
        {
            XMLParser.ParseXML(App.Doc("race.xml"));

            object topic = Db.Scalar("SELECT ID FROM custom_topic WHERE name='NASCAR Cup Series'");
            Dictionary<string, string> topicTags = Db.Tags("custom_topic", topic);
            Assert.Equal("Autumn 400", topicTags["race"]);
            Assert.Equal("400", topicTags["distance"]);
            Assert.Equal("42", topicTags["lapsCompleted"]);
            // Priority descending puts driver 71 before 72.
            List<object[]> drivers = Db.Rows("SELECT ID, datafeedID FROM custom ORDER BY priority DESC");
            Assert.Equal(new long[] { 71, 72 }, drivers.Select(d => (long)d[1]));
            Assert.Equal("Drake", Db.Tags("custom", drivers[0][0])["lname"]);
            Assert.Equal("24", Db.Tags("custom", drivers[1][0])["carNumber"]);
        }

        [Fact]
        public void TennisMatchesLandAsTopicAndMatches()
        {
            XMLParser.ParseXML(App.Doc("tennis.xml"));

            object topic = Db.Scalar("SELECT ID FROM custom_topic WHERE name='ATP'");
            Assert.Equal("Winter Indoor", Db.Tags("custom_topic", topic)["tournamentShort"]);
            // The two matches are looked up by their feed IDs, 7001 and 7002, and their tags are
            // read separately.
            Dictionary<string, string> match = Db.Tags("custom", Db.Scalar("SELECT ID FROM custom WHERE datafeedID=7001"));
            Assert.Equal("True", match["t1won"]);
            // Tiebreak points follow the set's games in parentheses: 7(7) for one side against
            // 6(5) for the other.
            Assert.Equal("7(7)", match["t1set2"]);
            Assert.Equal("6(5)", match["t2set2"]);
            Assert.Equal("Second Round", match["roundname"]);
            Assert.Equal("False", Db.Tags("custom", Db.Scalar("SELECT ID FROM custom WHERE datafeedID=7002"))["t1won"]);
        }

        [Fact]
        public void OddsAddTagsToStoredGamesOnlyWhenReadOddsIsOn()
        {
            // The game has to be stored first, because the odds document only adds tags to score
            // rows that already exist.
            XMLParser.ParseXML(App.Doc("nba.xml"));
            object game = Db.Scalar("SELECT ID FROM score WHERE datafeedID=900101");

            // With readOdds off, parsing the odds document leaves the game without a vodds tag.
            Globals.readOdds = false;
            XMLParser.ParseXML(App.Doc("odds.xml"));
            Assert.False(Db.Tags("score", game).ContainsKey("vodds"));

            Globals.readOdds = true;
            XMLParser.ParseXML(App.Doc("odds.xml"));
            Dictionary<string, string> tags = Db.Tags("score", game);
            Assert.Equal("-3.5", tags["vodds"]);
            // hodds exists with an empty value, so a missing home line is stored as an empty
            // string rather than left out.
            Assert.Equal("", tags["hodds"]);
            Assert.Equal("212.5", tags["total"]);
        }

        [Fact]
        public void SettingsRoundTripThroughTheSettingsFile()
        {
            // An anonymous object captures every setting the test overwrites, so finally can
            // restore them and write the settings file back.
            var before = new { Globals.MySQLServer, Globals.MySQLPort, Globals.DatafeedServer, Globals.DatafeedPort, Globals.expiryTime, Globals.onairTime2, Globals.startOnLaunch, Globals.readOdds, Globals.flowURL };
            try
            {
                Globals.MySQLServer = "db.example";
                Globals.MySQLPort = 3307;
                Globals.DatafeedServer = "feed.example";
                Globals.DatafeedPort = 2424;
                Globals.expiryTime = new DateTime(2013, 1, 1, 4, 15, 0);
                Globals.onairTime2 = new DateTime(2013, 1, 1, 6, 30, 0);
                Globals.startOnLaunch = false;
                Globals.readOdds = false;
                Globals.flowURL = "127.0.0.1:8000/chameleon";
                Globals.WritePreferences();

                // Every setting is changed to a different value after the write. The asserts below
                // can then only pass on values that ReadPreferences loaded from the file.
                Globals.MySQLServer = Globals.DatafeedServer = Globals.flowURL = "x";
                Globals.MySQLPort = Globals.DatafeedPort = 1;
                Globals.expiryTime = Globals.onairTime2 = DateTime.MinValue;
                Globals.startOnLaunch = Globals.readOdds = true;
                Globals.ReadPreferences();

                Assert.Equal("db.example", Globals.MySQLServer);
                Assert.Equal(3307, Globals.MySQLPort);
                Assert.Equal("feed.example", Globals.DatafeedServer);
                Assert.Equal(2424, Globals.DatafeedPort);
                // The times are compared as full DateTime values, so the date part must survive
                // the round trip along with hour and minute.
                Assert.Equal(new DateTime(2013, 1, 1, 4, 15, 0), Globals.expiryTime);
                Assert.Equal(new DateTime(2013, 1, 1, 6, 30, 0), Globals.onairTime2);
                Assert.False(Globals.startOnLaunch);
                Assert.False(Globals.readOdds);
                Assert.Equal("127.0.0.1:8000/chameleon", Globals.flowURL);
            }
            finally
            {
                Globals.MySQLServer = before.MySQLServer;
                Globals.MySQLPort = before.MySQLPort;
                Globals.DatafeedServer = before.DatafeedServer;
                Globals.DatafeedPort = before.DatafeedPort;
                Globals.expiryTime = before.expiryTime;
                Globals.onairTime2 = before.onairTime2;
                Globals.startOnLaunch = before.startOnLaunch;
                Globals.readOdds = before.readOdds;
                Globals.flowURL = before.flowURL;
                // Writing again puts the settings file back to what it held before the test.
                Globals.WritePreferences();
            }
        }

        [Fact]
        public void DatabaseTestLoadsContentGroupsOrReportsFailure()
        {
            // A name seen twice, or one named Global, is listed once.
            Db.Exec("INSERT INTO sr_users_hub (hub_name) VALUES ('Metro'), ('Valley'), ('Metro'), ('Global')");

            // The click's returned messages must be exactly the one success text.
            Assert.Equal(new[] { "Successful connection to database." }, App.Click("buttonTestDBConnect_Click"));
            Assert.Equal(new[] { "Global", "Metro", "Valley" }, App.OnUi(() => App.Get<ComboBox>(App.Form, "comboBoxContentGroup").Items.Cast<string>().ToArray()));
            // The server offers TLS, and the program's connection takes it.
            MySqlConnection conn = App.Get<MySqlConnection>(App.Form, "m_dbConn");
            using (MySqlCommand cipher = new MySqlCommand("SHOW SESSION STATUS LIKE 'Ssl_cipher'", conn))
            {
                // SHOW SESSION STATUS reports this session's Ssl_cipher, which MySQL leaves empty
                // on a connection without TLS. The connection is opened here and closed again so
                // the form's field is left as the click left it.
                conn.Open();
                Assert.NotEqual("", (string)cipher.ExecuteReader().Cast<System.Data.IDataRecord>().Single()[1]);
                conn.Close();
            }

            // The real password is kept so finally can put it back and reconnect, leaving the
            // start button and database link usable afterwards.
            string password = App.OnUi(() => App.Form.textBoxMysqlPassword.Text);
            try
            {
                App.OnUi(() => App.Form.textBoxMysqlPassword.Text = "wrong");
                Assert.Equal(new[] { "Could not connect to database." }, App.Click("buttonTestDBConnect_Click"));
                // A failed database test leaves the start button disabled.
                Assert.False(App.OnUi(() => App.Get<Button>(App.Form, "buttonStartDatafeed").Enabled));
            }
            finally
            {
                App.OnUi(() => App.Form.textBoxMysqlPassword.Text = password);
                App.Click("buttonTestDBConnect_Click");
            }
        }

        [Fact]
        public void StatsConnectionTestLogsInToTheFeed()
        {
            StatsFeedServer feed = App.StartFeed();
            try
            {
                App.UseFeed(feed);
                // TestConnection logs in with the server, port and password that UseFeed set in
                // Globals. Changing only the password makes the second login fail.
                Assert.True(new SocketWorker().TestConnection());
                Globals.DatafeedPassword = "wrong";
                Assert.False(new SocketWorker().TestConnection());
            }
            finally
            {
                feed.Stop();
                // This test stopped its feed and changed the password, so a fresh default feed is
                // started and set for whatever runs next.
                App.UseFeed(App.StartFeed());
            }
        }

        [Fact]
        public void ContentGroupChosenBeforeStartScopesWhatTheFeedCreates()
        {
            Db.Exec("INSERT INTO sr_users_hub (hub_name) VALUES ('Metro')");
            // Connecting fills the content-group list, and Metro can then be chosen from it before
            // the feed starts.
            App.Click("buttonTestDBConnect_Click");
            App.OnUi(() => App.Get<ComboBox>(App.Form, "comboBoxContentGroup").Text = "Metro");

            // Serving both documents makes the feed create an NBA league and a golf topic, and
            // each must carry the chosen hub.
            StatsFeedServer feed = App.StartFeed(App.DocFile("nba.xml"), App.DocFile("golf.xml"));
            try
            {
                App.UseFeed(feed);
                // The same handler toggles. Here it starts the feed, and the call in finally stops
                // it.
                App.Click("btnStartAutofeed_Click");
                // The three golfers are the only custom rows, so seeing three means the golf
                // document, served second, has landed. 30 is the limit passed to App.Wait.
                App.Wait(() => Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM custom")) == 3, 30);
            }
            finally
            {
                App.Click("btnStartAutofeed_Click");
                feed.Stop();
            }

            // Metro is the only hub the test inserts, and both the league and the golf topic point
            // at hubID 1.
            Assert.Equal(1, Db.Scalar("SELECT hubID FROM league WHERE code='NBA'"));
            Assert.Equal(1, Db.Scalar("SELECT hubID FROM custom_topic WHERE name='PGA TOUR'"));
        }

        [Fact]
        public void StartingAndStoppingTheFeedWritesHeartbeats()
        {
            // A database connection is made first so that starting and stopping have somewhere to
            // write heartbeats.
            App.Click("buttonTestDBConnect_Click");
            StatsFeedServer feed = App.StartFeed();
            try
            {
                App.UseFeed(feed);
                App.Click("btnStartAutofeed_Click");
                // Each click flips the feed, and the Custom heartbeat row records Active or Idle.
                // The active column is also checked once stopped.
                Assert.Equal("Datafeed Active", Db.Scalar("SELECT message FROM agent_heartbeat WHERE module='Custom'"));
                App.Click("btnStartAutofeed_Click");
                Assert.Equal("Datafeed Idle", Db.Scalar("SELECT message FROM agent_heartbeat WHERE module='Custom'"));
                Assert.Equal(false, Db.Scalar("SELECT active FROM agent_heartbeat WHERE module='Custom'"));

                // Started again while the last run winds down, and stopped before the start timer
                // fires: no run follows.
                MethodInfo click = typeof(FormMain).GetMethod("btnStartAutofeed_Click", BindingFlags.Instance | BindingFlags.NonPublic);
                BackgroundWorker worker = App.Get<BackgroundWorker>(App.Form, "bgWorkerReadFeed");
                // Four clicks in a row mean start, stop, start, stop, which ends in the stopped
                // state.
                App.OnUi(() => { for (int i = 0; i < 4; i++) click.Invoke(App.Form, new object[] { null, EventArgs.Empty }); });
                App.Wait(() => !App.OnUi(() => worker.IsBusy), 10);
                // Waits two more seconds after the worker goes idle, so a run started late by a
                // timer would still show as busy at the check below.
                System.Threading.Thread.Sleep(2000);
                Assert.False(App.OnUi(() => worker.IsBusy));
            }
            finally
            {
                feed.Stop();
            }
        }

        [Fact]
        public void FlowUrlFillsTheDatabaseFields()
        {
            // The HTTP server's root is the temp folder's flow-test directory, so the flow URL's
            // last path segment resolves to this folder and its preferences.txt.
            string dir = Path.Combine(Path.GetTempPath(), "flow-test", "chameleon");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "preferences.txt"), "DBLocation=127.0.0.1\nDBName=superticker\nDBPort=3306\n");
            // Binding to port 0 and stopping again yields a port that is free for the HTTP server
            // to take.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Python's http.server serves the temp folder on the loopback address. stderr is
            // redirected, so its request log stays off the console.
            Process http = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory {Path.GetDirectoryName(dir)}") { UseShellExecute = false, RedirectStandardError = true });
            try
            {
                // Polls until the server accepts a TCP connection, because the process takes time
                // to start listening.
                App.Wait(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 20);
                // The user is on the Database tab, where the button it clicks in turn can be clicked.
                App.OnUi(() => { App.Get<TabControl>(App.Form, "tabControl").SelectedIndex = 1; App.Get<TextBox>(App.Form, "textBoxFlowURL").Text = $"127.0.0.1:{port}/chameleon"; App.Get<TextBox>(App.Form, "textBoxMysqlServer").Text = "nowhere"; });

                // The server field was set to nowhere beforehand. The success text and the
                // loopback address checked next show the values came from preferences.txt.
                Assert.Equal(new[] { "Successful connection to database." }, App.Click("buttonURL_Click"));
                Assert.Equal("127.0.0.1", App.OnUi(() => App.Get<TextBox>(App.Form, "textBoxMysqlServer").Text));
                Assert.Equal("127.0.0.1", Globals.MySQLServer);

                App.OnUi(() => App.Get<TextBox>(App.Form, "textBoxFlowURL").Text = $"127.0.0.1:{port}/nothing");
                // A path with no preferences file behind it yields the error text instead.
                Assert.Equal(new[] { "Couldn't get attributes from that url" }, App.Click("buttonURL_Click"));
            }
            finally
            {
                http.Kill();
                // Puts back the first tab and a localhost server so later tests start from the
                // usual form state.
                App.OnUi(() => { App.Get<TabControl>(App.Form, "tabControl").SelectedIndex = 0; App.Get<TextBox>(App.Form, "textBoxMysqlServer").Text = "localhost"; });
                Globals.MySQLServer = "localhost";
            }
        }

        [Fact]
        public void CheckForUpdatesShowsTheUpdateListInTheStatusBar()
        {
            // The program reads updates.ini from the test's base directory, and each case below
            // writes that file anew.
            string list = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "updates.ini");
            // The names the program itself reads its entry in the list under.
            string product = typeof(FormMain).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
            string version = typeof(FormMain).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            ToolStripStatusLabel status = App.Get<ToolStripStatusLabel>(App.Form, "toolStripStatusLabel1");
            // check writes one list entry, clicks the menu item and returns the status-bar text.
            Func<string, string> check = entry =>
            {
                File.WriteAllText(list, entry);
                App.Click("checkForUpdatesToolStripMenuItem_Click");
                return App.OnUi(() => status.Text);
            };
            try
            {
                // Three cases follow. A product missing from the list gives no link, a higher
                // version such as 99.0 turns the label into a link, and the running version reads
                // as up to date.
                Assert.Equal(product + " is not in the Check For Updates database", check("[Another Product]\r\nCurrent Version=9.0\r\n"));
                Assert.False(App.OnUi(() => status.IsLink));
                Assert.Equal("An update is available for " + product, check("[" + product + "]\r\nCurrent Version=99.0\r\n"));
                Assert.True(App.OnUi(() => status.IsLink));
                Assert.Equal(product + " is up-to-date", check("[" + product + "]\r\nCurrent Version=" + version + "\r\n"));
                Assert.False(App.OnUi(() => status.IsLink));
            }
            finally
            {
                // Deletes the list so later runs don't pick it up.
                File.Delete(list);
            }
        }

        [Fact]
        public void VerboseLoggingPutsStatusLinesInTheLog()
        {
            ToolStripMenuItem verbose = App.Get<ToolStripMenuItem>(App.Form, "toolStripMenuItemVerboseLogging");
            TextBox status = App.Get<TextBox>(App.Form, "textBoxStatus");
            // The GUIDs make both lines unique, so finding them in the log cannot be a match left
            // from an earlier run.
            string on = "verbose on " + Guid.NewGuid(), off = "verbose off " + Guid.NewGuid();
            try
            {
                // The first click turns verbose logging on and the second turns it off. Each line
                // is waited for on screen before the next step, so it has been handled under the
                // intended setting.
                App.OnUi(() => verbose.PerformClick());
                App.Form.UpdateStatus(on);
                App.Wait(() => App.OnUi(() => status.Text).EndsWith(on), 10);
                App.OnUi(() => verbose.PerformClick());
                App.Form.UpdateStatus(off);
                App.Wait(() => App.OnUi(() => status.Text).EndsWith(off), 10);
            }
            finally
            {
                App.OnUi(() => verbose.Checked = false);
            }

            // The log file is named for today in yyyy-MM-dd form under dataDir's logs folder.
            string log = File.ReadAllText(Path.Combine(Globals.dataDir, "logs", DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
            Assert.Contains(on, log);
            // The line written after verbose was turned off must not reach the log.
            Assert.DoesNotContain(off, log);
        }

        [Fact]
        public void ASilentFeedEndsTheReadAndAsksForARestart()
        {
            StatsFeedServer feed = App.StartFeed();
            SocketWorker worker = new SocketWorker();
            // The flag is cleared first so the assert proves this read set it.
            Globals.restartDatafeed = false;
            try
            {
                App.UseFeed(feed);
                // The condition never ends the read itself, because it always returns false. The
                // worker must stop on its own once the feed is silent.
                bool ended = App.Read(worker, () =>
                {
                    // Six minutes without data: the last read is moved back once the feed is gone.
                    if (App.Get<DateTime>(worker, "m_lastRead") != default(DateTime))
                    {
                        feed.Stop();
                        App.Set(worker, "m_lastRead", DateTime.Now.AddMinutes(-7));
                    }
                    return false;
                });
                // Read returns true here, after the worker has given up on the silent feed.
                Assert.True(ended);
                Assert.True(Globals.restartDatafeed);
            }
            finally
            {
                feed.Stop();
                Globals.restartDatafeed = false;
            }
        }
    }
}
