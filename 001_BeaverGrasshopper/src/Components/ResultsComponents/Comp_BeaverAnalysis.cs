/*
 * Grasshopper component that takes one BeaverModel, runs the limit-state calculation on it with
 * default options and outputs the model. A frame-count check gates the run: the model is analysed
 * if it has fewer frames than the free limit, or if a plug-in with a given id is loaded. Otherwise
 * an error is shown and nothing is output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using BeaverGrasshopper.Properties;
using BeaverCore.Results;
using BeaverGrasshopper.CoreWrappers;
using BeaverCore.Model;
using BeaverCore.Misc;

namespace BeaverGrasshopper.Components.ResultsComponents
{
    public class Comp_BeaverAnalysis : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the Comp_BeaverAnalysis class.
        /// </summary>
        public Comp_BeaverAnalysis()
          : base("Beaver Analysis", "BeaverAnalysis", "Performs Eurocode 5 Limit State analysis based on the Beaver model.", "Beaver", "4. Analysis")
        {
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Param_BeaverModel(), "Beaver Model", "Model", "'Beaver Model' ready for 'Beaver Analysis'", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Param_BeaverModel(), "Beaver Model", "Model", "'Beaver Model' after 'Beaver Analysis'", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_BeaverModel mdl_gh = null;
            // With no input item, the solve ends early and the output stays empty.
            if (!DA.GetData(0, ref mdl_gh))
                return;

            // The test below is strictly less than, so 49 frames run without a licence and 50 do
            // not.
            int FREETRIAL = 50;
            BeaverModel model = mdl_gh.Value;

            if (model != null)
            {
                if (model.timberFrames.Count < FREETRIAL || Rhino.PlugIns.PlugIn.GetPlugInInfo(new Guid("0c4aa986-29fd-4e69-860e-138e87613538")).IsLoaded)
                {
                    // Zero is the enum's default value, and every option object comes from its
                    // parameterless constructor.
                    UtilizationType utilizationType = 0;
                    ULSOptions uLSOptions = new ULSOptions();
                    SLSOptions sLSOptions = new SLSOptions();
                    FireOptions fireOptions = new FireOptions();

                    List<int> idToCalculate = new List<int>();
                    idToCalculate.Add(-1);

                    ResultOptions analysisSettings = new ResultOptions();
                    // The analysis fills in a copy, so the upstream component's model stays as it was.
                    model = model.DeepClone();

                    // AddKeys runs first, with the same analysisSettings object that
                    // CalculateModel then receives by ref.
                    analysisSettings.AddKeys(ref model, idToCalculate, utilizationType, sLSOptions, uLSOptions, fireOptions);

                    model.CalculateModel(ref analysisSettings);
                    // Passing false skips a second clone of this component's own copy.
                    DA.SetData(0, new GH_BeaverModel(model, false));
                }
                else
                {
                    string message1 = "Your license was not found! " + "\n" + "Without a license beaver can run up to " + FREETRIAL + " timber frames." + "\n" + "Try running the BeaverLicense component or recomputing the solution. " + "\n" + "For instructions on licensing, go to food4rhino.com/app/beaver";
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, message1);
                }
            }
            else
            {
                // Reached when the input goo holds a null Value.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Beaver Model is null. Please check your input.");
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.TimberFrameResults;
            }
        }
        /// <summary>
        /// Fixed id by which Grasshopper finds this component again in saved files.
        /// </summary>
        public override Guid ComponentGuid
        {
            get 
            { 
                return new Guid("A0663E64-7BA2-4A16-96E3-8DF9E6F4EC06"); 
            }
        }
    }
}
