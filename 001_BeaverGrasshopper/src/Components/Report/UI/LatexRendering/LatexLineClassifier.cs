/*
 * Sorts single LaTeX lines into text, equation or legend lines and derives the data the layout
 * needs: an equation's layout role and a grouping key taken from its left-hand side. ClassifyLine
 * runs its tests in a fixed order, with the equation check before the legend check.
 * ClassifyEquationRole and ExtractGroupKey both take the kind that ClassifyLine returned. Most
 * helpers first strip \text, \mathrm and \operatorname blocks and spacing commands, so words
 * inside those blocks count neither as numbers nor as symbols.
 */
namespace BeaverGrasshopper.Components.Report.UI.LatexRendering
{
    internal static class LatexLineClassifier
    {
        public static LatexLineKind ClassifyLine(string latexLine)
        {
            // Null or blank input is treated as text rather than rejected.
            if (string.IsNullOrWhiteSpace(latexLine))
                return LatexLineKind.Text;

            string trimmed = latexLine.Trim();

            // A line wrapped entirely in \text{...} is text, even if it contains an equals sign.
            if (IsPlainTextLine(trimmed))
                return LatexLineKind.Text;

            // Example: "b = 200 mm" has a number on its right side and becomes an equation.
            // "f_{m,k} = \text{bending strength}" has nothing outside the text block, so it goes
            // on to the legend test.
            if (IsEquationResultOrFormulaLine(trimmed))
                return LatexLineKind.Equation;

            if (IsLegendDefinitionLine(trimmed))
                return LatexLineKind.Legend;

            // Without an equals sign, any text block or math token such as a subscript marks a
            // legend line. Anything left over ends up as an equation, including a line with an
            // empty right side such as "x =".
            if (!trimmed.Contains("=") &&
                trimmed.Contains("\\text{", System.StringComparison.Ordinal))
                return LatexLineKind.Legend;

            if (!trimmed.Contains("=") &&
                ContainsLatexMathToken(trimmed))
                return LatexLineKind.Legend;

            return LatexLineKind.Equation;
        }

        public static EquationLayoutRole ClassifyEquationRole(
            string latexLine,
            LatexLineKind kind)
        {
            // Text and legend lines have no equation role.
            if (kind != LatexLineKind.Equation)
                return EquationLayoutRole.None;

            // Only the first equals sign splits the line, so in "a = b = 5" the right side is "b =
            // 5".
            int equalsIndex = latexLine.IndexOf('=');

            if (equalsIndex < 0)
                return EquationLayoutRole.SymbolicFormula;

            string rhs = latexLine.Substring(equalsIndex + 1).Trim();

            // A lone number with an optional unit, such as "200\,\text{mm}", is a numeric result.
            // Letters left outside text blocks make a symbolic formula, e.g. "\frac{M}{W}".
            // Otherwise an operator or a number makes a numeric substitution, e.g. "\frac{12}{3}".
            if (IsNumericResultValue(rhs))
                return EquationLayoutRole.NumericResult;

            if (HasSymbolicContentOutsideTextBlocks(rhs))
                return EquationLayoutRole.SymbolicFormula;

            if (HasFormulaOperator(rhs))
                return EquationLayoutRole.NumericSubstitution;

            if (HasNumericContentOutsideTextBlocks(rhs))
                return EquationLayoutRole.NumericSubstitution;

            return EquationLayoutRole.SymbolicFormula;
        }

        public static string ExtractGroupKey(
            string latexLine,
            LatexLineKind kind)
        {
            if (string.IsNullOrWhiteSpace(latexLine))
                return string.Empty;

            // All text lines share one key and all legend lines share another. An equation's key
            // is its normalized left-hand side, or the whole line when there is no equals sign.
            if (kind == LatexLineKind.Text)
                return "__TEXT__";

            if (kind == LatexLineKind.Legend)
                return "__LEGEND__";

            string trimmed = latexLine.Trim();
            int equalsIndex = trimmed.IndexOf('=');

            string lhs = equalsIndex >= 0
                ? trimmed.Substring(0, equalsIndex)
                : trimmed;

            return NormalizeEquationGroupKey(lhs);
        }

        public static bool IsDimensionTextLine(string latexLine)
        {
            if (string.IsNullOrWhiteSpace(latexLine))
                return false;

            // Example: "\text{b = 200\,mm}" becomes "b = 200 mm" once the thin space turns into a
            // space, the braces are dropped and the \text command is replaced. It then matches
            // DimensionTextLine.
            string unwrapped = latexLine
                .Replace("\\,", " ")
                .Replace("{", string.Empty)
                .Replace("}", string.Empty);

            unwrapped = LatexRegexCache.TextCommand.Replace(unwrapped, " ");
            unwrapped = LatexRegexCache.WhiteSpace.Replace(unwrapped, " ").Trim();

            return LatexRegexCache.DimensionTextLine.IsMatch(unwrapped);
        }

        /// <summary>
        /// True when the right side has a number or a formula operator outside text blocks. Failing
        /// both, it is true only if a letter survives after units and known commands are removed.
        /// No equals sign or an empty right side gives false.
        /// </summary>
        private static bool IsEquationResultOrFormulaLine(string latexLine)
        {
            int equalsIndex = latexLine.IndexOf('=');

            if (equalsIndex < 0)
                return false;

            string rhs = latexLine.Substring(equalsIndex + 1).Trim();

            if (string.IsNullOrWhiteSpace(rhs))
                return false;

            if (!HasNumericContentOutsideTextBlocks(rhs) &&
                !HasFormulaOperator(rhs))
            {
                return HasSymbolicContentOutsideTextBlocks(rhs);
            }

            return true;
        }

        private static bool IsNumericResultValue(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;

            // Any formula operator rules out a plain result before the text is cleaned.
            if (HasFormulaOperator(value))
                return false;

            // Text blocks are removed before the match, so a unit written as \text{mm} is dropped
            // and "200\,\text{mm}" reduces to "200".
            string cleaned = RemoveTextLikeBlocks(value);

            cleaned = cleaned
                .Replace("{", string.Empty)
                .Replace("}", string.Empty)
                .Replace("\\,", " ")
                .Replace("\\;", " ")
                .Replace("\\:", " ")
                .Replace("\\!", string.Empty);

            cleaned = LatexRegexCache.WhiteSpace.Replace(cleaned, " ").Trim();

            return LatexRegexCache.NumericValueWithOptionalUnit.IsMatch(cleaned);
        }

        private static bool HasNumericContentOutsideTextBlocks(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;

            // Unlike IsNumericResultValue, this accepts a number anywhere in the value, so "2
            // \cdot 5" and "x + 3" both count.
            string cleaned = RemoveTextLikeBlocks(value);

            cleaned = cleaned
                .Replace("{", string.Empty)
                .Replace("}", string.Empty)
                .Replace("\\,", " ")
                .Replace("\\;", " ")
                .Replace("\\:", " ")
                .Replace("\\!", string.Empty);

            cleaned = LatexRegexCache.WhiteSpace.Replace(cleaned, " ").Trim();

            return LatexRegexCache.AnyNumericValue.IsMatch(cleaned);
        }

        private static bool HasFormulaOperator(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;

            return value.Contains("\\frac", System.StringComparison.Ordinal) ||
                   value.Contains("\\sqrt", System.StringComparison.Ordinal) ||
                   value.Contains("\\cdot", System.StringComparison.Ordinal) ||
                   value.Contains("\\times", System.StringComparison.Ordinal) ||
                   value.Contains("\\vert", System.StringComparison.Ordinal) ||
                   value.Contains("\\left", System.StringComparison.Ordinal) ||
                   value.Contains("\\right", System.StringComparison.Ordinal) ||
                   value.Contains("\\max", System.StringComparison.Ordinal) ||
                   value.Contains("\\min", System.StringComparison.Ordinal) ||
                   value.Contains("\\leq", System.StringComparison.Ordinal) ||
                   value.Contains("\\geq", System.StringComparison.Ordinal);
        }

        private static bool HasSymbolicContentOutsideTextBlocks(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;

            // Greek-letter commands count as symbols at once, before other commands are deleted.
            string cleaned = RemoveTextLikeBlocks(value);

            if (ContainsVariableLatexCommand(cleaned))
                return true;

            cleaned = RemoveKnownLatexCommands(cleaned);
            // Unit names are matched on word boundaries and ignoring case. A lone letter such as
            // "M", "N" or "s" is therefore removed like a unit before the letter test, so in
            // "\frac{M}{W}" only W is left to count.
            cleaned = LatexRegexCache.KnownUnits.Replace(cleaned, " ");

            cleaned = cleaned
                .Replace("{", string.Empty)
                .Replace("}", string.Empty);

            // Digits, punctuation, operators and the subscript and superscript marks are blanked.
            // Any Latin letter that remains marks symbolic content, including the letters of an
            // unlisted command.
            cleaned = LatexRegexCache.NonSymbolicFormulaChars.Replace(cleaned, " ");
            cleaned = LatexRegexCache.WhiteSpace.Replace(cleaned, " ").Trim();

            return LatexRegexCache.AnyLetter.IsMatch(cleaned);
        }

        private static bool ContainsVariableLatexCommand(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;

            return value.Contains("\\sigma", System.StringComparison.Ordinal) ||
                   value.Contains("\\lambda", System.StringComparison.Ordinal) ||
                   value.Contains("\\gamma", System.StringComparison.Ordinal) ||
                   value.Contains("\\tau", System.StringComparison.Ordinal) ||
                   value.Contains("\\eta", System.StringComparison.Ordinal) ||
                   value.Contains("\\beta", System.StringComparison.Ordinal) ||
                   value.Contains("\\alpha", System.StringComparison.Ordinal) ||
                   value.Contains("\\pi", System.StringComparison.Ordinal) ||
                   value.Contains("\\chi", System.StringComparison.Ordinal) ||
                   value.Contains("\\rho", System.StringComparison.Ordinal);
        }

        /// <summary>
        /// Strips the formula operators named in HasFormulaOperator and turns spacing commands into
        /// spaces. Other commands are left in place.
        /// </summary>
        private static string RemoveKnownLatexCommands(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;

            return value
                .Replace("\\frac", string.Empty)
                .Replace("\\sqrt", string.Empty)
                .Replace("\\cdot", string.Empty)
                .Replace("\\times", string.Empty)
                .Replace("\\left", string.Empty)
                .Replace("\\right", string.Empty)
                .Replace("\\vert", string.Empty)
                .Replace("\\max", string.Empty)
                .Replace("\\min", string.Empty)
                .Replace("\\leq", string.Empty)
                .Replace("\\geq", string.Empty)
                .Replace("\\,", " ")
                .Replace("\\;", " ")
                .Replace("\\:", " ")
                .Replace("\\!", string.Empty);
        }

        private static string RemoveTextLikeBlocks(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;

            string cleaned = value;

            // Each pattern matches only a block with no braces inside it, so "\text{a{b}}" is not
            // removed whole.
            cleaned = LatexRegexCache.TextBlock.Replace(cleaned, string.Empty);
            cleaned = LatexRegexCache.RomanBlock.Replace(cleaned, string.Empty);
            cleaned = LatexRegexCache.OperatorNameBlock.Replace(cleaned, string.Empty);

            return cleaned;
        }

        private static bool IsLegendDefinitionLine(string latexLine)
        {
            int equalsIndex = latexLine.IndexOf('=');

            if (equalsIndex < 0)
                return false;

            // Split at the first equals sign, and both sides must be non-empty.
            string lhs = latexLine.Substring(0, equalsIndex).Trim();
            string rhs = latexLine.Substring(equalsIndex + 1).Trim();

            if (string.IsNullOrWhiteSpace(lhs) ||
                string.IsNullOrWhiteSpace(rhs))
            {
                return false;
            }

            // The left side must look like a symbol, and any line the equation test accepts is
            // excluded. A legend's right side therefore has no number, operator or loose letter
            // outside text blocks.
            if (!IsSymbolLikeLeftHandSide(lhs))
                return false;

            if (IsEquationResultOrFormulaLine(latexLine))
                return false;

            if (rhs.StartsWith("\\text{", System.StringComparison.Ordinal))
                return true;

            // Example: "(\text{design value})" leaves "()" once the block is removed. That has no
            // math token and no number, so the line is a legend.
            if (rhs.Contains("\\text{", System.StringComparison.Ordinal))
            {
                string unwrapped = RemoveTextLikeBlocks(rhs).Trim();

                if (string.IsNullOrWhiteSpace(unwrapped))
                    return true;

                if (!ContainsLatexMathToken(unwrapped) &&
                    !LooksLikeNumericExpression(unwrapped))
                {
                    return true;
                }
            }

            // Last test, passed for example by "\mathrm{yield strength}", which yields two words
            // of at least two letters each.
            return LooksLikePlainEnglishDefinition(rhs);
        }

        private static bool IsSymbolLikeLeftHandSide(string lhs)
        {
            if (string.IsNullOrWhiteSpace(lhs))
                return false;

            // Whitespace is removed first, so "f_{m, k}" is tested as "f_{m,k}", which
            // IndexedLatinSymbol accepts. Any backslash command such as \sigma also qualifies.
            string value = LatexRegexCache.WhiteSpace.Replace(lhs.Trim(), string.Empty);

            if (LatexRegexCache.SingleLatinSymbol.IsMatch(value))
                return true;

            if (LatexRegexCache.IndexedLatinSymbol.IsMatch(value))
                return true;

            return ContainsLatexMathToken(value) ||
                   value.Contains("\\", System.StringComparison.Ordinal);
        }

        private static bool LooksLikePlainEnglishDefinition(string rhs)
        {
            if (string.IsNullOrWhiteSpace(rhs))
                return false;

            if (HasNumericContentOutsideTextBlocks(rhs))
                return false;

            if (HasFormulaOperator(rhs))
                return false;

            if (HasSymbolicContentOutsideTextBlocks(rhs))
                return false;

            // Here the contents of \text and \mathrm are kept rather than removed. Other commands
            // and punctuation are blanked, and at least two runs of two or more letters must
            // remain.
            string cleaned = rhs;

            cleaned = LatexRegexCache.TextBlockToContent.Replace(cleaned, "$1");
            cleaned = LatexRegexCache.RomanBlockToContent.Replace(cleaned, "$1");
            cleaned = LatexRegexCache.LatexCommand.Replace(cleaned, " ");
            cleaned = LatexRegexCache.NonTextDefinitionChars.Replace(cleaned, " ");
            cleaned = LatexRegexCache.WhiteSpace.Replace(cleaned, " ").Trim();

            var matches = LatexRegexCache.DefinitionWords.Matches(cleaned);

            return matches.Count >= 2;
        }

        private static bool LooksLikeNumericExpression(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;

            return HasNumericContentOutsideTextBlocks(value) ||
                   HasFormulaOperator(value);
        }

        private static bool IsPlainTextLine(string latexLine)
        {
            if (string.IsNullOrWhiteSpace(latexLine))
                return false;

            // The pattern is greedy, so "\text{a} = \text{b}" also counts as a single text line
            // because it starts with \text{ and ends with }.
            return LatexRegexCache.PlainTextLine.IsMatch(latexLine.Trim());
        }

        private static bool ContainsLatexMathToken(string latexLine)
        {
            if (string.IsNullOrWhiteSpace(latexLine))
                return false;

            // Underscores and carets count, so any subscripted or superscripted name is a math
            // token.
            return latexLine.Contains("_", System.StringComparison.Ordinal) ||
                   latexLine.Contains("^", System.StringComparison.Ordinal) ||
                   latexLine.Contains("\\frac", System.StringComparison.Ordinal) ||
                   latexLine.Contains("\\sigma", System.StringComparison.Ordinal) ||
                   latexLine.Contains("\\lambda", System.StringComparison.Ordinal) ||
                   latexLine.Contains("\\gamma", System.StringComparison.Ordinal) ||
                   latexLine.Contains("\\tau", System.StringComparison.Ordinal) ||
                   latexLine.Contains("\\eta", System.StringComparison.Ordinal) ||
                   latexLine.Contains("\\beta", System.StringComparison.Ordinal) ||
                   latexLine.Contains("\\alpha", System.StringComparison.Ordinal) ||
                   latexLine.Contains("\\sqrt", System.StringComparison.Ordinal) ||
                   latexLine.Contains("\\cdot", System.StringComparison.Ordinal);
        }

        /// <summary>
        /// Removes sizing and spacing commands, all whitespace and all braces, so "\sigma_{m, d}"
        /// and "\sigma_{m,d}" both give "\sigma_m,d" and land in the same group.
        /// </summary>
        private static string NormalizeEquationGroupKey(string lhs)
        {
            if (string.IsNullOrWhiteSpace(lhs))
                return string.Empty;

            string value = lhs.Trim();

            value = value
                .Replace("\\displaystyle", string.Empty)
                .Replace("\\textstyle", string.Empty)
                .Replace("\\left", string.Empty)
                .Replace("\\right", string.Empty)
                .Replace("\\,", string.Empty)
                .Replace("\\;", string.Empty)
                .Replace("\\:", string.Empty)
                .Replace("\\!", string.Empty);

            value = LatexRegexCache.WhiteSpace.Replace(value, string.Empty);

            value = value
                .Replace("{", string.Empty)
                .Replace("}", string.Empty);

            return value;
        }
    }
}
