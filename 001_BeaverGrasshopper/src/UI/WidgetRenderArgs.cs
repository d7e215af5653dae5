/*
 * Bundles the Grasshopper canvas being drawn on with a WidgetChannel value into one argument. Both
 * are fixed at construction, and only this class can set them.
 */
using BeaverGrasshopper.Utility;
using Eto.Drawing;
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;

namespace BeaverGrasshopper.UI
{
    public class WidgetRenderArgs
    {
        public GH_Canvas Canvas {  get; private set; }

        public WidgetChannel Channel {  get; private set; }

        public WidgetRenderArgs(GH_Canvas canvas, WidgetChannel channel)
        {
            this.Canvas = canvas; this.Channel = channel;
        }
    }
}
