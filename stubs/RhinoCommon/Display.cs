// Stand-in for the CAD host's display: named views whose viewports draw the enabled display
// conduits onto a bitmap when they redraw, through a pipeline of 2D drawing calls.
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Rhino.Geometry;

namespace Rhino.Display
{
    public class DisplayConduit
    {
        internal static readonly List<DisplayConduit> Enabled_ = new List<DisplayConduit>();

        public bool Enabled
        {
            get => Enabled_.Contains(this);
            set { Enabled_.Remove(this); if (value) Enabled_.Add(this); }
        }

        protected virtual void PostDrawObjects(DrawEventArgs e) { }

        internal void Draw(DrawEventArgs e) => PostDrawObjects(e);
    }

    public class DrawEventArgs : EventArgs
    {
        public RhinoViewport Viewport { get; }
        public DisplayPipeline Display { get; }
        internal DrawEventArgs(RhinoViewport viewport, DisplayPipeline display) { Viewport = viewport; Display = display; }
    }

    /// <summary>A parallel view along one axis (Perspective: an isometric one), 40 pixels a unit, the origin in the middle.</summary>
    public class RhinoViewport
    {
        public string Name { get; }
        /// <summary>
        /// Fixed at 800 by 600 pixels in this stub, whereas a viewport in the host takes the size
        /// of its window.
        /// </summary>
        public Rectangle Bounds { get; } = new Rectangle(0, 0, 800, 600);
        internal RhinoViewport(string name) { Name = name; }

        /// <summary>
        /// A fixed projection chosen by the view's name at 40 pixels a unit, unlike the host, which
        /// projects through the viewport's camera.
        /// </summary>
        public Point2d WorldToClient(Point3d p)
        {
            double u, v;
            switch (Name)
            {
                case "Top": u = p.X; v = p.Y; break;
                case "Front": u = p.X; v = p.Z; break;
                case "Right": u = p.Y; v = p.Z; break;
                default: u = (p.X - p.Y) * 0.866; v = p.Z + (p.X + p.Y) * 0.5; break;
            }
            return new Point2d(Bounds.Width / 2.0 + 40 * u, Bounds.Height / 2.0 - 40 * v);
        }
    }

    public class RhinoView
    {
        public RhinoViewport MainViewport { get; }
        public RhinoViewport ActiveViewport => MainViewport;
        internal RhinoView(string name) { MainViewport = new RhinoViewport(name); }

        /// <summary>The last frame drawn by Redraw.</summary>
        public Bitmap CaptureToBitmap()
        {
            // Only the enabled conduits are drawn, on a plain grey background, so no document
            // objects appear, unlike the host, which captures the view as rendered.
            var bitmap = new Bitmap(MainViewport.Bounds.Width, MainViewport.Bounds.Height);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.Clear(Color.FromArgb(190, 190, 190));
                var args = new DrawEventArgs(MainViewport, new DisplayPipeline(graphics));
                foreach (var conduit in DisplayConduit.Enabled_.ToList()) conduit.Draw(args);
            }
            return bitmap;
        }

        /// <summary>
        /// Draws a frame and throws it away at once, where the host schedules a redraw of the view.
        /// </summary>
        public void Redraw() => CaptureToBitmap().Dispose();
    }

    public class ViewTable : IEnumerable<RhinoView>
    {
        private readonly List<RhinoView> views = new[] { "Top", "Front", "Right", "Perspective" }.Select(n => new RhinoView(n)).ToList();
        public void Redraw() => views.ForEach(v => v.Redraw());
        public IEnumerator<RhinoView> GetEnumerator() => views.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>2D drawing in viewport pixels.</summary>
    public class DisplayPipeline
    {
        private readonly Graphics graphics;
        internal DisplayPipeline(Graphics graphics) { this.graphics = graphics; }

        public void Draw2dText(string text, Color color, Point2d screenCoordinate, bool middleJustified, int height) => Draw2dText(text, color, screenCoordinate, middleJustified, height, "Arial");

        public void Draw2dText(string text, Color color, Point2d screenCoordinate, bool middleJustified, int height, string fontface)
        {
            using (var font = new Font(fontface, Math.Max(1, height), GraphicsUnit.Pixel))
            using (var brush = new SolidBrush(color))
            {
                var size = graphics.MeasureString(text, font);
                float x = (float)screenCoordinate.X - (middleJustified ? size.Width / 2 : 0), y = (float)screenCoordinate.Y - (middleJustified ? size.Height / 2 : 0);
                graphics.DrawString(text, font, brush, x, y);
            }
        }

        public void Draw2dRectangle(Rectangle rectangle, Color strokeColor, int thickness, Color fillColor)
        {
            using (var brush = new SolidBrush(fillColor)) graphics.FillRectangle(brush, rectangle);
            if (thickness > 0)
                using (var pen = new Pen(strokeColor, thickness)) graphics.DrawRectangle(pen, rectangle);
        }

        public void Draw2dLine(Point from, Point to, Color color, float thickness)
        {
            using (var pen = new Pen(color, thickness)) graphics.DrawLine(pen, from, to);
        }
    }
}
