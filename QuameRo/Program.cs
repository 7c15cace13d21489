using System;
using System.Windows.Forms;

namespace QuameRo
{
    static class Program
    {
        /// <summary>
        /// Opens the main window with the picture named by the first argument, which the
        /// installer's "Open with" verb passes as "%1", or with a blank picture.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain(args.Length > 0 ? args[0] : null));
        }
    }
}
