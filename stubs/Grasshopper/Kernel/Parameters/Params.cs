// Stand-in for the visual-programming host's built-in parameter kinds.
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Parameters
{
    public class Param_Number : GH_Param<GH_Number> { public Param_Number() : base("Number", "Num", "Numbers", "Params", "Primitive", GH_ParamAccess.item) { } }
    public class Param_Integer : GH_Param<GH_Integer> { public Param_Integer() : base("Integer", "Int", "Integers", "Params", "Primitive", GH_ParamAccess.item) { } }
    public class Param_String : GH_Param<GH_String> { public Param_String() : base("Text", "Txt", "Text", "Params", "Primitive", GH_ParamAccess.item) { } }
    public class Param_Boolean : GH_Param<GH_Boolean> { public Param_Boolean() : base("Boolean", "Bool", "Booleans", "Params", "Primitive", GH_ParamAccess.item) { } }
    public class Param_Colour : GH_Param<GH_Colour> { public Param_Colour() : base("Colour", "Col", "Colours", "Params", "Primitive", GH_ParamAccess.item) { } }
    public class Param_GenericObject : GH_Param<IGH_Goo> { public Param_GenericObject() : base("Data", "D", "Any data", "Params", "Primitive", GH_ParamAccess.item) { } }
    /// <summary>
    /// Mesh, point, plane and line hold any goo here, since Cast passes goo through when T is an
    /// interface. The host's versions use GH_Mesh, GH_Point, GH_Plane and GH_Line.
    /// </summary>
    public class Param_Mesh : GH_Param<IGH_Goo> { public Param_Mesh() : base("Mesh", "M", "Meshes", "Params", "Geometry", GH_ParamAccess.item) { } }
    public class Param_Point : GH_Param<IGH_Goo> { public Param_Point() : base("Point", "Pt", "Points", "Params", "Geometry", GH_ParamAccess.item) { } }
    public class Param_Plane : GH_Param<IGH_Goo> { public Param_Plane() : base("Plane", "Pln", "Planes", "Params", "Geometry", GH_ParamAccess.item) { } }
    public class Param_Line : GH_Param<IGH_Goo> { public Param_Line() : base("Line", "Ln", "Lines", "Params", "Geometry", GH_ParamAccess.item) { } }
}
