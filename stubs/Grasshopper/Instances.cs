// Stand-in for the visual-programming host's application state: the component server that loads
// plug-in assemblies.
namespace Grasshopper
{
    public static class Instances
    {
        public static Kernel.GH_ComponentServer ComponentServer { get; } = new Kernel.GH_ComponentServer();

        /// <summary>The canvas that shows the active document; its components' previews draw in the CAD host's views.</summary>
        public static GUI.Canvas.GH_Canvas ActiveCanvas { get; } = new GUI.Canvas.GH_Canvas();

        static Instances()
        {
            Rhino.UI.EtoExtensions.StartEto();
            new PreviewConduit { Enabled = true };
        }

        private class PreviewConduit : Rhino.Display.DisplayConduit
        {
            protected override void PostDrawObjects(Rhino.Display.DrawEventArgs e)
            {
                var args = new PreviewArgs { Viewport = e.Viewport, Display = e.Display };
                foreach (var component in ActiveCanvas.Document?.Objects.OfType<Kernel.GH_Component>() ?? Enumerable.Empty<Kernel.GH_Component>())
                    component.DrawViewportWires(args);
            }
        }

        private class PreviewArgs : Kernel.IGH_PreviewArgs
        {
            public Rhino.Display.RhinoViewport Viewport { get; set; }
            public Rhino.Display.DisplayPipeline Display { get; set; }
        }
    }
}
