/*
 * Collects the Eurocode factors and serviceability deflection limits from the inputs and bundles
 * them into one Settings object for the combinator. The partial factors, the three lists of
 * combination factors and the load durations are copied into the settings' factors. The six
 * deflection limits go through SetDeformations. Any exception during assembly produces an error
 * message and leaves the output unset.
 */
using System; 
using System.Collections.Generic;
using Grasshopper.Kernel;
using GH = Grasshopper;
using Param = Grasshopper.Kernel.Parameters;
using BeaverCore.Model;
using BeaverGrasshopper.CoreWrappers;

namespace BeaverGrasshopper.Components.PropertiesComponents {

    public class Comp_BeaverSettings : GH_Component {

        public Comp_BeaverSettings() : base
               (
                   "Load-Combination and Deflection Limits Settings",
                   "Settings",
                   "Sets Eurocode 0 load-case combination settings and Eurocode 5 SLS deflection limits. See table Table A1.1 and A1.2(A) of Eurocode 0 for reference.",
                   "Beaver",
                   "4. Analysis"
               ) { }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {
            // The defaults 1.35 and 1.50 are used while nothing is connected to these inputs.
            pManager.AddNumberParameter("γG", "γG", "Partial factor for permanent actions", GH_ParamAccess.item, 1.35);
            pManager.AddNumberParameter("γQ", "γQ", "Partial factor for other actions", GH_ParamAccess.item, 1.50);
            // Each of the three factor lists and the duration list holds twelve values matched to
            // load types by position, in the order P, A to H, S, W, X; the defaults give 1 for P
            // and X and 0.0 for H.
            pManager.AddNumberParameter("phi0", "φ0", "Factor for combination value of a variable action. \n" +
                "Inputs must follow to the following load order: "+
                "\nP, A, B, C, D, E, F, G, H, S, W, X", GH_ParamAccess.list, new List<double> { 1, 0.70, 0.70, 0.70, 0.70, 1, 0.70, 0.70, 0.0, 0.70, 0.60, 1 });
            pManager.AddNumberParameter("phi1", "φ1", "Factors for frequent value of a variable action. \n" +
                "Inputs must follow to the following load order: " +
                "\nP, A, B, C, D, E, F, G, H, S, W, X", GH_ParamAccess.list, new List<double> { 1, 0.50, 0.50, 0.70, 0.70, 0.90, 0.70, 0.50, 0.0, 0.50, 0.20, 1 });
            pManager.AddNumberParameter("phi2", "φ2", "Factors for quasi-permanent value of a variable action.\n" +
                "Inputs must follow to the following load order: " +
                "\nP, A, B, C, D, E, F, G, H, S, W, X", GH_ParamAccess.list, new List<double> { 1, 0.30, 0.30, 0.60, 0.60, 0.80, 0.60, 0.30, 0.0, 0.20, 0.00, 1 });
            pManager.AddTextParameter("durations", "durations", "Factor for quasi-permanent value of a variable action.\n" +
                "Inputs must follow to the following load order: "+
                "\nP, A, B, C, D, E, F, G, H, S, W, X", GH_ParamAccess.list,new List<string> { "perm", "medium", "medium", "medium", "medium", "long", "short", "short", "short", "medium", "short", "medium" });
            // Each value v sets a limit of span L divided by v, so the default 400 for a beam on
            // two supports allows 12.5 for a span of 5000 in the same length unit.
            pManager.AddNumberParameter("deflections", "deflections",
                "Deflection limits for SLS utilization acc. Table 7.2 EC5.1\nList of numbers ( L / <your value> )  must follow to the following limit order; \n" +
                "Beam on two supports, instantaneous\n" +
                "Beam on two supports, final\n" +
                "Beam on two supports, net final \n" +
                "Cantilevering beams, instantaneous\n" +
                "Cantilevering beams, final\n" +
                "Cantilevering beams, net final", GH_ParamAccess.list,
                new List<double> { 400, 225, 300, 200, 112.5, 150 });
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) {

            pManager.AddParameter(new Param_Settings(), "Load-Combination and Deflection Limits Settings", "Settings", "Eurocode 0 load-case combination settings and Eurocode 5 SLS deflection limits.", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA) {

            double GammaG = 0; //dummy values - similar to Karamba
            double GammaQ = 0;
            // The capacities 12 and 6 only size the lists; the lists start empty and are filled by
            // GetDataList.
            List<double> phi0 = new List<double>(12);
            List<double> phi1 = new List<double>(12);
            List<double> phi2 = new List<double>(12);
            List<string> durations = new List<string>(12);
            List<double> deformations = new List<double>(6);

            // The return values of the getters are not checked, so a failed read leaves the value
            // or list as it was before the call.
            DA.GetData(0, ref GammaG);
            DA.GetData(1, ref GammaQ);
            DA.GetDataList(2, phi0);
            DA.GetDataList(3, phi1);
            DA.GetDataList(4, phi2);
            DA.GetDataList(5, durations);
            DA.GetDataList(6, deformations);

            Settings settings = new Settings();//assembling settings
            try {
                settings.factors.γG = GammaG;
                settings.factors.γQ = GammaQ;
                settings.factors.phi0 = phi0.ToArray();
                settings.factors.phi1 = phi1.ToArray();
                settings.factors.phi2 = phi2.ToArray();
                settings.factors.duration = durations.ToArray();
                // SetDeformations receives the six limits in the order listed in the input
                // description, and an exception from it or from any earlier step lands in the
                // catch below.
                settings.deformations.SetDeformations(deformations.ToArray());
                // The output is set only after every field has been assigned, so a failure leaves
                // the output empty rather than holding partial settings.
                DA.SetData(0, new GH_Settings(settings));
            } catch {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Settings were not set."); }
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Gamma;

        public override Guid ComponentGuid => new Guid("2C88654A-276B-49A8-9B29-2B9DBE7234AE");
    }
}
