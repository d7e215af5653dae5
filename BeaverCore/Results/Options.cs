using System.ComponentModel;

namespace BeaverCore.Results
{
    /// <summary>
    /// The limit state that a design check belongs to; None selects every check, and so does the
    /// design check "All", which parses as All.
    /// </summary>
    public enum UtilizationType
    {
        None,
        All = None,
        ULS,
        SLS,
        FIRE
    }

    /// <summary>
    /// The ULS design checks of EC5; None is no check, All is every check.
    /// </summary>
    public enum ULSOptions
    {
        [Description("None")] None,
        [Description("ULS | All")] All,
        [Description("ULS | Tension (EC5 6.1.2)")] Tension,
        [Description("ULS | Compression (EC5 6.1.4)")] Compression,
        [Description("ULS | Bending (EC5 6.1.6)")] Bending,
        [Description("ULS | Shear (EC5 6.1.7)")] Shear,
        [Description("ULS | Torsion (EC5 6.1.8)")] Torsion,
        [Description("ULS | Bending & Tension (EC5 6.2.3)")] TensionAndBending,
        [Description("ULS | Bending & Compression (EC5 6.2.4)")] CompressionAndBending,
        [Description("ULS | Bending & Compression B.YZ (EC5 6.3.2)")] CompressionAndBending_634bot,
        [Description("ULS | Bending & Compression B.LT (EC5 6.3.3)")] CompressionAndBending_634top,
        [Description("ULS | Shear or Torsion (STEP 1-8)")] ShearAndTorsion
    }

    /// <summary>
    /// The SLS deflection checks of EC5 7.2: instantaneous, final and net final.
    /// </summary>
    public enum SLSOptions
    {
        [Description("None")] None,
        [Description("SLS | All")] All,
        [Description("SLS | Characteristic acc. to EC5 7.2")] CharacteristicAccEc5,
        [Description("SLS | Characteristic/Quasi-Permanent acc. to EC5 7.2")] CharacteristicQuasiPermanentAccEc5,
        [Description("SLS | Quasi-Permanent acc. to EC5 7.2")] QuasiPermanentAccEc5
    }

    /// <summary>
    /// The design checks of EC5 on the section reduced by fire (EN 1995-1-2).
    /// </summary>
    public enum FireOptions
    {
        [Description("None")] None,
        [Description("FIRE | All")] All,
        [Description("FIRE | Tension (EC5 6.1.2)")] Tension,
        [Description("FIRE | Compression (EC5 6.1.4)")] Compression,
        [Description("FIRE | Bending (EC5 6.1.6)")] Bending,
        [Description("FIRE | Shear (EC5 6.1.7)")] Shear,
        [Description("FIRE | Torsion (EC5 6.1.8)")] Torsion,
        [Description("FIRE | Bending & Tension (EC5 6.2.3)")] TensionAndBending,
        [Description("FIRE | Bending & Compression (EC5 6.2.4)")] CompressionAndBending,
        [Description("FIRE | Bending & Compression B.YZ (EC5 6.3.2)")] CompressionAndBending_634bot,
        [Description("FIRE | Bending & Compression B.LT (EC5 6.3.3)")] CompressionAndBending_634top,
        [Description("FIRE | Shear or Torsion (STEP 1-8)")] ShearAndTorsion
    }
}
