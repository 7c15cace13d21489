/*
 * Shows a modal clip-art picker built from a folder on disk and reports the chosen file through
 * SelectedPath. The constructor turns each category subfolder, or the folder itself, into a tab
 * via AddTabPage, then fills that tab's two list views with AddImages, which reads PNG thumbnails
 * from a thumbs subfolder. In trial mode only the first three thumbnails per folder are
 * selectable; the rest get a lock overlay and go to the unavailable list. The click and
 * double-click handlers share the selected_path field, which the caller reads after the dialog
 * closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace QuameRo
{
    public class frmClipArtSelection : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The designer builds this tab control with a template page; the constructor clears that
        /// page along with its labels and lists, and adds runtime pages instead.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ListView lstAvailable;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ListView lstNotAvailable;
        private System.Windows.Forms.Label lblNotAvailable;
        private System.Windows.Forms.Label lblAvailable;

        string folder_path = "";
        /// <summary>
        /// Set by the list click handlers; it is empty when nothing is selected and "0" when a
        /// locked item was picked.
        /// </summary>
        private string selected_path = "";
        public string SelectedPath
        {
            get { return selected_path; }
            set { selected_path = value; }
        }
        /// <summary>
        /// folderPath is the clip-art root; name is the title of the single tab used when the root
        /// has at most one subfolder.
        /// </summary>
        public frmClipArtSelection(string folderPath, string name)
        {
            folder_path = folderPath;
            InitializeComponent();

            //populate tabs
            tabControl1.TabPages.Clear();
            // A missing folder leaves the dialog with no tabs at all.
            if (Directory.Exists(folder_path))
            {
                DirectoryInfo root = new DirectoryInfo(folder_path);
                DirectoryInfo[] dirs = root.GetDirectories();
                // With two or more subfolders, each one becomes a category tab. With zero or one
                // subfolder (for instance only thumbs), the root itself is shown as one tab, so a
                // lone category subfolder is never scanned.
                if (dirs.Length > 1)
                {
                    foreach (DirectoryInfo di in dirs)
                    {
                        // Any folder whose name contains "thumbs" is skipped and gets no tab.
                        if (!di.Name.Contains("thumbs"))
                        {
                            TabPage page = AddTabPage(tabControl1, UppercaseFirstCharacter(di.Name));
                            AddImages(page, di);
                        }
                    }
                }
                else
                {
                    TabPage page = AddTabPage(tabControl1, name);
                    AddImages(page, root);
                }
            }
        }

        /// <summary>
        /// Capitalises only the first character, so "animals" gives "Animals"; null or empty input
        /// yields an empty string.
        /// </summary>
        string UppercaseFirstCharacter(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        /// <summary>
        /// Relies on AddTabPage having added the available list at index 0 and the unavailable list
        /// at index 1 of the page's controls.
        /// </summary>
        void AddImages(TabPage page, DirectoryInfo di)
        {
            ListView lvAvailable = page.Controls[0] as ListView;
            ListView lvNotAvailable = page.Controls[1] as ListView;
            FileInfo[] fiArray = di.GetFiles(Path.Combine("thumbs", "*.png"));
            //reference: MSDN ListView Tutorial (http://msdn.microsoft.com/en-us/library/aa983739(v=vs.71).aspx)
            ImageList lvImages = new ImageList();
            // One ImageList serves both lists on the page and scales every thumbnail to 70 by 60
            // pixels, so image indexes count across both lists.
            lvImages.ImageSize = new Size(70, 60);
            lvAvailable.LargeImageList = lvImages;
            lvNotAvailable.LargeImageList = lvImages;
            string baseName = string.Empty;
            for (int idx = 0; idx < fiArray.Length; idx++)
            {
                baseName = Path.GetFileNameWithoutExtension(fiArray[idx].Name);
                string actualPath = Path.Combine(di.FullName, "thumbs", fiArray[idx].Name);

                // Read through a stream so that the thumbnail file is not kept open.
                Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(actualPath)));
                ListViewItem item;
                // In trial mode the first three thumbnails in the order GetFiles returns (idx 0,
                // 1, 2) stay selectable; with five files, idx 3 and 4 are locked.
                if (AppSettings.IsTrial && idx >= 3)
                {
                    int imageWidth = img.Width;
                    int imageHeight = img.Height;

                    //new image
                    Bitmap newImage = new Bitmap(imageWidth, imageHeight);
                    //set resolution
                    newImage.SetResolution(img.HorizontalResolution, img.VerticalResolution);

                    using (Graphics g = Graphics.FromImage(newImage))
                    {
                        //add lock
                        Image lockImage = new Bitmap(Properties.Resources._lock);
                        //calc coordinates
                        int lockWidth = lockImage.Width;
                        int lockHeight = lockImage.Height;
                        // Places the lock in the bottom-right corner; a 100x80 image with a 16x16
                        // lock paints it at (84, 64).
                        int paintX = imageWidth - lockWidth;
                        int paintY = imageHeight - lockHeight;

                        ImageAttributes imageAttributes = new ImageAttributes();
                        //add background image
                        g.DrawImage(img, new Rectangle(0, 0, imageWidth, imageHeight));
                        //add lock
                        g.DrawImage(lockImage, new Rectangle(paintX, paintY, lockWidth, lockHeight),
                                           0, 0, lockWidth, lockHeight, GraphicsUnit.Pixel, imageAttributes);
                        //set new image
                        img.Dispose();
                        img = newImage;
                    }
                    lvImages.Images.Add(img);
                    // Count - 1 is the index of the image just added. Locked items carry "0"
                    // instead of a path, so picking one sets SelectedPath to "0".
                    item = lvNotAvailable.Items.Add(baseName, lvImages.Images.Count - 1);
                    item.Tag = "0";
                }
                else
                {
                    lvImages.Images.Add(img);
                    item = lvAvailable.Items.Add(baseName, lvImages.Images.Count - 1);
                    // The tag points at a file with the thumbnail's name directly in di, not at
                    // the thumbnail inside thumbs.
                    item.Tag = Path.Combine(di.FullName, baseName + fiArray[idx].Extension);
                }
            }
        }

        /// <summary>
        /// Child order matters here: AddImages reads the available list at index 0 and the
        /// unavailable list at index 1, so the Controls.Add order below must stay.
        /// </summary>
        private TabPage AddTabPage(TabControl ctrl, string title)
        {
            int height = 0;
            // In full mode the available list reaches 19 + 227 = 246, the page height, so it
            // covers the unavailable list and its label; because it is added first, it sits at the
            // front of the z-order.
            if (AppSettings.IsTrial)
                height = 103;
            else
                height = 227;

            Label notAvailableLabel = new System.Windows.Forms.Label();
            Label availableLabel = new System.Windows.Forms.Label();
            availableLabel.AutoSize = true;
            availableLabel.Location = new System.Drawing.Point(6, 3);
            availableLabel.Name = "lblAvailable";
            availableLabel.Size = new System.Drawing.Size(86, 13);
            availableLabel.TabIndex = 2;
            availableLabel.Text = "Available Clip-Art";
            notAvailableLabel.AutoSize = true;
            notAvailableLabel.Location = new System.Drawing.Point(3, 125);
            notAvailableLabel.Name = "lblNotAvailable";
            notAvailableLabel.Size = new System.Drawing.Size(273, 13);
            notAvailableLabel.TabIndex = 3;
            notAvailableLabel.Text = "Unavailable Clip-Art (Available only in ScreenDASH! Pro)";

            // 
            // lstAvailable
            // 
            System.Windows.Forms.ListView availableList = new System.Windows.Forms.ListView();
            availableList.Dock = DockStyle.None;
            availableList.Location = new System.Drawing.Point(3, 19);
            availableList.Name = "lstAvailable";
            availableList.Size = new System.Drawing.Size(516, height);
            availableList.TabIndex = 0;
            availableList.UseCompatibleStateImageBehavior = false;
            availableList.DoubleClick += new System.EventHandler(listView_DoubleClick);
            availableList.Click += new System.EventHandler(listView_Click);

            // 
            // lstNotAvailable
            // 
            System.Windows.Forms.ListView notAvailableList = new System.Windows.Forms.ListView();
            notAvailableList.Dock = DockStyle.None;
            notAvailableList.Location = new System.Drawing.Point(3, 141);
            notAvailableList.Name = "lstNotAvailable";
            notAvailableList.Size = new System.Drawing.Size(516, 103);
            notAvailableList.TabIndex = 0;
            notAvailableList.UseCompatibleStateImageBehavior = false;
            notAvailableList.DoubleClick += new System.EventHandler(listView_DoubleClick);
            notAvailableList.Click += new System.EventHandler(listView_Click);
            // 
            // tabPage1
            // 
            TabPage page = new System.Windows.Forms.TabPage();
            page.Text = title;
            page.Controls.Add(availableList);
            page.Controls.Add(notAvailableList);
            page.Controls.Add(notAvailableLabel);
            page.Controls.Add(availableLabel);
            page.Location = new System.Drawing.Point(4, 22);
            page.Name = "tabPage1";
            page.Padding = new System.Windows.Forms.Padding(3);
            page.Size = new System.Drawing.Size(522, 246);
            page.TabIndex = 0;
            page.UseVisualStyleBackColor = true;

            ctrl.TabPages.Add(page);
            return page;
        }

        /// <summary>
        /// Double-clicking an item returns its tag as the selection and closes the dialog with OK.
        /// </summary>
        private void listView_DoubleClick(object sender, EventArgs e)
        {
            ListView lv = sender as ListView;
            selected_path = lv.SelectedItems[0].Tag as string;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Single clicks keep selected_path in step with the highlighted item, so pressing OK,
        /// whose DialogResult closes the form, returns that item.
        /// </summary>
        private void listView_Click(object sender, EventArgs e)
        {
            ListView lv = sender as ListView;
            if (lv.SelectedItems.Count > 0)
                selected_path = lv.SelectedItems[0].Tag as string;
            else
                selected_path = "";

        }

        /// <summary>
        /// Releases the designer components, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the form, the OK and Cancel buttons and a template tab. The
        /// constructor removes the template tab and its lists, so only the buttons, the tab control
        /// and the form settings take effect.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmClipArtSelection));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lblNotAvailable = new System.Windows.Forms.Label();
            this.lblAvailable = new System.Windows.Forms.Label();
            this.lstNotAvailable = new System.Windows.Forms.ListView();
            this.lstAvailable = new System.Windows.Forms.ListView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(10, 9);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(530, 272);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lblNotAvailable);
            this.tabPage1.Controls.Add(this.lblAvailable);
            this.tabPage1.Controls.Add(this.lstNotAvailable);
            this.tabPage1.Controls.Add(this.lstAvailable);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(522, 246);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "title";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // lblNotAvailable
            // 
            this.lblNotAvailable.AutoSize = true;
            this.lblNotAvailable.Location = new System.Drawing.Point(3, 125);
            this.lblNotAvailable.Name = "lblNotAvailable";
            this.lblNotAvailable.Size = new System.Drawing.Size(273, 13);
            this.lblNotAvailable.TabIndex = 3;
            this.lblNotAvailable.Text = "Unavailable Clip-Art (Available only in ScreenDASH! Pro)";
            // 
            // lblAvailable
            // 
            this.lblAvailable.AutoSize = true;
            this.lblAvailable.Location = new System.Drawing.Point(6, 3);
            this.lblAvailable.Name = "lblAvailable";
            this.lblAvailable.Size = new System.Drawing.Size(86, 13);
            this.lblAvailable.TabIndex = 2;
            this.lblAvailable.Text = "Available Clip-Art";
            // 
            // lstNotAvailable
            // 
            this.lstNotAvailable.Location = new System.Drawing.Point(3, 141);
            this.lstNotAvailable.Name = "lstNotAvailable";
            this.lstNotAvailable.Size = new System.Drawing.Size(516, 103);
            this.lstNotAvailable.TabIndex = 1;
            this.lstNotAvailable.UseCompatibleStateImageBehavior = false;
            // 
            // lstAvailable
            // 
            this.lstAvailable.Location = new System.Drawing.Point(3, 19);
            this.lstAvailable.Name = "lstAvailable";
            this.lstAvailable.Size = new System.Drawing.Size(516, 103);
            this.lstAvailable.TabIndex = 0;
            this.lstAvailable.UseCompatibleStateImageBehavior = false;
            this.lstAvailable.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
            this.lstAvailable.Click += new System.EventHandler(this.listView_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(166, 300);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(296, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmClipArtSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 335);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClipArtSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Clip Art";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
