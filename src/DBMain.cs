using System;
using System.Windows.Forms;
using BLSoft;

namespace DBUpdater
{
    class DBMain
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            try
            {
                // Any exception escaping the form is swallowed, so the process just exits with
                // nothing logged here.
                SingleApplication.Run(new FormMain());
            }
            catch { }
        }
    }
}
