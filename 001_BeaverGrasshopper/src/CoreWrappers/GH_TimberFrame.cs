/*
 * Wraps a TimberFrame as Grasshopper goo so it can travel along wires.
 */
using Grasshopper.Kernel.Types;
using BeaverCore.Frame;

namespace BeaverGrasshopper.CoreWrappers
{
    /// <summary>
    /// Goo wrapper that lets a TimberFrame be passed between components. Its IsValid is false while
    /// Value is null, as it is after the default constructor.
    /// </summary>
    public class GH_TimberFrame : GH_Goo<TimberFrame>
    {
        public GH_TimberFrame() { }

        public GH_TimberFrame(TimberFrame value)
        {
            this.Value = value;
        }

        public override bool IsValid => Value != null;
        public override string TypeDescription => "Timber frame";
        public override string TypeName => "TimberFrame";
        /// <summary>
        /// The duplicate shares the wrapped frame, so changes to it show through every copy.
        /// </summary>
        public override IGH_Goo Duplicate() => new GH_TimberFrame(Value);
        /// <summary>
        /// A null frame prints as "TimberFrame".
        /// </summary>
        public override string ToString() => Value?.ToString() ?? "TimberFrame";
    }
}
