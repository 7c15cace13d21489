/*
 * Lets the user share the drawing canvas: clicking an item on this toolstrip turns the item's text
 * into a SocialNetworking value, sets a target URL, saves the canvas picture to a file and hands
 * that file to a frmNotifier for upload. In trial mode, clicking any item other than ScreenDASH
 * raises the static Trial event and stops there. Share rasterizes the canvas first when the user
 * preference asks for it. CanvasArea must be set before any item is clicked, since Share reads its
 * graphics list and picture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using DrawTools;

namespace QuameRo
{
	public class SocialNetwork : ToolStrip
	{
		private SocialNetworking m_selectedNetwork = new SocialNetworking();
		private DrawArea m_drawArea;
		private string m_networkURL;
        
        public static event TrialHandler Trial;

		private System.ComponentModel.IContainer components = null;

		public SocialNetwork()
		{
			InitializeComponent();
		}

		public SocialNetwork(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			InitializeComponent();
		}

		private void SocialNetwork_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// The clicked item's Text has to match a SocialNetworking name, ignoring case, or the
			// parse throws.
			this.SelectedNetwork = this.SetSelectedNetwork(e.ClickedItem.Text);
            if (this.SelectedNetwork != SocialNetworking.ScreenDASH)
            {
                if(AppSettings.IsTrial)
                {
                    Trial();
                    return; 
                }
            }
			this.SetURI(this.SelectedNetwork);
			this.Share();
		}

		public void Share()
		{
			#region Uploading

			if(CanvasArea.GraphicsList.Count > 0 )
			{
                if (UserPreference.RasterizeOnUpload)
                {
                    // The rasterize warning is switched off only for the Rasterize call and then
                    // set back to its old value, so sharing does not show it; if it was already
                    // off, it is left alone.
                    bool rasterizeWarning = UserPreference.GetWarning(WarningType.Rasterize);
                    if (rasterizeWarning)
                    {
                        UserPreference.SetWarning(WarningType.Rasterize, false);
                    }
                    
                    CanvasArea.Rasterize();
                    if (rasterizeWarning)
                    {
                        UserPreference.SetWarning(WarningType.Rasterize, rasterizeWarning);
                    }
                    
                }			
			}

			// Both arrays are indexed by the same (int)UserPreference.UploadAs, so the UploadAs
			// members must be in the order Png, Jpeg, Gif, Bmp; for example, value 1 picks the
			// second enum name as the extension and ImageFormat.Jpeg as the encoder.
			string[] uploadFormats = Enum.GetNames(typeof(UploadAs));
			ImageFormat[] fmts = new ImageFormat[] { ImageFormat.Png, ImageFormat.Jpeg , ImageFormat.Gif , ImageFormat.Bmp};

			string folderName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			folderName = Path.Combine(folderName, "ScreenCapture");
			if (!System.IO.Directory.Exists(folderName))
			{
				System.IO.Directory.CreateDirectory( folderName );
			}

			// The current tick count makes each saved file name distinct, giving
			// shot_<ticks>.<UploadAs name>; folderName now holds the full file path.
			folderName = Path.Combine(folderName, "shot_" + DateTime.Now.Ticks + "." + uploadFormats[(int)UserPreference.UploadAs]);
			// The picture is copied into a new Bitmap for saving, and that copy is disposed as
			// soon as the file is written.
			Bitmap toSave = new Bitmap(CanvasArea.Picture, CanvasArea.Picture.Size);
			toSave.Save(folderName, fmts[(int)UserPreference.UploadAs]);
			toSave.Dispose();

            // Only a non-trial FTP selection uses FTP mode; every other case, and every trial
            // case, uses Server mode.
            if (!AppSettings.IsTrial)
            {
                if (this.SelectedNetwork == SocialNetworking.FTP)
                {
                    new frmNotifier(UploadMode.FTP, folderName, this.SelectedNetwork);
                }
                else
                {
                    new frmNotifier(UploadMode.Server, folderName, this.SelectedNetwork);
                }
            }
            else
            {
                new frmNotifier(UploadMode.Server,folderName, this.SelectedNetwork);
            }
			
			#endregion
		}

		private SocialNetworking SetSelectedNetwork(string name)
		{
			return  (SocialNetworking)Enum.Parse(typeof(SocialNetworking), name, true);		
		}

		private void SetURI(SocialNetworking SelectedNetwork)
		{
			// Email clears the URL, and any value not listed here, such as ScreenDASH or FTP, gets
			// ScreenDashURL.
			switch(SelectedNetwork)
			{
				case SocialNetworking.Facebook:
					this.NetworkURL = AppSettings.FaceBookURL;
					break;
				case SocialNetworking.Flickr:
					this.NetworkURL = AppSettings.FlickrURL;
					break;
				case SocialNetworking.Photobucket:
					this.NetworkURL = AppSettings.PhotoBucketURL;
					break;
				case SocialNetworking.MySpace:
					this.NetworkURL = AppSettings.MySpace;
					break;
				case SocialNetworking.Email:
                    this.NetworkURL = "";
					break;
				default:
					this.NetworkURL = AppSettings.ScreenDashURL;
					break;
			}
		}

		#region Properties

		public SocialNetworking SelectedNetwork
		{
			get{ return m_selectedNetwork; }
			set{ m_selectedNetwork = value; }
		}

		public DrawArea CanvasArea
		{
			get{ return m_drawArea; }
			set{ m_drawArea = value; }
		}

		public string NetworkURL
		{
			get{ return m_networkURL; }
			set{ m_networkURL = value; }
		}

        /// <summary>
        /// Backed by a static field, so a single value is shared by every instance.
        /// </summary>
        public static string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SocialNetwork
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.ImageScalingSize = new System.Drawing.Size(64, 64);
			this.Size = new System.Drawing.Size(281, 51);
			this.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.SocialNetwork_ItemClicked);
			this.ResumeLayout(false);

		}
		#endregion
        
        private static string m_fileName;
        #region Nested Types

        #region Delegates
        /// <summary>
        /// Handlers of Trial take no arguments.
        /// </summary>
        public delegate void TrialHandler();
        #endregion

        #endregion
	}
}
