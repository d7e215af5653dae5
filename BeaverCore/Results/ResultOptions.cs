using BeaverCore.Model;

namespace BeaverCore.Results
{
    /// <summary>
    /// The design checks and combination ids that results are read for: a key per pair of
    /// combination id and check. Id -1 stands for every combination of the model.
    /// </summary>
    [Serializable]
    public class ResultOptions
    {
        private readonly HashSet<string> keys = new HashSet<string>();

        /// <summary>
        /// Adds the keys of the given checks for the given ids. UtilizationType.None selects every
        /// check of every limit state; otherwise the option of that limit state is taken, All meaning
        /// each of its checks and None none of them.
        /// </summary>
        public void AddKeys(ref BeaverModel model, List<int> ids, UtilizationType type, SLSOptions sls, ULSOptions uls, FireOptions fire)
        {
            var checks = new List<Enum>();
            if (type == UtilizationType.None || type == UtilizationType.ULS) checks.AddRange(Expand(type == UtilizationType.None ? ULSOptions.All : uls));
            if (type == UtilizationType.None || type == UtilizationType.SLS) checks.AddRange(Expand(type == UtilizationType.None ? SLSOptions.All : sls));
            if (type == UtilizationType.None || type == UtilizationType.FIRE) checks.AddRange(Expand(type == UtilizationType.None ? FireOptions.All : fire));
            var allIds = model.ULSComb?.combinationMatrix.Keys
                .Concat(model.SLSCombs.Values.SelectMany(s => s.characteristicCombinationMatrix.Keys))
                .Concat(model.FireComb?.combinationMatrix.Keys ?? Enumerable.Empty<int>()) ?? Enumerable.Empty<int>();
            foreach (int id in ids.Contains(-1) ? allIds.Distinct().ToList() : ids)
                foreach (var check in checks)
                    keys.Add(Key(id, check));
        }

        public bool Contains(int id, Enum check) => keys.Contains(Key(id, check));

        private static string Key(int id, Enum check) => $"{id}:{check.GetType().Name}.{check}";

        private static IEnumerable<Enum> Expand<T>(T option) where T : Enum =>
            Convert.ToInt32(option) == 0 ? Enumerable.Empty<Enum>()
            : option.ToString() == "All" ? Enum.GetValues(typeof(T)).Cast<Enum>().Where(e => Convert.ToInt32(e) > 1)
            : new Enum[] { option };
    }
}
