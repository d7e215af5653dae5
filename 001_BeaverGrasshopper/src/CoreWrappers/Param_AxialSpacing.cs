/*
 * Declares the hidden Grasshopper parameter that carries GH_AxialSpacing items.
 */
using System;
using Grasshopper.Kernel;
using BeaverGrasshopper.Properties;

namespace BeaverGrasshopper.CoreWrappers
{
    public class Param_AxialSpacing : GH_Param<GH_AxialSpacing>
    {
        /// <summary>
        /// Places the parameter under the Beaver tab, subcategory "0. Parameters", with item
        /// access, so each input or output takes one spacing per data item.
        /// </summary>
        public Param_AxialSpacing() : base("AxialSpacing", "AxialSpacing", "Axial spacing of screws", "Beaver", "0. Parameters", GH_ParamAccess.item)
        {
        }

        protected override System.Drawing.Bitmap Icon => Resources.Spacing;

        /// <summary>
        /// Saved definitions find this parameter by this GUID, so it must stay fixed once documents
        /// use it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("8a4c6e1f-2d9b-4f73-a0e5-1b7d3c9f6e28");

        /// <summary>
        /// Hidden keeps it off the toolbar, but components can still use it as an input or output
        /// type.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
    }
}
