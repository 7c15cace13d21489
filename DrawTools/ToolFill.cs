/*
 * Tool that fills the drawing at the point where the mouse button is released. DrawArea.FillColor
 * does the fill with the release coordinates, and while the mouse moves this tool puts its own
 * fill cursor on the area.
 */
namespace DrawTools
{
    using System.Windows.Forms;

    using QuameRo;

    /// <summary>
    /// Summary description for ToolFill.
    /// </summary>
    internal class ToolFill : ToolObject
    {
        #region Constructors and Destructors

        public ToolFill()
        {
            this.Cursor = new Cursor(typeof(frmMain), "Resources.Fill.cur");
        }

        #endregion

        #region Methods

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            // The cursor is set again on every move, so the fill cursor stays in place while this
            // tool is active.
            drawArea.Cursor = this.Cursor;
            base.OnMouseMove(drawArea, e);
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.FillColor(e.X, e.Y);
        }

        #endregion
    }
}
