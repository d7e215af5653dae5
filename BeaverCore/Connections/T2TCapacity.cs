using BeaverCore.Materials;

namespace BeaverCore.Connections
{
    /// <summary>
    /// The characteristic capacity of one screw joining two timber members in single shear: member 1
    /// holds the head over t1, member 2 the point over t2 (mm). Angles in degrees: alpha between the
    /// screw axis and the grain (EC5 8.38), alpha1 and alpha2 between the lateral force and the grain of
    /// each member (8.31). Capacities in N; kser in N/mm.
    /// </summary>
    [Serializable]
    public class T2TCapacity
    {
        /// <summary>γM of connections, EC5 table 2.3.</summary>
        public const double Ym = 1.3;
        public Fastener fastener;
        public bool preDrilled1, preDrilled2, ropeEffect;
        public Material timber1, timber2;
        public double alpha, alpha1, alpha2, t1, t2;
        public int serviceClass;
        public double def, fh1k, fh2k, MyRk, FvRk, FaxRk, kser;
        public string shearMode, axialMode;

        public T2TCapacity(Fastener fastener, bool preDrilled1, bool preDrilled2, Material timber1, Material timber2, double alpha, double alpha1, double alpha2, double t1, double t2, int serviceClass, bool ropeEffect)
        {
            this.fastener = fastener; this.preDrilled1 = preDrilled1; this.preDrilled2 = preDrilled2;
            this.timber1 = timber1; this.timber2 = timber2; this.alpha = alpha; this.alpha1 = alpha1; this.alpha2 = alpha2;
            this.t1 = t1; this.t2 = t2; this.serviceClass = serviceClass; this.ropeEffect = ropeEffect;
        }

        /// <summary>
        /// EC5 8.7.1: effective diameter 1.1 d1, embedment strengths of nails (d ≤ 6 mm) or bolts,
        /// My,Rk = 0.3 fu,k d_ef^2.6 (8.14, 8.30). EC5 8.7.2, one screw (n_ef = 1): withdrawal of the
        /// point over l_ef = t2, by 8.38 with 8.39 and 8.40 for 6 ≤ d ≤ 12 mm and 0.6 ≤ d1/d ≤ 0.75,
        /// else by 8.40a; head pull-through 8.40b; tension 8.40c; Fax,Rk is the least. EC5 8.6 (a)-(f),
        /// the rope effect Fax,Rk/4 limited to 100 % of the Johansen part for screws (8.2.2(2)); Fv,Rk is
        /// the least. Table 7.1: kser = ρm^1.5 d / 23 with ρm = √(ρ1 ρ2), taken from ρk as the
        /// materials hold no mean density.
        /// </summary>
        public void Initialize()
        {
            var f = fastener;
            def = 1.1 * f.d1;
            fh1k = Embedment(timber1, alpha1, preDrilled1);
            fh2k = Embedment(timber2, alpha2, preDrilled2);
            MyRk = 0.3 * f.fuk * Math.Pow(def, 2.6);

            double a = alpha * Math.PI / 180, angle = 1.2 * Math.Pow(Math.Cos(a), 2) + Math.Pow(Math.Sin(a), 2);
            double withdrawal = f.d >= 6 && f.d <= 12 && f.d1 / f.d >= 0.6 && f.d1 / f.d <= 0.75
                ? 0.52 * Math.Pow(f.d, -0.5) * Math.Pow(t2, -0.1) * Math.Pow(timber2.rhok, 0.8) * f.d * t2 * Math.Min(f.d / 8, 1) / angle
                : f.faxk * f.d * t2 / angle * Math.Pow(timber2.rhok / f.rhoa, 0.8);
            (axialMode, FaxRk) = new[]
            {
                ("Withdrawal", withdrawal),
                ("Head pull-through", f.fheadk * f.dh * f.dh * Math.Pow(timber1.rhok / f.rhoa, 0.8)),
                ("Tension", f.ftensk * 1000),
            }.OrderBy(m => m.Item2).First();

            double b = fh2k / fh1k, r = t2 / t1, rope = ropeEffect ? FaxRk / 4 : 0;
            double Rope(double johansen) => johansen + Math.Min(rope, johansen);
            (shearMode, FvRk) = new[]
            {
                ("(a) embedment in member 1", fh1k * t1 * def),
                ("(b) embedment in member 2", fh2k * t2 * def),
                ("(c) embedment in both members", Rope(fh1k * t1 * def / (1 + b) * (Math.Sqrt(b + 2 * b * b * (1 + r + r * r) + b * b * b * r * r) - b * (1 + r)))),
                ("(d) one hinge, embedment in member 1", Rope(1.05 * fh1k * t1 * def / (2 + b) * (Math.Sqrt(2 * b * (1 + b) + 4 * b * (2 + b) * MyRk / (fh1k * def * t1 * t1)) - b))),
                ("(e) one hinge, embedment in member 2", Rope(1.05 * fh1k * t2 * def / (1 + 2 * b) * (Math.Sqrt(2 * b * b * (1 + b) + 4 * b * (1 + 2 * b) * MyRk / (fh1k * def * t2 * t2)) - b))),
                ("(f) two hinges", Rope(1.15 * Math.Sqrt(2 * b / (1 + b)) * Math.Sqrt(2 * MyRk * fh1k * def))),
            }.OrderBy(m => m.Item2).First();

            kser = Math.Pow(Math.Sqrt(timber1.rhok * timber2.rhok), 1.5) * f.d / 23;
        }

        /// <summary>
        /// fh,k in MPa: EC5 8.3.1 for d ≤ 6 mm (8.16 pre-drilled, 8.15 not); else 8.5.1, fh,α,k =
        /// 0.082 (1 - 0.01 d) ρk / (k90 sin²α + cos²α) with k90 = 1.35 + 0.015 d (LVL 1.30 + 0.015 d).
        /// </summary>
        private double Embedment(Material timber, double angle, bool preDrilled)
        {
            if (fastener.d <= 6)
                return preDrilled ? 0.082 * (1 - 0.01 * def) * timber.rhok : 0.082 * timber.rhok * Math.Pow(def, -0.3);
            double a = angle * Math.PI / 180, k90 = (timber.type == "LVL" ? 1.30 : 1.35) + 0.015 * def;
            return 0.082 * (1 - 0.01 * def) * timber.rhok / (k90 * Math.Pow(Math.Sin(a), 2) + Math.Pow(Math.Cos(a), 2));
        }

        /// <summary>EC5 2.3.2.1(4), eq 2.6: kmod of a connection of two materials.</summary>
        public double Kmod(string duration) => Math.Sqrt(timber1.Kmod(serviceClass, duration) * timber2.Kmod(serviceClass, duration));
    }
}
