// Stand-in for the CAD host's meshes: only the members that the project's files call.
using System.Drawing;

namespace Rhino.Geometry
{
    public enum MeshPipeCapStyle { None, Flat }

    /// <summary>A face of four vertex indices; a triangle repeats its third one (D = C).</summary>
    public struct MeshFace
    {
        public int A { get; }
        public int B { get; }
        public int C { get; }
        public int D { get; }
        public MeshFace(int a, int b, int c, int d) { A = a; B = b; C = c; D = d; }
        public MeshFace(int a, int b, int c) : this(a, b, c, c) { }
    }

    public class Mesh
    {
        public List<Point3d> Vertices { get; } = new List<Point3d>();
        public List<MeshFace> Faces { get; } = new List<MeshFace>();
        public List<Color> VertexColors { get; } = new List<Color>();

        /// <summary>
        /// A pipe of the given radius along the curve: a ring of segments vertices at each end, joined
        /// by quads, and with flat caps a centre vertex at each end and a fan of triangles. The
        /// stand-in's curves are straight, so one span is exact and accuracy adds no rings.
        /// </summary>
        public static Mesh CreateFromCurvePipe(Curve curve, double radius, int segments, int accuracy, MeshPipeCapStyle capType)
        {
            Point3d start = curve.PointAtStart, end = curve.PointAtEnd;
            Vector3d axis = (end - start) * (1 / start.DistanceTo(end));
            Vector3d v = Vector3d.CrossProduct(axis, Math.Abs(axis.X) < 0.9 ? new Vector3d(1, 0, 0) : new Vector3d(0, 1, 0));
            v = v * (1 / v.Length);
            Vector3d w = Vector3d.CrossProduct(axis, v);
            var mesh = new Mesh();
            foreach (var centre in new[] { start, end })
                for (int k = 0; k < segments; k++)
                {
                    double angle = 2 * Math.PI * k / segments;
                    mesh.Vertices.Add(centre + (v * Math.Cos(angle) + w * Math.Sin(angle)) * radius);
                }
            for (int k = 0; k < segments; k++)
                mesh.Faces.Add(new MeshFace(k, (k + 1) % segments, segments + (k + 1) % segments, segments + k));
            if (capType == MeshPipeCapStyle.Flat)
            {
                mesh.Vertices.Add(start);
                mesh.Vertices.Add(end);
                for (int k = 0; k < segments; k++)
                {
                    mesh.Faces.Add(new MeshFace(2 * segments, (k + 1) % segments, k));
                    mesh.Faces.Add(new MeshFace(2 * segments + 1, segments + k, segments + (k + 1) % segments));
                }
            }
            return mesh;
        }

        public override string ToString() => $"Mesh ({Vertices.Count} vertices, {Faces.Count} faces)";
    }
}
