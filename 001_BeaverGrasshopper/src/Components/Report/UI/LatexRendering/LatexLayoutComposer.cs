/*
 * Stacks per-line LaTeX bitmaps vertically into one frozen bitmap. Compose first measures the
 * widest line and the total height, then draws each bitmap flush left at a running y offset,
 * adding a gap from GetSpacingBetween after every line except the last. The gap depends on the
 * kinds of the two neighbouring lines. For two equations it also depends on their group keys and
 * layout roles, through GetEquationSpacing. Measuring and drawing must apply the same gaps in the
 * same order, or the target height would not match the drawn content.
 */
namespace BeaverGrasshopper.Components.Report.UI.LatexRendering
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    internal static class LatexLayoutComposer
    {
        public static BitmapSource Compose(IReadOnlyList<RenderedLatexLine> lines)
        {
            // A null or empty list gives a fallback image instead of a zero-sized target.
            if (lines == null || lines.Count == 0)
                return LatexBitmapRenderer.CreateFallbackBitmapSource("Empty LaTeX");

            // Width and height are clamped to at least 1, so the target bitmap has a positive size
            // even when every line bitmap has zero width or height.
            int maxWidth = System.Math.Max(1, lines.Max(line => line.Bitmap.PixelWidth));
            int totalHeight = CalculateTotalHeight(lines);

            var visual = new DrawingVisual();

            using (DrawingContext dc = visual.RenderOpen())
            {
                dc.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, maxWidth, totalHeight));

                // Example: a 40 px text line followed by a 30 px text line puts the second line at
                // y = 43 (40 + 3), and CalculateTotalHeight returns 73.
                double y = 0;

                for (int i = 0; i < lines.Count; i++)
                {
                    BitmapSource bmp = lines[i].Bitmap;

                    // The target is 96 DPI, so one device-independent unit is one pixel and each
                    // bitmap is drawn at its own pixel size.
                    dc.DrawImage(bmp, new Rect(0, y, bmp.PixelWidth, bmp.PixelHeight));
                    y += bmp.PixelHeight;

                    if (i < lines.Count - 1)
                    {
                        y += GetSpacingBetween(lines[i], lines[i + 1]);
                    }
                }
            }

            var target = new RenderTargetBitmap(
                maxWidth,
                totalHeight,
                96,
                96,
                PixelFormats.Pbgra32);

            target.Render(visual);
            // Freezing makes the bitmap read-only and usable from other threads.
            target.Freeze();

            return target;
        }

        private static int CalculateTotalHeight(IReadOnlyList<RenderedLatexLine> lines)
        {
            int total = 0;

            for (int i = 0; i < lines.Count; i++)
            {
                total += lines[i].Bitmap.PixelHeight;

                if (i < lines.Count - 1)
                {
                    total += GetSpacingBetween(lines[i], lines[i + 1]);
                }
            }

            return System.Math.Max(1, total);
        }

        /// <summary>
        /// Rules are checked in order and the first match wins. A text line followed by an equation
        /// gets 50 only when it is a b or h dimension line. Otherwise it falls through to the text
        /// rule and gets 16.
        /// </summary>
        private static int GetSpacingBetween(
            RenderedLatexLine current,
            RenderedLatexLine next)
        {
            if (current.Kind == LatexLineKind.Text &&
                next.Kind == LatexLineKind.Equation &&
                LatexLineClassifier.IsDimensionTextLine(current.Latex))
            {
                return 50;
            }

            if (current.Kind == LatexLineKind.Equation &&
                next.Kind == LatexLineKind.Equation)
            {
                return GetEquationSpacing(current, next);
            }

            if (current.Kind == LatexLineKind.Text &&
                next.Kind == LatexLineKind.Text)
            {
                return 3;
            }

            if (current.Kind == LatexLineKind.Legend &&
                next.Kind == LatexLineKind.Legend)
            {
                return 3;
            }

            if (current.Kind == LatexLineKind.Equation &&
                next.Kind == LatexLineKind.Legend)
            {
                return 50;
            }

            if (current.Kind == LatexLineKind.Legend &&
                next.Kind == LatexLineKind.Equation)
            {
                return 18;
            }

            if (current.Kind == LatexLineKind.Text ||
                next.Kind == LatexLineKind.Text)
            {
                return 16;
            }

            // Reached only by a pair that none of the rules above matches.
            return 12;
        }

        private static int GetEquationSpacing(
            RenderedLatexLine current,
            RenderedLatexLine next)
        {
            // Equations with the same normalized left-hand side sit 12 px apart, such as
            // successive lines for one symbol. The ordinal comparison also treats two empty keys
            // as equal.
            if (string.Equals(
                current.GroupKey,
                next.GroupKey,
                System.StringComparison.Ordinal))
            {
                return 12;
            }

            if (current.EquationRole == EquationLayoutRole.NumericResult &&
                next.EquationRole == EquationLayoutRole.NumericResult)
            {
                return 15;
            }

            if (current.EquationRole == EquationLayoutRole.SymbolicFormula &&
                next.EquationRole == EquationLayoutRole.SymbolicFormula)
            {
                return 15;
            }

            // Equations with different keys and mixed or substitution roles get the widest gap.
            return 50;
        }
    }
}
