using BeaverCore.Materials;

namespace BeaverCore.CrossSection
{
    /// <summary>
    /// A cross section of one material; sizes in mm, A in mm2, I in mm4, W in mm3.
    /// </summary>
    [Serializable]
    public abstract class CroSec
    {
        public string name;
        public Material material;
        public double A, Iy, Iz, It, Wy, Wz, Wt;
    }

    /// <summary>
    /// A rectangle b wide (local y) and h high (local z), so My bends about the strong axis. Torsion:
    /// It = h b³ (1/3 - 0.21 b/h (1 - b⁴/12h⁴)), Wt = h b² / (3 + 1.8 b/h), with b ≤ h.
    /// </summary>
    [Serializable]
    public class CroSec_Rect : CroSec
    {
        public double h, b;

        public CroSec_Rect(double h, double b, Material material)
        {
            this.h = h; this.b = b; this.material = material;
            name = $"Rect {b}x{h}";
            A = b * h;
            Iy = b * h * h * h / 12;
            Iz = h * b * b * b / 12;
            Wy = b * h * h / 6;
            Wz = h * b * b / 6;
            double s = Math.Min(b, h), l = Math.Max(b, h);
            It = l * s * s * s * (1.0 / 3 - 0.21 * s / l * (1 - Math.Pow(s / l, 4) / 12));
            Wt = l * s * s / (3 + 1.8 * s / l);
        }

        public override string ToString() => name;
    }
}
