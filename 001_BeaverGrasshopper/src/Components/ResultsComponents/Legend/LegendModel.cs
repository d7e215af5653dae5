/*
 * Bundles legend colours, tag strings, scale and a numeric flag behind read-only properties. The
 * constructor clamps scale to at least 0.1, so a zero or negative value such as -2 is stored as
 * 0.1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Rhino.Display;
using Rhino.Geometry;

namespace BeaverGrasshopper.Components.ResultsComponents.Legend
{
    public class LegendModel
    {
        public IReadOnlyList<Color> Colours { get; }
        public IReadOnlyList<string> Tags { get; }

        public double Scale { get; }
        public bool AllNumeric { get; }

        public LegendModel(IReadOnlyList<Color> colours, IReadOnlyList<string> tags, double scale, bool allNumeric)
        {
            Colours = colours;
            Tags = tags;
            Scale = Math.Max(0.1, scale);
            AllNumeric = allNumeric;
        }
    }
}
