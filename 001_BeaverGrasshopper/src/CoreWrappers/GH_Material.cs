/*
 * Wraps a Material as Grasshopper goo so it can travel along wires.
 */
using Grasshopper.Kernel.Types;
using BeaverCore.Materials;

namespace BeaverGrasshopper.CoreWrappers
{
    /// <summary>
    /// Goo wrapper that lets a Material be passed between components. Its IsValid is false while
    /// Value is null, as it is after the default constructor.
    /// </summary>
    public class GH_Material : GH_Goo<Material>
    {
        public GH_Material() { }

        public GH_Material(Material value)
        {
            this.Value = value;
        }

        public override bool IsValid => Value != null;
        public override string TypeDescription => "Timber material";
        public override string TypeName => "Material";
        /// <summary>
        /// The duplicate shares the wrapped Material, so changes to it show through every copy.
        /// </summary>
        public override IGH_Goo Duplicate() => new GH_Material(Value);
        /// <summary>
        /// A null material prints as "Material".
        /// </summary>
        public override string ToString() => Value?.ToString() ?? "Material";
    }
}
