/*
 * Supplies the LaTeX text for ultimate-limit-state checks in a report. A static table maps each
 * supported ULSOptions value to one or two LaTeX templates, and GetLatexEquation returns one of
 * them. The table is built once, before the class is first used, and is only read afterwards, so
 * calls share no changing state and need no particular order. Templates come back with their
 * brace-wrapped tokens, such as {NUM_ETA_VAL}, still in place, because nothing here puts numbers
 * into them. An option with no entry gets a fixed plain-text message instead of a template.
 */
using System.Collections.Generic;
using BeaverCore.Results;

namespace BeaverGrasshopper.Components.Report.LatexTemplate
{
    /// <summary>
    /// Every template opens with LaTeX line breaks and a \text title, then works through the check,
    /// and ends with a legend of symbols. Most steps have three lines: a symbolic line, a {..._SUB}
    /// line for the expression with values put in, and a {..._VAL} line for its result. Some steps
    /// carry a single token instead, such as {NUM_SIGMA_MYD} in Bending or {NUM_FVD_SUB} in Shear.
    /// Every entry ends its working with \eta = {NUM_ETA_VAL}. Only the
    /// CompressionAndBending_634top texts use {KCRIT_CONDITION}, which takes the place of a formula
    /// line, and {KCRIT_VALUE}.
    /// </summary>
    public static class ULS
    {
        /// <summary>
        /// Returns the template for option, and usePrimaryFormat chooses between its two forms.
        /// Passing true always gives PrimaryFormat. Passing false gives SecondaryFormat only when
        /// the entry defines a non-empty one; otherwise it falls back to PrimaryFormat. For
        /// example, (ULSOptions.Shear, false) returns the Shear primary text, since Shear has no
        /// secondary. (ULSOptions.ShearAndTorsion, false) returns that entry's secondary, which
        /// leaves out the torsion lines. An unmapped option does not throw; it gets the message in
        /// the else branch. Every result is one of the fixed strings below, so a given option and
        /// flag always return the same string.
        /// </summary>
        public static string GetLatexEquation(ULSOptions option, bool usePrimaryFormat)
        {
            // TryGetValue does a single lookup and leaves format null when the key is missing, so
            // format is only used inside this branch. Any ULSOptions value that is not one of the
            // ten keys goes to the else branch. That includes enum members not listed in Mapping
            // and integers cast to the enum. Because ULSOptions is a value type, there is no null
            // key to guard against here.
            if (Mapping.TryGetValue(option, out LatexFormat format))
            {
                // string.IsNullOrEmpty treats a SecondaryFormat that was never set (null, as in
                // seven of the ten entries) the same as one set to an empty string. So neither can
                // be returned in place of real text. Only CompressionAndBending_634bot,
                // CompressionAndBending_634top and ShearAndTorsion define a secondary. The flag is
                // tested first, so the secondary is only inspected when the caller passed false.
                if (!usePrimaryFormat && !string.IsNullOrEmpty(format.SecondaryFormat)) return format.SecondaryFormat;

                // Reached when usePrimaryFormat is true, or when the entry has no usable
                // secondary. PrimaryFormat is returned without any check. An entry added to
                // Mapping without a primary would therefore make this method return null rather
                // than the fallback message below. All ten current entries set one.
                return format.PrimaryFormat;
            }
            else
            {
                // Plain text rather than LaTeX markup, returned for any option missing from
                // Mapping. It holds no brace tokens, so any token replacement run on the result
                // leaves it unchanged. Callers can only tell this case apart from a real template
                // by comparing the text.
                return "No LaTeX equation available.";
            }
        }

        /// <summary>
        /// Keyed by ULSOptions and filled by a collection initializer, which calls Add for each
        /// pair. A repeated key would therefore throw while the class initializes, and every later
        /// use of ULS would then fail with a TypeInitializationException. Each value is a verbatim
        /// string, so backslashes are literal: a run of six is three LaTeX \\ line breaks, and the
        /// source newlines and indentation become part of the text. The strings are not
        /// interpolated, so LaTeX braces and {NUM_...} tokens are plain characters; making one $@
        /// would require doubling every brace. Token names differ per entry, for example
        /// {NUM_FTD_SUB} in Tension and {NUM_CTD_SUB} in Compression.
        /// </summary>
        private static readonly Dictionary<ULSOptions, LatexFormat> Mapping = new Dictionary<ULSOptions, LatexFormat>
        {
            {
                ULSOptions.Tension, new LatexFormat
                {
                    PrimaryFormat =
                        @"\\\\\\
                \text{Tension along the grain (EC5 - 6.1.2)}\\\\\\\\\\
                \sigma_{t,0,d} \leq f_{t,0,d} \text{   | EC5, equation 6.1}\\\\\\\\\\\\

                \sigma_{t,0,d} = \frac{N_{d}}{A_{net}}\\\\\\
                \sigma_{t,0,d} = {NUM_SIGMA_SUB}\\\\\\
                \sigma_{t,0,d} = {NUM_SIGMA_VAL}\\\\\\\\\\\\\\\\

                f_{t,0,d} = \frac{K_{mod} \cdot f_{t,0,k}}{\gamma_{m}}\\\\\\
                f_{t,0,d} = {NUM_FTD_SUB}\\\\\\
                f_{t,0,d} = {NUM_FTD_VAL}\\\\\\\\\\\\\\\\

                \eta = \frac{\sigma_{t,0,d}}{f_{t,0,d}}\\\\\\
                \eta = {NUM_ETA_SUB}\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio}\\\\
                \sigma_{t,0,d} = \text{Design tensile stress}\\\\
                N_{d} = \text{Design axial load}\\\\
                A_{net} = \text{Net cross-sectional}\\\\
                f_{t,0,d} = \text{Design tensile strength}\\\\
                f_{t,0,k} = \text{Characteristic tensile strength (material)}\\\\
                K_{mod} = \text{Modification factor}"
                }
            },
            {
                ULSOptions.Compression, new LatexFormat
                {
                    PrimaryFormat =
                        @"\\\\\\
                \text{Compression along the grain (EC5 - 6.1.4)}\\\\\\\\\\
                \sigma_{c,0,d} \leq f_{c,0,d} \text{   | EC5, equation 6.2}\\\\\\\\\\\\

                \sigma_{c,0,d} = \frac{N_{d}}{A_{section}}\\\\\\
                \sigma_{c,0,d} = {NUM_SIGMA_SUB}\\\\\\
                \sigma_{c,0,d} = {NUM_SIGMA_VAL}\\\\\\\\\\\\\\\\

                f_{c,0,d} = K_{mod} \cdot \frac{f_{c,0,k}}{\gamma_{m}}\\\\\\
                f_{c,0,d} = {NUM_CTD_SUB}\\\\\\
                f_{c,0,d} = {NUM_CTD_VAL}\\\\\\\\\\\\\\\\

                \eta = \frac{\sigma_{c,0,d}}{f_{c,0,d}}\\\\\\
                \eta = {NUM_ETA_SUB}\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio}\\\\
                \sigma_{c,0,d} = \text{Design compressive stress}\\\\
                N_{d} = \text{Design axial load}\\\\
                A_{section} = \text{Cross-sectional}\\\\
                f_{c,0,d} = \text{Design compressive strength}\\\\
                f_{c,0,k} = \text{Characteristic compressive strength (material)}\\\\
                K_{mod} = \text{Modification factor}"
                }
            },
            {
                ULSOptions.Bending, new LatexFormat
                {
                    PrimaryFormat =
                        @"\\\\\\
                \text{Bending (EC5 - 6.1.6)}\\\\\\\\\\
                \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                \sigma_{m,y,d} ={NUM_SIGMA_MYD}\\\\\\\\\\\\\\\\

                \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                \sigma_{m,z,d} ={NUM_SIGMA_MZD}\\\\\\\\\\\\\\\\
                
                f_{m,d} = f_{m,y,d} = f_{m,z,d}\\\\
                f_{m,d} = K_{mod} \cdot \frac{f_{m,k}}{\gamma_{m}}\\\\\\
                f_{m,d} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                \eta_1 = \frac{\sigma_{m,y,d}}{f_{m,y,d}} + K_m \cdot \frac{\sigma_{m,z,d}}{f_{m,z,d}} \text{   | EC5, equation 6.11}\\\\\\
                \eta_1 = {NUM_ETA1_SUB}\\\\\\
                \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                \eta_2 = K_m \cdot \frac{\sigma_{m,y,d}}{f_{m,y,d}} + \frac{\sigma_{m,z,d}}{f_{m,z,d}} \text{   | EC5, equation 6.12}\\\\\\
                \eta_2 = {NUM_ETA2_SUB}\\\\\\
                \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                \eta = \max(\eta_1, \eta_2)\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio} \\\\
                M_{y,d} = \text{Design moment around y-axis} \\\\
                W_{y} = \text{Section modulus around y-axis} \\\\
                M_{z,d} = \text{Design moment around z-axis} \\\\
                W_{z} = \text{Section modulus around z-axis} \\\\
                f_{m,k} = \text{Characteristic bending strength} \\\\
                \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                f_{m,y,d} = \text{Design bending strength} \\\\
                f_{m,z,d} = \text{Design bending strength} \\\\
                \gamma_{m} = \text{Partial factor} \\\\
                K_{mod} = \text{Modification factor} \\\\
                K_m = \text{Redistribution factor}"
                }
            },
            {
                ULSOptions.Shear, new LatexFormat
                {
                    PrimaryFormat =
                        @"\\\\\\
                \text{Shear (EC5 - 6.1.7)}\\\\\\\\\\
                \tau_{max} = \frac{3V}{2 b_{ef} h}\\\\\\
                b_{ef} = k_{cr} \cdot b \text{   | EC5, equation 6.13a}\\\\\\
                \tau_{max} = \frac{3V}{2(k_{cr} b) h}\\\\\\\\\\\\\\\\

                \tau_{max,d,y} = \frac{3}{2} \cdot \frac{V_{y}}{k_{cr} \cdot A_{section}}\\\\\\
                \tau_{max,d,y} = {NUM_TAU1_SUB}\\\\\\
                \tau_{max,d,y} = {NUM_TAU1_VAL}\\\\\\\\\\\\\\\\

                \tau_{max,d,z} = \frac{3}{2} \cdot \frac{V_{z}}{k_{cr} \cdot A_{section}}\\\\\\
                \tau_{max,d,z} = {NUM_TAU2_SUB}\\\\\\
                \tau_{max,d,z} = {NUM_TAU2_VAL}\\\\\\\\\\\\\\\\

                f_{v,d} = K_{mod} \cdot \frac{f_{v,k}}{\gamma_{m}}\\\\\\
                f_{v,d} = {NUM_FVD_SUB}\\\\\\\\\\\\\\\\
                   
                \eta_1 = \frac{\tau_{max,d,y}}{f_{v,d}}\\\\\\
                \eta_1 = {NUM_ETA1_SUB}\\\\\\
                \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\
                 
                \eta_2 = \frac{\tau_{max,d,z}}{f_{v,d}}\\\\\\
                \eta_2 = {NUM_ETA2_SUB}\\\\\\
                \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                \eta = \max(\eta_1, \eta_2)\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio} \\\\
                \tau_{max,d,y} = \text{Maximum design shear stress in the y-direction} \\\\
                \tau_{max,d,z} = \text{Maximum design shear stress in the z-direction} \\\\ 
                A_{section} = \text{Cross-sectional area}\\\\
                V_{y} = \text{Shear force in the y-direction}\\\\
                V_{z} = \text{Shear force in the z-direction}\\\\
                k_{cr} = \text{Crack factor}\\\\
                f_{v,k} = \text{Characteristic shear strength}\\\\
                f_{v,d} = \text{Design shear strength}\\\\
                \gamma_{m} = \text{Partial factor} \\\\
                K_{mod} = \text{Modification factor}"
                }
            },
            {
                ULSOptions.Torsion, new LatexFormat
                {
                    PrimaryFormat =
                        @"\\\\\\
                \text{Torsion (EC5 - 6.1.8)}\\\\\\\\\\
                \tau_{tor,d} \leq k_{shape} f_{v,d}\text{   | EC5, equation 6.14}\\\\\\\\\\\\

                \tau_{tor,d} = \frac{M_{t}}{W_{t}}\\\\\\
                \tau_{tor,d} = {NUM_TAU_SUB}\\\\\\
                \tau_{tor,d} = {NUM_TAU_VAL}\\\\\\\\\\\\\\\\

                f_{v,d} = K_{mod} \cdot \frac{f_{v,k}}{\gamma_{m}}\\\\\\
                f_{v,d} = {NUM_FVD_SUB}\\\\\\
                f_{v,d} = {NUM_FVD_VAL}\\\\\\\\\\\\\\\\

                k_{shape} = \min(1 + 0.15 \cdot \frac{h}{b}, 2)\text{   | EC5, equation 6.15}\\\\\\
                k_{shape} = {NUM_KSH_SUB}\\\\\\
                k_{shape} = {NUM_KSH_VAL}\\\\\\\\\\\\\\\\

                \eta = \frac{\tau_{tor,d}}{k_{shape} \cdot f_{v,d}}\\\\\\
                \eta = {NUM_ETA_SUB}\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio}\\\\
                \tau_{tor,d} = \text{Design torsional stress}\\\\
                M_{t} = \text{Applied torsional moment }\\\\
                W_{t} = \text{Torsional section modulus}\\\\
                f_{v,d} = \text{Design shear strength}\\\\
                h = \text{Larger cross-sectional dimension}\\\\
                b = \text{Smaller cross-sectional dimension}\\\\
                \gamma_{m} = \text{Partial factor} \\\\
                K_{mod} = \text{Modification factor}"
                }
            },
            {
                ULSOptions.TensionAndBending, new LatexFormat
                {
                    PrimaryFormat =
                        @"\\\\\\
                \text{Combined bending and axial tension (EC5 - 6.2.3)}\\\\\\\\\\
                \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                \sigma_{m,y,d} ={NUM_SIGMAY_SUB}\\\\\\
                \sigma_{m,y,d} ={NUM_SIGMAY_VAL}\\\\\\\\\\\\\\\\

                \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                \sigma_{m,z,d} ={NUM_SIGMAZ_SUB}\\\\\\
                \sigma_{m,z,d} ={NUM_SIGMAZ_VAL}\\\\\\\\\\\\\\\\
                
                f_{m,d} = f_{m,y,d} = f_{m,z,d}\\\\
                f_{m,d} = K_{mod} \cdot \frac{f_{m,k}}{\gamma_{m}}\\\\\\
                f_{m,d} = {NUM_FMD_SUB}\\\\\\
                f_{m,d} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                \sigma_{t,0,d} = \frac{N_{d}}{A_{net}}\\\\\\
                \sigma_{t,0,d} = {NUM_SIGMAT_SUB}\\\\\\
                \sigma_{t,0,d} = {NUM_SIGMAT_VAL}\\\\\\\\\\\\\\\\

                f_{t,0,d} = \frac{K_{mod} \cdot f_{t,0,k}}{\gamma_{m}}\\\\\\
                f_{t,0,d} = {NUM_FTD_SUB}\\\\\\
                f_{t,0,d} = {NUM_FTD_VAL}\\\\\\\\\\\\\\\\

                \eta_1 = \frac{\sigma_{t,0,d}}{f_{t,0,d}} + \frac{\sigma_{m,y,d}}{f_{m,y,d}} + k_{m} \cdot \frac{\sigma_{m,z,d}}{f_{m,z,d}} \text{   | EC5, equation 6.17}\\\\\\
                \eta_1 = {NUM_ETA1_SUB}\\\\\\
                \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                \eta_2 = \frac{\sigma_{t,0,d}}{f_{t,0,d}} + k_{m} \cdot \frac{\sigma_{m,y,d}}{f_{m,y,d}} + \frac{\sigma_{m,z,d}}{f_{m,z,d}} \text{   | EC5, equation 6.18}\\\\\\
                \eta_2 = {NUM_ETA2_SUB}\\\\\\
                \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                \eta = \max(\eta_1, \eta_2)\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio} \\\\
                M_{y,d} = \text{Design moment around y-axis} \\\\
                W_{y} = \text{Section modulus around y-axis} \\\\
                M_{z,d} = \text{Design moment around z-axis} \\\\
                W_{z} = \text{Section modulus around z-axis} \\\\
                f_{m,k} = \text{Characteristic bending strength (material)} \\\\
                f_{t,0,k} = \text{Characteristic tensile strength (material)}\\\\
                \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                \sigma_{t,0,d} = \text{Design tensile stress}\\\\
                f_{m,y,d} = \text{Design bending strength in y-direction} \\\\
                f_{m,z,d} = \text{Design bending strength in z-direction} \\\\
                f_{t,0,d} = \text{Design tensile strength}\\\\
                K_m = \text{Redistribution factor}\\\\
                N_{d} = \text{Design axial load}\\\\
                A_{net} = \text{Net cross-sectional}\\\\
                \gamma_{m} = \text{Partial factor} \\\\
                K_{mod} = \text{Modification factor}"
                }
            },
            {
                ULSOptions.CompressionAndBending, new LatexFormat
                {
                    PrimaryFormat =
                        @"\\\\\\
                \text{Combined bending and axial compression (EC5 - 6.2.4)}\\\\\\\\\\
                \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                \sigma_{m,y,d} ={NUM_SIGMAY_SUB}\\\\\\
                \sigma_{m,y,d} ={NUM_SIGMAY_VAL}\\\\\\\\\\\\\\\\

                \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                \sigma_{m,z,d} ={NUM_SIGMAZ_SUB}\\\\\\
                \sigma_{m,z,d} ={NUM_SIGMAZ_VAL}\\\\\\\\\\\\\\\\
                
                f_{m,d} = f_{m,y,d} = f_{m,z,d}\\\\
                f_{m,d} = K_{mod} \cdot \frac{f_{m,k}}{\gamma_{m}}\\\\\\
                f_{m,d} = {NUM_FMD_SUB}\\\\\\
                f_{m,d} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                \sigma_{c,0,d} = \frac{N_{d}}{A_{section}}\\\\\\
                \sigma_{c,0,d} = {NUM_SIGMAC_SUB}\\\\\\
                \sigma_{c,0,d} = {NUM_SIGMAC_VAL}\\\\\\\\\\\\\\\\

                f_{c,0,d} = K_{mod} \cdot \frac{f_{c,0,k}}{\gamma_{m}}\\\\\\
                f_{c,0,d} = {NUM_FCD_SUB}\\\\\\
                f_{c,0,d} = {NUM_FCD_VAL}\\\\\\\\\\\\\\\\

                \eta_1 = \left( \frac{\sigma_{c,0,d}}{f_{c,0,d}} \right)^2 + \frac{\sigma_{m,y,d}}{f_{m,y,d}} + k_{m} \cdot \frac{\sigma_{m,z,d}}{f_{m,z,d}} \text{   | EC5, equation 6.19}\\\\\\
                \eta_1 = {NUM_ETA1_SUB}\\\\\\
                \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                \eta_2 = \left( \frac{\sigma_{c,0,d}}{f_{c,0,d}} \right)^2 + k_{m} \cdot \frac{\sigma_{m,y,d}}{f_{m,y,d}} + \frac{\sigma_{m,z,d}}{f_{m,z,d}} \text{   | EC5, equation 6.20}\\\\\\
                \eta_2 = {NUM_ETA2_SUB}\\\\\\
                \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                \eta = \max(\eta_1, \eta_2)\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio} \\\\
                M_{y,d} = \text{Design moment around y-axis} \\\\
                W_{y} = \text{Section modulus around y-axis} \\\\
                M_{z,d} = \text{Design moment around z-axis} \\\\
                W_{z} = \text{Section modulus around z-axis} \\\\
                f_{m,k} = \text{Characteristic bending strength (material)} \\\\
                f_{c,0,k} = \text{Characteristic compressive strength (material)}\\\\
                \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                \sigma_{c,0,d} = \text{Design compressive stress}\\\\
                f_{m,y,d} = \text{Design bending strength in y-direction} \\\\
                f_{m,z,d} = \text{Design bending strength in z-direction} \\\\
                f_{c,0,d} = \text{Design compressive strength}\\\\
                K_m = \text{Redistribution factor}\\\\
                N_{d} = \text{Design axial load}\\\\
                A_{section} = \text{Cross-sectional}\\\\
                \gamma_{m} = \text{Partial factor} \\\\
                K_{mod} = \text{Modification factor}"
                }
            },
            {
                ULSOptions.CompressionAndBending_634bot, new LatexFormat
                {
                    PrimaryFormat =
                        @"\\\\\\
                                  \text{Compression or combined compression and bending (EC5 - 6.3.2)}\\
                                  \text{Buckling about both axes considered}\\\\\\\\\\
                                  \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_SUB}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_SUB}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_VAL}\\\\\\\\\\\\\\\\
                
                                  f_{m,d} = f_{m,y,d} = f_{m,z,d}\\\\
                                  f_{m,d} = K_{mod} \cdot \frac{f_{m,k}}{\gamma_{m}}\\\\\\
                                  f_{m,d} = {NUM_FMD_SUB}\\\\\\
                                  f_{m,d} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{c,0,d} = \frac{N_{d}}{A_{section}}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_SUB}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_VAL}\\\\\\\\\\\\\\\\

                                  f_{c,0,d} = K_{mod} \cdot \frac{f_{c,0,k}}{\gamma_{m}}\\\\\\
                                  f_{c,0,d} = {NUM_FCD_SUB}\\\\\\
                                  f_{c,0,d} = {NUM_FCD_VAL}\\\\\\\\\\\\\\\\

                                  \lambda_{rel,y} = \frac{\lambda_{y}}{\pi} \sqrt{\frac{f_{c,0,k}}{E_{0,05}}} \text{     | EC5, equation 6.21}\\\\\\
                                  \lambda_{rel,y} = {NUM_LAMBDAY_SUB}\\\\\\
                                  \lambda_{rel,y} = {NUM_LAMBDAY_VAL}\\\\\\\\\\\\\\\\

                                  \lambda_{rel,z} = \frac{\lambda_{z}}{\pi} \sqrt{\frac{f_{c,0,k}}{E_{0,05}}} \text{     | EC5, equation 6.22}\\\\\\
                                  \lambda_{rel,z} = {NUM_LAMBDAZ_SUB}\\\\\\
                                  \lambda_{rel,z} = {NUM_LAMBDAZ_VAL}\\\\\\\\\\\\\\\\

                                  k_{y} = 0.5 \left(1 + \beta_{c} \left(\lambda_{rel,y} - 0.3\right) + \lambda_{rel,y}^2\right) \text{     | EC5, equation 6.27}\\\\\\
                                  k_{y} = {NUM_KY_SUB}\\\\\\
                                  k_{y} = {NUM_KY_VAL}\\\\\\\\\\\\\\\\

                                  k_{z} = 0.5 \left(1 + \beta_{c} \left(\lambda_{rel,z} - 0.3\right) + \lambda_{rel,z}^2\right) \text{     | EC5, equation 6.28}\\\\\\
                                  k_{z} = {NUM_KZ_SUB}\\\\\\
                                  k_{z} = {NUM_KZ_VAL}\\\\\\\\\\\\\\\\

                                  k_{c,y} = \frac{1}{k_{y} + \sqrt{k_{y}^2 - \lambda_{rel,y}^2}} \text{     | EC5, equation 6.25}\\\\\\
                                  k_{c,y} = {NUM_KCY_SUB}\\\\\\
                                  k_{c,y} = {NUM_KCY_VAL}\\\\\\\\\\\\\\\\

                                  k_{c,z} = \frac{1}{k_{z} + \sqrt{k_{z}^2 - \lambda_{rel,z}^2}} \text{     | EC5, equation 6.26}\\\\\\
                                  k_{c,z} = {NUM_KCZ_SUB}\\\\\\
                                  k_{c,z} = {NUM_KCZ_VAL}\\\\\\\\\\\\\\\\

                                  \eta_1 = \frac{\sigma_{c,0,d}}{k_{c,y} f_{c,0,d}} + \frac{\sigma_{m,y,d}}{f_{m,y,d}} + k_{m} \frac{\sigma_{m,z,d}}{f_{m,z,d}} \text{     | EC5, equation 6.23}\\\\\\
                                  \eta_1 = {NUM_ETA1_SUB}\\\\\\
                                  \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                                  \eta_2 = \frac{\sigma_{c,0,d}}{k_{c,z} f_{c,0,d}} + k_{m} \frac{\sigma_{m,y,d}}{f_{m,y,d}} + \frac{\sigma_{m,z,d}}{f_{m,z,d}} \text{     | EC5, equation 6.24}\\\\\\
                                  \eta_2 = {NUM_ETA2_SUB}\\\\\\
                                  \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \max(\eta_1, \eta_2)\\\\\\
                                  \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \text{Design ratio} \\\\
                                  M_{y,d} = \text{Design moment around y-axis} \\\\
                                  W_{y} = \text{Section modulus around y-axis} \\\\
                                  M_{z,d} = \text{Design moment around z-axis} \\\\
                                  W_{z} = \text{Section modulus around z-axis} \\\\
                                  f_{m,k} = \text{Characteristic bending strength (material)} \\\\
                                  f_{c,0,k} = \text{Characteristic compressive strength (material)}\\\\
                                  \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                                  \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                                  \sigma_{c,0,d} = \text{Design compressive stress}\\\\
                                  f_{m,y,d} = \text{Design bending strength in y-direction} \\\\
                                  f_{m,z,d} = \text{Design bending strength in z-direction} \\\\
                                  f_{c,0,d} = \text{Design compressive strength}\\\\
                                  \lambda_{rel,y} = \text{Relative slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{y} = \text{Slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{rel,z} = \text{Relative slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{z} = \text{Slenderness ratio corresponding to bending about the y-axis}\\\\
                                  E_{0,05} = \text{Fifth percentile(characteristic value) of modulus of elasticity}\\\\
                                  k_{y} \text{ or } k_{z} = \text{Instability factor}\\\\
                                  k_{c,y} \text{ or } k_{c,z} = \text{Instability factor}\\\\
                                  \beta_{c} = \text{Straightness factor}\\\\
                                  K_m = \text{Redistribution factor}\\\\
                                  N_{d} = \text{Design axial load}\\\\
                                  A_{section} = \text{Cross-sectional}\\\\
                                  \gamma_{m} = \text{Partial factor} \\\\
                                  K_{mod} = \text{Modification factor}",
                    SecondaryFormat =
                        @"\\\\\\
                                  \text{Compression or combined Compression and Bending - buckling about both axes considered (EC5 - 6.3.2)}\\\\\\\\\\
                                  \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_SUB}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_SUB}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_VAL}\\\\\\\\\\\\\\\\
                
                                  f_{m,d} = f_{m,y,d} = f_{m,z,d}\\\\
                                  f_{m,d} = K_{mod} \cdot \frac{f_{m,k}}{\gamma_{m}}\\\\\\
                                  f_{m,d} = {NUM_FMD_SUB}\\\\\\
                                  f_{m,d} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{c,0,d} = \frac{N_{d}}{A_{section}}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_SUB}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_VAL}\\\\\\\\\\\\\\\\

                                  f_{c,0,d} = K_{mod} \cdot \frac{f_{c,0,k}}{\gamma_{m}}\\\\\\
                                  f_{c,0,d} = {NUM_FCD_SUB}\\\\\\
                                  f_{c,0,d} = {NUM_FCD_VAL}\\\\\\\\\\\\\\\\

                                  \eta_1 = \left( \frac{\sigma_{c,0,d}}{f_{c,0,d}} \right)^2 + \frac{\sigma_{m,y,d}}{f_{m,y,d}} + k_{m} \cdot \frac{\sigma_{m,z,d}}{f_{m,z,d}} \text{   | EC5, equation 6.19}\\\\\\
                                  \eta_1 = {NUM_ETA1_SUB}\\\\\\
                                  \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                                  \eta_2 = \left( \frac{\sigma_{c,0,d}}{f_{c,0,d}} \right)^2 + k_{m} \cdot \frac{\sigma_{m,y,d}}{f_{m,y,d}} + \frac{\sigma_{m,z,d}}{f_{m,z,d}} \text{   | EC5, equation 6.20}\\\\\\
                                  \eta_2 = {NUM_ETA2_SUB}\\\\\\
                                  \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \max(\eta_1, \eta_2)\\\\\\
                                  \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \text{Design ratio} \\\\
                                  M_{y,d} = \text{Design moment around y-axis} \\\\
                                  W_{y} = \text{Section modulus around y-axis} \\\\
                                  M_{z,d} = \text{Design moment around z-axis} \\\\
                                  W_{z} = \text{Section modulus around z-axis} \\\\
                                  f_{m,k} = \text{Characteristic bending strength (material)} \\\\
                                  f_{c,0,k} = \text{Characteristic compressive strength (material)}\\\\
                                  \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                                  \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                                  \sigma_{c,0,d} = \text{Design compressive stress}\\\\
                                  f_{m,y,d} = \text{Design bending strength in y-direction} \\\\
                                  f_{m,z,d} = \text{Design bending strength in z-direction} \\\\
                                  f_{c,0,d} = \text{Design compressive strength}\\\\
                                  K_m = \text{Redistribution factor}\\\\
                                  N_{d} = \text{Design axial load}\\\\
                                  A_{section} = \text{Cross-sectional}\\\\
                                  \gamma_{m} = \text{Partial factor} \\\\
                                  K_{mod} = \text{Modification factor}"
                }
            },
            {
                ULSOptions.CompressionAndBending_634top, new LatexFormat
                {
                    PrimaryFormat =
                        @"\\\\\\
                                  \text{Bending or combined Bending and Compression (EC5 - 6.3.3)}\\
                                  \text{Lateral torsional buckling considered}\\\\\\\\\\
                                  \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_SUB}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_SUB}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_VAL}\\\\\\\\\\\\\\\\
                
                                  f_{m,d} = f_{m,y,d} = f_{m,z,d}\\\\
                                  f_{m,d} = K_{mod} \cdot \frac{f_{m,k}}{\gamma_{m}}\\\\\\
                                  f_{m,d} = {NUM_FMD_SUB}\\\\\\
                                  f_{m,d} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{c,0,d} = \frac{N_{d}}{A_{section}}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_SUB}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_VAL}\\\\\\\\\\\\\\\\

                                  f_{c,0,d} = K_{mod} \cdot \frac{f_{c,0,k}}{\gamma_{m}}\\\\\\
                                  f_{c,0,d} = {NUM_FCD_SUB}\\\\\\
                                  f_{c,0,d} = {NUM_FCD_VAL}\\\\\\\\\\\\\\\\

                                  \lambda_{rel,y} = \frac{\lambda_{y}}{\pi} \sqrt{\frac{f_{c,0,k}}{E_{0,05}}} \text{     | EC5, equation 6.21}\\\\\\
                                  \lambda_{rel,y} = {NUM_LAMBDAY_SUB}\\\\\\
                                  \lambda_{rel,y} = {NUM_LAMBDAY_VAL}\\\\\\\\\\\\\\\\

                                  \lambda_{rel,z} = \frac{\lambda_{z}}{\pi} \sqrt{\frac{f_{c,0,k}}{E_{0,05}}} \text{     | EC5, equation 6.22}\\\\\\
                                  \lambda_{rel,z} = {NUM_LAMBDAZ_SUB}\\\\\\
                                  \lambda_{rel,z} = {NUM_LAMBDAZ_VAL}\\\\\\\\\\\\\\\\

                                  k_{y} = 0.5 \left(1 + \beta_{c} \left(\lambda_{rel,y} - 0.3\right) + \lambda_{rel,y}^2\right) \text{     | EC5, equation 6.27}\\\\\\
                                  k_{y} = {NUM_KY_SUB}\\\\\\
                                  k_{y} = {NUM_KY_VAL}\\\\\\\\\\\\\\\\

                                  k_{z} = 0.5 \left(1 + \beta_{c} \left(\lambda_{rel,z} - 0.3\right) + \lambda_{rel,z}^2\right) \text{     | EC5, equation 6.28}\\\\\\
                                  k_{z} = {NUM_KZ_SUB}\\\\\\
                                  k_{z} = {NUM_KZ_VAL}\\\\\\\\\\\\\\\\

                                  k_{c,y} = \frac{1}{k_{y} + \sqrt{k_{y}^2 - \lambda_{rel,y}^2}} \text{     | EC5, equation 6.25}\\\\\\
                                  k_{c,y} = {NUM_KCY_SUB}\\\\\\
                                  k_{c,y} = {NUM_KCY_VAL}\\\\\\\\\\\\\\\\

                                  k_{c,z} = \frac{1}{k_{z} + \sqrt{k_{z}^2 - \lambda_{rel,z}^2}} \text{     | EC5, equation 6.26}\\\\\\
                                  k_{c,z} = {NUM_KCZ_SUB}\\\\\\
                                  k_{c,z} = {NUM_KCZ_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,crit,y} = \frac{\pi \cdot \sqrt{E_{0,05} \cdot I_{y} \cdot G_{05} \cdot I_{t}}}{L_{ef} \cdot W_{z}} \text{     | EC5, equation 6.31}\\\\\\
                                  \sigma_{m,crit,y} = {NUM_SCRITY_SUB}\\\\\\
                                  \sigma_{m,crit,y} = {NUM_SCRITY_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,crit,z} = \frac{\pi \cdot \sqrt{E_{0,05} \cdot I_{z} \cdot G_{05} \cdot I_{t}}}{L_{ef} \cdot W_{y}} \text{     | EC5, equation 6.31}\\\\\\
                                  \sigma_{m,crit,z} = {NUM_SCRITZ_SUB}\\\\\\
                                  \sigma_{m,crit,z} = {NUM_SCRITZ_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,crit} = \min(\sigma_{m,crit,y}, \sigma_{m,crit,z})\\\\
                                  \sigma_{m,crit} = {NUM_SCRIT_VAL}\\\\\\\\\\\\\\\\

                                  \lambda_{rel,m} = \sqrt{\frac{f_{m,k}}{\sigma_{m,crit}}} \text{     | EC5, equation 6.30}\\\\\\
                                  \lambda_{rel,m} = {NUM_LAMREL_SUB}\\\\\\
                                  \lambda_{rel,m} = {NUM_LAMREL_VAL}\\\\\\\\\\\\\\\\

                                   {KCRIT_CONDITION} \text{     | EC5, equation 6.34}\\\\\\
                                   k_{crit} = {KCRIT_VALUE}\\\\\\\\\\\\\\\\

                                  \eta_{1} =  \left( \frac{\sigma_{m,y,d}}{k_{crit} \cdot f_{m,d}} \right)^2 + \frac{\sigma_{c,0,d}}{k_{c,z} \cdot f_{c,0,d}} \text{     | EC5, equation 6.35}\\\\\\
                                  \eta_{1} = {NUM_ETA1_SUB}\\\\\\
                                  \eta_{1} = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                                  \eta_{2} = \left( \frac{\sigma_{m,z,d}}{k_{crit} \cdot f_{m,d}} \right)^2 + \frac{\sigma_{c,0,d}}{k_{c,y} \cdot f_{c,0,d}} \text{     | EC5, equation 6.35}\\\\\\
                                  \eta_{2} = {NUM_ETA2_SUB}\\\\\\
                                  \eta_{2} = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \max(\eta_{1}, \eta_{2})\\\\\\
                                  \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \text{Design ratio} \\\\
                                  M_{y,d} = \text{Design moment around y-axis} \\\\
                                  W_{y} = \text{Section modulus around y-axis} \\\\
                                  M_{z,d} = \text{Design moment around z-axis} \\\\
                                  W_{z} = \text{Section modulus around z-axis} \\\\
                                  f_{m,k} = \text{Characteristic bending strength (material)} \\\\
                                  f_{c,0,k} = \text{Characteristic compressive strength (material)}\\\\
                                  \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                                  \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                                  \sigma_{c,0,d} = \text{Design compressive stress}\\\\
                                  \sigma_{m,crit} = \text{Critical bending stress}\\\\
                                  f_{m,y,d} = \text{Design bending strength in y-direction} \\\\
                                  f_{m,z,d} = \text{Design bending strength in z-direction} \\\\
                                  f_{c,0,d} = \text{Design compressive strength}\\\\
                                  \lambda_{rel,y} = \text{Relative slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{y} = \text{Slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{rel,z} = \text{Relative slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{z} = \text{Slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{rel,m} = \text{Relative slenderness ratio}\\\\
                                  E_{0,05} = \text{Fifth percentile(characteristic value) of modulus of elasticity}\\\\
                                  G_{05} = \text{Shear modulus}\\\\
                                  I_{t} = \text{Torsional constant}\\\\
                                  I_{z} = \text{Moment of inertia}\\\\
                                  L_{ef} = \text{Equivalent member length}\\\\
                                  k_{y} \text{ or } k_{z} = \text{Instability factor}\\\\
                                  k_{c,y} \text{ or } k_{c,z} = \text{Instability factor}\\\\
                                  \beta_{c} = \text{Straightness factor}\\\\
                                  K_m = \text{Redistribution factor}\\\\
                                  k_{crit} = \text{Lateral buckling coefficient}\\\\
                                  N_{d} = \text{Design axial load}\\\\
                                  A_{section} = \text{Cross-sectional}\\\\
                                  \gamma_{m} = \text{Partial factor} \\\\
                                  K_{mod} = \text{Modification factor}",
                    SecondaryFormat =
                        @"\\\\\\
                                  \text{Bending or combined Bending and Compression (EC5 - 6.3.3)}\\
                                  \text{Lateral torsional buckling considered}\\\\\\
                                  \text{Flexural member without compression forces}\\\\\\\\\\

                                  \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_SUB}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_SUB}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_VAL}\\\\\\\\\\\\\\\\
                
                                  f_{m,d} = f_{m,y,d} = f_{m,z,d}\\\\
                                  f_{m,d} = K_{mod} \cdot \frac{f_{m,k}}{\gamma_{m}}\\\\\\
                                  f_{m,d} = {NUM_FMD_SUB}\\\\\\
                                  f_{m,d} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{c,0,d} = \frac{N_{d}}{A_{section}}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_SUB}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,crit,y} = \frac{\pi \cdot \sqrt{E_{0,05} \cdot I_{y} \cdot G_{05} \cdot I_{t}}}{L_{ef} \cdot W_{z}} \text{     | EC5, equation 6.31}\\\\\\
                                  \sigma_{m,crit,y} = {NUM_SCRITY_SUB}\\\\\\
                                  \sigma_{m,crit,y} = {NUM_SCRITY_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,crit,z} = \frac{\pi \cdot \sqrt{E_{0,05} \cdot I_{z} \cdot G_{05} \cdot I_{t}}}{L_{ef} \cdot W_{y}} \text{     | EC5, equation 6.31}\\\\\\
                                  \sigma_{m,crit,z} = {NUM_SCRITZ_SUB}\\\\\\
                                  \sigma_{m,crit,z} = {NUM_SCRITZ_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,crit} = \min(\sigma_{m,crit,y}, \sigma_{m,crit,z})\\\\
                                  \sigma_{m,crit} = {NUM_SCRIT_VAL}\\\\\\\\\\\\\\\\

                                  \lambda_{rel,m} = \sqrt{\frac{f_{m,k}}{\sigma_{m,crit}}} \text{     | EC5, equation 6.30}\\\\\\
                                  \lambda_{rel,m} = {NUM_LAMREL_SUB}\\\\\\
                                  \lambda_{rel,m} = {NUM_LAMREL_VAL}\\\\\\\\\\\\\\\\

                                   {KCRIT_CONDITION} \text{     | EC5, equation 6.34}\\\\\\
                                   k_{crit} = {KCRIT_VALUE}\\\\\\\\\\\\\\\\

                                  \eta_{1} = \frac{\sigma_{m,y,d}}{k_{crit} \cdot f_{m,d}} \text{     | EC5, equation 6.33}\\\\\\
                                  \eta_{1} = {NUM_ETA1_SUB}\\\\\\
                                  \eta_{1} = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                                  \eta_{2} = \frac{\sigma_{m,z,d}}{k_{crit} \cdot f_{m,d}} \text{     | EC5, equation 6.33}\\\\\\
                                  \eta_{2} = {NUM_ETA2_SUB}\\\\\\
                                  \eta_{2} = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \max(\eta_{1}, \eta_{2})\\\\\\
                                  \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \text{Design ratio} \\\\
                                  M_{y,d} = \text{Design moment around y-axis} \\\\
                                  W_{y} = \text{Section modulus around y-axis} \\\\
                                  M_{z,d} = \text{Design moment around z-axis} \\\\
                                  W_{z} = \text{Section modulus around z-axis} \\\\
                                  f_{m,k} = \text{Characteristic bending strength (material)} \\\\
                                  f_{c,0,k} = \text{Characteristic compressive strength (material)}\\\\
                                  \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                                  \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                                  \sigma_{c,0,d} = \text{Design compressive stress}\\\\
                                  \sigma_{m,crit} = \text{Critical bending stress}\\\\
                                  f_{m,y,d} = \text{Design bending strength in y-direction} \\\\
                                  f_{m,z,d} = \text{Design bending strength in z-direction} \\\\
                                  f_{c,0,d} = \text{Design compressive strength}\\\\
                                  \lambda_{rel,y} = \text{Relative slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{y} = \text{Slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{rel,z} = \text{Relative slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{z} = \text{Slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{rel,m} = \text{Relative slenderness ratio}\\\\
                                  E_{0,05} = \text{Fifth percentile(characteristic value) of modulus of elasticity}\\\\
                                  G_{05} = \text{Shear modulus}\\\\
                                  I_{t} = \text{Torsional constant}\\\\
                                  I_{z} = \text{Moment of inertia}\\\\
                                  L_{ef} = \text{Equivalent member length}\\\\
                                  k_{y} \text{ or } k_{z} = \text{Instability factor}\\\\
                                  k_{c,y} \text{ or } k_{c,z} = \text{Instability factor}\\\\
                                  \beta_{c} = \text{Straightness factor}\\\\
                                  K_m = \text{Redistribution factor}\\\\
                                  k_{crit} = \text{Lateral buckling coefficient}\\\\
                                  N_{d} = \text{Design axial load}\\\\
                                  A_{section} = \text{Cross-sectional}\\\\
                                  \gamma_{m} = \text{Partial factor} \\\\
                                  K_{mod} = \text{Modification factor}"
                }
            },
            {
                ULSOptions.ShearAndTorsion, new LatexFormat
                {
                    PrimaryFormat =
                        @"\\\\\\
                                   \text{Torsion and Shear}\\\\\\\\\\
                                   \tau_{max} = \frac{3V}{2 b_{ef} h}\\\\\\
                                   b_{ef} = k_{cr} \cdot b \text{   | EC5, equation 6.13a}\\\\\\
                                   \tau_{max} = \frac{3V}{2(k_{cr} b) h}\\\\\\\\\\\\\\\\

                                   \tau_{max,d,y} = \frac{3}{2} \cdot \frac{V_{y}}{k_{cr} \cdot A_{section}}\\\\\\
                                   \tau_{max,d,y} = {NUM_TAU1_SUB}\\\\\\
                                   \tau_{max,d,y} = {NUM_TAU1_VAL}\\\\\\\\\\\\\\\\

                                   \tau_{max,d,z} = \frac{3}{2} \cdot \frac{V_{z}}{k_{cr} \cdot A_{section}}\\\\\\
                                   \tau_{max,d,z} = {NUM_TAU2_SUB}\\\\\\
                                   \tau_{max,d,z} = {NUM_TAU2_VAL}\\\\\\\\\\\\\\\\

                                   f_{v,d} = K_{mod} \cdot \frac{f_{v,k}}{\gamma_{m}}\\\\\\
                                   f_{v,d} = {NUM_FVD_SUB}\\\\\\\\\\\\\\\\

                                   \tau_{tor,d} \leq k_{shape} f_{v,d}\text{   | EC5, equation 6.14}\\\\\\
                                   \tau_{tor,d} = \frac{M_{t}}{W_{t}}\\\\\\
                                   \tau_{tor,d} = {NUM_TAU_SUB}\\\\\\
                                   \tau_{tor,d} = {NUM_TAU_VAL}\\\\\\\\\\\\\\\\
                                   
                                   k_{shape} = \min(1 + 0.15 \cdot \frac{h}{b}, 2)\text{   | EC5, equation 6.15}\\\\\\
                                   k_{shape} = {NUM_KSH_SUB}\\\\\\
                                   k_{shape} = {NUM_KSH_VAL}\\\\\\\\\\\\\\\\

                                   \eta_{shear,y} = \frac{\tau_{max,d,y}}{f_{v,d}}\\\\\\
                                   \eta_{shear,y} = {NUM_SHEARY_SUB}\\\\\\
                                   \eta_{shear,y} = {NUM_SHEARY_VAL}\\\\\\\\\\\\\\\\
                 
                                   \eta_{shear,z} = \frac{\tau_{max,d,z}}{f_{v,d}}\\\\\\
                                   \eta_{shear,z} = {NUM_SHEARZ_SUB}\\\\\\
                                   \eta_{shear,z} = {NUM_SHEARZ_VAL}\\\\\\\\\\\\\\\\

                                   \eta_{tor} = \frac{\tau_{tor,d}}{k_{shape} \cdot f_{v,d}}\\\\\\
                                   \eta_{tor} = {NUM_TOR_SUB}\\\\\\
                                   \eta_{tor} = {NUM_TOR_VAL}\\\\\\\\\\\\\\\\

                                   \eta = \max(\eta_{shear,y}^2 + \eta_{tor}, \eta_{shear,z}^2 + \eta_{tor})\\\\\\
                                   \eta = {NUM_ETA_SUB}\\\\\\
                                   \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                                   \eta = \text{Design ratio} \\\\
                                   \tau_{max,d,y} = \text{Maximum design shear stress in the y-direction} \\\\
                                   \tau_{max,d,z} = \text{Maximum design shear stress in the z-direction} \\\\ 
                                   A_{section} = \text{Cross-sectional area}\\\\
                                   V_{y} = \text{Shear force in the y-direction}\\\\
                                   V_{z} = \text{Shear force in the z-direction}\\\\
                                   k_{cr} = \text{Crack factor}\\\\
                                   f_{v,k} = \text{Characteristic shear strength}\\\\
                                   f_{v,d} = \text{Design shear strength}\\\\
                                   \gamma_{m} = \text{Partial factor} \\\\
                                   K_{mod} = \text{Modification factor}",
                    SecondaryFormat =
                        @"\\\\\\
                                   \text{Torsion and Shear}\\\\\\\\\\
                                   \tau_{max} = \frac{3V}{2 b_{ef} h}\\\\\\
                                   b_{ef} = k_{cr} \cdot b \text{   | EC5, equation 6.13a}\\\\\\
                                   \tau_{max} = \frac{3V}{2(k_{cr} b) h}\\\\\\\\\\\\\\\\

                                   \tau_{max,d,y} = \frac{3}{2} \cdot \frac{V_{y}}{k_{cr} \cdot A_{section}}\\\\\\
                                   \tau_{max,d,y} = {NUM_TAU1_SUB}\\\\\\
                                   \tau_{max,d,y} = {NUM_TAU1_VAL}\\\\\\\\\\\\\\\\

                                   \tau_{max,d,z} = \frac{3}{2} \cdot \frac{V_{z}}{k_{cr} \cdot A_{section}}\\\\\\
                                   \tau_{max,d,z} = {NUM_TAU2_SUB}\\\\\\
                                   \tau_{max,d,z} = {NUM_TAU2_VAL}\\\\\\\\\\\\\\\\

                                   f_{v,d} = K_{mod} \cdot \frac{f_{v,k}}{\gamma_{m}}\\\\\\
                                   f_{v,d} = {NUM_FVD_SUB}\\\\\\\\\\\\\\\\
                   
                                   \eta_1 = \frac{\tau_{max,d,y}}{f_{v,d}}\\\\\\
                                   \eta_1 = {NUM_ETA1_SUB}\\\\\\
                                   \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\
                 
                                   \eta_2 = \frac{\tau_{max,d,z}}{f_{v,d}}\\\\\\
                                   \eta_2 = {NUM_ETA2_SUB}\\\\\\
                                   \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                                   \eta = \max(\eta_1, \eta_2)\\\\\\
                                   \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                                   \eta = \text{Design ratio} \\\\
                                   \tau_{max,d,y} = \text{Maximum design shear stress in the y-direction} \\\\
                                   \tau_{max,d,z} = \text{Maximum design shear stress in the z-direction} \\\\ 
                                   A_{section} = \text{Cross-sectional area}\\\\
                                   V_{y} = \text{Shear force in the y-direction}\\\\
                                   V_{z} = \text{Shear force in the z-direction}\\\\
                                   k_{cr} = \text{Crack factor}\\\\
                                   f_{v,k} = \text{Characteristic shear strength}\\\\
                                   f_{v,d} = \text{Design shear strength}\\\\
                                   \gamma_{m} = \text{Partial factor} \\\\
                                   K_{mod} = \text{Modification factor}"
                }
            }
        };

        /// <summary>
        /// Pairs the two text forms for one option. Both are plain auto-properties with no
        /// validation. GetLatexEquation treats a null or empty SecondaryFormat as absent, but
        /// returns PrimaryFormat exactly as stored. The class is private and nested, so only code
        /// inside ULS can create it, and the Mapping initializer is where all instances come from.
        /// Instances are never modified after that initializer runs.
        /// </summary>
        private class LatexFormat
        {
            /// <summary>
            /// Returned whenever usePrimaryFormat is true, and also whenever the entry has no
            /// secondary. In the three entries that have both forms, this is the fuller text.
            /// ShearAndTorsion's primary adds the torsional stress, k_shape and the combined ratio
            /// max(eta_shear,y^2 + eta_tor, eta_shear,z^2 + eta_tor).
            /// CompressionAndBending_634bot's primary adds the slenderness and k_c steps.
            /// CompressionAndBending_634top's primary adds the compression strength and k_c steps
            /// to its k_crit working.
            /// </summary>
            public string PrimaryFormat { get; set; }

            /// <summary>
            /// Returned only when usePrimaryFormat is false and this value is non-empty. The
            /// entries that set it use a shorter text. For CompressionAndBending_634bot it uses the
            /// squared-compression ratios labelled 6.19 and 6.20, without slenderness or k_c
            /// factors. For CompressionAndBending_634top it drops the compression strength,
            /// slenderness and k_c lines and keeps only the k_crit bending ratios labelled 6.33.
            /// For ShearAndTorsion it shows the shear ratios alone, with eta = max(eta1, eta2).
            /// </summary>
            public string SecondaryFormat { get; set; }
        }
    }
}
