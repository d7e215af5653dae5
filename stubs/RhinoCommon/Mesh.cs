// Stand-in for the CAD host's mesh: vertices, quad or triangle faces and a colour per vertex.
using System.Drawing;

namespace Rhino.Geometry
{
    public class Mesh
    {
        public MeshVertexList Vertices { get; } = new MeshVertexList();
        public MeshFaceList Faces { get; } = new MeshFaceList();
        public List<Color> VertexColors { get; } = new List<Color>();

        public override string ToString() => $"Mesh ({Vertices.Count} vertices, {Faces.Count} faces)";
    }

    public class MeshVertexList : List<Point3d>
    {
        public int Add(double x, double y, double z) { Add(new Point3d(x, y, z)); return Count - 1; }
    }

    public class MeshFaceList : List<int[]>
    {
        public int AddFace(int a, int b, int c, int d) { Add(new[] { a, b, c, d }); return Count - 1; }
        public int AddFace(int a, int b, int c) { Add(new[] { a, b, c }); return Count - 1; }
    }
}
