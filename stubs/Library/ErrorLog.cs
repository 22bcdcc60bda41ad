// Stand-in for the outside BLSoft library (ErrorLog): a plain daily text log in the "logs"
// folder under the program's data folder.
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace BLSoft
{
    public enum ErrorLogType
    {
        Status,
        ErrorLog,
        DATABASE,
        GENERAL,
        ERROR,
        Error
    }

    public static class ErrorLog
    {
        private const string DATE_FORMAT = "yyyy-MM-dd";
        private static readonly object locker = new object();

        /// <summary>
        /// The parent of Application.CommonAppDataPath, the same folder as Globals.dataDir.
        /// </summary>
        private static readonly string LogDirectory = Path.Combine(Directory.CreateDirectory(Application.CommonAppDataPath).Parent.FullName, "logs");

        private static string CurrentLogFile
        {
            get { return Path.Combine(LogDirectory, DateTime.Now.ToString(DATE_FORMAT, CultureInfo.InvariantCulture) + ".log"); }
        }

        public static void Log(string message)
        {
            Log(ErrorLogType.GENERAL, message);
        }

        public static void Log(ErrorLogType type, string message)
        {
            // Text read off the socket may carry NUL padding; a text log holds none.
            string line = string.Format("{0} [{1}] {2}{3}", DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture), type, message.Replace("\0", string.Empty), Environment.NewLine);
            try
            {
                lock (locker)
                {
                    Directory.CreateDirectory(LogDirectory);
                    File.AppendAllText(CurrentLogFile, line);
                }
            }
            catch { }
        }

        /// <summary>
        /// Deletes the daily log files whose date is before the given date.
        /// </summary>
        public static void FlushOldLogs(DateTime date)
        {
            lock (locker)
            {
                if (!Directory.Exists(LogDirectory))
                    return;
                foreach (string file in Directory.GetFiles(LogDirectory, "*.log"))
                {
                    DateTime day;
                    if (DateTime.TryParseExact(Path.GetFileNameWithoutExtension(file), DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out day) && day < date.Date)
                        File.Delete(file);
                }
            }
        }

        public static void ShowCurrentLog()
        {
            string text;
            lock (locker)
            {
                text = File.Exists(CurrentLogFile) ? File.ReadAllText(CurrentLogFile) : string.Empty;
            }

            using (Form form = new Form())
            {
                form.Text = "Today's Log";
                form.Size = new System.Drawing.Size(640, 480);
                TextBox box = new TextBox();
                box.Multiline = true;
                box.ReadOnly = true;
                box.ScrollBars = ScrollBars.Both;
                box.Dock = DockStyle.Fill;
                box.Text = text;
                form.Controls.Add(box);
                form.ShowDialog();
            }
        }

        public static void ClearCurrentLog()
        {
            lock (locker)
            {
                if (File.Exists(CurrentLogFile))
                    File.WriteAllText(CurrentLogFile, string.Empty);
            }
        }
    }
}
