/*
 * Turns design-check descriptions, load-combination names and raw element ids from Grasshopper
 * inputs into the filter data and result keys behind Beaver result views, and maps result text
 * back to legend indices. Design checks are named by the Description text of the ULSOptions,
 * SLSOptions and FireOptions enums. GetCombinedDescriptions builds the valid list,
 * NormalizeDesignChecks collapses catch-all choices, and GetEnumPrefix sorts each entry into an
 * "All", "ULS", "SLS" or "FIRE" group. TryCreateViewFilter chains these steps with beam-id parsing
 * and load-combination lookup, and reports invalid design checks as collected messages rather than
 * exceptions. HandleReport and the legend-index helpers work from the analysed model, and the
 * class keeps no state between calls apart from its read-only code maps.
 */
using BeaverCore;
using BeaverCore.Misc;
using BeaverCore.Model;
using BeaverCore.Report.Properties;
using BeaverCore.Results;
using BeaverGrasshopper.Components.Report;
using BeaverGrasshopper.Components.Report.UI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace BeaverGrasshopper.Components.Utilities
{
    /// <summary>
    /// Shared optimization utility helpers used across Beaver components.
    /// </summary>
    public static class OptimizationUtilities
    {
        #region Design check options

        /// <summary>
        /// Retrieves a combined list of descriptions for all design options, prepends "All", and removes "None".
        /// </summary>
        public static List<string> GetCombinedDescriptions()
        {
            // Descriptions come in ULS, SLS, Fire order with "All" in front. Members without a
            // Description attribute contribute their enum name, and texts repeated across the
            // three enums are kept.
            List<string> descriptions = new[] { typeof(ULSOptions), typeof(SLSOptions), typeof(FireOptions) }
            .SelectMany(enumType => GetDescriptions(enumType))
            .Prepend("All")
            .ToList();

            // Only entries whose text is exactly "None" are dropped, so a None member carrying a
            // different Description would stay in the list.
            descriptions.RemoveAll(x => x == "None");
            return descriptions;
        }

        /// <summary>
        /// Determines the prefix associated with a design check description.
        /// </summary>
        public static string GetEnumPrefix(string description)
        {
            // "All" is answered before any lookup because it belongs to none of the three enums
            // and would otherwise reach the exception below.
            if (description == "All") return "All";

            var enumTypeToPrefix = new Dictionary<Type, string>
            {
                { typeof(SLSOptions), "SLS" },
                { typeof(ULSOptions), "ULS" },
                { typeof(FireOptions), "FIRE" }
            };

            // Types are tried in the dictionary's enumeration order, so a description shared by
            // several enums gets the prefix of the first one that contains it. The descriptions
            // are rebuilt through reflection on every call.
            foreach (var kvp in enumTypeToPrefix)
            {
                if (GetDescriptions(kvp.Key).Contains(description))
                {
                    return kvp.Value;
                }
            }

            // Reached for any text not produced by GetDescriptions, including differently cased or
            // padded copies, since Contains compares exactly.
            throw new Exception($"Description '{description}' does not match any known enum.");
        }

        /// <summary>
        /// Returns a list of descriptions for the specified enum type.
        /// If <paramref name="enumValue"/> is provided, only that value's description is returned.
        /// </summary>
        public static List<string> GetDescriptions(Type enumType, object enumValue = null)
        {
            // With no value given, every member of the enum is described; otherwise the list has
            // exactly one entry.
            var enumValues = enumValue is null
                ? Enum.GetValues(enumType).Cast<object>()
                : new[] { enumValue };

            return enumValues.Select(value =>
            {
                // GetField looks the member up by its name, so a value with no named member yields
                // null here and falls back to ToString below.
                var fieldInfo = enumType.GetField(value.ToString());
                var attribute = fieldInfo?.GetCustomAttribute<DescriptionAttribute>();
                return attribute?.Description ?? value.ToString();
            }).ToList();
        }

        /// <summary>
        /// Gets an enum value from its <see cref="DescriptionAttribute"/> description.
        /// </summary>
        public static T GetEnumValueFromDescription<T>(string description) where T : Enum
        {
            Type type = typeof(T);

            // Only attribute text is matched, exactly and case-sensitively. A member that
            // GetDescriptions lists under its bare name cannot be found here and leads to the
            // ArgumentException.
            foreach (var field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
            }

            throw new ArgumentException($"No value found for description: {description}", nameof(description));
        }

        /// <summary>
        /// Parses utilization type strings in <c>"TypeName|EnumValue"</c> format
        /// into typed tuples for downstream filtering logic.
        /// </summary>
        public static List<Tuple<UtilizationType, string>> ParseUtilizationTypes(IEnumerable<string> utilizationTypeStrings)
        {
            var parsed = new List<Tuple<UtilizationType, string>>();

            foreach (string input in utilizationTypeStrings)
            {
                // Only the part before the first '|' picks the UtilizationType. The whole original
                // string, not the part after the bar, is kept as the tuple's second item, so later
                // lookups must match the full description text.
                var parts = input.Split('|');
                // Strings whose first part does not parse are skipped without notice;
                // Enum.TryParse also accepts numeric text, so a leading number is taken as an enum
                // value.
                if (Enum.TryParse(parts[0], out UtilizationType utilizationTypeEnum))
                    parsed.Add(new Tuple<UtilizationType, string>(utilizationTypeEnum, input));
            }

            return parsed;
        }

        #endregion

        #region Result options

        /// <summary>
        /// Builds the <see cref="ResultOptions"/> needed for model-level result filtering
        /// from the parsed utilization types and the specific view filter configuration.
        /// </summary>
        public static ResultOptions BuildResultOptions(BeaverModel model, BeaverViewFilter viewFilter)
        {
            ResultOptions resultOptions = new ResultOptions();

            // Each parsed entry adds keys for the single load combination
            // viewFilter.loadCombIndex. Entries with a UtilizationType outside the four cases
            // below add nothing.
            var parsedUtilTypes = ParseUtilizationTypes(viewFilter.utilizationType);

            foreach (var (utype, desc) in parsedUtilTypes)
            {
                switch (utype)
                {
                    // UtilizationType.None selects every SLS, ULS and Fire option at once. The
                    // other three cases pass None for the two families they do not cover.
                    case UtilizationType.None:
                        resultOptions.AddKeys(
                            ref model,
                            new List<int> { viewFilter.loadCombIndex },
                            UtilizationType.None,
                            SLSOptions.All,
                            ULSOptions.All,
                            FireOptions.All);
                        break;
                    // desc is the full input string, so it has to equal a ULSOptions Description
                    // exactly or GetEnumValueFromDescription throws ArgumentException; the SLS and
                    // FIRE cases follow the same rule.
                    case UtilizationType.ULS:
                        resultOptions.AddKeys(
                            ref model,
                            new List<int> { viewFilter.loadCombIndex },
                            UtilizationType.ULS,
                            SLSOptions.None,
                            GetEnumValueFromDescription<ULSOptions>(desc),
                            FireOptions.None);
                        break;
                    case UtilizationType.SLS:
                        resultOptions.AddKeys(
                            ref model,
                            new List<int> { viewFilter.loadCombIndex },
                            UtilizationType.SLS,
                            GetEnumValueFromDescription<SLSOptions>(desc),
                            ULSOptions.None,
                            FireOptions.None);
                        break;
                    case UtilizationType.FIRE:
                        resultOptions.AddKeys(
                            ref model,
                            new List<int> { viewFilter.loadCombIndex },
                            UtilizationType.FIRE,
                            SLSOptions.None,
                            ULSOptions.None,
                            GetEnumValueFromDescription<FireOptions>(desc));
                        break;
                }
            }

            return resultOptions;
        }

        #endregion

        #region Design check normalization

        /// <summary>
        /// Normalizes a design-check list so that specific design checks produce
        /// a clean result set (e.g. "All" collapses everything, "ULS | All" removes
        /// individual ULS entries, etc.)
        /// </summary>
        public static void NormalizeDesignChecks(
            ref List<string> list,
            string parameterName,
            Action<GH_RuntimeMessageLevel, string> logMessage)
        {
            // Count > 1 leaves a lone "All" untouched and silent, while any other entries next to
            // it are discarded. Example: {"All", "ULS | Bending"} becomes {"All"} with one
            // warning.
            if (list.Contains("All") && list.Count > 1)
            {
                list = new List<string> { "All" };
                logMessage?.Invoke(GH_RuntimeMessageLevel.Warning, $"{parameterName}: If 'All' is selected, all design checks will be considered.");
            }
            else
            {
                // Handle curated comprehensive options
                if (list.Contains("ULS | All") && list.Count > 1)
                {
                    // Every entry containing "ULS" is removed, including the catch-all, which is
                    // then added back once at the end.
                    list.RemoveAll(match => match.Contains("ULS"));
                    // The catch-all goes back at the end, so entries of other families keep their
                    // order ahead of it. Example: {"ULS | Bending", "ULS | All", "SLS |
                    // Quasi-Permanent acc. to EC5 7.2"} becomes {"SLS | Quasi-Permanent acc. to
                    // EC5 7.2", "ULS | All"}.
                    list.Add("ULS | All");
                    logMessage?.Invoke(GH_RuntimeMessageLevel.Warning, $"{parameterName}: If 'ULS | All' is selected, all ULS design checks will be considered.");
                }
                // The three checks run in sequence on the already shortened list, so Count here
                // includes entries kept or re-added by the ULS step. Matching uses Contains, so
                // any entry with "SLS" anywhere in its text is removed.
                if (list.Contains("SLS | All") && list.Count > 1)
                {
                    list.RemoveAll(match => match.Contains("SLS"));
                    list.Add("SLS | All");
                    logMessage?.Invoke(GH_RuntimeMessageLevel.Warning, $"{parameterName}: If 'SLS | All' is selected, all SLS design checks will be considered.");
                }
                if (list.Contains("FIRE | All") && list.Count > 1)
                {
                    // Every entry containing "FIRE" is removed, including "FIRE | All" itself,
                    // which is then added back once.
                    list.RemoveAll(match => match.Contains("FIRE"));
                    list.Add("FIRE | All");
                    logMessage?.Invoke(GH_RuntimeMessageLevel.Warning, $"{parameterName}: If 'FIRE | All' is selected, all FIRE design checks will be considered.");
                }
            }
        }
        #endregion

        #region ULS / SLS options mapping

        /// <summary>
        /// Maps an integer code from the dropdown list to the corresponding <see cref="ULSOptions"/> enum.
        /// </summary>
        public static bool GetULSOptions(int code, out ULSOptions result)
        {
            // An unknown code returns false and leaves result at the enum default; the SLS and
            // Fire lookups below behave the same.
            return _ulsMap.TryGetValue(code, out result);
        }

        /// <summary>
        /// Maps an integer code from the dropdown list to the corresponding <see cref="SLSOptions"/> enum.
        /// </summary>
        public static bool GetSLSOptions(int code, out SLSOptions result)
        {
            return _slsMap.TryGetValue(code, out result);
        }

        /// <summary>
        /// Maps an integer code from the dropdown list to the corresponding <see cref="FireOptions"/> enum.
        /// </summary>
        public static bool GetFireOptions(int code, out FireOptions result)
        {
            return _fireMap.TryGetValue(code, out result);
        }

        /// <summary>
        /// Dropdown codes 0 to 9 select ULS checks, 10 to 12 the SLS checks and 13 to 22 the Fire
        /// checks. The ranges do not overlap, so each code belongs to exactly one of the three
        /// maps.
        /// </summary>
        private static readonly Dictionary<int, ULSOptions> _ulsMap = new()
        {
            {0, ULSOptions.Tension},
            {1, ULSOptions.Compression},
            {2, ULSOptions.Bending},
            {3, ULSOptions.Shear},
            {4, ULSOptions.Torsion},
            {5, ULSOptions.TensionAndBending},
            {6, ULSOptions.CompressionAndBending},
            {7, ULSOptions.CompressionAndBending_634bot},
            {8, ULSOptions.CompressionAndBending_634top},
            {9, ULSOptions.ShearAndTorsion}
        };

        private static readonly Dictionary<int, SLSOptions> _slsMap = new()
        {
            {10, SLSOptions.CharacteristicAccEc5},
            {11, SLSOptions.CharacteristicQuasiPermanentAccEc5},
            {12, SLSOptions.QuasiPermanentAccEc5}
        };

        /// <summary>
        /// Fire codes list the same checks in the same order as the ULS codes, offset by 13, so
        /// code 15 is Bending just as code 2 is.
        /// </summary>
        private static readonly Dictionary<int, FireOptions> _fireMap = new()
        {
            {13, FireOptions.Tension},
            {14, FireOptions.Compression},
            {15, FireOptions.Bending},
            {16, FireOptions.Shear},
            {17, FireOptions.Torsion},
            {18, FireOptions.TensionAndBending},
            {19, FireOptions.CompressionAndBending},
            {20, FireOptions.CompressionAndBending_634bot},
            {21, FireOptions.CompressionAndBending_634top},
            {22, FireOptions.ShearAndTorsion}
        };
        #endregion

        #region Report handling

        /// <summary>
        /// Generates the frame-result report string and, if requested, shows or
        /// updates a Eto report form.  Returns the report text.
        /// </summary>
        /// <param name="model">The fully analyzed Beaver model.</param>
        /// <param name="viewFilter">The view filter specifying load combination, frames, etc.</param>
        /// <param name="showTable">Whether to show the interactive report form.</param>
        /// <param name="getReportForm">Delegate to retrieve the current report form (may return null).</param>
        /// <param name="setReportForm">Delegate to store a new report form reference.</param>
        /// <returns>The text report string.</returns>
        public static string HandleReport(
            BeaverModel model,
            BeaverViewFilter viewFilter,
            bool showTable,
            Func<BeaverEtoReportForm> getReportForm,
            Action<BeaverEtoReportForm> setReportForm)
        {
            // The text report is produced on every call, whether or not the form is shown.
            var processor = new FrameResultProcessor(model, viewFilter);
            var frameResults = processor.Process();

            string report = FrameResultReportGenerator.GenerateTextReport(frameResults, true);

            if (!showTable) return report;

            // The form reference lives with the caller; this method only reads and writes it
            // through the two delegates.
            var reportForm = getReportForm.Invoke();

            // A new form is created when none exists or the earlier one was disposed; otherwise
            // the open form is reused and only refreshed below.
            if (reportForm is null || reportForm.IsDisposed)
            {
                reportForm = new BeaverEtoReportForm();
                // Clearing the stored reference on close makes the next call with showTable create
                // a fresh form instead of updating a closed one.
                reportForm.Closed += (s, e) => setReportForm.Invoke(null);
                reportForm.Show();
                setReportForm.Invoke(reportForm);
            }

            // New and reused forms receive the same frame results, so an open form shows the data
            // of the latest call.
            reportForm.UpdateReportFromFrameResults(frameResults, true);

            return report;
        }
        #endregion

        #region Failure criteria mapping

        /// <summary>
        /// Maps a UC failure criteria string (e.g. "Shear (EC5 6.1.7)") to the
        /// corresponding <see cref="ULSOptions"/> enum value.  Unknown or null
        /// criteria falls through to <see cref="ULSOptions.None"/>.
        /// </summary>
        public static ULSOptions MapFailureCriteriaToULSOption(string failureCriteria)
        {
            // Null, empty or whitespace-only criteria return None before any lookup.
            if (string.IsNullOrWhiteSpace(failureCriteria)) return ULSOptions.None;

            // The lowercased key still matches the mixed-case entries because the dictionary
            // ignores case, and the trim lets " shear (ec5 6.1.7) " resolve to ULSOptions.Shear.
            var key = failureCriteria.Trim().ToLowerInvariant();
            // The map is rebuilt on each call. Keys must match the whole criteria text, so a
            // string with extra words falls through to None.
            var map = new Dictionary<string, ULSOptions>(StringComparer.OrdinalIgnoreCase)
            {
                { "Tension (EC5 6.1.2)",                  ULSOptions.Tension },
                { "Compression (EC5 6.1.4)",              ULSOptions.Compression },
                { "Bending (EC5 6.1.6)",                  ULSOptions.Bending },
                { "Shear (EC5 6.1.7)",                    ULSOptions.Shear },
                { "Torsion (EC5 6.1.8)",                  ULSOptions.Torsion },
                { "Bending & Tension (EC5 6.2.3)",        ULSOptions.TensionAndBending },
                { "Bending & Compression (EC5 6.2.4)",    ULSOptions.CompressionAndBending },
                { "Bending & Compression B.YZ (EC5 6.3.2)", ULSOptions.CompressionAndBending_634bot },
                { "Bending & Compression B.LT (EC5 6.3.3)", ULSOptions.CompressionAndBending_634top },
                { "Shear or Torsion (STEP 1-8)",          ULSOptions.ShearAndTorsion }
            };

            return map.TryGetValue(key, out var result) ? result : ULSOptions.None;
        }

        /// <summary>
        /// Maps a UC failure criteria string to the corresponding <see cref="FireOptions"/> enum value.
        /// Unknown or null criteria falls through to <see cref="FireOptions.None"/>.
        /// </summary>
        public static FireOptions MapFailureCriteriaToFireOption(string failureCriteria)
        {
            if (string.IsNullOrWhiteSpace(failureCriteria)) return FireOptions.None;

            // Same trim and case-insensitive whole-text lookup as the ULS mapper, over the same
            // criteria texts.
            var key = failureCriteria.Trim().ToLowerInvariant();
            var map = new Dictionary<string, FireOptions>(StringComparer.OrdinalIgnoreCase)
            {
                { "Tension (EC5 6.1.2)",                  FireOptions.Tension },
                { "Compression (EC5 6.1.4)",              FireOptions.Compression },
                { "Bending (EC5 6.1.6)",                  FireOptions.Bending },
                { "Shear (EC5 6.1.7)",                    FireOptions.Shear },
                { "Torsion (EC5 6.1.8)",                  FireOptions.Torsion },
                { "Bending & Tension (EC5 6.2.3)",        FireOptions.TensionAndBending },
                { "Bending & Compression (EC5 6.2.4)",    FireOptions.CompressionAndBending },
                { "Bending & Compression B.YZ (EC5 6.3.2)", FireOptions.CompressionAndBending_634bot },
                { "Bending & Compression B.LT (EC5 6.3.3)", FireOptions.CompressionAndBending_634top },
                { "Shear or Torsion (STEP 1-8)",          FireOptions.ShearAndTorsion }
            };

            return map.TryGetValue(key, out var result) ? result : FireOptions.None;
        }

        /// <summary>
        /// Maps a UC failure criteria string to the corresponding <see cref="SLSOptions"/> enum value.
        /// Unknown or null criteria falls through to <see cref="SLSOptions.None"/>.
        /// </summary>
        public static SLSOptions MapFailureCriteriaToSLSOption(string failureCriteria)
        {
            if (string.IsNullOrWhiteSpace(failureCriteria)) return SLSOptions.None;

            var key = failureCriteria.Trim().ToLowerInvariant();
            // SLS criteria use the short labels "Inst.", "Fin." and "NetFin." including the
            // trailing dot, so "Inst" without it maps to None.
            var map = new Dictionary<string, SLSOptions>(StringComparer.OrdinalIgnoreCase)
            {
                { "Inst.",    SLSOptions.CharacteristicAccEc5 },
                { "Fin.",     SLSOptions.CharacteristicQuasiPermanentAccEc5 },
                { "NetFin.",  SLSOptions.QuasiPermanentAccEc5 }
            };

            return map.TryGetValue(key, out var result) ? result : SLSOptions.None;
        }

        /// <summary>
        /// Computes the critical legend index given the currently active design options
        /// and per-frame utilization breakdowns from the optimization process.
        /// For combined checks (e.g. Gov_623_ByBending) the controller's governing flag
        /// decides between the axial and the bending index.
        /// </summary>
        public static int ComputeCriticalLegendIndex(
            ULSOptions ulsOption,
            FireOptions fireOption,
            SLSOptions slsOption,
            Controller controller,
            Ratio ratio)
        {
            // SLS-only selection
            if (slsOption != SLSOptions.None)
                return slsOption == SLSOptions.CharacteristicAccEc5 ? 6 : 7;

            // Any SLS option wins over ULS and Fire: CharacteristicAccEc5 gives 6, and every other
            // non-None SLS value, All included, gives 7. When a ULS option is set, the Fire option
            // is ignored entirely.
            bool hasUls = ulsOption != ULSOptions.None;
            bool hasFire = fireOption != FireOptions.None;

            // With no option in any family, the fallback index 8 is returned. The same 8 comes
            // from the default branches for options without a case below.
            if (!hasUls && !hasFire)
                return 8;

            // ULS uses indices 0, 1 and 2 for axial, bending and general checks, and Fire shifts
            // the same trio to 3, 4 and 5. Example: FireOptions.Bending returns 4.
            int axialIdx   = hasUls ? 0 : 3;
            int bendingIdx = hasUls ? 1 : 4;
            int generalIdx = hasUls ? 2 : 5;

            // The bending ratio is read once and shared by every combined case, each of which
            // weighs it against tension or compression as the axial partner.
            string bendingStr = ratio.Bending;

            if (hasUls)
            {
                switch (ulsOption)
                {
                    case ULSOptions.Tension:
                    case ULSOptions.Compression:
                        return axialIdx;
                    case ULSOptions.Bending:
                        return bendingIdx;
                    case ULSOptions.Shear:
                    case ULSOptions.Torsion:
                    case ULSOptions.ShearAndTorsion:
                        return generalIdx;
                    case ULSOptions.TensionAndBending:
                        // For combined checks a non-null governing flag on the controller decides.
                        // Only when the flag is null do the ratio strings settle the pick.
                        return PickAxialOrBending(axialIdx, bendingIdx, controller.Gov_623_ByBending, bendingStr, ratio.Tension);
                    case ULSOptions.CompressionAndBending:
                        return PickAxialOrBending(axialIdx, bendingIdx, controller.Gov_624_ByBending, bendingStr, ratio.Compression);
                    // The two 634 variants read the Gov_632 and Gov_633 flags respectively and,
                    // like the 6.2.4 case, weigh bending against the compression ratio.
                    case ULSOptions.CompressionAndBending_634bot:
                        return PickAxialOrBending(axialIdx, bendingIdx, controller.Gov_632_ByBending, bendingStr, ratio.Compression);
                    case ULSOptions.CompressionAndBending_634top:
                        return PickAxialOrBending(axialIdx, bendingIdx, controller.Gov_633_ByBending, bendingStr, ratio.Compression);
                    default:
                        return 8;
                }
            }
            else
            {
                // The Fire branch mirrors the ULS one case for case, including which governing
                // flag each combined check reads, and differs only in using indices 3 to 5.
                switch (fireOption)
                {
                    case FireOptions.Tension:
                    case FireOptions.Compression:
                        return axialIdx;
                    case FireOptions.Bending:
                        return bendingIdx;
                    case FireOptions.Shear:
                    case FireOptions.Torsion:
                    case FireOptions.ShearAndTorsion:
                        return generalIdx;
                    case FireOptions.TensionAndBending:
                        return PickAxialOrBending(axialIdx, bendingIdx, controller.Gov_623_ByBending, bendingStr, ratio.Tension);
                    case FireOptions.CompressionAndBending:
                        return PickAxialOrBending(axialIdx, bendingIdx, controller.Gov_624_ByBending, bendingStr, ratio.Compression);
                    case FireOptions.CompressionAndBending_634bot:
                        return PickAxialOrBending(axialIdx, bendingIdx, controller.Gov_632_ByBending, bendingStr, ratio.Compression);
                    case FireOptions.CompressionAndBending_634top:
                        return PickAxialOrBending(axialIdx, bendingIdx, controller.Gov_633_ByBending, bendingStr, ratio.Compression);
                    default:
                        return 8;
                }
            }
        }

        /// <summary>
        /// Picks between the axial and bending legend indices based on governance flags.
        /// When govByBending is null, falls back to comparing string ratio values.
        /// </summary>
        private static int PickAxialOrBending(
            int axialIdx, int bendingIdx,
            bool? govByBending,
            string bendingRatio, string axialRatio)
        {
            // A set flag decides outright: true gives the bending index, false the axial one.
            if (govByBending.HasValue)
                return govByBending.Value ? bendingIdx : axialIdx;

            double bendingValue = ParseRatio(bendingRatio);
            double axialValue = ParseRatio(axialRatio);
            // Ties go to bending. Example: "0.84" against "0.60" gives bending, and when both
            // strings are unparseable both read 0 and bending still wins.
            return bendingValue >= axialValue ? bendingIdx : axialIdx;
        }

        /// <summary>
        /// Safely parses a string ratio value (e.g. "0.84") for comparison.
        /// Returns 0 if unparseable.
        /// </summary>
        private static double ParseRatio(string s)
        {
            // Null or blank text reads as 0, the same as text that parses in neither culture.
            if (string.IsNullOrWhiteSpace(s)) return 0;
            // Try the invariant culture first, then a comma-decimal culture as fallback.
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double v)) return v;
            // NumberStyles.Float allows no thousands separator, so "0,84" fails the invariant
            // parse and then reads as 0.84 here. A new CultureInfo is built for each fallback.
            if (double.TryParse(s, NumberStyles.Float, new CultureInfo("pt-BR"), out v)) return v;
            return 0;
        }

        #endregion

        #region View filter creation

        /// <summary>
        /// Creates the view filter data from model and user inputs (beam IDs, failure criteria,
        /// load combinations).
        /// </summary>
        /// <param name="model">The analyzed BeaverModel.</param>
        /// <param name="rawBeamIds">Raw beam IDs as objects (strings from user input, or num/str from expression).</param>
        /// <param name="designChecks">Design check descriptions (e.g. "Shear (EC5 6.1.7)").</param>
        /// <param name="selectedLoadCombination">The selected load combination name, or "All" for all.</param>
        /// <param name="validDescriptions">Set of valid design-check descriptions (from <see cref="GetCombinedDescriptions"/>).</param>
        /// <param name="result">Created filter data (null if creation failed).</param>
        /// <param name="runtimeMessage">Optional runtime message (warnings / tip).</param>
        /// <param name="runtimeMessageLevel">Severity level of <paramref name="runtimeMessage"/>.</param>
        /// <returns>True if creation succeeded; false otherwise.</returns>
        public static bool TryCreateViewFilter(
            BeaverModel model,
            List<object> rawBeamIds,
            List<string> designChecks,
            string selectedLoadCombination,
            IReadOnlyCollection<string> validDescriptions,
            out ViewFilterBuildResult result,
            out string runtimeMessage,
            out BeaverRuntimeMessageLevel runtimeMessageLevel)
        {
            // All three outputs are set first, so every return path, including the early failures,
            // leaves them defined.
            result = null;
            runtimeMessage = null;
            runtimeMessageLevel = BeaverRuntimeMessageLevel.Blank;

            // A null model is the only case that fails before messages are collected, and it
            // reports its error directly.
            if (model is null)
            {
                runtimeMessage = "Beaver Model is null.";
                runtimeMessageLevel = BeaverRuntimeMessageLevel.Error;
                return false;
            }

            // Warnings from id parsing and design-check normalisation pile up here as they arrive,
            // with Grasshopper levels converted to Beaver levels. They are merged into one message
            // and level at the end.
            List<(BeaverRuntimeMessageLevel Level, string Message)> collectedMessages = new();

            // Parse beam IDs
            List<string> beamIds = new();
            ParseBeamIdObjects(rawBeamIds, beamIds,
                (level, message) => collectedMessages.Add((ToBeaverRuntimeMessageLevel(level), message)));

            // With no usable ids, every timber frame's group is used, one entry per frame, so
            // frames sharing a group give repeated names.
            if (beamIds.Count == 0)
            {
                beamIds.AddRange(model.timberFrames.Values.Select(tf => tf.group));
            }

            // Normalize design checks
            List<string> copy = new(designChecks);
            // Normalisation works on a copy because it may replace or shrink the list, and the
            // caller's designChecks must stay as given.
            NormalizeDesignChecks(ref copy, "UType", (level, message) => collectedMessages.Add((ToBeaverRuntimeMessageLevel(level), message)));

            // Validate
            bool allValid = copy.All(description => validDescriptions.Contains(description));

            // Checks are validated before prefixes are derived, since GetEnumPrefix throws for
            // text that no enum describes. An empty list passes this test and goes on to build an
            // empty filter.
            if (!allValid)
            {
                // The error joins any earlier warnings and, as the highest level, decides the
                // reported severity; result stays null.
                collectedMessages.Add((BeaverRuntimeMessageLevel.Error, "Invalid value(s) in 'DesignCheck'. Please select valid options."));
                TryCollectRuntimeMessage(collectedMessages, out runtimeMessage, out runtimeMessageLevel);
                return false;
            }

            // Build prefixes
            List<string> designChecksPrefixes = copy
                .Select(GetEnumPrefix)
                .Distinct()
                .ToList();

            // Build load combinations
            List<Tuple<string, int>> allLoadCombinations = BuildLoadCaseCombinations(model, designChecksPrefixes, copy);

            // Resolve selected load combination
            int selectedDropdownValue = GetSelectedDropdownValue(selectedLoadCombination, allLoadCombinations);
            // The name is first found as a 1-based dropdown position, with 0 meaning All or no
            // match, then turned back into the list's name, then into the combination's own index.
            // Example: with ("ULS1", 0) and ("ULS2", 1), input " uls2 " gives position 2, name
            // "ULS2" and index 1, while an unknown name gives 0, "All" and -1.
            string derivedLoadCombination = GetSelectedLoadCombination(allLoadCombinations, selectedDropdownValue);
            // When no combinations were built, the derived name is the empty string and the index
            // -1, whatever name was asked for.
            int loadComboIndex = GetLoadComboIndex(derivedLoadCombination, allLoadCombinations);

            // The result carries the normalised checks, not the caller's originals, together with
            // the distinct prefixes and every resolved load-combination value.
            result = new ViewFilterBuildResult(
                beamIds,
                copy,
                designChecksPrefixes,
                allLoadCombinations,
                selectedDropdownValue,
                derivedLoadCombination,
                loadComboIndex);

            // Success still returns any collected warnings through the out parameters; the bool
            // reports only whether a filter was built.
            TryCollectRuntimeMessage(collectedMessages, out runtimeMessage, out runtimeMessageLevel);
            return true;
        }

        /// <summary>
        /// Parses a list of raw objects (strings, numbers) into string IDs (element names).
        /// </summary>
        public static void ParseBeamIdObjects(
            List<object> rawInput,
            List<string> output,
            Action<GH_RuntimeMessageLevel, string> logMessage = null)
        {
            // Items are handled one at a time and appended to output, which is not cleared first,
            // so the caller's list may already hold ids.
            foreach (var id in rawInput)
            {
                switch (id)
                {
                    // Strings are kept as given, without trimming. Blank strings fall through to
                    // the warning branch.
                    case string str when !string.IsNullOrWhiteSpace(str):
                        output.Add(str);
                        break;

                    case int intVal:
                        output.Add(intVal.ToString());
                        break;

                    // Whole-valued doubles become integer text, so 3.0 gives "3", while 3.5 gets
                    // the unsupported-type warning even though the type itself is handled.
                    case double dVal when dVal == Math.Floor(dVal):
                        output.Add(((int)dVal).ToString());
                        break;

                    case GH_String ghStr when !string.IsNullOrWhiteSpace(ghStr.Value):
                        output.Add(ghStr.Value);
                        break;

                    case GH_Integer ghInt:
                        output.Add(ghInt.Value.ToString());
                        break;

                    case GH_Number ghNum when ghNum.Value == Math.Floor(ghNum.Value):
                        output.Add(((int)ghNum.Value).ToString());
                        break;

                    default:
                        // Null items also land here and give a message with an empty type name.
                        // When logMessage is null, skipped items pass silently.
                        logMessage?.Invoke(GH_RuntimeMessageLevel.Warning, $"Unsupported Element Id type: {id?.GetType().Name}");
                        break;
                }
            }
        }

        /// <summary>
        /// Merges collected messages into one text and one level. Blank texts are dropped, the
        /// level is the most severe one present, and the texts are joined by newlines with errors
        /// first, then warnings, then the rest. Returns false with null text and Blank level when
        /// nothing is left, including for a null input.
        /// </summary>
        public static bool TryCollectRuntimeMessage(
            IEnumerable<(BeaverRuntimeMessageLevel Level, string Message)> runtimeMessages,
            out string runtimeMessage,
            out BeaverRuntimeMessageLevel runtimeMessageLevel)
        {
            List<(BeaverRuntimeMessageLevel Level, string Message)> messages = runtimeMessages?.Where(message => !string.IsNullOrWhiteSpace(message.Message)).ToList();

            if (messages is null || messages.Count == 0)
            {
                runtimeMessage = null;
                runtimeMessageLevel = BeaverRuntimeMessageLevel.Blank;
                return false;
            }

            // OrderByDescending is stable, so messages of equal level keep the order in which they
            // were collected.
            runtimeMessageLevel = messages
                .OrderByDescending(message => GetRuntimeMessagePriority(message.Level))
                .Select(message => message.Level)
                .First();

            // Distinct removes repeated texts after ordering and keeps the first copy, so a text
            // logged at two levels appears once, placed by its most severe level.
            runtimeMessage = string.Join(
                Environment.NewLine,
                messages
                    .OrderByDescending(message => GetRuntimeMessagePriority(message.Level))
                    .Select(message => message.Message)
                    .Distinct());

            return true;
        }

        /// <summary>
        /// Remark and Blank share priority 0, so when only those two occur the reported level is
        /// whichever came first.
        /// </summary>
        private static int GetRuntimeMessagePriority(BeaverRuntimeMessageLevel level)
        {
            return level switch
            {
                BeaverRuntimeMessageLevel.Error => 2,
                BeaverRuntimeMessageLevel.Warning => 1,
                _ => 0,
            };
        }

        /// <summary>
        /// Any Grasshopper level other than Error, Warning and Remark maps to Blank.
        /// </summary>
        private static BeaverRuntimeMessageLevel ToBeaverRuntimeMessageLevel(GH_RuntimeMessageLevel level)
        {
            return level switch
            {
                GH_RuntimeMessageLevel.Error => BeaverRuntimeMessageLevel.Error,
                GH_RuntimeMessageLevel.Warning => BeaverRuntimeMessageLevel.Warning,
                GH_RuntimeMessageLevel.Remark => BeaverRuntimeMessageLevel.Remark,
                _ => BeaverRuntimeMessageLevel.Blank,
            };
        }

        /// <summary>
        /// Appends combinations prefix by prefix in the order given, and nothing removes repeats,
        /// so the same combination can appear twice when selections overlap. FireComb is
        /// null-checked throughout, while ULSComb and SLSCombs are used directly.
        /// </summary>
        private static List<Tuple<string, int>> BuildLoadCaseCombinations(BeaverModel model, IReadOnlyCollection<string> designCheckPrefixes, IReadOnlyCollection<string> fullDesignChecks)
        {
            List<Tuple<string, int>> allLoadCombinations = new();

            foreach (var prefix in designCheckPrefixes)
            {
                switch (prefix)
                {
                    // When reached from TryCreateViewFilter, "All" is the only check left after
                    // normalisation, so this case never adds to combinations from the other cases.
                    case "All":
                        // For "All", include all combinations from ULS, SLS, and FIRE
                        allLoadCombinations.AddRange(model.ULSComb.GetCombinations());

                        if (model.FireComb is not null)
                            allLoadCombinations.AddRange(model.FireComb.GetCombinations());

                        foreach (var kvp in model.SLSCombs)
                            allLoadCombinations.AddRange(kvp.Value.GetCombinations(SLSOptions.All));
                        break;

                    case "SLS":
                        // Check if comprehensive "SLS | All" or curated SLS subcombinations are included
                        Dictionary<string, (SLSOptions option, string prefix)[]> specificSLSMappings = new()
                        {
                            { "SLS | Characteristic acc. to EC5 7.2", new[] { (SLSOptions.CharacteristicAccEc5, "SLS_Ch") } },
                            { "SLS | Characteristic/Quasi-Permanent acc. to EC5 7.2", new[] { (SLSOptions.CharacteristicQuasiPermanentAccEc5, "SLS_CQ") } },
                            { "SLS | Quasi-Permanent acc. to EC5 7.2", new[] { (SLSOptions.QuasiPermanentAccEc5, "SLS_Qp") } }
                        };

                        // SLS entries are picked from the full check list by their leading text,
                        // ignoring case, while the mapping lookup below needs the exact
                        // description.
                        var slsSelections = fullDesignChecks
                            .Where(description => description.StartsWith("SLS", StringComparison.OrdinalIgnoreCase))
                            .ToList();

                        foreach (var slsSelection in slsSelections)
                        {
                            // A known description adds only the combinations of its option whose
                            // names start with the listed prefix, such as "SLS_Ch" for the
                            // characteristic check. Any other SLS entry, "SLS | All" included,
                            // adds every combination from every SLS combination set.
                            if (specificSLSMappings.TryGetValue(slsSelection, out var mapping))
                            {
                                foreach (var (option, combinationPrefix) in mapping)
                                {
                                    foreach (var kvp in model.SLSCombs)
                                    {
                                        allLoadCombinations.AddRange(kvp.Value.GetCombinations(option)
                                            .Where(combination => combination.Item1.StartsWith(combinationPrefix)));
                                    }
                                }
                            }
                            else
                            {
                                foreach (var kvp in model.SLSCombs)
                                    allLoadCombinations.AddRange(kvp.Value.GetCombinations(SLSOptions.All));
                            }
                        }
                        break;

                    case "ULS":
                        allLoadCombinations.AddRange(model.ULSComb.GetCombinations());
                        break;

                    case "FIRE":
                        if (model.FireComb is not null)
                            allLoadCombinations.AddRange(model.FireComb.GetCombinations());
                        break;

                    default:
                        // Only "All", "SLS", "ULS" and "FIRE" are accepted, and GetEnumPrefix
                        // returns no other value, so this throws only for prefixes built
                        // elsewhere.
                        throw new Exception("'DesignCheck' input is wrong.");
                }
            }

            return allLoadCombinations;
        }

        /// <summary>
        /// The dropdown value is 1-based with 0 meaning "All", so a value of 2 reads
        /// combinations[1]. It must not exceed the list count, which holds when it comes from
        /// GetSelectedDropdownValue on the same list.
        /// </summary>
        private static string GetSelectedLoadCombination(IReadOnlyList<Tuple<string, int>> combinations, int selectedDropdownValue)
        {
            if (combinations.Count == 0)
                return string.Empty;

            return selectedDropdownValue <= 0
                ? "All"
                : combinations[selectedDropdownValue - 1].Item1;
        }

        /// <summary>
        /// Returns the matched combination's own stored index, not its list position, and takes the
        /// first match when names repeat. "All", blank and unknown names give -1.
        /// </summary>
        private static int GetLoadComboIndex(string selectedLoadCombo, IEnumerable<Tuple<string, int>> combinations)
        {
            if (string.IsNullOrWhiteSpace(selectedLoadCombo) ||
                NormalizeLoadCombination(selectedLoadCombo) == NormalizeLoadCombination("All"))
                return -1;

            string normalizedSelectedLoadCombo = NormalizeLoadCombination(selectedLoadCombo);
            Tuple<string, int> match = combinations.FirstOrDefault(combination =>
                NormalizeLoadCombination(combination.Item1) == normalizedSelectedLoadCombo);

            return match?.Item2 ?? -1;
        }

        /// <summary>
        /// Positions are 1-based so that 0 can stand for "All". A blank, "All" or unmatched name
        /// yields 0, and repeated names resolve to their first occurrence.
        /// </summary>
        private static int GetSelectedDropdownValue(string selectedLoadCombo, IReadOnlyList<Tuple<string, int>> combinations)
        {
            if (string.IsNullOrWhiteSpace(selectedLoadCombo) ||
                NormalizeLoadCombination(selectedLoadCombo) == NormalizeLoadCombination("All"))
                return 0;

            string normalizedSelectedLoadCombo = NormalizeLoadCombination(selectedLoadCombo);
            for (int i = 0; i < combinations.Count; i++)
            {
                if (NormalizeLoadCombination(combinations[i].Item1) == normalizedSelectedLoadCombo)
                    return i + 1;
            }

            return 0;
        }

        /// <summary>
        /// Lets name comparisons ignore case and runs of spaces or tabs, so "  ULS   1\t" becomes
        /// "uls 1". Blank input becomes the empty string.
        /// </summary>
        private static string NormalizeLoadCombination(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return string.Empty;

            return string.Join(" ", input.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Trim()
                .ToLowerInvariant();
        }

        #endregion

        #region Drawing geometry conversion helpers

        /// <summary>
        /// Rounds each float with Math.Round's default to-even rule, so 2.5 gives 2 and 3.5 gives
        /// 4, and forces width and height to at least 1. Example: (0.2, 0.4, 0.3, 0.2) becomes (0,
        /// 0, 1, 1), and negative sizes also become 1.
        /// </summary>
        public static Rectangle ToRect(this RectangleF rf)
        {
            int x = RoundI(rf.X), y = RoundI(rf.Y);
            int w = Math.Max(1, RoundI(rf.Width));
            int h = Math.Max(1, RoundI(rf.Height));
            return new Rectangle(x, y, w, h);
        }

        public static Point2d ToPoint2d(PointF p) => new Point2d(p.X, p.Y);
        /// <summary>
        /// RoundF keeps the float type and RoundI converts to int, both with the same to-even rule
        /// at midpoints.
        /// </summary>
        public static float RoundF(this float v) => (float)Math.Round(v);
        public static int RoundI(float v) => (int)Math.Round(v);

        /// <summary>
        /// Colours with alpha below 10 become fully opaque with the same RGB; alpha 10 and above is
        /// returned unchanged.
        /// </summary>
        public static Color OpaqueIfTooTransparent(this Color c)
        {
            if (c.A < 10)
                return Color.FromArgb(255, c.R, c.G, c.B);
            return c;
        }

        #endregion
    }
}
