using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

[assembly: RequiresSTA]

namespace QuameRo.Tests
{
    /// <summary>
    /// Drives the program's windows: run.sh starts the tests under Xvfb with a fresh HOME, the
    /// image host stand-in as http_proxy and an FTP server on FTP_PORT serving FTP_DIR.
    /// </summary>
    static class Ui
    {
        public static readonly string AppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        public static readonly string SettingsFile = Path.Combine(AppData, "ScreenDASH", "app.settings.xml");

        static readonly IWebProxy HostProxy = WebRequest.DefaultWebProxy;

        /// <summary>
        /// A loopback listener that accepts and never answers; stopped, its port refuses.
        /// </summary>
        public static TcpListener Listener()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            return listener;
        }

        /// <summary>
        /// Sends the web requests to the listener's port instead of the stand-in, or back to the
        /// stand-in with null.
        /// </summary>
        public static void ProxyAt(TcpListener listener)
        {
            WebRequest.DefaultWebProxy = listener == null ? HostProxy : new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        }

        /// <summary>
        /// Pumps the window messages until done() holds, and fails after 20 seconds.
        /// </summary>
        public static void WaitUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.IsTrue(done(), "timed out");
        }

        public static T Find<T>(Control root) where T : Control
        {
            return root as T ?? root.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        public static string Text(Control root, string name)
        {
            return root.Controls.Find(name, true)[0].Text;
        }

        public static frmNotifier Notifier()
        {
            return Application.OpenForms.OfType<frmNotifier>().LastOrDefault();
        }

        /// <summary>
        /// Raises the strip's ItemClicked for the item with the text, as a click on it does.
        /// </summary>
        public static void Click(ToolStrip strip, string text)
        {
            Raise(strip, "OnItemClicked", new ToolStripItemClickedEventArgs(strip.Items.Cast<ToolStripItem>().First(i => i.Text == text)));
        }

        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// A white picture with a red square at (10, 10), saved as a PNG file.
        /// </summary>
        public static string PictureFile(int width, int height)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Red, 10, 10, 20, 20);
                bitmap.Save(path);
            }
            return path;
        }

        public static frmMain OpenMain(string picture)
        {
            frmMain main = new frmMain(picture);
            main.Show();
            Application.DoEvents();
            return main;
        }
    }
}
