/*
 * Fills LaTeX report templates for serviceability deflection checks by swapping fixed placeholder
 * tokens for formatted formula fragments. Each public method builds the fragments from already
 * formatted strings, pairs them with its tokens and passes them to SubstituteAll. No arithmetic
 * happens here; callers supply every number as text.
 */
using System;
using System.Collections.Generic;

namespace BeaverGrasshopper.Components.Report.Builder
{
    public static class BuilderLatexSLS
    {
        /// <summary>
        /// Each Replace runs on the output of the previous one, so a substituted value that itself
        /// contained a later token would be replaced again; tokens absent from the template leave
        /// it unchanged.
        /// </summary>
        private static string SubstituteAll(string template, Dictionary<string, string> placeholders)
        {
            foreach (var kvp in placeholders)
            {
                template = template.Replace(kvp.Key, kvp.Value);
            }
            return template;
        }

        public static string Characteristic(
            string template, 
            string deflectionLimit, 
            string dispSpanLine, 
            string spanLineLength, 
            string instLimit, 
            string ratio)
        {
            // Doubled braces emit literal LaTeX braces around the interpolated values, e.g.
            // spanLineLength "6.0" and instLimit "300" give \frac{6.0 \text{ m}}{300}; the divisor
            // carries no unit.
            string latex_num_winst_sub = $"\\frac{{{spanLineLength} \\text{{ m}}}}{{{instLimit}}}";
            string latex_num_winst_val = $"{deflectionLimit} \\text{{ mm}}";
            // The displacement sits inside absolute-value bars, so a negative deflection string
            // still reads as a magnitude over the limit.
            string latex_num_eta_sub = $"\\frac{{| {dispSpanLine}  \\text{{ mm}} |}}{{{deflectionLimit} \\text{{ mm}}}}";

            var placeholders = new Dictionary<string, string>
            {
                { @"{NUM_WINST_SUB}", latex_num_winst_sub },
                { @"{NUM_WINST_VAL}", latex_num_winst_val },
                { @"{NUM_ETA_SUB}", latex_num_eta_sub },
                { @"{NUM_ETA_VAL}", ratio }
            };

            // ratio is inserted verbatim, so its formatting is the caller's.
            return SubstituteAll(template, placeholders);
        }

        public static string Fin(
            string template, 
            string deflectionLimit, 
            string dispSpanLine, 
            string spanLineLength, 
            string finLimit, 
            string ratio)
        {
            string latex_num_fin_sub = $"\\frac{{{spanLineLength} \\text{{ m}}}}{{{finLimit}}}";
            string latex_num_fin_val = $"{deflectionLimit} \\text{{ mm}}";
            // The {NUM_ETA_*} tokens are shared with Characteristic and NetFin, so one template
            // section can serve all three checks.
            string latex_num_eta_sub = $"\\frac{{| {dispSpanLine}  \\text{{ mm}} |}}{{{deflectionLimit} \\text{{ mm}}}}";

            var placeholders = new Dictionary<string, string>
            {
                { @"{NUM_FIN_SUB}", latex_num_fin_sub },
                { @"{NUM_FIN_VAL}", latex_num_fin_val },
                { @"{NUM_ETA_SUB}", latex_num_eta_sub },
                { @"{NUM_ETA_VAL}", ratio }
            };

            return SubstituteAll(template, placeholders);
        }

        public static string NetFin(
            string template, 
            string deflectionLimit, 
            string dispSpanLine, 
            string spanLineLength, 
            string netFinLimit, 
            string wFin, 
            string preCamber, 
            string ratio)
        {
            // The net deflection is shown as wFin minus preCamber, while its result is taken from
            // dispSpanLine rather than computed.
            string latex_num_netfin_wc_sub = $"{wFin}\\,\\text{{mm}} - {preCamber}\\, \\text{{mm}}";
            string latex_num_netfin_wc_val = $"{dispSpanLine}\\, \\text{{mm}}";
            string latex_num_netfin_sub    = $"\\frac{{{spanLineLength} \\text{{ m}}}}{{{netFinLimit}}}";
            string latex_num_netfin_val    = $"{deflectionLimit} \\text{{ mm}}";
            string latex_num_eta_sub        = $"\\frac{{| {dispSpanLine} \\text{{ mm}} |}}{{{deflectionLimit}  \\text{{ mm}}}}";

            var placeholders = new Dictionary<string, string>
            {
                { @"{NUM_NETFIN_WC_SUB}", latex_num_netfin_wc_sub },
                { @"{NUM_NETFIN_WC_VAL}", latex_num_netfin_wc_val },
                { @"{NUM_NETFIN_SUB}", latex_num_netfin_sub },
                { @"{NUM_NETFIN_VAL}", latex_num_netfin_val },
                { @"{NUM_ETA_SUB}", latex_num_eta_sub },
                { @"{NUM_ETA_VAL}", ratio }
            };

            return SubstituteAll(template, placeholders);
        }
    }
}
