// Stand-in for the visual-programming host's component: registers its parameters and is solved by
// the document once per item (longest list), through IGH_DataAccess.
using Grasshopper.Kernel.Parameters;

namespace Grasshopper.Kernel
{
    public interface IGH_Component : IGH_DocumentObject
    {
        GH_ComponentParamServer Params { get; }
        bool Locked { get; set; }
    }

    /// <summary>What a component's preview draws in: one viewport and its pipeline.</summary>
    public interface IGH_PreviewArgs
    {
        Rhino.Display.RhinoViewport Viewport { get; }
        Rhino.Display.DisplayPipeline Display { get; }
    }

    public class GH_ComponentParamServer
    {
        public List<IGH_Param> Input { get; } = new List<IGH_Param>();
        public List<IGH_Param> Output { get; } = new List<IGH_Param>();
    }

    public abstract class GH_Component : GH_DocumentObject, IGH_Component
    {
        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
            RegisterInputParams(new GH_InputParamManager(this));
            RegisterOutputParams(new GH_OutputParamManager(this));
        }

        public GH_ComponentParamServer Params { get; } = new GH_ComponentParamServer();

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);
        protected virtual void BeforeSolveInstance() { }

        public virtual void DrawViewportWires(IGH_PreviewArgs args) { }
        protected virtual void AfterSolveInstance() { }

        public override void CreateAttributes() => m_attributes = new Attributes.GH_ComponentAttributes(this);

        protected override void ExpireDownStreamObjects()
        {
            foreach (var output in Params.Output)
                foreach (var recipient in output.Recipients)
                    ((GH_DocumentObject)recipient).ExpireSolution(false);
        }

        /// <summary>Collects the inputs and runs SolveInstance once per item of the longest item-access input.</summary>
        internal void Solve()
        {
            ClearData();
            foreach (var output in Params.Output) output.VolatileData.Clear();
            foreach (GH_ParamBase input in Params.Input) input.CollectData();
            foreach (var input in Params.Input.Where(p => !p.Optional && p.VolatileData.Count == 0))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"Input parameter {input.NickName} failed to collect data");
                return;
            }
            int iterations = Params.Input.Where(p => p.Access == GH_ParamAccess.item).Select(p => p.VolatileData.Count).DefaultIfEmpty(1).Max();
            BeforeSolveInstance();
            for (int i = 0; i < Math.Max(1, iterations); i++)
            {
                try { SolveInstance(new GH_DataAccess(this, i)); }
                catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Solution exception:" + e.Message); }
            }
            AfterSolveInstance();
        }

        private int Register(List<IGH_Param> list, IGH_Param parameter, string name, string nickname, string description, GH_ParamAccess access)
        {
            parameter.Name = name; parameter.NickName = nickname; parameter.Description = description; parameter.Access = access;
            ((GH_ParamBase)parameter).Owner = this;
            list.Add(parameter);
            return list.Count - 1;
        }

        public class GH_InputParamManager
        {
            private readonly GH_Component owner;
            internal GH_InputParamManager(GH_Component owner) { this.owner = owner; }

            public IGH_Param this[int index] => owner.Params.Input[index];

            public int AddParameter(IGH_Param parameter, string name, string nickname, string description, GH_ParamAccess access) =>
                owner.Register(owner.Params.Input, parameter, name, nickname, description, access);

            private int Add(IGH_Param parameter, string name, string nickname, string description, GH_ParamAccess access, object[] defaults)
            {
                int index = AddParameter(parameter, name, nickname, description, access);
                if (defaults.Length > 0) ((GH_ParamBase)parameter).SetPersistentData(defaults);
                return index;
            }

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_Number(), name, nickname, description, access, new object[0]);
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double @default) => Add(new Param_Number(), name, nickname, description, access, new object[] { @default });
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, IEnumerable<double> @default) => Add(new Param_Number(), name, nickname, description, access, @default.Cast<object>().ToArray());
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_Integer(), name, nickname, description, access, new object[0]);
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int @default) => Add(new Param_Integer(), name, nickname, description, access, new object[] { @default });
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, IEnumerable<int> @default) => Add(new Param_Integer(), name, nickname, description, access, @default.Cast<object>().ToArray());
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_String(), name, nickname, description, access, new object[0]);
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string @default) => Add(new Param_String(), name, nickname, description, access, new object[] { @default });
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, IEnumerable<string> @default) => Add(new Param_String(), name, nickname, description, access, @default.Cast<object>().ToArray());
            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_Boolean(), name, nickname, description, access, new object[0]);
            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool @default) => Add(new Param_Boolean(), name, nickname, description, access, new object[] { @default });
            public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_Colour(), name, nickname, description, access, new object[0]);
            public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access, System.Drawing.Color @default) => Add(new Param_Colour(), name, nickname, description, access, new object[] { @default });
            public int AddMeshParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_Mesh(), name, nickname, description, access, new object[0]);
            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_Point(), name, nickname, description, access, new object[0]);
            public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_Plane(), name, nickname, description, access, new object[0]);
            public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access, Rhino.Geometry.Plane @default) => Add(new Param_Plane(), name, nickname, description, access, new object[] { @default });
            public int AddLineParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_Line(), name, nickname, description, access, new object[0]);
            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_GenericObject(), name, nickname, description, access, new object[0]);
        }

        public class GH_OutputParamManager
        {
            private readonly GH_Component owner;
            internal GH_OutputParamManager(GH_Component owner) { this.owner = owner; }

            public IGH_Param this[int index] => owner.Params.Output[index];

            public int AddParameter(IGH_Param parameter, string name, string nickname, string description, GH_ParamAccess access) =>
                owner.Register(owner.Params.Output, parameter, name, nickname, description, access);

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_Number(), name, nickname, description, access);
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_Integer(), name, nickname, description, access);
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_String(), name, nickname, description, access);
            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_Boolean(), name, nickname, description, access);
            public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_Colour(), name, nickname, description, access);
            public int AddMeshParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_Mesh(), name, nickname, description, access);
            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_Point(), name, nickname, description, access);
            public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_Plane(), name, nickname, description, access);
            public int AddLineParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_Line(), name, nickname, description, access);
            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_GenericObject(), name, nickname, description, access);
        }
    }
}
