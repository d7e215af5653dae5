// The host's part: starts the CAD host and its visual-programming host (both stand-ins), loads the
// licence plug-in and BeaverGrasshopper as the hosts do, and runs the plug-in's jobs.
using Grasshopper;
using Grasshopper.Kernel;
using Rhino;
using Rhino.PlugIns;

namespace Example
{
    public static class Program
    {
        public static readonly Guid LicensePlugInId = new Guid("0c4aa986-29fd-4e69-860e-138e87613538");

        public static int Main(string[] args)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;

            RhinoApp.WriteLine("== Loading the licence plug-in ==");
            PlugIn.LoadPlugIn(Path.Combine(dir, "BeaverLicense.dll"));
            RhinoApp.WriteLine("BeaverLicense loaded: " + PlugIn.GetPlugInInfo(LicensePlugInId).IsLoaded);
            RhinoApp.RunScript("BeaverGetLicense");

            RhinoApp.WriteLine("== Loading BeaverGrasshopper ==");
            Instances.ComponentServer.LoadAssembly(Path.Combine(dir, "Karamba.dll"));
            int before = Instances.ComponentServer.ObjectProxies.Count;
            if (!Instances.ComponentServer.LoadAssembly(Path.Combine(dir, "BeaverGrasshopper.dll")))
                return 1;
            foreach (var proxy in Instances.ComponentServer.ObjectProxies.Skip(before))
                RhinoApp.WriteLine($"{proxy.Category} > {proxy.SubCategory} > {proxy.Name} ({proxy.Exposure})");
            return 0;
        }
    }
}
