/*
 * Wraps a CroSec as Grasshopper goo so it can travel along wires.
 */
using Grasshopper.Kernel.Types;
using BeaverCore.CrossSection;

namespace BeaverGrasshopper.CoreWrappers
{
    /// <summary>
    /// Goo wrapper that lets a CroSec be passed between components. The default constructor leaves
    /// Value null, so IsValid is false until a section is set.
    /// </summary>
    public class GH_CroSec : GH_Goo<CroSec>
    {
        public GH_CroSec() { }

        public GH_CroSec(CroSec value)
        {
            this.Value = value;
        }

        public override bool IsValid => Value != null;
        public override string TypeDescription => "Timber cross section";
        public override string TypeName => "CroSec";
        /// <summary>
        /// The duplicate shares the wrapped CroSec instead of cloning it.
        /// </summary>
        public override IGH_Goo Duplicate() => new GH_CroSec(Value);
        /// <summary>
        /// A null section prints as "CroSec", so a preview never throws.
        /// </summary>
        public override string ToString() => Value?.ToString() ?? "CroSec";
    }
}
