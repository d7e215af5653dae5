// Stand-in for the analysis plug-in's model elements: a beam with the user data that other
// plug-ins attach to it.
namespace Karamba.Elements
{
    [Serializable]
    public class BuilderElement
    {
        public Dictionary<string, object> UserData { get; } = new Dictionary<string, object>();
    }

    [Serializable]
    public class BuilderElementStraightLine : BuilderElement { }
}
