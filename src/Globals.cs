/*
 * Process-wide settings and shared handles, all static. ReadPreferences loads the INI file from
 * the shared application data folder, or writes the current defaults there when the file is
 * missing, and WritePreferences saves every setting back. Most database and ticker settings sit
 * behind properties that all lock one object, so reads and writes from the datafeed thread and the
 * form do not overlap. The datafeed, flow and remaining fields are plain statics with no locking.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BLSoft;

namespace DBUpdater
{
    public class Globals
    {       
        // db layer
        public static DatabaseAccessor db;

        /// <summary>
        /// GetXml reports status text through this form, so it must be set before the datafeed is
        /// read.
        /// </summary>
        public static FormMain Form;
        
        /// <summary>
        /// The user ID and password are sent as plain lines during SocketWorker's login exchange;
        /// the server and port are where Connect dials.
        /// </summary>
        public static string DatafeedUserid = string.Empty;
        public static string DatafeedPassword = string.Empty;
        public static int DatafeedPort = 23;
        public static string DatafeedServer = "lfsfeed.stats.com";

        static string _MySQLServer = "localhost";
        public static string MySQLServer
        {
            get { lock (locker) { return _MySQLServer; } }
            set { lock (locker) { _MySQLServer = value; } }
        }
        
        static string _MySQLUserid = "Updater";
        public static string MySQLUserid
        {
            get { lock (locker) { return _MySQLUserid; } }
            set { lock (locker) { _MySQLUserid = value; } }
        }
        
        static string _MySQLPassword = "MYSQL_PASSWORD";
        public static string MySQLPassword
        {
            get { lock (locker) { return _MySQLPassword; } }
            set { lock (locker) { _MySQLPassword = value; } }
        }
        
        static string _DatabaseName = "superticker";
        public static string DatabaseName
        {
            get
            {
                lock (locker) { return _DatabaseName; }
            }
            set { lock (locker) { _DatabaseName = value; } }
        }

        static int _MySQLPort = 3306;
        public static int MySQLPort
        {
            get { lock (locker) { return _MySQLPort; } }
            set { lock (locker) { _MySQLPort = value; } }
        }

        static bool _readOdds = true;
        public static bool readOdds
        {
            get { lock (locker) { return _readOdds; } }
            set { lock (locker) { _readOdds = value; } }
        }

        public static bool startOnLaunch = true;

        public static int? hubID = null;

        public static string flowURL = "localhost/chameleon";
        public static string contentGroup = "Global";
        public static HashSet<string> soccerleagues = new HashSet<string>();

        /// <summary>
        /// Creates the common application data folder if needed and keeps its parent, dropping the
        /// last level. In Windows Forms that level is the product-version folder, so the settings
        /// file stays put when the version changes.
        /// </summary>
        public static string dataDir = Directory.CreateDirectory(Application.CommonAppDataPath).Parent.FullName;
        /// <summary>
        /// Static initializers run in textual order, so dataDir above is already set here. Moving
        /// this line before it would build the path from null and give just "\settings.ini".
        /// </summary>
        static string settingsINI = dataDir + @"\settings.ini";

        // super ticker
        private static DateTime _expiryTime = new DateTime(2013, 1, 1, 12, 0, 0);
        public static DateTime expiryTime
        {
            get
            {
                lock (locker) { return _expiryTime; }
            }
            set
            {
                lock (locker) { _expiryTime = value; }
            }
        }

        private static DateTime _onairTime = new DateTime(2013, 1, 1, 12, 0, 0);
        public static DateTime onairTime
        {
            get { lock (locker) { return _onairTime; } }
            set { lock (locker) { _onairTime = value; } }
        }

        private static DateTime _onairTime2 = new DateTime(2013, 1, 1, 7, 0, 0);
        public static DateTime onairTime2
        {
            get { lock (locker) { return _onairTime2; } }
            set { lock (locker) { _onairTime2 = value; } }
        }

        private static bool _restartDatafeed = false;
        /// <summary>
        /// SocketWorker.Read sets this when the feed times out, fails or drops, as the signal that
        /// the datafeed should be reconnected.
        /// </summary>
        public static bool restartDatafeed
        {
            get { lock (locker) { return _restartDatafeed; } }
            set { lock (locker) { _restartDatafeed = value; } }
        }

        private static bool _onairTimeEnabled = true;
        public static bool onairTimeEnabled
        {
            get { lock (locker) { return _onairTimeEnabled; } }
            set { lock (locker) { _onairTimeEnabled = value; } }
        }

        /// <summary>
        /// On first run there is no file, so the current defaults are written out and kept as they
        /// are rather than read back.
        /// </summary>
        public static void ReadPreferences()
        {
            if (!File.Exists(settingsINI))
            {
                WritePreferences();
                return;
            }

            // Each read passes the current value along with the section and key, and the typed
            // value it returns replaces that value. The section and key names must match those in
            // WritePreferences for settings to round-trip.
            IniFile INI = new IniFile(settingsINI);

            // MySQL stuff
            MySQLServer = INI.ReadValue("MySQL", "Server", MySQLServer);
            MySQLUserid = INI.ReadValue("MySQL", "Userid", MySQLUserid);
            MySQLPassword = INI.ReadValue("MySQL", "Password", MySQLPassword);
            MySQLPort = INI.ReadValue("MySQL", "Port", MySQLPort);
            DatabaseName = INI.ReadValue("MySQL", "Database", DatabaseName);

            // Flow
            flowURL = INI.ReadValue("Flow", "URL", flowURL);
            contentGroup = INI.ReadValue("Flow", "Content Group", contentGroup);

            // Stats data
            DatafeedServer = INI.ReadValue("Stats Inc.", "Server", DatafeedServer);
            DatafeedPort = INI.ReadValue("Stats Inc.", "Port", DatafeedPort);
            DatafeedUserid = INI.ReadValue("Stats Inc.", "Userid", DatafeedUserid);
            DatafeedPassword = INI.ReadValue("Stats Inc.", "Password", DatafeedPassword);

            // super ticker
            expiryTime = INI.ReadValue("Super Ticker", "Daily Expiry Time", expiryTime);
            onairTime = INI.ReadValue("Super Ticker", "Onair Time", onairTime);
            onairTime2 = INI.ReadValue("Super Ticker", "Onair Time Special", onairTime2);
            onairTimeEnabled = INI.ReadValue("Super Ticker", "Onair Time Enabled", onairTimeEnabled);
            startOnLaunch = INI.ReadValue("Super Ticker", "Start On Launch", startOnLaunch);
            readOdds = INI.ReadValue("Super Ticker", "Read Odds", readOdds);
        }

        /// <summary>
        /// Writes every setting, credentials included, under the same sections and keys that
        /// ReadPreferences reads. Adding a setting means adding it to both methods.
        /// </summary>
        public static void WritePreferences()
        {
            IniFile INI = new IniFile(settingsINI);

            // MySQL
            INI.WriteValue("MySQL", "Server", MySQLServer);
            INI.WriteValue("MySQL", "Userid", MySQLUserid);
            INI.WriteValue("MySQL", "Password", MySQLPassword);
            INI.WriteValue("MySQL", "Port", MySQLPort);
            INI.WriteValue("MySQL", "Database", DatabaseName);

            // Flow
            INI.WriteValue("Flow", "URL", flowURL);
            INI.WriteValue("Flow", "Content Group", contentGroup);

            // Stats data
            INI.WriteValue("Stats Inc.", "Server", DatafeedServer);
            INI.WriteValue("Stats Inc.", "Port", DatafeedPort);
            INI.WriteValue("Stats Inc.", "Userid", DatafeedUserid);
            INI.WriteValue("Stats Inc.", "Password", DatafeedPassword);

            // super ticker
            INI.WriteValue("Super Ticker", "Daily Expiry Time", expiryTime);
            INI.WriteValue("Super Ticker", "Onair Time", onairTime);
            INI.WriteValue("Super Ticker", "Onair Time Special", onairTime2);
            INI.WriteValue("Super Ticker", "Onair Time Enabled", onairTimeEnabled);
            INI.WriteValue("Super Ticker", "Start On Launch", startOnLaunch);
            INI.WriteValue("Super Ticker", "Read Odds", readOdds);
        }

        // locker
        private static readonly object locker = new object();
    }
}
