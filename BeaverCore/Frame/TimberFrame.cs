/*
 * Holds a timber member as an ordered map of points that carry per-load-case forces and
 * displacements, and runs its EC5 checks against a model's combinations. Calculate first scores
 * every ULS combination at every point on the full section and marks points whose ULS ratios all
 * stay below 1e-3. It then checks deflections when the model has SLS combinations for the frame's
 * material and every point has displacements, and finally repeats the strength checks on a charred
 * rectangular section for fire. Every check appends (id, check, ratio, combination name) to the
 * point's Utilizations and fills FrameReport arrays indexed by ReportIndex. GetUtilizations later
 * picks the governing entry among those a ResultOptions selects.
 */
using BeaverCore.Actions;
using BeaverCore.CrossSection;
using BeaverCore.Misc;
using BeaverCore.Model;
using BeaverCore.Report.Properties;
using BeaverCore.Results;

namespace BeaverCore.Frame
{
    /// <summary>
    /// A timber element with its section, service class, fire exposure in minutes and its points.
    /// </summary>
    [Serializable]
    public class TimberFrame
    {
        /// <summary>
        /// Keys are the points' positions in the constructor's list. Calculate copies each key into
        /// the point's ReportIndex, which indexes every report array.
        /// </summary>
        public Dictionary<int, TimberFramePoint> TimberPointsMap = new Dictionary<int, TimberFramePoint>();
        public CroSec croSec;
        public string group;
        public int? KarambaElementIndex;
        public int ServiceClass;
        public double FireExposureTime;
        /// <summary>Buckling lengths about y and z and the lateral torsional buckling length, in m; the frame's length by default.</summary>
        public double BucklingLengthY, BucklingLengthZ, LTBLength;
        /// <summary>The length of the span line in m; a cantilever is held at its first point; pre-camber at mid-span (a cantilever: its tip) in mm.</summary>
        public double SpanLineLength, PreCamber;
        public bool Cantilever;
        public FrameReport Report;

        /// <summary>
        /// points must hold at least one item, because First and Last throw on an empty list.
        /// </summary>
        public TimberFrame(List<TimberFramePoint> points, CroSec croSec, int serviceClass, string group, double fireExposureTime = 0)
        {
            for (int i = 0; i < points.Count; i++) TimberPointsMap[i] = points[i];
            this.croSec = croSec; ServiceClass = serviceClass; this.group = group; FireExposureTime = fireExposureTime;
            var (first, last) = (points.First(), points.Last());
            // This is the straight distance from the first point to the last, so a curved frame
            // gets its chord. The buckling lengths start equal to it and can be changed before
            // Calculate.
            SpanLineLength = BucklingLengthY = BucklingLengthZ = LTBLength = Math.Sqrt(Math.Pow(last.X - first.X, 2) + Math.Pow(last.Y - first.Y, 2) + Math.Pow(last.Z - first.Z, 2));
        }

        /// <summary>
        /// Checks every point for every ULS combination of the model and, with a fire exposure time,
        /// every fire combination on the reduced section; fills the report and each point's results.
        /// </summary>
        public void Calculate(BeaverModel model)
        {
            var material = croSec.material;
            var section = new SectionCheck(croSec, material, BucklingLengthY, BucklingLengthZ, LTBLength, 1);
            // Builds a new report on each call, using the cold section's coefficients and the
            // material's own γM.
            Report = new FrameReport { Coefficient = section.Coefficients(), Geometry = section.Geometry(), Material = MaterialValues(material.Ym) };
            foreach (var (index, point) in TimberPointsMap.Select(kv => (kv.Key, kv.Value)))
            {
                point.ReportIndex = index;
                // Clearing makes a repeated Calculate replace the earlier results instead of
                // appending to them.
                point.Utilizations.Clear();
            }
            var uls = model.ULSComb;
            var ulsNames = uls.GetCombinations().ToDictionary(c => c.Item2, c => c.Item1);
            // kmod uses the service class stored with the ULS combinations and the shortest
            // duration among the load cases that have a nonzero factor.
            foreach (var id in uls.combinationMatrix.Keys)
                CheckCombination(section, id, uls.loadCases, uls.combinationMatrix[id], material.Kmod(uls.SC, uls.Duration(id)), material.Ym, ulsNames[id], false);
            // Decided from ULS entries only, before SLS and fire entries are added. With no ULS
            // combinations, All on an empty list is true, so every point counts as negligible.
            foreach (var point in TimberPointsMap.Values)
                point.Negligible = point.Utilizations.All(u => u.ratio < 1e-3);
            Report.Geometry.SpanLineLength = SpanLineLength;
            Report.Geometry.PreCamber = PreCamber;
            // Finds the key of the model's material entry that matches this frame's material; with
            // no match, FirstOrDefault yields 0.
            int materialId = model.materials.FirstOrDefault(kv => kv.Value == material).Key;
            // Every point needs displacements, because each point is measured against the first
            // and last points' displacements.
            if (model.SLSCombs.TryGetValue(materialId, out var sls) && TimberPointsMap.Values.All(p => p.Displacements != null))
                CheckDeflections(sls, model.settings.deformations);

            // Fire runs only with an exposure time, fire combinations in the model and a
            // rectangular section, because the char depth is taken off each side of a rectangle.
            if (FireExposureTime > 0 && model.FireComb != null && croSec is CroSec_Rect rect)
            {
                // EN 1995-1-2 4.2.2: d_ef = βn t + k0 d0 on all four sides, k0 = t/20 below 20 minutes, d0 = 7 mm.
                double k0 = Math.Min(FireExposureTime / 20, 1), deltaFire = material.Bn * FireExposureTime + k0 * 7;
                // kfi is 1.25 for Softwood, 1.15 for Glulam and 1.1 for every other type. It
                // scales the strengths and stiffnesses, while kmod and γM are 1.
                double kfi = material.type == "Softwood" ? 1.25 : material.type == "Glulam" ? 1.15 : 1.1;
                // Example: t = 60 min and βn = 0.7 give deltaFire = 42 + 7 = 49 mm, so 160 x 240
                // becomes 62 x 142.
                var fireSection = new SectionCheck(new CroSec_Rect(rect.h - 2 * deltaFire, rect.b - 2 * deltaFire, material), material, BucklingLengthY, BucklingLengthZ, LTBLength, kfi);
                Report.FireCoefficient = fireSection.Coefficients();
                Report.FireCoefficient.FireRating = FireExposureTime; Report.FireCoefficient.K0 = k0; Report.FireCoefficient.D0 = 7; Report.FireCoefficient.Kfi = kfi;
                Report.FireGeometry = fireSection.Geometry();
                // The fire geometry keeps the original width and height in cm next to the reduced
                // ones.
                Report.FireGeometry.Base = rect.b / 10; Report.FireGeometry.Height = rect.h / 10; Report.FireGeometry.DeltaFire = deltaFire;
                Report.FireGeometry.BaseFire = fireSection.b / 10; Report.FireGeometry.HeightFire = fireSection.h / 10;
                Report.FireMaterial = MaterialValues(1.0);
                var fire = model.FireComb;
                var fireNames = fire.GetCombinations().ToDictionary(c => c.Item2, c => c.Item1);
                // Fire ids write into the same report dictionaries as ULS ids, so an id shared by
                // both would replace the ULS arrays.
                foreach (var id in fire.combinationMatrix.Keys)
                    CheckCombination(fireSection, id, fire.loadCases, fire.combinationMatrix[id], 1.0, 1.0, fireNames[id], true);
            }
        }

        /// <summary>
        /// EC5 7.2: the deflection of each point from the span line (the line through the displaced
        /// ends; for a cantilever, from its first point) for the instantaneous, final and net final
        /// combinations, against span / limit. Per combination id the report holds the three limits
        /// and, of the three states, the deflection and limit of the one with the largest ratio.
        /// </summary>
        private void CheckDeflections(SLSCombinations sls, Deformations limits)
        {
            var points = TimberPointsMap.Values.ToList();
            var (first, last) = (points.First(), points.Last());
            // Denominators of span / limit, in the order instantaneous, final, net final, matching
            // matrices and options.
            double[] divisors = Cantilever ? new[] { limits.instCantilever, limits.finCantilever, limits.netFinCantilever }
                : new[] { limits.instTwoSupports, limits.finTwoSupports, limits.netFinTwoSupports };
            var matrices = new[] { sls.characteristicCombinationMatrix, sls.cqpCombinationMatrix, sls.qpCombinationMatrix };
            var options = new[] { SLSOptions.CharacteristicAccEc5, SLSOptions.CharacteristicQuasiPermanentAccEc5, SLSOptions.QuasiPermanentAccEc5 };
            var names = options.Select(o => sls.GetCombinations(o).ToDictionary(c => c.Item2, c => c.Item1)).ToArray();
            // Only ids present in both the characteristic and the quasi-permanent matrices are
            // checked; the final matrix is read with the same id.
            foreach (int id in sls.characteristicCombinationMatrix.Keys.Where(sls.qpCombinationMatrix.ContainsKey))
            {
                var displacements = Report.Displacements[id] = new DisplacementsReport[points.Count];
                var ratios = Report.Ratios[id] = new Ratio[points.Count];
                foreach (var point in points)
                {
                    // Superposes a point's load-case displacements with the combination factors on
                    // each axis; load cases the SLS set does not list add nothing.
                    double[] Move(TimberFramePoint pt, double[] factors) => new[] { 0, 1, 2 }.Select(axis => pt.Displacements.Sum(d =>
                        sls.LoadCases.IndexOf(d.loadcase) is int i && i >= 0 ? factors[i] * (axis == 0 ? d.dx : axis == 1 ? d.dy : d.dz) : 0)).ToArray();
                    // Fraction of the span, taken as the straight distance from the first point: 0
                    // at the first point and 1 at the last for a straight frame.
                    double along = Math.Sqrt(Math.Pow(point.X - first.X, 2) + Math.Pow(point.Y - first.Y, 2) + Math.Pow(point.Z - first.Z, 2)) / SpanLineLength;
                    // A cantilever measures from its first point only (t = 0); otherwise the chord
                    // between the displaced ends is subtracted. For example, z values of 2 at the
                    // start, 4 at the end and 10 at mid-span give 10 - 2 - 0.5 × 2 = 7 mm.
                    double t = Cantilever ? 0 : along;
                    var w = new double[3];
                    for (int state = 0; state < 3; state++)
                    {
                        double[] u = Move(point, matrices[state][id]), u0 = Move(first, matrices[state][id]), u1 = Move(last, matrices[state][id]);
                        w[state] = Math.Sqrt(new[] { 0, 1, 2 }.Sum(axis => Math.Pow(u[axis] - u0[axis] - t * (u1[axis] - u0[axis]), 2)));
                    }
                    // The pre-camber is the value at mid-span (at the tip of a cantilever), parabolic along the frame.
                    double netFin = w[2] - PreCamber * (Cantilever ? along * along : 4 * along * (1 - along));
                    // The net final value keeps its sign, so a pre-camber larger than the
                    // deflection gives a negative value; its ratio uses the magnitude.
                    double[] deflection = { w[0], w[1], netFin };
                    // Limits in mm: a 5 m span with divisor 300 gives 5000 / 300 ≈ 16.7 mm.
                    double[] limit = divisors.Select(d => SpanLineLength * 1000 / d).ToArray();
                    double[] ratio = { w[0] / limit[0], w[1] / limit[1], Math.Abs(netFin) / limit[2] };
                    // On a tie the earlier state governs.
                    int governing = Array.IndexOf(ratio, ratio.Max());
                    // Wfin is the final deflection before the pre-camber is taken off.
                    displacements[point.ReportIndex] = new DisplacementsReport
                    {
                        DeflectionLimit = limit[governing], DispSpanLine = deflection[governing],
                        InstLimit = divisors[0], FinLimit = divisors[1], NetFinLimit = divisors[2], Wfin = w[2]
                    };
                    ratios[point.ReportIndex] = new Ratio { Characteristic = ratio[0], CharQP = ratio[1], QuasiPermanent = ratio[2] };
                    // Each point gets three SLS entries per id, tagged with the state option so
                    // that GetUtilizations can find the critical id of each state.
                    for (int state = 0; state < 3; state++)
                        point.Utilizations.Add((id, options[state], ratio[state], names[state][id]));
                }
            }
        }

        private MaterialReport MaterialValues(double gammaM)
        {
            var m = croSec.material;
            return new MaterialReport { Ym = gammaM, Ft0k = m.ft0k, Fc0k = m.fc0k, Fmk = m.fmk, Fvk = m.fvk, E05 = m.E005, G05 = m.G05, Beta = m.Beta, Bn = m.Bn };
        }

        /// <summary>
        /// Sums one combination's factored forces at each point, runs the section check and records
        /// every applicable ratio under the combination's name.
        /// </summary>
        private void CheckCombination(SectionCheck section, int id, List<string> loadCases, double[] factors, double kmod, double gammaM, string name, bool fire)
        {
            int n = TimberPointsMap.Count;
            // Assignment replaces any arrays already stored under this id.
            var actions = Report.Actions[id] = new ActionsReport[n];
            var resistances = Report.Resistances[id] = new ResistancesReport[n];
            var utilizations = Report.Utilizations[id] = new UtilizationsReport[n];
            var ratios = Report.Ratios[id] = new Ratio[n];
            var controllers = Report.Controllers[id] = new Controller[n];
            foreach (var point in TimberPointsMap.Values)
            {
                // Forces of load cases missing from the combination's list contribute 0.
                double Sum(Func<Force, double> get) => point.Forces.Sum(f => loadCases.IndexOf(f.loadcase) is int i && i >= 0 ? factors[i] * get(f) : 0);
                int p = point.ReportIndex;
                double N = Sum(f => f.N), My = Sum(f => f.My), Mz = Sum(f => f.Mz);
                (actions[p], resistances[p], utilizations[p], ratios[p], controllers[p]) = section.Check(N, Sum(f => f.Vy), Sum(f => f.Vz), Sum(f => f.Mt), My, Mz, kmod, gammaM);
                var r = ratios[p];
                // Bending, shear, torsion and shear with torsion are always recorded, even when
                // their ratio is 0.
                var checks = new List<(Enum, ReportValue)>
                {
                    (fire ? FireOptions.Bending : ULSOptions.Bending, r.Bending),
                    (fire ? FireOptions.Shear : ULSOptions.Shear, r.Shear),
                    (fire ? FireOptions.Torsion : ULSOptions.Torsion, r.Torsion),
                    (fire ? FireOptions.ShearAndTorsion : ULSOptions.ShearAndTorsion, r.ShearTorsion),
                };
                // Tension entries are added only for N > 0 and compression entries only for N < 0;
                // at N = 0 neither kind is added.
                if (N > 0) checks.Add((fire ? FireOptions.Tension : ULSOptions.Tension, r.Tension));
                if (N > 0) checks.Add((fire ? FireOptions.TensionAndBending : ULSOptions.TensionAndBending, r.BendingTension));
                if (N < 0) checks.Add((fire ? FireOptions.Compression : ULSOptions.Compression, r.Compression));
                if (N < 0) checks.Add((fire ? FireOptions.CompressionAndBending : ULSOptions.CompressionAndBending, r.BendingCompression));
                if (N < 0) checks.Add((fire ? FireOptions.CompressionAndBending_634bot : ULSOptions.CompressionAndBending_634bot, r.CompressionBendingColumn));
                // The 6.3.3 beam entry is added whenever either moment is nonzero, whatever the
                // sign of N.
                if (My != 0 || Mz != 0) checks.Add((fire ? FireOptions.CompressionAndBending_634top : ULSOptions.CompressionAndBending_634top, r.CompressionBendingBeam));
                foreach (var (check, value) in checks)
                    point.Utilizations.Add((id, check, (double)value, name));
            }
        }

        public override string ToString() => $"TimberFrame {group} ({croSec})";
    }

    /// <summary>
    /// A point of a frame (coordinates in m) with the internal forces of each load case, and after
    /// the analysis the ratio of each check in each combination.
    /// </summary>
    [Serializable]
    public class TimberFramePoint
    {
        public const string NegligibleInternalForces = "Negligible Internal Forces";
        public double X, Y, Z;
        public List<Force> Forces;
        /// <summary>The displacements of each load case, when the upstream model hands them over.</summary>
        public List<Displacement> Displacements;
        /// <summary>
        /// One entry per check and combination; the check is a ULSOptions, FireOptions or
        /// SLSOptions value.
        /// </summary>
        public List<(int id, Enum check, double ratio, string combination)> Utilizations = new List<(int, Enum, double, string)>();
        public bool Negligible;
        /// <summary>
        /// The critical ids start at -1, which means that no combination governs.
        /// </summary>
        public int ReportIndex, CriticalReportLoadCase = -1, CriticalInstReportLoadCase = -1, CriticalFinReportLoadCase = -1, CriticalNetFinReportLoadCase = -1;

        public TimberFramePoint(double x, double y, double z, List<Force> forces)
        {
            X = x; Y = y; Z = z; Forces = forces;
        }

        /// <summary>
        /// The governing check among those the options select: its description, ratio and
        /// combination. Sets the critical combination ids of the report (-1 where none governs).
        /// </summary>
        public (string info, double ratio, string combination) GetUtilizations(ref ResultOptions options)
        {
            // Copied to a local because a lambda cannot capture a ref parameter.
            var selected = options;
            var results = Utilizations.Where(u => selected.Contains(u.id, u.check)).ToList();
            // For each SLS state, gives the id of the selected entry with the largest ratio, or
            // -1.
            int Critical(SLSOptions state) => results.Where(u => state.Equals(u.check)).OrderByDescending(u => u.ratio).Select(u => u.id).DefaultIfEmpty(-1).First();
            CriticalInstReportLoadCase = Critical(SLSOptions.CharacteristicAccEc5);
            CriticalFinReportLoadCase = Critical(SLSOptions.CharacteristicQuasiPermanentAccEc5);
            CriticalNetFinReportLoadCase = Critical(SLSOptions.QuasiPermanentAccEc5);
            CriticalReportLoadCase = -1;
            // A negligible point returns the placeholder even when SLS entries exist, but the SLS
            // critical ids above are still set.
            if (Negligible)
                return (NegligibleInternalForces, 0, NegligibleInternalForces);
            if (results.Count == 0)
                return (string.Empty, 0, string.Empty);
            var governing = results.OrderByDescending(u => u.ratio).First();
            // When an SLS entry governs, the label names its state, with the characteristic
            // quasi-permanent state shown as Fin., and CriticalReportLoadCase stays -1.
            if (governing.check is SLSOptions state)
                return ("Utilization: SLS " + (state == SLSOptions.CharacteristicAccEc5 ? "Inst." : state == SLSOptions.QuasiPermanentAccEc5 ? "NetFin." : "Fin."), governing.ratio, governing.combination);
            // Only a governing strength check, ULS or fire, sets this id.
            CriticalReportLoadCase = governing.id;
            return ("Utilization: " + governing.check.GetEnumDescription(), governing.ratio, governing.combination);
        }
    }
}
