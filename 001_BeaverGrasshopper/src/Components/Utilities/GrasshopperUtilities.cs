/*
 * Converts the design library's message levels into Grasshopper runtime message levels, so that
 * components can report library messages through the host.
 */
using BeaverCore;

using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;

using Rhino.Geometry;

namespace BeaverGrasshopper.Components.Utilities
{
	/// <summary>
	/// The discard arm sends every other value to Blank, including an integer cast to the enum that
	/// names no level, so the mapping never throws.
	/// </summary>
	public static class GrasshopperUtilities
	{
		/// <summary>
		/// Maps Beaver runtime message level to Grasshopper message level.
		/// </summary>
		public static GH_RuntimeMessageLevel MapRuntimeMessageLevel(BeaverRuntimeMessageLevel level) => level switch
		{
			BeaverRuntimeMessageLevel.Error => GH_RuntimeMessageLevel.Error,
			BeaverRuntimeMessageLevel.Warning => GH_RuntimeMessageLevel.Warning,
			BeaverRuntimeMessageLevel.Remark => GH_RuntimeMessageLevel.Remark,
			_ => GH_RuntimeMessageLevel.Blank
		};
	}
}
