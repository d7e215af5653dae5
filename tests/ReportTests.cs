/*
 * Exercises report generation: the text report output, the Eto report window opened by a canvas
 * click or by a Show input, the parsing of criteria strings, legend indices, and the LaTeX
 * equation of each design check. Analysed adds a tie carrying torsion to the example frames and
 * sets 30-minute fire exposure on every frame. It then rebuilds the model from the frame list and
 * analyses it. Report loads the host, makes a new document the canvas's active one and places a
 * report with the "All" filter through ViewExample. OpenForms lists the report windows still
 * visible.
 */
using BeaverCore.Actions;
using BeaverCore.CrossSection;
using BeaverCore.Frame;
using BeaverCore.Model;
using BeaverCore.Results;
using BeaverGrasshopper.Components.Report;
using BeaverGrasshopper.Components.Report.UI;
using BeaverGrasshopper.Components.ResultsComponents;
using BeaverGrasshopper.Components.Utilities;
using BeaverGrasshopper.CoreWrappers;
using Example;
using Grasshopper.Kernel;
using Xunit;
using static Example.Program;

namespace Tests
{
    public class ReportTests
    {
        /// <summary>The example model and a tie in tension, bending and torsion, all exposed to fire for 30 minutes, analysed.</summary>
        static BeaverModel Analysed()
        {
            var model = ExampleModel.Build();
            var frames = model.timberFrames.Values.ToList();
            var tie = ExampleModel.Beam("Tie", frames[1].croSec, 6, new Dictionary<string, double> { { "P", 5 }, { "QA", 3 }, { "W", 0 } }, 0, 60);
            // Mt = 2 on the first force of each point gives the tie torsion, so its
            // shear-and-torsion check shows k_shape.
            foreach (var point in tie.TimberPointsMap.Values) point.Forces[0].Mt = 2;
            frames.Add(tie);
            frames.ForEach(f => f.FireExposureTime = 30);
            // The model is rebuilt from the changed frame list so its combinations and ids cover
            // the tie.
            model = new BeaverModel(frames, new Settings());
            var options = new ResultOptions();
            model.CalculateModel(ref options);
            return model;
        }

        /// <summary>A report of all checks behind its view filter, solved.</summary>
        static (GH_Document, GH_Component) Report(string name, BeaverModel model)
        {
            Host.Load();
            var doc = new GH_Document();
            // The canvas must show this document so the later click reaches its components.
            Grasshopper.Instances.ActiveCanvas.Document = doc;
            return (doc, ViewExample.Report(doc, Source(doc, new Param_BeaverModel(), model), "All", 300, name));
        }

        static List<BeaverEtoReportForm> OpenForms() => Eto.Forms.Application.Instance.Windows.OfType<BeaverEtoReportForm>().Where(f => f.Visible).ToList();

        [Fact]
        public void ReportGivesItsRowsAndShowReportOpensTheWindow()
        {
            var (doc, report) = Report("Beaver Analysis Report", Analysed());
            // A second SLS report on the same source sits beside the first, so the window can be
            // checked for holding the clicked report's rows.
            ViewExample.Report(doc, report.Params.Input[0].Sources.Single(), "SLS | All", 600);
            var lines = report.Params.Output[0].VolatileData.Single().ToString().Split('\n');
            Assert.Equal("Ratio | Elem.Id | Elem.No | Critical design check | Critical combination | Design check description", lines[0]);
            Assert.Contains("0.55 | Column | 2 |  ULS governed by Axial Forces |    ULS = 1.350P + 1.050QA + 1.500W |    Combined Bending and Compression with buckling about both axes acc. to EC5 6.3.2", lines);
            Assert.Contains(lines, l => l.Contains("FIRE governed by"));

            // Layout runs first so Bounds holds the component's current size before the click
            // point is taken from it.
            report.Attributes.PerformLayout();
            var bounds = report.Attributes.Bounds;
            Grasshopper.Instances.ActiveCanvas.Click(new System.Drawing.PointF(bounds.X + 60, bounds.Bottom - 11));
            Comp_BeaverReport.ShowTable = false;
            var form = Comp_BeaverReport.CurrentReportForm;
            Assert.True(form.Visible);
            // The window holds the clicked report's rows, not those of the SLS report beside it.
            var rows = form.Children.OfType<Eto.Forms.GridView<FrameResult>>().Single().DataStore.ToList();
            // The grid's rows, rendered again as text, must match the component's own text output.
            Assert.Equal(report.Params.Output[0].VolatileData.Single().ToString(), FrameResultReportGenerator.GenerateTextReport(rows, true));
            // The window is closed so later tests that count open forms start from none.
            form.Close();
        }

        [Fact]
        public void ParametricReportOpensTheWindowWhenShowIsTrue()
        {
            var (doc, report) = Report("UIParam Beaver Analysis Report", Analysed());
            Assert.Empty(OpenForms());
            ((GH_Param<Grasshopper.Kernel.Types.GH_Boolean>)report.Params.Input[2]).SetPersistentData(true);
            // Setting input 2 to true and re-solving opens exactly one window.
            doc.NewSolution(false);
            var form = OpenForms().Single();
            form.Close();
        }

        [Fact]
        public void CriteriaLegendIndexAndFormatSwitchesFollowTheirRules()
        {
            const string info = "Utilization: ULS | Bending & Compression B.LT (EC5 6.3.3)";
            // The type is the word after "Utilization: " and the term is what follows " | "; the
            // SLS string has no bar, so its term follows the type.
            Assert.Equal(("ULS", "Bending & Compression B.LT (EC5 6.3.3)"), (FrameDesignCriteriaResolver.GetTypeFailureCriteria(info), FrameDesignCriteriaResolver.GetTermFailureCriteria(info)));
            Assert.Equal("ULS governed by Bending", FrameDesignCriteriaResolver.GetFailureCriteriaReport(info));
            Assert.Equal(("SLS", "Fin."), (FrameDesignCriteriaResolver.GetTypeFailureCriteria("Utilization: SLS Fin."), FrameDesignCriteriaResolver.GetTermFailureCriteria("Utilization: SLS Fin.")));
            // A string without the "Utilization:" form passes through unchanged.
            Assert.Equal("Negligible Internal Forces", FrameDesignCriteriaResolver.GetFailureCriteriaReport("Negligible Internal Forces"));

            var bendingGoverns = new BeaverCore.Report.Properties.Controller { Gov_633_ByBending = true };
            // With the controller marking 6.3.3 as governed by bending, the fire 6.3.4 check maps
            // to legend index 4. Quasi-permanent SLS maps to 7, and no selection maps to 8.
            Assert.Equal(4, OptimizationUtilities.ComputeCriticalLegendIndex(ULSOptions.None, FireOptions.CompressionAndBending_634top, SLSOptions.None, bendingGoverns, default));
            Assert.Equal(7, OptimizationUtilities.ComputeCriticalLegendIndex(ULSOptions.None, FireOptions.None, SLSOptions.QuasiPermanentAccEc5, default, default));
            Assert.Equal(8, OptimizationUtilities.ComputeCriticalLegendIndex(ULSOptions.None, FireOptions.None, SLSOptions.None, default, default));

            // 6.3.2 without buckling factors when λrel ≤ 0.3 about both axes; shear and torsion as shear alone
            // when the torsion ratio is below 0.01.
            var model = Analysed();
            // Filters to one frame id and one check, and takes the equation of the first processed
            // row.
            string Equation(string check, int frame) => new FrameResultProcessor(model, new BeaverViewFilter(new List<string> { frame.ToString() }, new List<string> { check }, "All", -1)).Process()[0].LatexEquation;
            const string column = "ULS | Bending & Compression B.YZ (EC5 6.3.2)", shearTorsion = "ULS | Shear or Torsion (STEP 1-8)";
            Assert.Contains(@"\lambda_{rel,y}", Equation(column, 2));
            Assert.Contains("k_{shape}", Equation(shearTorsion, 3));
            // The shape factor of EC5 6.15, in the formula and with the numbers, under ULS and in fire.
            foreach (var check in new[] { shearTorsion, "FIRE | Shear or Torsion (STEP 1-8)" })
                Assert.Equal(2, Equation(check, 3).Split(new[] { @"\min(1 + 0.15 \cdot" }, StringSplitOptions.None).Length - 1);
            // Frame 1 has no torsion, so its shear check shows no shape factor.
            Assert.DoesNotContain("k_{shape}", Equation(shearTorsion, 1));
            model.timberFrames[2].BucklingLengthY = model.timberFrames[2].BucklingLengthZ = 0.5;
            var options = new ResultOptions();
            // Buckling lengths of 0.5 bring λrel to 0.3 or below on both axes, and the model is
            // analysed again so the equation reflects it.
            model.CalculateModel(ref options);
            Assert.DoesNotContain(@"\lambda_{rel,y}", Equation(column, 2));
        }

        [Fact]
        public void EveryChecksEquationIsFilled()
        {
            Host.Place(new GH_Document(), "Filter");
            var model = Analysed();
            // Descriptions ending in "All" are skipped.
            foreach (var check in OptimizationUtilities.GetCombinedDescriptions().Where(d => !d.EndsWith("All")))
            {
                var rows = new FrameResultProcessor(model, new BeaverViewFilter(new List<string>(), new List<string> { check }, "All", -1)).Process()
                    .Where(r => r.LatexEquation != null).ToList();
                // Every check must yield at least one row with an equation; the check name becomes
                // the failure message.
                Assert.True(rows.Count > 0, check);
                foreach (var row in rows)
                    Assert.True(!row.LatexEquation.Contains("{NUM_") && !row.LatexEquation.Contains("{KCRIT"), check + ": " + row.LatexEquation);
            }
        }
    }
}
