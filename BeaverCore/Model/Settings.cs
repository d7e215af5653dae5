namespace BeaverCore.Model
{
    /// <summary>
    /// EN 1990 combination factors and EC5 deflection limits, as the Settings component sets them.
    /// </summary>
    [Serializable]
    public class Settings
    {
        public Factors factors = new Factors();
        public Deformations deformations = new Deformations();

        public Dictionary<string, object> ToDictionary() => new Dictionary<string, object>
        {
            { "γG", factors.γG },
            { "γQ", factors.γQ },
            { "phi0", factors.phi0 },
            { "phi1", factors.phi1 },
            { "phi2", factors.phi2 },
            { "duration", factors.duration },
            { "deformations", deformations.ToArray() }
        };
    }

    /// <summary>
    /// Partial factors, and per load type (P, A..H, S, W, X) the factors ψ0, ψ1, ψ2 and the load
    /// duration class (EN 1990 table A1.1, EC5 table 2.2).
    /// </summary>
    [Serializable]
    public class Factors
    {
        public double γG = 1.35;
        public double γQ = 1.5;
        public double[] phi0 = { 1, 0.7, 0.7, 0.7, 0.7, 1, 0.7, 0.7, 0.0, 0.7, 0.6, 1 };
        public double[] phi1 = { 1, 0.5, 0.5, 0.7, 0.7, 0.9, 0.7, 0.5, 0.0, 0.5, 0.2, 1 };
        public double[] phi2 = { 1, 0.3, 0.3, 0.6, 0.6, 0.8, 0.6, 0.3, 0.0, 0.2, 0.0, 1 };
        public string[] duration = { "perm", "medium", "medium", "medium", "medium", "long", "short", "short", "short", "medium", "short", "medium" };
    }

    /// <summary>
    /// Deflection limits as divisors of the span (L / value), EC5 table 7.2.
    /// </summary>
    [Serializable]
    public class Deformations
    {
        public double instTwoSupports = 400, finTwoSupports = 225, netFinTwoSupports = 300;
        public double instCantilever = 200, finCantilever = 112.5, netFinCantilever = 150;

        /// <summary>
        /// Six positive values: beam on two supports inst, fin, net fin, then cantilever inst, fin, net fin.
        /// </summary>
        public void SetDeformations(double[] values)
        {
            if (values.Length != 6 || values.Any(v => v <= 0))
                throw new ArgumentException("Six positive deflection limits are expected.");
            instTwoSupports = values[0]; finTwoSupports = values[1]; netFinTwoSupports = values[2];
            instCantilever = values[3]; finCantilever = values[4]; netFinCantilever = values[5];
        }

        public double[] ToArray() => new[] { instTwoSupports, finTwoSupports, netFinTwoSupports, instCantilever, finCantilever, netFinCantilever };
    }
}
