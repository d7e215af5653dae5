// Stand-in for the visual-programming host's document: holds objects and solves them in the order
// of their wires.
namespace Grasshopper.Kernel
{
    /// <summary>
    /// This stub covers only the object list and solving; the host's document also has undo, events
    /// and file state.
    /// </summary>
    public class GH_Document
    {
        private bool solving, solveAgain;

        public List<IGH_DocumentObject> Objects { get; } = new List<IGH_DocumentObject>();

        public bool AddObject(IGH_DocumentObject docObject, bool update) => AddObject(docObject, update, Objects.Count);

        public bool AddObject(IGH_DocumentObject docObject, bool update, int index)
        {
            Objects.Insert(Math.Min(Math.Max(index, 0), Objects.Count), docObject);
            var obj = (GH_DocumentObject)docObject;
            obj.Document = this;
            _ = obj.Attributes;
            obj.AddedToDocument(this);
            if (update) NewSolution(false);
            return true;
        }

        public void RemoveObject(IGH_DocumentObject docObject, bool update)
        {
            Objects.Remove(docObject);
            ((GH_DocumentObject)docObject).RemovedFromDocument(this);
            ((GH_DocumentObject)docObject).Document = null;
            if (update) NewSolution(false);
        }

        /// <summary>Tells each object that the document was loaded on the canvas, or unloaded from it.</summary>
        internal void SetContext(GH_DocumentContext context)
        {
            foreach (GH_DocumentObject obj in Objects) obj.DocumentContextChanged(this, context);
        }

        /// <summary>Solves the expired objects after the objects that feed them; a request made during a solution runs after it.</summary>
        public void NewSolution(bool expireAllObjects)
        {
            foreach (GH_DocumentObject obj in Objects)
                if (expireAllObjects || obj is Special.GH_ValueList list && list.Picked) obj.ExpireSolution(false);
            if (solving) { solveAgain = true; return; }
            solving = true;
            try
            {
                do
                {
                    solveAgain = false;
                    var done = new HashSet<IGH_DocumentObject>();
                    foreach (var obj in Objects.ToList()) Solve(obj, done);
                } while (solveAgain);
            }
            finally { solving = false; }
        }

        private void Solve(IGH_DocumentObject obj, HashSet<IGH_DocumentObject> done)
        {
            if (!done.Add(obj)) return;
            var inputs = obj is GH_Component component ? component.Params.Input : obj is IGH_Param param ? new List<IGH_Param> { param } : new List<IGH_Param>();
            foreach (var source in inputs.SelectMany(p => p.Sources))
                Solve(source.Owner is GH_Component owner ? owner : (IGH_DocumentObject)source, done);
            if (!((GH_DocumentObject)obj).Expired) return;
            ((GH_DocumentObject)obj).Expired = false;
            if (obj is GH_Component c) c.Solve();
            else if (obj is GH_ParamBase p) p.CollectData();
        }
    }
}
