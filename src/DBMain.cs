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
                // Any exception escaping the form is logged, and the process exits with code 1.
                SingleApplication.Run(new FormMain());
            }
            catch (Exception x)
            {
                ErrorLog.Log(ErrorLogType.ERROR, "Main(): " + x.Message);
                Environment.ExitCode = 1;
            }
        }
    }
}
