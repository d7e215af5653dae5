/*
 * Turns a set of Karamba3D loads into Eurocode load-case combinations for timber design. The
 * distinct load-case names of the loads are first checked against the accepted types. The beam
 * elements are then scanned for their service class and for any fire exposure. Combinations are
 * generated for the highest service class found. The ultimate combinations, the characteristic
 * serviceability combinations and, when some beam has fire exposure, the fire combinations are
 * turned into Karamba3D text form and packed into one load-case combination that carries the
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BeaverCore.Actions;
using BeaverCore.Model;
using BeaverGrasshopper.CoreWrappers;
using BeaverCore.Misc;
using Grasshopper.Kernel;
using Karamba.Elements;
using Karamba.GHopper.Elements;
using Karamba.GHopper.Loads;
using Karamba.Loads;
using Grasshopper.Kernel.Types;
using BeaverGrasshopper.Components.Utilities;

namespace BeaverGrasshopper.Components.PropertiesComponents {

    public class Comp_BeaverCombinator : GH_Component {

        public Comp_BeaverCombinator()
            : base("Beaver Load-Case-Combinator", "Beaver LCCombinator",
                "Generates load-combinations for timber design according to Eurocode 5",
                "Beaver", "3. Karamba3D") { }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {

            pManager.AddParameter(new Karamba.GHopper.Elements.Param_Element(), "Beaver Element", "Elem", "beaver element", GH_ParamAccess.list);
            pManager.AddParameter(new Karamba.GHopper.Loads.Param_Load(), "Loads", "K3D Loads", "List of Karamba3D loads to extract Load Types. Karamba3D LCase must be named accordingly to EC0 table A.1.: \n"+
                "The following values are accepted:\n"+
                "P = Permanent \n"+
                "QA = Imposed loads category A\nQB = Imposed loads category B\nQC = Imposed loads category C\nQD = Imposed loads category D\nQE = Imposed loads category E\nQF = Imposed loads category F\nQG = Imposed loads category G\nQH = Imposed loads category H\n" +
                "S = Snow - H>1000 m.s.l\nW = Wind", GH_ParamAccess.list);
            pManager.AddParameter(new Param_Settings(), "Load-Combination adn Deflection Limits Settings", "Settings", "Eurocode 0 load-case combination settings and Eurocode 5 SLS deflection limits.", GH_ParamAccess.item);
            // Settings may be left unconnected, and SolveInstance then falls back to a new
            // Settings object.
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) {

            pManager.AddParameter(new Karamba.GHopper.Loads.Param_Load(), "Beaver Load-Case-Combinations", "Load", "Defines load-case-combinations for a structural model according to EC0 & EC5. (This output works exactly as Karamba3D Load-Case-Combinator' output)", GH_ParamAccess.item);

        }

        protected override void SolveInstance(IGH_DataAccess DA) {
            List<GH_Element> ghElements = new List<GH_Element>();
            List<GH_Load> ghLoads = new List<GH_Load>();

            GH_Settings ghSettings = null;

            if (!DA.GetDataList(0, ghElements)) return;
            if (!DA.GetDataList(1, ghLoads)) return;
            var settings = (DA.GetData(2, ref ghSettings) && ghSettings != null) ? ghSettings.Value : new Settings();

            // Only the distinct load-case names matter, so several loads in one case such as 'QA'
            // yield a single entry, and these names are what the combinations are generated from.
            List<string> loadCaseTypes = ghLoads
               .Select(load => load.Value.LcName)
               .Distinct()
               .ToList();

            foreach (var type in loadCaseTypes) {
                try {
                    // The call serves only as a check: any exception it throws marks the name as
                    // not an accepted type, and the component stops without output at the first
                    // bad name.
                    _ = Utils.LoadTypeIndex(type);
                } catch (Exception) {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Load Case Type '{type}' does not match the expected format (e.g., 'P', 'QA', 'QH', etc.). Please refer to EC0 table A.1.");
                    return;
                }
            }

            HashSet<int> serviceClassesSet = new HashSet<int>();
            bool hasFireScenario = false;

            foreach (var ghElement in ghElements) {

                // Elements that are not straight-line builder elements are skipped and add neither
                // a service class nor fire exposure.
                var beam = (ghElement.Value as BuilderElementStraightLine); //Casting as beam

                if (beam != null) {
                    // The service class is read only when it is stored in UserData as a boxed int,
                    // so a value held as another numeric type is ignored.
                    if (beam.UserData.TryGetValue("ServiceClass", out var serviceClass) && serviceClass is int sc) {
                        serviceClassesSet.Add(sc);
                    }

                    // Fire exposure counts only as a double greater than zero, and once one beam
                    // has it, later beams are not checked.
                    if (!hasFireScenario &&
                        beam.UserData.TryGetValue("FireExposureTime", out var fireExposureTime) &&
                        fireExposureTime is double exposureTime &&
                        exposureTime > 0) {
                        hasFireScenario = true;
                    }
                }
            }

            // Without any service class the worst case cannot be chosen, and Max on an empty set
            // would throw.
            if (serviceClassesSet.Count == 0) {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No ServiceClass found in Beams.");
                return;
            }

            // Find the maximum service class
            int maxServiceClass = serviceClassesSet.Max();

            // Combinations are built once for the whole model, so beams with classes {1, 2, 3}
            // lead to class 3 being used everywhere.
            var model = BeaverModel.GenerateCombinationsForWorstServiceClass(loadCaseTypes, settings, maxServiceClass);


            var combinationRules = new List<string>(); //Kara3D combinations

            
            for (int i = 0; i < model.ULSComb.GetCombinations().Count; i++) { //Add the ULS comb to kara

                Tuple<string, int> combEntry = model.ULSComb.GetCombinations()[i];
                var combination = FormatCombination(combEntry.Item1);
                combinationRules.Add(combination);

                int equalSignIndex = combination.IndexOf('=');
                string combinationContent = equalSignIndex >= 0 ? combination.Substring(equalSignIndex + 1).Trim() : combination;

                List<string> presentLoadCases = BeaverConstants.ValidLoadCaseTypes
                    .Where(lc => combinationContent.Contains(lc))
                    .ToList();
            }

            //if the SLSCombs hold the material, add the SLSCombs to the Kara3D combinations
            if (model.SLSCombs.ContainsKey(model.MaterialId)) {
                var slsComb = model.SLSCombs[model.MaterialId];
                // Only the characteristic serviceability combinations are passed on, and only when
                // the model holds combinations under its MaterialId.
                var combinations = slsComb.GetCombinations(BeaverCore.Results.SLSOptions.CharacteristicAccEc5);
                foreach (var comb in combinations) combinationRules.Add(FormatCombination(comb.Item1)); 
            }

            //if there is a fire scenario, add the FireComb to the Kara3D combinations 
            if (hasFireScenario) { 
                foreach (var comb in model.FireComb.GetCombinations())  combinationRules.Add(FormatCombination(comb.Item1));
            }
            
            // The settings go along with the combination as a dictionary in its UserData.
            var loadCaseCombination = new BuilderLoadCaseCombination(combinationRules);
            loadCaseCombination.UserData["Settings"] = settings.ToDictionary();
            // The combinations themselves go along under the keys the load-case filter prunes.
            loadCaseCombination.UserData["ULS"] = model.ULSComb;
            loadCaseCombination.UserData["SLS"] = model.SLSCombs;
            if (hasFireScenario) loadCaseCombination.UserData["FIRE"] = model.FireComb;
            DA.SetData(0, new GH_Load(loadCaseCombination));
        }
        /// <summary>
        /// Spaces are stripped, '+' gets one space on each side, and '*' is inserted between a
        /// decimal coefficient and an upper-case load-case letter; for example '1.350 G+ 1.500QA'
        /// becomes '1.350*G + 1.500*QA'. Coefficients without a decimal point, such as '1G',
        /// receive no '*', and any spaces around '=' are removed as well.
        /// </summary>
        private string FormatCombination(string combination) {
            // Remove spaces around '+' signs
            combination = combination.Replace(" ", "").Replace("+", " + ");

            // Ensure there's an '*' symbol between coefficients and load case identifiers
            // This regex will insert '*' between a number and a letter (e.g., "2.150G" -> "2.150*G")
            combination = Regex.Replace(combination, @"(\d+\.\d+)([A-Z])", "$1*$2");

            return combination;
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.BeaverCombinator;

        public override Guid ComponentGuid => new Guid("AE88B8A5-CCE5-412E-B42A-54081ECE1558");
    }
}
