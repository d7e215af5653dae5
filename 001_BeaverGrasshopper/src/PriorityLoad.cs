/*
 * Before the plug-in's components load, this code copies a user setting into a static flag, then
 * makes sure the Karamba assembly is in the app domain. If it is not, it walks the package-manager
 * version folders in descending name order, then the Program Files plug-in folder. In each it
 * looks for a target-framework subfolder holding both Karamba files, loads from the first match,
 * and throws if none is found.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Grasshopper.Kernel;

namespace BeaverGrasshopper
{
    /// <summary>
    /// Defaults to false until PriorityLoad copies the user setting in.
    /// </summary>
    public static class BeaverFlags {
        public static bool EnableParametricComponents { get; set; } = false;
    }

    /// <summary>
    /// This is the priority loader for Grasshopper assemblies.
    /// It makes sure Karamba is loaded before the components of this plug-in.
    /// </summary>
    public class BeaverAssemblyPriority : GH_AssemblyPriority
    {
        public override GH_LoadingInstruction PriorityLoad()
        {
            // Set the flag based on user setting.
            BeaverFlags.EnableParametricComponents = Properties.Settings.Default.EnableParametricComponents;
            // Matches the simple assembly name case-insensitively, so a Karamba that is already
            // loaded is not loaded a second time.
            var existing = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(assembly => string.Equals(assembly.GetName().Name, "Karamba", StringComparison.OrdinalIgnoreCase));

            if (existing == null)
            {
                var karambaDir = ResolveKarambaDirectory();
                // The directory was already checked to hold both files, and KarambaCommon.dll is
                // loaded before Karamba.gha.
                Assembly.LoadFrom(Path.Combine(karambaDir, "KarambaCommon.dll"));
                Assembly.LoadFrom(Path.Combine(karambaDir, "Karamba.gha"));
            }

            return GH_LoadingInstruction.Proceed;
        }

        private static string ResolveKarambaDirectory()
        {
            var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var packageRoot = Path.Combine(appData, "McNeel", "Rhinoceros", "packages", "8.0", "Karamba3D");

            if (Directory.Exists(packageRoot))
            {
                // Names sort descending as strings, so the highest-sorting version folder with a
                // usable runtime wins.
                foreach (var versionDir in new DirectoryInfo(packageRoot).GetDirectories().OrderByDescending(d => d.Name))
                {
                    var resolved = ResolveKarambaRuntimeDirectory(versionDir.FullName);
                    if (resolved != null)
                        return resolved;
                }
            }

            var fallback = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Rhino 8", "Plug-ins", "Karamba");
            var fallbackRuntime = ResolveKarambaRuntimeDirectory(fallback);
            if (fallbackRuntime != null)
                return fallbackRuntime;

            // Reached only when neither location has a valid runtime, and the exception propagates
            // out of PriorityLoad.
            throw new Exception("Karamba3D for Rhino 8/.NET 8 was not found. Install the Rhino 8 Package Manager version of Karamba3D.");
        }

        private static string ResolveKarambaRuntimeDirectory(string packageDirectory)
        {
            if (string.IsNullOrWhiteSpace(packageDirectory) || !Directory.Exists(packageDirectory))
                return null;

            // Tried in this order: the net8.0-windows subfolder, then net8.0, then the package
            // folder itself.
            var candidates = new[] { "net8.0-windows", "net8.0", string.Empty };
            foreach (var candidate in candidates)
            {
                var runtimeDirectory = string.IsNullOrEmpty(candidate)
                    ? packageDirectory
                    : Path.Combine(packageDirectory, candidate);

                if (IsKarambaRuntimeDirectory(runtimeDirectory))
                    return runtimeDirectory;
            }

            return null;
        }

        /// <summary>
        /// Both Karamba.gha and KarambaCommon.dll must exist, so a folder holding only one of them
        /// is rejected.
        /// </summary>
        private static bool IsKarambaRuntimeDirectory(string directory)
        {
            return Directory.Exists(directory)
                && File.Exists(Path.Combine(directory, "Karamba.gha"))
                && File.Exists(Path.Combine(directory, "KarambaCommon.dll"));
        }
    }
}
