using System.Globalization;

namespace BeaverCore.Report.Properties
{
    /// <summary>
    /// A report number: cast to double it is the value, cast to string its text with two decimals.
    /// Units as printed: kN, kNm, MPa, cm, cm2, cm3, cm4, m, mm.
    /// </summary>
    [Serializable]
    public struct ReportValue
    {
        private readonly double value;

        public ReportValue(double value) { this.value = value; }

        public static implicit operator ReportValue(double value) => new ReportValue(value);
        public static explicit operator double(ReportValue report) => report.value;
        public static implicit operator string(ReportValue report) => report.ToString();
        public override string ToString() => value.ToString("0.00", CultureInfo.InvariantCulture);
    }

    [Serializable]
    public class ActionsReport
    {
        public ReportValue Nd, SigN, Myd, Mzd, SigMy, SigMz, Vy, Vz, SigVy, SigVz, Mt, SigMt, SigMcritY, SigMcritZ, SigMcritYZ;
    }

    [Serializable]
    public class ResistancesReport
    {
        public ReportValue Kmod, Ft0d, Fc0d, Fmd, Fvd, Ft20, Fc20, Fm20, Fv20;
    }

    /// <summary>The two interaction values (about y and z) of 6.1.6 (2), 6.1.7 (3), 6.2.3 (5), 6.2.4 (6), 6.3.2 (7), 6.3.3 (8).</summary>
    [Serializable]
    public class UtilizationsReport
    {
        public ReportValue UtilY2, UtilZ2, UtilY3, UtilZ3, UtilY5, UtilZ5, UtilY6, UtilZ6, UtilY7, UtilZ7, UtilY8, UtilZ8;
    }

    /// <summary>The ratio of each check; a check that does not apply is 0.</summary>
    [Serializable]
    public struct Ratio
    {
        public ReportValue Tension, Compression, Bending, Shear, Torsion, BendingTension, BendingCompression, CompressionBendingColumn, CompressionBendingBeam, ShearTorsion;
        public ReportValue Characteristic, CharQP, QuasiPermanent;
    }

    /// <summary>Whether the section is in compression, and whether bending governs each combined check (null: it does not apply).</summary>
    [Serializable]
    public struct Controller
    {
        public bool HasCompression;
        public bool? Gov_623_ByBending, Gov_624_ByBending, Gov_632_ByBending, Gov_633_ByBending;
    }

    [Serializable]
    public class DisplacementsReport
    {
        public ReportValue DeflectionLimit, DispSpanLine, InstLimit, FinLimit, NetFinLimit, Wfin;
    }

    [Serializable]
    public class CoefficientReport
    {
        public double? Lamyrel, Lamzrel;
        public double LamYZ;
        public ReportValue Km, Kcrit, Kshape, Lamy, Lamz, Ky, Kz, Kcy, Kcz, Kcrity, Kcritz, KcritYZ, FireRating, K0, D0, Kfi;
    }

    [Serializable]
    public class GeometryReport
    {
        public ReportValue Area, Wy, Wz, Wt, Iy, Iz, It, Lef, Base, Height, DeltaFire, BaseFire, HeightFire, SpanLineLength, PreCamber;
    }

    [Serializable]
    public class MaterialReport
    {
        public ReportValue Ym, Ft0k, Fc0k, Fmk, Fvk, E05, G05, Beta, Bn;
    }

    /// <summary>
    /// The values of a frame's checks: per combination id an array indexed by the point's
    /// ReportIndex, and the frame's coefficients, geometry and material, normal and in fire.
    /// </summary>
    [Serializable]
    public class FrameReport
    {
        public Dictionary<int, ActionsReport[]> Actions = new Dictionary<int, ActionsReport[]>();
        public Dictionary<int, ResistancesReport[]> Resistances = new Dictionary<int, ResistancesReport[]>();
        public Dictionary<int, UtilizationsReport[]> Utilizations = new Dictionary<int, UtilizationsReport[]>();
        public Dictionary<int, Ratio[]> Ratios = new Dictionary<int, Ratio[]>();
        public Dictionary<int, Controller[]> Controllers = new Dictionary<int, Controller[]>();
        public Dictionary<int, DisplacementsReport[]> Displacements = new Dictionary<int, DisplacementsReport[]>();
        public CoefficientReport Coefficient = new CoefficientReport();
        public GeometryReport Geometry = new GeometryReport();
        public MaterialReport Material = new MaterialReport();
        public CoefficientReport FireCoefficient;
        public GeometryReport FireGeometry;
        public MaterialReport FireMaterial;

        public CoefficientReport GetFireCoefficientOrDefault() => FireCoefficient ?? Coefficient;
        public GeometryReport GetFireGeometryOrDefault() => FireGeometry ?? Geometry;
        public MaterialReport GetFireMaterialOrDefault() => FireMaterial ?? Material;
    }
}
