/*
 * Draws the selection frame as a black dashed outline of the object's normalized rectangle, making
 * a new pen on each Draw call and disposing it when the using block ends.
 */
namespace DrawTools
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// The selection frame, drawn as a dashed rectangle.
    /// </summary>
    public class DrawSelection : DrawObject
    {
        public DrawSelection(int x, int y, int width, int height)
            : base(x, y, width, height)
        {
        }

        public override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(Color.Black))
            {
                pen.DashStyle = DashStyle.Dash;
                g.DrawRectangle(pen, this.GetNormalizedRectangle());
            }
        }
    }
}
