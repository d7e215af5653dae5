/*
 * Wraps a Fastener as Grasshopper goo so it can travel along wires.
 */
using Grasshopper.Kernel.Types;
using BeaverCore.Connections;

namespace BeaverGrasshopper.CoreWrappers
{
    /// <summary>
    /// Goo wrapper that lets a Fastener be passed between components. Its IsValid is false while
    /// Value is null, as it is after the default constructor.
    /// </summary>
    public class GH_Fastener : GH_Goo<Fastener>
    {
        public GH_Fastener() { }

        public GH_Fastener(Fastener value)
        {
            this.Value = value;
        }

        public override bool IsValid => Value != null;
        public override string TypeDescription => "Fastener";
        public override string TypeName => "Fastener";
        /// <summary>
        /// The duplicate holds the same Fastener object, not a copy.
        /// </summary>
        public override IGH_Goo Duplicate() => new GH_Fastener(Value);
        /// <summary>
        /// A null fastener prints as the type name.
        /// </summary>
        public override string ToString() => Value?.ToString() ?? "Fastener";
    }
}
