/*
 * Wraps a Settings as Grasshopper goo so it can travel along wires.
 */
using Grasshopper.Kernel.Types;
using BeaverCore.Model;

namespace BeaverGrasshopper.CoreWrappers
{
    /// <summary>
    /// Goo wrapper that lets a Settings object be passed between components. Its IsValid is false
    /// while Value is null, as it is after the default constructor.
    /// </summary>
    public class GH_Settings : GH_Goo<Settings>
    {
        public GH_Settings() { }

        public GH_Settings(Settings value)
        {
            this.Value = value;
        }

        public override bool IsValid => Value != null;
        public override string TypeDescription => "Load-combination settings and deflection limits";
        public override string TypeName => "Settings";
        /// <summary>
        /// The duplicate holds the same Settings object rather than a clone.
        /// </summary>
        public override IGH_Goo Duplicate() => new GH_Settings(Value);
        /// <summary>
        /// A null Settings prints as its type name instead of throwing.
        /// </summary>
        public override string ToString() => Value?.ToString() ?? "Settings";
    }
}
