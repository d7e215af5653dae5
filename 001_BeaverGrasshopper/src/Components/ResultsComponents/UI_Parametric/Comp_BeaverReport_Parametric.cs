using BeaverCore;
using BeaverGrasshopper.Components.Utilities;
using BeaverGrasshopper.CoreWrappers;
using BeaverGrasshopper.Properties;
using BeaverGrasshopper.Components.Report.UI;
using Grasshopper.Kernel;
using BeaverCore.Model;
using System;

namespace BeaverGrasshopper.Components.ResultsComponents.UI_Parametric
{
    public class Comp_BeaverReport_Parametric : GH_Component
    {
        /// <summary>
        /// Static, so all instances of this component share a single report window.
        /// </summary>
        private static BeaverEtoReportForm _reportForm;
        public static BeaverEtoReportForm CurrentReportForm => _reportForm;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("A799F2BB-7251-4E1E-9A54-FD2144C5E66E"); }
        }
        public override GH_Exposure Exposure => BeaverFlags.EnableParametricComponents ? GH_Exposure.secondary : GH_Exposure.hidden;

        /// <summary>
        /// Initializes a new instance of the Comp_BeaverReport_Parametric class.
        /// </summary>
        public Comp_BeaverReport_Parametric()
          : base("UIParam Beaver Analysis Report", "UIParam BeaverReport", "Access here all Beaver Limit State analysis. 'Beaver Analysis Report' will always diplay the most critical design check and its correspondent load-case for each element subdivision.\nUse the 'Karamba to Beaver' resolution to define element subdivisions.\nUse the 'Beaver View Filter' to select specific group of design checks, load-cases or elements to be considered.", "Beaver", "5. UIParam")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Param_BeaverModel(), "Beaver Model", "Model", "Beaver model from BeaverAnalysis", GH_ParamAccess.item);
            pManager.AddParameter(new Param_ViewFilter(), "Beaver View Filter", "Filter", "Beaver View Filter", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Show table", "Show", "Open table for better viewing and access to all calculations.", GH_ParamAccess.item);

            // Only "Show" is optional; the filter is required, and solving stops without it.
            pManager[2].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {

        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_BeaverModel ghModel = null;
            GH_ViewFilter ghFilter = null;
            bool showTable = false;

            if (!DA.GetData(0, ref ghModel))
                return;
            // Without a filter, the method returns before HandleReport, leaving any open report
            // window untouched.
            if (!DA.GetData(1, ref ghFilter))
                return;
            DA.GetData(2, ref showTable);
            

            BeaverModel bModel = ghModel.Value;
            BeaverViewFilter viewFilter = ghFilter.Value;
            // Getter and setter delegates let the helper reuse the shared form or replace it.
            OptimizationUtilities.HandleReport(bModel, viewFilter, showTable, () => _reportForm, (form) => _reportForm = form);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.Report;
            }
        }

    }
}
