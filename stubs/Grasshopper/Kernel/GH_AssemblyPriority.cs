// Stand-in for the visual-programming host's assembly priority hook: run before a plug-in's objects load.
namespace Grasshopper.Kernel
{
    public abstract class GH_AssemblyPriority
    {
        public abstract GH_LoadingInstruction PriorityLoad();
    }
}
