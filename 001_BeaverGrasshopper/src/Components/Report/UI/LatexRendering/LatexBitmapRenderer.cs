/*
 * Renders LaTeX into WPF bitmaps with WpfMath and converts them for Eto. RenderLine parses one
 * line and uses display style for equations and text style otherwise. If parsing or rendering
 * fails, it logs the line number and a shortened preview to the Rhino command line and returns a
 * red message image instead. ResizeBitmap redraws a bitmap at a scaled pixel size, and
 * ConvertToEtoBitmap hands images to Eto through a PNG stream. Every WPF bitmap returned is
 * frozen.
 */
using System;
using System.Globalization;
using System.IO;
using Eto.Drawing;
using Rhino;
using WpfMath.Parsers;
using WpfMath.Rendering;
using XamlMath;
using BitmapFrame = System.Windows.Media.Imaging.BitmapFrame;
using BitmapSource = System.Windows.Media.Imaging.BitmapSource;
using Colors = System.Windows.Media.Colors;
using DrawingContext = System.Windows.Media.DrawingContext;
using DrawingVisual = System.Windows.Media.DrawingVisual;
using FontStyle = System.Windows.FontStyle;
using FontWeights = System.Windows.FontWeights;
using PngBitmapEncoder = System.Windows.Media.Imaging.PngBitmapEncoder;
using Pen = System.Windows.Media.Pen;
using Point = System.Windows.Point;
using RenderTargetBitmap = System.Windows.Media.Imaging.RenderTargetBitmap;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;

namespace BeaverGrasshopper.Components.Report.UI.LatexRendering;

internal static class LatexBitmapRenderer
{
    public static BitmapSource RenderLine(
        string latexLine,
        double scaledFontSize,
        int lineIndex,
        LatexLineKind kind)
    {
        try
        {
            // A malformed formula throws here and ends up in the catch block.
            TexFormula formula = WpfTeXFormulaParser.Instance.Parse(latexLine);

            TexStyle style =
                kind == LatexLineKind.Equation
                    ? TexStyle.Display
                    : TexStyle.Text;

            TexEnvironment environment = WpfTeXEnvironment.Create(
                style,
                scaledFontSize,
                "Segoe UI",
                null,
                null);

            BitmapSource bitmap = formula.RenderToBitmap(
                environment,
                20,
                0,
                0,
                96.0);

            // Freezing makes the WPF bitmap read-only, so it can be used from threads other than
            // the one that created it.
            bitmap.Freeze();
            return bitmap;
        }
        catch (Exception ex)
        {
            RhinoApp.WriteLine($"[Beaver][LatexRenderer][LINE ERROR] Line {lineIndex + 1}");
            RhinoApp.WriteLine("[Beaver][LatexRenderer][LINE ERROR] " + Preview(latexLine));
            RhinoApp.WriteLine(ex.ToString());

            return CreateFallbackBitmapSource("LaTeX line error");
        }
    }

    public static BitmapSource ResizeBitmap(BitmapSource source, double scaleFactor)
    {
        if (source == null)
            throw new ArgumentNullException(nameof(source));

        // Zero or negative scales are rejected before anything is drawn.
        if (scaleFactor <= 0)
            throw new ArgumentOutOfRangeException(nameof(scaleFactor));

        // Sizes are rounded and kept at least 1 pixel; 300×40 at 0.5 gives 150×20, and a 1×1 image
        // at 0.1 rounds to 0 and is raised to 1×1.
        int newWidth = Math.Max(1, (int)Math.Round(source.PixelWidth * scaleFactor));
        int newHeight = Math.Max(1, (int)Math.Round(source.PixelHeight * scaleFactor));

        DrawingVisual visual = new DrawingVisual();

        // A transparent rectangle fills the target area first, then the source is stretched over
        // the same rectangle.
        using (DrawingContext context = visual.RenderOpen())
        {
            context.DrawRectangle(
                System.Windows.Media.Brushes.Transparent,
                null,
                new Rect(0, 0, newWidth, newHeight));

            context.DrawImage(
                source,
                new Rect(0, 0, newWidth, newHeight));
        }

        // At 96 DPI one device-independent unit equals one pixel, so the Rect sizes drawn above
        // fill exactly newWidth×newHeight pixels.
        RenderTargetBitmap resized = new RenderTargetBitmap(
            newWidth,
            newHeight,
            96,
            96,
            System.Windows.Media.PixelFormats.Pbgra32);

        resized.Render(visual);
        resized.Freeze();

        return resized;
    }

    public static Bitmap ConvertToEtoBitmap(BitmapSource bitmapSource)
    {
        PngBitmapEncoder encoder = new PngBitmapEncoder();
        // PNG encoding keeps the alpha channel and gives a stream format that Eto's Bitmap can
        // load.
        encoder.Frames.Add(BitmapFrame.Create(bitmapSource));

        using (MemoryStream ms = new MemoryStream())
        {
            encoder.Save(ms);
            // After Save the stream sits at its end, so it must be rewound for the Bitmap to read
            // the image.
            ms.Position = 0;

            return new Bitmap(ms);
        }
    }

    public static Bitmap CreateFallbackBitmap(string message)
    {
        // Fixed 420×40 transparent image with red 10-pt text, drawn on Eto's side.
        Bitmap bitmap = new Bitmap(420, 40, PixelFormat.Format32bppRgba);

        using (Graphics graphics = new Graphics(bitmap))
        {
            graphics.Clear(Eto.Drawing.Colors.Transparent);

            graphics.DrawText(
                Fonts.Sans(10),
                Eto.Drawing.Colors.Red,
                0,
                0,
                message);
        }

        return bitmap;
    }

    /// <summary>
    /// WPF counterpart of CreateFallbackBitmap with the same 420×40 size; RenderLine returns it
    /// when a line fails.
    /// </summary>
    public static BitmapSource CreateFallbackBitmapSource(string message)
    {
        DrawingVisual visual = new DrawingVisual();

        using (DrawingContext context = visual.RenderOpen())
        {
            System.Windows.Media.FormattedText text = new System.Windows.Media.FormattedText(
                message,
                CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new System.Windows.Media.Typeface("Segoe UI"),
                12,
                System.Windows.Media.Brushes.Red,
                1.0);

            context.DrawRectangle(
                System.Windows.Media.Brushes.Transparent,
                null,
                new Rect(0, 0, 420, 40));

            context.DrawText(
                text,
                new Point(0, 0));
        }

        RenderTargetBitmap bitmap = new RenderTargetBitmap(
            420,
            40,
            96,
            96,
            System.Windows.Media.PixelFormats.Pbgra32);

        bitmap.Render(visual);
        bitmap.Freeze();

        return bitmap;
    }

    private static string Preview(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return string.Empty;

        // Carriage returns are dropped and line feeds become the two characters \n so the preview
        // stays on one log line; text longer than 160 characters is cut to 160 plus "...".
        string singleLine = value
            .Replace("\r", string.Empty)
            .Replace("\n", @"\n");

        return singleLine.Length <= 160
            ? singleLine
            : singleLine.Substring(0, 160) + "...";
    }
}
