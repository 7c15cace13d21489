using System;
using System.IO;

namespace QuameRo
{
    /// <summary>
    /// Appends dated lines to log.txt in the settings folder, the folder of app.settings.xml.
    /// </summary>
    public class LogWriter
    {
        public static void WriteLog(string tag, string message)
        {
            string folder = Path.GetDirectoryName(UserPreference.configfilename);
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "log.txt"), DateTime.Now + " " + tag + ": " + message + Environment.NewLine);
        }
    }
}
