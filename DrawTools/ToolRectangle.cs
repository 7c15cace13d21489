namespace DrawTools
{
    using System.Windows.Forms;

    /// <summary>
    /// Base of the tools that drag out a shape: the press adds the shape, and dragging with the
    /// left button moves the newest object's handle 5, its bottom-right corner, to the mouse.
    /// </summary>
    internal abstract class ToolRectangle : ToolObject
    {
        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = this.Cursor;
            if (e.Button == MouseButtons.Left && drawArea.GraphicsList.Count > 0)
            {
                drawArea.GraphicsList[drawArea.GraphicsList.Count - 1].MoveHandleTo(e.Location, 5);
                drawArea.Refresh();
            }
        }
    }
}
