/*
 * Tests how load-case combinations are built and passed on. The settings, Load-Case-Combinator,
 * filter and disassemble components are wired on a GH document, and the core ULS, SLS and fire
 * combination classes are also built directly. Combinator wires the elements into input 0 and
 * wraps each load-case name in a Load for input 1. Output unwraps the single GH_Load on output 0
 * as a BuilderLoadCaseCombination, whose rules list and UserData hold the ULS, SLS and fire
 * combinations. Tolerance compares double sequences within 1e-9.
 */
using BeaverCore.Actions;
using BeaverCore.Model;
using BeaverCore.Results;
using BeaverGrasshopper.CoreWrappers;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Karamba.GHopper.Elements;
using Karamba.GHopper.Loads;
using Karamba.Loads;
using Xunit;
using static Example.Program;

namespace Tests
{
    public class ModelTests
    {
        static GH_Component Combinator(GH_Document doc, object[] elements, params string[] loadCases)
        {
            var combinator = Host.Place(doc, "Beaver Load-Case-Combinator");
            Wire(Source(doc, new Param_Element(), elements), combinator, 0);
            Wire(Source(doc, new Param_Load(), loadCases.Select(lc => (object)new Load(lc)).ToArray()), combinator, 1);
            return combinator;
        }

        /// <summary>
        /// Single throws unless output 0 holds exactly one item, so tests that expect an error
        /// check VolatileData instead.
        /// </summary>
        static BuilderLoadCaseCombination Output(GH_Component component) =>
            (BuilderLoadCaseCombination)((GH_Load)component.Params.Output[0].VolatileData.Single()).Value;

        [Fact]
        public void SettingsComponentBundlesItsInputsAndRefusesFiveDeflectionLimits()
        {
            var doc = new GH_Document();
            var settings = Host.Place(doc, "Load-Combination and Deflection Limits Settings");
            ((GH_Param<Grasshopper.Kernel.Types.GH_Number>)settings.Params.Input[0]).SetPersistentData(1.2);
            // The 1.2 set on input 0 comes out as γG. The other values asserted are defaults.
            doc.NewSolution(false);
            var value = ((GH_Settings)settings.Params.Output[0].VolatileData.Single()).Value;
            Assert.Equal(1.2, value.factors.γG);
            Assert.Equal(0.6, value.factors.phi0[10]);
            Assert.Equal(300, value.deformations.netFinTwoSupports);

            ((GH_Param<Grasshopper.Kernel.Types.GH_Number>)settings.Params.Input[6]).SetPersistentData(400.0, 225.0, 300.0, 200.0, 112.5);
            // Five values on input 6 make the component refuse, leaving output 0 empty with an
            // error.
            doc.NewSolution(false);
            Assert.Empty(settings.Params.Output[0].VolatileData);
            Assert.Contains("Settings were not set.", settings.RuntimeMessages(GH_RuntimeMessageLevel.Error));
        }

        [Fact]
        public void CombinatorGivesTheEn1990RulesAndHandsOnItsCombinations()
        {
            var doc = new GH_Document();
            var combinator = Combinator(doc, new object[] { Beam(1, 0.0), Beam(2, 30.0) }, "P", "QA", "W");
            doc.NewSolution(false);
            var lcc = Output(combinator);
            // QA leads with 1.5 and W follows at 1.5·0.6 = 0.9; W leads and QA follows at 1.5·0.7
            // = 1.05. The fire rules take 0.5 for a leading QA, and 0.2 for a leading W with QA at
            // 0.3. W, at 0 as a companion, drops out of the first fire rule.
            Assert.Equal(new[]
            {
                "ULS=1.350*P", "ULS=1.350*P + 1.500*QA + 0.900*W", "ULS=1.350*P + 1.050*QA + 1.500*W",
                "SLS_Ch=1.000*P + 1.000*QA + 0.600*W", "SLS_Ch=1.000*P + 0.700*QA + 1.000*W",
                "FIRE=1.000*P + 0.500*QA", "FIRE=1.000*P + 0.300*QA + 0.200*W",
            }, lcc.rules);
            Assert.Equal(2, ((ULSCombinations)lcc.UserData["ULS"]).SC);
            var sls = ((Dictionary<int, SLSCombinations>)lcc.UserData["SLS"]).Values.Single();
            // Row 3 belongs to rule 3, where QA leads. Each factor is the rule's coefficient plus
            // ψ2·kdef with kdef = 0.8: 1 + 0.8, 1 + 0.3·0.8, and 0.6 + 0·0.8 for W.
            Assert.Equal(new[] { 1 + 0.8, 1 + 0.3 * 0.8, 0.6 + 0 * 0.8 }, sls.cqpCombinationMatrix[3], new Tolerance());
            Assert.IsType<FireCombinations>(lcc.UserData["FIRE"]);
        }

        [Fact]
        public void CombinatorRefusesUnknownLoadCasesAndElementsWithoutServiceClass()
        {
            var doc = new GH_Document();
            var unknown = Combinator(doc, new object[] { Beam(2, 0.0) }, "P", "QX");
            var noServiceClass = Combinator(doc, new object[] { new Karamba.Elements.BuilderElementStraightLine() }, "P");
            doc.NewSolution(false);
            // Only part of the message is matched, so surrounding text may change.
            Assert.Contains("Load Case Type 'QX' does not match", unknown.RuntimeMessages(GH_RuntimeMessageLevel.Error).Single());
            // A bare Karamba element carries no service class.
            Assert.Equal("No ServiceClass found in Beams.", noServiceClass.RuntimeMessages(GH_RuntimeMessageLevel.Error).Single());
            Assert.Empty(unknown.Params.Output[0].VolatileData);
        }

        [Fact]
        public void LoadCaseFilterKeepsWhatItsKeysSayAndPrunesTheCombinations()
        {
            var doc = new GH_Document();
            var combinator = Combinator(doc, new object[] { Beam(2, 30.0) }, "P", "QA", "W");
            GH_Component Filter(bool exclude, params object[] keys)
            {
                var filter = Host.Place(doc, "Beaver Load-Case-Combinator Filter");
                filter.Params.Input[0].AddSource(combinator.Params.Output[0]);
                Wire(Source(doc, new Param_String(), keys), filter, 1);
                Wire(Source(doc, new Param_Boolean(), exclude), filter, 2);
                return filter;
            }
            // "ULS/1" keeps only ULS combination 1, and "SLS_Ch" keeps both SLS rules. Fire keeps
            // nothing, so its matrix ends empty.
            var include = Filter(false, "ULS/1", "SLS_Ch");
            // With exclude set, all SLS and the first fire combination are removed. The three ULS
            // rules and the second fire rule remain.
            var exclude = Filter(true, "SLS", "FIRE/0");
            doc.NewSolution(false);

            var kept = Output(include);
            Assert.Equal(new[] { "ULS=1.350*P + 1.500*QA + 0.900*W", "SLS_Ch=1.000*P + 1.000*QA + 0.600*W", "SLS_Ch=1.000*P + 0.700*QA + 1.000*W" }, kept.rules);
            Assert.Equal(new[] { 1 }, ((ULSCombinations)kept.UserData["ULS"]).combinationMatrix.Keys);
            Assert.Empty(((FireCombinations)kept.UserData["FIRE"]).combinationMatrix);
            // Keeping both SLS rules keeps both rows of the quasi-permanent matrix too.
            Assert.Equal(2, ((Dictionary<int, SLSCombinations>)kept.UserData["SLS"]).Values.Single().qpCombinationMatrix.Count);

            var rest = Output(exclude);
            Assert.Equal(new[] { "ULS=1.350*P", "ULS=1.350*P + 1.500*QA + 0.900*W", "ULS=1.350*P + 1.050*QA + 1.500*W", "FIRE=1.000*P + 0.300*QA + 0.200*W" }, rest.rules);
            // Excluding "SLS" empties the characteristic matrix as well.
            Assert.Empty(((Dictionary<int, SLSCombinations>)rest.UserData["SLS"]).Values.Single().characteristicCombinationMatrix);
            Assert.Single(((FireCombinations)rest.UserData["FIRE"]).GetCombinations());
        }

        [Fact]
        public void DisassembleGivesFramesMaterialsAndSectionsWithTheirIds()
        {
            var doc = new GH_Document();
            var disassemble = Host.Place(doc, "DisassembleBeaverModel");
            Wire(Source(doc, new Param_BeaverModel(), Example.ExampleModel.Build()), disassemble, 0);
            doc.NewSolution(false);
            var outputs = disassemble.Params.Output.Select(o => o.VolatileData.Select(g => g.ToString()).ToArray()).ToArray();
            // Output 0 lists the frame ids of the three example frames. Output 3 lists the single
            // material, and output 5 lists each section once.
            Assert.Equal(new[] { "0", "1", "2" }, outputs[0]);
            Assert.Equal("TimberFrame Column (Rect 200x200)", outputs[1][2]);
            Assert.Equal(new[] { "GL24h" }, outputs[3]);
            Assert.Equal(new[] { "Rect 140x600", "Rect 200x200" }, outputs[5]);
        }

        [Fact]
        public void CombinationsTakeTheShortestDurationAndTheWorstServiceClass()
        {
            var model = Example.ExampleModel.Build();
            var uls = model.ULSComb;
            // Combination 0 holds only P and is permanent. The two with W take W's short duration.
            Assert.Equal(new[] { "perm", "short", "short" }, uls.combinationMatrix.Keys.Select(uls.Duration));
            var settings = new Settings();
            // Once index 1 is made long and W is left out, combination 1 has no shorter case and
            // comes out long.
            settings.factors.duration[1] = "long";
            var withoutWind = new ULSCombinations(new List<string> { "P", "QA" }, settings, 1, 0);
            Assert.Equal("long", withoutWind.Duration(1));

            var frames = model.timberFrames.Values.ToList();
            frames[1].ServiceClass = 3;
            var worst = new BeaverModel(frames, settings);
            // Frame 1 moved to service class 3 sets the class for the whole model's combinations.
            Assert.Equal(3, worst.ULSComb.SC);
            // kdef rises from 0.8 to 2.0 at service class 3.
            Assert.Equal(2.0, worst.SLSCombs[worst.MaterialId].kdef);
            Assert.NotNull(worst.FireComb);
            // Item2 is the rule's position in the combined list: the SLS rules sit at 3 and 4 and
            // the fire rules at 5 and 6, as in the combinator test.
            Assert.Equal(new[] { 3, 4 }, worst.SLSCombs[0].GetCombinations(SLSOptions.QuasiPermanentAccEc5).Select(c => c.Item2));
            Assert.Equal(new[] { 5, 6 }, worst.FireComb.GetCombinations().Select(c => c.Item2));
            // An unknown load type name throws instead of mapping to an index.
            Assert.Throws<ArgumentException>(() => Utils.LoadTypeIndex("X"));
        }

        class Tolerance : IEqualityComparer<double>
        {
            /// <summary>
            /// A fixed hash of 0 keeps values that are equal within the tolerance from hashing
            /// apart.
            /// </summary>
            public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;
            public int GetHashCode(double d) => 0;
        }
    }
}
