/*
 * Declares the hidden Grasshopper parameter that carries GH_ViewFilter items. Its category is
 * 'BeaverViewFilter' rather than 'Beaver', and it reuses the TimberFrameResults icon.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System.Drawing;
using BeaverCore.Model;
using BeaverGrasshopper.Properties;


namespace BeaverGrasshopper.CoreWrappers
{
    public class Param_ViewFilter : GH_Param<GH_ViewFilter>
    {
        public Param_ViewFilter() : base("BeaverViewFilter", "BeaverViewFilter", "BeaverViewFilter", "BeaverViewFilter", "0. Parameters", GH_ParamAccess.item) 
        {
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.TimberFrameResults;
            }
        }
        /// <summary>
        /// Saved definitions find the parameter by this id, so changing it breaks files that use
        /// it.
        /// </summary>
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("7FB807AF-BB9F-4B34-8DFD-3030C37D5B85");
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
