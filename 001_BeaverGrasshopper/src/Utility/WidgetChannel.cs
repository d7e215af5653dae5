/*
 * The canvas pass a menu widget draws in: with the component, or above everything (an open dropdown).
 */
namespace BeaverGrasshopper.Utility
{
    public enum WidgetChannel
    {
        Object,
        Overlay
    }
}
