using Rhino;
using Rhino.Geometry;
using Rhino.PlugIns;
using Rhino.UI;
using System;
using System.Drawing;

namespace BeaverLicense
{
  public class BeaverLicensePlugin : PlugIn
  {
    public BeaverLicensePlugin()
    {
      Instance = this;
    }

      /// <summary>
      /// This flag is set to true by a successful command run or lease change, and back to false
      /// only when a lease change arrives without a lease.
      /// </summary>
      public bool valid = false;

      public static BeaverLicensePlugin Instance
      {
         get; private set;
      }


    /// <summary>
    /// Loading fails without a dialog when the license request returns false, so the plug-in's
    /// commands are never available in that session.
    /// </summary>
    protected override LoadReturnCode OnLoad(ref string errorMessage)
    {
      bool result = GetLicense(Capabilities, TextMask, OnValidateProductKey, OnLeaseChanged);
      if (!result)
      {
        RhinoApp.WriteLine("Licensing was unsuccessful! stop 1");
        return LoadReturnCode.ErrorNoDialog;
      }

      return LoadReturnCode.Success;
    }

    #region Properties

    /// <summary>
    ///   The format of product key used by this product.
    /// </summary>
    /// <remarks>
    ///   To learn of the various ways you can specify a key, 
    ///   see the Rhino SDK Help, under:
    ///   License Management &gt; Rhino &gt; Rhino automated licensing 
    /// </remarks>
    private static string TextMask
    {
            // n = alpha-numerical, 
            // l = alphabetic, 
            // A = capital alphabetic, 
            // > = conversion to capital alphabet, 
            // N = numeric   
            // C = Common Checksum
            // V = Version
            // e.g. >VC22-AAAA-ABCDE
            get { return @">B\V\22-AAAA-AAAAA"; }
    }

    /// <summary>
    ///   The evaluation key to use for an unlicensed copy of this
    ///   program.
    /// </summary>
    private static string EvalLicenseKey 
    {
        get { return @"BV00-EVALUATION"; }
    }

    /// <summary>
    ///   The capabilities of this license.
    /// </summary>
    private static LicenseCapabilities Capabilities
    {
        get { return LicenseCapabilities.SupportsRhinoAccounts; }
    }


    /// <summary>
    /// The 32x32 icon used to represent this application in Help/About
    /// </summary>
    private static Icon ProductIcon
    {
      get
      {
        // The icon is loaded from the resource again on every lease change and scaled down to 32
        // pixels.
        var icon = DrawingUtilities.LoadIconWithScaleDown("BeaverGrasshopper.Properties.Resources.BeaverIcon.png", 32);
        return icon;
      }
    }

    #endregion

    #region Guest Language Entry Points
    /// <summary>
    /// Every key is refused with an error message and no license data, so manually entered keys
    /// never validate.
    /// </summary>
    private static ValidateResult OnValidateProductKey(string licenseKey, out LicenseData licenseData)
        {
            licenseData = null;
            return ValidateResult.ErrorShowMessage;
        }

        private static void OnLeaseChanged(LicenseLeaseChangedEventArgs args, out Icon icon)
    {
      icon = ProductIcon;
      // A null lease means the license was lost or never obtained.
      if (args.Lease == null)
      {
          RhinoApp.WriteLine("Licensing was unsuccessful! stop 2");
          Instance.valid = false;
      }
      else
      {
          RhinoApp.WriteLine("Licensing was sucessful!");
          RhinoApp.WriteLine("Licenser: Beaver");
          RhinoApp.WriteLine("Version:"+ Instance.Version);
          RhinoApp.WriteLine("User:" + Instance.LicenseId.ToString());
          Instance.valid = true;
      }
    }

    internal bool CallGetLicense()
    {
        // Unlike OnLoad, this call passes no key mask, so only the Rhino Accounts capability is
        // used to obtain a license.
        return GetLicense(LicenseCapabilities.SupportsRhinoAccounts, null, OnValidateProductKey, OnLeaseChanged);
    }
    #endregion
  }
}
