/*
 * Opens the main window with IsTrial false and no settings file. It checks that the picture keeps
 * its size and pixels, that trial mode is on again, and that an empty settings file exists while
 * the window is open. It then checks that closing saves the preferences, so the next load returns
 * 1. Opening with null instead gives an 800×600 picture filled with BackColor, which is checked at
 * its centre (400,300).
 */
using System.Drawing;
using System.IO;
using DrawTools;
using NUnit.Framework;

namespace QuameRo.Tests
{
    [TestFixture]
    public class StartTests
    {
        [Test]
        public void MainWindowOpensThePictureInTrialModeAndSavesThePreferencesOnClose()
        {
            AppSettings.IsTrial = false;
            File.Delete(Ui.SettingsFile);
            frmMain main = Ui.OpenMain(Ui.PictureFile(300, 200));
            DrawArea area = Ui.Find<DrawArea>(main);
            Assert.AreEqual(new Size(300, 200), area.Picture.Size);
            Assert.AreEqual(Color.Red.ToArgb(), area.Picture.GetPixel(15, 15).ToArgb());
            Assert.IsTrue(AppSettings.IsTrial);
            Assert.AreEqual(0, new FileInfo(Ui.SettingsFile).Length);
            main.Close();
            Assert.AreEqual(1, UserPreference.LoadFromFile());

            main = Ui.OpenMain(null);
            area = Ui.Find<DrawArea>(main);
            Assert.AreEqual(new Size(800, 600), area.Picture.Size);
            Assert.AreEqual(UserPreference.BackColor.ToArgb(), area.Picture.GetPixel(400, 300).ToArgb());
            main.Close();
        }
    }
}
