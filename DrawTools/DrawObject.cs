namespace DrawTools
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Base of the shapes that DrawArea paints. Rectangle keeps the corner where the shape was
    /// started, so its width and height are negative while it is dragged up or left.
    /// </summary>
    public abstract class DrawObject
    {
        #region Constructors and Destructors

        protected DrawObject(int x, int y, int width, int height)
        {
            this.Rectangle = new Rectangle(x, y, width, height);
        }

        #endregion

        #region Public Properties

        public Rectangle Rectangle { get; set; }

        #endregion

        #region Public Methods

        public abstract void Draw(Graphics g);

        /// <summary>
        /// Handles are numbered clockwise from the top-left corner: 1, 2, 3 along the top, 4 on
        /// the right, 5, 6, 7 along the bottom from the right and 8 on the left.
        /// </summary>
        public void MoveHandleTo(Point point, int handleNumber)
        {
            int left = this.Rectangle.Left, top = this.Rectangle.Top;
            int right = this.Rectangle.Right, bottom = this.Rectangle.Bottom;
            if (handleNumber == 1 || handleNumber == 7 || handleNumber == 8) left = point.X;
            if (handleNumber >= 3 && handleNumber <= 5) right = point.X;
            if (handleNumber >= 1 && handleNumber <= 3) top = point.Y;
            if (handleNumber >= 5 && handleNumber <= 7) bottom = point.Y;
            this.Rectangle = Rectangle.FromLTRB(left, top, right, bottom);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The same area with a positive width and height, as Graphics draws it.
        /// </summary>
        protected Rectangle GetNormalizedRectangle()
        {
            Rectangle r = this.Rectangle;
            return Rectangle.FromLTRB(Math.Min(r.Left, r.Right), Math.Min(r.Top, r.Bottom), Math.Max(r.Left, r.Right), Math.Max(r.Top, r.Bottom));
        }

        #endregion
    }
}
