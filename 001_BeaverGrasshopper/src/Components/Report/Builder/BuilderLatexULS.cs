/*
 * Fills a caller-supplied LaTeX template with the text of member checks whose numbers the caller
 * has already turned into strings. Each public method handles one check. It builds short LaTeX
 * fragments from its arguments and pairs each fragment with a token such as {NUM_ETA_VAL} in a
 * dictionary. It then passes the template and the dictionary to SubstituteAll, which replaces
 * every occurrence of each token. No arithmetic happens here: results such as ratio, eta1 or kcy
 * are printed as given, and units are only labels. A template must use the token set of the method
 * it is given to, because unknown tokens stay in the output and unused entries are ignored.
 */
using System;
using System.Collections.Generic;

namespace BeaverGrasshopper.Components.Report.Builder
{
    /// <summary>
    /// Holds no fields, so each call depends only on its arguments. In the verbatim interpolated
    /// strings below, a doubled brace prints one literal LaTeX brace and a single brace inserts an
    /// argument. So {{{x}}} prints the value of x inside a LaTeX group.
    /// </summary>
    public static class BuilderLatexULS
    {
        // Helper method to substitute all placeholders
        private static string SubstituteAll(string template, Dictionary<string, string> placeholders)
        {
            // Replacements run one key after another on the growing result. A value that itself
            // contained another entry's token would be rewritten when that token's turn came. The
            // result therefore does not depend on the dictionary's enumeration order only while no
            // argument text contains a token.
            foreach (var placeholder in placeholders)
            {
                // string.Replace matches ordinally and swaps every occurrence. A token absent from
                // the template leaves it unchanged, and a null value removes the token.
                template = template.Replace(placeholder.Key, placeholder.Value);
            }
            // A null template throws at the first Replace. With an empty dictionary the loop never
            // runs and the template, even null, is returned as is.
            return template;
        }

        /// <summary>
        /// Fills the tension check. It prints the stress as Nd over the cross-section area, the
        /// design strength as kmod·ft0k/ym, and the utilisation as |σ|/ft0d. Each _SUB token gets
        /// the formula with the input numbers and each _VAL token the caller's result. Example: nd
        /// "12.5" and croSec "100" make NUM_SIGMA_SUB read \frac{12.5\,\text{kN}}{100\,\text{cm²}}.
        /// </summary>
        public static string Tension(
            string template,
            string nd, string croSec, string ym, string sigN, string ft0k, string ft0d, string kmod, string ratio)
        {
            string numSigma = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
            string numSigmaVal = $@"{sigN}\,\text{{MPa}}";
            // Here kmod sits inside the numerator. Compression prints the same product as kmod
            // times a fraction instead; the two layouts are equivalent.
            string numFtd = $@"\frac{{{kmod} \cdot {ft0k}\,\text{{MPa}}}}{{{ym}}}";
            string numFtdVal = $@"{ft0d}\,\text{{MPa}}";
            // Only the stress is wrapped in \vert, so the printed utilisation is the absolute
            // stress over the strength.
            string numEta = $@"\frac{{\vert{sigN}\,\text{{MPa}}\vert}}{{{ft0d}\,\text{{MPa}}}}";
            // Interpolating ratio alone gives the same text, except that a null ratio becomes an
            // empty string instead of removing the token.
            string numEtaVal = $"{ratio}";

            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_SIGMA_SUB}"] = numSigma,
                ["{NUM_SIGMA_VAL}"] = numSigmaVal,
                ["{NUM_FTD_SUB}"] = numFtd,
                ["{NUM_FTD_VAL}"] = numFtdVal,
                ["{NUM_ETA_SUB}"] = numEta,
                ["{NUM_ETA_VAL}"] = numEtaVal
            };

            return SubstituteAll(template, placeholders);
        }

        /// <summary>
        /// Fills the compression check with the same token layout as Tension, using CTD tokens for
        /// the strength kmod·fc0k/ym and the utilisation |σ|/fc0d. The stress and utilisation
        /// values are printed as the caller passed them.
        /// </summary>
        public static string Compression(
            string template,
            string nd, string croSec, string ym, string sigN, string fc0k, string fc0d, string kmod, string ratio)
        {
            string numSigma = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
            string numSigmaVal = $@"{sigN}\,\text{{MPa}}";
            // With kmod "0.8", fc0k "21" and ym "1.3" this prints 0.8 \cdot
            // \frac{21\,\text{MPa}}{1.3}, with ym shown without a unit.
            string numCtd = $@"{kmod} \cdot \frac{{{fc0k}\,\text{{MPa}}}}{{{ym}}}";
            string numCtdVal = $@"{fc0d}\,\text{{MPa}}";
            string numEta = $@"\frac{{\vert {sigN}\,\text{{MPa}} \vert}}{{{fc0d}\,\text{{MPa}}}}";
            string numEtaVal = $"{ratio}";

            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_SIGMA_SUB}"] = numSigma,
                ["{NUM_SIGMA_VAL}"] = numSigmaVal,
                ["{NUM_CTD_SUB}"] = numCtd,
                ["{NUM_CTD_VAL}"] = numCtdVal,
                ["{NUM_ETA_SUB}"] = numEta,
                ["{NUM_ETA_VAL}"] = numEtaVal
            };

            return SubstituteAll(template, placeholders);
        }

        /// <summary>
        /// Fills the biaxial bending check. The two utilisation formulas differ only in where km
        /// sits: eta1 puts it on the z-axis term and eta2 on the y-axis term. Each term is a stress
        /// over fmd between absolute bars. eta1, eta2 and ratio go into the template unchanged.
        /// Here the two stress formulas have no matching value tokens.
        /// </summary>
        public static string Bending(
          string template,
          string sigMy, string sigMz, string fmd, string km, string eta1, string eta2,
          string myd, string wy, string mzd, string wz, string kmod, string fmk, string ym, string ratio)
        {
            // \left| and \right| size the bars to the fraction. With km "0.7" the second term
            // reads 0.7\cdot\left|\frac{...}{...}\right|.
            string numEta1 = $@"\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + {km}\cdot\left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
            string numEta2 = $@"{km}\cdot\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + \left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
            // The y moment prints with its sign, while the z moment on the next line is wrapped in
            // \vert.
            string numSigmaMyd = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
            string numSigmaMzd = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
            string numFmdVal = $@"{kmod}\cdot \frac{{{fmk}\,\text{{MPa}}}}{{{ym}}}";

            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_ETA1_SUB}"] = numEta1,
                ["{NUM_ETA1_VAL}"] = eta1,
                ["{NUM_ETA2_SUB}"] = numEta2,
                ["{NUM_ETA2_VAL}"] = eta2,
                ["{NUM_SIGMA_MYD}"] = numSigmaMyd,
                ["{NUM_SIGMA_MZD}"] = numSigmaMzd,
                ["{NUM_FMD_VAL}"] = numFmdVal,
                ["{NUM_ETA_VAL}"] = ratio
            };

            return SubstituteAll(template, placeholders);
        }

        /// <summary>
        /// Fills the shear check with one stress per axis, each printed as 3/2·V/(kCrit·A). The
        /// same kCrit and area serve both axes. Both utilisation formulas divide by the same fvd.
        /// Only the formula for fvd is printed; this method fills no token with its value.
        /// </summary>
        public static string Shear(
            string template,
            string vY, string vZ, string kCrit, string croSec, string fvk, string ym, string kmod,
            string sigVy, string sigVz, string fvd, string eta1, string eta2, string ratio)
        {
            // Example: vY "10", kCrit "0.67" and croSec "120" print \frac{3}{2} \cdot
            // \frac{10\,\text{kN}}{0.67 \cdot 120\,\text{cm²}}.
            string numTau1Sub = $@"\frac{{3}}{{2}} \cdot \frac{{{vY}\,\text{{kN}}}}{{{kCrit} \cdot {croSec}\,\text{{cm²}}}}";
            string numTau1Val = $@"{sigVy}\,\text{{MPa}}";
            string numTau2Sub = $@"\frac{{3}}{{2}} \cdot \frac{{{vZ}\,\text{{kN}}}}{{{kCrit} \cdot {croSec}\,\text{{cm²}}}}";
            string numTau2Val = $@"{sigVz}\,\text{{MPa}}";
            string numFvd = $@"{kmod} \cdot \frac{{{fvk}\,\text{{MPa}}}}{{{ym}}}";
            string numEta1 = $@"\frac{{\vert{sigVy}\,\text{{MPa}}\vert}}{{{fvd}\,\text{{MPa}}}}";
            string numEta2 = $@"\frac{{\vert{sigVz}\,\text{{MPa}}\vert}}{{{fvd}\,\text{{MPa}}}}";

            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_TAU1_SUB}"] = numTau1Sub,
                ["{NUM_TAU1_VAL}"] = numTau1Val,
                ["{NUM_TAU2_SUB}"] = numTau2Sub,
                ["{NUM_TAU2_VAL}"] = numTau2Val,
                ["{NUM_FVD_SUB}"] = numFvd,
                ["{NUM_ETA1_SUB}"] = numEta1,
                ["{NUM_ETA1_VAL}"] = eta1,
                ["{NUM_ETA2_SUB}"] = numEta2,
                ["{NUM_ETA2_VAL}"] = eta2,
                ["{NUM_ETA_VAL}"] = ratio
            };

            return SubstituteAll(template, placeholders);
        }

        /// <summary>
        /// Fills the torsion check. It prints the stress |Mt|/Wt, the strength kmod·fvk/ym, the
        /// shape-factor formula min(1 + 0.15·h/b, 2) and the utilisation |τ|/(kshape·fvd). The
        /// shape factor is shown as a formula of croSecHeight and croSecBase, but its value is
        /// kshape as passed.
        /// </summary>
        public static string Torsion(
            string template,
            string kshape, string sigMt, string ym, string fvd, string fvk, string mt, string wt, string croSecBase, string croSecHeight, string kmod, string ratio)
        {
            //with placeholder values
            string numTau = $@"\frac{{\vert{mt}\,\text{{kN·m}}\vert}}{{{wt}\,\text{{cm³}}}}";
            // Units are printed labels only. Mt in kN·m over Wt in cm³ is shown next to a result
            // in MPa, and no conversion happens in this code.
            string numTauVal = $@"{sigMt}\,\text{{MPa}}";
            string numFvd = $@"{kmod}\cdot\frac{{{fvk}\,\text{{MPa}}}}{{{ym}}}";
            string numFvdVal = $@"{fvd}\,\text{{MPa}}";
            // With croSecHeight "20" and croSecBase "10" this prints \min(1 + 0.15
            // \cdot\frac{20\,\text{cm}}{10\,\text{cm}}, 2). The cap at 2 is text here and is not
            // applied to kshape.
            string numKsh = $@"\min(1 + 0.15 \cdot\frac{{{croSecHeight}\,\text{{cm}}}}{{{croSecBase}\,\text{{cm}}}}, 2)";
            string numKshVal = $@"{kshape}";
            // kshape multiplies fvd inside the denominator, so the printed ratio is over the
            // raised strength.
            string numEta = $@"\frac{{\vert{sigMt}\,\text{{MPa}}\vert}}{{{kshape} \cdot {fvd}\,\text{{MPa}}}}";
            string numEtaVal = $"{ratio}";


            // Create dictionary of all substitutions
            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_TAU_SUB}"] = numTau,
                ["{NUM_TAU_VAL}"] = numTauVal,
                ["{NUM_FVD_SUB}"] = numFvd,
                ["{NUM_FVD_VAL}"] = numFvdVal,
                ["{NUM_KSH_SUB}"] = numKsh,
                ["{NUM_KSH_VAL}"] = numKshVal,
                ["{NUM_ETA_SUB}"] = numEta,
                ["{NUM_ETA_VAL}"] = numEtaVal
            };

            // Perform all substitutions
            return SubstituteAll(template, placeholders);
        }

        /// <summary>
        /// Fills the check for bending with axial tension. Stresses and strengths appear in
        /// _SUB/_VAL pairs under the SIGMAY, SIGMAZ, FMD, SIGMAT and FTD tokens. Each utilisation
        /// formula adds σN/ft0d to one of the Bending check's two sums. The tension term has no
        /// absolute bars, so a negative sigN prints with its sign.
        /// </summary>
        public static string CombinedBendingTension(
           string template,
           string sigMy, string sigMz, string fmd, string km,
           string myd, string wy, string mzd, string wz, string kmod, string fmk, string ft0k,
           string ft0d, string ym, string nd, string croSec, string sigN,
           string eta1, string eta2, string ratio)
        {
            //with placeholder values
            string numSigmaMyd = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
            // Each _VAL pairs the caller's result with an MPa label, for example sigMy "4.2" gives
            // 4.2\,\text{MPa}.
            string numSigmaMyVal = $@"{sigMy}\,\text{{MPa}}";
            string numSigmaMzd = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
            string numSigmaMzVal = $@"{sigMz}\,\text{{MPa}}";
            // Same strength text as in Bending, but here it goes under NUM_FMD_SUB, and
            // NUM_FMD_VAL gets fmd with its unit.
            string numFmd = $@"{kmod}\cdot \frac{{{fmk}\,\text{{MPa}}}}{{{ym}}}";
            string numFmdVal = $@"{fmd}\,\text{{MPa}}";
            string numSigmaT = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
            string numSigmaTVal = $@"{sigN}\,\text{{MPa}}";
            string numFtd = $@"\frac{{{kmod} \cdot {ft0k}\,\text{{MPa}}}}{{{ym}}}";
            string numFtdVal = $@"{ft0d}\,\text{{MPa}}";
            // With sigN "2.1" and ft0d "8.4", eta1 starts with
            // \frac{2.1\,\text{MPa}}{8.4\,\text{MPa}} + followed by the y and z bending terms.
            // eta2 is built the same way with km moved to the y term.
            string numEta1 = $@"\frac{{{sigN}\,\text{{MPa}}}}{{{ft0d}\,\text{{MPa}}}} + \left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + {km}\cdot\left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
            string numEta1Val = $@"{eta1}";
            string numEta2 = $@"\frac{{{sigN}\,\text{{MPa}}}}{{{ft0d}\,\text{{MPa}}}} + {km}\cdot\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + \left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
            string numEta2Val = $@"{eta2}";

            // Create dictionary of all substitutions
            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_SIGMAY_SUB}"] = numSigmaMyd,
                ["{NUM_SIGMAY_VAL}"] = numSigmaMyVal,
                ["{NUM_SIGMAZ_SUB}"] = numSigmaMzd,
                ["{NUM_SIGMAZ_VAL}"] = numSigmaMzVal,
                ["{NUM_FMD_SUB}"] = numFmd,
                ["{NUM_FMD_VAL}"] = numFmdVal,
                ["{NUM_SIGMAT_SUB}"] = numSigmaT,
                ["{NUM_SIGMAT_VAL}"] = numSigmaTVal,
                ["{NUM_FTD_SUB}"] = numFtd,
                ["{NUM_FTD_VAL}"] = numFtdVal,
                ["{NUM_ETA1_SUB}"] = numEta1,
                ["{NUM_ETA1_VAL}"] = numEta1Val,
                ["{NUM_ETA2_SUB}"] = numEta2,
                ["{NUM_ETA2_VAL}"] = numEta2Val,
                ["{NUM_ETA_VAL}"] = ratio
            };

            // Perform all substitutions
            return SubstituteAll(template, placeholders);
        }

        /// <summary>
        /// Same layout as CombinedBendingTension, with the SIGMAC and FCD tokens for compression.
        /// The axial term is |σN|/fc0d squared.
        /// </summary>
        public static string CombinedBendingCompression(
            string template,
            string sigMy, string sigMz, string fmd, string km,
            string myd, string wy, string mzd, string wz, string kmod, string fmk, string fc0k, string fc0d, string ym,
            string nd, string croSec, string sigN,
            string eta1, string eta2, string ratio)
        {
            //with placeholder values
            string numSigmaMyd = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
            string numSigmaMyVal = $@"{sigMy}\,\text{{MPa}}";
            string numSigmaMzd = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
            string numSigmaMzVal = $@"{sigMz}\,\text{{MPa}}";
            string numFmd = $@"{kmod}\cdot \frac{{{fmk}\,\text{{MPa}}}}{{{ym}}}";
            string numFmdVal = $@"{fmd}\,\text{{MPa}}";
            string numSigmaC = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
            string numSigmaCVal = $@"{sigN}\,\text{{MPa}}";
            string numFcd = $@"{kmod} \cdot \frac{{{fc0k}\,\text{{MPa}}}}{{{ym}}}";
            string numFcdVal = $@"{fc0d}\,\text{{MPa}}";
            // \left( ... \right)^2 wraps the whole fraction, so the exponent applies to the full
            // axial ratio and not only to its last symbol.
            string numEta1 = $@"\left( \frac{{\vert{sigN}\,\text{{MPa}}\vert}}{{{fc0d}\,\text{{MPa}}}} \right)^2 + \left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + {km}\cdot\left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
            string numEta1Val = $@"{eta1}";
            string numEta2 = $@"\left( \frac{{\vert{sigN}\,\text{{MPa}}\vert}}{{{fc0d}\,\text{{MPa}}}} \right)^2 + {km}\cdot\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + \left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
            string numEta2Val = $@"{eta2}";

            // Create dictionary of all substitutions
            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_SIGMAY_SUB}"] = numSigmaMyd,
                ["{NUM_SIGMAY_VAL}"] = numSigmaMyVal,
                ["{NUM_SIGMAZ_SUB}"] = numSigmaMzd,
                ["{NUM_SIGMAZ_VAL}"] = numSigmaMzVal,
                ["{NUM_FMD_SUB}"] = numFmd,
                ["{NUM_FMD_VAL}"] = numFmdVal,
                ["{NUM_SIGMAC_SUB}"] = numSigmaC,
                ["{NUM_SIGMAC_VAL}"] = numSigmaCVal,
                ["{NUM_FCD_SUB}"] = numFcd,
                ["{NUM_FCD_VAL}"] = numFcdVal,
                ["{NUM_ETA1_SUB}"] = numEta1,
                ["{NUM_ETA1_VAL}"] = numEta1Val,
                ["{NUM_ETA2_SUB}"] = numEta2,
                ["{NUM_ETA2_VAL}"] = numEta2Val,
                ["{NUM_ETA_VAL}"] = ratio
            };

            // Perform all substitutions
            return SubstituteAll(template, placeholders);
        }

        /// <summary>
        /// Fills the column check with buckling. On top of CombinedBendingCompression's tokens it
        /// prints three quantities for each axis: the relative slenderness λ/π·√(fc0k/E0), the
        /// factor k = 0.5(1 + β(λrel − 0.3) + λrel²) and the reduction kc = 1/(k + √(k² − λrel²)).
        /// Every value among these (lamyrel, ky, kcy and their z counterparts) is the caller's;
        /// only formula text is built here. kcy divides the axial term of eta1 and kcz that of
        /// eta2.
        /// </summary>
        public static string CompressionAndBendingColumn_PrimaryFormat(
            string template,
            string sigMy, string sigMz, string fmd, string km,
            string myd, string wy, string mzd, string wz, string kmod, string fmk,
            string fc0k, string fc0d, string ym, string nd, string croSec, string sigN,
            string lamy, string lamz, string e0, string beta,
            string lamyrel, string lamzrel, string ky, string kz, string kcy, string kcz,
            string eta1, string eta2, string ratio)
        {
            //with placeholder values  
            string numSigmaMyd = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
            string numSigmaMyVal = $@"{sigMy}\,\text{{MPa}}";
            string numSigmaMzd = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
            string numSigmaMzVal = $@"{sigMz}\,\text{{MPa}}";
            string numFmd = $@"{kmod}\cdot \frac{{{fmk}\,\text{{MPa}}}}{{{ym}}}";
            string numFmdVal = $@"{fmd}\,\text{{MPa}}";
            string numSigmaC = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
            string numSigmaCVal = $@"{sigN}\,\text{{MPa}}";
            string numFcd = $@"{kmod} \cdot \frac{{{fc0k}\,\text{{MPa}}}}{{{ym}}}";
            string numFcdVal = $@"{fc0d}\,\text{{MPa}}";
            // lamy prints bare with no unit, and the same fc0k and e0 feed both axes.
            string numLambdaY = $@"\frac{{{lamy}}}{{\pi}} \sqrt{{\frac{{{fc0k}\,\text{{MPa}}}}{{{e0}\,\text{{MPa}}}}}}";
            string numLambdaYVal = $@"{lamyrel}";
            string numLambdaZ = $@"\frac{{{lamz}}}{{\pi}} \sqrt{{\frac{{{fc0k}\,\text{{MPa}}}}{{{e0}\,\text{{MPa}}}}}}";
            string numLambdaZVal = $@"{lamzrel}";
            // Tripled braces print a value inside a LaTeX group. With lamyrel "0.85" the square
            // reads {0.85}^2 and covers the whole number, not just its last digit.
            string numKy = $@"0.5 \left(1 + {{{beta}}} \left({{{lamyrel}}} - 0.3\right) + {{{lamyrel}}}^2\right)";
            string numKyVal = $@"{ky}";
            string numKz = $@"0.5 \left(1 + {{{beta}}} \left({{{lamzrel}}} - 0.3\right) + {{{lamzrel}}}^2\right)";
            string numKzVal = $@"{kz}";
            // With ky "0.95" and lamyrel "0.85" this prints \frac{1}{0.95 + \sqrt{0.95^2 -
            // {0.85}^2}}.
            string numKcy = $@"\frac{{1}}{{{ky} + \sqrt{{{ky}^2 - {{{lamyrel}}}^2}}}}";
            string numKcyVal = $@"{kcy}";
            string numKcz = $@"\frac{{1}}{{{kz} + \sqrt{{{kz}^2 - {{{lamzrel}}}^2}}}}";
            string numKczVal = $@"{kcz}";
            // Reads |σN/(kcy·fc0d)| + |σMy/fmd| + km·|σMz/fmd|. eta2 below uses kcz instead and
            // moves km to the y term.
            string numEta1 = $@"\left| \frac{{{sigN}\,\text{{MPa}}}}{{{kcy} \cdot {fc0d}\,\text{{MPa}}}}\right| + \left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + {km}\cdot\left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
            string numEta1Val = $@"{eta1}";
            string numEta2 = $@"\left| \frac{{{sigN}\,\text{{MPa}}}}{{{kcz} \cdot {fc0d}\,\text{{MPa}}}} \right| + {km}\cdot\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + \left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
            string numEta2Val = $@"{eta2}";

            // Create dictionary of all substitutions
            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_SIGMAY_SUB}"] = numSigmaMyd,
                ["{NUM_SIGMAY_VAL}"] = numSigmaMyVal,
                ["{NUM_SIGMAZ_SUB}"] = numSigmaMzd,
                ["{NUM_SIGMAZ_VAL}"] = numSigmaMzVal,
                ["{NUM_FMD_SUB}"] = numFmd,
                ["{NUM_FMD_VAL}"] = numFmdVal,
                ["{NUM_SIGMAC_SUB}"] = numSigmaC,
                ["{NUM_SIGMAC_VAL}"] = numSigmaCVal,
                ["{NUM_FCD_SUB}"] = numFcd,
                ["{NUM_FCD_VAL}"] = numFcdVal,
                ["{NUM_LAMBDAY_SUB}"] = numLambdaY,
                ["{NUM_LAMBDAY_VAL}"] = numLambdaYVal,
                ["{NUM_LAMBDAZ_SUB}"] = numLambdaZ,
                ["{NUM_LAMBDAZ_VAL}"] = numLambdaZVal,
                ["{NUM_KY_SUB}"] = numKy,
                ["{NUM_KY_VAL}"] = numKyVal,
                ["{NUM_KZ_SUB}"] = numKz,
                ["{NUM_KZ_VAL}"] = numKzVal,
                ["{NUM_KCY_SUB}"] = numKcy,
                ["{NUM_KCY_VAL}"] = numKcyVal,
                ["{NUM_KCZ_SUB}"] = numKcz,
                ["{NUM_KCZ_VAL}"] = numKczVal,
                ["{NUM_ETA1_SUB}"] = numEta1,
                ["{NUM_ETA1_VAL}"] = numEta1Val,
                ["{NUM_ETA2_SUB}"] = numEta2,
                ["{NUM_ETA2_VAL}"] = numEta2Val,
                ["{NUM_ETA_VAL}"] = ratio
            };

            // Perform all substitutions
            return SubstituteAll(template, placeholders);
        }

        /// <summary>
        /// Fills the column check without buckling factors. It uses the same stress and strength
        /// tokens as the primary format, and each utilisation starts with (σN/fc0d)². It takes no
        /// slenderness arguments, so LAMBDA, KY, KZ, KCY or KCZ tokens in a template would stay
        /// unreplaced.
        /// </summary>
        public static string CompressionAndBendingColumn_SecondaryFormat(
            string template,
            string sigMy, string sigMz, string fmd, string km,
            string myd, string wy, string mzd, string wz, string kmod, string fmk,
            string fc0k, string fc0d, string ym, string nd, string croSec, string sigN,
            string eta1, string eta2, string ratio)
        {
            //with placeholder values  
            string numSigmaMyd = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
            string numSigmaMyVal = $@"{sigMy}\,\text{{MPa}}";
            string numSigmaMzd = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
            string numSigmaMzVal = $@"{sigMz}\,\text{{MPa}}";
            string numFmd = $@"{kmod}\cdot \frac{{{fmk}\,\text{{MPa}}}}{{{ym}}}";
            string numFmdVal = $@"{fmd}\,\text{{MPa}}";
            string numSigmaC = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
            string numSigmaCVal = $@"{sigN}\,\text{{MPa}}";
            string numFcd = $@"{kmod} \cdot \frac{{{fc0k}\,\text{{MPa}}}}{{{ym}}}";
            string numFcdVal = $@"{fc0d}\,\text{{MPa}}";
            // The squared axial fraction is followed by the two bending terms. eta2 differs only
            // by moving km from the z term to the y term.
            string numEta1 = $@"\left( \frac{{{sigN}\,\text{{MPa}}}}{{{fc0d}\,\text{{MPa}}}} \right)^2 + \left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + {km}\cdot\left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
            string numEta1Val = $@"{eta1}";
            string numEta2 = $@"\left( \frac{{{sigN}\,\text{{MPa}}}}{{{fc0d}\,\text{{MPa}}}} \right)^2 + {km}\cdot\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + \left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
            string numEta2Val = $@"{eta2}";

            //dictionary of all substitutions

            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_SIGMAY_SUB}"] = numSigmaMyd,
                ["{NUM_SIGMAY_VAL}"] = numSigmaMyVal,
                ["{NUM_SIGMAZ_SUB}"] = numSigmaMzd,
                ["{NUM_SIGMAZ_VAL}"] = numSigmaMzVal,
                ["{NUM_FMD_SUB}"] = numFmd,
                ["{NUM_FMD_VAL}"] = numFmdVal,
                ["{NUM_SIGMAC_SUB}"] = numSigmaC,
                ["{NUM_SIGMAC_VAL}"] = numSigmaCVal,
                ["{NUM_FCD_SUB}"] = numFcd,
                ["{NUM_FCD_VAL}"] = numFcdVal,
                ["{NUM_ETA1_SUB}"] = numEta1,
                ["{NUM_ETA1_VAL}"] = numEta1Val,
                ["{NUM_ETA2_SUB}"] = numEta2,
                ["{NUM_ETA2_VAL}"] = numEta2Val,
                ["{NUM_ETA_VAL}"] = ratio
            };

            // Perform all substitutions
            return SubstituteAll(template, placeholders);

        }

        /// <summary>
        /// Fills the beam check with lateral buckling. It prints the column-style slenderness and
        /// kc tokens and the per-axis critical bending stresses π·√(E0·I·G0·It)/(Lef·W). It also
        /// prints the relative slenderness √(fmk/σcrit) and a kcrit case label chosen from lamYZ.
        /// Each utilisation squares its bending term: σMy/(kcritYZ·fmd) with kcz in eta1, and σMz
        /// with kcy in eta2. lamYZ is the only numeric argument; it selects the case and is turned
        /// into text by Format2digits.
        /// </summary>
        public static string CompressionAndBendingBeam_PrimaryFormat(
            string template,
            string sigMy, string sigMz, string fmd, string km,
            string myd, string wy, string mzd, string wz, string kmod, string fmk,
            string fc0k, string fc0d, string ym, string nd, string croSec, string sigN,
            string lamy, string lamz, string e0, string g0, string beta,
            string lamyrel, string lamzrel, string ky, string kz, string kcy, string kcz,
            string kcrity, string kcritz,
            string kcritYZ,
            string Iy, string Iz, string It, string Lef,
            string SigmaMCritY, string SigmaMCritZ, string SigmaMCritYZ,
            string eta1, string eta2, double lamYZ, string ratio)
        {

            //with placeholder values  
            string numSigmaMyd = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
            string numSigmaMyVal = $@"{sigMy}\,\text{{MPa}}";
            string numSigmaMzd = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
            string numSigmaMzVal = $@"{sigMz}\,\text{{MPa}}";
            string numFmd = $@"{kmod}\cdot \frac{{{fmk}\,\text{{MPa}}}}{{{ym}}}";
            string numFmdVal = $@"{fmd}\,\text{{MPa}}";
            string numSigmaC = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
            string numSigmaCVal = $@"{sigN}\,\text{{MPa}}";
            string numFcd = $@"{kmod} \cdot \frac{{{fc0k}\,\text{{MPa}}}}{{{ym}}}";
            string numFcdVal = $@"{fc0d}\,\text{{MPa}}";
            string numLambdaY = $@"\frac{{{lamy}}}{{\pi}} \sqrt{{\frac{{{fc0k}\,\text{{MPa}}}}{{{e0}\,\text{{MPa}}}}}}";
            string numLambdaYVal = $@"{lamyrel}";
            string numLambdaZ = $@"\frac{{{lamz}}}{{\pi}} \sqrt{{\frac{{{fc0k}\,\text{{MPa}}}}{{{e0}\,\text{{MPa}}}}}}";
            string numLambdaZVal = $@"{lamzrel}";
            string numKy = $@"0.5 \left(1 + {{{beta}}} \left({{{lamyrel}}} - 0.3\right) + {{{lamyrel}}}^2\right)";
            string numKyVal = $@"{ky}";
            string numKz = $@"0.5 \left(1 + {{{beta}}} \left({{{lamzrel}}} - 0.3\right) + {{{lamzrel}}}^2\right)";
            string numKzVal = $@"{kz}";
            string numKcy = $@"\frac{{1}}{{{ky} + \sqrt{{{ky}^2 - {{{lamyrel}}}^2}}}}";
            string numKcyVal = $@"{kcy}";
            string numKcz = $@"\frac{{1}}{{{kz} + \sqrt{{{kz}^2 - {{{lamzrel}}}^2}}}}";
            string numKczVal = $@"{kcz}";
            // The doubled braces close \sqrt and the numerator. Lef is labelled in m and the
            // section values in cm⁴ and cm³, with no conversion applied here.
            string numScritY = $@"\frac{{\pi \cdot \sqrt{{{e0}\, \text{{MPa}} \cdot {Iy}\, \text{{cm⁴}} \cdot {g0}\, \text{{MPa}} \cdot {It}\, \text{{cm⁴}}}}}}{{{Lef}\,\text{{m}} \cdot {wz}\,\text{{cm³}}}}";
            // The second part is a plain verbatim string, not interpolated, so its braces are
            // written single.
            string numScritYVal = $"{SigmaMCritY}" + @"\,\text{MPa}";
            string numScritZ = $@"\frac{{\pi \cdot \sqrt{{{e0}\, \text{{MPa}} \cdot {Iz}\, \text{{cm⁴}} \cdot {g0}\, \text{{MPa}} \cdot {It}\, \text{{cm⁴}}}}}}{{{Lef}\,\text{{m}} \cdot {wy}\,\text{{cm³}}}}";
            string numScritZVal = $"{SigmaMCritZ}" + @"\,\text{MPa}";
            // NUM_SCRIT_VAL gets the combined critical stress with no unit, while the two per-axis
            // values above carry MPa.
            string numScritVal = $"{SigmaMCritYZ}";
            // Prints √(fmk/σcrit) with the combined critical stress. The result shown beside it
            // comes from lamYZ, not from this text.
            string numLamRel = $@"\sqrt{{\frac{{{fmk}\, \text{{MPa}}}}{{{SigmaMCritYZ}\, \text{{MPa}}}}}}";

            // The printed slenderness and the case choice below both come from this one double.
            string numLamRelVal = $@"{BeaverCore.Misc.ExtensionMethods.Format2digits(lamYZ)}";
            string numKcritCondition = string.Empty;
            string numKcritValue = string.Empty;
            // Selects only the condition label for kcrit: lamYZ in (0.75, 1.4] takes the middle
            // label, above 1.4 the upper one, and anything else the lower one. For example,
            // 0.9 takes the middle label. A NaN lamYZ fails both tests and falls to the last
            // branch.
            if (lamYZ > 0.75 && lamYZ <= 1.4)
            {
                // The labels print their thresholds with decimal commas; the tests use the double
                // values 0.75 and 1.4.
                numKcritCondition = @"\text{0,75 < } \lambda_{rel,m} \text{ ≤ 1,4}";
                // Concatenating literal braces around the value groups it. For example, kcritYZ
                // "0.92" becomes {0.92}.
                numKcritValue = @"{" + $"{kcritYZ}" + @"}";
            }
            else if (lamYZ > 1.4)
            {
                numKcritCondition = @"\text{1,4 < } \lambda_{rel,m}";
                numKcritValue = @"{" + $"{kcritYZ}" + @"}";
            }
            else
            {
                numKcritCondition = @"\lambda_{rel,m} \text{ ≤ 0,75}";
                numKcritValue = @"{" + $"{kcritYZ}" + @"}";
            }

            // With sigMy "6.0", kcritYZ "0.9" and fmd "15" the first part reads \left(
            // \frac{6.0\,\text{MPa}}{0.9 \cdot 15\,\text{MPa}}\right)^2, followed by the axial
            // term over kcz·fc0d.
            string numEta1 = $@"\left( \frac{{{sigMy}\,\text{{MPa}}}}{{{kcritYZ} \cdot {fmd}\,\text{{MPa}}}}\right)^2 + \left|\frac{{{sigN}\,\text{{MPa}}}}{{{kcz} \cdot {fc0d}\,\text{{MPa}}}}\right|";
            string numEta1Val = $@"{eta1}";
            // Pairs the z-axis bending stress with kcy, the reverse pairing of eta1.
            string numEta2 = $@"\left( \frac{{{sigMz}\,\text{{MPa}}}}{{{kcritYZ} \cdot {fmd}\,\text{{MPa}}}}\right)^2 + \left|\frac{{{sigN}\,\text{{MPa}}}}{{{kcy} \cdot {fc0d}\,\text{{MPa}}}}\right|";
            string numEta2Val = $@"{eta2}";

            // Create dictionary of all substitutions
            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_SIGMAY_SUB}"] = numSigmaMyd,
                ["{NUM_SIGMAY_VAL}"] = numSigmaMyVal,
                ["{NUM_SIGMAZ_SUB}"] = numSigmaMzd,
                ["{NUM_SIGMAZ_VAL}"] = numSigmaMzVal,
                ["{NUM_FMD_SUB}"] = numFmd,
                ["{NUM_FMD_VAL}"] = numFmdVal,
                ["{NUM_SIGMAC_SUB}"] = numSigmaC,
                ["{NUM_SIGMAC_VAL}"] = numSigmaCVal,
                ["{NUM_FCD_SUB}"] = numFcd,
                ["{NUM_FCD_VAL}"] = numFcdVal,
                ["{NUM_LAMBDAY_SUB}"] = numLambdaY,
                ["{NUM_LAMBDAY_VAL}"] = numLambdaYVal,
                ["{NUM_LAMBDAZ_SUB}"] = numLambdaZ,
                ["{NUM_LAMBDAZ_VAL}"] = numLambdaZVal,
                ["{NUM_KY_SUB}"] = numKy,
                ["{NUM_KY_VAL}"] = numKyVal,
                ["{NUM_KZ_SUB}"] = numKz,
                ["{NUM_KZ_VAL}"] = numKzVal,
                ["{NUM_KCY_SUB}"] = numKcy,
                ["{NUM_KCY_VAL}"] = numKcyVal,
                ["{NUM_KCZ_SUB}"] = numKcz,
                ["{NUM_KCZ_VAL}"] = numKczVal,
                ["{NUM_SCRITY_SUB}"] = numScritY,
                ["{NUM_SCRITY_VAL}"] = numScritYVal,
                ["{NUM_SCRITZ_SUB}"] = numScritZ,
                ["{NUM_SCRITZ_VAL}"] = numScritZVal,
                ["{NUM_SCRIT_VAL}"] = numScritVal,
                ["{NUM_LAMREL_SUB}"] = numLamRel,
                ["{NUM_LAMREL_VAL}"] = numLamRelVal,
                ["{KCRIT_CONDITION}"] = numKcritCondition,
                ["{KCRIT_VALUE}"] = numKcritValue,
                ["{NUM_ETA1_SUB}"] = numEta1,
                ["{NUM_ETA1_VAL}"] = numEta1Val,
                ["{NUM_ETA2_SUB}"] = numEta2,
                ["{NUM_ETA2_VAL}"] = numEta2Val,
                ["{NUM_ETA_VAL}"] = ratio
            };

            // Perform all substitutions
            return SubstituteAll(template, placeholders);
        }

        /// <summary>
        /// Fills the beam check without the axial buckling part. It prints the same
        /// critical-stress, relative-slenderness and kcrit tokens as the primary format, but no
        /// LAMBDA, KY, KZ, KCY, KCZ or FCD tokens. The utilisations are the bending terms
        /// |σ/(kcritYZ·fmd)| alone.
        /// </summary>
        public static string CompressionAndBendingBeam_SecondaryFormat(
            string template,
            string sigMy, string sigMz, string fmd, string km,
            string myd, string wy, string mzd, string wz, string kmod, string fmk,
            string ym, string nd, string croSec, string sigN,
            string e0, string g0,
            string kcritYZ,
            string Iy, string Iz, string It, string Lef,
            string SigmaMCritY, string SigmaMCritZ, string SigmaMCritYZ,
            string eta1, string eta2, double lamYZ, string ratio)
        {

            //with placeholder values  
            string numSigmaMyd = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
            string numSigmaMyVal = $@"{sigMy}\,\text{{MPa}}";
            string numSigmaMzd = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
            string numSigmaMzVal = $@"{sigMz}\,\text{{MPa}}";
            string numFmd = $@"{kmod}\cdot \frac{{{fmk}\,\text{{MPa}}}}{{{ym}}}";
            string numFmdVal = $@"{fmd}\,\text{{MPa}}";
            string numSigmaC = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
            // The note is joined to the value, so sigN "0.3" prints 0.3\,\text{MPa  |
            // Negligible}.
            string numSigmaCVal = $@"{sigN}" + @"\,\text{MPa  |  Negligible}";
            string numScritY = $@"\frac{{\pi \cdot \sqrt{{{e0}\, \text{{MPa}} \cdot {Iy}\, \text{{cm⁴}} \cdot {g0}\, \text{{MPa}} \cdot {It}\, \text{{cm⁴}}}}}}{{{Lef}\,\text{{m}} \cdot {wz}\,\text{{cm³}}}}";
            string numScritYVal = $@"{SigmaMCritY}" + @"\,\text{MPa}";
            string numScritZ = $@"\frac{{\pi \cdot \sqrt{{{e0}\, \text{{MPa}} \cdot {Iz}\, \text{{cm⁴}} \cdot {g0}\, \text{{MPa}} \cdot {It}\, \text{{cm⁴}}}}}}{{{Lef}\,\text{{m}} \cdot {wy}\,\text{{cm³}}}}";
            string numScritZVal = $@"{SigmaMCritZ}" + @"\,\text{MPa}";
            string numLamRel = $@"\sqrt{{\frac{{{fmk}\, \text{{MPa}}}}{{{SigmaMCritYZ}\, \text{{MPa}}}}}}";

            string numKcritCondition = string.Empty;
            string numKcritValue = string.Empty;
            // Same thresholds and labels as the primary format: 0.75 exactly takes the lower
            // label, 1.4 exactly the middle one and 1.5 the upper one. The value text is the same
            // in every branch.
            if (lamYZ > 0.75 && lamYZ <= 1.4)
            {
                numKcritCondition = @"\text{0,75 < } \lambda_{rel,m} \text{ ≤ 1,4}";
                numKcritValue = @"{" + $"{kcritYZ}" + @"}";
            }
            else if (lamYZ > 1.4)
            {
                numKcritCondition = @"\text{1,4 < } \lambda_{rel,m}";
                numKcritValue = @"{" + $"{kcritYZ}" + @"}";
            }
            else
            {
                numKcritCondition = @"\lambda_{rel,m} \text{ ≤ 0,75}";
                numKcritValue = @"{" + $"{kcritYZ}" + @"}";
            }

            // Only the bending ratio is printed, between absolute bars, with no square and no
            // axial term.
            string numEta1 = $@"\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{kcritYZ} \cdot {fmd}\,\text{{MPa}}}}\right|";
            string numEta1Val = $@"{eta1}";
            string numEta2 = $@" \left|\frac{{{sigMz}\,\text{{MPa}}}}{{{kcritYZ} \cdot {fmd}\,\text{{MPa}}}}\right|";
            string numEta2Val = $@"{eta2}";

            // Create dictionary of all substitutions
            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_SIGMAY_SUB}"] = numSigmaMyd,
                ["{NUM_SIGMAY_VAL}"] = numSigmaMyVal,
                ["{NUM_SIGMAZ_SUB}"] = numSigmaMzd,
                ["{NUM_SIGMAZ_VAL}"] = numSigmaMzVal,
                ["{NUM_FMD_SUB}"] = numFmd,
                ["{NUM_FMD_VAL}"] = numFmdVal,
                ["{NUM_SIGMAC_SUB}"] = numSigmaC,
                ["{NUM_SIGMAC_VAL}"] = numSigmaCVal,
                ["{NUM_SCRITY_SUB}"] = numScritY,
                ["{NUM_SCRITY_VAL}"] = numScritYVal,
                ["{NUM_SCRITZ_SUB}"] = numScritZ,
                ["{NUM_SCRITZ_VAL}"] = numScritZVal,
                ["{NUM_SCRIT_VAL}"] = SigmaMCritYZ,
                ["{NUM_LAMREL_SUB}"] = numLamRel,
                ["{NUM_LAMREL_VAL}"] = BeaverCore.Misc.ExtensionMethods.Format2digits(lamYZ),
                ["{KCRIT_CONDITION}"] = numKcritCondition,
                ["{KCRIT_VALUE}"] = numKcritValue,
                ["{NUM_ETA1_SUB}"] = numEta1,
                ["{NUM_ETA1_VAL}"] = numEta1Val,
                ["{NUM_ETA2_SUB}"] = numEta2,
                ["{NUM_ETA2_VAL}"] = numEta2Val,
                ["{NUM_ETA_VAL}"] = ratio
            };

            // Perform all substitutions
            return SubstituteAll(template, placeholders);
        }

        /// <summary>
        /// Combines the Shear and Torsion texts in one section. It prints the per-axis shear
        /// stresses and their ratios over fvd, the torsional stress and shape-factor formula, and
        /// the torsion ratio over kshape·fvd. An overall formula takes the larger of each shear
        /// ratio squared plus the torsion ratio. etaShearY, etaShearZ, etaTor and ratio are printed
        /// as given; the max is not evaluated here.
        /// </summary>
        public static string ShearTorsion_PrimaryFormat(
    string template,
    string vY, string vZ, string kCrit, string croSec, string fvk, string ym, string kmod,
    string sigVy, string sigVz, string fvd,
    string mt, string wt, string croSecHeight, string croSecBase, string sigMt, string kshape,
    string etaShearY, string etaShearZ, string etaTor,
    string ratio)
        {
            //with placeholder values
            string numTau1 = $@"\frac{{3}}{{2}} \cdot \frac{{{vY}\,\text{{kN}}}}{{{kCrit} \cdot {croSec}\,\text{{cm²}}}}";
            string numTau1Val = $@"{sigVy}\,\text{{MPa}}";
            string numTau2 = $@"\frac{{3}}{{2}} \cdot \frac{{{vZ}\,\text{{kN}}}}{{{kCrit} \cdot {croSec}\,\text{{cm²}}}}";
            string numTau2Val = $@"{sigVz}\,\text{{MPa}}";
            string numFvd = $@"{kmod} \cdot \frac{{{fvk}\,\text{{MPa}}}}{{{ym}}}";
            // Shear ratios go under their own SHEARY and SHEARZ tokens here, while the secondary
            // format reuses ETA1 and ETA2.
            string numShearY = $@"\frac{{\vert{sigVy}\,\text{{MPa}}\vert}}{{{fvd}\,\text{{MPa}}}}";
            string numShearYVal = $@"{etaShearY}";
            string numShearZ = $@"\frac{{\vert{sigVz}\,\text{{MPa}}\vert}}{{{fvd}\,\text{{MPa}}}}";
            string numShearZVal = $@"{etaShearZ}";
            string numTau = $@"\frac{{\vert{mt}\,\text{{kN·m}}\vert}}{{{wt}\,\text{{cm³}}}}";
            string numTauVal = $@"{sigMt}\,\text{{MPa}}";
            // The same text as the Torsion method; NUM_KSH_VAL receives kshape itself.
            string numKsh = $@"\min(1 + 0.15 \cdot\frac{{{croSecHeight}\,\text{{cm}}}}{{{croSecBase}\,\text{{cm}}}}, 2)";
            string numTor = $@"\frac{{\vert{sigMt}\,\text{{MPa}}\vert}}{{{kshape} \cdot {fvd}\,\text{{MPa}}}}";
            string numTorVal = $@"{etaTor}";
            // Example: etaShearY "0.40", etaShearZ "0.25" and etaTor "0.30" print \max({0.40}^2 +
            // {0.30}, {0.25}^2 + {0.30}). The braces make each square cover the whole number.
            string numEta = $@"\max({{{etaShearY}}}^2 + {{{etaTor}}}, {{{etaShearZ}}}^2 + {{{etaTor}}})";

            // Create dictionary of all substitutions
            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_TAU1_SUB}"] = numTau1,
                ["{NUM_TAU1_VAL}"] = numTau1Val,
                ["{NUM_TAU2_SUB}"] = numTau2,
                ["{NUM_TAU2_VAL}"] = numTau2Val,
                ["{NUM_FVD_SUB}"] = numFvd,
                ["{NUM_SHEARY_SUB}"] = numShearY,
                ["{NUM_SHEARY_VAL}"] = numShearYVal,
                ["{NUM_SHEARZ_SUB}"] = numShearZ,
                ["{NUM_SHEARZ_VAL}"] = numShearZVal,
                ["{NUM_TAU_SUB}"] = numTau,
                ["{NUM_TAU_VAL}"] = numTauVal,
                ["{NUM_KSH_SUB}"] = numKsh,
                ["{NUM_KSH_VAL}"] = kshape,
                ["{NUM_TOR_SUB}"] = numTor,
                ["{NUM_TOR_VAL}"] = numTorVal,
                ["{NUM_ETA_SUB}"] = numEta,
                ["{NUM_ETA_VAL}"] = ratio
            };

            // Perform all substitutions
            return SubstituteAll(template, placeholders);
        }

        /// <summary>
        /// Shear-only form of the combined check. The two shear ratios go under the generic ETA1
        /// and ETA2 tokens, as in the Shear method. No torsion token is filled, so TAU, KSH or TOR
        /// tokens in a template stay as written.
        /// </summary>
        public static string ShearTorsion_SecondaryFormat(
    string template,
    string vY, string vZ, string kCrit, string croSec, string fvk, string ym, string kmod,
    string sigVy, string sigVz, string fvd,               
    string eta1, string eta2,
    string ratio)
        {
            //with placeholder values
            string numTau1 = $@"\frac{{3}}{{2}} \cdot \frac{{{vY}\,\text{{kN}}}}{{{kCrit} \cdot {croSec}\,\text{{cm²}}}}";
            string numTau1Val = $@"{sigVy}\,\text{{MPa}}";
            string numTau2 = $@"\frac{{3}}{{2}} \cdot \frac{{{vZ}\,\text{{kN}}}}{{{kCrit} \cdot {croSec}\,\text{{cm²}}}}";
            string numTau2Val = $@"{sigVz}\,\text{{MPa}}";
            string numFvd = $@"{kmod} \cdot \frac{{{fvk}\,\text{{MPa}}}}{{{ym}}}";
            string numShearY = $@"\frac{{\vert{sigVy}\,\text{{MPa}}\vert}}{{{fvd}\,\text{{MPa}}}}";
            // eta1 is printed as the y-axis shear ratio and eta2 as the z-axis one, beside
            // formulas built from sigVy and sigVz.
            string numShearYVal = $@"{eta1}";
            string numShearZ = $@"\frac{{\vert{sigVz}\,\text{{MPa}}\vert}}{{{fvd}\,\text{{MPa}}}}";
            string numShearZVal = $@"{eta2}";

            // Create dictionary of all substitutions
            var placeholders = new Dictionary<string, string>
            {
                ["{NUM_TAU1_SUB}"] = numTau1,
                ["{NUM_TAU1_VAL}"] = numTau1Val,
                ["{NUM_TAU2_SUB}"] = numTau2,
                ["{NUM_TAU2_VAL}"] = numTau2Val,
                ["{NUM_FVD_SUB}"] = numFvd,
                ["{NUM_ETA1_SUB}"] = numShearY,
                ["{NUM_ETA1_VAL}"] = numShearYVal,
                ["{NUM_ETA2_SUB}"] = numShearZ,
                ["{NUM_ETA2_VAL}"] = numShearZVal,
                ["{NUM_ETA_VAL}"] = ratio
            };

            // Perform all substitutions
            return SubstituteAll(template, placeholders);
        }

    }

}
