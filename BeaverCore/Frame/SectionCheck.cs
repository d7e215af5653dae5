/*
 * Turns a cross section and its material into EC5 section coefficients once. For each set of
 * design forces it then returns the stresses, design strengths, per-clause utilizations, summary
 * ratios and which term governs each interaction. The constructor must run first, because Check
 * reads the slenderness, instability and strength factors it stores, so one instance serves every
 * point and combination of a frame. Passing kfi as the factor yields the fire variant: only
 * characteristic strengths and stiffnesses are scaled, and the ratios are formed the same way.
 */
using BeaverCore.CrossSection;
using BeaverCore.Materials;
using BeaverCore.Report.Properties;

namespace BeaverCore.Frame
{
    /// <summary>
    /// The EC5 checks of one section under one set of design forces (kN, kNm). Stresses in MPa from
    /// sizes in mm. In fire the strengths and stiffnesses are f20 = kfi fk (EN 1995-1-2 2.3).
    /// </summary>
    public class SectionCheck
    {
        public double A, Wy, Wz, Wt, Iy, Iz, It, h, b;
        public double fmk, ft0k, fc0k, fvk, E05, G05, Beta;
        public double km, kcr, kshape, lamRelY, lamRelZ, ky, kz, kcy, kcz, sigMcritY, sigMcritZ, sigMcritYZ, lamRelM, kcritY, kcritZ, kcritYZ;
        public double lamY, lamZ, lef;

        /// <summary>
        /// The section's coefficients: buckling about y and z over the lengths ly, lz (6.3.2), lateral
        /// torsional buckling over lef (6.3.3), all in m; factor is 1, or kfi in fire.
        /// </summary>
        public SectionCheck(CroSec section, Material material, double ly, double lz, double lef, double factor)
        {
            A = section.A; Wy = section.Wy; Wz = section.Wz; Wt = section.Wt; Iy = section.Iy; Iz = section.Iz; It = section.It;
            var rect = section as CroSec_Rect;
            // A non-rectangular section gets an equivalent height from Iy and A. For a rectangle
            // 12 Iy / A is exactly h², so b = 100, h = 200 gives back h = 200 and b = A / h = 100.
            h = rect?.h ?? Math.Sqrt(12 * Iy / A); b = rect?.b ?? A / h;
            fmk = factor * material.fmk; ft0k = factor * material.ft0k; fc0k = factor * material.fc0k; fvk = factor * material.fvk;
            // Beta stays unscaled; only the strengths and the moduli take the factor.
            E05 = factor * material.E005; G05 = factor * material.G05; Beta = material.Beta;
            this.lef = lef;
            // km is 0.7 only for a rectangle; any other shape keeps 1.0, so both moment terms
            // count fully in 6.11 and 6.12.
            km = rect != null ? 0.7 : 1.0;
            // kcr reduces the shear width: 1.0 for LVL, 0.67 for every other material type.
            kcr = material.type == "LVL" ? 1.0 : 0.67;
            // kshape = 1 + 0.15 times the long side over the short side, capped at 2; a 100 x 200
            // section gives 1.3.
            kshape = Math.Min(1 + 0.15 * Math.Max(h, b) / Math.Min(h, b), 2);
            // The buckling length in m is turned into mm and divided by the radius of gyration
            // √(I/A) in mm, so the slenderness is dimensionless.
            lamY = ly * 1000 / Math.Sqrt(Iy / A);
            lamZ = lz * 1000 / Math.Sqrt(Iz / A);
            lamRelY = lamY / Math.PI * Math.Sqrt(fc0k / E05);
            lamRelZ = lamZ / Math.PI * Math.Sqrt(fc0k / E05);
            ky = 0.5 * (1 + Beta * (lamRelY - 0.3) + lamRelY * lamRelY);
            kz = 0.5 * (1 + Beta * (lamRelZ - 0.3) + lamRelZ * lamRelZ);
            // kc follows from the instability factor k. With Beta = 0.2 and λrel = 0.5, k = 0.645
            // and kc = 1 / (0.645 + √(0.416 - 0.25)) ≈ 0.95.
            kcy = 1 / (ky + Math.Sqrt(ky * ky - lamRelY * lamRelY));
            kcz = 1 / (kz + Math.Sqrt(kz * kz - lamRelZ * lamRelZ));
            // lef is given in m and converted to mm, so with N and mm inputs the critical stress
            // comes out in MPa.
            sigMcritY = Math.PI * Math.Sqrt(E05 * Iy * G05 * It) / (lef * 1000 * Wz);
            sigMcritZ = Math.PI * Math.Sqrt(E05 * Iz * G05 * It) / (lef * 1000 * Wy);
            // The smaller critical stress gives the larger relative slenderness, and kcritYZ, the
            // factor Check uses in both 6.3.3 forms, is built from it.
            sigMcritYZ = Math.Min(sigMcritY, sigMcritZ);
            kcritY = Kcrit(Math.Sqrt(fmk / sigMcritY));
            kcritZ = Kcrit(Math.Sqrt(fmk / sigMcritZ));
            lamRelM = Math.Sqrt(fmk / sigMcritYZ);
            kcritYZ = Kcrit(lamRelM);
        }

        /// <summary>EC5 6.34.</summary>
        public static double Kcrit(double lamRelM) => lamRelM <= 0.75 ? 1 : lamRelM <= 1.4 ? 1.56 - 0.75 * lamRelM : 1 / (lamRelM * lamRelM);

        /// <summary>
        /// The report's Kcrit slot receives kcr, the crack factor. The lateral torsional buckling
        /// factors go to Kcrity, Kcritz and KcritYZ.
        /// </summary>
        public CoefficientReport Coefficients() => new CoefficientReport
        {
            Lamyrel = lamRelY, Lamzrel = lamRelZ, LamYZ = lamRelM, Km = km, Kcrit = kcr, Kshape = kshape, Lamy = lamY, Lamz = lamZ,
            Ky = ky, Kz = kz, Kcy = kcy, Kcz = kcz, Kcrity = kcritY, Kcritz = kcritZ, KcritYZ = kcritYZ
        };

        /// <summary>
        /// Converts mm to the report's cm: A / 100 gives cm², W / 1e3 gives cm³ and I / 1e4 gives
        /// cm⁴. lef stays in m.
        /// </summary>
        public GeometryReport Geometry() => new GeometryReport
        {
            Area = A / 100, Wy = Wy / 1e3, Wz = Wz / 1e3, Wt = Wt / 1e3, Iy = Iy / 1e4, Iz = Iz / 1e4, It = It / 1e4, Lef = lef, Base = b / 10, Height = h / 10
        };

        /// <summary>
        /// Every check at design forces N (tension positive), Vy, Vz, Mt, My, Mz with design strengths
        /// kmod fk / γM. A check that does not apply has ratio 0.
        /// </summary>
        public (ActionsReport, ResistancesReport, UtilizationsReport, Ratio, Controller) Check(double N, double Vy, double Vz, double Mt, double My, double Mz, double kmod, double gammaM)
        {
            // With kmod 1 and γM 1, as in fire, the design strengths equal the scaled
            // characteristic values.
            double ft0d = kmod * ft0k / gammaM, fc0d = kmod * fc0k / gammaM, fmd = kmod * fmk / gammaM, fvd = kmod * fvk / gammaM;
            // kN times 1e3 gives N and kNm times 1e6 gives Nmm, so the stresses are in MPa. sigN
            // keeps the sign of N; the bending stresses are magnitudes.
            double sigN = N * 1e3 / A, sigMy = Math.Abs(My) * 1e6 / Wy, sigMz = Math.Abs(Mz) * 1e6 / Wz;
            // Shear stress is 1.5 V / (kcr A). For example, V = 10 kN on 100 x 200 mm with kcr
            // 0.67 gives 15000 / 13400 ≈ 1.12 MPa.
            double tauY = 1.5 * Math.Abs(Vy) * 1e3 / (kcr * A), tauZ = 1.5 * Math.Abs(Vz) * 1e3 / (kcr * A), tauT = Math.Abs(Mt) * 1e6 / Wt;
            // N = 0 is neither tension nor compression, so every axial term and every axial
            // interaction is 0.
            bool tension = N > 0, compression = N < 0;
            double sigC = Math.Abs(sigN);

            // EC5 6.11 and 6.12: the stress about the other axis is reduced by km.
            double bendY = sigMy / fmd + km * sigMz / fmd, bendZ = km * sigMy / fmd + sigMz / fmd;
            // Torsion is measured against kshape fvd.
            double shearY = tauY / fvd, shearZ = tauZ / fvd, torsion = tauT / (kshape * fvd);
            double axialT = tension ? sigN / ft0d : 0, axialC = compression ? sigC / fc0d : 0;
            // 6.3.2: buckling about both axes, or the 6.2.4 form when both relative slendernesses are at most 0.3.
            bool reduced = lamRelY <= 0.3 && lamRelZ <= 0.3;
            double colY = reduced ? axialC * axialC + bendY : sigC / (kcy * fc0d) + bendY;
            double colZ = reduced ? axialC * axialC + bendZ : sigC / (kcz * fc0d) + bendZ;
            // 6.3.3: (σm / kcrit fm)² + σc / kc fc with compression, σm / kcrit fm without.
            double ltbY = compression ? Math.Pow(sigMy / (kcritYZ * fmd), 2) + sigC / (kcz * fc0d) : sigMy / (kcritYZ * fmd);
            double ltbZ = compression ? Math.Pow(sigMz / (kcritYZ * fmd), 2) + sigC / (kcy * fc0d) : sigMz / (kcritYZ * fmd);
            // Any nonzero moment makes the 6.3.3 check apply, even under tension or with no axial
            // force.
            bool bending = My != 0 || Mz != 0;

            var actions = new ActionsReport
            {
                Nd = N, SigN = sigN, Myd = My, Mzd = Mz, SigMy = sigMy, SigMz = sigMz, Vy = Vy, Vz = Vz, SigVy = tauY, SigVz = tauZ,
                Mt = Mt, SigMt = tauT, SigMcritY = sigMcritY, SigMcritZ = sigMcritZ, SigMcritYZ = sigMcritYZ
            };
            // The strengths suffixed 20 receive the same design values as the normal ones.
            var resistances = new ResistancesReport { Kmod = kmod, Ft0d = ft0d, Fc0d = fc0d, Fmd = fmd, Fvd = fvd, Ft20 = ft0d, Fc20 = fc0d, Fm20 = fmd, Fv20 = fvd };
            var utilizations = new UtilizationsReport
            {
                UtilY2 = bendY, UtilZ2 = bendZ, UtilY3 = shearY, UtilZ3 = shearZ,
                UtilY5 = tension ? axialT + bendY : 0, UtilZ5 = tension ? axialT + bendZ : 0,
                UtilY6 = compression ? axialC * axialC + bendY : 0, UtilZ6 = compression ? axialC * axialC + bendZ : 0,
                UtilY7 = compression ? colY : 0, UtilZ7 = compression ? colZ : 0,
                UtilY8 = bending ? ltbY : 0, UtilZ8 = bending ? ltbZ : 0
            };
            // Each summary ratio takes the larger of its y and z forms. ShearTorsion adds the
            // torsion ratio to the squared shear ratio of each axis.
            var ratio = new Ratio
            {
                Tension = axialT,
                Compression = axialC,
                Bending = Math.Max(bendY, bendZ),
                Shear = Math.Max(shearY, shearZ),
                Torsion = torsion,
                BendingTension = tension ? axialT + Math.Max(bendY, bendZ) : 0,
                BendingCompression = compression ? axialC * axialC + Math.Max(bendY, bendZ) : 0,
                CompressionBendingColumn = compression ? Math.Max(colY, colZ) : 0,
                CompressionBendingBeam = bending ? Math.Max(ltbY, ltbZ) : 0,
                ShearTorsion = Math.Max(shearY * shearY + torsion, shearZ * shearZ + torsion)
            };
            // ltbBend squares the larger bending stress over kcritYZ fmd; Gov_633 weighs it
            // against the axial term.
            double bendMax = Math.Max(bendY, bendZ), ltbBend = Math.Pow(Math.Max(sigMy, sigMz) / (kcritYZ * fmd), 2);
            // Each flag is true when the bending term is at least the axial term of its
            // interaction, and null where that interaction does not apply. Without compression,
            // 6.3.3 counts as governed by bending.
            var controller = new Controller
            {
                HasCompression = compression,
                Gov_623_ByBending = tension ? bendMax >= axialT : (bool?)null,
                Gov_624_ByBending = compression ? bendMax >= axialC * axialC : (bool?)null,
                Gov_632_ByBending = compression ? bendMax >= (reduced ? axialC * axialC : sigC / (Math.Min(kcy, kcz) * fc0d)) : (bool?)null,
                Gov_633_ByBending = bending ? !compression || ltbBend >= sigC / (kcz * fc0d) : (bool?)null
            };
            return (actions, resistances, utilizations, ratio, controller);
        }
    }
}
