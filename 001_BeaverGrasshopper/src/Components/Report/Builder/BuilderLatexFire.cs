/*
 * Fills LaTeX report templates for fire-situation checks of timber sections, using numbers that
 * the caller has already computed and formatted as strings. Each public method builds two kinds of
 * fragment: a substitution, which is a formula with the input numbers written in, and a value,
 * which is a number with its unit. It maps both to curly-brace placeholder keys and passes the map
 * and the template to SubstituteAll, which returns the filled text. Nothing is calculated here:
 * lamYZ, the only double, in the two beam methods, just picks a range label and is formatted for
 * display. Every method fills the same ten keys for the fire rating, the charring inputs, the
 * charring depth and the two pairs of section sizes. The class holds no state, so calls can come
 * in any order.
 */
using System.Collections.Generic;
using BeaverCore.Misc;

namespace BeaverGrasshopper.Components.Report.Builder;

// Data:
// nd/croSec = $$sigma_(N,d)$$
// sigN = Normal stress in MPa
// ft0k | fc0k = The 5% fractile of the tensile resistance/compression under the fire condition (MPa).
// ym = The safety coefficient for the material under the fire condition
// ft20 | fc20 = kFi times the characteristic tensile strength | compression strength of the wood
// fireRating = The fire resistance class of the construction (e.g., 30, 60, 90 minutes).
// bn = By default equals 0.7 mm/min. For fir, meranti and radiata pine, it equals to 0.65 mm/min - Delta{1,n}
// k0 = By default equals 1, but this value can be increased if surfaces are protected - k{0}
// d0 = By default is 7 mm, Dependent on the adhesives used for manufacturing the glulam - d{0} adhesive depencence parameter

// Numeric substitutions:
// nd/croSec = sigN
// ftd and fcd = The tensile and the compression strength of the glulam wood in the fire situation
public static class BuilderLatexFire
{
    /// <summary>
    /// Replaces every occurrence of each key with its value, one key at a time, each pass working
    /// on the string the previous pass returned. A key that is absent from the template changes
    /// nothing, and a template placeholder with no matching key stays in the output as literal
    /// text. Because the passes are chained, a value that contains another key's text can be
    /// rewritten by a later pass. The closing brace in each key keeps keys such as {NUM_ETA_VAL}
    /// and {NUM_ETA1_VAL} from matching each other.
    /// </summary>
    static string SubstituteAll(string template, Dictionary<string, string> placeholders)
    {
        // Pairs are applied in the dictionary's enumeration order. string.Replace matches
        // ordinally and case-sensitively, so a placeholder written as {num_eta_val} would not be
        // filled.
        foreach (var kvp in placeholders)
            template = template.Replace(kvp.Key, kvp.Value);
        // Reassigning the parameter only changes the local reference, because strings are
        // immutable. The caller's template is untouched, and the filled text comes back only
        // through this return value.
        return template;
    }


    /// <summary>
    /// Tension check text. Every number, including sigN, ft20, ft0d, deltaFire and ratio, comes
    /// from the caller and is only laid into formulas. If nd over croSec does not match sigN, the
    /// mismatch is printed as given. Besides the shared fire keys, this method fills the SIGMA,
    /// FT20, FTD and ETA pairs.
    /// </summary>
    public static string Tension(string template, string nd, string croSec, string ym, string sigN, string ft0k, string ft0d, string kmod, string fireRating, string bn, string k0, string d0, string deltaFire, string B, string H, string b, string h, string kFi, string ft20, string ratio)
    {
        // Each size gets a thin space and a cm label, so a B of "24" becomes 24\,\text{cm}. B and
        // H fill {NUM_B_VAL} and {NUM_H_VAL}; b and h fill {NUM_BE_VAL} and {NUM_HE_VAL}.
        string num_B = $"{B}" + "\\,\\text{cm}";
        string num_H = $"{H}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        // In an interpolated verbatim string, {{ and }} are literal braces and single braces
        // interpolate. So nd "120" and croSec "400" give \frac{120\,\text{kN}}{400\,\text{cm²}}.
        // That is 0.3 kN/cm², or 3 MPa, which is the figure a matching sigN would carry.
        string num_sigma = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
        // sigN is only echoed with its unit; nothing here checks it against the nd and croSec
        // fraction above.
        string num_sigmavalue = $"{sigN}" + "\\,\\text{MPa}";

        // The triple braces wrap each value in a LaTeX group. kFi "1.15" and ft0k "22" give {1.15}
        // \cdot {22\, \text{MPa}}, whose product, 25.3 MPa, is what a matching ft20 would show.
        string num_ft20 = $@"{{{kFi}}} \cdot {{{ft0k}\, \text{{MPa}}}}";
        // The outer braces keep the number and its unit together as one LaTeX group, for example
        // {25.3\,\text{MPa}}.
        string num_ft20value = "{" + ft20 + "\\,\\text{MPa}}";

        // The substitution puts ft20 in the numerator as a single fraction. With kmod 1, ft20 25.3
        // and ym 1, a matching ft0d is 25.3 MPa.
        string num_ftd = $@"\frac{{{kmod} \cdot {ft20}\,\text{{MPa}}}}{{{ym}}}";

        // ft0d fills the result key and is also the denominator of the utilization text below, so
        // both places show the same figure.
        string num_ftdvalue = $"{ft0d}"+ "\\,\\text{MPa}";
        // The absolute stress is divided by ft0d. With sigN 3 and ft0d 25.3, the ratio passed
        // separately would be about 0.12.
        string num_eta = $@"\frac{{\vert{sigN}\,\text{{MPa}}\vert}}{{{ft0d}\,\text{{MPa}}}}";

        // The charring-depth substitution is built from bn, the rating and k0, with 7 written in
        // as a literal term; d0 reaches the template only through {NUM_D0_VAL}. With bn 0.7,
        // rating 60 and k0 1, it reads 0.7 \cdot 60 + 1 \cdot 7, which sums to 49.
        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        // deltaFire is inserted exactly as passed. For the inputs above, a matching value renders
        // as {49\,\text{mm}}.
        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";
 
        // A collection initializer calls Add, which throws ArgumentException on a repeated key.
        // Any new entry therefore needs a key that is not already listed here.
        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire},
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_SIGMA_SUB}", num_sigma},
            { "{NUM_SIGMA_VAL}",  num_sigmavalue},
            { "{NUM_FT20_SUB}",num_ft20 },
            { "{NUM_FT20_VAL}", num_ft20value },
            { "{NUM_FTD_SUB}", num_ftd},
            { "{NUM_FTD_VAL}", num_ftdvalue },
            { "{NUM_ETA_SUB}",num_eta },
            { "{NUM_ETA_VAL}", ratio },
        };
        // Keys with no placeholder in the template do nothing, so a tension template may leave out
        // any of these placeholders.
        return SubstituteAll(template, placeholders);
    }
    /// <summary>
    /// Same structure as Tension, with fc in place of ft. The keys FC20 and FCD replace FT20 and
    /// FTD, so a tension template passed here would keep its FT20 and FTD placeholders unfilled.
    /// </summary>
    public static string Compression(string template, string nd, string croSec, string ym, string sigN, string fc0k, string fc0d, string kmod, string fireRating, string bn, string k0, string d0, string deltaFire, string B, string H, string b, string h, string kFi, string fc20, string ratio)
    {
        string num_B = $"{B}" + "\\,\\text{cm}";
        string num_H = $"{H}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        // This is the same axial-stress fraction as in Tension; nd "120" over croSec "400" still
        // displays as 0.3 kN/cm², which is 3 MPa.
        string num_sigma = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
        string num_sigmavalue = $"{sigN}" + "\\,\\text{MPa}";
        // kFi "1.15" and fc0k "24" display as {1.15} \cdot {24\, \text{MPa}}, whose product, 27.6
        // MPa, is what a matching fc20 would show.
        string num_fc20 = $@"{{{kFi}}} \cdot {{{fc0k}\, \text{{MPa}}}}";
        string num_fc20value = "{" + fc20 + "\\,\\text{MPa}}";

        // Written as kmod times a fraction, where Tension uses one combined fraction. With kmod 1,
        // fc20 27.6 and ym 1, a matching fc0d is 27.6 MPa.
        string num_fcd = $@"{kmod}\cdot \frac{{{fc20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fcdvalue = $"{fc0d}" + "\\,\\text{MPa}";
        // The absolute bars let a negative compressive sigN give a positive ratio: sigN -6 over
        // fc0d 27.6 is about 0.22.
        string num_eta = $@"\frac{{\vert {sigN}\,\text{{MPa}} \vert}}{{{fc0d}\,\text{{MPa}}}}";

        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";
 
        // The key set matches Tension except for the FC20 and FCD pairs, so both methods share the
        // same fire-block and ETA placeholders.
        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire},
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_SIGMA_SUB}", num_sigma},
            { "{NUM_SIGMA_VAL}",  num_sigmavalue},
            { "{NUM_FC20_SUB}",num_fc20 },
            { "{NUM_FC20_VAL}", num_fc20value },
            { "{NUM_FCD_SUB}", num_fcd},
            { "{NUM_FCD_VAL}", num_fcdvalue },
            { "{NUM_ETA_SUB}",num_eta },
            { "{NUM_ETA_VAL}", ratio },
        };
        return SubstituteAll(template, placeholders);
    }
    /// <summary>
    /// Biaxial bending check. eta1 and eta2 are two interaction sums that the caller has computed.
    /// Only ratio fills {NUM_ETA_VAL}, and this method fills no {NUM_ETA_SUB} key.
    /// </summary>
    public static string Bending(string template, string sigMy, string sigMz, string fmd, string km, string eta1, string eta2, string myd, string wy, string mzd, string wz, string kmod, string fmk, string ym, string fireRating, string bn, string k0, string d0, string deltaFire, string B, string H, string b, string h, string kFi, string fm20, string ratio)
    {
        string num_B = $"{B}" + "\\,\\text{cm}";
        string num_H = $"{H}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        // km weights the z term in eta1. With sigMy 8, sigMz 2, fmd 20 and km 0.7, the text
        // evaluates to 0.4 + 0.7·0.1 = 0.47.
        string num_eta1 = $@"\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + {km}\cdot\left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
        // eta2 moves km to the y term; the same numbers give 0.7·0.4 + 0.1 = 0.38.
        string num_eta2 = $@"{km}\cdot\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + \left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
        // This is a moment in kN·m over a section modulus in cm³. myd 16 and wy 2000 mean 16e6
        // N·mm over 2e6 mm³, which is 8 MPa.
        string num_sigmay = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
        // Only the z moment is wrapped in \vert, so a negative mzd is displayed as its magnitude.
        string num_sigmaz = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
        // kFi "1.15" and fmk "24" display as {1.15} \cdot {24\, \text{MPa}}, giving 27.6 MPa for a
        // matching fm20.
        string num_fm20 = $@"{{{kFi}}} \cdot {{{fmk}\, \text{{MPa}}}}";
        string num_fm20value = "{" + fm20 + "\\,\\text{MPa}}";
        // With kmod 1, fm20 27.6 and ym 1, the fmd that fills the value key and the eta
        // denominators would be 27.6 MPa.
        string num_fmd = $@"{kmod}\cdot \frac{{{fm20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fmdvalue = "{" + fmd + "\\,\\text{MPa}}";
        
        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";
 
        // The bending stresses use the keys {NUM_SIGMA_MYD} and {NUM_SIGMA_MZD}, which carry only
        // substitution text. The numbers sigMy and sigMz appear only inside the two eta formulas.
        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire},
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_ETA1_SUB}", num_eta1 },
            { "{NUM_ETA1_VAL}", eta1 },
            { "{NUM_ETA2_SUB}", num_eta2 },
            { "{NUM_ETA2_VAL}", eta2 },
            { "{NUM_SIGMA_MYD}", num_sigmay },
            { "{NUM_SIGMA_MZD}",  num_sigmaz},
            { "{NUM_FM20_SUB}",num_fm20 },
            { "{NUM_FM20_VAL}", num_fm20value },
            { "{NUM_FMD_SUB}", num_fmd},
            { "{NUM_FMD_VAL}", num_fmdvalue },
            { "{NUM_ETA_VAL}", ratio },
        };
        return SubstituteAll(template, placeholders);
    }
    /// <summary>
    /// Shear check for both axes. vY and vZ share the same kCrit and croSec, so both stresses are
    /// shown over the same reduced area. Each axis gets its own ETA1 or ETA2 pair, and ratio fills
    /// the overall result.
    /// </summary>
    public static string Shear(string template, string vY, string vZ, string kCrit, string croSec, string fvk, string ym, string kmod, string sigVy, string sigVz, string fvd, string eta1, string eta2, string fireRating, string bn, string k0, string d0, string deltaFire, string B, string H, string b, string h, string kFi, string fv20, string ratio)
    {
        string num_B = $"{B}" + "\\,\\text{cm}";
        string num_H = $"{H}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        // \frac{3}{2} is a plain verbatim literal joined to the interpolated part, because in an
        // interpolated string its braces would need doubling. vY 30, kCrit 0.67 and croSec 400
        // give 1.5·30/(0.67·400) kN/cm², about 1.68 MPa.
        string num_sigmay = @"\frac{3}{2} \cdot " + $@"\frac{{{vY}\,\text{{kN}}}}{{{kCrit} \cdot {croSec}\,\text{{cm²}}}}";
        // sigVy is shown exactly as given; nothing here ties it to the fraction above.
        string num_sigmay_value = $"{sigVy}" + "\\,\\text{MPa}";
        string num_sigmaz = @"\frac{3}{2} \cdot " + $@"\frac{{{vZ}\,\text{{kN}}}}{{{kCrit} \cdot {croSec}\,\text{{cm²}}}}";
        string num_sigmaz_value = $"{sigVz}" + "\\,\\text{MPa}";

        // kFi "1.15" and fvk "3.5" give a product of about 4.03 MPa for a matching fv20.
        string num_fv20 = $@"{{{kFi}}} \cdot {{{fvk}\, \text{{MPa}}}}";
        string num_fv20value = "{" + fv20 + "\\,\\text{MPa}}";
        
        // With kmod 1, fv20 4.03 and ym 1, a matching fvd is 4.03 MPa.
        string num_fvd = $@"{kmod} \cdot \frac{{{fv20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fvdvalue = "{" + fvd + "\\,\\text{MPa}}";

        // The absolute value keeps a negative shear stress from giving a negative ratio: sigVy
        // 1.68 over fvd 4.03 is about 0.42.
        string num_eta1 = $@"\frac{{\vert{sigVy}\,\text{{MPa}}\vert}}{{{fvd}\,\text{{MPa}}}}";
        string num_eta2 = $@"\frac{{\vert{sigVz}\,\text{{MPa}}\vert}}{{{fvd}\,\text{{MPa}}}}";
        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";
 
        // The two shear stresses fill the TAU1 and TAU2 keys, not SIGMA keys, even though the
        // local variables are named sigma.
        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire},
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_TAU1_SUB}", num_sigmay },
            { "{NUM_TAU1_VAL}", num_sigmay_value },
            { "{NUM_TAU2_SUB}", num_sigmaz },
            { "{NUM_TAU2_VAL}",  num_sigmaz_value},
            { "{NUM_FV20_SUB}",num_fv20 },
            { "{NUM_FV20_VAL}", num_fv20value },
            { "{NUM_FVD_SUB}", num_fvd },
            { "{NUM_FVD_VAL}", num_fvdvalue },
            { "{NUM_ETA1_SUB}", num_eta1 },
            { "{NUM_ETA1_VAL}", eta1 },
            { "{NUM_ETA2_SUB}", num_eta2 },
            { "{NUM_ETA2_VAL}",  eta2},
            { "{NUM_ETA_VAL}", ratio },
        };
        return SubstituteAll(template, placeholders);
    }
    /// <summary>
    /// Torsion check. There is no B or H parameter here: croSecBase and croSecHeight fill the keys
    /// that other methods fill from B and H, and they also feed the shape-factor formula.
    /// </summary>
    public static string Torsion(string template, string kshape, string sigMt, string ym, string fvd, string fvk, string mt, string wt, string croSecBase, string croSecHeight, string kmod, string fireRating, string bn, string k0, string d0, string deltaFire, string b, string h, string kFi, string fv20, string ratio)
    {
        // croSecBase goes to {NUM_B_VAL} and croSecHeight to {NUM_H_VAL}, so the section sizes and
        // the shape-factor fraction always show the same numbers.
        string num_B = $"{croSecBase}" + "\\,\\text{cm}";
        string num_H = $"{croSecHeight}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        // mt 2 kN·m over wt 1000 cm³ is 2e6 N·mm over 1e6 mm³, so a matching sigMt is 2 MPa.
        string num_tau = $@"\frac{{\vert{mt}\,\text{{kN·m}}\vert}}{{{wt}\,\text{{cm³}}}}";
        string num_tau_value = $"{sigMt}" + "\\,\\text{MPa}";

        // This is the same kFi times fvk product as in Shear, filled into the FV20 keys.
        string num_fv20 = $@"{{{kFi}}} \cdot {{{fvk}\, \text{{MPa}}}}";
        string num_fv20value = "{" + fv20 + "\\,\\text{MPa}}";

        string num_fvd = $@"{kmod}\cdot\frac{{{fv20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fvdvalue = fvd + "\\,\\text{MPa}";
        // Height 60 over base 20 gives 1 + 0.15·3 = 1.45. The cap of 2 applies once height over
        // base reaches 20/3. kshape itself is passed in, not computed here.
        string num_kshape = @$"\min(1 + 0.15 \cdot\frac{{{croSecHeight}\,\text{{cm}}}}{{{croSecBase}\,\text{{cm}}}}, 2)"; 
        // sigMt is divided by kshape times fvd: sigMt 2, kshape 1.45 and fvd 4.03 give about 0.34.
        string num_eta = $@"\frac{{\vert{sigMt}\,\text{{MPa}}\vert}}{{{kshape} \cdot {fvd}\,\text{{MPa}}}}";

        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";
        // Besides the fire block, this method fills the TAU, FV20, FVD, KSH and ETA pairs; there
        // are no TAU1 or TAU2 keys.
        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire},
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_TAU_SUB}", num_tau },
            { "{NUM_TAU_VAL}", num_tau_value },
            { "{NUM_FV20_SUB}",num_fv20 },
            { "{NUM_FV20_VAL}", num_fv20value },
            { "{NUM_FVD_SUB}", num_fvd},
            { "{NUM_FVD_VAL}", num_fvdvalue },
            { "{NUM_KSH_SUB}",num_kshape},
            { "{NUM_KSH_VAL}", kshape},
            { "{NUM_ETA_SUB}", num_eta},
            { "{NUM_ETA_VAL}",ratio },
        };
        return SubstituteAll(template, placeholders);
    }
    /// <summary>
    /// Combines the bending and tension texts. The stress keys are SIGMAY, SIGMAZ and SIGMAT, not
    /// the SIGMA_MYD and SIGMA keys used by Bending and Tension, so templates for those methods do
    /// not fit here.
    /// </summary>
    public static string CombinedBendingTension(string template, string sigMy, string sigMz, string fmd, string km, string myd, string wy, string mzd, string wz, string kmod, string fmk, string ft0k, string ft0d, string ym, string nd, string croSec, string sigN, string eta1, string eta2, string fireRating, string bn, string k0, string d0, string deltaFire, string B, string H, string b, string h, string kFi, string fm20, string ft20, string ratio)
    {
        string num_B = $"{B}" + "\\,\\text{cm}";
        string num_H = $"{H}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        // As in Bending, the y moment is not wrapped in \vert and the z moment is; SIGMAY and
        // SIGMAZ also get value keys here.
        string num_sigmay = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
        string num_sigmay_value = $"{sigMy}" + "\\,\\text{MPa}";
        string num_sigmaz = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
        string num_sigmaz_value = $"{sigMz}" + "\\,\\text{MPa}";
        string num_fm20 = $@"{{{kFi}}} \cdot {{{fmk}\, \text{{MPa}}}}";
        string num_fm20value = "{" + fm20 + "\\,\\text{MPa}}";
        string num_fmd = $@"{kmod}\cdot \frac{{{fm20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fmdvalue = fmd + "\\,\\text{MPa}";
        // This is the axial part as in Tension, nd over croSec, filled into the SIGMAT pair.
        string num_sigmat = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
        string num_sigmat_value = $"{sigN}" + "\\,\\text{MPa}";
        string num_ft20 = $@"{{{kFi}}} \cdot {{{ft0k}\, \text{{MPa}}}}";
        string num_ft20value = "{" + ft20 + "\\,\\text{MPa}}";
        // The FTD substitution is written as kmod times a fraction, where Tension uses one
        // combined fraction; the displayed value is ft0d.
        string num_ftd = $@"{kmod}\cdot \frac{{{ft20}\,\text{{MPa}}}}{{{ym}}}";
        string num_ftdvalue = ft0d + "\\,\\text{MPa}";
        // The axial term has no absolute bars. sigN 2 over ft0d 10 adds 0.2, so with bending
        // ratios 0.4 and 0.1 and km 0.7, eta1 reads 0.2 + 0.4 + 0.07 = 0.67.
        string num_eta1 = $@"\frac{{{sigN}\,\text{{MPa}}}}{{{ft0d}\,\text{{MPa}}}} + \left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + {km}\cdot\left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
        // eta2 moves km to the y term: 0.2 + 0.28 + 0.1 = 0.58.
        string num_eta2 = $@"\frac{{{sigN}\,\text{{MPa}}}}{{{ft0d}\,\text{{MPa}}}} + {km}\cdot\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + \left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";

        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";

        // This method fills 29 keys. The FM20 and FT20 pairs both come from the same kFi.
        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire },
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_SIGMAY_SUB}", num_sigmay },
            { "{NUM_SIGMAY_VAL}", num_sigmay_value },
            { "{NUM_SIGMAZ_SUB}", num_sigmaz },
            { "{NUM_SIGMAZ_VAL}", num_sigmaz_value },
            { "{NUM_FM20_SUB}", num_fm20 },
            { "{NUM_FM20_VAL}", num_fm20value },
            { "{NUM_FMD_SUB}", num_fmd },
            { "{NUM_FMD_VAL}", num_fmdvalue },
            { "{NUM_SIGMAT_SUB}", num_sigmat },
            { "{NUM_SIGMAT_VAL}", num_sigmat_value },
            { "{NUM_FT20_SUB}", num_ft20 },
            { "{NUM_FT20_VAL}", num_ft20value },
            { "{NUM_FTD_SUB}", num_ftd },
            { "{NUM_FTD_VAL}", num_ftdvalue },
            { "{NUM_ETA1_SUB}", num_eta1 },
            { "{NUM_ETA1_VAL}", eta1 },
            { "{NUM_ETA2_SUB}", num_eta2 },
            { "{NUM_ETA2_VAL}", eta2 },
            { "{NUM_ETA_VAL}", ratio },
        };
        return SubstituteAll(template, placeholders);
    }
    /// <summary>
    /// Same layout as CombinedBendingTension, with the compression keys SIGMAC, FC20 and FCD and a
    /// squared axial term in both sums.
    /// </summary>
    public static string CombinedBendingCompression(string template, string sigMy, string sigMz, string fmd, string km, string myd, string wy, string mzd, string wz, string kmod, string fmk, string fc0k, string fc0d, string ym, string nd, string croSec, string sigN, string eta1, string eta2, string fireRating, string bn, string k0, string d0, string deltaFire, string B, string H, string b, string h, string kFi, string fm20, string fc20, string ratio)
    {
        string num_B = $"{B}" + "\\,\\text{cm}";
        string num_H = $"{H}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        string num_sigmay = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
        string num_sigmay_value = $"{sigMy}" + "\\,\\text{MPa}";
        string num_sigmaz = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
        string num_sigmaz_value = $"{sigMz}" + "\\,\\text{MPa}";
        string num_fm20 = $@"{{{kFi}}} \cdot {{{fmk}\, \text{{MPa}}}}";
        string num_fm20value = "{" + fm20 + "\\,\\text{MPa}}";
        string num_fmd = $@"{kmod}\cdot \frac{{{fm20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fmdvalue = fmd + "\\,\\text{MPa}";
        // The axial stress fraction fills the SIGMAC pair, so a template written for SIGMAT would
        // stay unfilled here.
        string num_sigmac = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
        string num_sigmac_value = $"{sigN}" + "\\,\\text{MPa}";
        string num_fc20 = $@"{{{kFi}}} \cdot {{{fc0k}\, \text{{MPa}}}}";
        string num_fc20value = "{" + fc20 + "\\,\\text{MPa}}";
        string num_fcd = $@"{kmod}\cdot \frac{{{fc20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fcdvalue = fc0d + "\\,\\text{MPa}";
        // The absolute axial ratio is squared: sigN -6 over fc0d 20 gives 0.3² = 0.09. With
        // bending terms 0.4 and 0.1 and km 0.7, eta1 reads 0.09 + 0.4 + 0.07 = 0.56.
        string num_eta1 = $@"\left( \frac{{\vert{sigN}\,\text{{MPa}}\vert}}{{{fc0d}\,\text{{MPa}}}} \right)^2 + \left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + {km}\cdot\left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
        // eta2 keeps the same squared axial term and moves km to y: 0.09 + 0.28 + 0.1 = 0.47.
        string num_eta2 = $@"\left( \frac{{\vert{sigN}\,\text{{MPa}}\vert}}{{{fc0d}\,\text{{MPa}}}} \right)^2 + {km}\cdot\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + \left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";

        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";

        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire },
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_SIGMAY_SUB}", num_sigmay },
            { "{NUM_SIGMAY_VAL}", num_sigmay_value },
            { "{NUM_SIGMAZ_SUB}", num_sigmaz },
            { "{NUM_SIGMAZ_VAL}", num_sigmaz_value },
            { "{NUM_FM20_SUB}", num_fm20 },
            { "{NUM_FM20_VAL}", num_fm20value },
            { "{NUM_FMD_SUB}", num_fmd },
            { "{NUM_FMD_VAL}", num_fmdvalue },
            { "{NUM_SIGMAC_SUB}", num_sigmac },
            { "{NUM_SIGMAC_VAL}", num_sigmac_value },
            { "{NUM_FC20_SUB}", num_fc20 },
            { "{NUM_FC20_VAL}", num_fc20value },
            { "{NUM_FCD_SUB}", num_fcd },
            { "{NUM_FCD_VAL}", num_fcdvalue },
            { "{NUM_ETA1_SUB}", num_eta1 },
            { "{NUM_ETA1_VAL}", eta1 },
            { "{NUM_ETA2_SUB}", num_eta2 },
            { "{NUM_ETA2_VAL}", eta2 },
            { "{NUM_ETA_VAL}", ratio },
        };
        return SubstituteAll(template, placeholders);
    }
    /// <summary>
    /// Adds buckling to the compression and bending text. Relative slenderness, the factors ky and
    /// kz, and the reductions kcy and kcz are shown as formulas next to caller-supplied values. kcy
    /// divides the axial term in eta1 and kcz in eta2.
    /// </summary>
    public static string CompressionAndBendingColumn_PrimaryFormat(string template, string sigMy, string sigMz, string fmd, string km, string myd, string wy, string mzd, string wz, string kmod, string fmk, string fc0k, string fc0d, string ym, string nd, string croSec, string sigN, string lamy, string lamz, string e0, string beta, string lamyrel, string lamzrel, string ky, string kz, string kcy, string kcz, string eta1, string eta2, string fireRating, string bn, string k0, string d0, string deltaFire, string B, string H, string b, string h, string kFi, string fm20, string fc20, string ratio)
    {
        string num_B = $"{B}" + "\\,\\text{cm}";
        string num_H = $"{H}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        string num_sigmay = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
        string num_sigmay_value = $"{sigMy}" + "\\,\\text{MPa}";
        string num_sigmaz = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
        string num_sigmaz_value = $"{sigMz}" + "\\,\\text{MPa}";
        string num_fm20 = $@"{{{kFi}}} \cdot {{{fmk}\, \text{{MPa}}}}";
        string num_fm20value = "{" + fm20 + "\\,\\text{MPa}}";
        string num_fmd = $@"{kmod}\cdot \frac{{{fm20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fmdvalue = fmd + "\\,\\text{MPa}";
        string num_sigmac = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
        string num_sigmac_value = $"{sigN}" + "\\,\\text{MPa}";
        string num_fc20 = $@"{{{kFi}}} \cdot {{{fc0k}\, \text{{MPa}}}}";
        string num_fc20value = "{" + fc20 + "\\,\\text{MPa}}";
        string num_fcd = $@"{kmod}\cdot \frac{{{fc20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fcdvalue = fc0d + "\\,\\text{MPa}";
        // Relative slenderness is lamy/π·sqrt(fc20/e0). lamy 80, fc20 24 and e0 9600 give
        // 25.46·0.05 ≈ 1.27. {NUM_LAMBDAY_VAL} takes lamyrel, not lamy.
        string num_lambday = $@"\frac{{{lamy}}}{{\pi}} \sqrt{{\frac{{{fc20}\,\text{{MPa}}}}{{{e0}\,\text{{MPa}}}}}}";
        string num_lambdaz = $@"\frac{{{lamz}}}{{\pi}} \sqrt{{\frac{{{fc20}\,\text{{MPa}}}}{{{e0}\,\text{{MPa}}}}}}";
        // beta 0.1 with lamyrel 1.27 gives 0.5(1 + 0.1·0.97 + 1.62) ≈ 1.36. The kz line repeats
        // this with lamzrel.
        string num_ky = $@"0.5 \left(1 + {{{beta}}} \left({{{lamyrel}}} - 0.3\right) + {{{lamyrel}}}^2\right)";
        string num_kz = $@"0.5 \left(1 + {{{beta}}} \left({{{lamzrel}}} - 0.3\right) + {{{lamzrel}}}^2\right)";
        // With ky 1.36 and lamyrel 1.27, sqrt(1.85 − 1.62) ≈ 0.48, so kcy ≈ 1/1.84 ≈ 0.54.
        string num_kcy = $@"\frac{{1}}{{{ky} + \sqrt{{{ky}^2 - {{{lamyrel}}}^2}}}}";
        string num_kcz = $@"\frac{{1}}{{{kz} + \sqrt{{{kz}^2 - {{{lamzrel}}}^2}}}}";
        // sigN 6 over kcy 0.54 times fc0d 20 gives an axial term of about 0.56, to which the
        // bending terms from the Bending example are added.
        string num_eta1 = $@"\left| \frac{{{sigN}\,\text{{MPa}}}}{{{kcy} \cdot {fc0d}\,\text{{MPa}}}}\right| + \left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + {km}\cdot\left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
        // The second sum swaps to kcz for the axial term and puts km on the y bending term.
        string num_eta2 = $@"\left| \frac{{{sigN}\,\text{{MPa}}}}{{{kcz} \cdot {fc0d}\,\text{{MPa}}}} \right| + {km}\cdot\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + \left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";

        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";

        // The seven buckling pairs (LAMBDAY, LAMBDAZ, KY, KZ, KCY, KCZ and the eta pairs) sit on
        // top of the 22 keys of the combined compression method.
        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire },
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_SIGMAY_SUB}", num_sigmay },
            { "{NUM_SIGMAY_VAL}", num_sigmay_value },
            { "{NUM_SIGMAZ_SUB}", num_sigmaz },
            { "{NUM_SIGMAZ_VAL}", num_sigmaz_value },
            { "{NUM_FM20_SUB}", num_fm20 },
            { "{NUM_FM20_VAL}", num_fm20value },
            { "{NUM_FMD_SUB}", num_fmd },
            { "{NUM_FMD_VAL}", num_fmdvalue },
            { "{NUM_SIGMAC_SUB}", num_sigmac },
            { "{NUM_SIGMAC_VAL}", num_sigmac_value },
            { "{NUM_FC20_SUB}", num_fc20 },
            { "{NUM_FC20_VAL}", num_fc20value },
            { "{NUM_FCD_SUB}", num_fcd },
            { "{NUM_FCD_VAL}", num_fcdvalue },
            { "{NUM_LAMBDAY_SUB}", num_lambday },
            { "{NUM_LAMBDAY_VAL}", lamyrel },
            { "{NUM_LAMBDAZ_SUB}", num_lambdaz },
            { "{NUM_LAMBDAZ_VAL}", lamzrel },
            { "{NUM_KY_SUB}", num_ky },
            { "{NUM_KY_VAL}", ky },
            { "{NUM_KZ_SUB}", num_kz },
            { "{NUM_KZ_VAL}", kz },
            { "{NUM_KCY_SUB}", num_kcy },
            { "{NUM_KCY_VAL}", kcy },
            { "{NUM_KCZ_SUB}", num_kcz },
            { "{NUM_KCZ_VAL}", kcz },
            { "{NUM_ETA1_SUB}", num_eta1 },
            { "{NUM_ETA1_VAL}", eta1 },
            { "{NUM_ETA2_SUB}", num_eta2 },
            { "{NUM_ETA2_VAL}", eta2 },
            { "{NUM_ETA_VAL}", ratio },
        };
        return SubstituteAll(template, placeholders);
    }
    /// <summary>
    /// Fills the same keys as CombinedBendingCompression and takes the same arguments in the same
    /// order. Only the fcd substitution is written as one fraction, and the squared axial ratio has
    /// no \vert, which does not change the value of the square.
    /// </summary>
    public static string CompressionAndBendingColumn_SecondaryFormat(string template, string sigMy, string sigMz, string fmd, string km, string myd, string wy, string mzd, string wz, string kmod, string fmk, string fc0k, string fc0d, string ym, string nd, string croSec, string sigN, string eta1, string eta2, string fireRating, string bn, string k0, string d0, string deltaFire, string B, string H, string b, string h, string kFi, string fm20, string fc20, string ratio)
    {
        string num_B = $"{B}" + "\\,\\text{cm}";
        string num_H = $"{H}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        string num_sigmay = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
        string num_sigmay_value = $"{sigMy}" + "\\,\\text{MPa}";
        string num_sigmaz = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
        string num_sigmaz_value = $"{sigMz}" + "\\,\\text{MPa}";
        string num_fm20 = $@"{{{kFi}}} \cdot {{{fmk}\, \text{{MPa}}}}";
        string num_fm20value = "{" + fm20 + "\\,\\text{MPa}}";
        string num_fmd = $@"{kmod}\cdot \frac{{{fm20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fmdvalue = fmd + "\\,\\text{MPa}";
        string num_sigmac = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
        string num_sigmac_value = $"{sigN}" + "\\,\\text{MPa}";
        string num_fc20 = $@"{{{kFi}}} \cdot {{{fc0k}\, \text{{MPa}}}}";
        string num_fc20value = "{" + fc20 + "\\,\\text{MPa}}";
        string num_fcd = $@"\frac{{{kmod} \cdot {fc20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fcdvalue = fc0d + "\\,\\text{MPa}";
        // A negative sigN appears as a negative number inside the parentheses, and the square
        // still gives (−6/20)² = 0.09.
        string num_eta1 = $@"\left( \frac{{{sigN}\,\text{{MPa}}}}{{{fc0d}\,\text{{MPa}}}} \right)^2 + \left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + {km}\cdot\left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";
        string num_eta2 = $@"\left( \frac{{{sigN}\,\text{{MPa}}}}{{{fc0d}\,\text{{MPa}}}} \right)^2 + {km}\cdot\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right| + \left|\frac{{{sigMz}\,\text{{MPa}}}}{{{fmd}\,\text{{MPa}}}}\right|";

        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";

        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire },
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_SIGMAY_SUB}", num_sigmay },
            { "{NUM_SIGMAY_VAL}", num_sigmay_value },
            { "{NUM_SIGMAZ_SUB}", num_sigmaz },
            { "{NUM_SIGMAZ_VAL}", num_sigmaz_value },
            { "{NUM_FM20_SUB}", num_fm20 },
            { "{NUM_FM20_VAL}", num_fm20value },
            { "{NUM_FMD_SUB}", num_fmd },
            { "{NUM_FMD_VAL}", num_fmdvalue },
            { "{NUM_SIGMAC_SUB}", num_sigmac },
            { "{NUM_SIGMAC_VAL}", num_sigmac_value },
            { "{NUM_FC20_SUB}", num_fc20 },
            { "{NUM_FC20_VAL}", num_fc20value },
            { "{NUM_FCD_SUB}", num_fcd },
            { "{NUM_FCD_VAL}", num_fcdvalue },
            { "{NUM_ETA1_SUB}", num_eta1 },
            { "{NUM_ETA1_VAL}", eta1 },
            { "{NUM_ETA2_SUB}", num_eta2 },
            { "{NUM_ETA2_VAL}", eta2 },
            { "{NUM_ETA_VAL}", ratio },
        };
        return SubstituteAll(template, placeholders);
    }
    /// <summary>
    /// Lateral-torsional check for a beam under compression and bending. It shows buckling factors
    /// as in the column method, the critical bending stresses, the relative slenderness for
    /// bending, a range label picked from lamYZ, and sums with a squared bending term. The
    /// compressive design strength uses {NUM_CTD_SUB} and {NUM_CTD_VAL}; {NUM_FCD_...} placeholders
    /// are not filled by this method.
    /// </summary>
    public static string CompressionAndBendingBeam_PrimaryFormat(string template, string sigMy, string sigMz, string fmd, string km, string myd, string wy, string mzd, string wz, string kmod, string fmk, string fc0k, string fc0d, string ym, string nd, string croSec, string sigN, string lamy, string lamz, string e0, string g0, string beta, string lamyrel, string lamzrel, string ky, string kz, string kcy, string kcz, string kcrity, string kcritz, string kcritYZ, string Iy, string Iz, string It, string Lef, string SigmaMCritY, string SigmaMCritZ, string SigmaMCritYZ, string eta1, string eta2, string fireRating, string bn, string k0, string d0, string deltaFire, string B, string H, string b, string h, double lamYZ, string kFi, string fm20, string fc20, string ratio)
    {
        string num_B = $"{B}" + "\\,\\text{cm}";
        string num_H = $"{H}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        string num_sigmay = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
        string num_sigmay_value = $"{sigMy}" + "\\,\\text{MPa}";
        string num_sigmaz = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
        string num_sigmaz_value = $"{sigMz}" + "\\,\\text{MPa}";
        string num_fm20 = $@"{{{kFi}}} \cdot {{{fmk}\, \text{{MPa}}}}";
        string num_fm20value = "{" + fm20 + "\\,\\text{MPa}}";
        string num_fmd = $@"{kmod}\cdot \frac{{{fm20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fmdvalue = fmd + "\\,\\text{MPa}";
        string num_sigmac = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
        string num_sigmac_value = $"{sigN}" + "\\,\\text{MPa}";
        string num_fc20 = $@"{{{kFi}}} \cdot {{{fc0k}\, \text{{MPa}}}}";
        string num_fc20value = "{" + fc20 + "\\,\\text{MPa}}";
        // This fcd text fills the CTD keys listed further down, not FCD keys.
        string num_fcd = $@"\frac{{{kmod} \cdot {fc20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fcdvalue = fc0d + "\\,\\text{MPa}";
        string num_lambday = $@"\frac{{{lamy}}}{{\pi}} \sqrt{{\frac{{{fc20}\,\text{{MPa}}}}{{{e0}\,\text{{MPa}}}}}}";
        string num_lambdaz = $@"\frac{{{lamz}}}{{\pi}} \sqrt{{\frac{{{fc20}\,\text{{MPa}}}}{{{e0}\,\text{{MPa}}}}}}";
        string num_ky = $@"0.5 \left(1 + {{{beta}}} \left({{{lamyrel}}} - 0.3\right) + {{{lamyrel}}}^2\right)";
        string num_kz = $@"0.5 \left(1 + {{{beta}}} \left({{{lamzrel}}} - 0.3\right) + {{{lamzrel}}}^2\right)";
        string num_kcy = $@"\frac{{1}}{{{ky} + \sqrt{{{ky}^2 - {{{lamyrel}}}^2}}}}";
        string num_kcz = $@"\frac{{1}}{{{kz} + \sqrt{{{kz}^2 - {{{lamzrel}}}^2}}}}";
        // The critical-stress text pairs Iy with wz, and the z version pairs Iz with wy. The units
        // are written as MPa, cm⁴, m and cm³; the shown result, SigmaMCritY, is passed in.
        string num_scrity = $@"\frac{{\pi \cdot \sqrt{{{e0}\, \text{{MPa}} \cdot {Iy}\, \text{{cm⁴}} \cdot {g0}\, \text{{MPa}} \cdot {It}\, \text{{cm⁴}}}}}}{{{Lef}\,\text{{m}} \cdot {wz}\,\text{{cm³}}}}";
        // The two directional critical-stress values get an MPa label, while SigmaMCritYZ is
        // inserted into {NUM_SCRIT_VAL} bare.
        string num_scrity_value = SigmaMCritY + "\\,\\text{MPa}";
        string num_scritz = $@"\frac{{\pi \cdot \sqrt{{{e0}\, \text{{MPa}} \cdot {Iz}\, \text{{cm⁴}} \cdot {g0}\, \text{{MPa}} \cdot {It}\, \text{{cm⁴}}}}}}{{{Lef}\,\text{{m}} \cdot {wy}\,\text{{cm³}}}}";
        string num_scritz_value = SigmaMCritZ + "\\,\\text{MPa}";
        // fm20 is taken over the combined SigmaMCritYZ: fm20 27.6 and 45 MPa give sqrt(0.613) ≈
        // 0.78, which is in the middle band below.
        string num_lamrel = $@"\sqrt{{\frac{{{fm20}\, \text{{MPa}}}}{{{SigmaMCritYZ}\, \text{{MPa}}}}}}";
        // Both start empty, but every branch below assigns them, so neither reaches the dictionary
        // empty.
        string kcritCondition = string.Empty;
        string kcritValue = string.Empty;
        // lamYZ only selects which range text is shown. Exactly 0.75 falls in the lowest band, and
        // exactly 1.4 falls in the middle band. NaN fails both tests and falls through to the
        // lowest band. In every branch, kcritValue is the passed kcritYZ.
        if (lamYZ > 0.75 && lamYZ <= 1.4)
        {
            // The label writes the limits with decimal commas, while the test compares against
            // 0.75 and 1.4.
            kcritCondition = "\\text{0,75 < } \\lambda_{rel,m} \\text{ ≤ 1,4}";
            kcritValue = "{" + kcritYZ + "}";
        }
        else if (lamYZ > 1.4)
        {
            kcritCondition = "\\lambda_{rel,m} > \\text{1,4}";
            kcritValue = "{" + kcritYZ + "}";
        }
        else
        {
            kcritCondition = "\\lambda_{rel,m} \\text{ ≤ 0,75}";
            kcritValue = "{" + kcritYZ + "}";
        }
        // The squared bending term is over kcritYZ·fmd, plus the axial term over kcz·fc0d. sigMy
        // 10, kcritYZ 0.9 and fmd 20 give (10/18)² ≈ 0.31, and sigN 3, kcz 0.5 and fc0d 20 add
        // 0.3, for about 0.61.
        string num_eta1 = $@"\left( \frac{{{sigMy}\,\text{{MPa}}}}{{{kcritYZ} \cdot {fmd}\,\text{{MPa}}}}\right)^2 + \left|\frac{{{sigN}\,\text{{MPa}}}}{{{kcz} \cdot {fc0d}\,\text{{MPa}}}}\right|";
        // eta2 uses sigMz with the same kcritYZ and switches the axial term to kcy.
        string num_eta2 = $@"\left( \frac{{{sigMz}\,\text{{MPa}}}}{{{kcritYZ} \cdot {fmd}\,\text{{MPa}}}}\right)^2 + \left|\frac{{{sigN}\,\text{{MPa}}}}{{{kcy} \cdot {fc0d}\,\text{{MPa}}}}\right|";

        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";

        // {NUM_LAMREL_VAL} is the only value produced by formatting a double, through
        // ExtensionMethods.Format2digits on lamYZ. It may therefore differ from SigmaMCritYZ-based
        // text the caller formatted elsewhere.
        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire },
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_SIGMAY_SUB}", num_sigmay },
            { "{NUM_SIGMAY_VAL}", num_sigmay_value },
            { "{NUM_SIGMAZ_SUB}", num_sigmaz },
            { "{NUM_SIGMAZ_VAL}", num_sigmaz_value },
            { "{NUM_FM20_SUB}", num_fm20 },
            { "{NUM_FM20_VAL}", num_fm20value },
            { "{NUM_FMD_SUB}", num_fmd },
            { "{NUM_FMD_VAL}", num_fmdvalue },
            { "{NUM_SIGMAC_SUB}", num_sigmac },
            { "{NUM_SIGMAC_VAL}", num_sigmac_value },
            { "{NUM_FC20_SUB}", num_fc20 },
            { "{NUM_FC20_VAL}", num_fc20value },
            { "{NUM_CTD_SUB}", num_fcd },
            { "{NUM_CTD_VAL}", num_fcdvalue },
            { "{NUM_LAMBDAY_SUB}", num_lambday },
            { "{NUM_LAMBDAY_VAL}", lamyrel },
            { "{NUM_LAMBDAZ_SUB}", num_lambdaz },
            { "{NUM_LAMBDAZ_VAL}", lamzrel },
            { "{NUM_KY_SUB}", num_ky },
            { "{NUM_KY_VAL}", ky },
            { "{NUM_KZ_SUB}", num_kz },
            { "{NUM_KZ_VAL}", kz },
            { "{NUM_KCY_SUB}", num_kcy },
            { "{NUM_KCY_VAL}", kcy },
            { "{NUM_KCZ_SUB}", num_kcz },
            { "{NUM_KCZ_VAL}", kcz },
            { "{NUM_SCRITY_SUB}", num_scrity },
            { "{NUM_SCRITY_VAL}", num_scrity_value },
            { "{NUM_SCRITZ_SUB}", num_scritz },
            { "{NUM_SCRITZ_VAL}", num_scritz_value },
            { "{NUM_SCRIT_VAL}", SigmaMCritYZ },
            { "{NUM_LAMREL_SUB}", num_lamrel },
            { "{NUM_LAMREL_VAL}", ExtensionMethods.Format2digits(lamYZ) },
            { "{KCRIT_CONDITION}", kcritCondition },
            { "{KCRIT_VALUE}", kcritValue },
            { "{NUM_ETA1_SUB}", num_eta1 },
            { "{NUM_ETA1_VAL}", eta1 },
            { "{NUM_ETA2_SUB}", num_eta2 },
            { "{NUM_ETA2_VAL}", eta2 },
            { "{NUM_ETA_VAL}", ratio },
        };
        return SubstituteAll(template, placeholders);
    }
    /// <summary>
    /// Bending-only variant of the beam check. It keeps the critical-stress, relative-slenderness
    /// and range-label text, but has no buckling-factor, compressive-strength or fc20 keys, and its
    /// eta formulas hold only the bending term.
    /// </summary>
    public static string CompressionAndBendingBeam_SecondaryFormat(string template, string sigMy, string sigMz, string fmd, string km, string myd, string wy, string mzd, string wz, string kmod, string fmk, string fc0k, string fc0d, string ym, string nd, string croSec, string sigN, string lamy, string lamz, string e0, string g0, string beta, string lamyrel, string lamzrel, string ky, string kz, string kcy, string kcz, string kcritYZ, string Iy, string Iz, string It, string Lef, string SigmaMCritY, string SigmaMCritZ, string SigmaMCritYZ, string eta1, string eta2, string fireRating, string bn, string k0, string d0, string deltaFire, string B, string H, string b, string h, double lamYZ, string kFi, string fm20, string ratio)
    {
        string num_B = $"{B}" + "\\,\\text{cm}";
        string num_H = $"{H}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        string num_sigmay = $@"\frac{{{myd}\,\text{{kN·m}}}}{{{wy}\,\text{{cm³}}}}";
        string num_sigmay_value = $"{sigMy}" + "\\,\\text{MPa}";
        string num_sigmaz = $@"\frac{{\vert{mzd}\,\text{{kN·m}}\vert}}{{{wz}\,\text{{cm³}}}}";
        string num_sigmaz_value = $"{sigMz}" + "\\,\\text{MPa}";
        string num_fm20 = $@"{{{kFi}}} \cdot {{{fmk}\, \text{{MPa}}}}";
        string num_fm20value = "{" + fm20 + "\\,\\text{MPa}}";
        string num_fmd = $@"{kmod}\cdot \frac{{{fm20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fmdvalue = fmd + "\\,\\text{MPa}";
        string num_sigmac = $@"\frac{{{nd}\,\text{{kN}}}}{{{croSec}\,\text{{cm²}}}}";
        // The axial stress value carries the extra word Negligible after the unit, inside \text,
        // so the template prints it next to the number.
        string num_sigmac_value = $"{sigN}" + "\\,\\text{MPa  |  Negligible}";
        string num_scrity = $@"\frac{{\pi \cdot \sqrt{{{e0}\, \text{{MPa}} \cdot {Iy}\, \text{{cm⁴}} \cdot {g0}\, \text{{MPa}} \cdot {It}\, \text{{cm⁴}}}}}}{{{Lef}\,\text{{m}} \cdot {wz}\,\text{{cm³}}}}";
        string num_scrity_value = SigmaMCritY + "\\,\\text{MPa}";
        string num_scritz = $@"\frac{{\pi \cdot \sqrt{{{e0}\, \text{{MPa}} \cdot {Iz}\, \text{{cm⁴}} \cdot {g0}\, \text{{MPa}} \cdot {It}\, \text{{cm⁴}}}}}}{{{Lef}\,\text{{m}} \cdot {wy}\,\text{{cm³}}}}";
        string num_scritz_value = SigmaMCritZ + "\\,\\text{MPa}";
        // This is the same fm20 over SigmaMCritYZ root as in the primary beam method; fm20 27.6
        // and 45 MPa again give about 0.78.
        string num_lamrel = $@"\sqrt{{\frac{{{fm20}\, \text{{MPa}}}}{{{SigmaMCritYZ}\, \text{{MPa}}}}}}";
        string kcritCondition = string.Empty;
        string kcritValue = string.Empty;
        // The bands are the same as in the primary beam method. lamYZ 0.5 gives the ≤ 0,75 label,
        // 1.0 the middle label and 1.6 the > 1,4 label; in every case the value text is kcritYZ in
        // braces.
        if (lamYZ > 0.75 && lamYZ <= 1.4)
        {
            kcritCondition = "\\text{0,75 < } \\lambda_{rel,m} \\text{ ≤ 1,4}";
            kcritValue = "{" + kcritYZ + "}";
        }
        else if (lamYZ > 1.4)
        {
            kcritCondition = "\\lambda_{rel,m} > \\text{1,4}";
            kcritValue = "{" + kcritYZ + "}";
        }
        else
        {
            kcritCondition = "\\lambda_{rel,m} \\text{ ≤ 0,75}";
            kcritValue = "{" + kcritYZ + "}";
        }
        // This is an absolute value, not a square: sigMy 10 over 0.9·20 reads about 0.56.
        string num_eta1 = $@"\left|\frac{{{sigMy}\,\text{{MPa}}}}{{{kcritYZ} \cdot {fmd}\,\text{{MPa}}}}\right|";
        string num_eta2 = $@" \left|\frac{{{sigMz}\,\text{{MPa}}}}{{{kcritYZ} \cdot {fmd}\,\text{{MPa}}}}\right|";

        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";

        // The keys match the primary beam method minus the FC20, CTD, buckling-factor and
        // column-slenderness pairs.
        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire },
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_SIGMAY_SUB}", num_sigmay },
            { "{NUM_SIGMAY_VAL}", num_sigmay_value },
            { "{NUM_SIGMAZ_SUB}", num_sigmaz },
            { "{NUM_SIGMAZ_VAL}", num_sigmaz_value },
            { "{NUM_FM20_SUB}", num_fm20 },
            { "{NUM_FM20_VAL}", num_fm20value },
            { "{NUM_FMD_SUB}", num_fmd },
            { "{NUM_FMD_VAL}", num_fmdvalue },
            { "{NUM_SIGMAC_SUB}", num_sigmac },
            { "{NUM_SIGMAC_VAL}", num_sigmac_value },
            { "{NUM_SCRITY_SUB}", num_scrity },
            { "{NUM_SCRITY_VAL}", num_scrity_value },
            { "{NUM_SCRITZ_SUB}", num_scritz },
            { "{NUM_SCRITZ_VAL}", num_scritz_value },
            { "{NUM_SCRIT_VAL}", SigmaMCritYZ },
            { "{NUM_LAMREL_SUB}", num_lamrel },
            { "{NUM_LAMREL_VAL}", ExtensionMethods.Format2digits(lamYZ) },
            { "{KCRIT_CONDITION}", kcritCondition },
            { "{KCRIT_VALUE}", kcritValue },
            { "{NUM_ETA1_SUB}", num_eta1 },
            { "{NUM_ETA1_VAL}", eta1 },
            { "{NUM_ETA2_SUB}", num_eta2 },
            { "{NUM_ETA2_VAL}", eta2 },
            { "{NUM_ETA_VAL}", ratio },
        };
        return SubstituteAll(template, placeholders);
    }
    /// <summary>
    /// Shows shear on both axes, the torsion stress and shape factor, and an overall sum.
    /// etaShearY, etaShearZ and etaTor are the caller's per-part ratios. Each one fills its own
    /// value key and is also written into the max formula.
    /// </summary>
    public static string ShearTorsion_PrimaryFormat(string template, string vY, string vZ, string kCrit, string croSec, string fvk, string ym, string kmod, string sigVy, string sigVz, string fvd, string mt, string wt, string croSecHeight, string croSecBase, string sigMt, string kshape, string etaShearY, string etaShearZ, string etaTor, string fireRating, string bn, string k0, string d0, string deltaFire, string B, string H, string b, string h, string kFi, string fv20, string ratio)
    {
        string num_B = $"{B}" + "\\,\\text{cm}";
        string num_H = $"{H}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        // This is the same 3/2 shear fraction as in Shear; vY 30, kCrit 0.67 and croSec 400 still
        // display as about 1.68 MPa.
        string num_sigmay = @"\frac{3}{2} \cdot " + $@"\frac{{{vY}\,\text{{kN}}}}{{{kCrit} \cdot {croSec}\,\text{{cm²}}}}";
        string num_sigmay_value = $"{sigVy}" + "\\,\\text{MPa}";
        string num_sigmaz = @"\frac{3}{2} \cdot " + $@"\frac{{{vZ}\,\text{{kN}}}}{{{kCrit} \cdot {croSec}\,\text{{cm²}}}}";
        string num_sigmaz_value = $"{sigVz}" + "\\,\\text{MPa}";

        string num_fv20 = $@"{{{kFi}}} \cdot {{{fvk}\, \text{{MPa}}}}";
        string num_fv20value = "{" + fv20 + "\\,\\text{MPa}}";

        string num_fvd = $@"{kmod} \cdot \frac{{{fv20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fvdvalue = "{" + fvd + "\\,\\text{MPa}}";

        string num_sheary = $@"\frac{{\vert{sigVy}\,\text{{MPa}}\vert}}{{{fvd}\,\text{{MPa}}}}";
        string num_shearz = $@"\frac{{\vert{sigVz}\,\text{{MPa}}\vert}}{{{fvd}\,\text{{MPa}}}}";
        // mt 2 kN·m over wt 1000 cm³ gives 2 MPa for a matching sigMt, as in Torsion.
        string num_tau = $@"\frac{{\vert{mt}\,\text{{kN·m}}\vert}}{{{wt}\,\text{{cm³}}}}";
        string num_tau_value = $"{sigMt}" + "\\,\\text{MPa}";
        // This shape factor is capped at 2. For example, a height of 40 cm and a base of 20 cm
        // give min(1 + 0.15·2, 2) = 1.3. The value shown comes in separately as kshape.
        string num_kshape = $@"\min(1 + 0.15 \cdot\frac{{{croSecHeight}\,\text{{cm}}}}{{{croSecBase}\,\text{{cm}}}}, 2)";
        // sigMt 2 over kshape 1.45 times fvd 4.03 gives about 0.34, which a matching etaTor would
        // carry.
        string num_tor = $@"\frac{{\vert{sigMt}\,\text{{MPa}}\vert}}{{{kshape} \cdot {fvd}\,\text{{MPa}}}}";
        // For etaShearY 0.5, etaShearZ 0.3 and etaTor 0.4, the text gives max(0.5² + 0.4, 0.3² +
        // 0.4) = max(0.65, 0.49) = 0.65. The number shown is ratio, which is passed separately.
        string num_eta = $@"\max({{{etaShearY}}}^2 + {{{etaTor}}}, {{{etaShearZ}}}^2 + {{{etaTor}}})";

        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";

        // This method mixes Shear's TAU1 and TAU2 keys with Torsion's TAU and KSH keys, and adds
        // the SHEARY, SHEARZ and TOR pairs for the per-part ratios.
        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire },
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_TAU1_SUB}", num_sigmay },
            { "{NUM_TAU1_VAL}", num_sigmay_value },
            { "{NUM_TAU2_SUB}", num_sigmaz },
            { "{NUM_TAU2_VAL}", num_sigmaz_value },
            { "{NUM_FV20_SUB}", num_fv20 },
            { "{NUM_FV20_VAL}", num_fv20value },
            { "{NUM_FVD_SUB}", num_fvd },
            { "{NUM_FVD_VAL}", num_fvdvalue },
            { "{NUM_SHEARY_SUB}", num_sheary },
            { "{NUM_SHEARY_VAL}", etaShearY },
            { "{NUM_SHEARZ_SUB}", num_shearz },
            { "{NUM_SHEARZ_VAL}", etaShearZ },
            { "{NUM_TAU_SUB}", num_tau },
            { "{NUM_TAU_VAL}", num_tau_value },
            { "{NUM_KSH_SUB}", num_kshape },
            { "{NUM_KSH_VAL}", kshape },
            { "{NUM_TOR_SUB}", num_tor },
            { "{NUM_TOR_VAL}", etaTor },
            { "{NUM_ETA_SUB}", num_eta },
            { "{NUM_ETA_VAL}", ratio },
        };
        return SubstituteAll(template, placeholders);
    }
    /// <summary>
    /// Produces the same text and keys as Shear from the same arguments in the same order, with no
    /// torsion terms.
    /// </summary>
    public static string ShearTorsion_SecondaryFormat(string template, string vY, string vZ, string kCrit, string croSec, string fvk, string ym, string kmod, string sigVy, string sigVz, string fvd, string eta1, string eta2, string fireRating, string bn, string k0, string d0, string deltaFire, string B, string H, string b, string h, string kFi, string fv20, string ratio)
    {
        string num_B = $"{B}" + "\\,\\text{cm}";
        string num_H = $"{H}" + "\\,\\text{cm}";
        string num_b = $"{b}" + "\\,\\text{cm}";
        string num_h = $"{h}" + "\\,\\text{cm}";
        string num_sigmay = @"\frac{3}{2} \cdot " + $@"\frac{{{vY}\,\text{{kN}}}}{{{kCrit} \cdot {croSec}\,\text{{cm²}}}}";
        string num_sigmay_value = $"{sigVy}" + "\\,\\text{MPa}";
        string num_sigmaz = @"\frac{3}{2} \cdot " + $@"\frac{{{vZ}\,\text{{kN}}}}{{{kCrit} \cdot {croSec}\,\text{{cm²}}}}";
        string num_sigmaz_value = $"{sigVz}" + "\\,\\text{MPa}";

        string num_fv20 = $@"{{{kFi}}} \cdot {{{fvk}\, \text{{MPa}}}}";
        string num_fv20value = "{" + fv20 + "\\,\\text{MPa}}";

        string num_fvd = $@"{kmod} \cdot \frac{{{fv20}\,\text{{MPa}}}}{{{ym}}}";
        string num_fvdvalue = "{" + fvd + "\\,\\text{MPa}}";

        string num_eta1 = $@"\frac{{\vert{sigVy}\,\text{{MPa}}\vert}}{{{fvd}\,\text{{MPa}}}}";
        string num_eta2 = $@"\frac{{\vert{sigVz}\,\text{{MPa}}\vert}}{{{fvd}\,\text{{MPa}}}}";
        string num_deltaFire = $"{bn} \\cdot {fireRating} + {k0} \\cdot 7";

        string num_deltaFireValue = "{" + deltaFire + "\\,\\text{mm}}";

        // The key set is identical to Shear's, so one template fits both methods.
        var placeholders = new Dictionary<string, string>
        {
            { "{NUM_RATING_VAL}", fireRating },
            { "{NUM_BN_VAL}", bn },
            { "{NUM_K0_VAL}", k0 },
            { "{NUM_D0_VAL}", d0 },
            { "{NUM_DELTAFIRE_SUB}", num_deltaFire },
            { "{NUM_DELTAFIRE_VAL}", num_deltaFireValue },
            { "{NUM_B_VAL}", num_B },
            { "{NUM_H_VAL}", num_H },
            { "{NUM_BE_VAL}", num_b },
            { "{NUM_HE_VAL}", num_h },
            { "{NUM_TAU1_SUB}", num_sigmay },
            { "{NUM_TAU1_VAL}", num_sigmay_value },
            { "{NUM_TAU2_SUB}", num_sigmaz },
            { "{NUM_TAU2_VAL}", num_sigmaz_value },
            { "{NUM_FV20_SUB}", num_fv20 },
            { "{NUM_FV20_VAL}", num_fv20value },
            { "{NUM_FVD_SUB}", num_fvd },
            { "{NUM_FVD_VAL}", num_fvdvalue },
            { "{NUM_ETA1_SUB}", num_eta1 },
            { "{NUM_ETA1_VAL}", eta1 },
            { "{NUM_ETA2_SUB}", num_eta2 },
            { "{NUM_ETA2_VAL}", eta2 },
            { "{NUM_ETA_VAL}", ratio },
        };
        return SubstituteAll(template, placeholders);
    }
}
