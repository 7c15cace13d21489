/*
 * Tests the drawing tools by sending them MouseEventArgs directly and then checking GraphicsList,
 * Selection and the picture's pixels. SetUp makes a 400×300 white picture with a black 100×100
 * square outline at (50,50). It places the DrawArea in a 200×150 auto-scrolling panel on a shown
 * form, so a drag past the panel's edge can scroll it. ForeColor is reset to black on each SetUp
 * because the fill test changes this static preference.
 */
using System.Drawing;
using System.Windows.Forms;
using DrawTools;
using NUnit.Framework;

namespace QuameRo.Tests
{
    [TestFixture]
    public class DrawToolsTests
    {
        Form form;
        Panel panel;
        DrawArea area;

        [SetUp]
        public void OpenCanvas()
        {
            area = new DrawArea();
            Bitmap picture = new Bitmap(400, 300);
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.Clear(Color.White);
                // DrawRectangle with size 100 covers x and y from 50 to 150 inclusive. For that
                // reason (51,51) and (149,149) are inside the square, and (50,100) lies on its
                // left border.
                g.DrawRectangle(Pens.Black, 50, 50, 100, 100);
            }
            area.Picture = picture;
            // The panel is smaller than the picture, so a point at y=200 is below the visible 150
            // pixels.
            panel = new Panel { AutoScroll = true, Size = new Size(200, 150) };
            panel.Controls.Add(area);
            form = new Form();
            form.Controls.Add(panel);
            form.Show();
            UserPreference.ForeColor = Color.Black;
        }

        [TearDown]
        public void CloseCanvas()
        {
            form.Close();
        }

        static MouseEventArgs Mouse(MouseButtons button, int x, int y)
        {
            return new MouseEventArgs(button, 1, x, y, 0);
        }

        [Test]
        public void EllipseDragStretchesANewEllipseObject()
        {
            ToolEllipse tool = new ToolEllipse();
            tool.OnMouseDown(area, Mouse(MouseButtons.Left, 20, 30));
            // The ellipse rectangle is (20,30) to (120,90), which gives width 100 and height 60.
            // The ellipse stays an object, so the picture pixel (20,60) on its left edge is still
            // white.
            tool.OnMouseMove(area, Mouse(MouseButtons.Left, 120, 90));

            Assert.AreEqual(1, area.GraphicsList.Count);
            Assert.IsInstanceOf<DrawEllipse>(area.GraphicsList[0]);
            Assert.AreEqual(new Rectangle(20, 30, 100, 60), area.GraphicsList[0].Rectangle);
            Assert.AreEqual(Color.White.ToArgb(), area.Picture.GetPixel(20, 60).ToArgb());
        }

        [Test]
        public void FillFillsTheAreaUnderTheReleasePointOnly()
        {
            UserPreference.ForeColor = Color.Blue;
            ToolFill tool = new ToolFill();
            tool.OnMouseDown(area, Mouse(MouseButtons.Left, 10, 10));
            // The press at (10,10) lies outside the square and the release at (100,100) lies
            // inside it. Only the square's interior turns blue, while its black border and the
            // outside white stay as they were.
            tool.OnMouseUp(area, Mouse(MouseButtons.Left, 100, 100));

            Assert.AreEqual(Color.Blue.ToArgb(), area.Picture.GetPixel(51, 51).ToArgb());
            Assert.AreEqual(Color.Blue.ToArgb(), area.Picture.GetPixel(149, 149).ToArgb());
            Assert.AreEqual(Color.Black.ToArgb(), area.Picture.GetPixel(50, 100).ToArgb());
            Assert.AreEqual(Color.White.ToArgb(), area.Picture.GetPixel(10, 10).ToArgb());
        }

        [Test]
        public void SelectionDragDrawsAFrameAndScrollsThePanelPastItsEdge()
        {
            ToolSelection tool = new ToolSelection();
            tool.OnMouseDown(area, Mouse(MouseButtons.Left, 10, 10));
            tool.OnMouseMove(area, Mouse(MouseButtons.Left, 60, 40));
            // Dragging from (10,10) to (60,40) gives width 50 and height 30. The point is still in
            // view, so nothing scrolls.
            Assert.AreEqual(new Rectangle(10, 10, 50, 30), area.Selection.Rectangle);
            Assert.AreEqual(0, panel.AutoScrollPosition.Y);

            tool.OnMouseMove(area, Mouse(MouseButtons.Left, 60, 200));
            tool.OnMouseUp(area, Mouse(MouseButtons.Left, 60, 200));
            // AutoScrollPosition is negative once the panel has scrolled down, hence the check for
            // less than zero. The selection height 190 is 200 minus 10, in picture coordinates.
            Assert.Less(panel.AutoScrollPosition.Y, 0);
            Assert.AreEqual(new Rectangle(10, 10, 50, 190), area.Selection.Rectangle);
        }

        [Test]
        public void SelectionClickIsDiscarded()
        {
            ToolSelection tool = new ToolSelection();
            tool.OnMouseDown(area, Mouse(MouseButtons.Left, 10, 10));
            // Pressing and releasing at the same point leaves no selection.
            tool.OnMouseUp(area, Mouse(MouseButtons.Left, 10, 10));
            Assert.IsNull(area.Selection);
        }

        [Test]
        public void RasterizeDrawsTheObjectsIntoThePicture()
        {
            // The Rasterize warning is a static preference, so it is turned off only around the
            // call and turned back on afterwards.
            UserPreference.SetWarning(WarningType.Rasterize, false);
            // A width of -100 from x=120 covers x from 20 to 120. The vertical middle is at 30 +
            // 60/2 = 60, so (20,60) is on the black outline and the centre (70,60) stays white.
            area.GraphicsList.Add(new DrawEllipse(120, 30, -100, 60));
            area.Rasterize();
            UserPreference.SetWarning(WarningType.Rasterize, true);

            Assert.AreEqual(0, area.GraphicsList.Count);
            Assert.AreEqual(Color.Black.ToArgb(), area.Picture.GetPixel(20, 60).ToArgb());
            Assert.AreEqual(Color.White.ToArgb(), area.Picture.GetPixel(70, 60).ToArgb());
        }
    }
}
