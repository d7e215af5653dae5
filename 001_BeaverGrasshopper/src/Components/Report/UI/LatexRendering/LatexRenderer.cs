/*
 * Turns a LaTeX string into one Eto bitmap. The input is normalized and split into lines, and each
 * line is classified, rendered and resized. The lines are then stacked by LatexLayoutComposer and
 * converted for Eto. An exception anywhere along the way is written to the Rhino command line and
 * a fallback image is returned instead of the exception propagating.
 */
namespace BeaverGrasshopper.Components.Report.UI.LatexRendering
{
    using Eto.Drawing;
    using Rhino;
    using System;
    using System.Collections.Generic;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Converts LaTeX code to Eto.Drawing.Bitmap.
    /// </summary>
    public static class LatexRenderer
    {
        /// <summary>
        /// Renders LaTeX math code to an Eto.Drawing.Bitmap.
        /// </summary>
        public static Bitmap RenderLatex(string latex, double fontSize)
        {
            try
            {
                string source = LatexInputNormalizer.Normalize(latex);
                List<string> rawLines = LatexInputNormalizer.SplitLines(source);

                if (rawLines.Count == 0)
                    return LatexBitmapRenderer.CreateFallbackBitmap("Empty LaTeX");

                var renderedLines = new List<RenderedLatexLine>(rawLines.Count);

                for (int i = 0; i < rawLines.Count; i++)
                {
                    string line = rawLines[i];

                    // Kind is found first because the role and group key both depend on it. All
                    // three are stored with the bitmap for the spacing decisions in
                    // LatexLayoutComposer.
                    LatexLineKind kind = LatexLineClassifier.ClassifyLine(line);
                    EquationLayoutRole equationRole = LatexLineClassifier.ClassifyEquationRole(line, kind);
                    string groupKey = LatexLineClassifier.ExtractGroupKey(line, kind);

                    // The renderer receives the line's index and kind along with the font size.
                    BitmapSource rawBitmap = LatexBitmapRenderer.RenderLine(
                        line,
                        fontSize,
                        i,
                        kind);

                    // Every line bitmap goes through ResizeBitmap with a factor of 0.65 before
                    // layout, so the gaps are added to the resized heights.
                    BitmapSource compactBitmap = LatexBitmapRenderer.ResizeBitmap(rawBitmap, 0.65);

                    renderedLines.Add(new RenderedLatexLine(
                        line,
                        groupKey,
                        kind,
                        equationRole,
                        compactBitmap));
                }

                BitmapSource composite = LatexLayoutComposer.Compose(renderedLines);

                return LatexBitmapRenderer.ConvertToEtoBitmap(composite);
            }
            catch (Exception ex)
            {
                RhinoApp.WriteLine("[Beaver][LatexRenderer][ERROR]");
                RhinoApp.WriteLine(ex.ToString());

                return LatexBitmapRenderer.CreateFallbackBitmap("LaTeX render error");
            }
        }
    }
}
