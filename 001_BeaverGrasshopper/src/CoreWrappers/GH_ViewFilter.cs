/*
 * Wraps a BeaverViewFilter as Grasshopper goo. The constructor that takes a filter always
 * deep-clones it, so every wrapper owns a separate copy.
 */
using Grasshopper.Kernel;
using BeaverCore.Model;
using Grasshopper.Kernel.Types;
using BeaverCore.Misc;

namespace BeaverGrasshopper.CoreWrappers
{
    public class GH_ViewFilter : GH_Goo<BeaverViewFilter>
    {
        public GH_ViewFilter()
        {
            this.Value = new BeaverViewFilter();
        }

        public GH_ViewFilter(BeaverViewFilter ViewFilter)
        {
            this.Value = ViewFilter.DeepClone<BeaverViewFilter>();
        }

        /// <summary>
        /// False when Value is null, because the type test fails on null.
        /// </summary>
        public override bool IsValid { get => Value is BeaverViewFilter; }

        public override string TypeDescription { get => "View Settings for BeaverBeamView"; }
        public override string TypeName { get => "BeaverViewFilter"; }

        /// <summary>
        /// The constructor clones again, so the result is independent of this instance.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ViewFilter(Value.DeepClone<BeaverViewFilter>());
        }
        public override string ToString()
        {
            return "BeaverViewFilter";
        }
    }
}
