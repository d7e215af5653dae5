/*
 * Builds a cross-screw connection between two rectangular timber members and reports, for each
 * screw position, the fastener, its utilization for the chosen check and colour-coded geometry.
 * SolveInstance reads the inputs and builds a T2TCapacity from the fastener and both members'
 * materials. That capacity, member 1's forces at its first point and the axial spacing go into a
 * ConnectionAxial, whose first npar entries of FastenerList are then walked. Each position yields
 * two opposite half-lines and two pipe meshes coloured by utilization. A fastener that is not a
 * screw, or a section that is not rectangular, yields empty outputs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Rhino.Geometry;

using BeaverGrasshopper.CoreWrappers;
using BeaverGrasshopper.Properties;

using BeaverGrasshopper.Components.Utilities;
using BeaverCore;
using BeaverCore.Connections;
using BeaverCore.CrossSection;


namespace BeaverGrasshopper.Components.ConnectionComponents
{


    /// <summary>
    /// Component that create a CrossScrews object based on an element and fastener
    /// </summary>
    [Obsolete]
    public class Comp_CrossScrews : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the CrossScrews object.
        /// </summary>
        public Comp_CrossScrews()
          : base("CrossScrews", "CrossScrews", "Assembles a cross screws connection based on two timber frame elements and an angle", "Beaver", "2. Connection") { }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Param_TimberFrame(), "Main timber frame element", "Member 1", "The connected timber frame element", GH_ParamAccess.item);
            pManager.AddParameter(new Param_TimberFrame(), "Secondary timber frame element", "Member 2", "The connecting timber frame element", GH_ParamAccess.item);
            pManager.AddParameter(new Param_Fastener(), "Fastener", "Fastener", "Fastener Beaver object. ", GH_ParamAccess.item);

            pManager.AddNumberParameter("Angle", "α", "Horizontal angle between x axis of member 1 and x axis of member 2 [degrees]", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "β", "Vertical angle between z axis of member 1 and x axis of member 2 [degrees]", GH_ParamAccess.item);

            pManager.AddNumberParameter("Angle", "γ1", "Fastener angle [degrees] penetration in relation to the xy local axis of member 1", GH_ParamAccess.item, 45);
            pManager.AddNumberParameter("Angle", "γ2", "Fastener angle [degrees] penetration in relation to the xy local axis of member 2", GH_ParamAccess.item, 45);

            // Its npar sets how many screw positions are drawn, while a1 and e set the gaps
            // between them along the plane's Z axis.
            pManager.AddParameter(new Param_AxialSpacing(), "Axial Spacing beaver element", "Spacing", "The output from the Axial spacing parameter", GH_ParamAccess.item);
            pManager.AddPlaneParameter("plane", "plane", "plane", GH_ParamAccess.item, Plane.WorldZX);
            // The text is used as the key into each fastener's utilization lookup, so it has to
            // match a key that lookup holds.
            pManager.AddTextParameter("AnalysisType", "AType", "Utilization type. \nThis must be set to either 'Axial', 'Shear' or 'Combined'", GH_ParamAccess.item);

        }
        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Connection gets one item per screw position, while utilization, Mesh and Lines get
            // two per position.
            pManager.AddParameter(new Param_Fastener(), "Connection", "Connection", "Connection", GH_ParamAccess.list);
            pManager.AddNumberParameter("utilization", "utilization", "utilization", GH_ParamAccess.list);
            pManager.AddMeshParameter("Mesh", "Mesh", "Colored mesh with fastener utilizations", GH_ParamAccess.list);
            pManager.AddLineParameter("Lines", "Lines", "Lines", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // declare variables
            GH_TimberFrame ghTimberFrame1 = new GH_TimberFrame();
            GH_TimberFrame ghTimberFrame2 = new GH_TimberFrame();
            GH_Fastener ghfastener = new GH_Fastener();
            GH_AxialSpacing ghSpacingBeaver = new GH_AxialSpacing();
            List<GH_Fastener> ghFastenerModelStorage = new List<GH_Fastener>();

            double alpha = 0;
            double beta = 0;

            double gamma1 = 0;
            double gamma2 = 0;

            // component specific variables
            string utype = "";
            // default plane
            Plane plane = new Plane();
            // lists for storage
            List<Mesh> m = new List<Mesh>();
            List<Mesh> n = new List<Mesh>();

            List<double> uDoubles = new List<double>();
            List<double> u2Doubles = new List<double>();
            List<Line> vectorCrossConnection = new List<Line>();

            // utilization colors
            List<Color> Colors = new List<Color>() { Color.Black, Color.FromArgb(165, 0, 38), Color.FromArgb(165, 0, 38), Color.FromArgb(215, 48, 39), Color.FromArgb(244, 109, 67), Color.FromArgb(253, 174, 97), Color.FromArgb(254, 224, 144), Color.FromArgb(255, 255, 191), Color.FromArgb(224, 243, 248), Color.FromArgb(171, 217, 233), Color.FromArgb(116, 173, 209), Color.FromArgb(69, 117, 180), Color.FromArgb(49, 54, 149) };
            // After reversing, the list starts at the dark blue (49, 54, 149) and ends at black.
            Colors.Reverse();

            DA.GetData(0, ref ghTimberFrame1);
            DA.GetData(1, ref ghTimberFrame2);
            DA.GetData(2, ref ghfastener);
            DA.GetData(3, ref alpha);
            DA.GetData(4, ref beta);

            DA.GetData(5, ref gamma1);
            DA.GetData(6, ref gamma2);

            DA.GetData(7, ref ghSpacingBeaver);
            DA.GetData(8, ref plane);
            // transformations for calculation
            Transform rotBackToWorldOrigin = Transform.ChangeBasis(plane, Plane.WorldXY);
            DA.GetData(9, ref utype);

            T2TCapacity localFastener = null;
            ConnectionAxial crossConnection = null;


            // Running offset along the plane's Z axis and sign of the drawn half-lines; both carry
            // over from one screw position to the next.
            double xTemp = 0;
            double xTempDir = 1;

            //cross connection only works for screws for now and rectangular cross sections
            if (ghfastener.Value.type == "Screw")
            {
                // Half the screw length, used in the fit check below.
                double halfLength = ghfastener.Value.l / 2;
                if (ghTimberFrame1.Value.croSec is CroSec_Rect rectCroSec1 && ghTimberFrame2.Value.croSec is CroSec_Rect rectCroSec2)
                {
                    // The fit check uses the fastener's own alpha, turned into radians. For
                    // example, l = 200 and alpha = 45 give a half length of 100, so the check
                    // needs h above about 141.4 and b above about 70.7.
                    double alphaRAD = Math.PI / 180 * ghfastener.Value.alpha;
                    //error handling based upon if the fastener reaches outside the cross section of member 1
                    if ((halfLength * Math.Cos(alphaRAD) < rectCroSec1.h / 2) && (halfLength * Math.Sin(alphaRAD) < rectCroSec1.b))
                    {
                        //calculations if fine. The screw lies at γ1 and γ2 to the members' grain: its point
                        // withdraws at γ2 (EC5 8.38), and the lateral force, square to the screw, bears at
                        // 90° - γ1 and 90° - γ2 (EC5 8.31).
                        localFastener = new T2TCapacity(ghfastener.Value, true, true, ghTimberFrame1.Value.croSec.material, ghTimberFrame2.Value.croSec.material, gamma2, 90 - gamma1, 90 - gamma2, ghfastener.Value.l / 2, ghfastener.Value.l / 2, 1, true);
                        // Both objects are initialized before use; FastenerList is only read in
                        // the loop after crossConnection.Initialize has run.
                        localFastener.Initialize();
                        // Forces come only from the first entry of member 1's TimberPointsMap.
                        crossConnection = new ConnectionAxial(localFastener, ghTimberFrame1.Value.TimberPointsMap[0].Forces.ToList(), ghSpacingBeaver.Value);
                        crossConnection.Initialize();
                    }
                    else
                    {
                        // Throwing ends this solve, so no output is set on this run.
                        throw new ArgumentException("Fastener is outside of the member");
                    }
                    // The loop reads FastenerList by index, so it needs at least npar entries.
                    for (int i = 0; i < ghSpacingBeaver.Value.npar; i++)
                    {
                        // The same value is stored twice, one copy for each half of the screw, so
                        // each half-mesh below has its own entry.
                        uDoubles.Add(crossConnection.FastenerList[i].utilization[utype]);
                        u2Doubles.Add(crossConnection.FastenerList[i].utilization[utype]);
                        // For a1 = 100 and e = 30, i = 0 to 4 gives xTemp = 0, 70, 100, 170, 200
                        // and xTempDir = 1, 1, -1, 1, -1, so neighbouring screws sit alternately
                        // a1 - e and e apart.
                        if (i == 0) //just checking so y = 0 and dir = 1 at the first instance. Not working to set there outside loop as its getting overwritten
                        {
                            //do nothing on the first iteration.
                        }
                        else if (i % 2 == 0) //will be true if even numbers so flip the dir and add the spacing.
                        {
                            xTempDir = -1;
                            xTemp += ghSpacingBeaver.Value.e;
                        }
                        else //default spread on x dir for the others
                        {
                            xTempDir = 1;
                            xTemp += (ghSpacingBeaver.Value.a1 - ghSpacingBeaver.Value.e);
                        }
                        //The Fastener position moved along the plane, a spacing defined in the Axial spacing component..
                        Transform pointTransform = Transform.Translation(plane.XAxis * rectCroSec1.b + plane.ZAxis * xTemp);
                        // Each start point sits b along the plane's X axis and xTemp along its Z
                        // axis from the plane origin.
                        Point3d vectorStartPosition = plane.Origin;
                        vectorStartPosition.Transform(pointTransform);
                        //setting the vector direction to how the fastener are pointing
                        Vector3d fastenerDirection = new Vector3d(crossConnection.FastenerList[i].fastener.vector.x, crossConnection.FastenerList[i].fastener.vector.y, 0);
                        // The fastener vector enters with its z part dropped and is then mapped
                        // through rotBackToWorldOrigin.
                        fastenerDirection.Transform(rotBackToWorldOrigin);
                        // Line(Point3d, Vector3d) takes the second value as a span, so the two
                        // lines leave the start point in opposite directions, each 0.5 times l
                        // times the vector's length. xTempDir only swaps which half goes into m
                        // and which into n.
                        Line vectorPointingCross = new Line(vectorStartPosition, -0.5 * xTempDir * fastenerDirection * ghfastener.Value.l);
                        Line vectorPointingCross2 = new Line(vectorStartPosition, 0.5 * xTempDir * fastenerDirection * ghfastener.Value.l);
                        vectorCrossConnection.Add(vectorPointingCross);
                        vectorCrossConnection.Add(vectorPointingCross2);

                        // the mesh creation of the fastener.
                        m.Add(Mesh.CreateFromCurvePipe(new LineCurve(vectorPointingCross), ghfastener.Value.d / 2.0, 8, 1, MeshPipeCapStyle.Flat));
                        n.Add(Mesh.CreateFromCurvePipe(new LineCurve(vectorPointingCross2), ghfastener.Value.d / 2.0, 8, 1, MeshPipeCapStyle.Flat));


                        // Both halves get the same colour because uDoubles[i] and u2Doubles[i]
                        // hold the same utilization; 0 and 1 are passed as the bounds of the
                        // colour scale.
                        Color colorMap = ResultUtilities.GetColorfromValue(0, 1, uDoubles[i], Colors);
                        Color colorMap2 = ResultUtilities.GetColorfromValue(0, 1, u2Doubles[i], Colors);

                        // m[i]'s vertex count also drives n[i], which is built with the same pipe
                        // settings from a line of the same length. One colour per vertex paints
                        // the whole pipe.
                        for (int j = 0; j < m[i].Vertices.Count; j++)
                        {
                            m[i].VertexColors.Add(colorMap);
                            n[i].VertexColors.Add(colorMap2);
                        }

                        // Only one fastener is stored per position, so this output has half as
                        // many items as the utilization and mesh outputs.
                        ghFastenerModelStorage.Add(new GH_Fastener(crossConnection.FastenerList[i].fastener));
                    }
                }
            }
            // Appending n after m and u2Doubles after uDoubles keeps indices k and k + npar on the
            // same screw, so the mesh and utilization lists stay aligned. The Lines output instead
            // holds the two halves of screw k at 2k and 2k + 1.
            m.AddRange(n);
            uDoubles.AddRange(u2Doubles);

            // When the fastener is not a screw or a section is not rectangular, all four outputs
            // are set to empty lists.
            DA.SetDataList(0, ghFastenerModelStorage);
            DA.SetDataList(1, uDoubles);
            DA.SetDataList(2, m);
            DA.SetDataList(3, vectorCrossConnection);

        }

        protected override Bitmap Icon
        { get { return Resources.CrossScrews; } }

        /// <summary>
        /// Grasshopper identifies saved instances of this component by this GUID, so changing it
        /// breaks existing definitions.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("D4398F11-06C3-4DE8-AAD7-D44BDDEFCA7F"); } }

        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while definitions that already use
        /// it still load.
        /// </summary>
        public override GH_Exposure Exposure
        { get { return GH_Exposure.hidden; } }
    }
}
