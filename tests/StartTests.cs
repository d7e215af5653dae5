/*
 * Checks how the plug-ins start in the hosts: the licence plug-in is refused without a dialog and
 * leaves no command, while BeaverGrasshopper registers its components and lets loading proceed.
 * Host.Place loads BeaverGrasshopper before it places a component by name.
 */
using BeaverGrasshopper;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Commands;
using Rhino.PlugIns;
using Xunit;

// The hosts' stand-ins keep one state for the whole process, as the hosts do.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>BeaverGrasshopper loaded once, as the visual-programming host loads it at its start.</summary>
    public static class Host
    {
        /// <summary>
        /// Lazy runs the load at most once for the whole test run, so every later test reuses the
        /// first result.
        /// </summary>
        static readonly Lazy<bool> loaded = new Lazy<bool>(Example.Program.LoadBeaverGrasshopper);

        public static void Load() => Assert.True(loaded.Value);

        public static GH_Component Place(GH_Document doc, string name)
        {
            Load();
            return Example.Program.Place(doc, name);
        }
    }

    public class StartTests
    {
        [Fact]
        public void LicencePlugInIsRefusedAndStaysUnloaded()
        {
            Assert.Equal(LoadReturnCode.ErrorNoDialog, PlugIn.LoadPlugIn(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BeaverLicense.dll")));
            Assert.False(PlugIn.GetPlugInInfo(new Guid("0c4aa986-29fd-4e69-860e-138e87613538")).IsLoaded);
            Assert.Equal(Result.UnknownCommand, Rhino.RhinoApp.RunScript("BeaverGetLicense"));
        }

        [Fact]
        public void PlugInLoadsThroughItsAssemblyPriority()
        {
            // Placing one component goes through Host.Load, after which the server also lists the
            // plug-in's other components.
            Host.Place(new GH_Document(), "DisassembleBeaverModel");
            Assert.Contains(Instances.ComponentServer.ObjectProxies, p => p.Name == "Beaver Load-Case-Combinator");
            Assert.Equal(GH_LoadingInstruction.Proceed, new BeaverAssemblyPriority().PriorityLoad());
            Assert.False(BeaverFlags.EnableParametricComponents);
        }
    }
}
