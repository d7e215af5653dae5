/*
 * Immutable record of one rendered line: its LaTeX source, group key, kind, equation role and
 * bitmap, all set once in the constructor. LatexLayoutComposer reads these to choose the spacing
 * between neighbouring lines.
 */
namespace BeaverGrasshopper.Components.Report.UI.LatexRendering
{
    using System.Windows.Media.Imaging;

    internal sealed class RenderedLatexLine
    {
        public RenderedLatexLine(
            string latex,
            string groupKey,
            LatexLineKind kind,
            EquationLayoutRole equationRole,
            BitmapSource bitmap)
        {
            Latex = latex;
            GroupKey = groupKey;
            Kind = kind;
            EquationRole = equationRole;
            Bitmap = bitmap;
        }

        public string Latex { get; }

        public string GroupKey { get; }

        public LatexLineKind Kind { get; }

        public EquationLayoutRole EquationRole { get; }

        public BitmapSource Bitmap { get; }
    }
}
