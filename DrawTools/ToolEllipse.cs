namespace DrawTools
{
    using System.Windows.Forms;

    using QuameRo;

    /// <summary>
    /// Summary description for ToolEllipse.
    /// </summary>
    internal class ToolEllipse : ToolRectangle
    {
        #region Constructors and Destructors

        public ToolEllipse()
        {
            // The cursor is loaded from a resource embedded next to frmMain. Everything apart from
            // creating the shape is inherited from ToolRectangle.
            this.Cursor = new Cursor(typeof(frmMain), "Resources.Ellipse.cur");
        }

        #endregion

        #region Methods

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            // create a new ellipse with minimal size
            this.AddNewObject(drawArea, new DrawEllipse(e.X, e.Y, 1, 1));
        }

        #endregion
    }
}
