// Stand-in for the CAD host's transformations, lines and line curves: only the members that the
// project's files call.
namespace Rhino.Geometry
{
    /// <summary>An affine transformation: a 3x3 linear part and a translation.</summary>
    public struct Transform
    {
        private double[,] m;

        public static Transform Translation(Vector3d motion) =>
            new Transform { m = new double[,] { { 1, 0, 0, motion.X }, { 0, 1, 0, motion.Y }, { 0, 0, 1, motion.Z } } };

        /// <summary>
        /// Maps the coordinates of a point in plane0 to its coordinates in plane1 (whose axes are
        /// orthonormal, as the host keeps a plane's axes): c1_i = axis1_i · (O0 + Σ c0_j axis0_j - O1).
        /// </summary>
        public static Transform ChangeBasis(Plane plane0, Plane plane1)
        {
            Vector3d[] from = { plane0.XAxis, plane0.YAxis, plane0.ZAxis }, to = { plane1.XAxis, plane1.YAxis, plane1.ZAxis };
            double Dot(Vector3d a, Vector3d b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
            var m = new double[3, 4];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++) m[i, j] = Dot(to[i], from[j]);
                m[i, 3] = Dot(to[i], plane0.Origin - plane1.Origin);
            }
            return new Transform { m = m };
        }

        /// <summary>w = 1 for a point, 0 for a vector.</summary>
        internal Point3d Apply(double x, double y, double z, double w) => new Point3d(
            m[0, 0] * x + m[0, 1] * y + m[0, 2] * z + m[0, 3] * w,
            m[1, 0] * x + m[1, 1] * y + m[1, 2] * z + m[1, 3] * w,
            m[2, 0] * x + m[2, 1] * y + m[2, 2] * z + m[2, 3] * w);
    }

    public struct Line
    {
        public Point3d From { get; set; }
        public Point3d To { get; set; }
        public Line(Point3d from, Vector3d span) { From = from; To = from + span; }
        public double Length => From.DistanceTo(To);
        public override string ToString() => $"{From},{To}";
    }

    public abstract class Curve
    {
        public abstract Point3d PointAtStart { get; }
        public abstract Point3d PointAtEnd { get; }
    }

    public class LineCurve : Curve
    {
        public Line Line { get; }
        public LineCurve(Line line) { Line = line; }
        public override Point3d PointAtStart => Line.From;
        public override Point3d PointAtEnd => Line.To;
    }
}
