using BeaverCore.Actions;
using BeaverCore.CrossSection;
using BeaverCore.Frame;
using BeaverCore.Model;
using BeaverCore.Results;
using BeaverGrasshopper.Components.Report;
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
            foreach (var point in tie.TimberPointsMap.Values) point.Forces[0].Mt = 2;
            frames.Add(tie);
            frames.ForEach(f => f.FireExposureTime = 30);
            model = new BeaverModel(frames, new Settings());
            var options = new ResultOptions();
            model.CalculateModel(ref options);
            return model;
        }

        [Fact]
        public void EveryChecksEquationIsFilled()
        {
            Host.Place(new GH_Document(), "Filter");
            var model = Analysed();
            foreach (var check in OptimizationUtilities.GetCombinedDescriptions().Where(d => !d.EndsWith("All")))
            {
                var rows = new FrameResultProcessor(model, new BeaverViewFilter(new List<string>(), new List<string> { check }, "All", -1)).Process()
                    .Where(r => r.LatexEquation != null).ToList();
                Assert.True(rows.Count > 0, check);
                foreach (var row in rows)
                    Assert.True(!row.LatexEquation.Contains("{NUM_") && !row.LatexEquation.Contains("{KCRIT"), check + ": " + row.LatexEquation);
            }
        }
    }
}
