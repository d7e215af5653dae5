/*
 * Builds a Grasshopper view of an analysed timber model. It passes the model, the view filter and
 * the chosen view type to ResultUtilities.TryCreateBeamView, then sends the resulting meshes,
 * maximum utilization, values, points and legend to six outputs. Meshes, texts and points are also
 * kept in fields, so DrawViewportWires can draw the values as 2D text after each solve. The menu
 * controls built in Setup change _activeType or scaleResult and then expire the solution, so
 * SolveInstance runs again. When the model, the filter or the view cannot be produced,
 * ResetPreview clears those fields and writes empty outputs.
 */
using BeaverCore;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using BeaverGrasshopper.UI;
using BeaverGrasshopper.CoreWrappers;
using BeaverGrasshopper.Components.Utilities;
namespace BeaverGrasshopper.Components.ResultsComponents
{
    public class Comp_BeaverBeamView : GH_ExtendableComponent
    {
        #region fields
        private RadioButtonGroup _tagRadioGrp;
        private RadioButtonGroup _tagRadioGrpRender;
        /// <summary>
        /// Its value reaches scaleResult only through _nSlider__valueChanged.
        /// </summary>
        private MenuSlider _numericResultSlider;   

        private bool _resetLC = false;

        /// <summary>
        /// Starts at 10, which is the slider's initial value. DrawViewportWires uses it as the text
        /// height after rounding.
        /// </summary>
        private double scaleResult = 10;

        //visualization settings
        private List<Mesh> meshes = new List<Mesh>(); //currently output mesh
        
        /// <summary>
        /// Replaced by input 2 on every solve whose read succeeds. The input itself defaults to
        /// black.
        /// </summary>
        private Color numericColour = Color.DarkGray;

        /// <summary>
        /// Holds the Name of the active type button, "Utilization" or "Critical Check". It is
        /// passed unchanged to TryCreateBeamView and picks what the meshes and values show.
        /// </summary>
        private string  _activeType ;

        private bool _hasValidFilter = false;

        /// <summary>
        /// The two text lists together run parallel to _point. Point indices below _text.Count take
        /// their text from _text; later indices take it from _textFailureCriteria.
        /// </summary>
        private List<string> _text = new List<string>(); //displayed text
        private List<string> _textFailureCriteria = new List<string>(); //displayed text
        private List<Point3d> _point = new List<Point3d>(); //position of text

        //type radio group
        List<RadioButton> _radioButtonsType;
        RadioButton buttonUtilization;
        RadioButton buttonCritical;
        //show numericresult
        RadioButton buttonNumericResult;
        #endregion

        #region constructor
        public Comp_BeaverBeamView() : base("Beaver Beam View", "BeaverBeamView", "After 'Beaver Analysis', use this component to display timber elements utilizations and critical checks, use the 'Beaver View Filter' to fine-tune the diplay options", "Beaver", "4. Analysis")
        {
            // Matches buttonUtilization, which is created active, so the first solve agrees with
            // the menu.
            _activeType = "Utilization";
        }

        #endregion

        #region io
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Param_BeaverModel(), "Beaver Model", "Model", "Beaver Model after 'Beaver Analysis'", GH_ParamAccess.item);
            pManager.AddParameter(new Param_ViewFilter(), "Beaver View Filter", "Filter", "Use 'Beaver View Filter' component to filter elements, limit state analysis and load-cases", GH_ParamAccess.item);
            pManager.AddColourParameter("Text Colour", "Colour", "Rendered text color", GH_ParamAccess.item, Color.Black);

            // Because the filter is optional, the component still runs without it, but
            // SolveInstance then warns and clears every output.
            pManager[1].Optional=true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddMeshParameter("Mesh", "Mesh", "Mesh", GH_ParamAccess.list);
            pManager.AddNumberParameter("Maximum Utilization", "MaxUtil", "Maximum Utilization", GH_ParamAccess.item);
            pManager.AddTextParameter("Utilization Values", "Values", "Utilization values", GH_ParamAccess.list);
            pManager.AddPointParameter("Points", "Points", "Points considered by Beaver, defined by Resolution in 'Karamba to Beaver'", GH_ParamAccess.list);
            pManager.AddColourParameter("Legend Colours", "Legend C", "Colours of Legend", GH_ParamAccess.list);
            pManager.AddTextParameter("Legend Tags", "Legend T", "Tags of Legend", GH_ParamAccess.list);
        }
        #endregion

        protected override void Setup(GH_ExtendableComponentAttributes mngr)
        {

            // MENU0
            GH_CollapsibleMenu menu0 = new GH_CollapsibleMenu(0, "View Type");
            menu0.Name = "View Type";
            menu0.Expand();
            mngr.AddMenu(menu0);

            MenuPanel panel_view_type = new MenuPanel(0, "panel_view_type");
            panel_view_type.Header = "Select view type";

            //RadioButtons
            //LIMIT STATE CHECK TYPE
            _tagRadioGrp = new RadioButtonGroup(0, "radiogrp_tags");
            _tagRadioGrp.Direction = RadioButtonGroup.LayoutDirection.Vertical;
            _tagRadioGrp.ValueChanged += new ValueChangeEventHandler(_tagRadioGrp__valueChanged);

            // With MaxActive and MinActive both 1, exactly one type button is always on. The
            // handler's loop therefore always finds a name.
            _tagRadioGrp.MaxActive = 1;
            _tagRadioGrp.MinActive = 1;

            buttonUtilization = new RadioButton(0, "radio_utilization", "Utilization", RadioButton.Alignment.Horizontal){Name = "Utilization", Active = true };
            buttonCritical = new RadioButton(1, "radio_critical", "Critical Check", RadioButton.Alignment.Horizontal) { Name = "Critical Check", Active = false };

            _tagRadioGrp.AddButton(buttonUtilization);
            _tagRadioGrp.AddButton(buttonCritical);

            panel_view_type.AddControl(_tagRadioGrp);

     
            
            menu0.AddControl(panel_view_type);

            //radiogroup types element
            _radioButtonsType = new List<RadioButton>
            {buttonUtilization,buttonCritical};

            //MENU1
            MenuPanel panel_render = new MenuPanel(1, "panel_render");
            GH_CollapsibleMenu renderMenu = new GH_CollapsibleMenu(1, "render_menu");
            panel_render.ShowToolTip = true;
            renderMenu.Name = "Annotations";
            renderMenu.Header = "Set properties to be rendered on the beams";
            renderMenu.Expand();


            _tagRadioGrpRender = new RadioButtonGroup(1, "radiogrp_render_tag");
            _tagRadioGrpRender.Direction = RadioButtonGroup.LayoutDirection.Vertical;
            // The render group shares the type group's handler. Toggling "Show values" re-runs the
            // solve, but the loop only checks type buttons, so _activeType stays the same.
            _tagRadioGrpRender.ValueChanged += new ValueChangeEventHandler(_tagRadioGrp__valueChanged);


            _tagRadioGrpRender.MaxActive = 1;
            // MinActive 0 lets the single "Show values" button be switched off.
            _tagRadioGrpRender.MinActive = 0;


            buttonNumericResult = new RadioButton(0, "numeric_result", "Show values", RadioButton.Alignment.Horizontal) { Name = "Show values", Active = false };


            _tagRadioGrpRender.AddButton(buttonNumericResult);

            panel_render.AddControl(_tagRadioGrpRender);

            //slider for numbers
            MenuStaticText text = new MenuStaticText();
            text.Text = "Scale";
            text.Header = "Numeric result display scale";

            panel_render.AddControl(text);


            _numericResultSlider = new MenuSlider(1, "slider_render", 2, 20, 10, 2);
            _numericResultSlider.ValueChanged += new ValueChangeEventHandler(_nSlider__valueChanged);
            panel_render.AddControl(_numericResultSlider);


            renderMenu.AddControl(panel_render);
              
            mngr.AddMenu(renderMenu);
        }

        #region events

        private void _nSlider__valueChanged(object sender, EventArgs e)
        {
            // Only the text drawing reads the scale. The solution is still expired so the viewport
            // redraws with the new height.
            scaleResult = (sender as MenuSlider).Value;
            setModelProps();

        }

        private void _tagRadioGrp__valueChanged(object sender, EventArgs e)
        {
            //something has changed
            _resetLC = true;

            //find active button
            foreach (RadioButton button in _radioButtonsType)
            {
                // Only the buttons in _radioButtonsType are checked, so the render button can
                // never become the active type.
                if (button.Active)
                {
                    _activeType = button.Name;
                    break;
                }
            }
            setModelProps();
        }
        #endregion

        protected void setModelProps()
        {
            // Passing true recomputes the component and triggers a redraw, which applies menu
            // changes at once.
            this.ExpireSolution(true);
        }

        #region analysis 

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            #region gate keeping 

            GH_BeaverModel ghModel = null;
            // Without a model, the preview is cleared and empty outputs are set.
            if (!DA.GetData(0, ref ghModel)) { ResetPreview(DA); return; }

            GH_ViewFilter ghFilter = null;
            DA.GetData(1, ref ghFilter);

            // A missing filter gives a warning rather than an error. The outputs are emptied so no
            // stale results stay visible.
            if(ghFilter == null)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input parameter Filter failed to collect data");
                ResetPreview(DA);
                return;
            }
            else
            {
                _hasValidFilter = true;
            }


            // If reading the colour fails, the colour from the previous solve is kept.
            DA.GetData(2, ref numericColour); //numeric result display colour

            bool success = ResultUtilities.TryCreateBeamView(
                ghModel.Value,
                ghFilter.Value,
                _activeType,
                out BeamViewResult viewResult,
                out string runtimeMessage,
                out BeaverRuntimeMessageLevel runtimeLevel);

            // A message is reported even when the view succeeds, so warnings show alongside valid
            // results.
            if (!string.IsNullOrWhiteSpace(runtimeMessage))
                AddRuntimeMessage(GrasshopperUtilities.MapRuntimeMessageLevel(runtimeLevel), runtimeMessage);

            if (!success)
            {
                ResetPreview(DA);
                return;
            }

            // These are cached for DrawViewportWires, which runs outside SolveInstance and has no
            // data access.
            meshes = viewResult.Meshes;
            _text = viewResult.PreviewText;
            _textFailureCriteria = viewResult.PreviewFailureCriteria;
            _point = viewResult.Points;

            #endregion

            DA.SetDataList(0, viewResult.Meshes);
            DA.SetData(1, viewResult.MaxUtilization);
            DA.SetDataList(2, viewResult.UtilizationValues);
            DA.SetDataList(3, viewResult.Points);
            DA.SetDataList(4, viewResult.LegendColors);
            DA.SetDataList(5, viewResult.LegendTags);

            return;
        }

        private void ResetPreview(IGH_DataAccess DA)
        {
            _hasValidFilter = false;
            meshes = new List<Mesh>();
            _text = new List<string>();
            _textFailureCriteria = new List<string>();
            _point = new List<Point3d>();

            DA.SetDataList(0, meshes);
            // With no result, MaxUtil reads 0.0 instead of being left empty.
            DA.SetData(1, 0.0);
            DA.SetDataList(2, new List<string>());
            DA.SetDataList(3, new List<Point3d>());
            DA.SetDataList(4, new List<Color>());
            DA.SetDataList(5, new List<string>());

        }

        #endregion

        #region postCompute

        public override void DrawViewportWires(IGH_PreviewArgs args) //draw numbers 
        {
            // Skips drawing entirely when the last solve produced no text, for example after
            // ResetPreview.
            if (_text.Count == 0 && _textFailureCriteria.Count == 0) return;

            for(int i = 0; i < _point.Count; i++)
            {
                // Example: _text has 3 items, _textFailureCriteria has 2 and _point has 5. For i =
                // 3, the index 3 − 3 = 0 reads _textFailureCriteria[0].
                string text = i < _text.Count ? _text[i] : _textFailureCriteria[i - _text.Count];
                // Projects the world point to screen pixels so the label keeps a fixed on-screen
                // size whatever the zoom.
                Point2d point = args.Viewport.WorldToClient(_point[i]);

                //if option display numeric result
                if (buttonNumericResult.Active)
                {
                    // The scale is rounded and kept at 1 or more. A scale of 10.4 gives height 10,
                    // and 0.3 would round to 0, so 1 is used instead.
                    int height = (int)Math.Max(1.0, Math.Round(scaleResult));
                    args.Display.Draw2dText(text, numericColour, point, true, height);
                }

            }
        }

        #endregion
        protected override Bitmap Icon
        {
            get
            {
                return Properties.Resources.ViewValueResults;
            }
        }

        public override Guid ComponentGuid
        {
            // Grasshopper identifies this component in saved definitions by this GUID. Changing it
            // would break existing files that use the component.
            get { return new Guid("E9508110-94E1-4BD5-A455-6065A74E8DA7"); }
        }
    }
}
