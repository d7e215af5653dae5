namespace BeaverCore.Materials
{
    /// <summary>
    /// A timber strength class (EN 338, EN 14080): characteristic values in MPa, density in kg/m3.
    /// Type is "Softwood", "Glulam" or "LVL".
    /// </summary>
    [Serializable]
    public class Material
    {
        public string name, type;
        public double fmk, ft0k, fc0k, fvk, E0mean, E005, Gmean, G05, rhok;
        /// <summary>γM (EC5 table 2.3), βc (EC5 6.29), βn in mm/min (EN 1995-1-2 table 3.1).</summary>
        public double Ym, Beta, Bn;

        public Material(string name, string type, double fmk, double ft0k, double fc0k, double fvk, double E0mean, double E005, double Gmean, double G05, double rhok)
        {
            this.name = name; this.type = type;
            this.fmk = fmk; this.ft0k = ft0k; this.fc0k = fc0k; this.fvk = fvk;
            this.E0mean = E0mean; this.E005 = E005; this.Gmean = Gmean; this.G05 = G05; this.rhok = rhok;
            Ym = type == "Glulam" ? 1.25 : type == "LVL" ? 1.2 : 1.3;
            Beta = type == "Softwood" ? 0.2 : 0.1;
            Bn = type == "Softwood" ? 0.8 : 0.7;
        }

        /// <summary>
        /// kmod of EC5 table 3.1 for solid timber, glulam and LVL.
        /// </summary>
        public double Kmod(int serviceClass, string duration)
        {
            double[] values = serviceClass == 3 ? new[] { 0.5, 0.55, 0.65, 0.7, 0.9 } : new[] { 0.6, 0.7, 0.8, 0.9, 1.1 };
            return values[Math.Max(0, Array.IndexOf(Actions.Utils.Durations, duration))];
        }

        /// <summary>
        /// kdef of EC5 table 3.2 for solid timber, glulam and LVL.
        /// </summary>
        public static double Kdef(int serviceClass) => serviceClass == 3 ? 2.0 : serviceClass == 2 ? 0.8 : 0.6;

        public override string ToString() => name;
    }
}
