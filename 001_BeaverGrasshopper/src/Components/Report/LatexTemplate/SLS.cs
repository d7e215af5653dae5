/*
 * Maps each serviceability check option to a LaTeX template and a diagram image, and serves them
 * through two lookups. The dictionary is built once when the static class is first used, and both
 * methods read from it. GetLatexEquation returns only a template string. It picks the secondary or
 * primary text by a flag and falls back to a fixed message for unmapped options. GetLatexFormat
 * returns the whole entry, or null when the option has no entry, so the caller gets the text and
 * the diagram together.
 */
using System.Collections.Generic;
using Eto.Drawing;
using BeaverCore.Results;
using Rhino.UI;

namespace BeaverGrasshopper.Components.Report.LatexTemplate
{
    /// <summary>
    /// Holds no mutable state of its own, but the map's entries are reachable and changeable
    /// through GetLatexFormat.
    /// </summary>
    public static class SLS
    {
        /// <summary>
        /// One entry per SLS check. Each template keeps {NUM_..._SUB} and {NUM_..._VAL}
        /// placeholders for substituted expressions and computed values, which must be replaced
        /// before rendering. The QuasiPermanentAccEc5 entry adds the net-deflection step
        /// W_net,fin = W_fin - W_c. The verbatim strings keep the literal backslash runs as LaTeX
        /// line breaks.
        /// </summary>
        private static readonly Dictionary<SLSOptions, LatexFormat> Mapping = new Dictionary<SLSOptions, LatexFormat>
        {
            {
                SLSOptions.CharacteristicAccEc5,
                new LatexFormat
                {
                    PrimaryFormat = @"\\\\\\
                \text{SLS Characteristic (EC5 - 7.2)}\\\\\\\\\

                \text{(EC5, figure 7.1 - Components of deflection)}\\\\\\\\\\\\\\\\

                W_{inst,limit} = \frac{l}{W_{inst,limit}}\\\\\\
                W_{inst,limit} = {NUM_WINST_SUB}\\\\\\
                W_{inst,limit} = {NUM_WINST_VAL}\\\\\\\\\\\\\\\\\

                \eta = \frac{\left | W_{inst} \right |}{W_{inst,limit}}\\\\\\
                \eta = {NUM_ETA_SUB}\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio characteristic}\\\\
                W_{inst,limit} = \text{Limit value of deflection}\\\\
                W_{inst} = \text{Deflection}\\\\
                l = \text{Span line length}",
                    Diagram = Properties.Resources.DiagramWinst.ToEto()
                }
            },
            {
                SLSOptions.CharacteristicQuasiPermanentAccEc5,
                new LatexFormat
                {
                    PrimaryFormat = @"\\\\\\
                \text{SLS Characteristic/Quasi-Permanent (EC5 - 7.2)}\\\\\\\\\

                \text{(EC5, figure 7.1 - Components of deflection)}\\\\\\\\\\\\\\\\

                W_{fin,limit} = \frac{l}{W_{fin,limit}}\\\\\\
                W_{fin,limit} = {NUM_FIN_SUB}\\\\\\
                W_{fin,limit} = {NUM_FIN_VAL}\\\\\\\\\\\\\\\\\

                \eta = \frac{\left | W_{fin} \right |}{W_{fin,limit}}\\\\\\
                \eta = {NUM_ETA_SUB}\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio characteristic/quasi-permanent}\\\\
                W_{fin,limit} = \text{Limit value of deflection}\\\\
                W_{fin} = \text{Deflection}\\\\
                l = \text{Span line length}",
                    Diagram = Properties.Resources.DiagramWinst.ToEto()
                }
            },
            {
                SLSOptions.QuasiPermanentAccEc5,
                new LatexFormat
                {
                    PrimaryFormat = @"\\\\\\
                \text{SLS Quasi-Permanent (EC5 - 7.2)}\\\\\\\\\

                \text{(EC5, figure 7.1 - Components of deflection)}\\\\\\\\\\\\\\\\

                W_{net,fin} = W_{fin} - W_{c}\\\\
                W_{net,fin} = {NUM_NETFIN_WC_SUB}\\\\
                W_{net,fin} = {NUM_NETFIN_WC_VAL}\\\\\\\\\\\\\\\\\

                W_{net,fin,limit} = \frac{l}{W_{fin,limit}}\\\\\\
                W_{net,fin,limit} = {NUM_NETFIN_SUB}\\\\\\
                W_{net,fin,limit} = {NUM_NETFIN_VAL}\\\\\\\\\\\\\\\\\

                \eta = \frac{\left | W_{net,fin} \right |}{W_{net,fin,limit}}\\\\\\
                \eta = {NUM_ETA_SUB}\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio characteristic/quasi-permanent}\\\\
                W_{net,fin,limit} = \text{Limit value of deflection}\\\\
                W_{net,fin} = \text{Deflection}\\\\
                W_{c} = \text{Pre-camber}\\\\
                l = \text{Span line length}",
                    Diagram = Properties.Resources.DiagramNetFin.ToEto()
                }
            }
        };

        /// <summary>
        /// The returned text still contains its placeholders, and the caller must substitute them.
        /// For an option missing from the map, the result is the fixed message "No LaTeX equation
        /// available." rather than null, so callers cannot detect a miss by a null check.
        /// </summary>
        public static string GetLatexEquation(SLSOptions option, bool usePrimaryFormat)
        {
            // TryGetValue avoids the KeyNotFoundException an indexer would throw for an unmapped
            // option.
            if (Mapping.TryGetValue(option, out var value))
            {
                // An empty SecondaryFormat is treated the same as null, so the primary text is
                // used. None of the entries here set SecondaryFormat, so as built every lookup
                // returns PrimaryFormat whatever the flag.
                if (!usePrimaryFormat && !string.IsNullOrEmpty(value.SecondaryFormat)) return value.SecondaryFormat; //usePrimary is false and SecondaryFormat exists
                else return value.PrimaryFormat;
            }
            else return "No LaTeX equation available.";

        }
        /// <summary>
        /// Returns the shared instance held in the map, not a copy. Setting a property on it
        /// changes what every later lookup of that option sees, including GetLatexEquation.
        /// </summary>
        public static LatexFormat GetLatexFormat(SLSOptions option)
        {
            if (Mapping.TryGetValue(option, out var value))
            {
                return value;
            }
            else return null;
        }

        /// <summary>
        /// Plain holder pairing the two template texts with a diagram. It is public and nested, so
        /// callers refer to it as SLS.LatexFormat.
        /// </summary>
        public class LatexFormat
        {
            public string PrimaryFormat { get; set; }
            /// <summary>
            /// Optional alternative template, consulted only when GetLatexEquation is called with
            /// usePrimaryFormat false and this text is non-empty.
            /// </summary>
            public string SecondaryFormat { get; set; }
            /// <summary>
            /// Converted to an Eto image once, when the class is first initialised, and then shared
            /// by every caller; CharacteristicAccEc5 and CharacteristicQuasiPermanentAccEc5 use the same resource.
            /// </summary>
            public Image Diagram { get; set; }
        }
    }
}
