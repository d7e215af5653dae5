using Rhino;
using Rhino.Commands;
using System;

namespace BeaverLicense
{
    public class BeaverLicenseCommand : Command
    {
        public BeaverLicenseCommand()
        {
            // Rhino only creates one instance of each command class defined in a
            // plug-in, so it is safe to store a refence in a static property.
            Instance = this;
        }

        ///<summary>The only instance of this command.</summary>
        public static BeaverLicenseCommand Instance
        {
            get; private set;
        }

        ///<returns>The command name as it appears on the Rhino command line.</returns>
        public override string EnglishName
        {
            get { return "BeaverGetLicense"; }
        }

        /// <summary>
        /// Runs a fresh license request every time the command is invoked, regardless of what
        /// happened when the plug-in loaded.
        /// </summary>
        protected override Result RunCommand(Rhino.RhinoDoc doc, RunMode mode)
        {
            bool result = BeaverLicensePlugin.Instance.CallGetLicense();

            if (result)
            {
                RhinoApp.WriteLine("Licensing was sucessful!");
                RhinoApp.WriteLine("Licenser: Beaver");
                RhinoApp.WriteLine("Version:" + BeaverLicensePlugin.Instance.Version);
                RhinoApp.WriteLine("User:" + BeaverLicensePlugin.Instance.LicenseId.ToString());
                // Only the success path sets the flag, so after a failure the flag keeps whatever
                // value it held before.
                BeaverLicensePlugin.Instance.valid = true;
                return Result.Success;
            }
            else
            {
                RhinoApp.WriteLine("Licensing was unsuccessful!");
                // The failure result reaches the Rhino command line; nothing else is reported.
                return Result.Failure;
            }
        }
    }
}
