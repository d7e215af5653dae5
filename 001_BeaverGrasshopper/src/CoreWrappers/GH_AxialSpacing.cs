/*
 * Wraps an AxialSpacing as Grasshopper goo so it can travel along wires.
 */
using Grasshopper.Kernel.Types;
using BeaverCore.Connections;

namespace BeaverGrasshopper.CoreWrappers
{
    /// <summary>
    /// Goo wrapper that lets an AxialSpacing be passed between components. The default constructor
    /// leaves Value null, so IsValid reports false until a spacing is set.
    /// </summary>
    public class GH_AxialSpacing : GH_Goo<AxialSpacing>
    {
        public GH_AxialSpacing() { }

        public GH_AxialSpacing(AxialSpacing value)
        {
            this.Value = value;
        }

        public override bool IsValid => Value != null;
        public override string TypeDescription => "Axial spacing of screws";
        public override string TypeName => "AxialSpacing";
        /// <summary>
        /// The copy wraps the same AxialSpacing object rather than a clone, so a change made
        /// through one wrapper shows in every copy.
        /// </summary>
        public override IGH_Goo Duplicate() => new GH_AxialSpacing(Value);
        /// <summary>
        /// A missing spacing prints as the type name instead of throwing.
        /// </summary>
        public override string ToString() => Value?.ToString() ?? "AxialSpacing";
    }
}
