// Stand-in for the CAD host's UI helpers: icons are read from the calling assembly's resources.
using System.Drawing;
using System.Reflection;

namespace Rhino.UI
{
    public static class DrawingUtilities
    {
        /// <summary>Loads an icon from an embedded resource of the calling assembly; null when there is none.</summary>
        public static Icon LoadIconWithScaleDown(string iconName, int sizeDesired)
        {
            using var stream = Assembly.GetCallingAssembly().GetManifestResourceStream(iconName);
            if (stream == null) return null;
            using var bitmap = new Bitmap(new Bitmap(stream), sizeDesired, sizeDesired);
            return Icon.FromHandle(bitmap.GetHicon());
        }
    }
}
