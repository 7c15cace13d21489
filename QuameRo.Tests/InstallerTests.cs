/*
 * Runs the installer class's Install and Uninstall against the current user's registry hive and
 * reads its log file under app data. Install points five image extensions at a ScreenDASH.exe
 * class, which has an "Open with" shell verb that runs the app assembly on the quoted file.
 * Uninstall puts back a .png value set before Install and clears the other extensions. It also
 * deletes the app's settings key, the class key and the settings file. A second Uninstall with
 * null state finds nothing to remove and still logs success.
 */
using System.Collections;
using System.IO;
using CustomInstallerActions;
using Microsoft.Win32;
using NUnit.Framework;

namespace QuameRo.Tests
{
    [TestFixture]
    public class InstallerTests
    {
        /// <summary>
        /// The log keeps lines from earlier runs, so the second test checks only the text written
        /// after a recorded length.
        /// </summary>
        static readonly string Log = Path.Combine(Ui.AppData, "ScreenDASH", "log.txt");

        [Test]
        public void InstallRegistersTheOpenWithVerbForEachExtension()
        {
            new ScreenDASH().Install(new Hashtable());

            foreach (string extension in new[] { ".png", ".jpg", ".jpeg", ".gif", ".bmp" })
            {
                Assert.AreEqual("ScreenDASH.exe", Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + extension).GetValue(""));
            }
            RegistryKey verb = Registry.CurrentUser.OpenSubKey(@"Software\Classes\ScreenDASH.exe\shell\ScreenDASH!");
            Assert.AreEqual("Open with &ScreenDASH!", verb.GetValue(""));
            // "%1" is quoted so that a file path containing spaces reaches the app as one
            // argument.
            Assert.AreEqual(typeof(LogWriter).Assembly.Location + " \"%1\"", verb.OpenSubKey("command").GetValue(""));
            StringAssert.Contains("Install: Successfully wrote values to registry", File.ReadAllText(Log));
            StringAssert.DoesNotContain("Error", File.ReadAllText(Log));
        }

        [Test]
        public void UninstallRemovesTheKeysAndTheSettingsFileAndRunsAgainWithNothingToRemove()
        {
            // The "pngfile" value set before Install is what Uninstall must restore from the state
            // Hashtable that Install filled.
            Registry.CurrentUser.CreateSubKey(@"Software\Classes\.png").SetValue("", "pngfile");
            Hashtable state = new Hashtable();
            new ScreenDASH().Install(state);
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ScreenDASH").SetValue("auth_code", "0");
            Directory.CreateDirectory(Path.GetDirectoryName(Ui.SettingsFile));
            UserPreference.SaveToFile();

            new ScreenDASH().Uninstall(state);
            Assert.AreEqual("pngfile", Registry.CurrentUser.OpenSubKey(@"Software\Classes\.png").GetValue(""));
            // The .jpg key stays in place, but its default value is gone.
            Assert.IsNull(Registry.CurrentUser.OpenSubKey(@"Software\Classes\.jpg").GetValue(""));
            Assert.IsNull(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ScreenDASH"));
            Assert.IsNull(Registry.CurrentUser.OpenSubKey(@"Software\Classes\ScreenDASH.exe"));
            Assert.IsFalse(File.Exists(Ui.SettingsFile));

            // Only the text that the second Uninstall appends is checked.
            int logged = File.ReadAllText(Log).Length;
            new ScreenDASH().Uninstall(null);
            string again = File.ReadAllText(Log).Substring(logged);
            StringAssert.Contains("Uninstall: Successfully removed values to registry", again);
            StringAssert.DoesNotContain("Error", again);
        }
    }
}
