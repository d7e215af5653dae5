/*
 * Timber checks are exercised both through the host's analysis component and directly on the core
 * classes, and compared with hand-worked Eurocode 5 values. Analyse feeds a model to the component
 * and solves the document, and Governing asks one analysed point for its governing check under
 * chosen options. The component tests read the solved model back from the first output, while the
 * core tests call CalculateModel or SectionCheck.Check themselves before asserting on ratios,
 * report text and slenderness factors.
 */
using BeaverCore.Actions;
using BeaverCore.CrossSection;
using BeaverCore.Frame;
using BeaverCore.Model;
using BeaverCore.Results;
using BeaverGrasshopper.CoreWrappers;
using Example;
using Grasshopper.Kernel;
using Xunit;
using static Example.Program;

namespace Tests
{
    public class AnalysisTests
    {
        /// <summary>
        /// Places the component named "Beaver Analysis" in doc, wires a source parameter holding
        /// model into its input 0 and solves the document with NewSolution(false). The caller then
        /// reads the output parameters.
        /// </summary>
        static GH_Component Analyse(GH_Document doc, BeaverModel model)
        {
            var analysis = Host.Place(doc, "Beaver Analysis");
            Wire(Source(doc, new Param_BeaverModel(), model), analysis, 0);
            doc.NewSolution(false);
            return analysis;
        }

        /// <summary>
        /// Keys the options for the load-case list { -1 }, with the given utilization type, ULS and
        /// fire options (each 0 by default). A new model is used when none is given, because
        /// AddKeys takes it by ref.
        /// </summary>
        static (string info, double ratio, string combination) Governing(TimberFramePoint point, UtilizationType type = 0, ULSOptions uls = 0, FireOptions fire = 0, BeaverModel model = null)
        {
            var options = new ResultOptions();
            model ??= new BeaverModel();
            options.AddKeys(ref model, new List<int> { -1 }, type, 0, uls, fire);
            return point.GetUtilizations(ref options);
        }

        [Fact]
        public void AnalysisComponentGivesTheGoverningCheckOfEachPoint()
        {
            var analysis = Analyse(new GH_Document(), ExampleModel.Build());
            // The analysed model is taken from the single item of the first output, so the
            // assertions below see the frames as the component left them.
            var model = ((GH_BeaverModel)analysis.Params.Output[0].VolatileData.Single()).Value;
            var (info, ratio, combination) = Governing(model.timberFrames[1].TimberPointsMap[2], model: model);
            // 140x600 GL24h, 6 m, q = 1.35*5 + 1.5*3 kN/m: My = 50.63 kNm, σm = 6.03 MPa, fm,d = 0.9*24/1.25,
            // σm,crit = 35.97 MPa, λrel,m = 0.817, kcrit = 0.947 (EC5 6.3.3).
            Assert.Equal("Utilization: ULS | Bending & Compression B.LT (EC5 6.3.3)", info);
            // σm / (kcrit·fm,d) with fm,d = 17.28 MPa gives 6.027 / (0.947 × 17.28) = 6.027 /
            // 16.36 ≈ 0.368, compared to two decimals.
            Assert.Equal(6.027 / (0.947 * 17.28), ratio, 2);
            Assert.Equal("ULS = 1.350P + 1.500QA + 0.900W", combination);
            Assert.Equal(1, model.timberFrames[1].TimberPointsMap[2].CriticalReportLoadCase);
            // The report holds kcrit as text rounded to two decimals, so 0.947 appears as "0.95".
            Assert.Equal("0.95", (string)model.timberFrames[1].Report.Coefficient.KcritYZ);
        }

        [Fact]
        public void FiftyFramesNeedTheLicenceAndFortyNineDoNot()
        {
            var frame = ExampleModel.Build().timberFrames[1];
            var doc = new GH_Document();
            // Both models repeat the same frame and share one document. Fifty frames leave the
            // output empty with a single licence error, while forty-nine give one model, so the
            // limit lies between the two counts.
            var fifty = Analyse(doc, new BeaverModel(Enumerable.Repeat(frame, 50).ToList(), new Settings()));
            var fortyNine = Analyse(doc, new BeaverModel(Enumerable.Repeat(frame, 49).ToList(), new Settings()));
            Assert.Empty(fifty.Params.Output[0].VolatileData);
            Assert.StartsWith("Your license was not found!", fifty.RuntimeMessages(GH_RuntimeMessageLevel.Error).Single());
            Assert.Single(fortyNine.Params.Output[0].VolatileData);
        }

        [Fact]
        public void KmodFollowsTheShortestDurationOfTheCombination()
        {
            var model = ExampleModel.Build();
            var options = new ResultOptions();
            // CalculateModel runs first so that the frame's report holds its resistances before
            // they are read.
            model.CalculateModel(ref options);
            // One kmod per ULS combination, in key order, taken as report text from entry 2 of
            // frame 1's resistances. The first combination gets 0.60 and the other two 0.90.
            var kmod = model.ULSComb.combinationMatrix.Keys.Select(id => (string)model.timberFrames[1].Report.Resistances[id][2].Kmod);
            Assert.Equal(new[] { "0.60", "0.90", "0.90" }, kmod);
            var (info, ratio, combination) = Governing(model.timberFrames[1].TimberPointsMap[2], UtilizationType.ULS, ULSOptions.Bending, model: model);
            Assert.Equal("Utilization: ULS | Bending (EC5 6.1.6)", info);
            // With only the bending check selected, kcrit drops out: 6.027 / 17.28 ≈ 0.349,
            // compared to three decimals.
            Assert.Equal(6.027 / 17.28, ratio, 3);
        }

        [Fact]
        public void StockyColumnsTakeTheReducedFormAndSlenderOnesBuckle()
        {
            var material = ExampleModel.GL24h();
            var stocky = new SectionCheck(new CroSec_Rect(200, 200, material), material, 1, 1, 1, 1);
            var (_, _, stockyUtil, stockyRatio, _) = stocky.Check(-300, 0, 0, 0, 5, 0, 0.8, 1.25);
            Assert.True(stocky.lamRelY <= 0.3);
            // With λrel,y at or below 0.3, the column form of the check is expected to give the
            // same ratio as the plain bending-and-compression form, to nine decimals.
            Assert.Equal((double)stockyRatio.BendingCompression, (double)stockyRatio.CompressionBendingColumn, 9);

            var slender = new SectionCheck(new CroSec_Rect(200, 200, material), material, 4, 4, 4, 1);
            var (_, _, slenderUtil, slenderRatio, controller) = slender.Check(-300, 0, 0, 0, 5, 0, 0.8, 1.25);
            // λ = 4000 / 57.7 = 69.3, λrel = 69.3/π √(24/9600) = 1.10, βc = 0.1, k = 1.15, kc = 0.68 (EC5 6.21-6.25).
            Assert.Equal(1.10, slender.lamRelY, 2);
            Assert.Equal(0.68, slender.kcy, 2);
            // fc,d = fm,d = 0.8 × 24 / 1.25 = 15.36 MPa, matching the 0.8 and 1.25 passed to
            // Check. Axial: 300 kN over 200×200 mm is 7.5 MPa, and 7.5 / (0.6813 × 15.36) ≈ 0.717.
            // Bending: 5 kNm over W = 200·200²/6 ≈ 1,333,333 mm³ is 3.75 MPa, and 3.75 / 15.36 ≈
            // 0.244. The sum is ≈ 0.961.
            Assert.Equal(300e3 / 40000 / (0.6813 * 15.36) + 5e6 / 1333333.3 / 15.36, (double)slenderUtil.UtilY7, 2);
            Assert.False(controller.Gov_632_ByBending);
        }

        [Fact]
        public void KcritFollowsTheThreeRangesOfTheRelativeSlenderness()
        {
            // Each assertion takes one range of λrel: at 0.75 kcrit is 1, at 1.0 it is 1.56 − 0.75
            // × 1.0 = 0.81, and at 2.0 it is 1/λ² = 0.25.
            Assert.Equal(1, SectionCheck.Kcrit(0.75));
            Assert.Equal(1.56 - 0.75, SectionCheck.Kcrit(1.0), 9);
            Assert.Equal(1 / 4.0, SectionCheck.Kcrit(2.0), 9);
        }

        [Fact]
        public void PointsWithoutForcesAreNegligible()
        {
            // Two points one unit apart, each carrying a single load case "P" with all six force
            // values zero.
            var frame = new TimberFrame(new List<TimberFramePoint>
            {
                new TimberFramePoint(0, 0, 0, new List<Force> { new Force("P", 0, 0, 0, 0, 0, 0) }),
                new TimberFramePoint(1, 0, 0, new List<Force> { new Force("P", 0, 0, 0, 0, 0, 0) }),
            }, new CroSec_Rect(200, 100, ExampleModel.GL24h()), 1, "Idle");
            var model = new BeaverModel(new List<TimberFrame> { frame }, new Settings());
            var options = new ResultOptions();
            model.CalculateModel(ref options);
            var (info, ratio, combination) = Governing(frame.TimberPointsMap[0], model: model);
            Assert.Equal(("Negligible Internal Forces", 0.0, "Negligible Internal Forces"), (info, ratio, combination));
            // With no forces, no load case governs, so the point's critical load case stays at −1
            // instead of an index.
            Assert.Equal(-1, frame.TimberPointsMap[0].CriticalReportLoadCase);
        }
    }
}
