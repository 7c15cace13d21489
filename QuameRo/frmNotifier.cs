/*
 * Shows a small, borderless, always-on-top popup near the lower-right corner of the primary screen
 * that starts an image upload and reports its progress and result. Both constructors run Upload.
 * Upload builds the controls, wires the WebClient and the static FTP uploader events to this form,
 * and sizes and places the window. It then picks the transfer from the network value: an HTTP
 * upload to one URL, an FTP or HTTP transfer chosen by the upload mode, or closing at once.
 * Progress handlers drive the bar. Completion handlers set state to 1 and grow the window to
 * reveal the link boxes, or open a page in the main form's browser and close. The cancel button
 * uses state to choose between stopping the transfer and closing.
 */
namespace QuameRo
{
    #region

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using Properties;

    #endregion

    /// <summary>
    /// Popup that shows the progress and the result of an image upload.
    /// </summary>
    public class frmNotifier : Form
    {
        #region Delegates

        /// <summary>
        /// Receives the button the user pressed in the FTP error dialog, so a subscriber can decide
        /// whether to open the settings.
        /// </summary>
        public delegate void OpenSettingsHandler(DialogResult result);

        #endregion

        #region Fields

        /// <summary>
        /// Path of the image being sent; it also feeds the local copy, the file deleted by the
        /// timer and the name in the FTP link.
        /// </summary>
        private string file;

        /// <summary>
        /// Set in Upload and switched on by the HTTP completion handler to decide where the result
        /// goes.
        /// </summary>
        private SocialNetworking m_network;

        /// <summary>
        /// Chooses FTP or HTTP in the default branch, and which transfer the cancel button stops.
        /// </summary>
        private UploadMode uploadMode;

        private WebClient webClient;

        /// <summary>
        /// It is 0 while a transfer runs, and either completion handler sets it to 1;
        /// btnCancel_Click reads it.
        /// </summary>
        private int state;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private Panel detailsPanel;

        private Label label1;

        private Label label2;

        private Label label3;

        private Label label4;

        /// <summary>
        /// Static backing field for OpenSettings, shared by every notifier; it is invoked only from
        /// the general catch in UploadToScreenDASH.
        /// </summary>
        private static OpenSettingsHandler openSettingsDelegate;

        private Panel pnlFacebook;

        private Panel UploadPanel;

        private Label lblUploading;

        private PictureBox pbFacebook;

        private Timer timer1;

        private ProgressBar uploadProgress;

        private Button btnCancel;

        private TextBox txtForum;

        private TextBox txtHtml;

        private TextBox txtIMURL;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The network is fixed to SocialNetworking.ScreenDASH, which no case in Upload names, so
        /// this form takes the default branch.
        /// </summary>
        public frmNotifier(UploadMode mode, string filepath)
        {
            this.Upload(mode, filepath, SocialNetworking.ScreenDASH);
        }

        public frmNotifier(UploadMode mode, string filepath, SocialNetworking network)
        {
            this.Upload(mode, filepath, network);
        }

        #endregion

        #region Public Events

        public static event OpenSettingsHandler OpenSettings
        {
            // Synchronized locks these accessors, so concurrent changes to the shared static
            // delegate cannot overwrite each other.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                openSettingsDelegate += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                openSettingsDelegate -= value;
            }
        }

        #endregion

        #region Public Properties

        public UploadMode ImageUploadMode
        {
            get
            {
                return this.uploadMode;
            }

            set
            {
                this.uploadMode = value;
            }
        }

        public string ImagePath
        {
            get
            {
                return this.file;
            }

            set
            {
                this.file = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This calls InitializeComponent itself, so each call adds a fresh set of controls and
        /// another pair of static event handlers.
        /// </summary>
        public void Upload(UploadMode mode, string filepath, SocialNetworking network)
        {
            this.uploadMode = mode;
            this.file = filepath;

            // The controls must exist before the lines below read the heights of UploadPanel and
            // pnlFacebook.
            this.InitializeComponent();

            this.webClient = new WebClient();

            this.webClient.UploadFileCompleted += this.webClient_UploadFileCompleted;
            this.webClient.UploadProgressChanged += this.webClient_UploadProgressChanged;

            // These events are static, so every notifier that is created adds its own handlers to
            // them, and Dispose removes them again.
            AsynchronousFtpUploader.UploadComplete += this.AsynchronousFtpUploader_UploadComplete;
            AsynchronousFtpUploader.UploadProgress += this.AsynchronousFtpUploader_UploadProgress;
            // A static reference, so the most recently created notifier replaces any earlier one.
            AsynchronousFtpUploader.Parent = this;
            // Only the upload strip shows at first: UploadPanel is 33 pixels tall, so the window
            // is 43 pixels high, and the details panel stays cut off until a completion handler
            // grows the window.
            this.Height = this.UploadPanel.Height + 10;

            // On a 1080-pixel-high screen, a 43-pixel window gets Top = 1080 - 43 - 30 = 1007, so
            // it sits 30 pixels above the bottom edge.
            this.Top = Screen.PrimaryScreen.Bounds.Bottom - this.Height - 30;
            this.Left = Screen.PrimaryScreen.Bounds.Right - this.Width - 20;


            // The banner adds its 61 pixels above the strip, and Top moves up by the same amount
            // so the bottom edge stays put; otherwise the strip moves from y 67 to y 2, into the
            // hidden banner's place.
            if (network == SocialNetworking.Facebook)
            {
                this.pnlFacebook.Show();
                this.Top -= this.pnlFacebook.Height;
                this.Height += this.pnlFacebook.Height;
            }
            else
            {
                this.UploadPanel.Location = new Point(4, 2);
                this.pnlFacebook.Hide();
            }

            // The form is shown before the transfer starts, so the progress bar is visible while
            // the async upload runs.
            this.Show();

            this.m_network = network;

            // Call async upload
            switch (network)
            {
                // These networks all upload over HTTP to AppSettings.UploadURL with the shared
                // query parameters; the completion handler later opens a page for the chosen
                // network.
                case SocialNetworking.Facebook:
                case SocialNetworking.Bebo:
                case SocialNetworking.Photobucket:
                case SocialNetworking.Flickr:
                case SocialNetworking.Twitter:
                    this.UploadToServer(this.webClient);
                    this.webClient.UploadFileAsync(new Uri(AppSettings.UploadURL), this.file);
                    break;
                // No transfer is started for this value; the popup closes at once.
                case SocialNetworking.Email:
                    this.Close();

                    break;
                // Any network value not listed above goes through UploadToScreenDASH.
                default:
                    this.UploadToScreenDASH(this.webClient);
                    break;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the product, machine, preference and version parameters to the query string of the
        /// request sent by UploadFileAsync. It must run before that call, and it works on the
        /// form's own webClient.
        /// </summary>
        private void UploadToServer(WebClient clientSettings)
        {
            this.webClient.QueryString.Add("product", AppSettings.Product);
            this.webClient.QueryString.Add("CPUID", AppSettings.CpuID);
            this.webClient.QueryString.Add("a", UserPreference.AdType.ToString());
            this.webClient.QueryString.Add("b", UserPreference.PubID);
            this.webClient.QueryString.Add("c", UserPreference.SlotID);
            this.webClient.QueryString.Add("platform_id", "1");
            this.webClient.QueryString.Add(
                "version", Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        private void UploadToScreenDASH(WebClient clientSettings)
        {
            try
            {
                // Only the FTP and Server modes start a transfer; any other mode value starts
                // nothing and leaves the popup open.
                if (this.uploadMode == UploadMode.FTP)
                {
                    // The FTP transfer reports back through the static UploadProgress and
                    // UploadComplete events wired in Upload, not through webClient.
                    AsynchronousFtpUploader.Begin(
                        "ftp://" + UserPreference.ServerPath, this.file, UserPreference.UserName, UserPreference.Password);
                }

                if (this.uploadMode == UploadMode.Server)
                {
                    this.UploadToServer(this.webClient);
                    this.webClient.UploadFileAsync(new Uri(AppSettings.ScreenDashUploadURL), this.file);
                }
            }
            catch (WebException)
            {
                // WebException derives from Exception, so it has to be caught before the general
                // handler; this path only shows a short message and closes, and offers no
                // settings.
                MessageBox.Show("You had an error");
                this.Close();
            }
            catch (Exception)
            {
                // Any other failure is treated as an FTP settings problem. No is the default
                // button, and the answer goes to OpenSettings subscribers before the popup closes.
                DialogResult result =
                    MessageBox.Show(
                        "Either there is an issue with your FTP Settings\nor the server is inaccessible. Please verify your\nsettings or try again later.\r\nDo you want to view your FTP settings now?", 
                        "FTP Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);

                openSettingsDelegate(result);

                this.Close();
            }
        }

        /// <summary>
        /// Runs when the HTTP transfer ends, whether it succeeded, failed or was cancelled.
        /// </summary>
        private void webClient_UploadFileCompleted(object sender, UploadFileCompletedEventArgs e)
        {
            this.state = 1;
            // The window grows by the details panel's 132 pixels and moves up by the same amount,
            // so the bottom edge stays put; this happens before any branch, including the ones
            // that close.
            this.Top -= this.detailsPanel.Height;
            this.Height += this.detailsPanel.Height;

            // The server's reply is read as ASCII text and taken as the name from which the links
            // below are built.
            Encoding enc = Encoding.ASCII;

            if (e.Cancelled)
            {
                if (this.m_network != SocialNetworking.Facebook)
                {
                    // Without the banner, the details panel moves from y 105 to y 40, just below
                    // the strip that ends at y 35.
                    this.detailsPanel.Location = new Point(4, 40);
                }

                this.txtForum.Text = this.txtHtml.Text = this.txtIMURL.Text = "Cancelled";
            }
            else if (e.Error != null)
            {
                // The error page is looked up in the current working directory.
                frmMain.wbBrowser.Navigate(Path.Combine(System.IO.Directory.GetCurrentDirectory(), "error.html"));
                frmMain.wbBrowser.Visible = true;

                this.Close();
            }
            else
            {
                // Each byte becomes one character, so reply bytes 97 98 99 give the name abc; the
                // static copy feeds the network URLs, the local copy the default branch.
                SocialNetwork.FileName = new string(enc.GetChars(e.Result));
                string filename = new string(enc.GetChars(e.Result));
                switch (this.m_network)
                {
                    case SocialNetworking.Facebook:

                        // Each network branch closes the popup and opens, in the main form's
                        // shared browser, a page built from its AppSettings base URL and the
                        // returned name.
                        this.Close();
                        frmMain.wbBrowser.Navigate(new Uri(AppSettings.FaceBookURL + SocialNetwork.FileName));
                        frmMain.wbBrowser.Visible = true;
                        break;
                    case SocialNetworking.Flickr:
                        this.Close();
                        frmMain.wbBrowser.Navigate(new Uri(AppSettings.FlickrURL + SocialNetwork.FileName));
                        frmMain.wbBrowser.Visible = true;
                        break;
                    case SocialNetworking.Photobucket:
                        this.Close();
                        frmMain.wbBrowser.Navigate(new Uri(AppSettings.PhotoBucketURL + SocialNetwork.FileName));
                        frmMain.wbBrowser.Visible = true;
                        break;
                    case SocialNetworking.Twitter:
                        this.Close();
                        // This URL carries the same parameters that UploadToServer put on the
                        // upload request, built here by hand as a query string.
                        frmMain.wbBrowser.Navigate(
                            new Uri(
                                AppSettings.Twitter + SocialNetwork.FileName + "?CPUID=" + AppSettings.CpuID
                                + "&product=" + AppSettings.Product + "&a=" + UserPreference.AdType + "&b="
                                + UserPreference.PubID + "&c=" + UserPreference.SlotID
                                + "&platform_id=1&version=" + Assembly.GetExecutingAssembly().GetName().Version));
                        frmMain.wbBrowser.Visible = true;
                        break;
                    case SocialNetworking.Email:
                        this.Close();
                        break;

                    case SocialNetworking.MySpace:
                        this.Close();
                        frmMain.wbBrowser.Navigate(
                            new Uri(AppSettings.MySpace +
                                    SocialNetwork.FileName));
                        frmMain.wbBrowser.Visible = true;
                        break;

                    // The popup stays open and the three boxes get the plain link, the forum IMG
                    // code and the HTML code; the last two add .png to the returned name.
                    default:
                        this.detailsPanel.Location = new Point(4, 40);
                        this.txtIMURL.Text = AppSettings.ScreenDashURL + filename;
                        this.txtForum.Text = "[IMG]" + AppSettings.ScreenDashURL + filename + ".png[/IMG]";
                        this.txtHtml.Text = "<a href=\"" + AppSettings.ScreenDashURL +
                                            "\" target=\"_blank\"><img src=\"" + AppSettings.ScreenDashURL +
                                            filename + ".png\" border=\"0\" alt=\"Capture, Create, and Host Images with Screendash.com\"></a>";

                        // Focusing the box and selecting its whole text lets the link be copied in
                        // one step.
                        this.txtIMURL.Focus();
                        this.txtIMURL.SelectionStart = 0;
                        this.txtIMURL.SelectionLength = this.txtIMURL.Text.Length;

                        // Image.FromFile keeps the source file locked until Dispose, which matters
                        // because timer1_Tick deletes that same file.
                        if (UserPreference.SaveLocalCopy)
                        {
                            Image image = Image.FromFile(this.file);
                            image.Save(Path.Combine(UserPreference.LocalSavePath, Path.GetFileName(this.file)));
                            image.Dispose();
                        }

                        // When copying is off, the label that says the link is already on the
                        // clipboard is hidden.
                        if (UserPreference.AutoCopylink)
                        {
                            Clipboard.SetText(this.txtIMURL.Text);
                        }
                        else
                        {
                            this.label4.Visible = false;
                        }

                        break;
                }
            }

            // Allow UI to Update
            Application.DoEvents();
        }

        /// <summary>
        /// Called by the FTP uploader; the value must stay within the bar's default range of 0 to
        /// 100.
        /// </summary>
        private void AsynchronousFtpUploader_UploadProgress(int value)
        {
            this.uploadProgress.Value = value;
        }

        /// <summary>
        /// Runs when the FTP transfer ends; the catch discards any exception, so a failure inside
        /// leaves the popup as it is.
        /// </summary>
        private void AsynchronousFtpUploader_UploadComplete(FtpState st)
        {
            this.state = 1;
            try
            {
                this.Top -= this.detailsPanel.Height;
                this.Height += this.detailsPanel.Height;

                if (st.OperationException != null)
                {
                    this.txtIMURL.Text = "Exception occured";
                    this.txtForum.Text = st.OperationException.Message;
                    this.Close();
                }
                else
                {
                    this.detailsPanel.Location = new Point(4, 40);
                    this.txtIMURL.Text = "ftp://" + UserPreference.ServerPath + "/" + Path.GetFileName(this.file);
                    this.txtForum.Text = "N/A";
                    this.txtHtml.Text = "N/A";

                    this.txtIMURL.Focus();
                    this.txtIMURL.SelectionStart = 0;
                    this.txtIMURL.SelectionLength = this.txtIMURL.Text.Length;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Converts bytes to a percentage: 25000 of 100000 bytes gives (25000 / 100000) * 100 = 25;
        /// the double cast keeps the division from truncating to 0.
        /// </summary>
        private void webClient_UploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            this.uploadProgress.Value = (int)(((double)e.BytesSent / e.TotalBytesToSend) * 100);
        }

        /// <summary>
        /// While state is 0, the button stops the transfer that uploadMode selects; an HTTP cancel
        /// raises UploadFileCompleted with Cancelled set, which writes Cancelled into the boxes and
        /// sets state to 1, so the next click closes the popup.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (this.state == 0)
            {
                if (this.uploadMode == UploadMode.FTP)
                {
                    AsynchronousFtpUploader.Cancel();
                }
                else
                {
                    this.webClient.CancelAsync();
                }
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Deletes the image file, ignoring any error such as a missing or locked file, and then
        /// closes the popup.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                File.Delete(this.file);
            }
            catch (Exception)
            {
            }

            this.Close();
        }

        /// <summary>
        /// Shared by all three boxes: when a box's UI cues change while it has focus, its whole
        /// text is selected.
        /// </summary>
        private void txtIMURL_ChangeUICues(object sender, UICuesEventArgs e)
        {
            if (sender is TextBox && ((TextBox)sender).Focused)
            {
                TextBox txtBox = sender as TextBox;
                txtBox.SelectionStart = 0;
                txtBox.SelectionLength = txtBox.Text.Length;
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components owns only timer1, so disposing it stops that timer.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            // Without this, the static events would keep this form reachable and would go on
            // calling its handlers after it has closed.
            AsynchronousFtpUploader.UploadComplete -= this.AsynchronousFtpUploader_UploadComplete;
            AsynchronousFtpUploader.UploadProgress -= this.AsynchronousFtpUploader_UploadProgress;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(frmNotifier));
            this.UploadPanel = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.uploadProgress = new System.Windows.Forms.ProgressBar();
            this.detailsPanel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.txtForum = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtIMURL = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtHtml = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlFacebook = new System.Windows.Forms.Panel();
            this.lblUploading = new System.Windows.Forms.Label();
            this.pbFacebook = new System.Windows.Forms.PictureBox();
            this.UploadPanel.SuspendLayout();
            this.detailsPanel.SuspendLayout();
            this.pnlFacebook.SuspendLayout();
            ((ISupportInitialize)(this.pbFacebook)).BeginInit();
            this.SuspendLayout();
            // 
            // UploadPanel
            // 
            this.UploadPanel.Controls.Add(this.btnCancel);
            this.UploadPanel.Controls.Add(this.uploadProgress);
            this.UploadPanel.Location = new System.Drawing.Point(4, 67);
            this.UploadPanel.Name = "UploadPanel";
            this.UploadPanel.Size = new System.Drawing.Size(282, 33);
            this.UploadPanel.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.Location = new System.Drawing.Point(248, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(29, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // uploadProgress
            // 
            this.uploadProgress.Location = new System.Drawing.Point(7, 7);
            this.uploadProgress.Name = "uploadProgress";
            this.uploadProgress.Size = new System.Drawing.Size(238, 17);
            this.uploadProgress.TabIndex = 0;
            // 
            // detailsPanel
            // 
            this.detailsPanel.Controls.Add(this.label4);
            this.detailsPanel.Controls.Add(this.txtForum);
            this.detailsPanel.Controls.Add(this.label3);
            this.detailsPanel.Controls.Add(this.txtIMURL);
            this.detailsPanel.Controls.Add(this.label2);
            this.detailsPanel.Controls.Add(this.txtHtml);
            this.detailsPanel.Controls.Add(this.label1);
            this.detailsPanel.Location = new System.Drawing.Point(4, 105);
            this.detailsPanel.Name = "detailsPanel";
            this.detailsPanel.Size = new System.Drawing.Size(282, 132);
            this.detailsPanel.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(119, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(153, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Already copied to the clipboard";
            // 
            // txtForum
            // 
            this.txtForum.BackColor = System.Drawing.Color.AntiqueWhite;
            this.txtForum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtForum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtForum.Location = new System.Drawing.Point(8, 62);
            this.txtForum.Name = "txtForum";
            this.txtForum.Size = new System.Drawing.Size(267, 20);
            this.txtForum.TabIndex = 2;
            this.txtForum.ChangeUICues += new System.Windows.Forms.UICuesEventHandler(this.txtIMURL_ChangeUICues);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(7, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(189, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "IMG code for forums and boards";
            // 
            // txtIMURL
            // 
            this.txtIMURL.BackColor = System.Drawing.Color.AntiqueWhite;
            this.txtIMURL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtIMURL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIMURL.Location = new System.Drawing.Point(8, 20);
            this.txtIMURL.Name = "txtIMURL";
            this.txtIMURL.Size = new System.Drawing.Size(267, 20);
            this.txtIMURL.TabIndex = 1;
            this.txtIMURL.ChangeUICues += new System.Windows.Forms.UICuesEventHandler(this.txtIMURL_ChangeUICues);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(7, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "E-Mail and IM";
            // 
            // txtHtml
            // 
            this.txtHtml.BackColor = System.Drawing.Color.AntiqueWhite;
            this.txtHtml.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtHtml.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHtml.Location = new System.Drawing.Point(8, 106);
            this.txtHtml.Name = "txtHtml";
            this.txtHtml.Size = new System.Drawing.Size(267, 20);
            this.txtHtml.TabIndex = 3;
            this.txtHtml.ChangeUICues += new System.Windows.Forms.UICuesEventHandler(this.txtIMURL_ChangeUICues);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(7, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(145, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "HTML code for websites";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pnlFacebook
            // 
            this.pnlFacebook.Controls.Add(this.lblUploading);
            this.pnlFacebook.Controls.Add(this.pbFacebook);
            this.pnlFacebook.Location = new System.Drawing.Point(4, 2);
            this.pnlFacebook.Name = "pnlFacebook";
            this.pnlFacebook.Size = new System.Drawing.Size(282, 61);
            this.pnlFacebook.TabIndex = 2;
            // 
            // lblUploading
            // 
            this.lblUploading.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUploading.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(95)))), ((int)(((byte)(156)))));
            this.lblUploading.Location = new System.Drawing.Point(81, 7);
            this.lblUploading.Name = "lblUploading";
            this.lblUploading.Size = new System.Drawing.Size(164, 47);
            this.lblUploading.TabIndex = 1;
            this.lblUploading.Text = "Uploading \r\nto Facebook...";
            // 
            // pbFacebook
            // 
            this.pbFacebook.BackgroundImage = Resources.facebook;
            this.pbFacebook.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbFacebook.Location = new System.Drawing.Point(7, 6);
            this.pbFacebook.Name = "pbFacebook";
            this.pbFacebook.Size = new System.Drawing.Size(48, 48);
            this.pbFacebook.TabIndex = 0;
            this.pbFacebook.TabStop = false;
            // 
            // frmNotifier
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Beige;
            this.ClientSize = new System.Drawing.Size(292, 243);
            this.ControlBox = false;
            this.Controls.Add(this.pnlFacebook);
            this.Controls.Add(this.UploadPanel);
            this.Controls.Add(this.detailsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmNotifier";
            this.Opacity = 0.8;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.UploadPanel.ResumeLayout(false);
            this.detailsPanel.ResumeLayout(false);
            this.detailsPanel.PerformLayout();
            this.pnlFacebook.ResumeLayout(false);
            ((ISupportInitialize)(this.pbFacebook)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
