// Stand-in for the CAD host's geometry value types: only the members that the project's files call.
namespace Rhino.Geometry
{
    public struct Point3d
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public double DistanceTo(Point3d other) => (this - other).Length;
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator +(Point3d a, Vector3d v) => new Point3d(a.X + v.X, a.Y + v.Y, a.Z + v.Z);
        public void Transform(Transform xform) => this = xform.Apply(X, Y, Z, 1);
        public override string ToString() => $"{X},{Y},{Z}";
    }

    public struct Vector3d
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public static Vector3d operator *(Vector3d v, double t) => new Vector3d(v.X * t, v.Y * t, v.Z * t);
        public static Vector3d operator *(double t, Vector3d v) => v * t;
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d CrossProduct(Vector3d a, Vector3d b) => new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        /// <summary>A vector moves by the linear part only: translations leave it as it is.</summary>
        public void Transform(Transform xform)
        {
            var p = xform.Apply(X, Y, Z, 0);
            this = new Vector3d(p.X, p.Y, p.Z);
        }
        public override string ToString() => $"{X},{Y},{Z}";
    }

    public struct Point2d
    {
        public double X { get; set; }
        public double Y { get; set; }
        public Point2d(double x, double y) { X = x; Y = y; }
        public override string ToString() => $"{X},{Y}";
    }
}

namespace Rhino.Geometry
{
    public struct Plane
    {
        public Point3d Origin { get; set; }
        public Vector3d XAxis { get; set; }
        public Vector3d YAxis { get; set; }
        public Vector3d ZAxis { get; set; }
        /// <summary>
        /// The axes are kept exactly as given and ZAxis is their raw cross product, unlike the
        /// host, which unitizes the x direction and makes the y axis perpendicular to it.
        /// </summary>
        public Plane(Point3d origin, Vector3d xAxis, Vector3d yAxis)
        {
            Origin = origin; XAxis = xAxis; YAxis = yAxis;
            ZAxis = Vector3d.CrossProduct(xAxis, yAxis);
        }
        public static Plane WorldXY => new Plane(Point3d.Origin, new Vector3d(1, 0, 0), new Vector3d(0, 1, 0));
        public static Plane WorldZX => new Plane(Point3d.Origin, new Vector3d(0, 0, 1), new Vector3d(1, 0, 0));
        public override string ToString() => $"O({Origin}) Z({ZAxis})";
    }
}
