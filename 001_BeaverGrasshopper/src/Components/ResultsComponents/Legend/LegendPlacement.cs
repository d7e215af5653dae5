/*
 * Where a legend sits in a viewport: the side (in the order of BeaverConstants.POSITION_OPTIONS)
 * and its alignment along that side (left/top, center, right/bottom).
 */
namespace BeaverGrasshopper.Components.ResultsComponents.Legend
{
    public enum LegendPosition
    {
        Top,
        Bottom,
        Left,
        Right
    }

    public enum LegendAlignment
    {
        Left,
        Center,
        Right
    }
}
