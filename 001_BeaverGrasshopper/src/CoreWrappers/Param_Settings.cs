/*
 * Declares the hidden Grasshopper parameter that carries GH_Settings items.
 */
using System;
using Grasshopper.Kernel;
using BeaverGrasshopper.Properties;

namespace BeaverGrasshopper.CoreWrappers
{
    public class Param_Settings : GH_Param<GH_Settings>
    {
        /// <summary>
        /// Places the parameter under Beaver, "0. Parameters", with item access, so each data item
        /// is one Settings object.
        /// </summary>
        public Param_Settings() : base("Settings", "Settings", "Load-combination settings and deflection limits", "Beaver", "0. Parameters", GH_ParamAccess.item)
        {
        }

        protected override System.Drawing.Bitmap Icon => Resources.Gamma;

        /// <summary>
        /// Saved definitions look this parameter up by its GUID, so the value must not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("9d0e4b3a-2c61-4f7e-8a15-3b7f6c2d9e41");

        /// <summary>
        /// Hidden keeps it off the toolbar while components still use it as a wire type.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
    }
}
