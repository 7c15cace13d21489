/*
 * Checks that AppSettings.CheckInstall fails both when the SOFTWARE\ScreenDASH key is missing and
 * when auth_code does not match, with or without an argument. It also checks the message
 * GetRegErrorMessage gives when the server refuses a receipt and when no connection can be made.
 */
using System.Net.Sockets;
using Microsoft.Win32;
using NUnit.Framework;

namespace QuameRo.Tests
{
    [TestFixture]
    public class LicenceTests
    {
        [Test]
        public void CheckInstallFailsWithoutAKeyAndWithAWrongAuthCode()
        {
            // The false argument makes the delete pass even when the key does not exist.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\ScreenDASH", false);
            Assert.IsFalse(AppSettings.CheckInstall());

            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ScreenDASH").SetValue("auth_code", "0123456789abcdef");
            Assert.IsFalse(AppSettings.CheckInstall());
            Assert.IsFalse(AppSettings.CheckInstall("cpu"));
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\ScreenDASH");
        }

        [Test]
        public void RegisterIsRefusedByTheServerAndFailsWithoutOne()
        {
            Assert.IsFalse(AppSettings.Register("receipt", RegistrationType.Install));
            Assert.AreEqual("Receipt is invalid", AppSettings.GetRegErrorMessage());

            TcpListener closed = Ui.Listener();
            Ui.ProxyAt(closed);
            // The listener is stopped before Register runs, so nothing accepts connections on its
            // port.
            closed.Stop();
            Assert.IsFalse(AppSettings.Register("receipt", RegistrationType.Membership));
            Ui.ProxyAt(null);
            Assert.AreEqual("Application internal error", AppSettings.GetRegErrorMessage());
        }
    }
}
