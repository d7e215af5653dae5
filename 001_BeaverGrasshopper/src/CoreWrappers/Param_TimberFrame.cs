/*
 * Declares the hidden Grasshopper parameter that carries GH_TimberFrame items.
 */
using System;
using Grasshopper.Kernel;
using BeaverGrasshopper.Properties;

namespace BeaverGrasshopper.CoreWrappers
{
    public class Param_TimberFrame : GH_Param<GH_TimberFrame>
    {
        /// <summary>
        /// Places the parameter under Beaver, "0. Parameters", with item access, so each data item
        /// is one timber frame.
        /// </summary>
        public Param_TimberFrame() : base("TimberFrame", "TimberFrame", "Timber frame", "Beaver", "0. Parameters", GH_ParamAccess.item)
        {
        }

        protected override System.Drawing.Bitmap Icon => Resources.TimberFrame;

        /// <summary>
        /// Saved definitions look this parameter up by its GUID, so the value must not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("5b8f1c7e-0a3d-4e92-b6f4-7d1e2a9c3f58");

        /// <summary>
        /// Hidden keeps it off the toolbar while components still use it as a wire type.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
    }
}
