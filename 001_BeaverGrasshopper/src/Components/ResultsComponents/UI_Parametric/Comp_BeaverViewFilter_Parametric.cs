/*
 * Parametric counterpart of the dropdown view filter that builds a Beaver view filter from a
 * model, optional element ids, a list of design checks and an optional load-combination name given
 * as text. The inputs go straight to OptimizationUtilities.TryCreateViewFilter along with the full
 * list of design check descriptions. The resulting filter is wrapped in a GH_ViewFilter for
 * output. It keeps no state between solves and appears in the toolbar only when
 * BeaverFlags.EnableParametricComponents is set.
 */
using BeaverCore;
using BeaverGrasshopper.Components.Utilities;
using BeaverGrasshopper.CoreWrappers;
using BeaverGrasshopper.Properties;
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace BeaverGrasshopper.Components.ResultsComponents.UI_Parametric
{
    public class Comp_BeaverViewFilter_Parametric : GH_Component
    {
        public override Guid ComponentGuid => new Guid("1CF3FC9B-111F-4CD0-AAA8-69A68D64ACBB");
        public override GH_Exposure Exposure => BeaverFlags.EnableParametricComponents ? GH_Exposure.secondary : GH_Exposure.hidden;

        /// <summary>
        /// Full list of design check descriptions, passed to the filter helper on every solve.
        /// </summary>
        List<string> combinedDescriptions = OptimizationUtilities.GetCombinedDescriptions();

        public Comp_BeaverViewFilter_Parametric()
          : base("UIParamFilter", "UIParam Beaver View Filter", "View filter for the 'Beaver View' and 'Beaver Report' components. Use this component to filter elements and limit state analysis. Load-cases are used to access your Beaver Model results.", "Beaver", "5. UIParam")
        {

        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Param_BeaverModel(), "Beaver Model", "Model", "'Beaver Model' after Beaver Eurocode 5 analysis.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Element Ids", "ElemIds", "Element Ids/Element Tags filter for 'Beaver View' and 'Beaver Report' (optional). If left empty, it will retrieve the IDs from the Beaver Model automatically.", GH_ParamAccess.list);
            pManager.AddTextParameter("Limit State Design Check", "DesignCheck", "Limit State design check filter for 'Beaver View' and 'Beaver Report'.", GH_ParamAccess.list);
            // Item access takes one combination name per solve, in place of the dropdown selection
            // used by the other filter component.
            pManager.AddTextParameter("Load Combinations", "LcCombination", "Load combinations", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager[3].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Param_ViewFilter(), "Beaver View Filter", "Filter", "View Filter for 'Beaver View' and 'Beaver Report'.", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_BeaverModel ghModel = null;
            List<string> designChecks = new List<string>();
            var elemIDs = new List<object>();
            // Stays empty when the optional combination input has no data, and the empty string is
            // passed on unchanged.
            var filterLoadCase = string.Empty;

            // Without a model the method returns before any message or output is produced.
            if (!DA.GetData(0, ref ghModel))
                return;

            DA.GetDataList(1, elemIDs);
            DA.GetDataList(2, designChecks);
            DA.GetData(3, ref filterLoadCase);

            bool filterCreated = OptimizationUtilities.TryCreateViewFilter(
                ghModel.Value,
                elemIDs,
                designChecks,
                filterLoadCase,
                combinedDescriptions,
                out ViewFilterBuildResult result,
                out string error,
                out BeaverRuntimeMessageLevel messageLevel);

            // Messages are reported whether or not a filter was built.
            if (!string.IsNullOrWhiteSpace(error))
                AddRuntimeMessage(GrasshopperUtilities.MapRuntimeMessageLevel(messageLevel), error);

            // Without a filter the output is not set; this component has no dropdown to refresh,
            // so the flag only decides whether a filter is output.
            if (!filterCreated)
                return;

            DA.SetData(0, new GH_ViewFilter(result.ViewFilter));
        }

        protected override System.Drawing.Bitmap Icon => Resources.TimberFrame;
    }

}
