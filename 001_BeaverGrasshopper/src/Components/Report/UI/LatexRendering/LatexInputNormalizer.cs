/*
 * Cleans LaTeX text before rendering. Normalize trims the text, drops carriage returns and removes
 * line-break matches at both ends using LatexRegexCache patterns. SplitLines splits on the
 * line-break pattern and keeps only the trimmed, non-blank lines. Null or whitespace input gives
 * an empty string or an empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace BeaverGrasshopper.Components.Report.UI.LatexRendering;

internal static class LatexInputNormalizer
{
    public static string Normalize(string latex)
    {
        if (string.IsNullOrWhiteSpace(latex))
            return string.Empty;

        string normalized = latex
            .Trim()
            .Replace("\r", string.Empty);

        normalized = LatexRegexCache.LeadingLineBreaks.Replace(normalized, string.Empty);
        normalized = LatexRegexCache.TrailingLineBreaks.Replace(normalized, string.Empty);

        return normalized.Trim();
    }

    public static List<string> SplitLines(string latex)
    {
        if (string.IsNullOrWhiteSpace(latex))
            return new List<string>();

        return LatexRegexCache.LineBreak
            .Split(latex)
            .Select(line => line.Trim())
            .Where(line => !string.IsNullOrWhiteSpace(line))
            .ToList();
    }
}
