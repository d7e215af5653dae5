// The model that the upstream model-building step would hand over: frames of glulam sections with
// the internal forces of each load case at a few points.
using BeaverCore.Actions;
using BeaverCore.Connections;
using BeaverCore.CrossSection;
using BeaverCore.Frame;
using BeaverCore.Materials;
using BeaverCore.Model;

namespace Example
{
    public static class ExampleModel
    {
        public static Material GL24h() => new Material("GL24h", "Glulam", 24, 19.2, 24, 3.5, 11500, 9600, 650, 540, 385);

        /// <summary>A screw 8 x 200 mm, thread root 5.4 mm, head 15 mm, at 45° to the grain, with declared values of EN 14592.</summary>
        public static Fastener Screw() => new Fastener("Screw", 8, 5.4, 15, 200, 45, 600, 11, 13, 20, 350);

        /// <summary>
        /// A simply supported beam of span L (m) under uniform loads q (kN/m) per load case, at 5 points,
        /// with its deflection w = q x (L³ - 2 L x² + x³) / 24 E I per load case.
        /// </summary>
        public static TimberFrame Beam(string group, CroSec croSec, double span, Dictionary<string, double> loads, double fireExposureTime = 0, double axial = 0)
        {
            var points = new List<TimberFramePoint>();
            double L = span * 1000, EI = croSec.material.E0mean * croSec.Iy;
            for (int i = 0; i <= 4; i++)
            {
                double x = span * i / 4, xmm = x * 1000;
                points.Add(new TimberFramePoint(x, 0, 3, loads.Select(kv =>
                    new Force(kv.Key, kv.Key == "P" ? axial : 0, 0, kv.Value * (span / 2 - x), 0, kv.Value * x * (span - x) / 2, 0)).ToList())
                {
                    Displacements = loads.Select(kv => new Displacement(kv.Key, 0, 0, -kv.Value * xmm * (L * L * L - 2 * L * xmm * xmm + xmm * xmm * xmm) / (24 * EI))).ToList()
                });
            }
            return new TimberFrame(points, croSec, 2, group, fireExposureTime);
        }

        /// <summary>A column of height H (m) under compression N (kN) per load case and wind moment at mid-height.</summary>
        public static TimberFrame Column(string group, CroSec croSec, double height, Dictionary<string, double> compression, double windMoment)
        {
            var points = new List<TimberFramePoint>();
            for (int i = 0; i <= 2; i++)
                points.Add(new TimberFramePoint(0, 0, height * i / 2, compression.Select(kv =>
                    new Force(kv.Key, -kv.Value, 0, 0, 0, kv.Key == "W" && i == 1 ? windMoment : 0, 0)).ToList()));
            return new TimberFrame(points, croSec, 2, group, 0);
        }

        public static BeaverModel Build()
        {
            var gl24h = GL24h();
            var beamSection = new CroSec_Rect(600, 140, gl24h);
            var columnSection = new CroSec_Rect(200, 200, gl24h);
            var frames = new List<TimberFrame>
            {
                Beam("Beam", beamSection, 6, new Dictionary<string, double> { { "P", 5 }, { "QA", 3 }, { "W", 0 } }, 30),
                Beam("Beam", beamSection, 6, new Dictionary<string, double> { { "P", 5 }, { "QA", 3 }, { "W", 0 } }),
                Column("Column", columnSection, 3, new Dictionary<string, double> { { "P", 45 }, { "QA", 27 }, { "W", 5 } }, 6),
            };
            frames[1].PreCamber = 5;
            return new BeaverModel(frames, new Settings());
        }
    }
}
