// Stand-in for the visual-programming host's application state: the component server that loads
// plug-in assemblies.
namespace Grasshopper
{
    public static class Instances
    {
        public static Kernel.GH_ComponentServer ComponentServer { get; } = new Kernel.GH_ComponentServer();
    }
}
