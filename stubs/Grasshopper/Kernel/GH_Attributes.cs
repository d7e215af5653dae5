// Stand-in for the visual-programming host's object attributes: where an object sits on the canvas.
using System.Drawing;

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
    public class GH_Attributes<T> : IGH_Attributes where T : IGH_DocumentObject
    {
        private bool layoutExpired = true;

        public GH_Attributes(T owner) { Owner = owner; }

        public T Owner { get; }
        public IGH_DocumentObject DocObject => Owner;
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

        /// <summary>A box of 100 x 60 (a parameter: 50 x 20) at the pivot.</summary>
        protected virtual void Layout() => Bounds = new RectangleF(Pivot.X, Pivot.Y, Owner is IGH_Param ? 50 : 100, Owner is IGH_Param ? 20 : 60);
    }

    public class GH_FloatingParamAttributes : GH_Attributes<IGH_Param>
    {
        public GH_FloatingParamAttributes(IGH_Param owner) : base(owner) { }
    }

    public class GH_ComponentAttributes : GH_Attributes<IGH_Component>
    {
        public GH_ComponentAttributes(IGH_Component owner) : base(owner) { }
    }
}
