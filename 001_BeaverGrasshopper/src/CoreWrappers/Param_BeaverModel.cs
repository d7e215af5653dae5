/*
 * Declares the Grasshopper parameter type that carries GH_BeaverModel items. It sits in the Beaver
 * tab's '0. Parameters' group and is hidden from the toolbar.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System.Drawing;
using BeaverCore.Model;
using BeaverGrasshopper.Properties;


namespace BeaverGrasshopper.CoreWrappers
{
    public class Param_BeaverModel : GH_Param<GH_BeaverModel>
    {
        public Param_BeaverModel() : base("BeaverModel", "BeaverModel", "BeaverModel", "Beaver", "0. Parameters", GH_ParamAccess.item) 
        {
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.BeaverIcon;
            }
        }
        /// <summary>
        /// Grasshopper stores this id in saved files to find the parameter again, so it must not
        /// change.
        /// </summary>
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("cc79efc4-682d-47e2-bc74-6c3a1c3f524a");
            }
        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;
            }
        }
    }
}
