// Stand-in for the visual-programming host's parameters: wires (sources), user-set persistent data
// and the volatile data of the last solution.
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
    public interface IGH_Param : IGH_DocumentObject
    {
        GH_ParamAccess Access { get; set; }
        bool Optional { get; set; }
        IList<IGH_Param> Sources { get; }
        int SourceCount { get; }
        IList<IGH_Param> Recipients { get; }
        List<IGH_Goo> VolatileData { get; }
        List<IGH_Goo> PersistentData { get; }
        IGH_DocumentObject Owner { get; }
        void AddSource(IGH_Param source);
        void RemoveAllSources();
    }

    public class GH_Param<T> : GH_ParamBase where T : class, IGH_Goo
    {
        public GH_Param(string name, string nickname, string description, string category, string subcategory, GH_ParamAccess access)
            : base(name, nickname, description, category, subcategory, access) { }

        /// <summary>Data on this parameter is always its own goo: a value is wrapped by the goo's constructor.</summary>
        internal override IGH_Goo Cast(object value)
        {
            var goo = GH_Convert.ToGoo(value);
            if (goo == null || goo is T || typeof(T).IsInterface) return goo;
            if (GH_Convert.TryConvert(goo, out T converted)) return converted;
            object raw = goo.ScriptVariable();
            foreach (var ctor in typeof(T).GetConstructors())
            {
                var parameters = ctor.GetParameters();
                if (parameters.Length > 0 && parameters[0].ParameterType.IsInstanceOfType(raw) && parameters.Skip(1).All(p => p.IsOptional))
                    return (IGH_Goo)ctor.Invoke(new[] { raw }.Concat(parameters.Skip(1).Select(p => p.DefaultValue)).ToArray());
            }
            return goo;
        }
    }

    /// <summary>The data handling that every parameter shares.</summary>
    public abstract class GH_ParamBase : GH_DocumentObject, IGH_Param
    {
        protected GH_ParamBase(string name, string nickname, string description, string category, string subcategory, GH_ParamAccess access)
            : base(name, nickname, description, category, subcategory)
        {
            Access = access;
        }

        public GH_ParamAccess Access { get; set; }
        public bool Optional { get; set; }
        public IList<IGH_Param> Sources { get; } = new List<IGH_Param>();
        public int SourceCount => Sources.Count;
        public IList<IGH_Param> Recipients { get; } = new List<IGH_Param>();
        /// <summary>
        /// Both lists here are flat, whereas the host keeps volatile and persistent data as trees
        /// of branches. Paths, grafting and branch matching are not copied.
        /// </summary>
        public List<IGH_Goo> VolatileData { get; } = new List<IGH_Goo>();
        public List<IGH_Goo> PersistentData { get; } = new List<IGH_Goo>();
        public IGH_DocumentObject Owner { get; internal set; }
        /// <summary>
        /// This stub takes the id from Type.GUID, which is the class's GuidAttribute if it has one
        /// and otherwise an id computed from the type. The host's parameter classes declare their
        /// ComponentGuid themselves.
        /// </summary>
        public override Guid ComponentGuid => GetType().GUID;
        public override void CreateAttributes() => m_attributes = new Grasshopper.Kernel.Attributes.GH_FloatingParamAttributes(this);

        public void AddSource(IGH_Param source)
        {
            Sources.Add(source);
            source.Recipients.Add(this);
            ExpireSolution(false);
        }

        public void RemoveAllSources()
        {
            foreach (var source in Sources) source.Recipients.Remove(this);
            Sources.Clear();
            ExpireSolution(false);
        }

        /// <summary>Sets the values a user types into the parameter (used when no wire feeds it).</summary>
        public void SetPersistentData(params object[] values)
        {
            PersistentData.Clear();
            PersistentData.AddRange(values.Select(Cast));
            ExpireSolution(false);
        }

        /// <summary>Collects the data of the sources, or the persistent data when nothing is wired.</summary>
        internal virtual void CollectData()
        {
            VolatileData.Clear();
            if (Sources.Count == 0) VolatileData.AddRange(PersistentData);
            foreach (var source in Sources) VolatileData.AddRange(source.VolatileData.Select(Cast));
        }

        internal virtual IGH_Goo Cast(object value) => GH_Convert.ToGoo(value);

        /// <summary>A component's parameter expires its component.</summary>
        public override void ExpireSolution(bool recompute)
        {
            if (Owner is GH_DocumentObject owner) owner.ExpireSolution(recompute);
            else base.ExpireSolution(recompute);
        }

        protected override void ExpireDownStreamObjects()
        {
            foreach (var recipient in Recipients) ((GH_DocumentObject)recipient).ExpireSolution(false);
        }
    }
}
