/*
 * Gathers the preview output of beam design checks into one object, with every list starting empty
 * so callers can add to it directly.
 */
using Rhino.Geometry;
using System.Collections.Generic;
using System.Drawing;

namespace BeaverGrasshopper.Components.Utilities
{
    public sealed class BeamViewResult
    {
        public List<Mesh> Meshes { get; } = [];
        public List<string> UtilizationValues { get; } = [];
        public List<Point3d> Points { get; } = [];
        /// <summary>
        /// Only the two legend lists have setters, so they can be replaced whole.
        /// </summary>
        public List<Color> LegendColors { get; set; } = [];
        public List<string> LegendTags { get; set; } = [];
        public List<string> PreviewText { get; } = [];
        public List<string> PreviewFailureCriteria { get; } = [];
        /// <summary>
        /// Stays zero until a caller sets it.
        /// </summary>
        public double MaxUtilization { get; set; }
    }

}
