// The result components on a canvas as a user works with them: the view filter, the beam view, the
// legend and the report, with clicks on their menus. "--pictures DIR" saves the canvas and the
// legend's viewport as PNG; "--window" opens the report window.
using System.Drawing;
using BeaverCore.Model;
using BeaverGrasshopper.CoreWrappers;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Rhino;
using static Example.Program;

namespace Example
{
    public static class ViewExample
    {
        /// <summary>
        /// The new document is made the active canvas's document, because canvas.Click and Render
        /// act on whatever the canvas shows.
        /// </summary>
        public static void Run(BeaverModel analysed, string[] args)
        {
            // This is the argument after "--pictures", or null when the flag is missing or comes
            // last.
            string pictures = args.SkipWhile(a => a != "--pictures").Skip(1).FirstOrDefault();
            var doc = new GH_Document();
            Instances.ActiveCanvas.Document = doc;
            var model = Source(doc, new Param_BeaverModel(), analysed);
            model.Attributes.Pivot = new PointF(0, 300);

            RhinoApp.WriteLine("== View filter (its design-check list is added when it is placed) ==");
            // Components are placed at fixed positions because the click points below are worked
            // out from their pivots and bounds.
            var filter = Place(doc, "Filter", 500, 0);
            Wire(model, filter, 0);
            doc.NewSolution(false);
            Print(filter);

            RhinoApp.WriteLine("== Beam view ==");
            var view = Place(doc, "Beaver Beam View", 800, 0);
            Wire(model, view, 0);
            view.Params.Input[1].AddSource(filter.Params.Output[0]);
            doc.NewSolution(false);
            Print(view);

            RhinoApp.WriteLine("== Legend (its viewport, position and alignment lists and scale slider are added when it is placed) ==");
            var legend = Place(doc, "Beaver Legend", 1400, 0);
            // The legend takes the view's outputs 4 and 5 as its inputs 0 and 1.
            legend.Params.Input[0].AddSource(view.Params.Output[4]);
            legend.Params.Input[1].AddSource(view.Params.Output[5]);
            doc.NewSolution(false);
            Print(legend);
            // Only value lists that feed one of the legend's inputs are listed, with selected
            // items marked [x].
            foreach (var list in doc.Objects.OfType<GH_ValueList>().Where(l => legend.Params.Input.Any(i => i.Sources.Contains(l))))
                RhinoApp.WriteLine($"  {list.NickName}: " + string.Join(", ", list.ListItems.Select(i => (i.Selected ? "[x] " : "") + i.Name)));

            RhinoApp.WriteLine("== Clicks: the filter's load combination (the second ULS one), then Critical Check, Show values and the scale slider in the beam view ==");
            var canvas = Instances.ActiveCanvas;
            var dropDown = filter.Attributes.Bounds;
            // The first click, 16 px above the filter's bottom edge, opens the drop-down; the
            // render below captures it while open.
            canvas.Click(new PointF(dropDown.X + 60, dropDown.Bottom - 16));
            if (pictures != null) Save(canvas.Render(), pictures, "filter-menu-open.png");
            // The offsets count 20-pixel rows: 2 · 20 + 10 is the middle of the third row below
            // bottom - 6.
            canvas.Click(new PointF(dropDown.X + 60, dropDown.Bottom - 6 + 2 * 20 + 10));
            Print(filter);
            // The view's controls start six 20-pixel rows below its pivot, and the next clicks hit
            // the middle of successive rows.
            var viewTop = view.Attributes.Pivot.Y + 6 * 20;
            canvas.Click(new PointF(view.Attributes.Pivot.X + 30, viewTop + 2 + 20 + 20 + 10));
            float annotations = viewTop + 2 + 20 + 2 * 20 + 4 + 2 + 20;
            canvas.Click(new PointF(view.Attributes.Pivot.X + 30, annotations + 10));
            // The scale slider (2 to 20) clicked at three quarters of its track: the values are drawn larger.
            canvas.Click(new PointF(view.Attributes.Pivot.X + 4 + 0.75f * (view.Attributes.Bounds.Width - 8 - 48), annotations + 2 * 20 + 10));
            Print(view);
            RhinoApp.WriteLine("== Report (all checks, all combinations) ==");
            // This report is kept for the "--window" step.
            var report = Report(doc, model, "All", 450);
            RhinoApp.WriteLine("== Report of the SLS checks (picked in the filter's design-check list) ==");
            Report(doc, model, "SLS | All", 650);
            if (args.Contains("--window"))
            {
                RhinoApp.WriteLine("== Show Report ==");
                // The layout is refreshed before Bounds is read, so the button position is
                // current.
                report.Attributes.PerformLayout();
                var button = report.Attributes.Bounds;
                canvas.Click(new PointF(button.X + 60, button.Bottom - 11));
                Print(report);
                var form = BeaverGrasshopper.Components.ResultsComponents.Comp_BeaverReport.CurrentReportForm;
                // Closing the form quits the Eto application loop, so Run returns and the program
                // goes on.
                form.Closed += (s, e) => Eto.Forms.Application.Instance.Quit();
                RhinoApp.WriteLine("  the report window is open; close it to go on");
                Eto.Forms.Application.Instance.Run();
            }
            if (pictures != null)
            {
                Save(canvas.Render(), pictures, "canvas.png");
                // The last view of the active Rhino document is the one captured as the legend
                // image.
                Save(RhinoDoc.ActiveDoc.Views.Last().CaptureToBitmap(), pictures, "legend-perspective.png");
            }
        }

        /// <summary>A report behind its own view filter, with one design check picked in the filter's list.</summary>
        public static GH_Component Report(GH_Document doc, IGH_Param model, string designCheck, float y, string name = "Beaver Analysis Report")
        {
            var report = Place(doc, name, 500, y);
            var filter = Place(doc, "Filter", 200, y);
            ((GH_ValueList)filter.Params.Input[2].Sources.Single()).ListItems.ForEach(i => i.Selected = i.Name == designCheck);
            Wire(model, filter, 0);
            Wire(model, report, 0);
            report.Params.Input[1].AddSource(filter.Params.Output[0]);
            doc.NewSolution(false);
            Print(report);
            return report;
        }

        static void Save(Bitmap bitmap, string dir, string name)
        {
            // The folder is created when missing before the PNG is written.
            Directory.CreateDirectory(dir);
            bitmap.Save(Path.Combine(dir, name), System.Drawing.Imaging.ImageFormat.Png);
            RhinoApp.WriteLine("  saved " + Path.Combine(dir, name));
        }
    }
}
