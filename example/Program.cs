// The host's part: starts the CAD host and its visual-programming host (both stand-ins), loads the
// licence plug-in and BeaverGrasshopper as the hosts do, and runs the plug-in's jobs in a document
// wired as a user would wire it on the canvas.
using BeaverGrasshopper.CoreWrappers;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Karamba.Elements;
using Karamba.GHopper.Elements;
using Karamba.GHopper.Loads;
using Karamba.Loads;
using Rhino;
using Rhino.PlugIns;
using BeaverCore.Connections;
using BeaverCore.Results;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;

namespace Example
{
    public static class Program
    {
        public static readonly Guid LicensePlugInId = new Guid("0c4aa986-29fd-4e69-860e-138e87613538");

        /// <summary>
        /// Every step below follows one pattern: place components, wire their inputs, run
        /// doc.NewSolution(false), then Print. Outputs are read from VolatileData, which a solution
        /// fills. The method returns 1 only when BeaverGrasshopper.dll fails to load; otherwise it
        /// runs to the end and returns 0.
        /// </summary>
        public static int Main(string[] args)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;

            // The plug-in is loaded from the program's base directory, and its loaded state is
            // then looked up by LicensePlugInId before the BeaverGetLicense command is run.
            RhinoApp.WriteLine("== Loading the licence plug-in ==");
            PlugIn.LoadPlugIn(Path.Combine(dir, "BeaverLicense.dll"));
            RhinoApp.WriteLine("BeaverLicense loaded: " + PlugIn.GetPlugInInfo(LicensePlugInId).IsLoaded);
            RhinoApp.RunScript("BeaverGetLicense");

            RhinoApp.WriteLine("== Loading BeaverGrasshopper ==");
            if (!LoadBeaverGrasshopper())
                return 1;
            // These names are the ones Place later looks up, so this listing shows which
            // components can be placed.
            foreach (var proxy in Instances.ComponentServer.ObjectProxies.Where(p => p.Category == "Beaver"))
                RhinoApp.WriteLine($"{proxy.Category} > {proxy.SubCategory} > {proxy.Name} ({proxy.Exposure})");

            // Every component of this part goes into this one document, so each later NewSolution
            // runs with the earlier components still present.
            var doc = new GH_Document();
            // One beam has FireExposureTime 30 and the worst ServiceClass is 2. The BeaverModel
            // constructor therefore builds ULS and SLS combinations for class 2, plus fire
            // combinations.
            var model = ExampleModel.Build();

            RhinoApp.WriteLine("== Settings ==");
            // The Settings component has no sources. Its output 0 feeds the combinator below, and
            // its input 6 is edited again further down.
            var settings = Place(doc, "Load-Combination and Deflection Limits Settings");
            doc.NewSolution(false);
            Print(settings);

            RhinoApp.WriteLine("== Load-case combinator: loads P, QA, W; beams of service class 2, one with fire exposure ==");
            // The element builders carry service classes 2, 2 and 1 and fire times 30, 0 and 0
            // only as UserData, so the worst class among them is 2.
            var elements = Source(doc, new Param_Element(), Beam(2, 30.0), Beam(2, 0.0), Beam(1, 0.0));
            // QA is given twice, so the combinator receives the same load case type more than
            // once.
            var loads = Source(doc, new Param_Load(), new Load("P"), new Load("QA"), new Load("QA"), new Load("W"));
            var combinator = Place(doc, "Beaver Load-Case-Combinator");
            Wire(elements, combinator, 0);
            Wire(loads, combinator, 1);
            Wire(settings.Params.Output[0], combinator, 2);
            doc.NewSolution(false);
            Print(combinator);

            RhinoApp.WriteLine("== Load-case filter: keep ULS and SLS_Ch/0 ==");
            var keys = Source(doc, new Grasshopper.Kernel.Parameters.Param_String(), "ULS", "SLS_Ch/0");
            var include = Source(doc, new Grasshopper.Kernel.Parameters.Param_Boolean(), false);
            var filter = Place(doc, "Beaver Load-Case-Combinator Filter");
            // The filter takes the combinator's output 0, the two keys and a false flag as its
            // inputs 0, 1 and 2.
            Wire(combinator.Params.Output[0], filter, 0);
            Wire(keys, filter, 1);
            Wire(include, filter, 2);
            doc.NewSolution(false);
            Print(filter);

            RhinoApp.WriteLine("== Disassemble the model ==");
            // This one source feeds both Disassemble and Analysis, so both components see the same
            // model object.
            var modelSource = Source(doc, new Param_BeaverModel(), model);
            var disassemble = Place(doc, "DisassembleBeaverModel");
            Wire(modelSource, disassemble, 0);
            doc.NewSolution(false);
            Print(disassemble);

            RhinoApp.WriteLine("== Beaver Analysis of the example model ==");
            var analysis = Place(doc, "Beaver Analysis");
            Wire(modelSource, analysis, 0);
            doc.NewSolution(false);
            Print(analysis);
            // Single throws unless output 0 holds exactly one item; that item's Value is the
            // analysed model.
            PrintGoverning(((GH_BeaverModel)analysis.Params.Output[0].VolatileData.Single()).Value);

            RhinoApp.WriteLine("== Beaver Analysis of 50 frames without a licence ==");
            // Enumerable.Repeat adds the same frame reference 50 times, so crosSecs and materials
            // each get one entry after Distinct. There are no fire combinations, because that
            // frame's FireExposureTime is 0.
            var large = Source(doc, new Param_BeaverModel(), new BeaverCore.Model.BeaverModel(Enumerable.Repeat(model.timberFrames[1], 50).ToList(), new BeaverCore.Model.Settings()));
            var gated = Place(doc, "Beaver Analysis");
            Wire(large, gated, 0);
            doc.NewSolution(false);
            Print(gated);

            // The analysed model and the command-line arguments are handed on; ViewExample reads
            // "--pictures" and "--window" from them.
            ViewExample.Run(((GH_BeaverModel)analysis.Params.Output[0].VolatileData.Single()).Value, args);

            RhinoApp.WriteLine("== Settings with five deflection limits ==");
            ((GH_Param<GH_Number>)settings.Params.Input[6]).SetPersistentData(400.0, 225.0, 300.0, 200.0, 112.5);
            doc.NewSolution(false);
            Print(settings);

            // The 33.75 kN follows from Beam with span 6 and Vz = q (span/2 - x): at x = 0 this is
            // 3 q. With 1.35 · 5 + 1.5 · 3 = 11.25 kN/m, that gives 3 · 11.25 = 33.75 kN.
            RhinoApp.WriteLine("== Cross screws: 3 screws 8 x 200 mm join a beam end (member 1) to the column (member 2); its end shear of 33.75 kN overloads them ==");
            var cross = Place(doc, "CrossScrews");
            Wire(Source(doc, new Param_TimberFrame(), model.timberFrames[1]), cross, 0);
            Wire(Source(doc, new Param_TimberFrame(), model.timberFrames[2]), cross, 1);
            Wire(Source(doc, new Param_Fastener(), ExampleModel.Screw()), cross, 2);
            Wire(Source(doc, new Param_Number(), 90.0), cross, 3);
            Wire(Source(doc, new Param_Number(), 0.0), cross, 4);
            // Inputs 5, 6 and 8 are left without sources.
            Wire(Source(doc, new Param_AxialSpacing(), new AxialSpacing(3, 100, 30)), cross, 7);
            Wire(Source(doc, new Param_String(), "Combined"), cross, 9);
            doc.NewSolution(false);
            Print(cross);

            RhinoApp.WriteLine("== Fastener decompose of the cross screws ==");
            var decompose = Place(doc, "Fastener Decompose");
            // The decompose reads the fastener that the cross-screw component emits on its output
            // 0.
            Wire(cross.Params.Output[0], decompose, 0);
            doc.NewSolution(false);
            Print(decompose);
            return 0;
        }

        /// <summary>Loads the analysis plug-in, then BeaverGrasshopper, as the visual-programming host does at its start.</summary>
        public static bool LoadBeaverGrasshopper()
        {
            // Karamba.dll is loaded first and its result is ignored; only the BeaverGrasshopper
            // load decides the return value.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            Instances.ComponentServer.LoadAssembly(Path.Combine(dir, "Karamba.dll"));
            return Instances.ComponentServer.LoadAssembly(Path.Combine(dir, "BeaverGrasshopper.dll"));
        }

        /// <summary>
        /// The builder gets no geometry, only the two UserData entries.
        /// </summary>
        public static BuilderElementStraightLine Beam(int serviceClass, double fireExposureTime)
        {
            var beam = new BuilderElementStraightLine();
            beam.UserData["ServiceClass"] = serviceClass;
            beam.UserData["FireExposureTime"] = fireExposureTime;
            return beam;
        }

        /// <summary>A component dragged from the toolbar onto the canvas.</summary>
        public static GH_Component Place(GH_Document doc, string name, float x = 0, float y = 0)
        {
            // First throws when no proxy has exactly this name. EmitObject then creates a new
            // instance, which must be a GH_Component for the cast.
            var proxy = Instances.ComponentServer.ObjectProxies.First(p => p.Name == name);
            var component = (GH_Component)Instances.ComponentServer.EmitObject(proxy.ComponentGuid);
            // The pivot fixes the component's canvas position; ViewExample computes its click
            // points from these positions.
            component.Attributes.Pivot = new System.Drawing.PointF(x, y);
            doc.AddObject(component, false);
            return component;
        }

        /// <summary>A parameter on the canvas holding values set by the user (or an upstream plug-in).</summary>
        public static IGH_Param Source<T>(GH_Document doc, GH_Param<T> param, params object[] values) where T : class, IGH_Goo
        {
            // Each value in the params array becomes one item of the parameter's persistent data.
            param.SetPersistentData(values);
            doc.AddObject(param, false);
            return param;
        }

        /// <summary>
        /// The input index must exist on the target component, or the indexer throws.
        /// </summary>
        public static void Wire(IGH_Param source, GH_Component target, int input) => target.Params.Input[input].AddSource(source);

        public static void Print(GH_Component component)
        {
            RhinoApp.WriteLine($"[{component.Name}]");
            // Each output prints as NickName followed by its items, joined with " | ", then
            // messages follow by level: errors, then warnings, then remarks.
            foreach (var output in component.Params.Output)
                RhinoApp.WriteLine($"  {output.NickName}: " + string.Join(" | ", output.VolatileData.Select(Describe)));
            foreach (var level in new[] { GH_RuntimeMessageLevel.Error, GH_RuntimeMessageLevel.Warning, GH_RuntimeMessageLevel.Remark })
                foreach (var message in component.RuntimeMessages(level))
                    RhinoApp.WriteLine($"  {level}: {message}");
        }

        /// <summary>Per frame and limit state, the governing check, ratio and combination over the frame's points.</summary>
        public static void PrintGoverning(BeaverCore.Model.BeaverModel analysed)
        {
            foreach (var type in new[] { UtilizationType.ULS, UtilizationType.SLS, UtilizationType.FIRE })
            {
                // A fresh ResultOptions is built for each limit state. Id -1 expands to every ULS,
                // SLS and FIRE combination id of the model, and the All options expand to every
                // check whose value is above 1.
                var options = new ResultOptions();
                options.AddKeys(ref analysed, new List<int> { -1 }, type, SLSOptions.All, ULSOptions.All, FireOptions.All);
                foreach (var frame in analysed.timberFrames)
                {
                    var results = frame.Value.TimberPointsMap.Select(p => (point: p.Key, result: p.Value.GetUtilizations(ref options)))
                        .Where(r => r.result.info != "").ToList();
                    if (results.Count == 0) continue;
                    // The highest ratio wins; on a tie the stable sort keeps the earlier point of
                    // the map.
                    var (point, (info, ratio, combination)) = results.OrderByDescending(r => r.result.ratio).First();
                    RhinoApp.WriteLine($"  {type} frame {frame.Key} ({frame.Value.group}) point {point}: {info} | {ratio:0.000} | {combination}");
                }
            }
        }

        /// <summary>
        /// The output is chosen by goo type. Load-case combinations print one rule per indented
        /// line plus their UserData keys. Filters and settings print their fields, and numbers
        /// print in invariant culture with up to three decimals. Anything else falls back to
        /// ToString or "null".
        /// </summary>
        static string Describe(IGH_Goo goo)
        {
            if (goo is GH_Load load && load.Value is BuilderLoadCaseCombination lcc)
                return "\n    " + string.Join("\n    ", lcc.rules) + "\n    UserData: " + string.Join(", ", lcc.UserData.Keys);
            if (goo is GH_ViewFilter f)
                return $"checks [{string.Join(", ", f.Value.utilizationType)}], elements [{string.Join(", ", f.Value.beamIds)}], combination {f.Value.loadCombination} (id {f.Value.loadCombIndex})";
            // Strings are excluded from the IEnumerable test, because a string would otherwise
            // print as its separate characters.
            if (goo is GH_Settings s)
                return string.Join(", ", s.Value.ToDictionary().Select(kv => kv.Key + "=" + (kv.Value is System.Collections.IEnumerable e && !(kv.Value is string) ? "[" + string.Join(" ", e.Cast<object>()) + "]" : kv.Value)));
            string Point(Point3d p) => $"({p.X:0.#}, {p.Y:0.#}, {p.Z:0.#})";
            if (goo is GH_Number number)
                return number.Value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
            // Any goo whose script value is a Line prints as its two end points, with up to one
            // decimal.
            if (goo?.ScriptVariable() is Line line)
                return Point(line.From) + " to " + Point(line.To);
            return goo?.ToString() ?? "null";
        }
    }
}
