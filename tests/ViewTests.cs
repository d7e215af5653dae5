/*
 * Drives the view components on a live canvas and checks what they output and draw. Each test
 * makes a document on the active canvas, wires the analysed model into a view filter and a beam
 * view, or places a legend, and solves. It then clicks at computed points on a component face or
 * sets persistent data, and solves again to compare outputs or captured viewport bitmaps. The
 * model is built and analysed only once and is shared by every test that uses Canvas. The last
 * test calls the utilities directly, without a canvas.
 */
using System.Drawing;
using BeaverCore.Model;
using BeaverCore.Results;
using BeaverGrasshopper.Components.Utilities;
using BeaverGrasshopper.CoreWrappers;
using Example;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Xunit;
using static Example.Program;

namespace Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Building and calculating the model is done on first use and kept, so every canvas wires
        /// in the same analysed model with its results.
        /// </summary>
        static readonly Lazy<BeaverModel> analysed = new Lazy<BeaverModel>(() =>
        {
            var model = ExampleModel.Build();
            var options = new ResultOptions();
            model.CalculateModel(ref options);
            return model;
        });

        /// <summary>A canvas with the analysed model, a view filter (and the design-check list it adds) and a beam view.</summary>
        static (GH_Document doc, GH_Component filter, GH_Component view) Canvas(string filterName = "Filter", string viewName = "Beaver Beam View")
        {
            var doc = new GH_Document();
            // The new document is made active so that canvas clicks and viewport drawing act on it
            // rather than on a previous test's document.
            Instances.ActiveCanvas.Document = doc;
            var model = Source(doc, new Param_BeaverModel(), analysed.Value);
            var filter = Host.Place(doc, filterName);
            Wire(model, filter, 0);
            var view = Place(doc, viewName, 400, 0);
            Wire(model, view, 0);
            // The filter's first output feeds the view's second input, which is the input the
            // later tests disconnect or read back as the filter.
            view.Params.Input[1].AddSource(filter.Params.Output[0]);
            return (doc, filter, view);
        }

        /// <summary>
        /// Single throws unless the filter produced exactly one item, so this is only called after
        /// a solution in which the filter succeeded.
        /// </summary>
        static BeaverViewFilter FilterOf(GH_Component filter) => ((GH_ViewFilter)filter.Params.Output[0].VolatileData.Single()).Value;

        [Fact]
        public void ViewFilterAddsItsCheckListAndTakesTheUsersCombination()
        {
            var (doc, filter, view) = Canvas();
            // Passing false solves without first expiring every object on the canvas.
            doc.NewSolution(false);
            var checkList = (GH_ValueList)filter.Params.Input[2].Sources.Single();
            Assert.Equal(GH_ValueListMode.CheckList, checkList.ListMode);
            Assert.Equal(OptimizationUtilities.GetCombinedDescriptions(), checkList.ListItems.Select(i => i.Name));
            // Before the user picks a combination the index is -1.
            Assert.Equal(-1, FilterOf(filter).loadCombIndex);

            var bounds = filter.Attributes.Bounds;
            Instances.ActiveCanvas.Click(new PointF(bounds.X + 60, bounds.Bottom - 16));
            // The first click is 16 units above the bottom edge. The second lands at Bottom - 6 +
            // 40 + 10, which is 44 below the edge, in the middle of the third 20-unit row. It
            // picks the combination at index 1.
            Instances.ActiveCanvas.Click(new PointF(bounds.X + 60, bounds.Bottom - 6 + 2 * 20 + 10));
            Assert.Equal(("ULS = 1.350P + 1.500QA + 0.900W", 1), (FilterOf(filter).loadCombination, FilterOf(filter).loadCombIndex));
            // With that combination chosen, the view's second output, formatted to two decimals,
            // reads 0.41.
            Assert.Equal("0.41", ((GH_Number)view.Params.Output[1].VolatileData.Single()).Value.ToString("0.00"));

            checkList.ListItems[0].Selected = false;
            // Only an entry that is not among the known check descriptions stays selected, so the
            // filter reports an error and outputs nothing.
            checkList.ListItems.Add(new GH_ValueListItem("ULS | Everything", "\"ULS | Everything\"") { Selected = true });
            doc.NewSolution(false);
            Assert.Empty(filter.Params.Output[0].VolatileData);
            Assert.Contains("Invalid value(s) in 'DesignCheck'", filter.RuntimeMessages(GH_RuntimeMessageLevel.Error).Single());
        }

        [Fact]
        public void ParametricViewFilterTakesTheCombinationAsText()
        {
            var (doc, filter, _) = Canvas("UIParamFilter");
            // The parametric filter takes the design check and the combination as plain text on
            // inputs 2 and 3 instead of through clicks.
            Wire(Source(doc, new Param_String(), "SLS | Characteristic acc. to EC5 7.2"), filter, 2);
            Wire(Source(doc, new Param_String(), "SLS_Ch = 1.000P + 0.700QA + 1.000W"), filter, 3);
            doc.NewSolution(false);
            // The combination text given here resolves to index 4.
            Assert.Equal(4, FilterOf(filter).loadCombIndex);
            Assert.Equal(new[] { "SLS | Characteristic acc. to EC5 7.2" }, FilterOf(filter).utilizationType);
        }

        [Fact]
        public void BeamViewColoursByUtilizationOrCriticalCheckAsTheUserClicks()
        {
            var (doc, _, view) = Canvas();
            doc.NewSolution(false);
            // Joins the text of every item on the given output with single spaces, so a whole list
            // compares as one string.
            string Output(int i) => string.Join(" ", view.Params.Output[i].VolatileData.Select(g => g.ToString()));
            Assert.Equal("0.36 0.32 0.43 0.32 0.36 0.36 0.28 0.37 0.28 0.36 0.17 0.55 0.17", Output(2));
            Assert.Equal(10, view.Params.Output[0].VolatileData.Count);
            // The second of the ten meshes is read, and its fifth vertex colour shows which colour
            // band is in use.
            var mid = (Rhino.Geometry.Mesh)((GH_ObjectWrapper)view.Params.Output[0].VolatileData[1]).Value;
            Assert.Equal(BeaverConstants.UTILIZATION_COLORS[4], mid.VertexColors[4]);

            // Six 20-unit rows plus 2 plus one more row put this point 142 units below the pivot.
            // The click 30 further down switches the colouring to the critical check.
            float top = view.Attributes.Pivot.Y + 6 * 20 + 2 + 20;
            Instances.ActiveCanvas.Click(new PointF(view.Attributes.Pivot.X + 30, top + 20 + 10));
            Assert.StartsWith("ULS governed by Axial Forces", Output(5));
            mid = (Rhino.Geometry.Mesh)((GH_ObjectWrapper)view.Params.Output[0].VolatileData[1]).Value;
            Assert.Equal(BeaverConstants.CRITICAL_COLORS[4], mid.VertexColors[4]);

            // With no filter wired, the view warns that the input failed to collect data and puts
            // 0 on its second output.
            view.Params.Input[1].RemoveAllSources();
            doc.NewSolution(false);
            Assert.Contains("Input parameter Filter failed to collect data", view.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
            Assert.Equal(0.0, ((GH_Number)view.Params.Output[1].VolatileData.Single()).Value);
        }

        [Fact]
        public void BeamViewSliderTakesTheValueSetInItsDialog()
        {
            var (doc, _, view) = Canvas();
            doc.NewSolution(false);
            // Adds two more rows plus 4, 2 and a final row to the previous offset, which is 208
            // units below the pivot in all.
            float annotations = view.Attributes.Pivot.Y + 6 * 20 + 2 + 20 + 2 * 20 + 4 + 2 + 20;
            Instances.ActiveCanvas.Click(new PointF(view.Attributes.Pivot.X + 30, annotations + 10));
            var perspective = Rhino.RhinoDoc.ActiveDoc.Views.Last();
            Bitmap small = perspective.CaptureToBitmap();
            // The action is queued before the click that opens the modal dialog, so it runs while
            // the dialog is showing. It sets the third stepper to 20 and confirms, and the click
            // returns only once the dialog has closed.
            Eto.Forms.Application.Instance.AsyncInvoke(() =>
            {
                var dialog = Eto.Forms.Application.Instance.Windows.OfType<Eto.Forms.Dialog<Eto.Forms.DialogResult>>().Single();
                dialog.Children.OfType<Eto.Forms.NumericStepper>().ElementAt(2).Value = 20;
                dialog.Close(Eto.Forms.DialogResult.Ok);
            });
            Instances.ActiveCanvas.Click(new PointF(view.Attributes.Bounds.Right - 20, annotations + 2 * 20 + 10));
            Bitmap large = perspective.CaptureToBitmap();
            // Counts the pixels in the 800 by 600 capture whose red channel is below 60; the
            // larger value draws more of them.
            int Dark(Bitmap b) => Enumerable.Range(0, 600).Sum(y => Enumerable.Range(0, 800).Count(x => b.GetPixel(x, y).R < 60));
            Assert.True(Dark(large) > Dark(small));
        }

        [Fact]
        public void ParametricBeamViewDrawsItsValuesInTheViewport()
        {
            var (doc, _, view) = Canvas(viewName: "UIParam Beaver Beam View");
            ((GH_Param<GH_Boolean>)view.Params.Input[4]).SetPersistentData(true);
            ((GH_Param<GH_Integer>)view.Params.Input[3]).SetPersistentData(1);
            // With these inputs set, the sixth output carries the critical-check legend.
            doc.NewSolution(false);
            Assert.Equal(BeaverConstants.CRITICAL_LEGEND, view.Params.Output[5].VolatileData.Select(g => g.ToString()));
            var perspective = Rhino.RhinoDoc.ActiveDoc.Views.Last();
            Bitmap withValues = perspective.CaptureToBitmap();
            ((GH_Param<GH_Boolean>)view.Params.Input[4]).SetPersistentData(false);
            doc.NewSolution(false);
            Bitmap without = perspective.CaptureToBitmap();
            // Returns true as soon as any pixel in the 800 by 600 area differs.
            bool Differ(Bitmap a, Bitmap b) => Enumerable.Range(0, 600).Any(y => Enumerable.Range(0, 800).Any(x => a.GetPixel(x, y) != b.GetPixel(x, y)));
            Assert.True(Differ(withValues, without));

            // With values on again and something other than a model wired in, no value of the old model is drawn.
            ((GH_Param<GH_Boolean>)view.Params.Input[4]).SetPersistentData(true);
            // Solving once with values on makes the model's values drawn again, before the model
            // input is replaced.
            doc.NewSolution(false);
            view.Params.Input[0].RemoveAllSources();
            Wire(Source(doc, new Param_String(), "no model"), view, 0);
            doc.NewSolution(false);
            Assert.False(Differ(perspective.CaptureToBitmap(), without));
        }

        [Fact]
        public void LegendDrawsOnTheChosenSideAndWarnsOnUnequalCounts()
        {
            var doc = new GH_Document();
            Instances.ActiveCanvas.Document = doc;
            var legend = Host.Place(doc, "Beaver Legend");
            // Placing the legend also adds four inputs of its own; every other object on the
            // canvas is one of them.
            Assert.Equal(new[] { "Scale", "Viewport", "Position", "Alignment" }, doc.Objects.Where(o => o != legend).Select(o => ((IGH_Param)o).NickName));
            Wire(Source(doc, new Param_Colour(), Color.Red, Color.Blue), legend, 0);
            var tags = Source(doc, new Param_String(), "0%", "100%");
            Wire(tags, legend, 1);
            doc.NewSolution(false);
            var top = Rhino.RhinoDoc.ActiveDoc.Views.First();
            // Compares full ARGB values, so only exact red counts.
            bool RedOn(Bitmap b, Rectangle area) => Enumerable.Range(area.Left, area.Width).Any(x => Enumerable.Range(area.Top, area.Height).Any(y => b.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()));
            var left = top.CaptureToBitmap();
            // By default the legend lies in the left strip, 100 pixels wide, and not in the
            // upper-right area.
            Assert.True(RedOn(left, new Rectangle(0, 0, 100, 600)) && !RedOn(left, new Rectangle(300, 0, 500, 100)));

            var position = (GH_ValueList)legend.Params.Input[4].Sources.Single();
            // Leaves only the item named Top selected in the Position list.
            position.ListItems.ForEach(i => i.Selected = i.Name == "Top");
            doc.NewSolution(false);
            var upper = top.CaptureToBitmap();
            Assert.True(RedOn(upper, new Rectangle(0, 0, 800, 100)) && !RedOn(upper, new Rectangle(0, 150, 100, 450)));

            // Another document on the canvas unloads this one and its legend; showing it again brings the legend back.
            var whole = new Rectangle(0, 0, 800, 600);
            Instances.ActiveCanvas.Document = new GH_Document();
            Assert.False(RedOn(top.CaptureToBitmap(), whole));
            Instances.ActiveCanvas.Document = doc;
            Assert.True(RedOn(top.CaptureToBitmap(), whole));

            ((GH_Param<GH_String>)tags).SetPersistentData("0%");
            // Two colours and now one tag give unequal counts, so the legend gives a single
            // warning.
            doc.NewSolution(false);
            Assert.Equal("Legend C and Legend T must have the same number of items.", legend.RuntimeMessages(GH_RuntimeMessageLevel.Warning).Single());
        }

        [Fact]
        public void DesignChecksElementIdsAndColourBandsFollowTheirRules()
        {
            var checks = new List<string> { "ULS | Bending (EC5 6.1.6)", "All" };
            var messages = new List<string>();
            // A specific check listed together with All is dropped, leaving only All, and this is
            // reported once through the callback.
            OptimizationUtilities.NormalizeDesignChecks(ref checks, "UType", (level, m) => messages.Add(m));
            Assert.Equal(new[] { "All" }, checks);
            Assert.Single(messages);

            var ids = new List<string>();
            // Text, integer and number objects all become id strings; the number 1.0 becomes "1".
            OptimizationUtilities.ParseBeamIdObjects(new List<object> { new GH_String("Beam"), new GH_Integer(2), new GH_Number(1.0) }, ids);
            Assert.Equal(new[] { "Beam", "2", "1" }, ids);

            // Over the range 0 to 1, 0.05 falls in the first band and 0.95 in the tenth. Exactly
            // 1.0 takes the eleventh, 1.1 the twelfth, and 3.0 the thirteenth and last.
            var colours = BeaverConstants.UTILIZATION_COLORS;
            Assert.Equal(new[] { colours[0], colours[9], colours[10], colours[11], colours[12] },
                new[] { 0.05, 0.95, 1.0, 1.1, 3.0 }.Select(v => ResultUtilities.GetColorfromValue(0, 1, v, colours)));
        }
    }
}
