/*
 * A component with collapsible menus under its box. Setup adds the menus when the attributes are
 * created; the attributes lay the menus out below the component, draw them and route a user's
 * mouse click to the widget under it.
 */
using System.Drawing;
using BeaverGrasshopper.Utility;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;

namespace BeaverGrasshopper.UI
{
    /// <summary>
    /// Subclasses build their menus in Setup; the base class owns the attributes that lay out, draw
    /// and route clicks to those menus.
    /// </summary>
    public abstract class GH_ExtendableComponent : GH_Component
    {
        protected GH_ExtendableComponent(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory) { }

        protected abstract void Setup(GH_ExtendableComponentAttributes attr);

        /// <summary>Runs once the menus exist.</summary>
        protected virtual void OnComponentLoaded() { }

        /// <summary>
        /// The new attributes are assigned to m_attributes before Setup runs, so the menus go onto
        /// the instance Grasshopper actually uses. OnComponentLoaded then runs after Setup, when
        /// the menus already exist and their controls can be read or set.
        /// </summary>
        public override void CreateAttributes()
        {
            var attributes = new GH_ExtendableComponentAttributes(this);
            m_attributes = attributes;
            Setup(attributes);
            OnComponentLoaded();
        }
    }

    public class GH_ExtendableComponentAttributes : GH_ComponentAttributes
    {
        /// <summary>
        /// Menus are stacked below the box in the order they were added.
        /// </summary>
        private readonly List<GH_CollapsibleMenu> menus = new List<GH_CollapsibleMenu>();
        /// <summary>
        /// This is the box as the base layout computed it, without the menus. Render needs it
        /// because Bounds is widened to cover the menus.
        /// </summary>
        private RectangleF componentBounds;

        public GH_ExtendableComponentAttributes(GH_Component owner) : base(owner) { }

        public void AddMenu(GH_CollapsibleMenu menu) => menus.Add(menu);

        /// <summary>
        /// After the base layout, each menu is placed under the previous one with a 2 px gap, and
        /// Bounds grows to cover them all, so clicks on the menus reach this object. For example,
        /// with the box ending at y 100 and one menu 20 high, the menu spans 102 to 122 and the
        /// height runs down to 124.
        /// </summary>
        protected override void Layout()
        {
            base.Layout();
            componentBounds = Bounds;
            float y = Bounds.Bottom + 2;
            foreach (var menu in menus)
            {
                menu.Layout(new RectangleF(Bounds.X, y, Bounds.Width, 0));
                y = menu.Bounds.Bottom + 2;
            }
            Bounds = new RectangleF(Bounds.X, Bounds.Y, Bounds.Width, y - Bounds.Y);
        }

        /// <summary>
        /// The component-only bounds are swapped in so the base draws the box at its own size, then
        /// restored. The menus are drawn on both channels, because an open drop-down list draws on
        /// the overlay.
        /// </summary>
        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            var fullBounds = Bounds;
            Bounds = componentBounds;
            base.Render(canvas, graphics, channel);
            Bounds = fullBounds;
            var args = new WidgetRenderArgs(canvas, channel == GH_CanvasChannel.Overlay ? WidgetChannel.Overlay : WidgetChannel.Object);
            foreach (var menu in menus) menu.Render(graphics, args);
        }

        /// <summary>
        /// The first menu that takes the click ends the search. The layout is expired because
        /// expanding, collapsing or opening changes sizes, and the canvas is refreshed to show the
        /// change. Clicks that no menu takes go to the base behaviour.
        /// </summary>
        public override GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            foreach (var menu in menus)
            {
                if (!menu.RespondToMouseDown(e.CanvasLocation)) continue;
                ExpireLayout();
                sender.Refresh();
                return GH_ObjectResponse.Handled;
            }
            return base.RespondToMouseDown(sender, e);
        }
    }
}
