namespace BeaverCore.Actions
{
    /// <summary>
    /// The internal forces of one load case at a point: kN and kNm, in the section's local axes.
    /// </summary>
    [Serializable]
    public class Force
    {
        public string loadcase;
        public double N, Vy, Vz, Mt, My, Mz;

        public Force(string loadcase, double N, double Vy, double Vz, double Mt, double My, double Mz)
        {
            this.loadcase = loadcase; this.N = N; this.Vy = Vy; this.Vz = Vz; this.Mt = Mt; this.My = My; this.Mz = Mz;
        }
    }
}

namespace BeaverCore.Actions
{
    /// <summary>
    /// The displacement of a point under one load case, in mm.
    /// </summary>
    [Serializable]
    public class Displacement
    {
        public string loadcase;
        public double dx, dy, dz;

        public Displacement(string loadcase, double dx, double dy, double dz)
        {
            this.loadcase = loadcase; this.dx = dx; this.dy = dy; this.dz = dz;
        }
    }
}
