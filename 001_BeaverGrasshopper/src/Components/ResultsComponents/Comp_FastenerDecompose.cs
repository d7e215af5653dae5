/*
 * Obsolete, hidden component that splits each input fastener into eight parallel output lists of
 * its stored properties. SolveInstance walks the fasteners in input order and appends one value to
 * every list per fastener, so index i of every output refers to the same fastener. An empty input
 * gives eight empty lists.
 */
using BeaverCore.Misc;
using BeaverGrasshopper.CoreWrappers;
using BeaverGrasshopper.Properties;
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace BeaverGrasshopper.Components.ResultsComponents
{
    /// <summary>
    /// Marked obsolete and given hidden exposure, so it does not appear in the toolbar.
    /// </summary>
    [Obsolete]
    public class Comp_FastenerDecompose : GH_Component
    {
        public Comp_FastenerDecompose()
          : base("Fastener Decompose", "FastenerDecompose", "Decomposes a fastener into its calculated properties. This is useful for checking calculated values in a connection or double-checking parameters", "Beaver", "2. Connection")
        {

        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // List access means SolveInstance runs once for the whole list rather than once per
            // fastener.
            pManager.AddParameter(new Param_Fastener(), "fastener", "Fastener", "Fastener to be decomposed", GH_ParamAccess.list);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Registration order fixes the output indices used by SetDataList. The lists are
            // created in a different order, so match them by index and not by their order in
            // SolveInstance.
            pManager.AddNumberParameter("length", "length", "length [mm]", GH_ParamAccess.list);
            pManager.AddNumberParameter("diameter", "diameter", "diameter [mm]", GH_ParamAccess.list);
            pManager.AddNumberParameter("critical shear", "Fv,d", "critical shear [kN]", GH_ParamAccess.list);
            pManager.AddTextParameter("shear type", "shear type", "shear type", GH_ParamAccess.list);
            pManager.AddNumberParameter("critical axial", "Fax,d", "critical axial [kN]", GH_ParamAccess.list);
            pManager.AddTextParameter("axial type", "axial type", "axial type", GH_ParamAccess.list);
            pManager.AddNumberParameter("alpha", "alpha", "angle between fastener force and grain of timber material", GH_ParamAccess.list);
            pManager.AddNumberParameter("kser", "kser", "kser [N/mm]", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            //gh types
            List<GH_Fastener> fasts = new List<GH_Fastener>();
            //recieve varibls
            DA.GetDataList(0, fasts);
            //set variables
            var length = new List<double>();
            var dia = new List<double>();
            var alpha = new List<double>();
            var Fvd = new List<double>();
            var Faxd = new List<double>();
            var sh_err = new List<string>();
            var ax_err = new List<string>();
            var kser = new List<double>();
            //solve instance
            foreach (GH_Fastener fast in fasts)
            {
                // Length and diameter are passed on as stored, while the forces, alpha and kser go
                // through Round2digits.
                length.Add(fast.Value.l);
                dia.Add(fast.Value.d);
                
                Fvd.Add(fast.Value.Fvd.Round2digits());
                // Each force is paired with its critical failure mode text at the same index.
                sh_err.Add(fast.Value.shear_critical_failure_mode);

                Faxd.Add(fast.Value.Faxd.Round2digits());
                ax_err.Add(fast.Value.axial_critical_failure_mode);

                alpha.Add(fast.Value.alpha.Round2digits());

                kser.Add(fast.Value.kser.Round2digits());


            }
            // Indices 0 to 7 follow the registration order in RegisterOutputParams.
            DA.SetDataList(0, length);
            DA.SetDataList(1, dia);
            DA.SetDataList(2, Fvd);
            DA.SetDataList(3, sh_err);
            DA.SetDataList(4, Faxd);
            DA.SetDataList(5, ax_err);
            DA.SetDataList(6, alpha);
            DA.SetDataList(7, kser);

        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.Bolt;
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("1F2A08C3-69BD-4D5A-9766-E4B5B2050F89"); }
        }

        public override GH_Exposure Exposure => GH_Exposure.hidden;
    }
}
