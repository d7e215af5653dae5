/*
 * Declares the hidden Grasshopper parameter that carries GH_CroSec items.
 */
using System;
using Grasshopper.Kernel;
using BeaverGrasshopper.Properties;

namespace BeaverGrasshopper.CoreWrappers
{
    public class Param_CroSec : GH_Param<GH_CroSec>
    {
        /// <summary>
        /// Places the parameter under Beaver, "0. Parameters", with item access, so each data item
        /// is one cross section.
        /// </summary>
        public Param_CroSec() : base("CroSec", "CroSec", "Timber cross section", "Beaver", "0. Parameters", GH_ParamAccess.item)
        {
        }

        protected override System.Drawing.Bitmap Icon => Resources.CrossSection;

        /// <summary>
        /// Saved definitions look this parameter up by its GUID, so the value must not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("7c2e5a9f-3b1d-4f86-a4e7-0d9b6c1e8f34");

        /// <summary>
        /// Hidden keeps it off the toolbar while components still use it as a wire type.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
    }
}
