/*
 * Turns the governing design checks of a timber frame model into report rows, each able to carry a
 * filled-in LaTeX equation. The constructor builds the result options once from the model and view
 * filter. Process then keeps the frames selected by the filter's beamIds, where numeric entries
 * match element numbers and other entries match group names, and walks every check point of each
 * kept frame. For each point it takes the governing criterion and maps it to one ULS, fire or SLS
 * option. It then fetches a template for that option and hands the template and the point's report
 * values to the matching builder. GetElementNumber supplies the element number for both the filter
 * test and the row, and GetReportItem turns missing load cases or positions into defaults.
 */
using BeaverCore.Frame;
using BeaverCore.Misc;
using BeaverCore.Model;
using BeaverCore.Results;
using BeaverGrasshopper.Components.Report.Builder;
using BeaverGrasshopper.Components.Report.LatexTemplate;
using BeaverGrasshopper.Components.Utilities;

namespace BeaverGrasshopper.Components.Report;

/// <summary>
/// Holds one model and one view filter for its lifetime. Process can be called more than once and
/// builds a new list each time, but _resultOptions is a field, so whatever state it holds carries
/// over between calls.
/// </summary>
public class FrameResultProcessor
{
    /// <summary>
    /// Source of the frames whose check points are reported; Process reads its timberFrames values.
    /// </summary>
    private readonly BeaverModel _model;
    /// <summary>
    /// Its beamIds decide which frames Process reports, and the constructor also uses it to build
    /// the result options.
    /// </summary>
    private readonly BeaverViewFilter _viewFilter;
    /// <summary>
    /// Not readonly because Process passes it by ref to every point's GetUtilizations, and C#
    /// forbids passing a readonly field by ref outside a constructor. If the callee writes to it,
    /// later points and later Process calls see the change.
    /// </summary>
    private ResultOptions _resultOptions;

    /// <summary>
    /// The options are built once here and are never rebuilt by Process.
    /// </summary>
    public FrameResultProcessor(BeaverModel model, BeaverViewFilter viewFilter)
    {
        _model = model;
        _viewFilter = viewFilter;
        _resultOptions = OptimizationUtilities.BuildResultOptions(model, viewFilter);
    }

    /// <summary>
    /// Returns one FrameResult per check point of every frame that passes the filter, in frame
    /// order and then point order. A point whose criterion matches no handled check still yields a
    /// row, only without a LatexEquation.
    /// </summary>
    public List<FrameResult> Process()
    {
        var resultElements = new List<FrameResult>();
        // Non-numeric beamIds, used as group names; a duplicate entry collapses into one.
        var filteredBeamIds = new HashSet<string>();
        // Numeric beamIds, used as element numbers.
        var includedIndices = new HashSet<int>();

        // Each entry goes to exactly one set. For example, ["3", "7", "Roof"] gives indices {3, 7}
        // and groups {"Roof"}. int.TryParse also accepts a leading sign and surrounding
        // whitespace, so " 3" and "+3" both count as 3.
        foreach (var beamId in _viewFilter.beamIds)
        {
            if (int.TryParse(beamId, out int index))
                includedIndices.Add(index);
            else
                filteredBeamIds.Add(beamId);
        }

        // Starts as all requested group names; the loop below removes each group that a reported
        // frame carries, so the names left at the end matched no frame.
        HashSet<string> leftoverBeamIds = new HashSet<string>(filteredBeamIds);

        // Built once so that the list positions used as fallback element numbers are the same in
        // the filter and in the loop.
        var timberFramesList = _model.timberFrames.Values.ToList();
        // An empty set switches its test off rather than excluding everything, so when beamIds is
        // empty both flags are false and every frame is kept.
        bool useIndexFiltering = includedIndices.Count > 0;
        bool useGroupFiltering = filteredBeamIds.Count > 0;
        // When both kinds of entry are given, a frame must pass both tests. For example, beamIds
        // ["3", "Roof"] keeps only element 3, and only if its group is "Roof". A frame with a null
        // or empty group never passes the group test.
        var timberFrames = timberFramesList
            .Where(timberFrame =>
                (!useIndexFiltering || IsMatchingElementIndex(timberFrame, timberFramesList, includedIndices)) &&
                (!useGroupFiltering || (!string.IsNullOrEmpty(timberFrame.group) && filteredBeamIds.Contains(timberFrame.group))))
            .ToList();

        // Iterates the kept frames in list order, so rows come out grouped by frame.
        foreach (var timberFrame in timberFrames)
        {
            // Repeats the group test from the filter above; its effect here is to strike the
            // frame's group from leftoverBeamIds.
            if (useGroupFiltering)
            {
                if (string.IsNullOrEmpty(timberFrame.group) || !filteredBeamIds.Contains(timberFrame.group))
                {
                    continue;
                }

                leftoverBeamIds.Remove(timberFrame.group);
            }

            // Can be null or empty when no group filter is active; it is stored as the row's
            // BeamIds.
            var groupName = timberFrame.group;
            // The same element number that the index filter compared, written to the row as
            // ElemNo.
            var elemNo = GetElementNumber(timberFrame, timberFramesList);

            // Each point yields its own row, carrying only that point's governing check.
            foreach (var timberFramePoint in timberFrame.TimberPointsMap.Values)
            {
                // Returns the governing criterion, its ratio and the combination name.
                // _resultOptions goes by ref, so all points share the one options object.
                var (failCriteria, ratio, combination) =
                    timberFramePoint.GetUtilizations(ref _resultOptions);
                // The resolver turns the one criterion into three things: the report label, the
                // term key used to map to an option, and the check family.
                var failureCriteriaReport = FrameDesignCriteriaResolver.GetFailureCriteriaReport(failCriteria);
                var failureCriteriaTermKey = FrameDesignCriteriaResolver.GetTermFailureCriteria(failCriteria);
                // The family is compared below as the exact strings "SLS", "ULS" and "FIRE"; any
                // other value leaves all three options None.
                var failureCriteriaType = FrameDesignCriteriaResolver.GetTypeFailureCriteria(failCriteria);
                // None serves as the "no SLS check" default. The SLS equation below is only
                // built when the mapped option differs from it, so a criterion that maps to
                // None gets no equation.
                var slsOptions = SLSOptions.None;
                var ulsOptions = ULSOptions.None;
                var fireOptions = FireOptions.None;

                // Only the option of the matching family is set, so at most one of the three
                // options is not None for a point. The branch chains below rely on that.
                if (failureCriteriaType == "SLS") slsOptions = OptimizationUtilities.MapFailureCriteriaToSLSOption(failureCriteriaTermKey);
                if (failureCriteriaType == "ULS") ulsOptions = OptimizationUtilities.MapFailureCriteriaToULSOption(failureCriteriaTermKey);
                if (failureCriteriaType == "FIRE") fireOptions = OptimizationUtilities.MapFailureCriteriaToFireOption(failureCriteriaTermKey);

                // Every report lookup below uses this point's ReportIndex as the position inside a
                // load case's array.
                var rep = timberFrame.Report;
                int pointIndex = timberFramePoint.ReportIndex;
                // ULS and fire values come from the point's single critical load case; the SLS
                // values further down use three separate critical cases.
                int loadCase = timberFramePoint.CriticalReportLoadCase;
                // A missing load case or position gives a default value instead of throwing; see
                // GetReportItem.
                var actions = GetReportItem(rep.Actions, loadCase, pointIndex);
                var resistance = GetReportItem(rep.Resistances, loadCase, pointIndex);
                var utilization = GetReportItem(rep.Utilizations, loadCase, pointIndex);
                var ratioR = GetReportItem(rep.Ratios, loadCase, pointIndex);
                var controller = GetReportItem(rep.Controllers, loadCase, pointIndex);
                // When a fire option is set, coefficient, geometry and material switch to their
                // fire versions. Actions, resistances, utilizations, ratios and controllers still
                // come from the same report tables.
                bool useFireReport = fireOptions != FireOptions.None;
                var coefficient = useFireReport ? rep.GetFireCoefficientOrDefault() : rep.Coefficient;
                var geometry = useFireReport ? rep.GetFireGeometryOrDefault() : rep.Geometry;
                var material = useFireReport ? rep.GetFireMaterialOrDefault() : rep.Material;
                // A negative critical case means the point has no such SLS case. These three flags
                // gate the SLS equations at the end of the loop.
                bool hasCritInst = timberFramePoint.CriticalInstReportLoadCase >= 0;
                bool HasCritFin = timberFramePoint.CriticalFinReportLoadCase >= 0;
                bool HasCritNetFin = timberFramePoint.CriticalNetFinReportLoadCase >= 0;
                // SLS Output Parameters
                var instDisp = GetReportItem(rep.Displacements, timberFramePoint.CriticalInstReportLoadCase, pointIndex);
                // These are looked up even when the matching flag is false; GetReportItem then
                // returns default, and the values are only read inside the guarded SLS branches.
                var instRatio = GetReportItem(rep.Ratios, timberFramePoint.CriticalInstReportLoadCase, pointIndex);
                var finDisp = GetReportItem(rep.Displacements, timberFramePoint.CriticalFinReportLoadCase, pointIndex);
                var finRatio = GetReportItem(rep.Ratios, timberFramePoint.CriticalFinReportLoadCase, pointIndex);
                var netFinDisp = GetReportItem(rep.Displacements, timberFramePoint.CriticalNetFinReportLoadCase, pointIndex);
                var netFinRatio = GetReportItem(rep.Ratios, timberFramePoint.CriticalNetFinReportLoadCase, pointIndex);
                // ULS Output Parameters
                double? lamYRel = coefficient.Lamyrel;
                // Both values are nullable. A null makes the comparisons below false, so the
                // interaction flag stays true.
                double? lamZRel = coefficient.Lamzrel;
                // Read from the controller of the critical load case. It decides both the template
                // and the builder for the ZY beam check below.
                var hasCompression = controller.HasCompression;
                // Converted to a number once. Both the shear-and-torsion template choice and its
                // builder choice compare it with 0.01.
                double Torsion = (double)ratioR.Torsion;
                // Starts true and is cleared only by the two checks below. For every other check
                // it stays true and is still passed to the template lookup.
                bool TwoByTwoInteractionFormula = true;
                if (ulsOptions == ULSOptions.CompressionAndBending_634bot || fireOptions == FireOptions.CompressionAndBending_634bot)
                {
                    // Both relative slenderness values must be at most 0.3. With 0.25 and 0.28 the
                    // flag becomes false and the column check uses its secondary form; with 0.25
                    // and 0.5 it stays true and the primary form is used.
                    if (lamYRel <= 0.3 && lamZRel <= 0.3) TwoByTwoInteractionFormula = false;
                }
                if (ulsOptions == ULSOptions.ShearAndTorsion || fireOptions == FireOptions.ShearAndTorsion)
                {
                    // A torsion ratio below 0.01 counts as no torsion. A ratio of 0.005 clears the
                    // flag and selects the shear-only form, while 0.01 keeps the combined form.
                    if (Torsion < 0.01) TwoByTwoInteractionFormula = false;
                }

                // Stays empty unless an option is set. This template string is what each builder
                // below fills in.
                string Latex = string.Empty;
                // ULS is tried first, then fire, then SLS. Since at most one option is set,
                // exactly one of these branches runs whenever any option is set.
                if (ulsOptions != ULSOptions.None)
                {
                    // For the ZY beam check, the template is chosen by whether the section is in
                    // compression, not by the interaction flag. The builder chosen in that check's branch
                    // below follows the same rule.
                    if (ulsOptions == ULSOptions.CompressionAndBending_634top)
                        Latex = ULS.GetLatexEquation(ulsOptions, hasCompression);
                    else
                        Latex = ULS.GetLatexEquation(ulsOptions, TwoByTwoInteractionFormula); 
                }
                else if (fireOptions != FireOptions.None)
                {
                    // Fire follows the same rule as ULS for the ZY beam check: compression picks
                    // the template.
                    if (fireOptions == FireOptions.CompressionAndBending_634top)
                        Latex = Fire.GetLatexEquation(fireOptions, hasCompression);
                    else
                        Latex = Fire.GetLatexEquation(fireOptions, TwoByTwoInteractionFormula); 
                }
                else if (slsOptions != SLSOptions.None)
                {
                    // The SLS template also receives the interaction flag, which only the column
                    // and shear-and-torsion checks above can clear.
                    Latex = SLS.GetLatexEquation(slsOptions, TwoByTwoInteractionFormula);
                }
                // The description comes from the criterion itself, not from the mapped option.
                string criteriaDescription = FrameDesignCriteriaResolver.GetDescription(failCriteria);
                // Ratio is formatted to two digits, and the leading spaces in FailureCriteria,
                // CriticalCombination and Description are stored as part of the text.
                // LatexEquation is left unset here and is filled only by a branch below.
                var newFrameResult = new FrameResult
                {
                    Ratio = ratio.Format2digits(),
                    BeamIds = groupName,
                    ElemNo = elemNo,
                    FailureCriteria = " " + failureCriteriaReport,
                    CriticalCombination = "   " + combination,
                    Description = "   " + criteriaDescription
                };

                // Compute legend-based critical load case index
                newFrameResult.CriticalLegendIndex = OptimizationUtilities.ComputeCriticalLegendIndex(
                    ulsOptions, fireOptions, slsOptions, controller, ratioR);

                // From here on, each branch handles one check for both ULS and fire. It reads
                // every value either builder needs, then the inner test picks the ULS builder and
                // otherwise the fire builder, which in this chain means the fire option matched.
                // If no branch matches, the row keeps no equation.
                if (ulsOptions == ULSOptions.Tension || fireOptions == FireOptions.Tension)
                {
                    // The builders take every value as a string, alongside the template.
                    var Nd = (string)actions.Nd;
                    var Area = (string)geometry.Area;
                    var Ym = (string)material.Ym;
                    var SigN = (string)actions.SigN;
                    var ft0k = (string)material.Ft0k;
                    var ft0d = (string)resistance.Ft0d;
                    var kmod = (string)resistance.Kmod;
                    var FireRating = (string)coefficient.FireRating;
                    var Bn = (string)material.Bn;
                    var K0 = (string)coefficient.K0;
                    var D0 = (string)coefficient.D0;
                    var DeltaFire = (string)geometry.DeltaFire;
                    // Under fire, geometry is the fire geometry, so both the plain and the fire
                    // section sizes are read from that same object.
                    var Base = (string)geometry.Base;
                    var Height = (string)geometry.Height;
                    var FireBase = (string)geometry.BaseFire;
                    var FireHeight = (string)geometry.HeightFire;
                    // For the same reason, this Area is the fire geometry's area whenever this
                    // branch serves a fire check.
                    var Area_fi = (string)geometry.Area;
                    var Wy = (string)geometry.Wy;
                    var Wz = (string)geometry.Wz;
                    var Wt = (string)geometry.Wt;
                    var Kfi = (string)coefficient.Kfi;
                    var Ft20 = (string)resistance.Ft20;
                    var Tension = (string)ratioR.Tension;
                    string FinalLatex = string.Empty;
                    if (ulsOptions == ULSOptions.Tension)
                    {
                        // The ULS form needs only the axial values, the material strengths, kmod
                        // and the tension ratio.
                        FinalLatex = BuilderLatexULS.Tension(Latex, Nd, Area, Ym, SigN, ft0k, ft0d, kmod, Tension);
                    }
                    else
                    {
                        FinalLatex = BuilderLatexFire.Tension(Latex, Nd, Area_fi, Ym, SigN, ft0k, ft0d, kmod, FireRating, Bn, K0, D0,
                        DeltaFire, Base, Height, FireBase, FireHeight, Kfi, Ft20, Tension);
                    }
                    newFrameResult.LatexEquation = FinalLatex;

                }
                else if (ulsOptions == ULSOptions.Compression || fireOptions == FireOptions.Compression)
                {
                    // Compression reads the same set of values as tension, with compressive
                    // strengths in place of tensile ones.
                    var Nd = (string)actions.Nd;
                    var Area = (string)geometry.Area;
                    var Ym = (string)material.Ym;
                    var SigN = (string)actions.SigN;
                    var fc0k = (string)material.Fc0k;
                    var fc0d = (string)resistance.Fc0d;
                    var kmod = (string)resistance.Kmod;
                    var FireRating = (string)coefficient.FireRating;
                    var Bn = (string)material.Bn;
                    var K0 = (string)coefficient.K0;
                    var D0 = (string)coefficient.D0;
                    var DeltaFire = (string)geometry.DeltaFire;
                    var Base = (string)geometry.Base;
                    var Height = (string)geometry.Height;
                    var FireBase = (string)geometry.BaseFire;
                    var FireHeight = (string)geometry.HeightFire;
                    var Kfi = (string)coefficient.Kfi;
                    var fc20 = (string)resistance.Fc20;
                    var Compression = (string)ratioR.Compression;
                    string FinalLatex = string.Empty;
                    if (ulsOptions == ULSOptions.Compression)
                    {
                        FinalLatex = BuilderLatexULS.Compression(Latex, Nd, Area, Ym, SigN, fc0k, fc0d, kmod, Compression);
                    
                    }
                    else
                    {
                        // This uses the same Area as the ULS call. Under fire, that is still the
                        // fire geometry's area, because geometry is the fire geometry then.
                        FinalLatex = BuilderLatexFire.Compression(Latex, Nd, Area, Ym, SigN, fc0k, fc0d, kmod,
                        FireRating, Bn, K0, D0, DeltaFire, Base, Height, FireBase, FireHeight, 
                        Kfi, fc20, Compression);
                    }
                    newFrameResult.LatexEquation = FinalLatex;

                }
                else if (ulsOptions == ULSOptions.Bending || fireOptions == FireOptions.Bending)
                {
                    // Both bending axes go to the builder, along with their utilizations UtilY2
                    // and UtilZ2.
                    var SigmY = (string)actions.SigMy;
                    var SigmZ = (string)actions.SigMz;
                    var fm0d = (string)resistance.Fmd;
                    var km = (string)coefficient.Km;
                    var UtilY2 = (string)utilization.UtilY2;
                    var UtilZ2 = (string)utilization.UtilZ2;
                    var MyD = (string)actions.Myd;
                    var Wy = (string)geometry.Wy;
                    var MzD = (string)actions.Mzd;
                    var Wz = (string)geometry.Wz;
                    var kmod = (string)resistance.Kmod;
                    var fmk = (string)material.Fmk;
                    var Ym = (string)material.Ym;
                    var FireRating = (string)coefficient.FireRating;
                    var Bn = (string)material.Bn;
                    var K0 = (string)coefficient.K0;
                    var D0 = (string)coefficient.D0;
                    var DeltaFire = (string)geometry.DeltaFire;
                    var Base = (string)geometry.Base;
                    var Height = (string)geometry.Height;
                    var FireBase = (string)geometry.BaseFire;
                    var FireHeight = (string)geometry.HeightFire;
                    var Kfi = (string)coefficient.Kfi;
                    var fm20 = (string)resistance.Fm20;
                    var Bending = (string)ratioR.Bending;
                    string FinalLatex = string.Empty;
                    if (ulsOptions == ULSOptions.Bending)
                    {
                        FinalLatex = BuilderLatexULS.Bending(Latex, SigmY, SigmZ, fm0d, km, UtilY2, UtilZ2, MyD, Wy, MzD, Wz, kmod, 
                        fmk, Ym, Bending);
                    }
                    else
                    {
                        FinalLatex = BuilderLatexFire.Bending(Latex, SigmY, SigmZ, fm0d, km, UtilY2, UtilZ2, MyD, Wy, MzD, Wz, kmod, 
                        fmk, Ym, FireRating, Bn, K0, D0, DeltaFire, Base, Height, FireBase, FireHeight, Kfi, fm20, Bending);
                    }
                    newFrameResult.LatexEquation = FinalLatex;

                }
                else if (ulsOptions == ULSOptions.Shear || fireOptions == FireOptions.Shear)
                {
                    // Shear uses the utilization pair numbered 3, the same pair that the
                    // shear-and-torsion check reads further down.
                    var VY = (string)actions.Vy;
                    var VZ = (string)actions.Vz;
                    var kcrit = (string)coefficient.Kcrit;
                    var Area = (string)geometry.Area;
                    var fvk = (string)material.Fvk;
                    var Ym = (string)material.Ym;
                    var kmod = (string)resistance.Kmod;
                    var SigVY = (string)actions.SigVy;
                    var SigVZ = (string)actions.SigVz;
                    var Fvd = (string)resistance.Fvd;
                    var UtilY3 = (string)utilization.UtilY3;
                    var UtilZ3 = (string)utilization.UtilZ3;
                    var FireRating = (string)coefficient.FireRating;
                    var Bn = (string)material.Bn;
                    var K0 = (string)coefficient.K0;
                    var D0 = (string)coefficient.D0;
                    var DeltaFire = (string)geometry.DeltaFire;
                    var Base = (string)geometry.Base;
                    var Height = (string)geometry.Height;
                    var FireBase = (string)geometry.BaseFire;
                    var FireHeight = (string)geometry.HeightFire;
                    var Kfi = (string)coefficient.Kfi;
                    var fv20 = (string)resistance.Fv20;
                    var Shear = (string)ratioR.Shear;
                    string FinalLatex = string.Empty;
                    if (ulsOptions == ULSOptions.Shear)
                    {
                        FinalLatex = BuilderLatexULS.Shear(Latex, VY, VZ, kcrit, Area, fvk, Ym, kmod, SigVY, SigVZ,
                        Fvd, UtilY3, UtilZ3, Shear);
                    }
                    else
                    {
                        FinalLatex = BuilderLatexFire.Shear(Latex, VY, VZ, kcrit, Area, fvk, Ym, kmod, SigVY, SigVZ,
                        Fvd, UtilY3, UtilZ3, FireRating, Bn, K0, D0, DeltaFire, Base, Height, FireBase, FireHeight,
                        Kfi, fv20, Shear);
                    }
                    newFrameResult.LatexEquation = FinalLatex;

                }
                else if (ulsOptions == ULSOptions.Torsion || fireOptions == FireOptions.Torsion)
                {
                    // This check reads the torsion ratio as a string for the builder. The numeric
                    // Torsion above plays no part in choosing its form.
                    var kshape = (string)coefficient.Kshape;
                    var SigMt = (string)actions.SigMt;
                    var Ym = (string)material.Ym;
                    var fvd = (string)resistance.Fvd;
                    var fvk = (string)material.Fvk;
                    var Mt = (string)actions.Mt;
                    var Wt = (string)geometry.Wt;
                    var Base = (string)geometry.Base;
                    var Height = (string)geometry.Height;
                    var kmod = (string)resistance.Kmod;
                    var FireRating = (string)coefficient.FireRating;
                    var Bn = (string)material.Bn;
                    var K0 = (string)coefficient.K0;
                    var D0 = (string)coefficient.D0;
                    var DeltaFire = (string)geometry.DeltaFire;
                    var FireBase = (string)geometry.BaseFire;
                    var FireHeight = (string)geometry.HeightFire;
                    var Kfi = (string)coefficient.Kfi;
                    var fv20 = (string)resistance.Fv20;
                    var TorsionRatio = (string)ratioR.Torsion;
                    string FinalLatex = string.Empty;
                    if (ulsOptions == ULSOptions.Torsion)
                    {
                        FinalLatex = BuilderLatexULS.Torsion(Latex, kshape, SigMt, Ym, fvd, fvk, Mt, Wt, Base, Height,
                        kmod, TorsionRatio);
                    }
                    else
                    {
                        FinalLatex = BuilderLatexFire.Torsion(Latex, kshape, SigMt, Ym, fvd, fvk, Mt, Wt, Base, Height,
                        kmod, FireRating, Bn, K0, D0, DeltaFire, FireBase, FireHeight, Kfi, fv20, TorsionRatio);
                    }
                    newFrameResult.LatexEquation = FinalLatex;

                }
                else if (ulsOptions == ULSOptions.TensionAndBending || fireOptions == FireOptions.TensionAndBending)
                {
                    // Tension with bending combines the bending values with the axial tension
                    // values and reads the utilization pair numbered 5.
                    var SigmY = (string)actions.SigMy;
                    var SigmZ = (string)actions.SigMz;
                    var fm0d = (string)resistance.Fmd;
                    var km = (string)coefficient.Km;
                    var MyD = (string)actions.Myd;
                    var Wy = (string)geometry.Wy;
                    var MzD = (string)actions.Mzd;
                    var Wz = (string)geometry.Wz;
                    var kmod = (string)resistance.Kmod;
                    var fmk = (string)material.Fmk;
                    var ft0k = (string)material.Ft0k;
                    var ft0d = (string)resistance.Ft0d;
                    var Ym = (string)material.Ym;
                    var Nd = (string)actions.Nd;
                    var Area = (string)geometry.Area;
                    var SigN = (string)actions.SigN;
                    var UtilY5 = (string)utilization.UtilY5;
                    var UtilZ5 = (string)utilization.UtilZ5;
                    var FireRating = (string)coefficient.FireRating;
                    var Bn = (string)material.Bn;
                    var K0 = (string)coefficient.K0;
                    var D0 = (string)coefficient.D0;
                    var DeltaFire = (string)geometry.DeltaFire;
                    var Base = (string)geometry.Base;
                    var Height = (string)geometry.Height;
                    var FireBase = (string)geometry.BaseFire;
                    var FireHeight = (string)geometry.HeightFire;
                    var Kfi = (string)coefficient.Kfi;
                    var fm20 = (string)resistance.Fm20;
                    var ft20 = (string)resistance.Ft20;
                    var BendingTension = (string)ratioR.BendingTension;
                    string FinalLatex = string.Empty;
                    if (ulsOptions == ULSOptions.TensionAndBending)
                    {
                        FinalLatex = BuilderLatexULS.CombinedBendingTension(Latex, SigmY, SigmZ, fm0d, km, MyD, Wy, MzD, Wz, kmod, 
                        fmk, ft0k, ft0d, Ym, Nd, Area, SigN, UtilY5, UtilZ5, BendingTension);
                    }
                    else
                    {
                        FinalLatex = BuilderLatexFire.CombinedBendingTension(Latex, SigmY, SigmZ, fm0d, km, MyD, Wy, MzD, Wz, kmod, 
                        fmk, ft0k, ft0d, Ym, Nd, Area, SigN, UtilY5, UtilZ5, FireRating, Bn, K0, D0, DeltaFire, Base, Height, 
                        FireBase, FireHeight, Kfi, fm20, ft20, BendingTension);
                    }
                    newFrameResult.LatexEquation = FinalLatex;

                }
                else if (ulsOptions == ULSOptions.CompressionAndBending || fireOptions == FireOptions.CompressionAndBending)
                {
                    // Compression with bending mirrors the tension-with-bending branch, using
                    // compressive strengths and the utilization pair numbered 6.
                    var SigmY = (string)actions.SigMy;
                    var SigmZ = (string)actions.SigMz;
                    var fm0d = (string)resistance.Fmd;
                    var km = (string)coefficient.Km;
                    var MyD = (string)actions.Myd;
                    var Wy = (string)geometry.Wy;
                    var MzD = (string)actions.Mzd;
                    var Wz = (string)geometry.Wz;
                    var kmod = (string)resistance.Kmod;
                    var fmk = (string)material.Fmk;
                    var fc0k = (string)material.Fc0k;
                    var fc0d = (string)resistance.Fc0d;
                    var Ym = (string)material.Ym;
                    var Nd = (string)actions.Nd;
                    var Area = (string)geometry.Area;
                    var SigN = (string)actions.SigN;
                    var UtilY6 = (string)utilization.UtilY6;
                    var UtilZ6 = (string)utilization.UtilZ6;
                    var FireRating = (string)coefficient.FireRating;
                    var Bn = (string)material.Bn;
                    var K0 = (string)coefficient.K0;
                    var D0 = (string)coefficient.D0;
                    var DeltaFire = (string)geometry.DeltaFire;
                    var Base = (string)geometry.Base;
                    var Height = (string)geometry.Height;
                    var FireBase = (string)geometry.BaseFire;
                    var FireHeight = (string)geometry.HeightFire;
                    var Kfi = (string)coefficient.Kfi;
                    var fm20 = (string)resistance.Fm20;
                    var fc20 = (string)resistance.Fc20;
                    var BendingCompression = (string)ratioR.BendingCompression;
                    string FinalLatex = string.Empty;
                    if (ulsOptions == ULSOptions.CompressionAndBending)
                    {
                        FinalLatex = BuilderLatexULS.CombinedBendingCompression(Latex, SigmY, SigmZ, fm0d, km, MyD, Wy, MzD, Wz, kmod, 
                        fmk, fc0k, fc0d, Ym, Nd, Area, SigN, UtilY6, UtilZ6, BendingCompression);
                    }
                    else
                    {
                        FinalLatex = BuilderLatexFire.CombinedBendingCompression(Latex, SigmY, SigmZ, fm0d, km, MyD, Wy, MzD, Wz, kmod, 
                        fmk, fc0k, fc0d, Ym, Nd, Area, SigN, UtilY6, UtilZ6, FireRating, Bn, K0, D0, DeltaFire, Base, Height, 
                        FireBase, FireHeight, Kfi, fm20, fc20, BendingCompression);
                    }
                    newFrameResult.LatexEquation = FinalLatex;

                }
                else if (ulsOptions == ULSOptions.CompressionAndBending_634bot || fireOptions == FireOptions.CompressionAndBending_634bot)
                {
                    // The column check also reads the slenderness and buckling values, because its
                    // primary form shows them.
                    var SigmY = (string)actions.SigMy;
                    var SigmZ = (string)actions.SigMz;
                    var fm0d = (string)resistance.Fmd;
                    var km = (string)coefficient.Km;
                    var MyD = (string)actions.Myd;
                    var Wy = (string)geometry.Wy;
                    var MzD = (string)actions.Mzd;
                    var Wz = (string)geometry.Wz;
                    var kmod = (string)resistance.Kmod;
                    var fmk = (string)material.Fmk;
                    var fc0k = (string)material.Fc0k;
                    var fc0d = (string)resistance.Fc0d;
                    var Ym = (string)material.Ym;
                    var Nd = (string)actions.Nd;
                    var Area = (string)geometry.Area;
                    var SigN = (string)actions.SigN;
                    var lambda_y = (string)coefficient.Lamy;
                    var lambda_z = (string)coefficient.Lamz;
                    var e_05 = (string)material.E05;
                    var beta = (string)material.Beta;
                    // The relative slenderness values are nullable numbers, so they are formatted
                    // to two digits rather than converted like the others.
                    var lambda_y_rel = BeaverCore.Misc.ExtensionMethods.Format2digits(coefficient.Lamyrel);
                    var lambda_z_rel = BeaverCore.Misc.ExtensionMethods.Format2digits(coefficient.Lamzrel);
                    var ky = (string)coefficient.Ky;
                    var kz = (string)coefficient.Kz;
                    var kc_y = (string)coefficient.Kcy;
                    var kc_z = (string)coefficient.Kcz;
                    var UtilY7 = (string)utilization.UtilY7;
                    var UtilZ7 = (string)utilization.UtilZ7;
                    var FireRating = (string)coefficient.FireRating;
                    var Bn = (string)material.Bn;
                    var K0 = (string)coefficient.K0;
                    var D0 = (string)coefficient.D0;
                    var DeltaFire = (string)geometry.DeltaFire;
                    var Base = (string)geometry.Base;
                    var Height = (string)geometry.Height;
                    var FireBase = (string)geometry.BaseFire;
                    var FireHeight = (string)geometry.HeightFire;
                    var Kfi = (string)coefficient.Kfi;
                    var fm20 = (string)resistance.Fm20;
                    var fc20 = (string)resistance.Fc20;
                    var CompressionBendingColumn = (string)ratioR.CompressionBendingColumn;
                    string FinalLatex = string.Empty;

                    // The ULS and fire choices are two separate pairs, and only the pair whose
                    // option matched writes FinalLatex. Within that pair, a false interaction flag
                    // picks the secondary form and a true flag picks the primary form.
                    if (!TwoByTwoInteractionFormula && ulsOptions == ULSOptions.CompressionAndBending_634bot)
                    {
                        FinalLatex = BuilderLatexULS.CompressionAndBendingColumn_SecondaryFormat(Latex, SigmY, SigmZ, fm0d, km, MyD, Wy,
                        MzD, Wz, kmod, fmk, fc0k, fc0d, Ym, Nd, Area, SigN, UtilY7, UtilZ7, CompressionBendingColumn);
                    }
                    else if (TwoByTwoInteractionFormula && ulsOptions == ULSOptions.CompressionAndBending_634bot)
                    {
                        FinalLatex = BuilderLatexULS.CompressionAndBendingColumn_PrimaryFormat(Latex, SigmY, SigmZ, fm0d, km, MyD, Wy,
                        MzD, Wz, kmod, fmk, fc0k, fc0d, Ym, Nd, Area, SigN, lambda_y, lambda_z, e_05, beta, lambda_y_rel, lambda_z_rel,
                        ky, kz, kc_y, kc_z, UtilY7, UtilZ7, CompressionBendingColumn);
                    }

                    if (!TwoByTwoInteractionFormula && fireOptions == FireOptions.CompressionAndBending_634bot)
                    {
                        FinalLatex = BuilderLatexFire.CompressionAndBendingColumn_SecondaryFormat(Latex, SigmY, SigmZ, fm0d, km, MyD, Wy,
                        MzD, Wz, kmod, fmk, fc0k, fc0d, Ym, Nd, Area, SigN, UtilY7, UtilZ7, FireRating, Bn, K0, D0, DeltaFire, Base,
                        Height, FireBase, FireHeight, Kfi, fm20, fc20, CompressionBendingColumn);
                    }
                    else if (TwoByTwoInteractionFormula && fireOptions == FireOptions.CompressionAndBending_634bot)
                    {
                        FinalLatex = BuilderLatexFire.CompressionAndBendingColumn_PrimaryFormat(Latex, SigmY, SigmZ, fm0d, km, MyD, Wy,
                        MzD, Wz, kmod, fmk, fc0k, fc0d, Ym, Nd, Area, SigN, lambda_y, lambda_z, e_05, beta, lambda_y_rel, lambda_z_rel,
                        ky, kz, kc_y, kc_z, UtilY7, UtilZ7, FireRating, Bn, K0, D0, DeltaFire, Base, Height, FireBase, FireHeight,
                        Kfi, fm20, fc20, CompressionBendingColumn);
                    }
                    newFrameResult.LatexEquation = FinalLatex;

                }
                else if (ulsOptions == ULSOptions.CompressionAndBending_634top || fireOptions == FireOptions.CompressionAndBending_634top)
                {
                    // The ZY beam check reads, on top of the column values, the critical bending
                    // stresses, the second and torsional moments, the effective length and LamYZ.
                    var SigmY = (string)actions.SigMy;
                    var SigmZ = (string)actions.SigMz;
                    var fm0d = (string)resistance.Fmd;
                    var km = (string)coefficient.Km;
                    var MyD = (string)actions.Myd;
                    var Wy = (string)geometry.Wy;
                    var MzD = (string)actions.Mzd;
                    var Wz = (string)geometry.Wz;
                    var kmod = (string)resistance.Kmod;
                    var fmk = (string)material.Fmk;
                    var fc0k = (string)material.Fc0k;
                    var fc0d = (string)resistance.Fc0d;
                    var Ym = (string)material.Ym;
                    var Nd = (string)actions.Nd;
                    var SigMY_crit = (string)actions.SigMcritY;
                    var SigMZ_crit = (string)actions.SigMcritZ;
                    var SigMYZ_crit = (string)actions.SigMcritYZ;
                    var Area = (string)geometry.Area;
                    var SigN = (string)actions.SigN;
                    var lambda_y = (string)coefficient.Lamy;
                    var lambda_z = (string)coefficient.Lamz;
                    var e_05 = (string)material.E05;
                    var G_05 = (string)material.G05;
                    var beta = (string)material.Beta;
                    // This stays a double rather than a string, because the builders take this
                    // value as a number.
                    var lambda_YZ = coefficient.LamYZ;
                    var lambda_y_rel = BeaverCore.Misc.ExtensionMethods.Format2digits(coefficient.Lamyrel);
                    var lambda_z_rel = BeaverCore.Misc.ExtensionMethods.Format2digits(coefficient.Lamzrel);
                    var ky = (string)coefficient.Ky;
                    var kz = (string)coefficient.Kz;
                    var kc_y = (string)coefficient.Kcy;
                    var kc_z = (string)coefficient.Kcz;
                    var Kcrit_y = (string)coefficient.Kcrity;
                    var Kcrit_z = (string)coefficient.Kcritz;
                    var Kcrit_YZ = (string)coefficient.KcritYZ;
                    var Iy = (string)geometry.Iy;
                    var Iz = (string)geometry.Iz;
                    var It = (string)geometry.It;
                    var Lef = (string)geometry.Lef;
                    var UtilY8 = (string)utilization.UtilY8;
                    var UtilZ8 = (string)utilization.UtilZ8;
                    var FireRating = (string)coefficient.FireRating;
                    var Bn = (string)material.Bn;
                    var K0 = (string)coefficient.K0;
                    var D0 = (string)coefficient.D0;
                    var DeltaFire = (string)geometry.DeltaFire;
                    var Base = (string)geometry.Base;
                    var Height = (string)geometry.Height;
                    var FireBase = (string)geometry.BaseFire;
                    var FireHeight = (string)geometry.HeightFire;
                    var Kfi = (string)coefficient.Kfi;
                    var fm20 = (string)resistance.Fm20;
                    var fc20 = (string)resistance.Fc20;
                    var CompressionBendingBeam = (string)ratioR.CompressionBendingBeam;
                    string FinalLatex = string.Empty;
                    // hasCompression, not the interaction flag, chooses between the two forms,
                    // matching the template picked earlier.
                    if (ulsOptions == ULSOptions.CompressionAndBending_634top)
                    {
                        if (hasCompression)
                        {
                            FinalLatex = BuilderLatexULS.CompressionAndBendingBeam_PrimaryFormat(Latex, SigmY, SigmZ, fm0d, km, MyD, Wy, 
                                MzD, Wz, kmod, fmk, fc0k, fc0d, Ym, Nd, Area, SigN, lambda_y, lambda_z, e_05, G_05, beta, lambda_y_rel, lambda_z_rel, 
                                ky, kz, kc_y, kc_z, Kcrit_y, Kcrit_z, Kcrit_YZ, Iy, Iz, It, Lef, SigMY_crit, SigMZ_crit, SigMYZ_crit, UtilY8, UtilZ8, 
                                lambda_YZ, CompressionBendingBeam);
                        }
                        else
                        {
                            // Without compression, the ULS secondary form drops the compressive
                            // strengths, the slenderness values and the buckling factors.
                            FinalLatex = BuilderLatexULS.CompressionAndBendingBeam_SecondaryFormat(Latex, SigmY, SigmZ, fm0d, km, MyD, Wy, MzD, 
                                Wz, kmod, fmk, Ym, Nd, Area, SigN, e_05, G_05, Kcrit_YZ, Iy, Iz, It, Lef, SigMY_crit, SigMZ_crit, SigMYZ_crit, 
                                UtilY8, UtilZ8, lambda_YZ, CompressionBendingBeam);
                        }
                        
                    } 
                    else
                    {   
                        if(hasCompression)
                        {
                            FinalLatex = BuilderLatexFire.CompressionAndBendingBeam_PrimaryFormat(Latex, SigmY, SigmZ, fm0d, km, MyD, Wy, 
                            MzD, Wz, kmod, fmk, fc0k, fc0d, Ym, Nd, Area, SigN, lambda_y, lambda_z, e_05, G_05, beta, lambda_y_rel, lambda_z_rel, 
                            ky, kz, kc_y, kc_z, Kcrit_y, Kcrit_z, Kcrit_YZ, Iy, Iz, It, Lef, SigMY_crit, SigMZ_crit, SigMYZ_crit, UtilY8, UtilZ8, 
                            FireRating, Bn, K0, D0, DeltaFire, Base, Height, FireBase, FireHeight, lambda_YZ, Kfi, fm20, fc20, CompressionBendingBeam);
                        }
                        else
                        {
                            // The fire secondary form still takes fc0k, fc0d, the slenderness
                            // values and the kc factors, but not Kcrit_y, Kcrit_z or fc20.
                            FinalLatex = BuilderLatexFire.CompressionAndBendingBeam_SecondaryFormat(Latex, SigmY, SigmZ, fm0d, km, MyD, Wy, MzD, 
                            Wz, kmod, fmk, fc0k, fc0d, Ym, Nd, Area, SigN, lambda_y, lambda_z, e_05, G_05, beta, lambda_y_rel, lambda_z_rel, 
                            ky, kz, kc_y, kc_z, Kcrit_YZ, Iy, Iz, It, Lef, SigMY_crit, SigMZ_crit, SigMYZ_crit, UtilY8, UtilZ8, FireRating, Bn, K0, D0, 
                            DeltaFire, Base, Height, FireBase, FireHeight, lambda_YZ, Kfi, fm20, CompressionBendingBeam);
                        }
                        
                    }
                    newFrameResult.LatexEquation = FinalLatex;

                }
                else if (ulsOptions == 
                ULSOptions.ShearAndTorsion || fireOptions == FireOptions.ShearAndTorsion)
                {
                    // Shear and torsion reads both the shear values and the torsion values; the
                    // shear-only form leaves the torsion ones out.
                    var VY = (string)actions.Vy;
                    var VZ = (string)actions.Vz;
                    var kcrit = (string)coefficient.Kcrit;
                    var Area = (string)geometry.Area;
                    var fvk = (string)material.Fvk;
                    var Ym = (string)material.Ym;
                    var kmod = (string)resistance.Kmod;
                    var SigVY = (string)actions.SigVy;
                    var SigVZ = (string)actions.SigVz;
                    var Fvd = (string)resistance.Fvd;
                    var Mt = (string)actions.Mt;
                    var Wt = (string)geometry.Wt;
                    var Height = (string)geometry.Height;
                    var Base = (string)geometry.Base;
                    var SigMt = (string)actions.SigMt;
                    var kshape = (string)coefficient.Kshape;
                    var UtilY3 = (string)utilization.UtilY3;
                    var UtilZ3 = (string)utilization.UtilZ3;
                    var TorsionRatio = (string)ratioR.Torsion;
                    var FireRating = (string)coefficient.FireRating;
                    var Bn = (string)material.Bn;
                    var K0 = (string)coefficient.K0;
                    var D0 = (string)coefficient.D0;
                    var DeltaFire = (string)geometry.DeltaFire;
                    var FireBase = (string)geometry.BaseFire;
                    var FireHeight = (string)geometry.HeightFire;
                    var Kfi = (string)coefficient.Kfi;
                    var fv20 = (string)resistance.Fv20;
                    // The combined ratio is passed to every form, while TorsionRatio appears only
                    // in the primary forms.
                    var ShearTorsion = (string)ratioR.ShearTorsion;
                    string FinalLatex = string.Empty;

                    // This uses the same 0.01 threshold as the template choice above to pick the
                    // shear-only or the shear-plus-torsion form.
                    if (Torsion < 0.01 && ulsOptions == ULSOptions.ShearAndTorsion)
                    {
                        FinalLatex = BuilderLatexULS.ShearTorsion_SecondaryFormat(Latex, VY, VZ, kcrit, Area, fvk, Ym, kmod,
                        SigVY, SigVZ, Fvd, UtilY3, UtilZ3, ShearTorsion);
                    }
                    else if (Torsion >= 0.01 && ulsOptions == ULSOptions.ShearAndTorsion)
                    {
                        FinalLatex = BuilderLatexULS.ShearTorsion_PrimaryFormat(Latex, VY, VZ, kcrit, Area, fvk, Ym, 
                        kmod, SigVY, SigVZ, Fvd, Mt, Wt, Height, Base, SigMt, kshape, UtilY3, UtilZ3, 
                        TorsionRatio, ShearTorsion);
                    }

                    // Fire uses the same split. For example, a torsion ratio of 0.02 gives the
                    // fire primary form. As with the column check, only the pair whose option
                    // matched writes FinalLatex.
                    if (Torsion < 0.01 && fireOptions == FireOptions.ShearAndTorsion)
                    {
                        FinalLatex = BuilderLatexFire.ShearTorsion_SecondaryFormat(Latex, VY, VZ, kcrit, Area, fvk, Ym, kmod,
                        SigVY, SigVZ, Fvd, UtilY3, UtilZ3, FireRating, Bn, K0, D0, DeltaFire, Base, Height, FireBase, 
                        FireHeight, Kfi, fv20, ShearTorsion);
                    }
                    else if (Torsion >= 0.01 && fireOptions == FireOptions.ShearAndTorsion)
                    {
                        FinalLatex = BuilderLatexFire.ShearTorsion_PrimaryFormat(Latex, VY, VZ, kcrit, Area,
                        fvk, Ym, kmod, SigVY, SigVZ, Fvd, Mt, Wt, Height, Base, SigMt, kshape, UtilY3, UtilZ3,
                        TorsionRatio, FireRating, Bn, K0, D0, DeltaFire, Base, Height, FireBase, FireHeight, Kfi, 
                        fv20, ShearTorsion);
                    }
                    newFrameResult.LatexEquation = FinalLatex;

                }
                else if (slsOptions == SLSOptions.CharacteristicAccEc5)
                {
                    // Without a critical instantaneous case the row keeps no equation, though it
                    // is still added to the list.
                    if (hasCritInst)
                    {
                        // The deflection values come from the instantaneous critical case, while
                        // the span length comes from the geometry.
                        var DeflectionLimit = (string)instDisp.DeflectionLimit;
                        var DispSpanLine = (string)instDisp.DispSpanLine;
                        var SpanLine = (string)geometry.SpanLineLength;
                        var InstLimit = (string)instDisp.InstLimit;
                        var CharacteristicRatio = (string)instRatio.Characteristic;
                        newFrameResult.LatexEquation = BuilderLatexSLS.Characteristic(Latex, DeflectionLimit, DispSpanLine,
                        SpanLine, InstLimit, CharacteristicRatio);
                    }
                }
                else if (slsOptions == SLSOptions.CharacteristicQuasiPermanentAccEc5)
                {
                    // The final deflection uses its own critical case and reads FinLimit together
                    // with the CharQP ratio.
                    if (HasCritFin)
                    {
                        var DeflectionLimit = (string)finDisp.DeflectionLimit;
                        var DispSpanLine = (string)finDisp.DispSpanLine;
                        var SpanLine = (string)geometry.SpanLineLength;
                        var FinLimit = (string)finDisp.FinLimit;
                        var CharQPRatio = (string)finRatio.CharQP;
                        newFrameResult.LatexEquation = BuilderLatexSLS.Fin(Latex, DeflectionLimit, DispSpanLine, SpanLine,
                        FinLimit, CharQPRatio);

                    }
                }
                else if (slsOptions == SLSOptions.QuasiPermanentAccEc5)
                {
                    // The net final deflection also needs Wfin and the pre-camber from the
                    // geometry.
                    if (HasCritNetFin)
                    {
                        var DeflectionLimit = (string)netFinDisp.DeflectionLimit;
                        var DispSpanLine = (string)netFinDisp.DispSpanLine;
                        var SpanLine = (string)geometry.SpanLineLength;
                        var NetFinLimit = (string)netFinDisp.NetFinLimit;
                        var Wfin = (string)netFinDisp.Wfin;
                        var preCamber = (string)geometry.PreCamber;
                        var QP = (string)netFinRatio.QuasiPermanent;
                        newFrameResult.LatexEquation = BuilderLatexSLS.NetFin(Latex, DeflectionLimit, DispSpanLine, SpanLine,
                        NetFinLimit, Wfin, preCamber, QP);
                    }
                }

                // Every point adds a row, whether or not an equation was built for it.
                resultElements.Add(newFrameResult);
            }
        }
        // Empty when no frame passes the filter or when the kept frames have no points.
        return resultElements;
    }

    /// <summary>
    /// True when the frame's element number is one of the requested numbers.
    /// </summary>
    private static bool IsMatchingElementIndex(TimberFrame timberFrame, List<TimberFrame> timberFrames, HashSet<int> includedIndices)
    {
        var index = GetElementNumber(timberFrame, timberFrames);
        return includedIndices.Contains(index);
    }

    /// <summary>
    /// Used both by the index filter and for the row's ElemNo, so the number a user filters by is
    /// the number shown.
    /// </summary>
    private static int GetElementNumber(TimberFrame timberFrame, List<TimberFrame> timberFrames)
    {
        // KarambaElementIndex wins when it is set; otherwise the frame's position in the list is
        // used. A frame with KarambaElementIndex 12 at position 0 is number 12, so "0" in the
        // filter does not select it. A frame with no such index at position 3 is number 3. IndexOf
        // scans the list, so each lookup takes time in proportion to the list length.
        return timberFrame.KarambaElementIndex ?? timberFrames.IndexOf(timberFrame);
    }

    /// <summary>
    /// Safely retrieves a report item by load case and index.
    /// Returns default(T) when loadCase is negative or the array/index is out of range.
    /// </summary>
    private static T GetReportItem<T>(Dictionary<int, T[]> reports, int loadCase, int pointIndex)
    {
        // The tests short-circuit from left to right. A negative load case skips the dictionary
        // lookup, and arr.Length is read only after TryGetValue has succeeded. With an array of 5
        // items, a pointIndex of 5 or -1 gives default.
        if (loadCase >= 0 && reports.TryGetValue(loadCase, out var arr) && pointIndex >= 0 && pointIndex < arr.Length)
            return arr[pointIndex];
        // The ! only silences the nullable warning; when T is a reference type, the caller
        // receives null.
        return default(T)!;
    }
}
