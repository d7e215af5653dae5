// Stand-in for the visual-programming host's object attributes: where an object sits on the
// canvas, how it is drawn and how it answers the mouse.
using System.Drawing;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;

namespace Grasshopper.Kernel
{
    public interface IGH_Attributes
    {
        PointF Pivot { get; set; }
        RectangleF Bounds { get; set; }
        IGH_DocumentObject DocObject { get; }
        bool Selected { get; set; }
        void ExpireLayout();
        void PerformLayout();
    }
}

namespace Grasshopper.Kernel.Attributes
{
    public abstract class GH_Attributes : IGH_Attributes
    {
        private bool layoutExpired = true;

        public abstract IGH_DocumentObject DocObject { get; }
        public PointF Pivot { get; set; }
        public RectangleF Bounds { get; set; }
        public bool Selected { get; set; }

        public void ExpireLayout() => layoutExpired = true;

        public void PerformLayout()
        {
            if (!layoutExpired) return;
            Layout();
            layoutExpired = false;
        }

        protected abstract void Layout();

        protected virtual void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel) { }

        internal void RenderChannel(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel) => Render(canvas, graphics, channel);

        public virtual GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e) => GH_ObjectResponse.Ignore;

        public virtual GH_ObjectResponse RespondToMouseUp(GH_Canvas sender, GH_CanvasMouseEvent e) => GH_ObjectResponse.Ignore;
    }

    public class GH_Attributes<T> : GH_Attributes where T : IGH_DocumentObject
    {
        public GH_Attributes(T owner) { Owner = owner; }

        public T Owner { get; }
        public override IGH_DocumentObject DocObject => Owner;

        /// <summary>A box of 120 x 20 at the pivot, with the object's nickname.</summary>
        protected override void Layout() => Bounds = new RectangleF(Pivot.X, Pivot.Y, 120, 20);

        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            if (channel != GH_CanvasChannel.Objects) return;
            using (var capsule = GH_Capsule.CreateTextCapsule(Rectangle.Round(Bounds), Rectangle.Round(Bounds), GH_Palette.Normal, Owner.NickName, 3, 0))
                capsule.Render(graphics, Selected, false, false);
        }
    }

    public class GH_FloatingParamAttributes : GH_Attributes<IGH_Param>
    {
        public GH_FloatingParamAttributes(IGH_Param owner) : base(owner) { }
    }

    /// <summary>A component: its name in the middle, its inputs on the left and outputs on the right, 20 pixels a row.</summary>
    public class GH_ComponentAttributes : GH_Attributes<IGH_Component>
    {
        public GH_ComponentAttributes(IGH_Component owner) : base(owner) { }

        protected override void Layout()
        {
            int rows = Math.Max(1, Math.Max(Owner.Params.Input.Count, Owner.Params.Output.Count));
            Bounds = new RectangleF(Pivot.X, Pivot.Y, 220, rows * 20);
            for (int i = 0; i < Owner.Params.Input.Count; i++)
                Owner.Params.Input[i].Attributes.Pivot = new PointF(Pivot.X, Pivot.Y + i * 20);
        }

        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            if (channel != GH_CanvasChannel.Objects) return;
            var box = Rectangle.Round(Bounds);
            using (var capsule = GH_Capsule.CreateTextCapsule(box, box, GH_Palette.Normal, Owner.NickName, 3, 0))
                capsule.Render(graphics, Selected, Owner.Locked, false);
            var font = GH_FontServer.StandardAdjusted;
            for (int i = 0; i < Owner.Params.Input.Count; i++)
                graphics.DrawString(Owner.Params.Input[i].NickName, font, Brushes.Black, Bounds.X + 4, Bounds.Y + 3 + i * 20);
            for (int i = 0; i < Owner.Params.Output.Count; i++)
            {
                var name = Owner.Params.Output[i].NickName;
                graphics.DrawString(name, font, Brushes.Black, Bounds.Right - 4 - graphics.MeasureString(name, font).Width, Bounds.Y + 3 + i * 20);
            }
        }
    }
}
