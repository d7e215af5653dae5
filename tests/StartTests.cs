using BeaverGrasshopper;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Commands;
using Rhino.PlugIns;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        static string Dir => AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void LicencePlugInIsRefusedAndStaysUnloaded()
        {
            Assert.Equal(LoadReturnCode.ErrorNoDialog, PlugIn.LoadPlugIn(Path.Combine(Dir, "BeaverLicense.dll")));
            Assert.False(PlugIn.GetPlugInInfo(new Guid("0c4aa986-29fd-4e69-860e-138e87613538")).IsLoaded);
            Assert.Equal(Result.UnknownCommand, Rhino.RhinoApp.RunScript("BeaverGetLicense"));
        }

        [Fact]
        public void PlugInLoadsThroughItsAssemblyPriority()
        {
            Instances.ComponentServer.LoadAssembly(Path.Combine(Dir, "Karamba.dll"));
            Assert.True(Instances.ComponentServer.LoadAssembly(Path.Combine(Dir, "BeaverGrasshopper.dll")));
            Assert.Equal(GH_LoadingInstruction.Proceed, new BeaverAssemblyPriority().PriorityLoad());
            Assert.False(BeaverFlags.EnableParametricComponents);
        }
    }
}
