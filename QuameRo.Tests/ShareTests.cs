/*
 * Tests the main window's share strip. Each test opens the main window on a 120×80 picture, clicks
 * a SocialNetwork item and watches the frmNotifier that appears. The tests cover a successful
 * upload with its link, forum code, HTML code, clipboard copy, local copy and rasterizing. They
 * also cover cancelling, an unreachable host, and a full-mode upload to the Facebook item.
 * TearDown closes every open notifier and the main window. TrialGateTests uses a strip that stands
 * alone, so the main window's Trial handler is not involved.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DrawTools;
using NUnit.Framework;

namespace QuameRo.Tests
{
    [TestFixture]
    public class ShareTests
    {
        frmMain main;
        SocialNetwork strip;

        [SetUp]
        public void OpenMain()
        {
            main = Ui.OpenMain(Ui.PictureFile(120, 80));
            strip = Ui.Find<SocialNetwork>(main);
        }

        [TearDown]
        public void CloseMain()
        {
            Ui.ProxyAt(null);
            // ToList takes a copy first, because closing a form removes it from
            // Application.OpenForms while the list is being walked.
            Application.OpenForms.OfType<frmNotifier>().ToList().ForEach(n => n.Close());
            main.Close();
        }

        static byte[] Download(string url)
        {
            return new WebClient().DownloadData(url);
        }

        [Test]
        public void ScreenDashUploadShowsTheLinkAndTheCodesAndCopiesTheLink()
        {
            string localCopies = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            UserPreference.SaveLocalCopy = true;
            UserPreference.LocalSavePath = localCopies;
            // The Rasterize warning is left on. The later checks show that the upload flattened
            // the ellipse and the preference is still on.
            UserPreference.SetWarning(WarningType.Rasterize, true);
            DrawArea area = Ui.Find<DrawArea>(main);
            // The ellipse spans x 60 to 100 and y 10 to 50, with its vertical middle at 30. So
            // (60,30) is on the outline and (80,30) is inside it, which stays white.
            area.GraphicsList.Add(new DrawEllipse(60, 10, 40, 40));

            Ui.Click(strip, "ScreenDASH");
            frmNotifier notifier = Ui.Notifier();
            Ui.WaitUntil(() => Ui.Text(notifier, "txtIMURL") != "");
            // SaveLocalCopy is switched off straight away so other tests write no local copies.
            UserPreference.SaveLocalCopy = false;

            string link = Ui.Text(notifier, "txtIMURL");
            StringAssert.StartsWith(AppSettings.ScreenDashURL, link);
            // The forum and HTML codes both use the link with ".png" added.
            Assert.AreEqual("[IMG]" + link + ".png[/IMG]", Ui.Text(notifier, "txtForum"));
            StringAssert.Contains("<img src=\"" + link + ".png\"", Ui.Text(notifier, "txtHtml"));
            Assert.AreEqual(link, Clipboard.GetText());
            Assert.AreEqual(0, area.GraphicsList.Count);
            Assert.IsTrue(UserPreference.GetWarning(WarningType.Rasterize));

            using (Bitmap hosted = new Bitmap(new MemoryStream(Download(link + ".png"))))
            {
                Assert.AreEqual(new Size(120, 80), hosted.Size);
                // Red at (15,15) is the same picture pixel that StartTests checks after opening.
                Assert.AreEqual(Color.Red.ToArgb(), hosted.GetPixel(15, 15).ToArgb());
                Assert.AreEqual(Color.Black.ToArgb(), hosted.GetPixel(60, 30).ToArgb());
                Assert.AreEqual(Color.White.ToArgb(), hosted.GetPixel(80, 30).ToArgb());
            }
            // Exactly one local copy exists, named with a "shot_" prefix. The bytes served at the
            // link without ".png" match the ScreenCapture file of that name.
            string shot = Directory.GetFiles(localCopies).Single();
            StringAssert.StartsWith("shot_", Path.GetFileName(shot));
            CollectionAssert.AreEqual(Download(link), File.ReadAllBytes(Path.Combine(Ui.AppData, "ScreenCapture", Path.GetFileName(shot))));
        }

        [Test]
        public void CancelShowsCancelledAndThenCloses()
        {
            TcpListener silent = Ui.Listener();
            Ui.ProxyAt(silent);

            Ui.Click(strip, "ScreenDASH");
            frmNotifier notifier = Ui.Notifier();
            Button cancel = (Button)notifier.Controls.Find("btnCancel", true)[0];
            // The first Cancel click puts "Cancelled" in all three boxes. A second click disposes
            // the notifier.
            cancel.PerformClick();
            Ui.WaitUntil(() => Ui.Text(notifier, "txtIMURL") == "Cancelled");
            Assert.AreEqual("Cancelled", Ui.Text(notifier, "txtForum"));
            Assert.AreEqual("Cancelled", Ui.Text(notifier, "txtHtml"));

            cancel.PerformClick();
            Assert.IsTrue(notifier.IsDisposed);
            silent.Stop();
        }

        [Test]
        public void UnreachableHostShowsTheErrorPageAndCloses()
        {
            TcpListener closed = Ui.Listener();
            Ui.ProxyAt(closed);
            // The listener is stopped before the click, so the connection is refused. The notifier
            // then disposes itself, and the static wbBrowser is shown.
            closed.Stop();

            Ui.Click(strip, "ScreenDASH");
            frmNotifier notifier = Ui.Notifier();
            Ui.WaitUntil(() => notifier.IsDisposed);
            Assert.IsTrue(frmMain.wbBrowser.Visible);
        }

        [Test]
        public void FullModeFacebookUploadsAndOpensTheNetworkPage()
        {
            // Full mode is on only for the click and is set back to trial once the notifier has
            // gone.
            AppSettings.IsTrial = false;
            Ui.Click(strip, "Facebook");
            frmNotifier notifier = Ui.Notifier();
            Ui.WaitUntil(() => notifier.IsDisposed);
            AppSettings.IsTrial = true;

            Assert.IsTrue(frmMain.wbBrowser.Visible);
            using (Bitmap hosted = new Bitmap(new MemoryStream(Download(AppSettings.ScreenDashURL + SocialNetwork.FileName))))
            {
                Assert.AreEqual(Color.Red.ToArgb(), hosted.GetPixel(15, 15).ToArgb());
            }
        }
    }

    /// <summary>
    /// The main window's own Trial handler shows a message box, so the strip stands alone here.
    /// </summary>
    [TestFixture]
    public class TrialGateTests
    {
        /// <summary>
        /// In trial mode each non-default item raises the static Trial event and creates no
        /// notifier, so two clicks count 2.
        /// </summary>
        [Test]
        public void TrialModeRaisesTrialForAnyOtherNetworkAndUploadsNothing()
        {
            SocialNetwork alone = new SocialNetwork();
            alone.Items.Add("Facebook");
            alone.Items.Add("FTP");
            int raised = 0;
            SocialNetwork.TrialHandler count = () => raised++;
            SocialNetwork.Trial += count;
            AppSettings.IsTrial = true;

            Ui.Click(alone, "Facebook");
            Ui.Click(alone, "FTP");
            // The counter is removed from the static event so that it does not count clicks in
            // other tests.
            SocialNetwork.Trial -= count;

            Assert.AreEqual(2, raised);
            Assert.IsNull(Ui.Notifier());
        }
    }
}
