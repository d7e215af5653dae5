using System.Globalization;
using BeaverCore.Model;
using BeaverCore.Results;

namespace BeaverCore.Actions
{
    /// <summary>
    /// EN 1990 6.4.3.2 (6.10): γG P, and for each variable action as the leading one
    /// γG P + γQ Q1 + Σ γQ ψ0 Qi. The permanent combination alone is kept because its kmod is the
    /// lowest. Factors are listed in the order of loadCases.
    /// </summary>
    [Serializable]
    public class ULSCombinations
    {
        public List<string> loadCases;
        public int SC;
        public bool calculated;
        public Dictionary<int, double[]> combinationMatrix = new Dictionary<int, double[]>();
        public string[] durations;

        public ULSCombinations(List<string> loadCases, Settings settings, int sc, int firstId)
        {
            this.loadCases = loadCases;
            SC = sc;
            durations = loadCases.Select(lc => settings.factors.duration[Utils.LoadTypeIndex(lc)]).ToArray();
            var f = settings.factors;
            if (loadCases.Contains("P"))
                combinationMatrix[firstId++] = loadCases.Select(lc => lc == "P" ? f.γG : 0).ToArray();
            foreach (string leading in loadCases.Where(lc => lc != "P"))
                combinationMatrix[firstId++] = loadCases.Select(lc =>
                    lc == "P" ? f.γG : lc == leading ? f.γQ : f.γQ * f.phi0[Utils.LoadTypeIndex(lc)]).ToArray();
            calculated = true;
        }

        public List<Tuple<string, int>> GetCombinations() => Combination.List("ULS", loadCases, combinationMatrix);

        /// <summary>
        /// The shortest load duration among the actions of a combination (EC5 3.1.3(2)).
        /// </summary>
        public string Duration(int id) => Combination.ShortestDuration(loadCases, durations, combinationMatrix[id]);
    }

    /// <summary>
    /// EN 1990 6.4.3.3 (6.11b), fire as accidental situation: P + ψ1 Q1 + Σ ψ2 Qi for each leading
    /// variable action; P alone when there is none.
    /// </summary>
    [Serializable]
    public class FireCombinations
    {
        public List<string> loadCases;
        public bool calculated;
        public Dictionary<int, double[]> combinationMatrix = new Dictionary<int, double[]>();

        public FireCombinations(List<string> loadCases, Settings settings, int firstId)
        {
            this.loadCases = loadCases;
            var f = settings.factors;
            var variables = loadCases.Where(lc => lc != "P").ToList();
            if (variables.Count == 0)
                combinationMatrix[firstId++] = loadCases.Select(lc => 1.0).ToArray();
            foreach (string leading in variables)
                combinationMatrix[firstId++] = loadCases.Select(lc =>
                    lc == "P" ? 1 : lc == leading ? f.phi1[Utils.LoadTypeIndex(lc)] : f.phi2[Utils.LoadTypeIndex(lc)]).ToArray();
            calculated = true;
        }

        public List<Tuple<string, int>> GetCombinations() => Combination.List("FIRE", loadCases, combinationMatrix);
    }

    /// <summary>
    /// SLS combinations of EC5 2.2.3 for one material: per leading variable action one id with
    /// three factor sets. Characteristic (w_inst): P + Q1 + Σ ψ0 Qi. Characteristic/quasi-permanent
    /// (w_fin): P (1 + kdef) + Q1 (1 + ψ2 kdef) + Σ Qi (ψ0 + ψ2 kdef). Quasi-permanent (w_net,fin):
    /// (P + Σ ψ2 Qi)(1 + kdef).
    /// </summary>
    [Serializable]
    public class SLSCombinations
    {
        public List<string> LoadCases;
        public int SC;
        public bool calculated;
        public double kdef;
        public Dictionary<int, double[]> characteristicCombinationMatrix = new Dictionary<int, double[]>();
        public Dictionary<int, double[]> cqpCombinationMatrix = new Dictionary<int, double[]>();
        public Dictionary<int, double[]> qpCombinationMatrix = new Dictionary<int, double[]>();

        public SLSCombinations(List<string> loadCases, Settings settings, int sc, double kdef, int firstId)
        {
            LoadCases = loadCases;
            SC = sc;
            this.kdef = kdef;
            var f = settings.factors;
            double Psi0(string lc) => lc == "P" ? 1 : f.phi0[Utils.LoadTypeIndex(lc)];
            double Psi2(string lc) => lc == "P" ? 1 : f.phi2[Utils.LoadTypeIndex(lc)];
            var variables = loadCases.Where(lc => lc != "P").ToList();
            var leadings = variables.Count == 0 ? new List<string> { "P" } : variables;
            foreach (string leading in leadings)
            {
                characteristicCombinationMatrix[firstId] = loadCases.Select(lc => lc == leading ? 1 : Psi0(lc)).ToArray();
                cqpCombinationMatrix[firstId] = loadCases.Select(lc => lc == leading ? 1 + Psi2(lc) * kdef : Psi0(lc) + Psi2(lc) * kdef).ToArray();
                qpCombinationMatrix[firstId] = loadCases.Select(lc => Psi2(lc) * (1 + kdef)).ToArray();
                firstId++;
            }
            calculated = true;
        }

        public List<Tuple<string, int>> GetCombinations(SLSOptions option)
        {
            var list = new List<Tuple<string, int>>();
            if (option == SLSOptions.All || option == SLSOptions.CharacteristicAccEc5)
                list.AddRange(Combination.List("SLS_Ch", LoadCases, characteristicCombinationMatrix));
            if (option == SLSOptions.All || option == SLSOptions.CharacteristicQuasiPermanentAccEc5)
                list.AddRange(Combination.List("SLS_CQ", LoadCases, cqpCombinationMatrix));
            if (option == SLSOptions.All || option == SLSOptions.QuasiPermanentAccEc5)
                list.AddRange(Combination.List("SLS_Qp", LoadCases, qpCombinationMatrix));
            return list;
        }
    }

    internal static class Combination
    {
        /// <summary>
        /// "NAME = 1.350P + 1.500QA + 0.900W", in id order; load cases with a zero factor are left out.
        /// </summary>
        public static List<Tuple<string, int>> List(string name, List<string> loadCases, Dictionary<int, double[]> matrix) =>
            matrix.OrderBy(kv => kv.Key).Select(kv => Tuple.Create(
                name + " = " + string.Join(" + ", loadCases.Select((lc, i) => (lc, factor: kv.Value[i]))
                    .Where(t => t.factor != 0)
                    .Select(t => t.factor.ToString("0.000", CultureInfo.InvariantCulture) + t.lc)),
                kv.Key)).ToList();

        public static string ShortestDuration(List<string> loadCases, string[] durations, double[] factors) =>
            loadCases.Select((lc, i) => (duration: durations[i], factor: factors[i]))
                .Where(t => t.factor != 0)
                .Select(t => t.duration)
                .OrderBy(d => Array.IndexOf(Utils.Durations, d))
                .LastOrDefault() ?? "perm";
    }
}
