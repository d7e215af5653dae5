using BeaverCore.Actions;
using BeaverCore.Misc;
using BeaverCore.Model;

namespace BeaverCore.Connections
{
    /// <summary>
    /// A row of npar screws of one capacity taking the forces of a member end, per load case in kN.
    /// For each ULS combination of those load cases (EN 1990 6.10, default factors) the force, N along
    /// the grain and V = √(Vy² + Vz²) across, is shared equally; each screw lies at ±alpha to the grain,
    /// neighbours crossing, and takes the part along its axis axially and the rest laterally. Design
    /// capacities kmod Rk / γM with kmod of the combination's shortest duration; the axial one of the
    /// group with n_ef = n^0.9 (EC5 8.41). FastenerList holds per screw a copy of the fastener with its
    /// design values and the largest utilization over the combinations: "Axial", "Shear" and
    /// "Combined" (EC5 8.28).
    /// </summary>
    [Serializable]
    public class ConnectionAxial
    {
        public T2TCapacity capacity;
        public List<Force> forces;
        public AxialSpacing spacing;
        public List<(Fastener fastener, Dictionary<string, double> utilization)> FastenerList = new List<(Fastener, Dictionary<string, double>)>();

        public ConnectionAxial(T2TCapacity capacity, List<Force> forces, AxialSpacing spacing)
        {
            this.capacity = capacity; this.forces = forces; this.spacing = spacing;
        }

        public void Initialize()
        {
            int n = spacing.npar;
            var uls = new ULSCombinations(forces.Select(f => f.loadcase).Distinct().ToList(), new Settings(), capacity.serviceClass, 0);
            double a = capacity.fastener.alpha * Math.PI / 180;
            FastenerList.Clear();
            for (int i = 0; i < n; i++)
            {
                var fastener = capacity.fastener.DeepClone();
                fastener.vector = (Math.Cos(a), i % 2 == 0 ? Math.Sin(a) : -Math.Sin(a), 0);
                var results = uls.combinationMatrix.Select(kv =>
                {
                    double Sum(Func<Force, double> get) => forces.Sum(f => kv.Value[uls.loadCases.IndexOf(f.loadcase)] * get(f)) / n;
                    double N = Sum(f => f.N), V = Math.Sqrt(Math.Pow(Sum(f => f.Vy), 2) + Math.Pow(Sum(f => f.Vz), 2));
                    double kmod = capacity.Kmod(uls.Duration(kv.Key));
                    double Fvd = kmod * capacity.FvRk / T2TCapacity.Ym / 1000, Faxd = kmod * capacity.FaxRk * Math.Pow(n, 0.9) / n / T2TCapacity.Ym / 1000;
                    double axial = Math.Abs(N * fastener.vector.x + V * fastener.vector.y), lateral = Math.Abs(N * fastener.vector.y - V * fastener.vector.x);
                    return (Fvd, Faxd, axial: axial / Faxd, shear: lateral / Fvd);
                }).ToList();
                var governingAxial = results.OrderByDescending(r => r.axial).First();
                var governingShear = results.OrderByDescending(r => r.shear).First();
                fastener.Faxd = governingAxial.Faxd;
                fastener.Fvd = governingShear.Fvd;
                fastener.kser = capacity.kser;
                fastener.shear_critical_failure_mode = capacity.shearMode;
                fastener.axial_critical_failure_mode = capacity.axialMode;
                FastenerList.Add((fastener, new Dictionary<string, double>
                {
                    { "Axial", governingAxial.axial },
                    { "Shear", governingShear.shear },
                    { "Combined", results.Max(r => r.axial * r.axial + r.shear * r.shear) },
                }));
            }
        }
    }
}
