/*
 * Groups the view-filter inputs and selections into get-only properties, and builds one
 * BeaverViewFilter from the beam ids, design checks and selected load combination when it is
 * constructed.
 */
using System;
using System.Collections.Generic;
using BeaverCore.Model;

namespace BeaverGrasshopper.Components.Utilities
{
    public sealed class ViewFilterBuildResult
    {
        /// <summary>
        /// No argument is checked for null, and each is stored as given.
        /// </summary>
        public ViewFilterBuildResult(List<string> beamIds, List<string> designChecks, List<string> designCheckPrefixes, List<Tuple<string, int>> combinations, int selectedDropdownValue, string selectedLoadCombination, int selectedLoadCombinationIndex)
        {
            BeamIds = beamIds;
            DesignChecks = designChecks;
            DesignCheckPrefixes = designCheckPrefixes;
            Combinations = combinations;
            SelectedDropdownValue = selectedDropdownValue;
            SelectedLoadCombination = selectedLoadCombination;
            SelectedLoadCombinationIndex = selectedLoadCombinationIndex;
            // The filter is built only here. DesignCheckPrefixes, Combinations and
            // SelectedDropdownValue are kept on this object but are not passed to it.
            ViewFilter = new BeaverViewFilter(beamIds, designChecks, selectedLoadCombination, selectedLoadCombinationIndex);
        }

        public List<string> BeamIds { get; }

        public List<string> DesignChecks { get; }

        public List<string> DesignCheckPrefixes { get; }

        public List<Tuple<string, int>> Combinations { get; }

        public int SelectedDropdownValue { get; }

        public string SelectedLoadCombination { get; }

        public int SelectedLoadCombinationIndex { get; }

        public BeaverViewFilter ViewFilter { get; }
    }
}
