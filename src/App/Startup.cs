using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Net.Mail;
using System.Security.Cryptography;

namespace App
{
    static class Startup
    {
        /// <summary>
        /// Windows Forms needs the single-threaded apartment on the UI thread for COM-based
        /// controls and dialogs.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Initializer.Initialize();
            Application.EnableVisualStyles();
            // Passes true when the first command-line value is nonzero.
            Application.SetCompatibleTextRenderingDefault(CommandLine.GetValue(0) != 0);
            Application.Run(new TalraLor.MainForm());
        }
    }
}
