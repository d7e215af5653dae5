/*
 * Keeps or drops load-case combinations by key and trims the stored combination data to match, so
 * the output carries only the chosen combinations. SolveInstance reads the first combination
 * object and numbers each rule by how often its name has already appeared, giving keys such as
 * "ULS/1". It then applies the keys in exclude or include mode and rebuilds the object from the
 * surviving rules. Finally it copies the ULS, FIRE and SLS data and prunes each combination matrix
 * to the ids whose text matches a surviving rule. NormalizeString does that text comparison.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BeaverCore.Actions;
using Grasshopper.Kernel;
using Karamba.Elements;
using Karamba.GHopper.Loads;
using Karamba.Loads;

using Grasshopper.Kernel.Parameters;
using BeaverCore.Misc;
using BeaverCore.Results;
using Grasshopper.Kernel.Types;
using BeaverGrasshopper.Properties;
using System.Linq;

namespace BeaverGrasshopper.Components.PropertiesComponents
{
    /// <summary>
    /// Grasshopper component with three inputs (combinations, keys, mode) and one filtered
    /// combination output.
    /// </summary>
    public class Comp_Beaver_LoadCaseFilter : GH_Component
    {
        // Constructor
        public Comp_Beaver_LoadCaseFilter()
          : base("Beaver Load-Case-Combinator Filter", "Beaver LCCombinatorFilter",
            "Filter load-combinations", "Beaver", "3. Karamba3D")
        {


        }

        // Inputs
        protected override void RegisterInputParams(
          GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Param_Load(), "Beaver Load-Case-Combinations", "Load", "“Input from the output of the 'Beaver Load-Case Combinator' component.", GH_ParamAccess.list);
            // Keys are compared as exact strings, so "ULS/0" matches only the first rule named
            // "ULS", counted from zero in rule order.
            pManager.AddTextParameter("Combination Keys", "Keys", "Keys to filter combinations by name. Use 'ULS/0' to target a specific combination or 'ULS' to target all of that type. Works with ULS, SLS, and FIRE. Filtering mode is set by 'Filter Type'.", GH_ParamAccess.list);
            // In exclude mode, a key of "SLS" drops every rule whose name starts with "SLS". Any
            // other type key must match the name exactly.
            pManager.AddBooleanParameter("Filter Type", "Type", "True = Exclude combinations by key; False = Include only combinations matching the key.", GH_ParamAccess.item);
        }

        // Outputs
        protected override void RegisterOutputParams(
          GH_Component.GH_OutputParamManager pManager)
        {

            // The output is a single item even though the input is a list, because only the first
            // input load is processed.
            pManager.AddParameter(new Param_Load(), "Beaver Load-Case-Combinations", "Load", "Filtered Load Case Combinations (This output works exactly as Karamba3D Load-Case-Combinator' output).", GH_ParamAccess.item);

        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Load> loadInput = new List<GH_Load>();
            List<string> filters = new List<string>();
            bool exclude = false;
            HashSet<string> validCombinationsWithoutIndices;

            // Without combinations or keys the component returns early and sets no output.
            if (!DA.GetDataList(0, loadInput)) return;
            if (!DA.GetDataList(1, filters)) return;
            // The return value is not checked, so an unconnected Filter Type leaves exclude false
            // and the component runs in include mode.
            DA.GetData(2, ref exclude); // Retrieve the Boolean value

            if (loadInput.Count == 0)
            {               
                return;
            }

            // Any loads after the first in the list are ignored.
            GH_Load load = loadInput[0];
            // The wrapped Load must be a BuilderLoadCaseCombination, or the component warns and
            // stops.
            if (!(((GH_Goo<Load>)load).Value is BuilderLoadCaseCombination original))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Invalid Load input. Expected a BuilderLoadCaseCombination.");
                return;
            }

            // The rules are read from a deep clone, so the original input object is not changed by
            // the filtering.
            BuilderLoadCaseCombination clone = original.DeepClone();
            List<string> unfilteredRules = clone.rules;

            // Step 1: Filter rules
            List<string> filteredRules = new List<string>();
            Dictionary<string, int> combinationTypeNameIndex = new Dictionary<string, int>();
            validCombinationsWithoutIndices = new HashSet<string>();

            foreach (var rule in unfilteredRules)
            {
                // The name is the trimmed text before the first '='. A rule with no '=' uses its
                // whole trimmed text as the name.
                string combinationName = rule.Split('=')[0].Trim();
                if (!combinationTypeNameIndex.ContainsKey(combinationName))
                    combinationTypeNameIndex[combinationName] = 0;

                // Per-name counters give positional indices. For rules "ULS=a", "ULS=b" and
                // "SLS=c", the keys are ULS/0, ULS/1 and SLS/0.
                int index = combinationTypeNameIndex[combinationName];
                string indexedNameRule = $"{combinationName}/{index}";

                bool shouldInclude;

                if (exclude)
                {
                    // Exclusion: exclude if _any_ filter matches
                    bool excludeByBaseName = filters.Contains(combinationName);
                    bool excludeByBaseType = (combinationName.StartsWith("SLS") && filters.Contains("SLS"));
                    bool excludeByFullRule = filters.Contains(indexedNameRule);

                    // A rule is kept unless its name, its indexed key or the SLS prefix rule
                    // matches. An empty key list therefore keeps every rule, while in include mode
                    // it keeps none.
                    shouldInclude = !(excludeByBaseName || excludeByBaseType || excludeByFullRule);
                }
                else
                {
                    // Inclusion: include if filter matches base name or exact indexed name
                    shouldInclude = filters.Contains(combinationName) || filters.Contains(indexedNameRule);
                }
                
                if (shouldInclude)
                {
                    filteredRules.Add(rule);
                    // The set stores the full rule text, including the part after '='. The data
                    // matrices are later matched against this text, not against the indexed key.
                    validCombinationsWithoutIndices.Add(rule);
                }
                    

                // The counter advances for dropped rules too, so an index always reflects position
                // among all rules with that name, not only among the surviving ones.
                combinationTypeNameIndex[combinationName]++;
            }

            // The object is rebuilt from the kept rules. Its UserData entries are only those that
            // the following steps copy across.
            clone = new BuilderLoadCaseCombination(filteredRules);
            

            // Settings is carried across unchanged, without filtering.
            if (original.UserData.TryGetValue("Settings", out var settings))
                clone.UserData["Settings"] = settings;


            // Step 2: Handle ULS
            if (original.UserData.TryGetValue("ULS", out var uls) && uls is ULSCombinations originalULS)
            {
                // The list, SC and calculated values are set from the original after the deep
                // clone, so the clone holds these values whatever DeepClone does with them.
                ULSCombinations clonedULS = originalULS.DeepClone();

                // Copy relevant fields
                clonedULS.loadCases = new List<string>(originalULS.loadCases);
                clonedULS.SC = originalULS.SC;
                clonedULS.calculated = originalULS.calculated;

                // Get all valid rule IDs from the filtered rule list, accounting for whitespace differences
                HashSet<int> validULSIds = new HashSet<int>(
                    clonedULS.GetCombinations()
                        .Where(combo => validCombinationsWithoutIndices.Any(validComb =>
                            NormalizeString(validComb) == NormalizeString(combo.Item1)))
                        .Select(combo => combo.Item2)
                );

                // Filter the combinationMatrix by keeping only valid IDs
                clonedULS.combinationMatrix = clonedULS.combinationMatrix
                    .Where(kv => validULSIds.Contains(kv.Key))
                    .ToDictionary(kv => kv.Key, kv => kv.Value);

                // ULS data is stored only when the original had a ULSCombinations under "ULS".
                // Otherwise the output has no ULS entry.
                clone.UserData["ULS"] = clonedULS;

            }

            // Fire data goes through the same steps as ULS: clone, restore the load-case list and
            // calculated flag, then keep only matrix ids whose combination text matches a
            // surviving rule.
            if (original.UserData.TryGetValue("FIRE", out var fire) && fire is FireCombinations originalFIRE)
            {
                FireCombinations clonedFIRE = originalFIRE.DeepClone();

                // Copy relevant fields
                clonedFIRE.loadCases = new List<string>(originalFIRE.loadCases);
                clonedFIRE.calculated = originalFIRE.calculated;
                // Get all valid rule IDs from the filtered rule list, accounting for whitespace differences
                HashSet<int> validFireIds = new HashSet<int>(
                    clonedFIRE.GetCombinations()
                        .Where(combo => validCombinationsWithoutIndices.Any(validComb =>
                            NormalizeString(validComb) == NormalizeString(combo.Item1)))
                        .Select(combo => combo.Item2)
                );

                // Filter the combinationMatrix by keeping only valid IDs
                clonedFIRE.combinationMatrix = clonedFIRE.combinationMatrix
                    .Where(kv => validFireIds.Contains(kv.Key))
                    .ToDictionary(kv => kv.Key, kv => kv.Value);

                clone.UserData["FIRE"] = clonedFIRE;

            }

            // SLS data is a dictionary of SLSCombinations keyed by integer. Each entry is cloned
            // and filtered separately, and all entries keep their original keys.
            if (original.UserData.TryGetValue("SLS", out var sls) && sls is Dictionary<int, SLSCombinations> originalSLS)
            {
                var clonedSLSRaw = originalSLS.ToDictionary(
                    kv => kv.Key,
                    kv => kv.Value.DeepClone()
                );

                // Restore key SLS metadata from originals into cloned copies
                foreach (var kv in clonedSLSRaw)
                {
                    // The original entry supplies LoadCases, SC and calculated, which are
                    // reassigned after the clone in the same way as for ULS.
                    var originalEntry = originalSLS[kv.Key];
                    var clonedEntry = kv.Value;

                    // Valid ids come from the char2 combination list. That one id set then filters
                    // the characteristic, cqp and qp matrices alike.
                    clonedEntry.LoadCases = new List<string>(originalEntry.LoadCases);
                    clonedEntry.SC = originalEntry.SC;
                    clonedEntry.calculated = originalEntry.calculated;

                    // Get all valid rule IDs for this SLS class from the filtered rule list, accounting for whitespace differences
                    HashSet<int> validSLSIds = new HashSet<int>(
                        clonedEntry.GetCombinations(SLSOptions.CharacteristicAccEc5)
                            .Where(combo => validCombinationsWithoutIndices.Any(validComb =>
                                NormalizeString(validComb) == NormalizeString(combo.Item1)))
                            .Select(combo => combo.Item2)
                    );

                    // Filter the combinationMatrix by keeping only valid IDs
                    clonedEntry.characteristicCombinationMatrix = clonedEntry.characteristicCombinationMatrix
                        .Where(kv2 => validSLSIds.Contains(kv2.Key))
                        .ToDictionary(kv2 => kv2.Key, kv2 => kv2.Value);

                    // The cqp and qp matrices are filtered using the ids from the char2 list.
                    // Entries whose key is not in that set are removed.
                    clonedEntry.cqpCombinationMatrix = clonedEntry.cqpCombinationMatrix
                        .Where(kv2 => validSLSIds.Contains(kv2.Key))
                        .ToDictionary(kv2 => kv2.Key, kv2 => kv2.Value);

                    clonedEntry.qpCombinationMatrix = clonedEntry.qpCombinationMatrix
                        .Where(kv2 => validSLSIds.Contains(kv2.Key))
                        .ToDictionary(kv2 => kv2.Key, kv2 => kv2.Value);


                }

                // Assign final cloned SLS to new object
                clone.UserData["SLS"] = clonedSLSRaw;
            }

            // The rebuilt object is wrapped in a new GH_Load so downstream components receive the
            // filtered rules and pruned data.
            DA.SetData(0, new GH_Load(clone));
            

        }

        /// <summary>
        /// Strips spaces, '+' and '*' so rule text and combination text compare equal despite
        /// formatting. For example, "ULS = 1.35*G + 1.5*Q" becomes "ULS=1.35G1.5Q".
        /// </summary>
        private string NormalizeString(string input)
        {
            return input
                .Replace(" ", "")
                .Replace("+", "")
                .Replace("*", "")
                .Trim();
        }


        protected override Bitmap Icon => Resources.LoadFilter;

        /// <summary>
        /// Grasshopper uses this fixed id to find the component in saved definitions, so changing
        /// it stops existing files from loading this component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("1B961484-6775-4C19-B03A-F924BEC3D5B7");


    }
}
