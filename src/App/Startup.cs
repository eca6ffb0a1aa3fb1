using System;
using System.Windows.Forms;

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
            // Passes true when the constant at offset 0 is nonzero.
            Application.SetCompatibleTextRenderingDefault(IntConstants.Get(0) != 0);
            Application.Run(new TalraLor.MainForm());
        }
    }
}
