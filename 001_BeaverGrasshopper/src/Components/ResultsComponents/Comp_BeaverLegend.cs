/*
 * Draws a colour legend in Rhino viewports from paired colour and tag lists, placement settings
 * and a size scale, by handing a LegendModel and a LegendLayout to a LegendConduit held in
 * _conduit. SolveInstance reads and validates the inputs, turns the viewport, position and
 * alignment text into sets and an enum, then creates the conduit if needed and asks for a redraw.
 * BeforeSolveInstance, RemovedFromDocument, locking and invalid input all disable and drop the
 * conduit, so each successful solve builds a fresh one, while DocumentContextChanged only toggles
 * Enabled on the existing one. When the component is added to a document, AddedToDocument wires a
 * slider and drop-down lists into any unconnected Scale, Viewport, Position and Alignment inputs.
 */
using BeaverGrasshopper.Components.ResultsComponents.Legend;
using BeaverGrasshopper.Components.Utilities;
using BeaverGrasshopper.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Rhino;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace BeaverGrasshopper.Components.ResultsComponents
{
    public class Comp_BeaverLegend : GH_Component
    {
        // ------------------------------------------------------------
        // DATA MEMBERS
        // ------------------------------------------------------------
        private Legend.LegendConduit _conduit;

        // ------------------------------------------------------------
        // CONSTRUCTOR
        // ------------------------------------------------------------
        public Comp_BeaverLegend()
            : base(
                "Beaver Legend",
                "Beaver Legend",
                "Shows utilization and critical check legends in the Rhino viewport",
                "Beaver",
                "4. Analysis")
        {
        }

        // ------------------------------------------------------------
        // INPUT PARAMETERS
        // ------------------------------------------------------------
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddColourParameter(
                "Legend Colours",
                "Legend C",
                "Colours of Legend",
                GH_ParamAccess.list);

            pManager.AddTextParameter(
                "Legend Tags",
                "Legend T",
                "Tags of Legend",
                GH_ParamAccess.list);

            pManager.AddNumberParameter(
                "Scale",
                "Scale",
                "Controls the legend size scale in the Rhino viewport.",
                GH_ParamAccess.item, BeaverConstants.DEFAULT_SCALE);

            pManager.AddTextParameter(
                "Viewport",
                "Viewport",
                "Defines the Rhino viewports where the legend will be displayed (Top, Front, Right, Perspective). Default is all viewports.",
                GH_ParamAccess.list);

            pManager.AddTextParameter(
                "Position",
                "Position",
                "Defines the legend position in the viewport (Left, Right, Top, or Bottom).Default is all positions.",
                GH_ParamAccess.item);

            pManager.AddTextParameter(
                "Alignment",
                "Alignment",
                "Sets the legend alignment in the viewport (Left/Top, Center, or Right/Bottom). Default is Center.",
                GH_ParamAccess.item);

            // These indices follow the registration order above: 3 is Viewport, 4 is Position and
            // 5 is Alignment. Reordering the Add calls would make different inputs optional.
            Params.Input[3].Optional = true; // viewport
            Params.Input[4].Optional = true; // position
            Params.Input[5].Optional = true; // alignment
        }

        // ------------------------------------------------------------
        // OUTPUT PARAMETERS
        // ------------------------------------------------------------
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // No outputs; drawing handled by conduit.
        }

        // ------------------------------------------------------------
        // SOLVE INSTANCE
        // ------------------------------------------------------------
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<Color> colors = new List<Color>();
            List<string> labels = new List<string>();
            List<string> vpList = new List<string>();
            // These initial values stand if the matching optional input gives no data: a null
            // position later means every position, and alignment stays Center.
            double scale = BeaverConstants.DEFAULT_SCALE;
            string posStr = null;
            string alignStr = "Center";

            // A failed list read is replaced with an empty list, so the count checks below always
            // run on a valid list.
            if (!DA.GetDataList(0, colors)) colors = new List<Color>();
            if (!DA.GetDataList(1, labels)) labels = new List<string>();
            DA.GetData(2, ref scale);
            // Clamps into [SCALE_MIN, SCALE_MAX]: a value above the maximum becomes SCALE_MAX and
            // one below the minimum becomes SCALE_MIN. The scale slider added in AddedToDocument
            // uses the same bounds.
            scale = Math.Max(BeaverConstants.SCALE_MIN, Math.Min(BeaverConstants.SCALE_MAX, scale));
            DA.GetDataList(3, vpList);
            DA.GetData(4, ref posStr);
            DA.GetData(5, ref alignStr);

            // Basic validation
            if (colors.Count == 0 || labels.Count == 0)
            {
                // Invalid input drops any legend from a previous solve, so it does not stay on
                // screen with stale data.
                RemoveConduit();
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Legend Colours and Legend Tags are required.");
                return;
            }
            // Colours and tags are paired by index, so for example 3 colours with 2 tags is
            // rejected rather than drawn with a missing label.
            if (colors.Count != labels.Count)
            {
                RemoveConduit();
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Legend C and Legend T must have the same number of items.");
                return;
            }

            // Normalize inputs for drawing
            var viewsAllowed = NormalizeViewports(vpList);                 // null = all
            var posAllowed = NormalizePositionItem(posStr);               // never null
            // From a one-element set this is that position; from the all-positions set it is
            // whichever element the set enumerates first. The value converts to a non-null
            // LegendPosition?, so ParseAlignment always receives a hint from here.
            var firstPos = posAllowed.FirstOrDefault();                   // nice for alignment hint
            var alignment = ParseAlignment(alignStr, firstPos);           // inject hint

            // True only when every tag parses as a number after IsNumericTag's clean-up, e.g.
            // "10%", "0,5" and "1". A single text tag such as "OK" makes it false.
            bool allNumeric = labels.All(IsNumericTag);

            var model = new LegendModel(colors, labels, scale, allNumeric);
            var layout = new LegendLayout(viewsAllowed, posAllowed, alignment);

            // Create/update conduit
            if (_conduit == null)
                _conduit = new LegendConduit { Enabled = true };

            _conduit.Model = model;
            _conduit.Layout = layout;

            // Nudge redraw
            RhinoDoc.ActiveDoc?.Views?.Redraw();
        }

        // ------------------------------------------------------------
        // ICON
        // ------------------------------------------------------------
        protected override System.Drawing.Bitmap Icon => Resources.legend_component;

        // ------------------------------------------------------------
        // COMPONENT ID
        // ------------------------------------------------------------
        public override Guid ComponentGuid =>
            new Guid("DF643F81-6A1A-4223-B1EB-FC54394E9211");

        // ------------------------------------------------------------
        // LIFECYCLE HOOKS — CONDUIT CLEANUP
        // ------------------------------------------------------------
        protected override void BeforeSolveInstance()
        {
            // This is the official GH hook "recompute is about to start"
            RemoveConduit();
        }

        protected override void ExpireDownStreamObjects()
        {
            base.ExpireDownStreamObjects();
            // Don't touch conduit here — this happens even when inputs are still valid
            // The BeforeSolveInstance hook handles normal recomputes
        }

        public override void RemovedFromDocument(GH_Document document)
        {
            // Disables the conduit before the base removal, so the legend stops drawing once the
            // component leaves the canvas.
            RemoveConduit();
            base.RemovedFromDocument(document);
        }

        /// <summary>
        /// The legend draws only while its document is loaded: unloading or closing the document
        /// disables the conduit, and loading it again enables it.
        /// </summary>
        public override void DocumentContextChanged(GH_Document document, GH_DocumentContext context)
        {
            base.DocumentContextChanged(document, context);
            // No conduit exists before the first valid solve or after invalid input, removal or
            // locking, so there is nothing to toggle.
            if (_conduit == null) return;
            if (context == GH_DocumentContext.Unloaded || context == GH_DocumentContext.Close) _conduit.Enabled = false;
            else if (context == GH_DocumentContext.Loaded) _conduit.Enabled = true;
        }

        /// <summary>
        /// Only the unlocked-to-locked transition drops the conduit. Unlocking does not recreate
        /// it, so the legend reappears only when SolveInstance runs again.
        /// </summary>
        public override bool Locked
        {
            get => base.Locked;
            set
            {
                // Locking disables recomputation; hide the conduit
                if (value && !base.Locked) RemoveConduit();
                base.Locked = value;
            }
        }

        // ------------------------------------------------------------
        // HELPERS
        // ------------------------------------------------------------
        private void RemoveConduit()
        {
            // Enabled is set to false before the reference is dropped, because once _conduit is
            // null this class can no longer turn that conduit off.
            if (_conduit != null)
            {
                _conduit.Enabled = false;
                _conduit = null;
            }
        }

        /// <summary>
        /// If the list is empty OR contains "*"/"All viewports", return null → "all".
        /// Otherwise return a set with non-empty, trimmed values (case-insensitive).
        /// </summary>
        private static HashSet<string> NormalizeViewports(List<string> input)
        {
            if (input == null || input.Count == 0) return null; // all

            // Either wildcard anywhere in the list overrides any named viewports beside it, e.g.
            // ["Top", "*"] still means all.
            if (input.Any(s => string.Equals(s?.Trim(), "*", StringComparison.OrdinalIgnoreCase) ||
                               string.Equals(s?.Trim(), "All viewports", StringComparison.OrdinalIgnoreCase)))
                return null; // all

            // strict: trim only; keep exact names; case-insensitive compare
            var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Example: [" Top ", "top", ""] gives a one-entry set holding "Top". The second entry
            // counts as a duplicate under the case-insensitive comparer, and the blank one is
            // skipped.
            foreach (var s in input)
            {
                var x = (s ?? string.Empty).Trim();
                if (x.Length > 0) set.Add(x);
            }

            return set.Count == 0 ? null : set; // none → treat as “all”
        }

        private static HashSet<LegendPosition> NormalizePositionItem(string pos)
        {
            // Blank input yields a set of every LegendPosition member, so the layout may use any
            // side.
            if (string.IsNullOrWhiteSpace(pos))
                return new HashSet<LegendPosition>(Enum.GetValues(typeof(LegendPosition)).Cast<LegendPosition>());

            // Lower-casing makes the single-letter aliases case-insensitive: "R" becomes "right"
            // and then parses as LegendPosition.Right.
            var s = pos.Trim().ToLowerInvariant();
            switch (s)
            {
                case "l": s = "left"; break;
                case "r": s = "right"; break;
                case "t": s = "top"; break;
                case "b": s = "bottom"; break;
            }
            if (Enum.TryParse<LegendPosition>(s, true, out var one))
                return new HashSet<LegendPosition> { one };

            // unknown → all
            return new HashSet<LegendPosition>(Enum.GetValues(typeof(LegendPosition)).Cast<LegendPosition>());
        }

        /// <summary>
        /// Maps free text to an alignment in three stages: exact words first, then top or bottom
        /// translated by the position hint, then a case-insensitive enum name parse, with Center as
        /// the final default.
        /// </summary>
        private static LegendAlignment ParseAlignment(string s, LegendPosition? posHint = null)
        {
            if (string.IsNullOrWhiteSpace(s)) return LegendAlignment.Center;

            var t = s.Trim().ToLowerInvariant();

            // explicit, unambiguous
            if (t == "left/top" || t == "left") return LegendAlignment.Left;
            if (t == "center") return LegendAlignment.Center;
            if (t == "right/bottom" || t == "right") return LegendAlignment.Right;

            // soft overrides when position is side-specific
            if (posHint is LegendPosition.Left or LegendPosition.Right)
            {
                if (t == "top") return LegendAlignment.Left;    // top ⇒ left if positioned on left/right
                if (t == "bottom") return LegendAlignment.Right;    // bottom ⇒ right if positioned on left/right
            }

            // fallback enum parse, else Center
            return Enum.TryParse<LegendAlignment>(s, true, out var a) ? a : LegendAlignment.Center;
        }


        private static bool IsNumericTag(string s)
        {
            // Blank tags count as text, so one empty tag makes allNumeric false.
            if (string.IsNullOrWhiteSpace(s)) return false;

            // Normalize string: remove % signs, convert comma to period
            var normalized = s.Trim()
                             .Replace("%", string.Empty)
                             .Replace(",", ".");

            // Float style allows a sign, a decimal point and an exponent. So "12,5%" becomes
            // "12.5" and passes, as does "1e3", while "1,000.5" becomes "1.000.5" and fails
            // because both separators end up as points.
            return double.TryParse(normalized, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// Only inputs with a SourceCount of zero get a widget, so inputs that are already
        /// connected are left as they are.
        /// </summary>
        public override void AddedToDocument(GH_Document document)
        {
            base.AddedToDocument(document);

            // After DA.GetData has run once, these exist
            Attributes.ExpireLayout();
            Attributes.PerformLayout();

            // find inputs by nickname (safer)
            var vpIP = Params.Input.FirstOrDefault(p => p.NickName.Equals("Viewport"));
            var posIP = Params.Input.FirstOrDefault(p => p.NickName.Equals("Position"));
            var alignIP = Params.Input.FirstOrDefault(p => p.NickName.Equals("Alignment"));
            var scaleIP = Params.Input.FirstOrDefault(p => p.NickName.Equals("Scale"));

            if (Params.Input.Count == 0) return;

            // pivot of this component (absolute canvas coords)
            PointF pivot = Attributes.Pivot;

            // layout settings
            float panelX = pivot.X - BeaverConstants.UI_COLUMN_X_OFFSET;
            // Widgets stack in a column to the left of the component. Row n sits at pivot.Y -
            // UI_Y_START + n * UI_ROW_STEP, and rowIndex advances only when a widget is added, so
            // skipped inputs leave no gap.
            float yMargin = BeaverConstants.UI_Y_START;
            float rowStep = BeaverConstants.UI_ROW_STEP;
            int rowIndex = 0;

            if (scaleIP != null && scaleIP.SourceCount == 0)
            {
                // The slider is placed 45 units further left than the value lists.
                var spt = new PointF(panelX - 45, pivot.Y - yMargin + rowIndex * rowStep);
                AddScaleSlider(document, scaleIP, spt, BeaverConstants.SCALE_MIN, BeaverConstants.SCALE_MAX, BeaverConstants.SCALE_DEF, BeaverConstants.SCALE_DEC);
                rowIndex++;
            }

            // 1) Viewports (drop-down)
            if (vpIP != null && vpIP.SourceCount == 0)
            {
                var pt = new PointF(panelX, pivot.Y - yMargin + rowIndex * rowStep);
                AddViewportValueList(document, vpIP, pt);
                rowIndex++;
            }

            // 2) Position (single-select)
            if (posIP != null && posIP.SourceCount == 0)
            {
                var pt = new PointF(panelX, pivot.Y - yMargin + rowIndex * rowStep);
                // defaultIndex 2 preselects the third entry of POSITION_OPTIONS, or the last one
                // if there are fewer, through the Clamp in AddEnumValueList.
                AddEnumValueList(document, posIP, "Position",
                                 BeaverConstants.POSITION_OPTIONS,
                                 GH_ValueListMode.DropDown, pt, defaultIndex: 2);
                rowIndex++;
            }

            // 3) Alignment (single-select)
            if (alignIP != null && alignIP.SourceCount == 0)
            {
                var pt = new PointF(panelX, pivot.Y - yMargin + rowIndex * rowStep);
                AddEnumValueList(document, alignIP, "Alignment",
                                 BeaverConstants.ALIGNMENT_OPTIONS,
                                 GH_ValueListMode.DropDown, pt, defaultIndex: 1);
                rowIndex++;
            }
        }

        private void AddEnumValueList(
            GH_Document doc,
            IGH_Param input,
            string nickname,
            IEnumerable<string> options,
            GH_ValueListMode mode,
            PointF pivot,
            int defaultIndex = 0)
        {
            var vl = new GH_ValueList { NickName = nickname, ListMode = mode };
            vl.CreateAttributes();
            vl.ListItems.Clear();
            foreach (var o in options)
                vl.ListItems.Add(new GH_ValueListItem(o, "\"" + o + "\""));

            doc.AddObject(vl, false, int.MaxValue);
            input.AddSource(vl);

            vl.Attributes.Pivot = pivot;
            vl.Attributes.ExpireLayout();

            if (vl.ListItems.Count == 0) return;
            // Example: defaultIndex 2 with only two options clamps to 1, so the last option is
            // selected. Exactly one item ends up selected.
            defaultIndex = Clamp(defaultIndex, 0, vl.ListItems.Count - 1);
            for (int i = 0; i < vl.ListItems.Count; i++)
                vl.ListItems[i].Selected = (i == defaultIndex);
        }

        /// <summary>
        /// Builds the viewport drop-down from the views of the active Rhino document, with an All
        /// viewports entry first.
        /// </summary>
        private void AddViewportValueList(GH_Document doc, IGH_Param input, PointF pivot)
        {
            var vl = new GH_ValueList { NickName = "Viewport", ListMode = GH_ValueListMode.DropDown };
            vl.CreateAttributes();
            vl.ListItems.Clear();

            // * / All viewports
            vl.ListItems.Add(new GH_ValueListItem("All viewports", "\"*\""));

            // Collect unique viewport titles
            var names = new List<string>();
            var rhinoDoc = Rhino.RhinoDoc.ActiveDoc;
            if (rhinoDoc != null)
            {
                foreach (var rv in rhinoDoc.Views)
                {
                    // Prefers the main viewport's name and falls back to the active viewport's
                    // name. Blank names and repeats are skipped, and repeats are compared
                    // case-sensitively.
                    var name = rv.MainViewport?.Name
                               ?? rv.ActiveViewport?.Name;
                    if (!string.IsNullOrWhiteSpace(name) && !names.Contains(name))
                        names.Add(name);
                }
            }
            // With no active document or no usable names, the list still offers Perspective next
            // to All viewports.
            if (names.Count == 0) names.Add("Perspective");

            foreach (var n in names)
                vl.ListItems.Add(new GH_ValueListItem(n, "\"" + n + "\""));

            doc.AddObject(vl, false, int.MaxValue);
            input.AddSource(vl);

            vl.Attributes.Pivot = pivot;
            vl.Attributes.ExpireLayout();

            // default: **All viewports** selected
            if (vl.ListItems.Count == 0) return;
            // Selects index 0, the All viewports entry.
            for (int i = 0; i < vl.ListItems.Count; i++)
                vl.ListItems[i].Selected = (i == 0);
        }

        private void AddScaleSlider(GH_Document doc, IGH_Param input, PointF pivot,
                            double min, double max, double def, int decimals)
        {
            var slider = new GH_NumberSlider();
            slider.CreateAttributes();
            // The caller passes SCALE_MIN and SCALE_MAX, so the slider range matches the clamp in
            // SolveInstance. Float accuracy with the given decimal places allows non-integer
            // scales.
            slider.Slider.Minimum = (decimal)min;
            slider.Slider.Maximum = (decimal)max;
            slider.Slider.Value = (decimal)def;
            slider.Slider.DecimalPlaces = decimals;
            slider.Slider.Type = Grasshopper.GUI.Base.GH_SliderAccuracy.Float;
            slider.NickName = "Scale";

            doc.AddObject(slider, false, int.MaxValue);
            input.AddSource(slider);

            slider.Attributes.Pivot = pivot;
            slider.Attributes.ExpireLayout();
        }

        /// <summary>
        /// Example: Clamp(5, 0, 3) is 3 and Clamp(-1, 0, 3) is 0. lo must not exceed hi, which
        /// AddEnumValueList ensures by returning early on an empty list.
        /// </summary>
        private static int Clamp(int v, int lo, int hi) => v < lo ? lo : (v > hi ? hi : v);


    }
}
