// Stand-in for the visual-programming host's font server.
using System.Drawing;

namespace Grasshopper.Kernel
{
    public static class GH_FontServer
    {
        public static Font StandardAdjusted { get; } = new Font(FontFamily.GenericSansSerif, 8f);
        public static Font LargeAdjusted { get; } = new Font(FontFamily.GenericSansSerif, 10f);
    }
}
