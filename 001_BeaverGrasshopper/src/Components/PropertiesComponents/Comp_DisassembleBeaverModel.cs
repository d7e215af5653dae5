/*
 * Takes one Beaver model and spreads it over six list outputs: the timber frames, the materials
 * and the cross sections, each as a list of integer ids followed by a list of the matching
 * objects. Nothing is computed here, and the lists are handed straight from the model's three
 * collections to the outputs.
 */
using System;
using BeaverCore.Model;
using BeaverGrasshopper.CoreWrappers;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

namespace BeaverGrasshopper.Components.PropertiesComponents {
    public class Comp_DisassembleBeaverModel : GH_Component {

        public Comp_DisassembleBeaverModel()
            : base(
                "DisassembleBeaverModel",
                "DisassembleBeaverModel",
                "Explodes the Model into its constituent parts\n",
                "Beaver", "1. Model") {

        }

        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddParameter(new Param_BeaverModel(), "Model", "BeaverModel", "BeaverModel", GH_ParamAccess.item);
         
        }

        /// <summary>
        /// Outputs are registered in id and object pairs, and SolveInstance writes them by these
        /// positions 0 to 5, so reordering them here needs the same change there.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {

            pManager.AddIntegerParameter("TimberFrame Ids", "TimberFrame Ids", "TimberFrame Ids", GH_ParamAccess.list);
            pManager.AddParameter(new Param_TimberFrame(), "TimberFrames", "TimberFrames", "Timber Frame", GH_ParamAccess.list);

            pManager.AddIntegerParameter("Material Ids", "Material Ids", "Material Ids",GH_ParamAccess.list);
            pManager.AddParameter(new Param_Material(), "Material", "Mat.", "Timber Material", GH_ParamAccess.list);


            pManager.AddIntegerParameter("Cross Section Ids", "Cross Section Ids", "Cross Section Ids", GH_ParamAccess.list);
            pManager.AddParameter(new Param_CroSec(), "Cross Section", "CroSec.", "CrossSection", GH_ParamAccess.list);

        }

        protected override void SolveInstance(IGH_DataAccess DA) {

            BeaverModel model = null;
            
            if (!DA.GetData(0, ref model)) return;

            // Each id list and its object list come from the Keys and Values of one collection, so
            // entry i of the id list belongs to entry i of the object list.
            DA.SetDataList(0, model.timberFrames.Keys);
            DA.SetDataList(1, model.timberFrames.Values);

            DA.SetDataList(2, model.materials.Keys);
            DA.SetDataList(3, model.materials.Values);

            DA.SetDataList(4, model.crosSecs.Keys);
            DA.SetDataList(5, model.crosSecs.Values);

        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.BeaverIcon;

        public override Guid ComponentGuid => new Guid("15ACF5F5-EDF1-4E3F-803D-E2ED64E00EC1");

    }
}
