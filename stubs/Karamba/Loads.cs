// Stand-in for the analysis plug-in's loads: a load belongs to a named load case, and a load-case
// combination holds its rules as text ("NAME = factor*case + ...").
namespace Karamba.Loads
{
    [Serializable]
    public class Load
    {
        public Load(string lcName) { LcName = lcName; }

        public string LcName { get; set; }

        public Dictionary<string, object> UserData { get; } = new Dictionary<string, object>();
    }

    [Serializable]
    public class BuilderLoadCaseCombination : Load
    {
        public BuilderLoadCaseCombination(List<string> rules) : base(null) { this.rules = rules; }

        public List<string> rules;
    }
}
