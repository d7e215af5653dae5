// Stand-in for the visual-programming host's document objects: identity, runtime messages, expiry.
using System.Drawing;

namespace Grasshopper.Kernel
{
    public interface IGH_DocumentObject
    {
        string Name { get; set; }
        string NickName { get; set; }
        string Description { get; set; }
        string Category { get; set; }
        string SubCategory { get; set; }
        Guid ComponentGuid { get; }
        GH_Exposure Exposure { get; }
        IGH_Attributes Attributes { get; }
        void CreateAttributes();
        GH_Document OnPingDocument();
    }

    public abstract class GH_DocumentObject : IGH_DocumentObject
    {
        protected IGH_Attributes m_attributes;
        internal GH_Document Document;
        /// <summary>Whether the next solution solves this object; a new object is expired.</summary>
        internal bool Expired = true;
        private readonly List<KeyValuePair<GH_RuntimeMessageLevel, string>> messages = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();

        protected GH_DocumentObject(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name; NickName = nickname; Description = description; Category = category; SubCategory = subCategory;
        }

        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public abstract Guid ComponentGuid { get; }
        public virtual GH_Exposure Exposure => GH_Exposure.primary;
        protected virtual Bitmap Icon => null;
        public virtual bool Locked { get; set; }

        public IGH_Attributes Attributes
        {
            get { if (m_attributes == null) CreateAttributes(); return m_attributes; }
            set => m_attributes = value;
        }

        public abstract void CreateAttributes();

        /// <summary>
        /// This stub returns only the field that GH_Document.AddObject sets, so a parameter owned
        /// by a component gives null. In the host, such a parameter finds its component's document.
        /// </summary>
        public GH_Document OnPingDocument() => Document;

        public virtual void AddedToDocument(GH_Document document) { }

        public virtual void RemovedFromDocument(GH_Document document) { }

        public virtual void DocumentContextChanged(GH_Document document, GH_DocumentContext context) { }

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text) => messages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, text));

        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level) => messages.Where(m => m.Key == level).Select(m => m.Value).ToList();

        public GH_RuntimeMessageLevel RuntimeMessageLevel => messages.Count == 0 ? GH_RuntimeMessageLevel.Blank : messages.Max(m => m.Key);

        public virtual void ClearData() => messages.Clear();

        /// <summary>Marks this object and everything downstream for a new solution; recompute solves the document again.</summary>
        public virtual void ExpireSolution(bool recompute)
        {
            Expired = true;
            ExpireDownStreamObjects();
            if (recompute) Document?.NewSolution(false);
        }

        protected virtual void ExpireDownStreamObjects() { }
    }
}
