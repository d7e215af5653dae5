// Stand-in for the analysis plug-in's wrappers in the visual-programming host.
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Karamba.Elements;
using Karamba.Loads;

namespace Karamba.GHopper.Loads
{
    public class GH_Load : GH_Goo<Load>
    {
        public GH_Load() { }
        public GH_Load(Load load) : base(load) { }
        public override bool IsValid => Value != null;
        public override string TypeName => "Load";
        public override string TypeDescription => "Load of a structural model";
        public override IGH_Goo Duplicate() => new GH_Load(Value);
        public override string ToString() => Value is BuilderLoadCaseCombination c ? "LoadCaseCombination: " + string.Join("; ", c.rules) : "Load: " + Value?.LcName;
    }

    public class Param_Load : GH_Param<GH_Load>
    {
        public Param_Load() : base("Load", "Load", "Loads", "Karamba3D", "Params", GH_ParamAccess.item) { }
        public override Guid ComponentGuid => new Guid("2b7a3d6e-2f9c-4d57-9a31-0d5a1b8e6c01");
    }
}

namespace Karamba.GHopper.Elements
{
    public class GH_Element : GH_Goo<BuilderElement>
    {
        public GH_Element() { }
        public GH_Element(BuilderElement element) : base(element) { }
        public override bool IsValid => Value != null;
        public override string TypeName => "Element";
        public override string TypeDescription => "Element of a structural model";
        public override IGH_Goo Duplicate() => new GH_Element(Value);
        public override string ToString() => "Element";
    }

    public class Param_Element : GH_Param<GH_Element>
    {
        public Param_Element() : base("Element", "Elem", "Elements", "Karamba3D", "Params", GH_ParamAccess.item) { }
        public override Guid ComponentGuid => new Guid("6f0c5b9a-7e21-4a83-b5d2-3c9e4f1a8d02");
    }
}
