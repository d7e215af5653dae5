// Stand-in for the visual-programming host's plug-in loader: runs each assembly priority hook of a
// plug-in assembly first, then finds its components and parameters by reflection.
using System.Reflection;

namespace Grasshopper.Kernel
{
    public class GH_ComponentServer
    {
        private readonly Dictionary<Guid, Type> proxies = new Dictionary<Guid, Type>();

        /// <summary>The objects that loaded plug-ins offer, in load order.</summary>
        public List<IGH_DocumentObject> ObjectProxies { get; } = new List<IGH_DocumentObject>();

        /// <summary>Loads a plug-in assembly; false when a priority hook aborts the load.</summary>
        public bool LoadAssembly(string path)
        {
            var assembly = Assembly.LoadFrom(path);
            var types = assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.IsPublic && t.GetConstructor(Type.EmptyTypes) != null).ToList();
            foreach (var type in types.Where(t => typeof(GH_AssemblyPriority).IsAssignableFrom(t)))
                if (((GH_AssemblyPriority)Activator.CreateInstance(type)).PriorityLoad() != GH_LoadingInstruction.Proceed)
                    return false;
            foreach (var type in types.Where(t => typeof(IGH_DocumentObject).IsAssignableFrom(t)))
            {
                var proxy = (IGH_DocumentObject)Activator.CreateInstance(type);
                proxies[proxy.ComponentGuid] = type;
                ObjectProxies.Add(proxy);
            }
            return true;
        }

        /// <summary>A new instance of a loaded object, as dragged from the toolbar.</summary>
        public IGH_DocumentObject EmitObject(Guid id) => proxies.TryGetValue(id, out var type) ? (IGH_DocumentObject)Activator.CreateInstance(type) : null;
    }
}
