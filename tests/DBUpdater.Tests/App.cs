using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DBUpdater;
using MySql.Data.MySqlClient;
using StatsFeed;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DBUpdater.Tests
{
    /// <summary>
    /// The program as it runs: one FormMain on its own UI thread, loaded once for the whole run
    /// against a Stats datafeed stand-in, with the settings pointed at it.
    /// </summary>
    static class App
    {
        public const string FeedUser = "ticker", FeedPassword = "secret";
        public static FormMain Form;
        static readonly object locker = new object();

        public static void Start()
        {
            lock (locker)
            {
                if (Form != null)
                    return;
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                UseFeed(StartFeed());
                Globals.startOnLaunch = false;
                Globals.WritePreferences();
                FormMain form = null;
                Thread ui = new Thread(() => { form = new FormMain(); Application.Run(form); });
                ui.SetApartmentState(ApartmentState.STA);
                ui.IsBackground = true;
                ui.Start();
                Wait(() => form != null && form.IsHandleCreated && !(bool)form.Invoke(new Func<bool>(() => Get<Panel>(form, "panelLoading").Visible)), 60);
                Form = form;
                Globals.Form = form;
            }
        }

        public static StatsFeedServer StartFeed(params string[] documents)
        {
            StatsFeedServer feed = new StatsFeedServer(0, FeedUser, FeedPassword, documents, 1);
            feed.Start();
            return feed;
        }

        public static void UseFeed(StatsFeedServer feed)
        {
            Globals.DatafeedServer = "127.0.0.1";
            Globals.DatafeedPort = feed.Port;
            Globals.DatafeedUserid = FeedUser;
            Globals.DatafeedPassword = FeedPassword;
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Set(object owner, string field, object value)
        {
            owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);
        }

        public static T OnUi<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        public static void OnUi(Action a)
        {
            Form.Invoke(a);
        }

        /// <summary>
        /// Runs a handler of the form on its UI thread, closes every message box it shows and
        /// returns their texts.
        /// </summary>
        public static List<string> Click(string handler)
        {
            List<string> texts = new List<string>();
            MethodInfo method = typeof(FormMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            bool done = false;
            Form.BeginInvoke(new Action(() => { try { method.Invoke(Form, new object[] { null, EventArgs.Empty }); } finally { done = true; } }));
            Wait(() =>
            {
                OnUi(() =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != Form).ToList())
                    {
                        FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        texts.Add(text != null ? (string)text.GetValue(box) : box.Text);
                        box.Close();
                    }
                });
                return done;
            }, 60);
            return texts;
        }

        public static void Wait(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("condition not met in " + seconds + " s");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Runs SocketWorker.Read on its own thread, as the form's background worker does, until
        /// the condition holds, then cancels it; returns whether Read had ended by itself.
        /// </summary>
        public static bool Read(SocketWorker worker, Func<bool> until, int seconds = 30)
        {
            BackgroundWorker bg = new BackgroundWorker { WorkerSupportsCancellation = true };
            Thread reader = new Thread(() => worker.Read(bg)) { IsBackground = true };
            reader.Start();
            try
            {
                Wait(() => until() || !reader.IsAlive, seconds);
                return !reader.IsAlive;
            }
            finally
            {
                bg.CancelAsync();
                reader.Join(10000);
            }
        }

        /// <summary>
        /// A feed document from Data/ with today's date in place of YYYY, MM and DD.
        /// </summary>
        public static string Doc(string name)
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name))
                .Replace("YYYY", DateTime.Today.Year.ToString()).Replace("\"MM\"", "\"" + DateTime.Today.Month + "\"").Replace("\"DD\"", "\"" + DateTime.Today.Day + "\"");
        }

        public static string DocFile(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "feed-" + name);
            File.WriteAllText(path, Doc(name));
            return path;
        }
    }

    static class Db
    {
        public const string ConnectionString = "server=localhost;port=3306;user id=Updater;password=MYSQL_PASSWORD;database=superticker;SSL Mode=None;CharSet=utf8mb4";

        /// <summary>
        /// Empties every table and gives the program a new DatabaseAccessor, as a new feed run does.
        /// </summary>
        public static void Reset()
        {
            App.Start();
            Exec("SET FOREIGN_KEY_CHECKS=0; TRUNCATE sr_users_hub; TRUNCATE league; TRUNCATE team; TRUNCATE score; TRUNCATE score_tag; " +
                 "TRUNCATE custom_topic; TRUNCATE custom_topic_tag; TRUNCATE custom; TRUNCATE custom_tag; TRUNCATE agent_heartbeat; SET FOREIGN_KEY_CHECKS=1;");
            Globals.hubID = null;
            Globals.readOdds = true;
            Globals.onairTimeEnabled = true;
            Globals.db = new DatabaseAccessor();
        }

        public static void Exec(string sql)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public static List<object[]> Rows(string sql)
        {
            List<object[]> rows = new List<object[]>();
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                conn.Open();
                using (MySqlDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        object[] row = new object[r.FieldCount];
                        r.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        public static object Scalar(string sql)
        {
            List<object[]> rows = Rows(sql);
            return rows.Count == 0 ? null : rows[0][0];
        }

        /// <summary>
        /// The key/value tags of one row of score, custom_topic or custom.
        /// </summary>
        public static Dictionary<string, string> Tags(string table, object id)
        {
            string column = table == "score" ? "scoreID" : table == "custom" ? "customID" : "topicID";
            return Rows(string.Format("SELECT `key`, `value` FROM {0}_tag WHERE {1}={2}", table, column, id))
                .ToDictionary(r => (string)r[0], r => r[1] as string);
        }
    }
}
