/*
 * Implements a rubber-band selection tool. Mouse down starts a 1x1 DrawSelection at the press
 * point, and a left-button drag stretches it by moving handle 5 to the pointer. Mouse up discards
 * the selection if it stayed under 2 pixels in both dimensions. While dragging, the parent panel
 * scrolls when the pointer leaves its visible area, and the point is held inside the draw area's
 * bounds.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using QuameRo;

namespace DrawTools
{
	class ToolSelection : ToolObject
	{
		private Rectangle daRectangle, pnlDrawAreaRectangle;
		private System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
		private Point scrollPoints, ptCurrent;
		private Panel pnlDrawArea;
		public ToolSelection()
		{
			// Loads the cursor from a manifest resource whose name is resolved relative to
			// frmMain's namespace.
			Cursor = new Cursor(typeof(frmMain), "Resources.Selection.cur");
		}

		public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
		{
			// Starting at 1x1 gives the drag a selection to stretch, and OnMouseUp drops it if it
			// never grows.
			drawArea.Selection = new DrawSelection(e.X, e.Y, 1, 1);
		}

		public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
		{
			drawArea.Cursor = Cursor;
			if (e.Button == MouseButtons.Left)
			{
				ptCurrent = new Point(e.X, e.Y);
				// This cast throws if the draw area's parent is not a Panel.
				pnlDrawArea = (Panel)drawArea.Parent;

				scrollPoints = new Point(pnlDrawArea.AutoScrollPosition.X, pnlDrawArea.AutoScrollPosition.Y);
				pnlDrawAreaRectangle = new Rectangle(new Point(0, 0), pnlDrawArea.Size);
				// AutoScrollPosition is negative when scrolled, so negating it shifts the
				// rectangle onto the visible region; for example, at Y = -100 the top becomes 100.
				pnlDrawAreaRectangle.Offset(-pnlDrawArea.AutoScrollPosition.X, -pnlDrawArea.AutoScrollPosition.Y);

				daRectangle = new Rectangle(drawArea.Location, drawArea.Size);
				daRectangle.Offset(-pnlDrawArea.AutoScrollPosition.X, -pnlDrawArea.AutoScrollPosition.Y);

				// Scrolling happens only while the pointer is outside the visible region.
				if (!pnlDrawAreaRectangle.Contains(ptCurrent))
				{
					if (Math.Abs(pnlDrawArea.AutoScrollPosition.Y) > e.Y && e.Y < pnlDrawAreaRectangle.Top)
					{
						if (e.Y > pnlDrawAreaRectangle.Top) { }
						else
						{
							if (e.Y < pnlDrawArea.VerticalScroll.Minimum) scrollPoints.Y = pnlDrawArea.VerticalScroll.Minimum;
							else scrollPoints.Y -= (e.Y - pnlDrawAreaRectangle.Top);
						}
					}
					else if (Math.Abs(pnlDrawArea.AutoScrollPosition.Y) > -2 || Math.Abs(pnlDrawArea.AutoScrollPosition.Y) > 0 || e.Y < pnlDrawAreaRectangle.Bottom)
					{
						if (e.Y < pnlDrawAreaRectangle.Bottom) { }
						else scrollPoints.Y -= (e.Y - pnlDrawAreaRectangle.Bottom);
					}

					if (Math.Abs(pnlDrawArea.AutoScrollPosition.X) > e.X && e.X < pnlDrawAreaRectangle.Left)
					{
						if (e.X > pnlDrawAreaRectangle.Left) { }
						else
						{
							if (e.X < pnlDrawArea.VerticalScroll.Minimum) scrollPoints.X = pnlDrawArea.HorizontalScroll.Minimum;
							else scrollPoints.X -= (e.X - pnlDrawAreaRectangle.Left);
						}
					}
					else if (Math.Abs(pnlDrawArea.AutoScrollPosition.X) > -2 || Math.Abs(pnlDrawArea.AutoScrollPosition.X) > 0 || e.X < pnlDrawAreaRectangle.Right)
					{
						if (e.X < pnlDrawAreaRectangle.Right) { }
						else scrollPoints.X -= (e.X - pnlDrawAreaRectangle.Right);
					}

					// The setter takes positive offsets, unlike the getter. For example, with
					// scrollPoints.Y = -100 and the pointer 20 pixels below the bottom, the value
					// becomes -120 and 120 is set, so the panel scrolls 20 pixels further down.
					pnlDrawArea.AutoScrollPosition = new Point(Math.Abs(scrollPoints.X), Math.Abs(scrollPoints.Y));
				}

				if (!daRectangle.Contains(ptCurrent))
				{
					// Pulls the point back inside the draw area: 4 pixels within the right and
					// bottom edges, and near the left and top edges after adding the scroll
					// offset.
					if (e.X >= daRectangle.Right) ptCurrent.X = daRectangle.Right - 4;
					if (e.X <= daRectangle.Left + Math.Abs(pnlDrawArea.AutoScrollPosition.X)) ptCurrent.X = daRectangle.Left + Math.Abs(pnlDrawArea.AutoScrollPosition.X) - 2;
					if (e.Y >= daRectangle.Bottom) ptCurrent.Y = daRectangle.Bottom - 4;
					if (e.Y <= daRectangle.Top + Math.Abs(pnlDrawArea.AutoScrollPosition.Y)) ptCurrent.Y = daRectangle.Top + Math.Abs(pnlDrawArea.AutoScrollPosition.Y) - 2;
				}

				if (drawArea.Selection != null) drawArea.Selection.MoveHandleTo(ptCurrent, 5);
				GC.Collect();
				pnlDrawArea.Refresh();
				drawArea.Refresh();
			}
		}



		public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
		{
			gp.CloseAllFigures();
			// A click without a real drag leaves a selection under 2 pixels, which is removed
			// here.
			if (drawArea.Selection != null && Math.Abs(drawArea.Selection.Rectangle.Width) < 2 && Math.Abs(drawArea.Selection.Rectangle.Height) < 2)
			{
				drawArea.Selection = null;
				drawArea.Refresh();
			}
		}
	}
}
