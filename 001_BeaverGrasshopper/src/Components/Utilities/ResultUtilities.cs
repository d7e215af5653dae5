/*
 * Turns analysis results into what the result components draw: a coloured box per frame segment,
 * the values at the points and the legend, by utilization or by critical check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using BeaverCore;
using BeaverCore.Frame;
using BeaverCore.Model;
using BeaverCore.Results;
using BeaverGrasshopper.Components.Report;
using Rhino.Geometry;

namespace BeaverGrasshopper.Components.Utilities
{
    public static class ResultUtilities
    {
        /// <summary>
        /// The view of the frames that the filter selects (by group name or element number; all
        /// when it names none). activeType "Utilization" colours the governing ratio of each point
        /// in bands of 10 %, "Critical Check" colours the kind of check that governs.
        /// </summary>
        public static bool TryCreateBeamView(BeaverModel model, BeaverViewFilter filter, string activeType, out BeamViewResult result, out string message, out BeaverRuntimeMessageLevel level)
        {
            result = new BeamViewResult();
            message = null;
            level = BeaverRuntimeMessageLevel.Blank;
            if (model is null)
            {
                (message, level) = ("Beaver Model is null.", BeaverRuntimeMessageLevel.Error);
                return false;
            }
            bool critical = activeType == BeaverConstants.CRITICAL_CHECK;
            var options = OptimizationUtilities.BuildResultOptions(model, filter);
            var frames = model.timberFrames.Values.ToList();
            var selected = frames.Where((frame, i) => filter.beamIds.Count == 0 || filter.beamIds.Contains(frame.group)
                || filter.beamIds.Contains((frame.KarambaElementIndex ?? i).ToString(CultureInfo.InvariantCulture))).ToList();
            if (selected.Count == 0)
            {
                (message, level) = ("No element matches the filter's Element Ids.", BeaverRuntimeMessageLevel.Warning);
                return false;
            }
            foreach (var frame in selected)
            {
                var colours = new List<Color>();
                var points = frame.TimberPointsMap.Values.ToList();
                foreach (var point in points)
                {
                    var (info, ratio, _) = point.GetUtilizations(ref options);
                    int legendIndex = CriticalLegendIndex(frame, point, info);
                    colours.Add(critical ? BeaverConstants.CRITICAL_COLORS[legendIndex] : GetColorfromValue(0, 1, ratio, BeaverConstants.UTILIZATION_COLORS));
                    result.Points.Add(new Point3d(point.X, point.Y, point.Z));
                    result.UtilizationValues.Add(ratio.ToString("0.00", CultureInfo.InvariantCulture));
                    if (critical) result.PreviewFailureCriteria.Add(BeaverConstants.CRITICAL_LEGEND[legendIndex]);
                    else result.PreviewText.Add(ratio.ToString("0.00", CultureInfo.InvariantCulture));
                    result.MaxUtilization = Math.Max(result.MaxUtilization, ratio);
                }
                for (int i = 0; i + 1 < points.Count; i++)
                    result.Meshes.Add(SegmentBox(frame, points[i], points[i + 1], colours[i], colours[i + 1]));
            }
            result.LegendColors = critical ? BeaverConstants.CRITICAL_COLORS : BeaverConstants.UTILIZATION_COLORS;
            result.LegendTags = critical ? BeaverConstants.CRITICAL_LEGEND : BeaverConstants.UTILIZATION_LEGEND;
            return true;
        }

        /// <summary>The legend entry of the check that governs a point, as the report rows take it.</summary>
        private static int CriticalLegendIndex(TimberFrame frame, TimberFramePoint point, string info)
        {
            string type = FrameDesignCriteriaResolver.GetTypeFailureCriteria(info), term = FrameDesignCriteriaResolver.GetTermFailureCriteria(info);
            var uls = type == "ULS" ? OptimizationUtilities.MapFailureCriteriaToULSOption(term) : ULSOptions.None;
            var fire = type == "FIRE" ? OptimizationUtilities.MapFailureCriteriaToFireOption(term) : FireOptions.None;
            var sls = type == "SLS" ? OptimizationUtilities.MapFailureCriteriaToSLSOption(term) : SLSOptions.None;
            bool found = frame.Report.Ratios.TryGetValue(point.CriticalReportLoadCase, out var ratios);
            var controllers = found ? frame.Report.Controllers[point.CriticalReportLoadCase] : null;
            return OptimizationUtilities.ComputeCriticalLegendIndex(uls, fire, sls, found ? controllers[point.ReportIndex] : default, found ? ratios[point.ReportIndex] : default);
        }

        /// <summary>A box of the frame's section (mm, drawn in m) from one point to the next, each end in its point's colour.</summary>
        private static Mesh SegmentBox(TimberFrame frame, TimberFramePoint from, TimberFramePoint to, Color fromColour, Color toColour)
        {
            double height = Math.Sqrt(12 * frame.croSec.Iy / frame.croSec.A) / 1000, width = frame.croSec.A / 1e6 / height;
            var d = new Vector3d(to.X - from.X, to.Y - from.Y, to.Z - from.Z);
            var up = Math.Abs(d.Z) > 0.99 * d.Length ? new Vector3d(1, 0, 0) : new Vector3d(0, 0, 1);
            var side = Unit(Vector3d.CrossProduct(up, d)) * (width / 2);
            var top = Unit(Vector3d.CrossProduct(d, side)) * (height / 2);
            var mesh = new Mesh();
            foreach (var (p, colour) in new[] { (from, fromColour), (to, toColour) })
                foreach (var (s, t) in new[] { (1, 1), (-1, 1), (-1, -1), (1, -1) })
                {
                    mesh.Vertices.Add(new Point3d(p.X + s * side.X + t * top.X, p.Y + s * side.Y + t * top.Y, p.Z + s * side.Z + t * top.Z));
                    mesh.VertexColors.Add(colour);
                }
            for (int i = 0; i < 4; i++)
                mesh.Faces.Add(new MeshFace(i, (i + 1) % 4, 4 + (i + 1) % 4, 4 + i));
            return mesh;
        }

        private static Vector3d Unit(Vector3d v) => v * (1 / v.Length);

        /// <summary>
        /// The colour of the band a value falls in: the range from min to max is split into tenths,
        /// one colour each from the start of the list, and the list's later colours take the values
        /// beyond max, one further tenth each, the last one everything above.
        /// </summary>
        public static Color GetColorfromValue(double min, double max, double value, List<Color> colors)
        {
            int band = (int)Math.Floor((value - min) / (max - min) * 10 + 1e-9);
            return colors[Math.Max(0, Math.Min(band, colors.Count - 1))];
        }
    }
}
