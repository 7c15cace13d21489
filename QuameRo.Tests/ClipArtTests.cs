/*
 * Tests frmClipArtSelection on clip-art folder trees built under the temp folder, where every PNG
 * has a matching copy in a thumbs subfolder. Each subfolder of the root becomes a tab with a
 * capitalized title, and a thumbs folder at the root is not made into a tab. A root with no
 * subfolders gives one tab titled with the form's second argument. In trial mode only three images
 * go to lstAvailable and the rest go to lstNotAvailable. The path the form returns is then passed
 * to frmMain.AddClipArt.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DrawTools;
using NUnit.Framework;

namespace QuameRo.Tests
{
    [TestFixture]
    public class ClipArtTests
    {
        /// <summary>
        /// A new GUID-named folder on every call keeps each test's files apart from the others.
        /// </summary>
        static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        /// <summary>
        /// Writes folder/name.png in the colour and its thumbnail in folder/thumbs.
        /// </summary>
        static void AddClipArt(string folder, string name, Color color)
        {
            // The thumbs folder is made first because Bitmap.Save fails when the target directory
            // does not exist.
            Directory.CreateDirectory(Path.Combine(folder, "thumbs"));
            foreach (string path in new[] { Path.Combine(folder, name + ".png"), Path.Combine(folder, "thumbs", name + ".png") })
            {
                // Both the image and its thumbnail are 30×20 in one solid colour, so pixel (29,19)
                // is the last one inside the image.
                using (Bitmap bitmap = new Bitmap(30, 20))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                    bitmap.Save(path);
                }
            }
        }

        static ListView List(TabPage page, string name)
        {
            // Single fails the test when the page has no list view with this name or has more than
            // one.
            return page.Controls.OfType<ListView>().Single(l => l.Name == name);
        }

        [Test]
        public void TwoSubfoldersBecomeTwoTabsAndThumbsFoldersAreSkipped()
        {
            string root = NewFolder();
            AddClipArt(Path.Combine(root, "animals"), "cat", Color.Green);
            AddClipArt(Path.Combine(root, "shapes"), "square", Color.Blue);
            // The root-level thumbs folder checks that thumbs folders are skipped, so only two
            // tabs are expected.
            Directory.CreateDirectory(Path.Combine(root, "thumbs"));

            TabControl tabs = Ui.Find<TabControl>(new frmClipArtSelection(root, "Clip Art"));
            // AreEquivalent ignores order, so tab order does not matter here.
            CollectionAssert.AreEquivalent(new[] { "Animals", "Shapes" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
            Assert.AreEqual("cat", List(tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "Animals"), "lstAvailable").Items[0].Text);
        }

        [Test]
        public void TrialModeLocksAllButTheFirstThree()
        {
            string root = NewFolder();
            foreach (string name in new[] { "a", "b", "c", "d" }) AddClipArt(root, name, Color.Green);
            AppSettings.IsTrial = true;

            TabPage page = Ui.Find<TabControl>(new frmClipArtSelection(root, "Clip Art")).TabPages.Cast<TabPage>().Single();
            Assert.AreEqual("Clip Art", page.Text);
            // Four images with the trial flag set leave three available and one locked.
            Assert.AreEqual(3, List(page, "lstAvailable").Items.Count);
            Assert.AreEqual("0", List(page, "lstNotAvailable").Items.Cast<ListViewItem>().Single().Tag);
        }

        [Test]
        public void ChosenClipArtIsDrawnAtThePictureCorner()
        {
            string root = NewFolder();
            AddClipArt(root, "blue", Color.Blue);
            frmClipArtSelection selection = new frmClipArtSelection(root, "Clip Art");
            ListView available = List(Ui.Find<TabControl>(selection).TabPages[0], "lstAvailable");
            // OnClick is raised with the first item selected, and after Close SelectedPath holds
            // the full path to blue.png.
            selection.Show();
            available.Items[0].Selected = true;
            Ui.Raise(available, "OnClick", EventArgs.Empty);
            selection.Close();
            Assert.AreEqual(Path.Combine(root, "blue.png"), selection.SelectedPath);

            frmMain main = Ui.OpenMain(Ui.PictureFile(100, 100));
            main.AddClipArt(selection.SelectedPath);
            main.AddClipArt("");
            Bitmap picture = Ui.Find<DrawArea>(main).Picture;
            // The 30×20 image sits at the picture's top-left, so (29,19) is blue and (30,40) lies
            // outside it and stays white.
            Assert.AreEqual(Color.Blue.ToArgb(), picture.GetPixel(29, 19).ToArgb());
            Assert.AreEqual(Color.White.ToArgb(), picture.GetPixel(30, 40).ToArgb());
            main.Close();
        }
    }
}
