/*
 * Turns analysis results into what the result components draw: colours from utilization values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BeaverGrasshopper.Components.Utilities
{
    public static class ResultUtilities
    {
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
