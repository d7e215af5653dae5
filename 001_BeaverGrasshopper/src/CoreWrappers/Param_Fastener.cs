/*
 * Declares the hidden Grasshopper parameter that carries GH_Fastener items.
 */
using System;
using Grasshopper.Kernel;
using BeaverGrasshopper.Properties;

namespace BeaverGrasshopper.CoreWrappers
{
    public class Param_Fastener : GH_Param<GH_Fastener>
    {
        /// <summary>
        /// Places the parameter under Beaver, "0. Parameters", with item access, so each data item
        /// is one fastener.
        /// </summary>
        public Param_Fastener() : base("Fastener", "Fastener", "Fastener", "Beaver", "0. Parameters", GH_ParamAccess.item)
        {
        }

        protected override System.Drawing.Bitmap Icon => Resources.Screw;

        /// <summary>
        /// Saved definitions look this parameter up by its GUID, so the value must not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("3e7b2d91-6c4f-4a8e-b5d0-9f1c7a2e4b63");

        /// <summary>
        /// Hidden keeps it off the toolbar while components still use it as a wire type.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
    }
}
