namespace DrawTools
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using QuameRo;

    /// <summary>
    /// The canvas in the main window's scrolling panel. It is sized to its picture, paints the
    /// picture, then the objects of GraphicsList, then the Selection frame, and hands its mouse
    /// events to the active tool.
    /// </summary>
    public class DrawArea : UserControl
    {
        #region Fields

        private Bitmap picture;

        private List<DrawObject> graphicsList = new List<DrawObject>();

        #endregion

        #region Constructors and Destructors

        public DrawArea()
        {
            this.DoubleBuffered = true;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Drawn objects that are not yet part of the picture.
        /// </summary>
        public List<DrawObject> GraphicsList
        {
            get { return this.graphicsList; }
        }

        public Bitmap Picture
        {
            get
            {
                return this.picture;
            }

            set
            {
                this.picture = value;
                this.Size = value.Size;
                this.Invalidate();
            }
        }

        public DrawSelection Selection { get; set; }

        internal ToolObject ActiveTool { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Fills the contiguous area that has the colour of the pixel at (x, y) with the
        /// foreground colour.
        /// </summary>
        public void FillColor(int x, int y)
        {
            int width = this.picture.Width;
            if (x < 0 || y < 0 || x >= width || y >= this.picture.Height)
            {
                return;
            }

            BitmapData data = this.picture.LockBits(new Rectangle(Point.Empty, this.picture.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            int[] pixels = new int[width * this.picture.Height];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            int target = pixels[y * width + x];
            int fill = UserPreference.ForeColor.ToArgb();
            Stack<int> open = new Stack<int>();
            open.Push(y * width + x);
            while (target != fill && open.Count > 0)
            {
                int i = open.Pop();
                if (pixels[i] != target)
                {
                    continue;
                }

                pixels[i] = fill;
                if (i % width > 0) open.Push(i - 1);
                if (i % width < width - 1) open.Push(i + 1);
                if (i >= width) open.Push(i - width);
                if (i + width < pixels.Length) open.Push(i + width);
            }

            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            this.picture.UnlockBits(data);
            this.Refresh();
        }

        /// <summary>
        /// Draws the objects into the picture and empties GraphicsList, after asking when the
        /// rasterize warning is on.
        /// </summary>
        public void Rasterize()
        {
            if (UserPreference.GetWarning(WarningType.Rasterize)
                && MessageBox.Show(UserPreference.Rasterize_Warning, "Rasterize", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }

            using (Graphics g = Graphics.FromImage(this.picture))
            {
                foreach (DrawObject o in this.graphicsList)
                {
                    o.Draw(g);
                }
            }

            this.graphicsList.Clear();
            this.Refresh();
        }

        #endregion

        #region Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.picture != null)
            {
                e.Graphics.DrawImage(this.picture, new Rectangle(Point.Empty, this.picture.Size));
            }

            foreach (DrawObject o in this.graphicsList)
            {
                o.Draw(e.Graphics);
            }

            if (this.Selection != null)
            {
                this.Selection.Draw(e.Graphics);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.ActiveTool.OnMouseDown(this, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.ActiveTool.OnMouseMove(this, e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.ActiveTool.OnMouseUp(this, e);
        }

        #endregion
    }
}
