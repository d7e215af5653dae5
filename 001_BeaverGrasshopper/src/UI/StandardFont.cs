/*
 * Returns the Grasshopper font server's adjusted standard and large fonts, so all UI code draws
 * with the same fonts.
 */
using System.Drawing;
using Grasshopper.Kernel;

namespace BeaverGrasshopper.UI
{
    public class StandardFont
    {
        public static Font font()
        {
            return GH_FontServer.StandardAdjusted;
        }

        public static Font largeFont()
        {
            return GH_FontServer.LargeAdjusted;
        }
    }
}
