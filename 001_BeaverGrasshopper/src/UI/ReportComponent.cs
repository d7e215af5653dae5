/*
 * Adds a clickable button strip under a Grasshopper component and, for the report component, draws
 * a translucent funnel from the component to the open report window. ReportComponent installs
 * ReportCustomAttributes, whose Layout makes the component 22 pixels taller and puts the button in
 * that new strip. A left mouse down on the button shows it pressed and calls OnButtonActivate,
 * which by default recomputes the component. Mouse up restores the look, sets Active and raises
 * ButtonPressed. On the Overlay channel, if the static ShowPrismOverlay flag is set and
 * CurrentReportForm is open, four gradient faces join the window's outline, mapped to canvas
 * coordinates, to the component's bounds.
 */
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Special;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BeaverGrasshopper.UI;

public abstract class ReportComponent : GH_Component
{
    public ReportComponent(string name, string nickname, string description, string category, string subCategory) : base(name, nickname, description, category, subCategory) { }

    protected abstract override void RegisterInputParams(GH_InputParamManager pManager);

    protected abstract override void RegisterOutputParams(GH_OutputParamManager pManager);

    /// <summary>
    /// Runs on mouse down over the button; ExpireSolution(true) expires the component and asks for
    /// a new solution, and subclasses may override this.
    /// </summary>
    public virtual void OnButtonActivate(object sender, EventArgs e) => ExpireSolution(true);

    public override void CreateAttributes() => m_attributes = new ReportCustomAttributes(this, "Show Report");

    public abstract override Guid ComponentGuid { get; }
}

public class ReportCustomAttributes : GH_ComponentAttributes
{
    /// <summary>
    /// Backing text for DisplayText; a null or empty value makes the button read "Activate".
    /// </summary>
    string _text;
    /// <summary>
    /// Pressed picks the palette: black when released, grey while the mouse is held on the button.
    /// </summary>
    public bool Pressed { get; set; }
    public bool Active { get; set; }

    public string DisplayText
    {
        get => !string.IsNullOrEmpty(_text) ? _text : "Activate";
        set => _text = value;
    }

    /// <summary>
    /// Canvas-space button rectangle, rebuilt on every Layout and hit-tested by both mouse
    /// handlers.
    /// </summary>
    private Rectangle ButtonBounds { get; set; }

    /// <summary>
    /// Raised on mouse up over the button, after OnButtonActivate has already run at mouse down.
    /// </summary>
    public event EventHandler ButtonPressed;

    public ReportCustomAttributes(GH_Component owner, string displayText) : base(owner)
    {
        Pressed = false;
        Active = false;
        DisplayText = displayText;
    }

    /// <summary>
    /// For base bounds of height 60 at Y=100 this gives height 82, a strip from Y=160 to 182, and a
    /// button from Y=162 with height 18 and width reduced by 4.
    /// </summary>
    protected override void Layout()
    {
        base.Layout();
        var newBounds = GH_Convert.ToRectangle(Bounds);
        newBounds.Height += 22;
        var newButtonBounds = newBounds;
        newButtonBounds.Y = newButtonBounds.Bottom - 22;
        newButtonBounds.Height = 22;
        newButtonBounds.Inflate(-2, -2);
        Bounds = newBounds;
        ButtonBounds = newButtonBounds;
    }

    protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
    {
        // Set before base.Render so the component body and the button are both anti-aliased.
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

        base.Render(canvas, graphics, channel);

        if (channel == GH_CanvasChannel.Objects)
        {
            // The same rectangle is used for the box and the text area; the capsule is disposed
            // straight after drawing.
            var btn = GH_Capsule.CreateTextCapsule(ButtonBounds, ButtonBounds, !Pressed ? GH_Palette.Black : GH_Palette.Grey, DisplayText, 2, 0);
            btn.Render(graphics, Selected, Owner.Locked, false);
            btn.Dispose();
        }

        if (channel == GH_CanvasChannel.Overlay)
        {
            // The funnel is drawn only while panning or idle, and skipped in the canvas's other
            // drawing modes.
            if (canvas.DrawingMode == GH_CanvasMode.Pan || canvas.DrawingMode == GH_CanvasMode.Standard)
            {
                DrawTrapezoidalPrism(canvas, graphics);
            }
        }
    }

    private void DrawTrapezoidalPrism(GH_Canvas canvas, Graphics graphics)
    {
        if (!Components.ResultsComponents.Comp_BeaverReport.ShowPrismOverlay)
        {
            return;
        }
        if (Owner is not Components.ResultsComponents.Comp_BeaverReport)
        {
            return;
        }
        var reportForm = Components.ResultsComponents.Comp_BeaverReport.CurrentReportForm;

        // Check if reportForm is null or disposed
        if (reportForm == null || reportForm.IsDisposed)
        {
            return;
        }
        // Use the bounds of the form, shrunk slightly
        Eto.Drawing.Rectangle formBounds = reportForm.Bounds;
        // Eto and System.Drawing rectangles are separate types, so the screen bounds are copied
        // field by field. Inflate(-5, -5) moves each edge 5 pixels inward, so an 800 by 600 window
        // becomes 790 by 590.
        System.Drawing.Rectangle prismBounds = new System.Drawing.Rectangle(formBounds.X, formBounds.Y, formBounds.Width, formBounds.Height);
        prismBounds.Inflate(-5, -5);

        // Convert screen coordinates to canvas client coordinates
        Rectangle clientBounds = canvas.RectangleToClient(prismBounds);

        // Unproject the client rectangle to canvas coordinates
        RectangleF viewportBounds = canvas.Viewport.UnprojectRectangle(clientBounds);

        // Bounds already includes the 22-pixel button strip that Layout added.
        System.Drawing.RectangleF capsuleBounds = Bounds;

        // Define the eight corner points of the parallelepiped
        PointF B1 = new PointF(viewportBounds.Left, viewportBounds.Top);        // Frame 1 Top-Left
        PointF B2 = new PointF(viewportBounds.Right, viewportBounds.Top);       // Frame 1 Top-Right
        PointF B3 = new PointF(viewportBounds.Left, viewportBounds.Bottom);     // Frame 1 Bottom-Left
        PointF B4 = new PointF(viewportBounds.Right, viewportBounds.Bottom);    // Frame 1 Bottom-Right

        PointF F1 = new PointF(capsuleBounds.Left, capsuleBounds.Top);          // Frame 2 Top-Left
        PointF F2 = new PointF(capsuleBounds.Right, capsuleBounds.Top);         // Frame 2 Top-Right
        PointF F3 = new PointF(capsuleBounds.Left, capsuleBounds.Bottom);       // Frame 2 Bottom-Left
        PointF F4 = new PointF(capsuleBounds.Right, capsuleBounds.Bottom);      // Frame 2 Bottom-Right

        // Define colors for gradients
        System.Drawing.Color startColor = System.Drawing.Color.FromArgb(200, 240, 240, 240); // Semi-transparent light gray
        System.Drawing.Color endColor = System.Drawing.Color.Transparent;  // Fully transparent

        // Draw the four visible side faces with gradients

        // Side Face 1: Top Side (B1, B2, F1, F2)
        FillFacet(graphics, startColor, endColor, B1, B2, F1, F2);

        // Side Face 2: Right Side (B2, B4, F2, F4)
        FillFacet(graphics, startColor, endColor, B2, B4, F2, F4);

        // Side Face 3: Bottom Side (B3, B4, F3, F4)
        FillFacet(graphics, startColor, endColor, B3, B4, F3, F4);

        // Side Face 4: Left Side (B1, B3, F1, F3)
        FillFacet(graphics, startColor, endColor, B1, B3, F1, F3);
    }
    /// <summary>
    /// A and B lie on the window edge, and C and D are the matching corners on the component edge.
    /// The gradient runs from the midpoint of AB to the midpoint of CD. The alpha is halved, so the
    /// start alpha of 200 becomes 100 and fades to transparent.
    /// </summary>
    private static void FillFacet(Graphics graphics, System.Drawing.Color from, System.Drawing.Color to, PointF A, PointF B, PointF C, PointF D)
    {
        // Create gradient brush
        System.Drawing.Color fromLight = System.Drawing.Color.FromArgb((int)(from.A * 0.5f), from.R, from.G, from.B);
        using (var brush = new LinearGradientBrush(new PointF((A.X + B.X) / 2, (A.Y + B.Y) / 2), new PointF((C.X + D.X) / 2, (C.Y + D.Y) / 2), fromLight, to))
        {
            brush.WrapMode = WrapMode.TileFlipXY; // To prevent gradient repetition

            // Create a path for the facet
            using (var path = new GraphicsPath())
            {
                // Tracing A to B to D to C keeps the quadrilateral from crossing itself, because A
                // pairs with C and B with D.
                path.AddLine(A, B);
                path.AddLine(B, D);
                path.AddLine(D, C);
                path.CloseFigure();

                // Fill the gradient
                graphics.FillPath(brush, path);
            }
        }

    }

    public override GH_ObjectResponse RespondToMouseUp(GH_Canvas sender, GH_CanvasMouseEvent e)
    {
        if (e.Button == MouseButtons.Left)
        {
            // Canvas coordinates are truncated to int to match the integer rectangle.
            if (ButtonBounds.Contains((int)e.CanvasX, (int)e.CanvasY))
            {
                // The refresh repaints the button in black once the mouse is released.
                Pressed = false;
                Active = true;
                ButtonPressed?.Invoke(this, EventArgs.Empty);
                sender.Refresh();
                return GH_ObjectResponse.Handled;
            }
            // A release off the button still ends the press.
            if (Pressed)
            {
                Pressed = false;
                sender.Refresh();
            }
        }
        return base.RespondToMouseUp(sender, e);
    }

    public override GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e)
    {
        if (e.Button == MouseButtons.Left)
        {
            if (ButtonBounds.Contains((int)e.CanvasX, (int)e.CanvasY))
            {
                // The refresh is requested before the solution is expired so the grey state can
                // show first.
                Pressed = true;
                sender.Refresh();
                // Owners that are not ReportComponent only get the pressed look.
                if (Owner is ReportComponent rc)
                {
                    rc.OnButtonActivate(Owner, EventArgs.Empty);
                }
                return GH_ObjectResponse.Handled;
            }
        }
        // Presses outside the button return Ignore without calling the base handler.
        return GH_ObjectResponse.Ignore;
    }

}
