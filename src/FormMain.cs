/*
 * Runs the main window of a reader that takes a Stats datafeed through SocketWorker and works
 * against a MySQL database whose settings live in Globals. On load it copies saved preferences
 * into the controls. A loading worker then opens the database, tests the Stats connection and
 * checks for updates off the UI thread. Its completion handler sets the two status lights, fills
 * the content-group list from sr_users_hub, and may start the feed. The start/stop button runs
 * SocketWorker.Read on a second worker, while timers wait for that worker to finish, restart it
 * when it ends with Globals.restartDatafeed set, send agent heartbeats and prune old logs.
 */
using BLSoft;
using MySql.Data.MySqlClient;
using ReaderUtils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DBUpdater
{
    public partial class FormMain : Form
    {
        //Keep track of content group to hub_id
        private Dictionary<string, int?> contentGroups = new Dictionary<string, int?>();
        /// <summary>
        /// Hub id of the selected content group, set by comboBoxContentGroup_SelectedIndexChanged;
        /// it is null for Global or an unknown name, and is copied into Globals.hubID only when the
        /// feed is started.
        /// </summary>
        public int? hubID;

        //DB Variables
        private MySqlConnection m_dbConn = new MySqlConnection();
        /// <summary>
        /// Shared command object; DBInit rebinds it to each new connection, so ToggleDBStatus's
        /// query always runs on the connection created last.
        /// </summary>
        private MySqlCommand m_dbCommand = new MySqlCommand();

        // Read Stats feed thread
        private SocketWorker m_socketWorker = new SocketWorker();

        /// <summary>
        /// While true, the control change handlers do nothing, so filling controls from saved
        /// preferences neither writes the values back nor saves them again.
        /// </summary>
        private bool m_ignoreEvents;

        /// <summary>
        /// Set by the loading worker; an empty m_currentVersion with m_upToDate false means the
        /// update service does not list this product.
        /// </summary>
        private bool m_upToDate = true;
        private string m_currentVersion = string.Empty;

        // Status
        private bool m_statsOK;
        /// <summary>
        /// The start button is enabled only while both m_statsOK and m_dbOK are true;
        /// ToggleDBStatus and ToggleStatsStatus keep that rule.
        /// </summary>
        private bool m_dbOK;
        /// <summary>
        /// True while the feed is meant to run; btnStartAutofeed_Click flips it and the heartbeat
        /// timer reports from it.
        /// </summary>
        private bool m_running;
        /// <summary>
        /// Starts as a default instance and is replaced by one built from the MySQL settings once
        /// ToggleDBStatus sees a good connection, so heartbeats before that go to the default
        /// object.
        /// </summary>
        private AgentStatus m_agentStatus = new AgentStatus();
        /// <summary>
        /// Shown when the feed worker finishes with Globals.restartDatafeed set, just before the
        /// restart timer is started.
        /// </summary>
        private const string MISSED_PING_MSG = "Didn't get a heartbeat from Stats in the last 6 minutes. Restarting the datafeed.";

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // Deletes logs older than 30 days at launch; timerDaily repeats this every 24 hours.
            ErrorLog.FlushOldLogs(DateTime.Now.AddDays(-30));
            VersionInfo ourVersion = VersionInfo.Parse(Application.ProductVersion);
            ErrorLog.Log(string.Format("Application Launched - Version {0}", ourVersion.ToString()));

            // Preferences must be read before the controls below are filled from Globals.
            Globals.ReadPreferences();

            m_ignoreEvents = true;

            this.dateTimeExpiry.Value = Globals.expiryTime;
            this.dateTimeOnair.Value = Globals.onairTime;
            this.dateTimeOnairSpecial.Value = Globals.onairTime2;

            this.checkBoxStartOnLaunch.Checked = Globals.startOnLaunch;
            this.checkBoxOnairTimeEnabled.Checked = Globals.onairTimeEnabled;
            // Set directly here because checkBoxOnairTimeEnabled_CheckedChanged is muted by
            // m_ignoreEvents while preferences are loaded.
            this.dateTimeOnairSpecial.Enabled = this.dateTimeOnair.Enabled = Globals.onairTimeEnabled;

            this.numericUpDownMySQLPort.Value = Globals.MySQLPort;
            this.textBoxFlowURL.Text = Globals.flowURL;
            this.textBoxMysqlServer.Text = Globals.MySQLServer;
            this.textBoxMysqlDatabase.Text = Globals.DatabaseName;
            this.textBoxMysqlUserid.Text = Globals.MySQLUserid;
            this.textBoxMysqlPassword.Text = Globals.MySQLPassword;

            this.textBoxDataFeedServer.Text = Globals.DatafeedServer;
            this.textBoxPort.Text = Globals.DatafeedPort.ToString();
            this.textBoxUserid.Text = Globals.DatafeedUserid;
            this.textBoxPassword.Text = Globals.DatafeedPassword;

            this.checkBoxReadOdds.Checked = Globals.readOdds;

            // From here on, user edits reach Globals through the change handlers.
            m_ignoreEvents = false;

            Globals.Form = this;

            // The designer gives panelLoading a zero size; enlarging it covers the form until
            // bgWorkerLoading_RunWorkerCompleted hides it.
            this.panelLoading.Size = new Size(1000, 1000);

            XMLParser.ReadStatusFormats();

            // Slow network work (database open, Stats test, update check) runs on a background
            // thread; only fields are set there, and the controls are updated in the completion
            // handler.
            bgWorkerLoading.RunWorkerAsync();
        }

        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cancellation is only requested; the one-second sleep gives the feed worker time to
            // stop before the closing heartbeat and the final preference save.
            if (bgWorkerReadFeed.IsBusy)
            {
                bgWorkerReadFeed.CancelAsync();
            }

            System.Threading.Thread.Sleep(1000);

            m_agentStatus.HeartBeat(false, "Application Closed", 10);

            Globals.WritePreferences();
        }

        private void DBInit()
        {
            // Every part comes from Globals, so callers must copy control values into Globals
            // first, as buttonTestDBConnect_Click does.
            string connectString = string.Format("data source={0};user id={1};password={2};database={3};port={4};Connect Timeout=30;Default Command Timeout=60;CharSet=utf8mb4;SSL Mode=Preferred",
             Globals.MySQLServer, Globals.MySQLUserid, Globals.MySQLPassword, Globals.DatabaseName, Globals.MySQLPort);

            // Replaces the connection, so any later DBConnect opens the new settings rather than
            // the old ones.
            m_dbConn = new MySqlConnection(connectString);
            m_dbCommand.CommandType = CommandType.Text;
            m_dbCommand.Connection = m_dbConn;
        }

        private bool DBConnect()
        {
            // Opens only when not already open; failures are logged and turned into false rather
            // than thrown.
            try
            {
                // Attempt to open the database
                if (m_dbConn.State != ConnectionState.Open)
                    m_dbConn.Open();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.DATABASE, "Error connecting to the database: " + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Failures while closing are logged and returned as false, never thrown.
        /// </summary>
        public bool DBDisconnect()
        {
            try
            {
                m_dbConn.Close();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.DATABASE, "Error disconnecting to the database: " + ex.Message);
                return false;
            }
            return true;
        }

        private void btnStartAutofeed_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // The button toggles: with m_running true this branch stops the feed, otherwise the
            // else branch starts it.
            if (m_running)
            {
                // Stopping both timers keeps a pending auto-restart or a queued start from
                // relaunching the worker after the user stopped it.
                timerRestartDatafeed.Stop();
                timerStartDatafeed.Stop();

                ErrorLog.Log(ErrorLogType.GENERAL, "Stopping Datafeed");

                this.textBoxStatus.Text = string.Empty;
                this.buttonStartDatafeed.Text = "Start Datafeed";
                this.buttonStartDatafeed.BackColor = Color.Lime;

                // Cancellation is cooperative; the worker may still be busy for a while after this
                // returns.
                if (bgWorkerReadFeed.IsBusy)
                    bgWorkerReadFeed.CancelAsync();
            }
            else
            {
                // Cleared so a finish caused by the earlier stop is not treated as a reason to
                // restart automatically.
                Globals.restartDatafeed = false;

                ErrorLog.Log(ErrorLogType.GENERAL, "Starting Datafeed");

                this.textBoxStatus.Text = string.Format("{0}\r\n{1}", DateTime.Now.ToLocalTime(), "Starting Datafeed");

                this.buttonStartDatafeed.BackColor = Color.Tomato;
                this.buttonStartDatafeed.Text = "Stop Datafeed";

                // The hub id is fixed for the run here; changing the content group later does not
                // reach Globals until the next start.
                Globals.hubID = this.hubID;

                // If a cancelled run has not ended yet, timerStartDatafeed checks every second and
                // starts the worker once it is idle.
                if (!bgWorkerReadFeed.IsBusy)
                    bgWorkerReadFeed.RunWorkerAsync();
                else
                    timerStartDatafeed.Start();
            }

            // Uses m_running before it is flipped: starting (false) disables the combo box and the
            // URL and test buttons, and stopping (true) enables them again.
            this.comboBoxContentGroup.Enabled = this.buttonURL.Enabled = this.buttonTestStatsConnect.Enabled
                = this.buttonTestDBConnect.Enabled = m_running;

            m_running = !m_running;

            if (m_running)
                m_agentStatus.HeartBeat(true, "Datafeed Active", 10);
            else
                m_agentStatus.HeartBeat(false, "Datafeed Idle", 10);

            this.Cursor = Cursors.Default;
        }

        public void UpdateStatus(string status)
        {
            // BeginInvoke queues the update on the UI thread and returns without waiting, so any
            // thread may call this method.
            this.BeginInvoke(new EventHandler(delegate
            {
                // An empty status clears the box; anything else is shown under the current time,
                // and logged only when Verbose Logging is checked.
                if (status.Length > 0)
                {
                    this.textBoxStatus.Text = string.Format("{0}\r\n{1}", DateTime.Now.ToLocalTime(), status);

                    if (this.toolStripMenuItemVerboseLogging.Checked)
                        ErrorLog.Log(ErrorLogType.GENERAL, status);
                }
                else
                {
                    this.textBoxStatus.Text = string.Empty;
                }
            }));
        }

        private void ToggleDBStatus(bool ok)
        {
            m_dbOK = ok;

            // Needs m_dbConn to be open, because the hub query below runs on it; both callers
            // close the connection only after this returns.
            if (ok)
            {
                m_agentStatus = new AgentStatus(Globals.MySQLServer, Globals.MySQLPort, Globals.DatabaseName, Globals.MySQLUserid, Globals.MySQLPassword);
                m_agentStatus.ModuleName = "Custom";

                this.pictureBoxDBStatus.Image = this.imageListStatus.Images[0];

                comboBoxContentGroup.Items.Clear();

                contentGroups.Clear();
                // Global is added first and maps to a null hub id.
                comboBoxContentGroup.Items.Add("Global");
                contentGroups.Add("Global", null);

                m_dbCommand.CommandText = "SELECT ID, hub_name FROM sr_users_hub";
                using (MySqlDataReader r = m_dbCommand.ExecuteReader())
                {
                    while (r.Read())
                    {
                        string contentGroup = r.GetString(1);
                        // A hub_name seen twice, or one named Global, keeps the first entry.
                        if (contentGroups.ContainsKey(contentGroup))
                            continue;
                        // The combo box is sorted, so item order may differ from query order;
                        // lookups go through contentGroups by name.
                        contentGroups.Add(contentGroup, r.GetInt32(0));
                        comboBoxContentGroup.Items.Add(contentGroup);
                    }
                }

                // Setting Text selects the matching item, which fires SelectedIndexChanged and
                // sets hubID; if the saved name matches no item, nothing is selected and Global is
                // used instead.
                comboBoxContentGroup.Text = Globals.contentGroup;
                if (comboBoxContentGroup.SelectedIndex < 0)
                {
                    comboBoxContentGroup.Text = "Global";
                }
            }
            else
            {
                this.pictureBoxDBStatus.Image = this.imageListStatus.Images[1];
            }

            comboBoxContentGroup.Enabled = m_dbOK;

            // Heartbeats are sent every ten minutes, and only while the database is reachable.
            timerHeartbeat.Enabled = m_dbOK = ok;
            this.buttonStartDatafeed.Enabled = m_statsOK && m_dbOK;
        }

        private void ToggleStatsStatus(bool ok)
        {
            if (ok)
            {
                this.pictureBoxStatsStatus.Image = this.imageListStatus.Images[0];
            }
            else
            {
                this.pictureBoxStatsStatus.Image = this.imageListStatus.Images[1];
            }

            m_statsOK = ok;
            this.buttonStartDatafeed.Enabled = m_statsOK && m_dbOK;
        }

        private void buttonTestDBConnect_Click(object sender, EventArgs e)
        {
            // Copies the current fields into Globals first, because DBInit builds the connection
            // only from Globals.
            Globals.flowURL = this.textBoxFlowURL.Text;
            Globals.MySQLServer = this.textBoxMysqlServer.Text;
            Globals.DatabaseName = this.textBoxMysqlDatabase.Text;
            Globals.MySQLUserid = this.textBoxMysqlUserid.Text;
            Globals.MySQLPassword = this.textBoxMysqlPassword.Text;
            Globals.MySQLPort = (int)this.numericUpDownMySQLPort.Value;

            DBInit();

            if (DBConnect())
            {
                // Must run before DBDisconnect, since it reads sr_users_hub on the open
                // connection.
                ToggleDBStatus(true);
                MessageBox.Show("Successful connection to database.");
                DBDisconnect();
            }
            else
            {
                ToggleDBStatus(false);
                MessageBox.Show("Could not connect to database.");
            }

            // Saves the settings whether or not the test succeeded.
            Globals.WritePreferences();
        }

        private void bgWorkerLoading_DoWork(object sender, DoWorkEventArgs e)
        {
            DBInit();
            // The result is not kept here; the completion handler checks whether the connection is
            // open instead.
            DBConnect();

            m_statsOK = m_socketWorker.TestConnection();

            m_upToDate = CheckForUpdates.IsUpToDate(Application.ProductName, Application.ProductVersion);
            if (!m_upToDate)
                m_currentVersion = CheckForUpdates.GetCurrentVersion(Application.ProductName);
        }

        private void bgWorkerLoading_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ToggleStatsStatus(m_statsOK);

            // An open connection means the background DBConnect worked; it is closed only after
            // ToggleDBStatus has read the hub list.
            if (m_dbConn.State == ConnectionState.Open)
            {
                ToggleDBStatus(true);
                DBDisconnect();
            }
            else
            {
                ToggleDBStatus(false);
            }

            panelLoading.Visible = false;

            textBoxStatus.Text = string.Empty;

            // The lights above have already enabled the start button, which PerformClick needs in
            // order to raise Click.
            if (m_dbOK && m_statsOK && Globals.startOnLaunch)
            {
                this.buttonStartDatafeed.PerformClick();
                m_agentStatus.HeartBeat(true, "Datafeed Active", 10);
            }
            else if (m_dbOK)
            {
                m_agentStatus.HeartBeat(false, "Datafeed Idle", 10);
            }

            toolStripStatusLabel1.IsLink = false;
            if (!m_upToDate)
            {
                if (m_currentVersion.Length == 0)
                {
                    toolStripStatusLabel1.Text = Application.ProductName + " is not in the Check For Updates database";
                }
                else
                {
                    toolStripStatusLabel1.IsLink = true;
                    toolStripStatusLabel1.Text = "An update is available for " + Application.ProductName;
                }
            }
            else
            {
                toolStripStatusLabel1.Text = Application.ProductName + " is up-to-date";
            }
        }

        private void buttonTestStatsConnection_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            Globals.DatafeedServer = this.textBoxDataFeedServer.Text;
            // If the text does not parse, TryParse sets the out value to 0, so for example "abc"
            // stores port 0 in Globals.DatafeedPort.
            int.TryParse(this.textBoxPort.Text, out Globals.DatafeedPort);
            Globals.DatafeedUserid = this.textBoxUserid.Text;
            Globals.DatafeedPassword = this.textBoxPassword.Text;

            bool succeeded = m_socketWorker.TestConnection();
            ToggleStatsStatus(succeeded);
            MessageBox.Show((succeeded) ? "Successful connection to Stats." : "Could not connect to Stats.");

            Globals.WritePreferences();

            this.Cursor = Cursors.Default;
        }

        private void bgWorkerReadFeed_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and returns when SocketWorker.Read ends; the worker is
            // passed in so Read can see CancelAsync.
            m_socketWorker.Read(bgWorkerReadFeed);
        }

        private void bgWorkerReadFeed_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The restart flag is set outside this form; when it is set, a 30-second one-shot
            // timer relaunches the feed.
            if (Globals.restartDatafeed)
            {
                UpdateStatus(MISSED_PING_MSG);

                m_agentStatus.HeartBeat(false, "Automatically Restarting Datafeed", 10);

                timerRestartDatafeed.Start();
            }
            else
            {
                UpdateStatus(string.Empty);
            }
        }

        private void timerHeartbeat_Tick(object sender, EventArgs e)
        {
            if (m_running)
                m_agentStatus.HeartBeat(true, "Datafeed Active", 10);
            else
                m_agentStatus.HeartBeat(false, "Datafeed Idle", 10);
        }

        private void dateTimePickerExpiry_ValueChanged(object sender, EventArgs e)
        {
            if (!m_ignoreEvents)
            {
                Globals.expiryTime = this.dateTimeExpiry.Value;
                Globals.WritePreferences();
            }
        }

        /// <summary>
        /// Polls every second until the cancelled run has finished, then stops itself before
        /// starting a new run.
        /// </summary>
        private void timerStartDatafeed_Tick(object sender, EventArgs e)
        {
            if (!bgWorkerReadFeed.IsBusy)
            {
                timerStartDatafeed.Stop();

                bgWorkerReadFeed.RunWorkerAsync();
            }
        }

        private void buttonReleaseNotes_Click(object sender, EventArgs e)
        {
            string releaseNotesURL = CheckForUpdates.GetReleaseNotesURL(Application.ProductName);
            if (releaseNotesURL != null)
                Process.Start(releaseNotesURL);
            else
                MessageBox.Show("Release notes are unavailable.");
        }

        private void dateTimeOnair_ValueChanged(object sender, EventArgs e)
        {
            if (!m_ignoreEvents)
            {
                Globals.onairTime = this.dateTimeOnair.Value;
                Globals.WritePreferences();
            }
        }

        private void timerDaily_Tick(object sender, EventArgs e)
        {
            // see if there are any old logs in the log directory and delete them.
            ErrorLog.FlushOldLogs(DateTime.Now.AddDays(-30));
        }

        /// <summary>
        /// One-shot: it clears the flag and stops at once, and starts the worker only if no run is
        /// active.
        /// </summary>
        private void timerRestartDatafeed_Tick(object sender, EventArgs e)
        {
            Globals.restartDatafeed = false;
            timerRestartDatafeed.Stop();

            if (!bgWorkerReadFeed.IsBusy)
            {
                bgWorkerReadFeed.RunWorkerAsync();
                m_agentStatus.HeartBeat(true, "Datafeed Active", 10);
            }
        }

        private void checkBoxStartOnLaunch_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_ignoreEvents)
            {
                Globals.startOnLaunch = this.checkBoxStartOnLaunch.Checked;
                Globals.WritePreferences();
            }
        }

        private void checkBoxOnairTimeEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_ignoreEvents)
            {
                // Only kept in Globals here; it is saved by the next WritePreferences call, such
                // as a time change or closing the form.
                this.dateTimeOnairSpecial.Enabled = this.dateTimeOnair.Enabled = this.checkBoxOnairTimeEnabled.Checked;
                Globals.onairTimeEnabled = this.checkBoxOnairTimeEnabled.Checked;
            }
        }

        private void readTodaysLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ErrorLog.ShowCurrentLog();
        }

        private void clearTodaysLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ErrorLog.ClearCurrentLog();
        }

        private void contactElrofenLakeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Utilities.StartProcessContactUs();
        }

        private void reportABugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Utilities.StartProcessSupport();
        }

        private void viewReleaseNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string releaseNotesURL = CheckForUpdates.GetReleaseNotesURL(Application.ProductName);
            if (releaseNotesURL != null)
                Process.Start(releaseNotesURL);
            else
                MessageBox.Show("Release notes are unavailable.");

        }

        private void aboutStatsScoresReaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Utilities.ShowAbout();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonURL_Click(object sender, EventArgs e)
        {
            if (this.textBoxFlowURL.Text.Length == 0)
            {
                MessageBox.Show("Please enter a Flow URL");
                return;
            }

            // Copied into Globals so the URL is kept even if the lookup below fails.
            Globals.flowURL = this.textBoxFlowURL.Text;

            FlowConnect fc = new FlowConnect(Globals.flowURL);
            if (fc != null)
            {
                ICollection<FlowPreferenceItem> pic = fc.GetPreferences();
                string host = pic.GetValue("DBLocation");
                string dbname = pic.GetValue("DBName");
                int port = 3306;
                var portstr = pic.GetValue("DBPort");
                // Fields are filled only when host and database name are non-empty and the port
                // parses; a port outside 0 to 65535 makes the NumericUpDown throw
                // ArgumentOutOfRangeException.
                if (host.Length > 0 && dbname.Length > 0 && int.TryParse(portstr, out port))
                {
                    this.textBoxMysqlServer.Text = host;
                    this.textBoxMysqlDatabase.Text = dbname;
                    this.numericUpDownMySQLPort.Value = port;
                    // The field handlers have already pushed the values to Globals; the test click
                    // reconnects, reloads the hub list and saves preferences.
                    this.buttonTestDBConnect.PerformClick();
                }
                else
                {
                    MessageBox.Show("Couldn't get attributes from that url");
                }
                return;
            }
            MessageBox.Show("Couldn't get attributes from that url");
        }

        private void textBoxMysqlServer_TextChanged(object sender, EventArgs e)
        {
            // The MySQL field handlers only update Globals; saving waits for a test click or the
            // form closing.
            if (!m_ignoreEvents)
            {
                Globals.MySQLServer = this.textBoxMysqlServer.Text;
            }
        }

        private void numericUpDownMySQLPort_ValueChanged(object sender, EventArgs e)
        {
            if (!m_ignoreEvents)
            {
                Globals.MySQLPort = (int)this.numericUpDownMySQLPort.Value;
            }
        }

        private void textBoxMysqlDatabase_TextChanged(object sender, EventArgs e)
        {
            if (!m_ignoreEvents)
            {
                Globals.DatabaseName = this.textBoxMysqlDatabase.Text;
            }
        }

        private void textBoxMysqlUserid_TextChanged(object sender, EventArgs e)
        {
            if (!m_ignoreEvents)
            {
                Globals.MySQLUserid = this.textBoxMysqlUserid.Text;
            }
        }

        private void textBoxMysqlPassword_TextChanged(object sender, EventArgs e)
        {
            if (!m_ignoreEvents)
            {
                Globals.MySQLPassword = this.textBoxMysqlPassword.Text;
            }
        }

        private void comboBoxContentGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            Globals.contentGroup = comboBoxContentGroup.Text;
            // TryGetValue sets hubID to null both for Global and for a name that is not in the
            // map.
            contentGroups.TryGetValue(Globals.contentGroup, out hubID);
        }

        private void toolStripStatusLabel1_Click(object sender, EventArgs e)
        {
            // IsLink is set only when an update is available, so clicks on other status text are
            // ignored.
            if (toolStripStatusLabel1.IsLink)
            {
                try
                {
                    Process.Start(CheckForUpdates.GetInstallerURL(Application.ProductName));
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Trouble downloading new build: " + ex.Message);
                }
            }
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripStatusLabel1.IsLink = false;

            // Repeats the launch-time check synchronously on the UI thread, then shows the result
            // in a message box.
            if (!CheckForUpdates.IsUpToDate(Application.ProductName, Application.ProductVersion))
            {
                if (CheckForUpdates.GetCurrentVersion(Application.ProductName).Length == 0)
                {
                    toolStripStatusLabel1.Text = Application.ProductName + " is not in the Check For Updates database";
                }
                else
                {
                    toolStripStatusLabel1.IsLink = true;
                    toolStripStatusLabel1.Text = "An update is available for " + Application.ProductName;
                }
            }
            else
            {
                toolStripStatusLabel1.Text = Application.ProductName + " is up-to-date";
            }

            MessageBox.Show(toolStripStatusLabel1.Text);
        }

        private void openLogsDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("explorer.exe", Globals.dataDir + "\\logs");
        }

        private void dateTimeOnairSpecial_ValueChanged(object sender, EventArgs e)
        {
            if (!m_ignoreEvents)
            {
                Globals.onairTime2 = this.dateTimeOnairSpecial.Value;
                Globals.WritePreferences();
            }
        }

        private void checkBoxReadOdds_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_ignoreEvents)
            {
                // Kept in Globals only; it is saved by the next preference write.
                Globals.readOdds = this.checkBoxReadOdds.Checked;
            }
        }
    }
}
