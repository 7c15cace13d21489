namespace DrawTools
{
    using System.Windows.Forms;

    /// <summary>
    /// Base of the drawing tools: DrawArea hands its mouse events to the active tool.
    /// </summary>
    internal abstract class ToolObject
    {
        #region Public Properties

        public Cursor Cursor { get; set; }

        #endregion

        #region Public Methods

        public virtual void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the object at the end of GraphicsList, where the drag that follows finds it.
        /// </summary>
        protected void AddNewObject(DrawArea drawArea, DrawObject o)
        {
            drawArea.GraphicsList.Add(o);
            drawArea.Refresh();
        }

        #endregion
    }
}
