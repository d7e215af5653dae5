// Stand-in for the CAD host's document: only what the project's files reach.
namespace Rhino
{
    public class RhinoDoc
    {
        public static RhinoDoc ActiveDoc { get; } = new RhinoDoc();

        public Display.ViewTable Views { get; } = new Display.ViewTable();
    }
}
