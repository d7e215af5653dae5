/*
 * Checks the serviceability and fire results of the analysed example model against hand-computed
 * deflections and charred sections. Analysed builds the example model and applies an optional
 * change before CalculateModel, so changes such as a cantilever or a shorter fire exposure enter
 * the analysis. Governing adds result keys for one utilization type with every ULS option. It
 * reads the governing ratio, info and combination at point 2 of a frame, the mid point.
 * MidSpanPerKnPerM turns a line load into mid-span deflection for the hand checks.
 */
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
    /// <summary>
    /// The example beam: 140x600 GL24h, span 6 m, q = 5 kN/m (P) and 3 kN/m (QA), E I = 11500 * 2.52e9 N mm2,
    /// w = 5 q L⁴ / 384 E I at mid-span: 0.5822 mm per kN/m.
    /// </summary>
    public class LimitStateTests
    {
        const double MidSpanPerKnPerM = 5 * 6000.0 * 6000 * 6000 * 6000 / (384 * 11500 * 2.52e9);

        static BeaverModel Analysed(Action<BeaverModel> change = null)
        {
            var model = ExampleModel.Build();
            // The change runs before CalculateModel, so a test's edits to frames show in the
            // results it reads.
            change?.Invoke(model);
            var options = new ResultOptions();
            model.CalculateModel(ref options);
            return model;
        }

        static (string info, double ratio, string combination) Governing(BeaverModel model, int frame, UtilizationType type, SLSOptions sls = 0, FireOptions fire = 0)
        {
            var options = new ResultOptions();
            // sls and fire default to 0, so only the options a test passes are added next to the
            // ULS ones.
            options.AddKeys(ref model, new List<int> { -1 }, type, sls, ULSOptions.All, fire);
            // Point 2 is the mid point of the span, where the deflection checks here are read.
            return model.timberFrames[frame].TimberPointsMap[2].GetUtilizations(ref options);
        }

        [Fact]
        public void AnalysisComponentGivesSlsAndFireResults()
        {
            var doc = new GH_Document();
            var analysis = Host.Place(doc, "Beaver Analysis");
            Wire(Source(doc, new Param_BeaverModel(), ExampleModel.Build()), analysis, 0);
            doc.NewSolution(false);
            // The analysed model comes back wrapped in a GH_BeaverModel on output 0.
            var model = ((GH_BeaverModel)analysis.Params.Output[0].VolatileData.Single()).Value;

            var sls = Governing(model, 0, UtilizationType.SLS, SLSOptions.All);
            Assert.Equal("Utilization: SLS Inst.", sls.info);
            // 8 kN/m is 5 P + 3 QA, checked against L/400 = 6000/400 = 15 mm.
            Assert.Equal(8 * MidSpanPerKnPerM / 15, sls.ratio, 3);
            Assert.Equal("SLS_Ch = 1.000P + 1.000QA + 0.600W", sls.combination);
            Assert.Equal(3, model.timberFrames[0].TimberPointsMap[2].CriticalInstReportLoadCase);

            // 30 min: d_ef = 0.7 * 30 + 7 = 28 mm, section 84 x 544, M = 6.5 * 36 / 8 kNm, fm = 1.15 * 24 MPa.
            var fire = Governing(model, 0, UtilizationType.FIRE, fire: FireOptions.Bending);
            Assert.Equal("Utilization: FIRE | Bending (EC5 6.1.6)", fire.info);
            // 6.5 kN/m is the fire combination 1.0·5 + 0.5·3. Both widths lose 2·d_ef: 140 - 56 =
            // 84 and 600 - 56 = 544. 27.6 MPa is 1.15·24.
            Assert.Equal(29.25e6 / (84 * 544.0 * 544 / 6) / 27.6, fire.ratio, 3);
            var report = model.timberFrames[0].Report;
            // Charring depth is shown in mm, while the residual base and height are shown in cm:
            // 84 mm prints as 8.40.
            Assert.Equal(("28.00", "8.40", "54.40", "1.15"), ((string)report.FireGeometry.DeltaFire, (string)report.FireGeometry.BaseFire, (string)report.FireGeometry.HeightFire, (string)report.FireCoefficient.Kfi));
            // Only frame 0 gets fire geometry in the report here; frame 1's stays null.
            Assert.Null(model.timberFrames[1].Report.FireGeometry);
        }

        [Fact]
        public void FinalDeflectionTakesKdefAndPsi2AndNetFinalTakesThePreCamber()
        {
            var model = Analysed();
            // w_fin = w_P (1 + kdef) + w_QA (1 + ψ2 kdef), kdef = 0.8 (service class 2), ψ2,A = 0.3; limit L/225.
            var fin = Governing(model, 0, UtilizationType.SLS, SLSOptions.CharacteristicQuasiPermanentAccEc5);
            // 1.8 = 1 + kdef and 1.24 = 1 + 0.3·0.8. The limit is 6000/225 ≈ 26.7 mm.
            Assert.Equal((5 * 1.8 + 3 * 1.24) * MidSpanPerKnPerM / (6000 / 225.0), fin.ratio, 3);
            // w_net,fin = (w_P + ψ2 w_QA)(1 + kdef) - 5 mm pre-camber of frame 1; limit L/300.
            double wQp = (5 + 0.3 * 3) * 1.8 * MidSpanPerKnPerM;
            // 20 mm is the L/300 limit: 6000/300.
            Assert.Equal(wQp / 20, Governing(model, 0, UtilizationType.SLS, SLSOptions.QuasiPermanentAccEc5).ratio, 3);
            // Frame 1 carries the 5 mm pre-camber, so its ratio is lower by 5/20 = 0.25.
            Assert.Equal((wQp - 5) / 20, Governing(model, 1, UtilizationType.SLS, SLSOptions.QuasiPermanentAccEc5).ratio, 3);
            var report = model.timberFrames[1].Report.Displacements[3][2];
            // The report prints w_fin with invariant culture and gives the net final limit as the
            // span divisor 300.
            Assert.Equal(((wQp).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), "300.00"), ((string)report.Wfin, (string)report.NetFinLimit));
        }

        [Fact]
        public void CantileversTakeTheCantileverLimits()
        {
            var model = Analysed(m => m.timberFrames[0].Cantilever = true);
            var inst = Governing(model, 0, UtilizationType.SLS, SLSOptions.CharacteristicAccEc5);
            // Held at its first point, the mid point's deflection counts in full against L/200.
            Assert.Equal(8 * MidSpanPerKnPerM / 30, inst.ratio, 3);
            Assert.Equal("200.00", (string)model.timberFrames[0].Report.Displacements[3][2].InstLimit);
        }

        [Fact]
        public void ShortFireExposureTakesK0BelowTwentyMinutes()
        {
            var model = Analysed(m => m.timberFrames[0].FireExposureTime = 10);
            var report = model.timberFrames[0].Report;
            // k0 = 10/20, d_ef = 0.7 * 10 + 0.5 * 7 = 10.5 mm.
            Assert.Equal(("0.50", "10.50", "11.90"), ((string)report.FireCoefficient.K0, (string)report.FireGeometry.DeltaFire, (string)report.FireGeometry.BaseFire));
        }
    }
}
