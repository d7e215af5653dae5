// Stand-in for the CAD host's plug-in loader and licence service. The licence server is not
// rebuilt: GetLicense always refuses, so a plug-in that needs a licence stays unloaded.
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using Rhino.Commands;

namespace Rhino.PlugIns
{
    public enum LoadReturnCode { Success, ErrorShowDialog, ErrorNoDialog }

    [Flags]
    public enum LicenseCapabilities { NoCapabilities = 0, CanBeEvaluated = 1, CanBePurchased = 2, CanBeSpecified = 4, SupportsRhinoAccounts = 8, SupportsStandalone = 16, SupportsZooPerUser = 32, SupportsZooPerCore = 64, SupportsLicenseDiscovery = 128, EvaluationIsExpired = 256 }

    public enum ValidateResult { Success, ErrorShowMessage, ErrorHideMessage, EvaluationKey }

    public class LicenseData { }

    public class LicenseLease { }

    public class LicenseLeaseChangedEventArgs : EventArgs
    {
        public LicenseLease Lease { get; }
        public LicenseLeaseChangedEventArgs(LicenseLease lease) { Lease = lease; }
    }

    public delegate ValidateResult ValidateProductKeyDelegate(string licenseKey, out LicenseData licenseData);

    public delegate void OnLeaseChangedDelegate(LicenseLeaseChangedEventArgs args, out Icon icon);

    public class PlugInInfo
    {
        public Guid Id { get; }
        public bool IsLoaded => PlugIn.Loaded.ContainsKey(Id);
        internal PlugInInfo(Guid id) { Id = id; }
    }

    public abstract class PlugIn
    {
        internal static readonly Dictionary<Guid, PlugIn> Loaded = new Dictionary<Guid, PlugIn>();

        public Guid Id => new Guid(GetType().Assembly.GetCustomAttribute<GuidAttribute>().Value);

        public string Version => GetType().Assembly.GetName().Version.ToString();

        /// <summary>Set by the licence service when a lease is granted; never set here.</summary>
        public Guid LicenseId { get; private set; }

        protected virtual LoadReturnCode OnLoad(ref string errorMessage) => LoadReturnCode.Success;

        /// <summary>The licence server stand-in: it always refuses, whatever is asked.</summary>
        protected bool GetLicense(LicenseCapabilities capabilities, string textMask, ValidateProductKeyDelegate validateProductKeyDelegate, OnLeaseChangedDelegate leaseChangedDelegate)
        {
            RhinoApp.WriteLine("Licence server: no licence for " + GetType().Assembly.GetName().Name + ".");
            return false;
        }

        public static PlugInInfo GetPlugInInfo(Guid pluginId) => new PlugInInfo(pluginId);

        /// <summary>
        /// Loads a plug-in assembly as the host does: creates its PlugIn, calls OnLoad, and registers
        /// the assembly's commands only when OnLoad returned Success.
        /// </summary>
        public static LoadReturnCode LoadPlugIn(string path)
        {
            var assembly = Assembly.LoadFrom(path);
            var plugIn = (PlugIn)Activator.CreateInstance(assembly.GetTypes().First(t => typeof(PlugIn).IsAssignableFrom(t) && !t.IsAbstract));
            string errorMessage = null;
            var code = plugIn.OnLoad(ref errorMessage);
            if (code != LoadReturnCode.Success)
            {
                RhinoApp.WriteLine("Unable to load " + Path.GetFileName(path) + " plug-in: initialization failed." + (errorMessage == null ? "" : " " + errorMessage));
                return code;
            }
            Loaded[plugIn.Id] = plugIn;
            foreach (var type in assembly.GetTypes().Where(t => typeof(Command).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var command = (Command)Activator.CreateInstance(type);
                Command.Registered[command.EnglishName] = command;
            }
            return code;
        }
    }
}
