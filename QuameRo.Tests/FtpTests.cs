/*
 * Runs uploads against an FTP server whose port comes from FTP_PORT and whose folder comes from
 * FTP_DIR. The first test uploads from the main window's FTP item in full mode. It checks the link
 * and the N/A codes, compares the file bytes on the server with the copy in ScreenCapture, and
 * checks that the notifier has left AsynchronousFtpUploader's static events once closed. The
 * second test shows that a refused login reaches UploadComplete with a WebException.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace QuameRo.Tests
{
    [TestFixture]
    public class FtpTests
    {
        static readonly string Server = "127.0.0.1:" + Environment.GetEnvironmentVariable("FTP_PORT");

        [Test]
        public void FullModeFtpUploadPutsTheShotOnTheServerAndShowsItsLink()
        {
            frmMain main = Ui.OpenMain(Ui.PictureFile(120, 80));
            // FTP is gated by trial mode, so IsTrial is false only until the link appears and is
            // then set back to true.
            AppSettings.IsTrial = false;
            UserPreference.ServerPath = Server;
            UserPreference.UserName = "quamero";
            UserPreference.Password = "secret";

            Ui.Click(Ui.Find<SocialNetwork>(main), "FTP");
            frmNotifier notifier = Ui.Notifier();
            Ui.WaitUntil(() => Ui.Text(notifier, "txtIMURL") != "");
            AppSettings.IsTrial = true;

            string link = Ui.Text(notifier, "txtIMURL");
            string name = Path.GetFileName(link);
            Assert.AreEqual("ftp://" + Server + "/" + name, link);
            Assert.AreEqual("N/A", Ui.Text(notifier, "txtForum"));
            Assert.AreEqual("N/A", Ui.Text(notifier, "txtHtml"));
            CollectionAssert.AreEqual(
                File.ReadAllBytes(Path.Combine(Ui.AppData, "ScreenCapture", name)),
                File.ReadAllBytes(Path.Combine(Environment.GetEnvironmentVariable("FTP_DIR"), name)));
            notifier.Close();
            main.Close();
            foreach (string uploaderEvent in new[] { "UploadComplete", "UploadProgress" })
            {
                // Each static event is read through its non-public static field, which holds the
                // delegate's invocation list.
                Delegate handlers = (Delegate)typeof(AsynchronousFtpUploader).GetField(uploaderEvent, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                // A handler whose Target is the closed notifier would still be called on later
                // uploads and would keep that form reachable.
                Assert.IsFalse(handlers != null && handlers.GetInvocationList().Any(h => h.Target == notifier), uploaderEvent);
            }
        }

        [Test]
        public void RefusedLoginReachesOperationException()
        {
            Form parent = new Form();
            parent.Show();
            FtpState outcome = null;
            // outcome stays null until UploadComplete fires, which is what the wait below polls
            // for.
            AsynchronousFtpUploader.UploadCompleteHandler done = state => outcome = state;
            AsynchronousFtpUploader.UploadComplete += done;
            AsynchronousFtpUploader.Parent = parent;

            AsynchronousFtpUploader.Begin("ftp://" + Server, Ui.PictureFile(10, 10), "quamero", "wrong");
            Ui.WaitUntil(() => outcome != null);
            // The handler is removed from the static event so that later uploads do not call back
            // into this test.
            AsynchronousFtpUploader.UploadComplete -= done;
            parent.Close();

            Assert.IsInstanceOf<System.Net.WebException>(outcome.OperationException);
        }
    }
}
