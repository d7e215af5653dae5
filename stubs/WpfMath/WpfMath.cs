// Stand-in for the LaTeX renderer (WpfMath/XamlMath). Parsing keeps the formula's text; rendering
// needs WPF, which this stand-in does not provide, so it refuses.
using System.Windows.Media;
using System.Windows.Media.Imaging;
using XamlMath;

namespace XamlMath
{
    public enum TexStyle { Display, Text }

    public class TexFormula
    {
        public string Source { get; }
        public TexFormula(string source) { Source = source; }
    }

    public class TexEnvironment
    {
        public TexStyle Style { get; }
        public double Scale { get; }
        public TexEnvironment(TexStyle style, double scale) { Style = style; Scale = scale; }
    }
}

namespace WpfMath.Parsers
{
    public class WpfTeXFormulaParser
    {
        public static WpfTeXFormulaParser Instance { get; } = new WpfTeXFormulaParser();

        /// <summary>
        /// Any non-null text is accepted and kept unchanged, whereas the real parser reads the
        /// LaTeX and throws on a formula it cannot parse.
        /// </summary>
        public TexFormula Parse(string latex)
        {
            if (latex == null) throw new ArgumentNullException(nameof(latex));
            return new TexFormula(latex);
        }
    }
}

namespace WpfMath.Rendering
{
    public static class WpfTeXEnvironment
    {
        public static TexEnvironment Create(TexStyle style, double scale, string systemTextFontName, Brush foreground, Brush background) => new TexEnvironment(style, scale);
    }

    public static class WpfTeXFormulaExtensions
    {
        public static BitmapSource RenderToBitmap(this TexFormula formula, TexEnvironment environment, double scale, double x, double y, double dpi) =>
            throw new NotSupportedException("Rendering LaTeX needs WPF, which this stand-in does not provide.");
    }
}
