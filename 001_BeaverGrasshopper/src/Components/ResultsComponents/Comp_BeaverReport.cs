/*
 * Produces a text report of a Beaver model through a view filter, and shares one report window
 * among all instances of this component. SolveInstance needs both the model and the filter,
 * unwraps their Value objects and passes them to OptimizationUtilities.HandleReport. It also
 * passes the static ShowTable flag and a getter and setter for the static _reportForm, so the
 * helper can reuse or replace that window. OnButtonActivate turns on ShowTable and
 * ShowPrismOverlay before handing over to the ReportComponent base.
 */
using BeaverCore.Model;
using BeaverGrasshopper.Components.Report.UI;
using BeaverGrasshopper.Components.Utilities;
using BeaverGrasshopper.CoreWrappers;
using BeaverGrasshopper.Properties;
using BeaverGrasshopper.UI;
using Grasshopper.Kernel;
using System;

namespace BeaverGrasshopper.Components.ResultsComponents
{
    public class Comp_BeaverReport : ReportComponent
    {
        // ------------------------------- DATA MEMBERS -------------------------------

        public static bool ShowTable { get; set; } = false;
        /// <summary>
        /// Like ShowTable, this flag is static and shared by every instance. Nothing in this class
        /// sets either flag back to false after OnButtonActivate.
        /// </summary>
        public static bool ShowPrismOverlay { get; set; } = true;

        /// <summary>
        /// One form field serves all instances, and this class writes it only through the setter
        /// lambda passed to HandleReport.
        /// </summary>
        private static BeaverEtoReportForm _reportForm;
        public static BeaverEtoReportForm CurrentReportForm => _reportForm;

        // ------------------------------- CONSTRUCTOR -------------------------------

        public Comp_BeaverReport()
            : base(
                name: "Beaver Analysis Report",
                nickname: "BeaverReport",
                description: "Access here all Beaver Limit State analysis. 'Beaver Analysis Report' will always diplay the most critical design check and its correspondent load-case for each element subdivision.\nUse the 'Karamba to Beaver' resolution to define element subdivisions.\nUse the 'Beaver View Filter' to select specific group of design checks, load-cases or elements to be considered.",
                category: "Beaver",
                subCategory: "4. Analysis")
        { }

        // ------------------------------- INPUTS -------------------------------
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Param_BeaverModel(), "Beaver Model", "Model", "Beaver model from BeaverAnalysis", GH_ParamAccess.item);
            pManager.AddParameter(new Param_ViewFilter(), "Beaver View Filter", "Filter", "Beaver View Filter", GH_ParamAccess.item);
        }

        // ------------------------------- OUTPUTS -------------------------------
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Report", "Report", "Simplified textual report. Use 'Show Report' button for a better visualization and access to all calculations.", GH_ParamAccess.item);
        }

        // ------------------------------- SOLVE INSTANCE -------------------------------
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_BeaverModel gh_model = null;
            GH_ViewFilter gh_filter = null;

            // A missing model or filter ends the solve with no report output.
            if (!DA.GetData(0, ref gh_model))
                return;

            if (!DA.GetData(1, ref gh_filter))
                return;

            // Extraer los objetos reales
            BeaverModel model = gh_model.Value;
            BeaverViewFilter filter = gh_filter.Value;

            // Reporte textual para output simple
            string report = OptimizationUtilities.HandleReport(model, filter, ShowTable, () => _reportForm, form => _reportForm = form);

            DA.SetData(0, report);
        }

        public override void OnButtonActivate(object sender, EventArgs e)
        {
            // The flags are set before the base handler runs, so whatever it triggers reads them
            // as true.
            ShowTable = true;
            ShowPrismOverlay = true;
            base.OnButtonActivate(sender, e);
        }

        // ------------------------------- ICON -------------------------------
        protected override System.Drawing.Bitmap Icon => Resources.Report;

        // ------------------------------- COMPONENT ID -------------------------------
        public override Guid ComponentGuid =>
            new Guid("5FCBEED4-02D0-4B61-8020-18BCE0CF9C3C");
    }
}
