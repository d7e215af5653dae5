/*
 * Declares the hidden Grasshopper parameter that carries GH_Material items.
 */
using System;
using Grasshopper.Kernel;
using BeaverGrasshopper.Properties;

namespace BeaverGrasshopper.CoreWrappers
{
    public class Param_Material : GH_Param<GH_Material>
    {
        /// <summary>
        /// Places the parameter under Beaver, "0. Parameters", with item access, so each data item
        /// is one material.
        /// </summary>
        public Param_Material() : base("Material", "Material", "Timber material", "Beaver", "0. Parameters", GH_ParamAccess.item)
        {
        }

        protected override System.Drawing.Bitmap Icon => Resources.Material;

        /// <summary>
        /// Saved definitions look this parameter up by its GUID, so the value must not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("1f6a9d2c-8e4b-4b37-9c05-6e3d8a7f1b29");

        /// <summary>
        /// Hidden keeps it off the toolbar while components still use it as a wire type.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
    }
}
