/*
 * Turns a result info string of the form "prefix: TYPE | TERM" into report text by looking TERM up
 * in a fixed table of check names. ParseTokens does the splitting for all four public methods, so
 * they agree on what counts as type and term. Each table value holds a short criterion before '*'
 * and a longer description after it. The report uses the first half and GetDescription uses the
 * second.
 */
using System;
using System.Collections.Generic;
using Rhino.Commands;
using System.Linq;

namespace BeaverGrasshopper.Components.Report
{
    public static class FrameDesignCriteriaResolver
    {
        // Dictionary holding failure criteria mappings.
        private static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>
        {
            // Mapping for ULS checks.
            { "Tension (EC5 6.1.2)", "governed by Axial Forces * Tension along the grain acc. to EC5 6.1.2" },
            { "Compression (EC5 6.1.4)", "governed by Axial Forces * Compression along the grain acc. to EC5 6.1.4" },
            { "Bending (EC5 6.1.6)", "governed by Bending * Bending acc. to EC5 6.1.6" },
            { "Shear (EC5 6.1.7)", "governed by Shear or Torsion * Shear acc. to EC5 6.1.7" },
            { "Torsion (EC5 6.1.8)", "governed by Shear or Torsion * Torsion acc. to EC5 6.1.8" },
            { "Bending & Tension (EC5 6.2.3)", "governed by Axial Forces * Combined Bending and Tension acc. to EC5 6.2.3" },
            { "Bending & Compression (EC5 6.2.4)", "governed by Bending * Combined Bending and Compression acc. to EC5 6.2.4" },
            { "Bending & Compression B.YZ (EC5 6.3.2)", "governed by Axial Forces * Combined Bending and Compression with buckling about both axes acc. to EC5 6.3.2" },
            { "Bending & Compression B.LT (EC5 6.3.3)", "governed by Bending * Combined Bending and Compression with lateral torsional buckling acc. to EC5 6.3.3" },
            { "Shear or Torsion (STEP 1-8)", "governed by Shear or Torsion * Combined Torsion and Shear acc. to (STEP 1-8)" },

            // Mapping for SLS checks.
            { "Inst.", "governed by Short-term * Characteristic acc. to EC5 7.2" },
            { "Fin.", "governed by Long-term * Characteristic/Quasi-Permanent acc. to EC5 7.2" },
            { "NetFin.", "governed by Long-term * Quasi-Permanent acc. to EC5 7.2" }
        };

        // Parses the info string and returns the type followed by the short criterion text.
        public static string GetFailureCriteriaReport(string info)
        {
            // Split info into type and term.
            var (type, term) = ParseTokens(info);
            // Input that does not parse, such as a string without ':' or with too few '|' tokens,
            // is passed through unchanged.
            if (String.IsNullOrEmpty(type) || String.IsNullOrEmpty(term))
                return info;
            
            // Unknown term: return the type only.
            if (!Mapping.TryGetValue(term, out string mappedValue))
                return type;
            // If mapped value has an asterisk, split it and pick the first part only
            int asteriskIndex = mappedValue.IndexOf('*');
            if (asteriskIndex < 0)
                    return type + " " + mappedValue;
            // Split by asterisk and trim, pick first
            string modifiedTerm = mappedValue.Substring(0, asteriskIndex).Trim();
            // Example: "Ratio: ULS | Bending (EC5 6.1.6)" gives type "ULS" and mapped text
            // "governed by Bending * Bending acc. to EC5 6.1.6", so the result is "ULS governed by
            // Bending".
            return type + " " + modifiedTerm;
        }

        /// <summary>
        /// Returns the check name after the type, or null when the string does not parse; for SLS
        /// input this is the word after "SLS", such as "Fin.".
        /// </summary>
        public static string GetTermFailureCriteria(string info)
        {
            var (_, term) = ParseTokens(info);
            return term;
        }

        /// <summary>
        /// Returns "SLS", the first '|' token, or null when parsing fails.
        /// </summary>
        public static string GetTypeFailureCriteria(string info)
        {
            var (type, _) = ParseTokens(info);
            return type;
        }

        /// <summary>
        /// Returns the part of the table value after '*', so "Bending (EC5 6.1.6)" yields "Bending
        /// acc. to EC5 6.1.6"; a single space, not an empty string, is returned for a missing term,
        /// an unknown term or no '*'.
        /// </summary>
        public static string GetDescription(string info)
        {
            var (_, term) = ParseTokens(info);
            if (String.IsNullOrEmpty(term)) return " ";
            if (!Mapping.TryGetValue(term, out string mappedValue)) return " ";
            int index = mappedValue.IndexOf('*');
            if (index < 0) return " "; // no asterisk -> no description
            return mappedValue.Substring(index + 1).Trim();
        }

        // Common parser; handles both normal and SLS cases.
        private static (string, string) ParseTokens(string info)
        {
            var infoSegments = info.Split(':');
            if (infoSegments.Length < 2)
                return (null, null);

            // Only the text between the first and second ':' is used; any later segments are
            // ignored.
            string sectionContent = infoSegments[1].Trim();
            // Empty pieces from "||" or a trailing '|' are dropped, so later tokens shift left
            // instead of leaving gaps.
            string[] tokens = sectionContent.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            var trimmedTokens = tokens.Select(segment => segment.Trim()).ToArray();
            if (trimmedTokens.Length == 0)
                return (null, null);

            // Special case check: if the first token starts with "SLS", use only SLS.
            if (trimmedTokens[0].StartsWith("SLS", StringComparison.OrdinalIgnoreCase))
            {
                // For SLS the term sits in the same token, so "SLS Inst." gives ("SLS", "Inst.");
                // tokens after the first '|' are not read.
                var clauseParts = trimmedTokens[0].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (clauseParts.Length < 2)
                    return ("SLS", null);
                return ("SLS", clauseParts[1]);
            }

            // Non-SLS input needs both a type token and a term token.
            if (trimmedTokens.Length < 2)
                return (null, null);

            return (trimmedTokens[0], trimmedTokens[1]);
        }
    }

}
