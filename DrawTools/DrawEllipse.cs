namespace DrawTools
{
    using System.Drawing;

    using QuameRo;

    /// <summary>
    /// An ellipse outlined in the foreground colour at the pen size of the preferences.
    /// </summary>
    public class DrawEllipse : DrawObject
    {
        public DrawEllipse(int x, int y, int width, int height)
            : base(x, y, width, height)
        {
        }

        public override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(UserPreference.ForeColor, UserPreference.PenSize))
            {
                g.DrawEllipse(pen, this.GetNormalizedRectangle());
            }
        }
    }
}
