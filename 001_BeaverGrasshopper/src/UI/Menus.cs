/*
 * The widgets of the component menus: a collapsible menu holds panels, a panel holds controls
 * stacked in rows of 20 pixels. A user's click changes a control and raises its ValueChanged; a
 * value set from code raises nothing.
 */
using System.Drawing;
using BeaverGrasshopper.Utility;

namespace BeaverGrasshopper.UI
{
    /// <summary>
    /// Has the same signature as EventHandler; the slider and radio group raise it with
    /// EventArgs.Empty.
    /// </summary>
    public delegate void ValueChangeEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Every control lays out from the top-left and width of the area it gets, and its parent
    /// stacks the next control at the Bounds.Bottom it reports.
    /// </summary>
    public abstract class MenuControl
    {
        protected const float RowHeight = 20;

        /// <summary>The tooltip text.</summary>
        public string Header { get; set; }
        public RectangleF Bounds { get; protected set; }

        /// <summary>
        /// The area's height is ignored, which is why callers pass 0; a plain control is one 20 px
        /// row high.
        /// </summary>
        internal virtual void Layout(RectangleF area) => Bounds = new RectangleF(area.X, area.Y, area.Width, RowHeight);

        internal abstract void Render(Graphics graphics, WidgetRenderArgs args);

        /// <summary>True when the click was on this control and it took it.</summary>
        internal virtual bool RespondToMouseDown(PointF point) => false;

        /// <summary>
        /// Null text draws as empty. Text is always centred vertically in the box, and the
        /// horizontal alignment defaults to the left edge.
        /// </summary>
        protected static void DrawText(Graphics graphics, string text, RectangleF box, StringAlignment alignment = StringAlignment.Near) =>
            graphics.DrawString(text ?? "", StandardFont.font(), Brushes.Black, box, new StringFormat { Alignment = alignment, LineAlignment = StringAlignment.Center });
    }

    /// <summary>
    /// A header row that toggles the menu, with its panels shown below only while it is expanded.
    /// It starts collapsed.
    /// </summary>
    public class GH_CollapsibleMenu : MenuControl
    {
        private readonly List<MenuPanel> panels = new List<MenuPanel>();

        /// <summary>
        /// Only the tag is kept, as the header Name; the other argument is not stored.
        /// </summary>
        public GH_CollapsibleMenu(int id, string tag) { Name = tag; }

        public string Name { get; set; }
        public bool Expanded { get; private set; }

        /// <summary>
        /// This only sets the flag; the panels appear at the next Layout, which reads Expanded.
        /// </summary>
        public void Expand() => Expanded = true;

        public void AddControl(MenuPanel panel) => panels.Add(panel);

        /// <summary>
        /// The filter yields every panel when expanded and none when collapsed. Panels are inset 4
        /// px on each side and stacked without gaps, with 4 px of padding under them. For example,
        /// at area.Y 0 with panels 20 and 40 high, the height is 20+20+40+4 = 84; when collapsed it
        /// is just the 20 px header.
        /// </summary>
        internal override void Layout(RectangleF area)
        {
            float y = area.Y + RowHeight;
            foreach (var panel in panels.Where(p => Expanded))
            {
                panel.Layout(new RectangleF(area.X + 4, y, area.Width - 8, 0));
                y = panel.Bounds.Bottom;
            }
            Bounds = new RectangleF(area.X, area.Y, area.Width, y - area.Y + (Expanded ? 4 : 0));
        }

        /// <summary>
        /// The background and header are drawn only on the object channel, but the panels get every
        /// channel so their overlays (open drop-down lists) can draw.
        /// </summary>
        internal override void Render(Graphics graphics, WidgetRenderArgs args)
        {
            if (args.Channel == WidgetChannel.Object)
            {
                graphics.FillRectangle(Brushes.WhiteSmoke, Bounds);
                graphics.DrawRectangle(Pens.DimGray, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
                var header = new RectangleF(Bounds.X, Bounds.Y, Bounds.Width, RowHeight);
                graphics.FillRectangle(Brushes.Gainsboro, header);
                DrawText(graphics, (Expanded ? "▾ " : "▸ ") + Name, header);
            }
            if (Expanded) foreach (var panel in panels) panel.Render(graphics, args);
        }

        /// <summary>
        /// Panels are asked first, so a click on an open drop-down list that overlaps the header is
        /// not taken as a toggle. Clicks inside the menu but outside the header and every control
        /// return false.
        /// </summary>
        internal override bool RespondToMouseDown(PointF point)
        {
            if (Expanded && panels.Any(p => p.RespondToMouseDown(point))) return true;
            if (!new RectangleF(Bounds.X, Bounds.Y, Bounds.Width, RowHeight).Contains(point)) return false;
            Expanded = !Expanded;
            return true;
        }
    }

    /// <summary>
    /// Stacks its controls top to bottom with no gaps. The constructor arguments are not stored.
    /// </summary>
    public class MenuPanel : MenuControl
    {
        private readonly List<MenuControl> controls = new List<MenuControl>();

        public MenuPanel(int id, string tag) { }

        public bool ShowToolTip { get; set; }

        public void AddControl(MenuControl control) => controls.Add(control);

        /// <summary>
        /// The panel's height is the sum of its controls' heights.
        /// </summary>
        internal override void Layout(RectangleF area)
        {
            float y = area.Y;
            foreach (var control in controls)
            {
                control.Layout(new RectangleF(area.X, y, area.Width, 0));
                y = control.Bounds.Bottom;
            }
            Bounds = new RectangleF(area.X, area.Y, area.Width, y - area.Y);
        }

        internal override void Render(Graphics graphics, WidgetRenderArgs args)
        {
            foreach (var control in controls) control.Render(graphics, args);
        }

        /// <summary>
        /// Any stops at the first control that takes the click, so at most one control reacts.
        /// </summary>
        internal override bool RespondToMouseDown(PointF point) => controls.Any(c => c.RespondToMouseDown(point));
    }

    /// <summary>
    /// Draws Text, or Header when Text is null, on one row.
    /// </summary>
    public class MenuStaticText : MenuControl
    {
        public string Text { get; set; }

        internal override void Render(Graphics graphics, WidgetRenderArgs args)
        {
            if (args.Channel == WidgetChannel.Object) DrawText(graphics, Text ?? Header, Bounds);
        }
    }

    /// <summary>Value is the position of the selected item; a click on the box opens the list, a click on an item selects it.</summary>
    public class MenuDropDown : MenuControl
    {
        /// <summary>
        /// Each entry keeps a key and a display text; only the text is drawn, and Value indexes
        /// this list.
        /// </summary>
        private readonly List<(string key, string text)> items = new List<(string, string)>();
        /// <summary>
        /// Whether the item list is showing below the box.
        /// </summary>
        private bool open;

        /// <summary>
        /// None of the constructor arguments are stored.
        /// </summary>
        public MenuDropDown(int id, string tag, string name) { }

        public event EventHandler ValueChanged;
        /// <summary>
        /// Setting Value from code raises no event. A value outside the list leaves the box blank.
        /// </summary>
        public int Value { get; set; }
        /// <summary>
        /// The list shows at most this many rows, starting from item 0; rows past it are neither
        /// drawn nor clickable.
        /// </summary>
        public int VisibleItemCount { get; set; } = 10;

        /// <summary>
        /// Clear keeps Value as it is, so it may point past the new items until it is set again.
        /// </summary>
        public void Clear() => items.Clear();

        public void AddItem(string key, string text) => items.Add((key, text));

        /// <summary>
        /// Rows hang directly under the box, one per 20 px: row 2 starts at Bounds.Bottom + 40.
        /// </summary>
        private RectangleF ItemBounds(int row) => new RectangleF(Bounds.X, Bounds.Bottom + row * RowHeight, Bounds.Width, RowHeight);

        /// <summary>
        /// The closed box is drawn on the object channel and the open list on the other channel, so
        /// the list is drawn over neighbouring objects. The selected row is highlighted.
        /// </summary>
        internal override void Render(Graphics graphics, WidgetRenderArgs args)
        {
            if (args.Channel == WidgetChannel.Object)
            {
                graphics.FillRectangle(Brushes.White, Bounds);
                graphics.DrawRectangle(Pens.Gray, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
                DrawText(graphics, (Value >= 0 && Value < items.Count ? items[Value].text : ""), new RectangleF(Bounds.X + 2, Bounds.Y, Bounds.Width - 16, Bounds.Height));
                DrawText(graphics, "▾", Bounds, StringAlignment.Far);
            }
            else if (open)
            {
                for (int row = 0; row < Math.Min(VisibleItemCount, items.Count); row++)
                {
                    var box = ItemBounds(row);
                    graphics.FillRectangle(row == Value ? Brushes.LightSteelBlue : Brushes.White, box);
                    graphics.DrawRectangle(Pens.Gray, box.X, box.Y, box.Width, box.Height);
                    DrawText(graphics, items[row].text, new RectangleF(box.X + 2, box.Y, box.Width - 2, box.Height));
                }
            }
        }

        /// <summary>
        /// While the list is open, a click on a row selects it and closes the list, and a click on
        /// the box only closes it. ValueChanged is raised only when the chosen row differs from
        /// Value. A click elsewhere returns false and leaves the list open. While the list is
        /// closed, a click on the box opens it.
        /// </summary>
        internal override bool RespondToMouseDown(PointF point)
        {
            if (open)
            {
                int row = Enumerable.Range(0, Math.Min(VisibleItemCount, items.Count)).Where(r => ItemBounds(r).Contains(point)).DefaultIfEmpty(-1).First();
                if (row >= 0 || Bounds.Contains(point))
                {
                    open = false;
                    if (row >= 0 && row != Value)
                    {
                        Value = row;
                        ValueChanged?.Invoke(this, EventArgs.Empty);
                    }
                    return true;
                }
            }
            if (!Bounds.Contains(point)) return false;
            open = true;
            return true;
        }
    }

    /// <summary>
    /// A click on the track sets the value at that place, rounded to the slider's decimals; a click on
    /// the value opens a dialog to set the range, the value and the decimals.
    /// </summary>
    public class MenuSlider : MenuControl
    {
        /// <summary>
        /// The range the track spans; the dialog can replace it.
        /// </summary>
        private double min, max;
        /// <summary>
        /// The number of places used both to round a new value and to print it.
        /// </summary>
        private int decimals;

        /// <summary>
        /// The initial value is neither clamped to the range nor rounded. Only the numeric
        /// arguments are kept.
        /// </summary>
        public MenuSlider(int id, string tag, double min, double max, double value, int decimals)
        {
            this.min = min; this.max = max; this.decimals = decimals; Value = value;
        }

        public event ValueChangeEventHandler ValueChanged;
        /// <summary>
        /// Setting Value from code raises no event and is not clamped.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// A 4 px bar 8 px below the row top, leaving 44 px on the right: a 4 px gap, then the 40
        /// px value box.
        /// </summary>
        private RectangleF Track => new RectangleF(Bounds.X + 4, Bounds.Y + 8, Bounds.Width - 48, 4);
        private RectangleF ValueBox => new RectangleF(Track.Right + 4, Bounds.Y, 40, Bounds.Height);

        internal override void Render(Graphics graphics, WidgetRenderArgs args)
        {
            if (args.Channel != WidgetChannel.Object) return;
            graphics.FillRectangle(Brushes.DarkGray, Track);
            // The knob's x is linear in the value. For example, min 0, max 10, value 2.5 and a 100
            // px track put the knob 25 px from the track start. A value outside the range puts the
            // knob off the track.
            float x = Track.X + (float)((Value - min) / (max - min)) * Track.Width;
            graphics.FillEllipse(Brushes.Black, x - 5, Bounds.Y + 5, 10, 10);
            DrawText(graphics, Value.ToString("F" + decimals, System.Globalization.CultureInfo.InvariantCulture), ValueBox);
        }

        /// <summary>
        /// The hit area grows 8 px up and down, so it covers the whole 20 px row height over the
        /// track's width. The value box is checked first. Cancelling the dialog still counts as
        /// handled, but changes nothing and raises nothing. Both paths raise ValueChanged even when
        /// the value comes out the same.
        /// </summary>
        internal override bool RespondToMouseDown(PointF point)
        {
            var hit = Track;
            hit.Inflate(0, 8);
            if (ValueBox.Contains(point))
            {
                var result = ShowDialog();
                if (result.Status != Eto.Forms.DialogResult.Ok) return true;
                (min, max, decimals) = (result.MinValue, result.MaxValue, result.NumDecimals);
                // The dialog's value is clamped into the new range and rounded with the new
                // decimals.
                Value = Math.Round(Math.Max(min, Math.Min(max, result.CurrentValue)), decimals);
            }
            else if (hit.Contains(point))
                Value = Math.Round(min + (point.X - Track.X) / Track.Width * (max - min), decimals);
            else return false;
            ValueChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Shows a modal dialog that blocks until closed, with steppers filled from the current
        /// range, value and decimals. Its result starts as Cancel, so closing the window any way
        /// but OK reports Cancel. The stepper values are returned whatever the status, so the
        /// caller has to check Status.
        /// </summary>
        private SliderDialogResult ShowDialog()
        {
            // Every stepper starts with the given shown places but allows up to 6 decimal places;
            // the decimals stepper is built with 0 places.
            Eto.Forms.NumericStepper Stepper(double value, int places) => new Eto.Forms.NumericStepper { Value = value, DecimalPlaces = places, MaximumDecimalPlaces = 6 };
            var (minimum, maximum, current, digits) = (Stepper(min, decimals), Stepper(max, decimals), Stepper(Value, decimals), Stepper(decimals, 0));
            var dialog = new Eto.Forms.Dialog<Eto.Forms.DialogResult> { Title = "Slider", Result = Eto.Forms.DialogResult.Cancel };
            var ok = new Eto.Forms.Button { Text = "OK" };
            ok.Click += (s, e) => dialog.Close(Eto.Forms.DialogResult.Ok);
            dialog.DefaultButton = ok;
            dialog.Content = new Eto.Forms.TableLayout(
                new Eto.Forms.TableRow("Minimum", minimum), new Eto.Forms.TableRow("Maximum", maximum),
                new Eto.Forms.TableRow("Value", current), new Eto.Forms.TableRow("Decimals", digits), new Eto.Forms.TableRow(null, ok)) { Padding = 8, Spacing = new Eto.Drawing.Size(6, 6) };
            var status = dialog.ShowModal();
            return new SliderDialogResult(status, minimum.Value, maximum.Value, current.Value, (int)digits.Value);
        }
    }

    /// <summary>At most MaxActive and at least MinActive buttons are active; a click on a button toggles it within those bounds.</summary>
    public class RadioButtonGroup : MenuControl
    {
        /// <summary>
        /// Vertical stacks buttons one per row; horizontal splits a single row into equal widths.
        /// </summary>
        public enum LayoutDirection { Horizontal, Vertical }

        private readonly List<RadioButton> buttons = new List<RadioButton>();

        /// <summary>
        /// The constructor arguments are not stored.
        /// </summary>
        public RadioButtonGroup(int id, string tag) { }

        public event ValueChangeEventHandler ValueChanged;
        public LayoutDirection Direction { get; set; }
        /// <summary>
        /// With both limits at 1 the group acts as a plain radio set: a click on another button
        /// moves the selection.
        /// </summary>
        public int MaxActive { get; set; } = 1;
        /// <summary>
        /// This only stops a click from turning off a button; buttons added with none active stay
        /// that way until clicked.
        /// </summary>
        public int MinActive { get; set; } = 1;

        public void AddButton(RadioButton button) => buttons.Add(button);

        /// <summary>
        /// In a horizontal group of 4 buttons 200 px wide, each button is 50 px and button 2 starts
        /// at X + 100.
        /// </summary>
        private RectangleF ButtonBounds(int i) => Direction == LayoutDirection.Vertical
            ? new RectangleF(Bounds.X, Bounds.Y + i * RowHeight, Bounds.Width, RowHeight)
            : new RectangleF(Bounds.X + i * Bounds.Width / buttons.Count, Bounds.Y, Bounds.Width / buttons.Count, RowHeight);

        /// <summary>
        /// Vertical groups are one row per button high; horizontal groups are one row high.
        /// </summary>
        internal override void Layout(RectangleF area) =>
            Bounds = new RectangleF(area.X, area.Y, area.Width, Direction == LayoutDirection.Vertical ? buttons.Count * RowHeight : RowHeight);

        internal override void Render(Graphics graphics, WidgetRenderArgs args)
        {
            if (args.Channel != WidgetChannel.Object) return;
            for (int i = 0; i < buttons.Count; i++)
            {
                var box = ButtonBounds(i);
                graphics.DrawEllipse(Pens.Black, box.X + 4, box.Y + 5, 10, 10);
                if (buttons[i].Active) graphics.FillEllipse(Brushes.Black, box.X + 6, box.Y + 7, 6, 6);
                DrawText(graphics, buttons[i].Text, new RectangleF(box.X + 18, box.Y, box.Width - 18, box.Height));
            }
        }

        /// <summary>
        /// A click on an active button turns it off only while more than MinActive are active;
        /// otherwise it returns true with no event. A click on an inactive button first turns off
        /// the earliest active buttons, in list order, until there is room under MaxActive. For
        /// example, MaxActive 2 with 3 active turns off 3-2+1 = 2 buttons, then turns on the
        /// clicked one.
        /// </summary>
        internal override bool RespondToMouseDown(PointF point)
        {
            int i = Enumerable.Range(0, buttons.Count).Where(b => ButtonBounds(b).Contains(point)).DefaultIfEmpty(-1).First();
            if (i < 0) return false;
            var button = buttons[i];
            int active = buttons.Count(b => b.Active);
            if (button.Active && active > MinActive) button.Active = false;
            else if (!button.Active)
            {
                if (active >= MaxActive) buttons.Where(b => b.Active).Take(active - MaxActive + 1).ToList().ForEach(b => b.Active = false);
                button.Active = true;
            }
            else return true;
            ValueChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }

    /// <summary>
    /// Only the tag (kept as Name) and the text are stored. Setting Active from code raises no
    /// event in the group.
    /// </summary>
    public class RadioButton
    {
        public enum Alignment { Horizontal, Vertical }

        public RadioButton(int id, string tag, string text, Alignment alignment) { Text = text; Name = tag; }

        public string Name { get; set; }
        public string Text { get; set; }
        public bool Active { get; set; }
    }
}
