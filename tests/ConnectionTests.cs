/*
 * Tests timber-to-timber screw connections in two ways: through Grasshopper components on a fresh
 * document, and directly through the core capacity and connection classes. CrossScrews builds the
 * example model, places a CrossScrews component and wires two frames, a fastener, two numbers, a
 * spacing and a type string into fixed input slots. Each component test then runs doc.NewSolution
 * and reads flattened output lists through Output. Capacity builds a T2TCapacity between two GL24h
 * members and calls Initialize before any test reads its modes or values.
 */
using BeaverCore.Actions;
using BeaverCore.Connections;
using BeaverGrasshopper.CoreWrappers;
using Example;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xunit;
using static Example.Program;

namespace Tests
{
    public class ConnectionTests
    {
        /// <summary>The beam end of the example model (member 1) screwed to its column, as the example wires it.</summary>
        static GH_Component CrossScrews(GH_Document doc, Fastener fastener, AxialSpacing spacing, string type = "Combined")
        {
            // Each call builds its own example model, so two connections placed on one document
            // get separate frame objects.
            var model = ExampleModel.Build();
            var cross = Host.Place(doc, "CrossScrews");
            // Inputs 0 and 1 take frames 1 and 2, the beam end and its column. Inputs 5, 6 and 8
            // stay unwired here; the first test sets 5 and 6 later through persistent data.
            Wire(Source(doc, new Param_TimberFrame(), model.timberFrames[1]), cross, 0);
            Wire(Source(doc, new Param_TimberFrame(), model.timberFrames[2]), cross, 1);
            Wire(Source(doc, new Param_Fastener(), fastener), cross, 2);
            Wire(Source(doc, new Param_Number(), 90.0), cross, 3);
            Wire(Source(doc, new Param_Number(), 0.0), cross, 4);
            Wire(Source(doc, new Param_AxialSpacing(), spacing), cross, 7);
            // The type defaults to "Combined"; ScrewsSitInCrossingPairsAlongThePlane passes
            // "Axial" instead.
            Wire(Source(doc, new Param_String(), type), cross, 9);
            return cross;
        }

        /// <summary>
        /// Takes every item of the output's volatile data across all branches and unwraps each goo
        /// to its script value, so meshes, lines and doubles can be cast directly.
        /// </summary>
        static List<object> Output(GH_Component component, int index) => component.Params.Output[index].VolatileData.Select(g => g.ScriptVariable()).ToList();

        static T2TCapacity Capacity(Fastener fastener, double t1, double t2, bool preDrilled = true)
        {
            var gl24h = ExampleModel.GL24h();
            // Both members are GL24h, and both pre-drilling flags take the one preDrilled value.
            // t1 and t2 are the member thicknesses the failure modes are checked against: a 10 mm
            // member 1 changes the shear mode.
            var capacity = new T2TCapacity(fastener, preDrilled, preDrilled, gl24h, gl24h, 45, 45, 45, t1, t2, 1, true);
            // The tests read modes and capacities only after Initialize.
            capacity.Initialize();
            return capacity;
        }

        [Fact]
        public void CrossScrewsGiveEachScrewItsUtilizationPipesAndHalfLines()
        {
            var doc = new GH_Document();
            // AxialSpacing(n, a1, e): three screws here. The last test shows a1 = 100 and e = 30
            // as the spacings between screw starts.
            var cross = CrossScrews(doc, ExampleModel.Screw(), new AxialSpacing(3, 100, 30));
            doc.NewSolution(false);
            Assert.Equal(3, Output(cross, 0).Count);
            // Beam end V = 1.35*15 + 1.5*9 = 33.75 kN on 3 screws at 45°: 7.95 kN along and across each;
            // Fax,d = 0.9*3157*3^0.9/3/1.3 = 1.958 kN, Fv,d = 0.9*3449/1.3 = 2.388 kN (EC5 8.28).
            Assert.All(Output(cross, 1), u => Assert.Equal(Math.Pow(7.955 / 1.958, 2) + Math.Pow(7.955 / 2.388, 2), (double)u, 1));
            var meshes = Output(cross, 2).Cast<Mesh>().ToList();
            // Two meshes per screw, one around each half line. Each half line is 100 mm, half of
            // the 200 mm screw.
            Assert.Equal(6, meshes.Count);
            Assert.All(meshes, m => Assert.Equal((18, 24), (m.Vertices.Count, m.Faces.Count)));
            Assert.All(meshes, m => Assert.Equal(Enumerable.Repeat(System.Drawing.Color.Black.ToArgb(), 18), m.VertexColors.Select(c => c.ToArgb())));
            // The pipes are drawn in mm, as the lines are: radius d/2 = 4 around a centre line of 100.
            Assert.All(meshes, m => Assert.Equal(4, m.Vertices[0].DistanceTo(m.Vertices[16]), 9));
            Assert.All(Output(cross, 3).Cast<Line>(), l => Assert.Equal(100, l.Length, 9));

            // Screws at γ1 = γ2 = 30° to the grain: the lateral force bears at 60°, where the embedment
            // strength is lower (EC5 8.31), so Fv,d falls and the utilization rises.
            double at45 = (double)Output(cross, 1)[0];
            ((GH_Param<GH_Number>)cross.Params.Input[5]).SetPersistentData(30.0);
            ((GH_Param<GH_Number>)cross.Params.Input[6]).SetPersistentData(30.0);
            // Re-solving after setting inputs 5 and 6 recomputes the same component, and the first
            // screw's utilization is compared with the value captured before.
            doc.NewSolution(false);
            Assert.True((double)Output(cross, 1)[0] > at45);
        }

        [Fact]
        public void FastenerDecomposeListsTheDesignValuesOfTheConnectionsScrews()
        {
            var doc = new GH_Document();
            var decompose = Host.Place(doc, "Fastener Decompose");
            // Output 0 of the connection, the per-screw list, feeds Fastener Decompose. With two
            // identical screws each decompose output holds two equal values, and Distinct
            // collapses them to one string per output.
            Wire(CrossScrews(doc, ExampleModel.Screw(), new AxialSpacing(2, 100, 30)).Params.Output[0], decompose, 0);
            doc.NewSolution(false);
            var values = decompose.Params.Output.Select(o => string.Join(" ", o.VolatileData.Select(g => g.ToString()).Distinct())).ToArray();
            // 2.39 is Fv,d in kN as in the first test. 2.04 is Fax,d for two screws:
            // 0.9*3157*2^0.9/2/1.3 = 0.9*3157*1.866/2/1.3 ≈ 2039 N.
            Assert.Equal(new[] { "200", "8", "2.39", "(f) two hinges", "2.04", "Head pull-through", "45", "2627.56" }, values);
        }

        [Fact]
        public void CapacityIsTheLeastOfTheEc5FailureModes()
        {
            var screw = ExampleModel.Screw();
            var capacity = Capacity(screw, 100, 100);
            // d_ef = 1.1*5.4; fh,45,k = 0.082 (1 - 0.0594) 385 / (1.439 sin² + cos²) = 24.35 MPa (EC5 8.31-8.33).
            Assert.Equal(24.35, capacity.fh1k, 2);
            // 13*15²*(385/350)^0.8 = 3157 N < withdrawal 8.38: 13.58*8*100/1.1 = 9875 N < tension 20 kN.
            Assert.Equal(("Head pull-through", 3156.7), (capacity.axialMode, Math.Round(capacity.FaxRk, 1)));
            // 8.6 (f): 1.15 √(2*18498*24.35*5.94) + 3157/4 = 2660 + 789 N.
            Assert.Equal(("(f) two hinges", 3449.3), (capacity.shearMode, Math.Round(capacity.FvRk, 1)));
            // A 10 mm member 1 leaves too little embedment for a hinge, so mode (a) governs. At 20
            // mm, mode (d) with one hinge governs.
            var thin = Capacity(screw, 10, 100);
            Assert.Equal(("(a) embedment in member 1", 1446.3), (thin.shearMode, Math.Round(thin.FvRk, 1)));
            Assert.Equal("(d) one hinge, embedment in member 1", Capacity(screw, 20, 100).shearMode);
            // The head diameter doubles to 30 mm, so head pull-through (13·dh²) grows fourfold.
            // Member 2 is only 30 mm thick, so withdrawal governs the axial capacity instead.
            var shortPoint = Capacity(new Fastener("Screw", 8, 5.4, 30, 200, 45, 600, 11, 13, 20, 350), 100, 30);
            Assert.Equal(("(e) one hinge, embedment in member 2", "Withdrawal", 3341.4), (shortPoint.shearMode, shortPoint.axialMode, Math.Round(shortPoint.FaxRk, 1)));
            // d ≤ 6 mm: nail embedment 0.082*385*3.52^-0.3 (8.15); withdrawal 8.40a: 11*5*50/1.1*(385/350)^0.8.
            var small = Capacity(new Fastener("Screw", 5, 3.2, 15, 100, 45, 600, 11, 13, 20, 350), 50, 50, false);
            Assert.Equal((21.64, "Withdrawal", 2698.1), (Math.Round(small.fh1k, 2), small.axialMode, Math.Round(small.FaxRk, 1)));
            // With the tenth argument at 2 instead of 20 (the 20 kN tension above), the tension
            // capacity drops below head pull-through and withdrawal.
            Assert.Equal("Tension", Capacity(new Fastener("Screw", 8, 5.4, 15, 200, 45, 600, 11, 13, 2, 350), 100, 100).axialMode);
        }

        [Fact]
        public void CrossingScrewsTakeTheForceAlongAndAcrossTheirAxes()
        {
            // Dividing by 1.35 cancels the ULS factor on the permanent case. The design force is
            // then 2 kN in each of two directions, spread over two screws.
            var connection = new ConnectionAxial(Capacity(ExampleModel.Screw(), 100, 100), new List<Force> { new Force("P", 2 / 1.35, 0, 2 / 1.35, 0, 0, 0) }, new AxialSpacing(2, 100, 30));
            connection.Initialize();
            // Per screw N = V = 1 kN; at +45° all of it along the screw, at -45° all across. Permanent:
            // kmod 0.6, Fax,d = 0.6*3157*2^0.9/2/1.3 = 1.359 kN, Fv,d = 0.6*3449/1.3 = 1.592 kN.
            var (first, second) = (connection.FastenerList[0].utilization, connection.FastenerList[1].utilization);
            // At +45° the 1 kN along and 1 kN across add to √2 kN on the screw axis: √2/1.359 ≈
            // 1.04.
            Assert.Equal(Math.Sqrt(2) / 1.359, first["Axial"], 2);
            Assert.Equal(0, first["Shear"], 9);
            Assert.Equal(0, second["Axial"], 9);
            Assert.Equal(Math.Sqrt(2) / 1.592, second["Shear"], 2);
            // The axial part is zero, so the combined value is the shear ratio squared, the same
            // sum of squares the first test uses.
            Assert.Equal(Math.Pow(Math.Sqrt(2) / 1.592, 2), second["Combined"], 2);
        }

        [Fact]
        public void ScrewTooLongForMember1IsOutsideOfTheMemberAndOtherFastenersGiveNothing()
        {
            var doc = new GH_Document();
            // Half of 400 mm at 45° reaches 141 mm across, past the beam's width of 140 mm.
            var tooLong = CrossScrews(doc, new Fastener("Screw", 8, 5.4, 15, 400, 45, 600, 11, 13, 20, 350), new AxialSpacing(3, 100, 30));
            // Both connections sit on one document and are solved together. The bolt is a
            // non-screw fastener.
            var bolt = CrossScrews(doc, new Fastener("Bolt", 12, 12, 0, 200, 45, 400, 0, 0, 0, 350), new AxialSpacing(3, 100, 30));
            doc.NewSolution(false);
            // The prefix shows that the component threw and Grasshopper reported the exception as
            // an error.
            Assert.Equal("Solution exception:Fastener is outside of the member", tooLong.RuntimeMessages(GH_RuntimeMessageLevel.Error).Single());
            // Neither the failing screw connection nor the bolt connection fills any output.
            Assert.All(tooLong.Params.Output.Concat(bolt.Params.Output), o => Assert.Empty(o.VolatileData));
            Assert.Empty(bolt.RuntimeMessages(GH_RuntimeMessageLevel.Error));
        }

        [Fact]
        public void ScrewsSitInCrossingPairsAlongThePlane()
        {
            var doc = new GH_Document();
            var cross = CrossScrews(doc, ExampleModel.Screw(), new AxialSpacing(5, 100, 30), "Axial");
            doc.NewSolution(false);
            // Plane ZX: the screws start b = 140 mm along its X (world Z), a1 - e and e apart along its Z (world Y).
            var upper = Output(cross, 3).Cast<Line>().Where(l => l.To.Z > 140).ToList();
            // With a1 = 100 and e = 30, the starts step 0, 100 - 30 = 70, 100, 170, 200. Pairs sit
            // a1 apart, and the two screws of a pair sit e apart.
            Assert.Equal(new[] { 0, 70, 100, 170, 200.0 }, upper.Select(l => l.From.Y));
            Assert.All(upper, l => Assert.Equal(140, l.From.Z));
            // The sign of the end's X alternates, so neighbouring screws lean opposite ways and
            // cross.
            Assert.Equal(new[] { 1, -1, 1, -1, 1 }, upper.Select(l => Math.Sign(l.To.X)));
        }
    }
}
