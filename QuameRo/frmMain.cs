/*
 * Hosts the picture editor, passing the canvas to the network strip and the chosen tool or clip
 * art to the canvas. The constructor fills the strip with the SocialNetworking names, links it to
 * the canvas and starts with the selection tool. Load reads preferences and the install state,
 * subscribes to two static events and sets the picture from the given file or a blank canvas.
 * FormClosing saves preferences and removes those subscriptions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DrawTools;

namespace QuameRo
{
    /// <summary>
    /// The main window: the picture in a scrolling panel, the drawing tools and the network strip.
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// Shows the pages of the networks after an upload, hidden until then.
        /// </summary>
        public static WebBrowser wbBrowser;

        /// <summary>
        /// Passed to the SocialNetwork constructor and disposed in Dispose.
        /// </summary>
        private IContainer components = null;
        private ToolStrip toolStrip;
        private ToolStripButton btnSelection;
        private ToolStripButton btnEllipse;
        private ToolStripButton btnFill;
        private ToolStripButton btnClipArt;
        private SocialNetwork socialNetwork;
        private Panel pnlDrawArea;
        private DrawArea drawArea;

        private string fileName;

        public frmMain(string fileName)
        {
            // Stored before InitializeComponent and read only in Load, where null means a blank
            // canvas.
            this.fileName = fileName;
            InitializeComponent();

            // The strip matches the clicked item's text to a SocialNetworking name.
            foreach (string name in Enum.GetNames(typeof(SocialNetworking)))
            {
                socialNetwork.Items.Add(name);
            }
            // Must follow InitializeComponent, which creates both controls.
            socialNetwork.CanvasArea = drawArea;
            drawArea.ActiveTool = new ToolSelection();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            UserPreference.LoadFromFile();
            AppSettings.IsTrial = !AppSettings.CheckInstall();
            // These events are static, so they keep this form reachable until FormClosing removes
            // the handlers.
            SocialNetwork.Trial += ShowProOnly;
            frmNotifier.OpenSettings += frmNotifier_OpenSettings;

            if (fileName != null)
            {
                // The image is copied into a new Bitmap so that disposing the Image releases the
                // file it was loaded from.
                using (Image image = Image.FromFile(fileName))
                {
                    drawArea.Picture = new Bitmap(image);
                }
            }
            else
            {
                // With no file, the canvas is 800 by 600 pixels filled with the preferred back
                // color, which was loaded just above.
                Bitmap blank = new Bitmap(800, 600);
                using (Graphics g = Graphics.FromImage(blank))
                {
                    g.Clear(UserPreference.BackColor);
                }
                drawArea.Picture = blank;
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            UserPreference.SaveToFile();
            SocialNetwork.Trial -= ShowProOnly;
            frmNotifier.OpenSettings -= frmNotifier_OpenSettings;
        }

        private void ShowProOnly()
        {
            MessageBox.Show("This feature is available only in the Pro edition.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void frmNotifier_OpenSettings(DialogResult result)
        {
            // Only Yes opens the settings dialog, and every other result is ignored.
            if (result == DialogResult.Yes)
            {
                using (frmFtpSettings settings = new frmFtpSettings())
                {
                    settings.ShowDialog(this);
                }
            }
        }

        private void btnSelection_Click(object sender, EventArgs e)
        {
            drawArea.ActiveTool = new ToolSelection();
        }

        private void btnEllipse_Click(object sender, EventArgs e)
        {
            drawArea.ActiveTool = new ToolEllipse();
        }

        private void btnFill_Click(object sender, EventArgs e)
        {
            drawArea.ActiveTool = new ToolFill();
        }

        private void btnClipArt_Click(object sender, EventArgs e)
        {
            // The template folder is resolved against the application's startup directory, not the
            // working directory.
            using (frmClipArtSelection selection = new frmClipArtSelection(Path.Combine(Application.StartupPath, AppSettings.PathTemplate), "Clip Art"))
            {
                if (selection.ShowDialog(this) == DialogResult.OK)
                {
                    AddClipArt(selection.SelectedPath);
                }
            }
        }

        /// <summary>
        /// Draws the clip art at the picture's top-left corner. A locked item in trial mode gives
        /// "0" instead of a path, and no choice gives an empty path.
        /// </summary>
        internal void AddClipArt(string path)
        {
            // The "0" marker is tested first, so it never reaches Image.FromFile as a path.
            if (path == "0")
            {
                ShowProOnly();
            }
            else if (path != "")
            {
                using (Image clipArt = Image.FromFile(path))
                using (Graphics g = Graphics.FromImage(drawArea.Picture))
                {
                    // Drawn at its natural size onto the picture's bitmap, so the change is
                    // permanent and anything beyond the picture is clipped.
                    g.DrawImage(clipArt, new Rectangle(0, 0, clipArt.Width, clipArt.Height));
                }
                // The bitmap changed in place, so the canvas must be repainted to show it.
                drawArea.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnSelection = new System.Windows.Forms.ToolStripButton();
            this.btnEllipse = new System.Windows.Forms.ToolStripButton();
            this.btnFill = new System.Windows.Forms.ToolStripButton();
            this.btnClipArt = new System.Windows.Forms.ToolStripButton();
            this.socialNetwork = new QuameRo.SocialNetwork(this.components);
            this.pnlDrawArea = new System.Windows.Forms.Panel();
            this.drawArea = new DrawTools.DrawArea();
            wbBrowser = new System.Windows.Forms.WebBrowser();
            this.toolStrip.SuspendLayout();
            this.pnlDrawArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelection,
            this.btnEllipse,
            this.btnFill,
            this.btnClipArt});
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.TabIndex = 0;
            // 
            // btnSelection
            // 
            this.btnSelection.Name = "btnSelection";
            this.btnSelection.Text = "Selection";
            this.btnSelection.Click += new System.EventHandler(this.btnSelection_Click);
            // 
            // btnEllipse
            // 
            this.btnEllipse.Name = "btnEllipse";
            this.btnEllipse.Text = "Ellipse";
            this.btnEllipse.Click += new System.EventHandler(this.btnEllipse_Click);
            // 
            // btnFill
            // 
            this.btnFill.Name = "btnFill";
            this.btnFill.Text = "Fill";
            this.btnFill.Click += new System.EventHandler(this.btnFill_Click);
            // 
            // btnClipArt
            // 
            this.btnClipArt.Name = "btnClipArt";
            this.btnClipArt.Text = "Clip Art";
            this.btnClipArt.Click += new System.EventHandler(this.btnClipArt_Click);
            // 
            // socialNetwork
            // 
            this.socialNetwork.Name = "socialNetwork";
            this.socialNetwork.TabIndex = 1;
            // 
            // pnlDrawArea
            // 
            this.pnlDrawArea.AutoScroll = true;
            this.pnlDrawArea.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.pnlDrawArea.Controls.Add(this.drawArea);
            this.pnlDrawArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDrawArea.Name = "pnlDrawArea";
            this.pnlDrawArea.TabIndex = 2;
            // 
            // drawArea
            // 
            this.drawArea.Location = new System.Drawing.Point(0, 0);
            this.drawArea.Name = "drawArea";
            this.drawArea.TabIndex = 0;
            // 
            // wbBrowser
            // 
            wbBrowser.Dock = System.Windows.Forms.DockStyle.Bottom;
            wbBrowser.Name = "wbBrowser";
            wbBrowser.Size = new System.Drawing.Size(800, 200);
            wbBrowser.Visible = false;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 700);
            this.Controls.Add(this.pnlDrawArea);
            this.Controls.Add(wbBrowser);
            this.Controls.Add(this.socialNetwork);
            this.Controls.Add(this.toolStrip);
            this.Name = "frmMain";
            this.Text = "QuameRo";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.pnlDrawArea.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
