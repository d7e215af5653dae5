/*
 * Grasshopper component that turns a Beaver model and a view filter into beam result meshes, a
 * maximum utilization, per-point value strings, points and legend data, and can also print those
 * values in the viewport. SolveInstance reads the inputs and asks
 * ResultUtilities.TryCreateBeamView to build a BeamViewResult for the chosen view type. It then
 * writes the six outputs and keeps the meshes, texts and points in fields. DrawViewportWires reads
 * those fields later, so the viewport text reflects the state left by the last solve. Every early
 * exit goes through ResetPreview, which clears the fields and writes empty outputs so no earlier
 * result stays on screen.
 */
using BeaverCore;
using BeaverGrasshopper.Components.Utilities;
using BeaverGrasshopper.CoreWrappers;
using BeaverGrasshopper.Properties;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace BeaverGrasshopper.Components.ResultsComponents
{
    public class Comp_BeaverBeamView_Parametric : GH_Component
    {
        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("33CF5443-9503-4D48-9128-851BE8065D7A"); }
        }

        /// <summary>
        /// Shown on the secondary row only when BeaverFlags.EnableParametricComponents is set;
        /// otherwise the component is hidden from the toolbar.
        /// </summary>
        public override GH_Exposure Exposure => BeaverFlags.EnableParametricComponents ? GH_Exposure.secondary : GH_Exposure.hidden;

        /// <summary>
        /// Set once a filter has been read and cleared again by ResetPreview; DrawViewportWires
        /// draws nothing while it is false.
        /// </summary>
        bool _hasValidFilter = false;
        /// <summary>
        /// Holds either "Utilization" or "Critical Check"; it is passed to the result builder and
        /// also picks which text list DrawViewportWires shows.
        /// </summary>
        string _activeType;

        bool showValues = false;
        /// <summary>
        /// Requested text height; DrawViewportWires rounds it and raises it to at least 1 before
        /// drawing.
        /// </summary>
        double scaleResult = 10;
        List<Mesh> meshes = new List<Mesh>();
        Color numericColour = Color.DarkGray;
        /// <summary>
        /// _text and _textFailureCriteria are paired with _point by index, so entry i is drawn at
        /// _point[i].
        /// </summary>
        List<string> _text = new List<string>();
        List<string> _textFailureCriteria = new List<string>();
        List<Point3d> _point = new List<Point3d>();

        public Comp_BeaverBeamView_Parametric()
          : base("UIParam Beaver Beam View", "UIParamBeaverBeamView", "After 'Beaver Analysis', use this component to display timber elements utilizations and critical checks, use the 'Beaver View Filter' to fine-tune the diplay options", "Beaver", "5. UIParam")
        {
            // Matches the ViewType input default of 0, so the view type agrees with the inputs
            // before the first solve.
            _activeType = "Utilization";
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Param_BeaverModel(), "Beaver Model", "Model", "Beaver Model after 'Beaver Analysis'", GH_ParamAccess.item);
            pManager.AddParameter(new Param_ViewFilter(), "Beaver View Filter", "Filter", "Use 'Beaver View Filter' component to filter elements, limit state analysis and load-cases", GH_ParamAccess.item);
            pManager.AddColourParameter("Text Colour", "Colour", "Rendered text color", GH_ParamAccess.item, Color.Black);

            pManager[1].Optional = true;
            // 0 selects the utilization view; any other integer, negatives included, selects the
            // critical check view.
            pManager.AddIntegerParameter("View Type", "ViewType", "0=Utilization, 1=Critical Check", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Show Values", "ShowValues", "Enable or disable values in viewport", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Scale Values", "ScaleValues", "Scale for values", GH_ParamAccess.item, 10);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // SolveInstance and ResetPreview write outputs by index in this order, so inserting a
            // parameter here shifts every SetData call.
            pManager.AddMeshParameter("Mesh", "Mesh", "Mesh", GH_ParamAccess.list);
            pManager.AddNumberParameter("Maximum Utilization", "MaxUtil", "Maximum Utilization", GH_ParamAccess.item);
            pManager.AddTextParameter("Utilization Values", "Values", "Utilization values", GH_ParamAccess.list);
            pManager.AddPointParameter("Points", "Points", "Points considered by Beaver, defined by Resolution in 'Karamba to Beaver'", GH_ParamAccess.list);
            pManager.AddColourParameter("Legend Colours", "Legend C", "Colours of Legend", GH_ParamAccess.list);
            pManager.AddTextParameter("Legend Tags", "Legend T", "Tags of Legend", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_BeaverModel ghModel = null;
            GH_ViewFilter ghFilter = null;
            if (!DA.GetData(0, ref ghModel))
            {
                ResetPreview(DA);
                return;
            }

            // The return value is ignored; a missing filter is detected by ghFilter staying null.
            DA.GetData(1, ref ghFilter);
            if (ghFilter == null)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input parameter Filter failed to collect data");
                ResetPreview(DA);
                return;
            }

            _hasValidFilter = true;
            // The colour goes straight into the field used for drawing; without a wire the input's
            // default of black is used.
            DA.GetData(2, ref numericColour);

            int viewType = 0;
            bool showValue = false;
            double scaleValues = 10;
            DA.GetData(3, ref viewType);
            DA.GetData(4, ref showValue);
            DA.GetData(5, ref scaleValues);
            
            // For example, viewType 2 gives "Critical Check", and that string also decides which
            // text list is drawn.
            _activeType = viewType == 0 ? "Utilization" : "Critical Check";
            this.showValues = showValue;
            this.scaleResult = scaleValues;

            if (!ResultUtilities.TryCreateBeamView(
                ghModel.Value,
                ghFilter.Value,
                _activeType,
                out BeamViewResult result,
                out string error,
                out BeaverRuntimeMessageLevel messageLevel))
            {
                // A failed build may come with no message, so only non-blank errors are reported
                // before the preview is reset.
                if (!string.IsNullOrWhiteSpace(error))
                    AddRuntimeMessage(GrasshopperUtilities.MapRuntimeMessageLevel(messageLevel), error);

                ResetPreview(DA);
                return;
            }

            // A successful build can still return a message, which is reported at the level the
            // helper returned.
            if (!string.IsNullOrWhiteSpace(error))
                AddRuntimeMessage(GrasshopperUtilities.MapRuntimeMessageLevel(messageLevel), error);

            // These fields feed DrawViewportWires, which runs after this solve and reads them as
            // they are left here.
            meshes = result.Meshes;
            _text = result.PreviewText;
            _textFailureCriteria = result.PreviewFailureCriteria;
            _point = result.Points;

            DA.SetDataList(0, result.Meshes);
            DA.SetData(1, result.MaxUtilization);
            DA.SetDataList(2, result.UtilizationValues);
            DA.SetDataList(3, result.Points);
            DA.SetDataList(4, result.LegendColors);
            DA.SetDataList(5, result.LegendTags);
        }

        private void ResetDataLists()
        {
            _text.Clear();
            _textFailureCriteria.Clear();
            _point.Clear();
            meshes.Clear();
        }

        private void ResetPreview(IGH_DataAccess DA)
        {
            // Clearing the flag first stops DrawViewportWires from drawing any leftover text.
            _hasValidFilter = false;
            ResetDataLists();

            // meshes was just cleared, so this writes an empty list; the maximum utilization
            // output becomes 0.0.
            DA.SetDataList(0, meshes);
            DA.SetData(1, 0.0);
            DA.SetDataList(2, new List<string>());
            DA.SetDataList(3, new List<Point3d>());
            DA.SetDataList(4, new List<Color>());
            DA.SetDataList(5, new List<string>());
        }

        public override void DrawViewportWires(IGH_PreviewArgs args)
        {
            if (!_hasValidFilter || !showValues)
            {
                return;  // Skip drawing without a valid filter or when showValues is false
            }

            // Select the appropriate text object
            List<string> displayTexts = _activeType == "Utilization" ? _text : _textFailureCriteria;

            // Loop through all points and display their corresponding text
            for (int i = 0; i < _point.Count; i++)
            {
                // Returning ends the whole loop, so when there are more points than texts the
                // extra points get no label.
                if (i >= displayTexts.Count)
                    return;  // Ensure we don't access out of range

                // Convert 3D point to 2D screen coordinates
                Point2d screenCoordinates = args.Viewport.WorldToClient(_point[i]);

                // Scale the text size using scaleResult
                int textHeight = (int)Math.Max(1, Math.Round(scaleResult));  // Ensure it's at least 1

                // Display the appropriate text at the point's screen position
                args.Display.Draw2dText(displayTexts[i], numericColour, screenCoordinates, true, textHeight);
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.ViewValueResults;
            }
        }

    }
}
