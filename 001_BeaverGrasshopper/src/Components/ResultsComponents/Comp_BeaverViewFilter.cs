/*
 * Grasshopper component that builds a Beaver view filter from a model, optional element ids and a
 * list of design checks, with the load combination chosen from a dropdown on the component. Setup
 * creates the collapsible menu and the dropdown. Changing the dropdown stores its value and
 * re-solves the component. SolveInstance turns the stored value into a combination name, calls
 * OptimizationUtilities.TryCreateViewFilter and, on success, rebuilds the dropdown from the
 * combinations in the result. The stored value is read as a 1-based position into the combinations
 * list kept from the previous successful solve. When the component is added to a document with
 * nothing wired to the design check input, it creates and connects a checklist of all design check
 * descriptions.
 */
using BeaverCore;
using BeaverGrasshopper.Components.Utilities;
using BeaverGrasshopper.CoreWrappers;
using BeaverGrasshopper.Properties;
using Eto.Forms;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Rhino.Geometry;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace BeaverGrasshopper.Components.ResultsComponents
{
    public class Comp_BeaverViewFilter : UI.GH_ExtendableComponent
    {
        /// <summary>
        /// Created in RegisterEvaluationUnits during Setup; the other members that touch it rely on
        /// it already existing.
        /// </summary>
        private UI.MenuDropDown _loadDropLC;

        /// <summary>
        /// Last dropdown value: 0 or less means all combinations, and n means combinations[n - 1].
        /// </summary>
        private int _loadDropLastValue;

        private bool _resetLC = false;

        /// <summary>
        /// Full list of design check descriptions; it fills the auto-created value list and is also
        /// passed to TryCreateViewFilter.
        /// </summary>
        List<string> combinedDescriptions = OptimizationUtilities.GetCombinedDescriptions();
        /// <summary>
        /// Pairs of combination name (Item1) and number (Item2) from the last successful filter
        /// build; empty until then.
        /// </summary>
        List<Tuple<string, int>> combinations = new List<Tuple<string, int>>();

        public Comp_BeaverViewFilter()
          : base("Filter", "Beaver View Filter", "View filter for the 'Beaver View' and 'Beaver Report' components. Use this component to filter elements and limit state analysis. Load-cases are used to access your Beaver Model results." , "Beaver", "4. Analysis")
        {

        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Param_BeaverModel(), "Beaver Model", "Model", "'Beaver Model' after Beaver Eurocode 5 analysis.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Element Ids", "ElemIds", "Element Ids/Element Indices filter for 'Beaver View' and 'Beaver Report' (optional). If left empty, it will retrieve the IDs from the Beaver Model automatically.", GH_ParamAccess.list);
            pManager.AddTextParameter("Limit State Design Check", "DesignCheck", "Limit State design check filter for 'Beaver View' and 'Beaver Report'.", GH_ParamAccess.list);
            pManager[1].Optional = true;
        }


        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Param_ViewFilter(), "Beaver View Filter", "Filter", "View Filter for 'Beaver View' and 'Beaver Report'.", GH_ParamAccess.item);
        }

        /// <summary>
        /// Builds one collapsible menu, expanded by default, holding a panel with a label and the
        /// load-case dropdown.
        /// </summary>
        protected void RegisterEvaluationUnits(UI.GH_ExtendableComponentAttributes mngr)
        {
            UI.GH_CollapsibleMenu loadMenu = new UI.GH_CollapsibleMenu(0, "Load Cases");
            loadMenu.Name = "Load Combination";
            loadMenu.Expand();
            mngr.AddMenu(loadMenu);
            UI.MenuPanel menuPanel = new UI.MenuPanel(0, "panel_load");
            menuPanel.Header = "Set here the load case for display.";
            UI.MenuStaticText menuStaticText = new UI.MenuStaticText();
            menuStaticText.Header = "Load Case";
            menuPanel.AddControl(menuStaticText);
            _loadDropLC = new UI.MenuDropDown(0, "dropdown_load", "loading type");
            // Every user selection is routed through LoadDropValueChanged, which triggers a
            // re-solve.
            _loadDropLC.ValueChanged += LoadDropValueChanged;
            _loadDropLC.Header = "Set here the loading type for display.";
            menuPanel.AddControl(_loadDropLC);
            loadMenu.AddControl(menuPanel);
        }

        protected override void Setup(UI.GH_ExtendableComponentAttributes attr)
        {
            RegisterEvaluationUnits(attr);
        }

        private void LoadDropValueChanged(object sender, EventArgs e)
        {
            _resetLC = true;
            // The value is copied into a field because SolveInstance rebuilds the dropdown, and
            // GetSelectedLoadCombinationFromDropDown reads this field.
            _loadDropLastValue = _loadDropLC.Value;
            SetModelProps();
        }

        protected void SetModelProps()
        {
            // Passing recompute: true makes Grasshopper run SolveInstance again right away with
            // the new selection.
            ExpireSolution(recompute: true);
        }

        protected override void OnComponentLoaded()
        {
            // The dropdown starts empty, and entries appear only after a solve succeeds.
            _loadDropLC.Clear();
        }

        /// <summary>
        /// Visible rows are capped at 10. For example, 4 combinations give 5 entries and 5 visible
        /// rows, 25 give 26 entries and 10 rows, and none give 1 row.
        /// </summary>
        private void UpdateDropDownMenu(ViewFilterBuildResult result)
        {
            _loadDropLC.Clear();
            combinations = new List<Tuple<string, int>>(result.Combinations);

            // Add load combinations
            if (combinations.Count > 0)
            {
                // "All" goes first and is added only when combinations exist, so with none the
                // dropdown stays empty.
                _loadDropLC.AddItem("-1", "All");
                foreach (var combination in combinations)
                {
                    // Each entry uses the combination number as its key and the combination name
                    // as its visible text.
                    _loadDropLC.AddItem(combination.Item2.ToString(), combination.Item1);
                }
            }

            // Update the dropdown with the selected value
            _loadDropLC.Value = result.SelectedDropdownValue;

            // Update visibility count
            _loadDropLC.VisibleItemCount = Math.Min(10, combinations.Count + 1);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_BeaverModel ghModel = null;
            List<string> designChecks = new List<string>();
            var elemIDs = new List<object>();

            if (!DA.GetData(0, ref ghModel))
                return;

            DA.GetDataList(1, elemIDs);
            DA.GetDataList(2, designChecks);

            // Maps the value stored from the previous solve onto the combinations list from that
            // same solve, giving a name or "All".
            string filterLoadCase = GetSelectedLoadCombinationFromDropDown();

            bool filterCreated = OptimizationUtilities.TryCreateViewFilter(
                ghModel.Value,
                elemIDs,
                designChecks,
                filterLoadCase,
                combinedDescriptions,
                out ViewFilterBuildResult result,
                out string error,
                out BeaverRuntimeMessageLevel messageLevel);

            if (!string.IsNullOrWhiteSpace(error))
                AddRuntimeMessage(GrasshopperUtilities.MapRuntimeMessageLevel(messageLevel), error);

            // When the helper creates no filter, the method returns early, so the output stays
            // unset and the dropdown keeps its old entries.
            if (!filterCreated)
                return;

            // The result's selected value replaces the stored one, so later reads match the
            // rebuilt dropdown.
            _loadDropLastValue = result.SelectedDropdownValue;
            UpdateDropDownMenu(result);
            DA.SetData(0, new GH_ViewFilter(result.ViewFilter));
        }

        /// <summary>
        /// Example: with three combinations, value 2 gives combinations[1].Item1, and values 0, -1
        /// or 4 give "All". Any value gives "All" while no combinations are known yet.
        /// </summary>
        private string GetSelectedLoadCombinationFromDropDown()
        {
            if (combinations.Count == 0 || _loadDropLastValue <= 0)
                return "All";

            int combinationIndex = _loadDropLastValue - 1;
            if (combinationIndex < 0 || combinationIndex >= combinations.Count)
                return "All";

            return combinations[combinationIndex].Item1;
        }

        public override void AddedToDocument(GH_Document document)
        {
            base.AddedToDocument(document);
            // Only done when the design check input has no source, so a component whose input is
            // already wired gets no extra list.
            if (Params.Input[2].SourceCount == 0)
                AddValueListToInput(document, Params.Input[2], combinedDescriptions, "UType", GH_ValueListMode.CheckList, new PointF(-450, -10));
        }

        /// <summary>
        /// Lays out the component first so the input's pivot is usable. It then creates the value
        /// list, adds it to the document, wires it to the input and places it at an offset from
        /// that pivot. options needs at least one entry, because the first item is selected at the
        /// end.
        /// </summary>
        private void AddValueListToInput(GH_Document document, IGH_Param input, IEnumerable<string> options, string nickname, GH_ValueListMode listMode, PointF offset)
        {
            // Ensure the component attributes are initialized
            Attributes.ExpireLayout(); // Mark the layout as expired to ensure proper initialization
            Attributes.PerformLayout(); // Force layout calculation if it hasn't been done yet

            // Create and configure the value list 
            var valueList = new GH_ValueList
            {
                NickName = nickname,
                ListMode = listMode
            };

            // Ensure component attributes are created before accessing bounds
            valueList.CreateAttributes();
            // Clears any default items of a new value list so it holds exactly the given options.
            valueList.ListItems.Clear(); 
            foreach (var option in options)
            {
                // Each item shows the plain option but stores it wrapped in double quotes, so the
                // value list outputs it as a text literal.
                valueList.ListItems.Add(new GH_ValueListItem(option, "\"" + option + "\""));
            }
            document.AddObject(valueList, false, int.MaxValue);

            input.AddSource(valueList);

            // Position the value list relative to the input
            var inputPivot = input.Attributes.Pivot; // Using pivot as a simpler alternative to bounds
            // The offset (-450, -10) places the list to the left of the input and slightly above
            // its pivot.
            valueList.Attributes.Pivot = new PointF(inputPivot.X + offset.X, inputPivot.Y + offset.Y);
            valueList.Attributes.ExpireLayout(); // Re-expire layout to accommodate position change

            // Select the first item by default
            valueList.ListItems[0].Selected = true;
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.BeaverViewFilter;
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("E8B43E43-EC58-4502-A432-D8034337D390"); }
        }
    }

}
