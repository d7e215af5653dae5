using BeaverCore.Actions;
using BeaverCore.CrossSection;
using BeaverCore.Frame;
using BeaverCore.Materials;
using BeaverCore.Results;

namespace BeaverCore.Model
{
    /// <summary>
    /// The frames of a structure with their materials, sections and EN 1990 load combinations.
    /// Combination ids run on from ULS to SLS to FIRE, so each id is unique in the model.
    /// </summary>
    [Serializable]
    public class BeaverModel
    {
        public Dictionary<int, TimberFrame> timberFrames = new Dictionary<int, TimberFrame>();
        public Dictionary<int, Material> materials = new Dictionary<int, Material>();
        public Dictionary<int, CroSec> crosSecs = new Dictionary<int, CroSec>();
        public ULSCombinations ULSComb;
        public Dictionary<int, SLSCombinations> SLSCombs = new Dictionary<int, SLSCombinations>();
        public FireCombinations FireComb;
        public int MaterialId;
        public Settings settings = new Settings();

        public BeaverModel() { }

        /// <summary>
        /// A model of these frames: their load cases, combined for the worst service class of the
        /// frames, with fire combinations when a frame has a fire exposure time.
        /// </summary>
        public BeaverModel(List<TimberFrame> frames, Settings settings)
        {
            this.settings = settings;
            for (int i = 0; i < frames.Count; i++) timberFrames[i] = frames[i];
            foreach (var croSec in frames.Select(f => f.croSec).Distinct()) crosSecs[crosSecs.Count] = croSec;
            foreach (var material in crosSecs.Values.Select(c => c.material).Distinct()) materials[materials.Count] = material;
            var loadCases = frames.SelectMany(f => f.TimberPointsMap.Values).SelectMany(p => p.Forces)
                .Select(f => f.loadcase).Distinct().OrderBy(Utils.LoadTypeIndex).ToList();
            GenerateCombinations(loadCases, frames.Max(f => f.ServiceClass), frames.Any(f => f.FireExposureTime > 0));
        }

        /// <summary>
        /// The combinations of these load cases for one service class, with one SLS set under MaterialId.
        /// </summary>
        public static BeaverModel GenerateCombinationsForWorstServiceClass(List<string> loadCaseTypes, Settings settings, int maxServiceClass)
        {
            var model = new BeaverModel { settings = settings };
            model.GenerateCombinations(loadCaseTypes, maxServiceClass, true);
            return model;
        }

        /// <summary>
        /// Runs the EC5 checks of every frame for the model's combinations.
        /// </summary>
        public void CalculateModel(ref ResultOptions options)
        {
            foreach (var frame in timberFrames.Values)
                frame.Calculate(this);
        }

        private void GenerateCombinations(List<string> loadCases, int serviceClass, bool fire)
        {
            ULSComb = new ULSCombinations(loadCases, settings, serviceClass, 0);
            int nextId = ULSComb.combinationMatrix.Count;
            var materialIds = materials.Count > 0 ? materials.Keys.ToList() : new List<int> { MaterialId };
            MaterialId = materialIds[0];
            foreach (int id in materialIds)
                SLSCombs[id] = new SLSCombinations(loadCases, settings, serviceClass, Material.Kdef(serviceClass), nextId);
            nextId += SLSCombs[MaterialId].characteristicCombinationMatrix.Count;
            FireComb = fire ? new FireCombinations(loadCases, settings, nextId) : null;
        }
    }
}
