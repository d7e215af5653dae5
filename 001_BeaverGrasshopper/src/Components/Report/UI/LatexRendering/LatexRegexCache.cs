/*
 * Holds the regular expressions the LaTeX classifier uses, each built once as a static readonly
 * compiled instance and shared by all callers. Matching on a shared Regex instance is thread-safe.
 */
namespace BeaverGrasshopper.Components.Report.UI.LatexRendering
{
    using System.Text.RegularExpressions;

    internal static class LatexRegexCache
    {
        /// <summary>
        /// In these three patterns, \\{2,} means two or more backslashes in a row. They find that
        /// sequence at the start, at the end, or anywhere in the text.
        /// </summary>
        public static readonly Regex LeadingLineBreaks =
            new Regex(@"^(\\{2,}\s*)+", RegexOptions.Compiled);

        public static readonly Regex TrailingLineBreaks =
            new Regex(@"(\s*\\{2,})+$", RegexOptions.Compiled);

        public static readonly Regex LineBreak =
            new Regex(@"\\{2,}", RegexOptions.Compiled);

        public static readonly Regex WhiteSpace =
            new Regex(@"\s+", RegexOptions.Compiled);

        public static readonly Regex AnyLetter =
            new Regex(@"[A-Za-z]", RegexOptions.Compiled);

        public static readonly Regex DefinitionWords =
            new Regex(@"[A-Za-z]{2,}", RegexOptions.Compiled);

        /// <summary>
        /// Matches only the command word and its trailing space, leaving the braces in place, so
        /// callers remove the braces themselves.
        /// </summary>
        public static readonly Regex TextCommand =
            new Regex(
                @"\\text\s*",
                RegexOptions.Compiled);

        /// <summary>
        /// The block patterns stop at the first closing brace and reject nested braces. The
        /// ToContent variants capture the inner text as group 1 for a "$1" replacement.
        /// </summary>
        public static readonly Regex TextBlock =
            new Regex(
                @"\\text\s*\{[^{}]*\}",
                RegexOptions.Compiled | RegexOptions.Singleline);

        public static readonly Regex RomanBlock =
            new Regex(
                @"\\mathrm\s*\{[^{}]*\}",
                RegexOptions.Compiled | RegexOptions.Singleline);

        public static readonly Regex OperatorNameBlock =
            new Regex(
                @"\\operatorname\s*\{[^{}]*\}",
                RegexOptions.Compiled | RegexOptions.Singleline);

        public static readonly Regex TextBlockToContent =
            new Regex(
                @"\\text\s*\{([^{}]*)\}",
                RegexOptions.Compiled | RegexOptions.Singleline);

        public static readonly Regex RomanBlockToContent =
            new Regex(
                @"\\mathrm\s*\{([^{}]*)\}",
                RegexOptions.Compiled | RegexOptions.Singleline);

        public static readonly Regex LatexCommand =
            new Regex(@"\\[a-zA-Z]+\s*", RegexOptions.Compiled);

        public static readonly Regex PlainTextLine =
            new Regex(
                @"^\\text\s*\{.*\}$",
                RegexOptions.Compiled | RegexOptions.Singleline);

        public static readonly Regex SingleLatinSymbol =
            new Regex(@"^[A-Za-z]$", RegexOptions.Compiled);

        /// <summary>
        /// Applied after whitespace is removed, this accepts "x", "fmk" or "f_{m,k}".
        /// </summary>
        public static readonly Regex IndexedLatinSymbol =
            new Regex(
                @"^[A-Za-z]+(_\{?[A-Za-z0-9,]+\}?)?$",
                RegexOptions.Compiled);

        /// <summary>
        /// Example: "12,5 kN/m" matches, with a comma decimal and a unit tail. "5 + 3" does not,
        /// since "+" cannot appear in the unit part.
        /// </summary>
        public static readonly Regex NumericValueWithOptionalUnit =
            new Regex(
                @"^[+-]?\d+([.,]\d+)?(\s*[A-Za-zµ°²³/%\-\.\*]+)?$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// The leading guard, neither letter nor digit, keeps the digits in names like "x2" or
        /// "x22" from counting as numbers.
        /// </summary>
        public static readonly Regex AnyNumericValue =
            new Regex(
                @"(^|[^A-Za-z0-9])[-+]?\d+([.,]\d+)?",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Characters blanked before the letter test for symbolic content. Backslashes and letters
        /// are kept.
        /// </summary>
        public static readonly Regex NonSymbolicFormulaChars =
            new Regex(
                @"[\d\.,\+\-\*/=\(\)\[\]\|_\^]",
                RegexOptions.Compiled);

        public static readonly Regex NonTextDefinitionChars =
            new Regex(
                @"[\{\}_\^\|\.,;:\+\*/\(\)\[\]=]",
                RegexOptions.Compiled);

        /// <summary>
        /// IgnoreCase makes "m" also match "M". The micro, degree and superscript signs match
        /// without word boundaries.
        /// </summary>
        public static readonly Regex KnownUnits =
            new Regex(
                @"\b(MPa|GPa|Pa|kPa|N|kN|MN|kNm|Nm|mm|cm|m|s|min|minute|minutes|h|kg)\b|[µ°²³]",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Accepts only b or h in either case, with an optional sign, an optional decimal part and
        /// an optional mm, cm or m.
        /// </summary>
        public static readonly Regex DimensionTextLine =
            new Regex(
                @"^(b|h)\s*=\s*[-+]?\d+([.,]\d+)?\s*(mm|cm|m)?$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);
    }
}
