/*
 * Paints the failure-criteria grid cell from the row's CriticalLegendIndex rather than from the
 * bound property. It draws a colored vertical swatch at the cell's left edge, followed by the
 * legend text at the same index. The color comes from BeaverConstants.CRITICAL_COLORS and the text
 * from CRITICAL_LEGEND, read with one shared index, so the two lists must line up entry for entry.
 */
using Eto.Drawing;
using Eto.Forms;
using BeaverGrasshopper.Components.Utilities;
using System;
using System.Linq;

namespace BeaverGrasshopper.Components.Report.UI
{
    /// <summary>
    /// A custom grid cell for FrameResult that draws:
    /// - The failure criteria text.
    /// - A vertical color swatch on the left (inside the cell) mapped from the critical legend.
    /// </summary>
    public class FailureCriteriaColorCell : DrawableCell
    {
        private readonly string _propertyName;

        public FailureCriteriaColorCell(string propertyName)
        {
            _propertyName = propertyName;
        }

        protected override void OnPaint(CellPaintEventArgs args)
        {
            // Base painting runs first, so the swatch and text are drawn on top of it.
            base.OnPaint(args);

            // Assuming args.Item is convertible to FrameResult
            var item = args.Item as FrameResult;
            // Items that are not FrameResult get only the base painting.
            if (item == null)
                return;

            // Get the mapped index of the critical legend.
            int mappedIndex = item.CriticalLegendIndex;
            // An index outside the color list falls back to the last color; with 9 colors, for
            // example, -1 or 9 becomes 8.
            var colorCount = BeaverConstants.CRITICAL_COLORS.Count;
            if (colorCount == 0)
                return; // No colors to display.

            // Clamp the index if something unexpected happens.
            if (mappedIndex < 0 || mappedIndex >= colorCount)
                mappedIndex = colorCount - 1;

            // The same index then reads CRITICAL_LEGEND, so that list needs at least as many
            // entries as CRITICAL_COLORS.
            var swatchColor = ToEtoColor(BeaverConstants.CRITICAL_COLORS[mappedIndex]);

            // Define a vertical swatch inside the cell.
            float swatchWidth = 8;
            float cellHeight = args.ClipRectangle.Height;
            // The swatch is half the cell height and centered vertically; a 20 px cell gives a 10
            // px swatch starting 5 px below the top.
            float swatchHeight = cellHeight * .5f;
            float swatchX = args.ClipRectangle.X;
            float swatchY = args.ClipRectangle.Y + ((cellHeight - swatchHeight) / 2f);

            args.Graphics.FillRectangle(swatchColor, swatchX, swatchY, swatchWidth, swatchHeight);

            // Get the critical legend
            var failureCriteria = BeaverConstants.CRITICAL_LEGEND[mappedIndex];

            // Draw the failure criteria text.
            var textFont = SystemFonts.Default();
            // Selected rows use the system highlight text color so the text stays readable on the
            // selection background.
            var textColor = args.IsSelected ? SystemColors.HighlightText : Colors.Black;
            float textPadding = 5;
            // Text starts 13 px right of the cell edge (8 px swatch plus 5 px padding) and is
            // aligned to the cell top, not centered.
            float textX = args.ClipRectangle.X + swatchWidth + textPadding;
            float textY = args.ClipRectangle.Y;
            args.Graphics.DrawText(textFont, textColor, textX, textY, failureCriteria);
        }

        /// <summary>
        /// Compares the trimmed text with the first eight legend entries in order and returns the
        /// color at the first match; any other text gets the color at index 8.
        /// </summary>
        private Color GetColorFromFailureCriteria(string failureCriteria)
        {
            if (failureCriteria.Trim() == BeaverConstants.CRITICAL_LEGEND[0].Trim())
                return ToEtoColor(BeaverConstants.CRITICAL_COLORS[0]);
            if (failureCriteria.Trim() == BeaverConstants.CRITICAL_LEGEND[1].Trim())
                return ToEtoColor(BeaverConstants.CRITICAL_COLORS[1]);
            if (failureCriteria.Trim() == BeaverConstants.CRITICAL_LEGEND[2].Trim())
                return ToEtoColor(BeaverConstants.CRITICAL_COLORS[2]);
            if (failureCriteria.Trim() == BeaverConstants.CRITICAL_LEGEND[3].Trim())
                return ToEtoColor(BeaverConstants.CRITICAL_COLORS[3]);
            if (failureCriteria.Trim() == BeaverConstants.CRITICAL_LEGEND[4].Trim())
                return ToEtoColor(BeaverConstants.CRITICAL_COLORS[4]);
            if (failureCriteria.Trim() == BeaverConstants.CRITICAL_LEGEND[5].Trim())
                return ToEtoColor(BeaverConstants.CRITICAL_COLORS[5]);
            if (failureCriteria.Trim() == BeaverConstants.CRITICAL_LEGEND[6].Trim())
                return ToEtoColor(BeaverConstants.CRITICAL_COLORS[6]);
            if (failureCriteria.Trim() == BeaverConstants.CRITICAL_LEGEND[7].Trim())
                return ToEtoColor(BeaverConstants.CRITICAL_COLORS[7]);
            return ToEtoColor(BeaverConstants.CRITICAL_COLORS[8]);
        }

        /// <summary>
        /// Scales System.Drawing's 0–255 channels to Eto's 0–1 floats; for example, 255 becomes 1.0
        /// and 128 becomes about 0.502.
        /// </summary>
        private static Color ToEtoColor(System.Drawing.Color col) =>
            new Color(col.R / 255f, col.G / 255f, col.B / 255f, col.A / 255f);
    }
}
