// Stand-in for the outside BLSoft library (SingleApplication, VersionInfo, Utilities,
// CheckForUpdates). The maker's web pages and update service can't be had here: the pages
// answer with a message box, and the update check reads a plain list, updates.ini, beside the
// program.
using System;
using System.IO;
using System.Windows.Forms;

namespace BLSoft
{
    public static class SingleApplication
    {
        /// <summary>
        /// Runs the form as the main window, one instance at a time. The instance holds a lock on
        /// a file in the temp folder (a record lock, shared between processes); a second start
        /// that can't take it ends at once.
        /// </summary>
        public static void Run(Form form)
        {
            string lockPath = Path.Combine(Path.GetTempPath(), Application.ProductName + ".lock");
            using (FileStream lockFile = new FileStream(lockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                try
                {
                    lockFile.Lock(0, 1);
                }
                catch (IOException)
                {
                    return;
                }
                Application.Run(form);
            }
        }
    }

    public class VersionInfo
    {
        internal Version version;

        /// <summary>
        /// Reads the leading numbers of a version text such as "1.2.3" or "1.2.3+build".
        /// </summary>
        public static VersionInfo Parse(string text)
        {
            string numbers = text.Split('+', '-', ' ')[0];
            if (numbers.IndexOf('.') < 0)
                numbers += ".0";
            return new VersionInfo { version = new Version(numbers) };
        }

        public override string ToString()
        {
            return version.ToString();
        }
    }

    public static class Utilities
    {
        /// <summary>
        /// The English ordinal of n: 1st, 2nd, 3rd, 4th, 11th, 12th, 13th, 21st, ...
        /// </summary>
        public static string ThIt(int n)
        {
            string suffix = "th";
            if (n % 100 < 11 || n % 100 > 13)
            {
                switch (n % 10)
                {
                    case 1: suffix = "st"; break;
                    case 2: suffix = "nd"; break;
                    case 3: suffix = "rd"; break;
                }
            }
            return n + suffix;
        }

        public static void ShowAbout()
        {
            MessageBox.Show(string.Format("{0}\r\nVersion {1}", Application.ProductName, Application.ProductVersion), "About " + Application.ProductName);
        }

        public static void StartProcessContactUs()
        {
            MessageBox.Show("The contact page is not available here.", Application.ProductName);
        }

        public static void StartProcessSupport()
        {
            MessageBox.Show("The bug report page is not available here.", Application.ProductName);
        }
    }

    public static class CheckForUpdates
    {
        /// <summary>
        /// One section per product with the keys "Current Version", "Release Notes URL" and
        /// "Installer URL".
        /// </summary>
        private static readonly string UpdateListPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "updates.ini");

        private static string Read(string product, string key)
        {
            return new IniFile(UpdateListPath).ReadValue(product, key, string.Empty);
        }

        /// <summary>
        /// False when the product is not listed or a newer version is listed.
        /// </summary>
        public static bool IsUpToDate(string product, string version)
        {
            string current = GetCurrentVersion(product);
            return current.Length > 0 && VersionInfo.Parse(current).version <= VersionInfo.Parse(version).version;
        }

        public static string GetCurrentVersion(string product)
        {
            return Read(product, "Current Version");
        }

        public static string GetReleaseNotesURL(string product)
        {
            string url = Read(product, "Release Notes URL");
            return url.Length > 0 ? url : null;
        }

        public static string GetInstallerURL(string product)
        {
            return Read(product, "Installer URL");
        }
    }
}
