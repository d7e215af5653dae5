namespace BeaverCore.Model
{
    /// <summary>
    /// What the result components show: element ids (group names or element numbers), design-check
    /// descriptions, and one load combination by name and id (-1 for all).
    /// </summary>
    [Serializable]
    public class BeaverViewFilter
    {
        public List<string> beamIds = new List<string>();
        public List<string> utilizationType = new List<string> { "All" };
        public string loadCombination = "All";
        public int loadCombIndex = -1;

        public BeaverViewFilter() { }

        public BeaverViewFilter(List<string> beamIds, List<string> designChecks, string selectedLoadCombination, int selectedLoadCombinationIndex)
        {
            this.beamIds = beamIds;
            utilizationType = designChecks;
            loadCombination = selectedLoadCombination;
            loadCombIndex = selectedLoadCombinationIndex;
        }
    }
}
