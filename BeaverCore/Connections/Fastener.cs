namespace BeaverCore.Connections
{
    /// <summary>
    /// A fastener of a type ("Screw", ...). Sizes in mm: d outer thread diameter, d1 thread root
    /// diameter, dh head diameter, l length; alpha in degrees between the screw axis and the grain.
    /// Declared values (EN 14592): fuk in MPa, the withdrawal and head pull-through parameters faxk
    /// and fheadk in MPa for the associated density rhoa in kg/m3, the tensile capacity ftensk in kN.
    /// A connection fills in the design capacities Fvd and Faxd in kN, the critical failure modes,
    /// kser in N/mm and the unit vector of the screw axis in the connection's plane (x along the grain).
    /// </summary>
    [Serializable]
    public class Fastener
    {
        public string type;
        public double d, d1, dh, l, alpha, fuk, faxk, fheadk, ftensk, rhoa;
        public double Fvd, Faxd, kser;
        public string shear_critical_failure_mode, axial_critical_failure_mode;
        public (double x, double y, double z) vector;

        public Fastener(string type, double d, double d1, double dh, double l, double alpha, double fuk, double faxk, double fheadk, double ftensk, double rhoa)
        {
            this.type = type; this.d = d; this.d1 = d1; this.dh = dh; this.l = l; this.alpha = alpha;
            this.fuk = fuk; this.faxk = faxk; this.fheadk = fheadk; this.ftensk = ftensk; this.rhoa = rhoa;
        }

        public override string ToString() => $"{type} {d}x{l}";
    }

    /// <summary>
    /// A row of npar screws along the grain in crossing pairs: a1 the spacing of the pairs and e the
    /// gap between the two screws of a pair, in mm.
    /// </summary>
    [Serializable]
    public class AxialSpacing
    {
        public int npar;
        public double a1, e;

        public AxialSpacing(int npar, double a1, double e)
        {
            this.npar = npar; this.a1 = a1; this.e = e;
        }

        public override string ToString() => $"{npar} screws, a1 {a1}, e {e}";
    }
}
