/*
 * Tests UserPreference's settings file, an XML data set of AppSetting rows, each with a name and a
 * value. SetUp saves the current preferences and keeps the file text. TearDown writes that text
 * back and reloads it, so the static preference values changed here do not reach other tests.
 * LoadFromFile returns 1 when every row loads, 0 when it had to create the folder and an empty
 * file, and -1 when a row fails to parse or the file is empty.
 */
using System.Drawing;
using System.IO;
using NUnit.Framework;

namespace QuameRo.Tests
{
    [TestFixture]
    public class PreferenceTests
    {
        string original;

        [SetUp]
        public void KeepThePreferences()
        {
            // The folder is created first because SaveToFile runs here before any load has created
            // it.
            Directory.CreateDirectory(Path.GetDirectoryName(Ui.SettingsFile));
            UserPreference.SaveToFile();
            original = File.ReadAllText(Ui.SettingsFile);
        }

        [TearDown]
        public void RestoreThePreferences()
        {
            File.WriteAllText(Ui.SettingsFile, original);
            UserPreference.LoadFromFile();
        }

        [Test]
        public void SaveThenLoadRestoresEveryRowButTheLastFileName()
        {
            // The family, size and style all differ from the defaults so that all three are
            // checked after the round trip.
            Font font = new Font(FontFamily.GenericSerif, 14, FontStyle.Bold);
            UserPreference.BackColor = Color.Navy;
            UserPreference.ForeColor = Color.Gold;
            UserPreference.LeftColor = Color.Olive;
            UserPreference.RightColor = Color.Teal;
            UserPreference.TextFont = font;
            UserPreference.PenSize = 9;
            UserPreference.EraserSize = 11;
            // LastUsedFileName is set but comes back empty after loading, because that row is not
            // restored.
            UserPreference.LastUsedFileName = "last.png";
            UserPreference.SetWarning(WarningType.Rasterize, false);
            UserPreference.SetWarning(WarningType.Crop, false);
            UserPreference.SetWarning(WarningType.Save, false);
            UserPreference.ImageUploadMode = UploadMode.FTP;
            UserPreference.ServerPath = "host/dir";
            UserPreference.UserName = "name";
            UserPreference.Password = "s3cret";
            UserPreference.SaveLocalCopy = true;
            UserPreference.LocalSavePath = "/copies";
            UserPreference.SavePath = "/saved";
            UserPreference.SilentModeKey = 7;
            UserPreference.FullModeKey = 8;
            UserPreference.LogonStartup = true;
            UserPreference.KeepOriginalSize = false;
            UserPreference.MinimizeOnCapture = false;
            UserPreference.MinimizedOnStart = true;
            UserPreference.UploadAs = UploadAs.GIF;
            UserPreference.RasterizeOnUpload = false;
            UserPreference.AdType = 3;
            UserPreference.PubID = "pub";
            UserPreference.SlotID = "slot";
            UserPreference.AutoCopylink = false;
            UserPreference.SaveToFile();
            string saved = File.ReadAllText(Ui.SettingsFile);
            // The password is not written in plain text, yet it loads back as s3cret.
            StringAssert.DoesNotContain("s3cret", saved);

            // Loading the original file first puts the values back, so the checks below show that
            // each value came from the saved file and not from memory.
            File.WriteAllText(Ui.SettingsFile, original);
            UserPreference.LoadFromFile();
            File.WriteAllText(Ui.SettingsFile, saved);
            Assert.AreEqual(1, UserPreference.LoadFromFile());

            Assert.AreEqual(Color.Navy.ToArgb(), UserPreference.BackColor.ToArgb());
            Assert.AreEqual(Color.Gold.ToArgb(), UserPreference.ForeColor.ToArgb());
            Assert.AreEqual(Color.Olive.ToArgb(), UserPreference.LeftColor.ToArgb());
            Assert.AreEqual(Color.Teal.ToArgb(), UserPreference.RightColor.ToArgb());
            // The font is compared by its name, its style as the text "Bold" and its size as the
            // text "14".
            Assert.AreEqual(new[] { font.Name, "Bold", "14" }, new[] { UserPreference.TextFont.Name, UserPreference.TextFont.Style.ToString(), UserPreference.TextFont.Size.ToString() });
            Assert.AreEqual(new[] { 9, 11, 3 }, new[] { UserPreference.PenSize, UserPreference.EraserSize, UserPreference.AdType });
            Assert.AreEqual("", UserPreference.LastUsedFileName);
            Assert.AreEqual(new[] { false, false, false }, new[] { UserPreference.GetWarning(WarningType.Rasterize), UserPreference.GetWarning(WarningType.Crop), UserPreference.GetWarning(WarningType.Save) });
            Assert.AreEqual(UploadMode.FTP, UserPreference.ImageUploadMode);
            Assert.AreEqual(UploadAs.GIF, UserPreference.UploadAs);
            Assert.AreEqual(new[] { "host/dir", "name", "s3cret", "/copies", "/saved", "pub", "slot" }, new[] { UserPreference.ServerPath, UserPreference.UserName, UserPreference.Password, UserPreference.LocalSavePath, UserPreference.SavePath, UserPreference.PubID, UserPreference.SlotID });
            // The hotkeys are uint, so the expected array is uint as well.
            Assert.AreEqual(new uint[] { 7, 8 }, new[] { UserPreference.SilentModeKey, UserPreference.FullModeKey });
            // The flags are checked in this order: SaveLocalCopy, LogonStartup, KeepOriginalSize,
            // MinimizeOnCapture, MinimizedOnStart, RasterizeOnUpload, AutoCopylink.
            Assert.AreEqual(
                new[] { true, true, false, false, true, false, false },
                new[] { UserPreference.SaveLocalCopy, UserPreference.LogonStartup, UserPreference.KeepOriginalSize, UserPreference.MinimizeOnCapture, UserPreference.MinimizedOnStart, UserPreference.RasterizeOnUpload, UserPreference.AutoCopylink });
        }

        [Test]
        public void ARowThatFailsToParseGivesMinusOneWithTheRowsBeforeItApplied()
        {
            UserPreference.PenSize = 5;
            UserPreference.EraserSize = 5;
            // The rows are pensize 7, then fg with a value that fails to parse, then erasersize 9.
            File.WriteAllText(Ui.SettingsFile,
                "<NewDataSet><AppSetting><name>pensize</name><value>7</value></AppSetting>" +
                "<AppSetting><name>fg</name><value>red</value></AppSetting>" +
                "<AppSetting><name>erasersize</name><value>9</value></AppSetting></NewDataSet>");

            Assert.AreEqual(-1, UserPreference.LoadFromFile());
            // Loading stops at the failing row. PenSize keeps the 7 read before it, and EraserSize
            // keeps its previous 5.
            Assert.AreEqual(7, UserPreference.PenSize);
            Assert.AreEqual(5, UserPreference.EraserSize);
        }

        [Test]
        public void AFirstRunCreatesTheFolderAndAnEmptyFileThatTheNextLoadReportsAsMinusOne()
        {
            // Deleting the folder recursively sets up a first run. That load returns 0 and leaves
            // a zero-length file, which the next load reports as -1.
            Directory.Delete(Path.GetDirectoryName(Ui.SettingsFile), true);
            Assert.AreEqual(0, UserPreference.LoadFromFile());
            Assert.AreEqual(0, new FileInfo(Ui.SettingsFile).Length);
            Assert.AreEqual(-1, UserPreference.LoadFromFile());
        }

        [Test]
        public void APasswordThatAnOlderFileHoldsAsPlainTextIsTakenAsItIs()
        {
            // A password row holding plain text is taken as it is, and the load still returns 1.
            File.WriteAllText(Ui.SettingsFile, "<NewDataSet><AppSetting><name>password</name><value>word</value></AppSetting></NewDataSet>");
            Assert.AreEqual(1, UserPreference.LoadFromFile());
            Assert.AreEqual("word", UserPreference.Password);
        }
    }
}
