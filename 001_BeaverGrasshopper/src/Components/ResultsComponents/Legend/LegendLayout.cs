/*
 * Holds where a legend is drawn: which viewports, which screen edges and which alignment. The
 * queried viewport name is trimmed and lowercased before lookup, so the stored set must already
 * hold lowercase names; a null set lets every viewport through.
 */
using System;
using System.Collections.Generic;
using Rhino.Display;
using Rhino.Geometry;

namespace BeaverGrasshopper.Components.ResultsComponents.Legend
{
    public class LegendLayout
    {
        public HashSet<string> ViewportsLower { get; }
        public HashSet<LegendPosition> Positions { get; }
        public LegendAlignment Alignment { get; }

        public LegendLayout(HashSet<string> vpLower, HashSet<LegendPosition> positions, LegendAlignment alignment)
        {
            ViewportsLower = vpLower;
            Positions = positions;
            Alignment = alignment;
        }

        public bool ShouldDrawInViewport(string vpName)
        {
            if (ViewportsLower == null) return true;      // no filter => all
            return ViewportsLower.Contains((vpName ?? "").Trim().ToLowerInvariant());
        }
    }
}
