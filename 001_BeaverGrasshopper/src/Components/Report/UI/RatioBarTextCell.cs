using System.Reflection;
using Eto.Drawing;
using Eto.Forms;

namespace BeaverGrasshopper.Components.Report.UI
{
    /// <summary>
    /// A custom grid cell that draws a ratio bar and the numeric ratio value as text.
    /// </summary>
    public class RatioBarTextCell : CustomCell
    {
        private readonly string _ratioPropertyName;
        private readonly float _barWidth;

        public RatioBarTextCell(string ratioPropertyName, float barWidth = 60f)
        {
            _ratioPropertyName = ratioPropertyName;
            _barWidth = barWidth;
        }

        protected override Control OnCreateCell(CellEventArgs args)
        {
            var drawable = new Drawable
            {
                BackgroundColor = Colors.Transparent
            };

            drawable.Paint += (sender, e) => Draw(e, args.Item);

            return drawable;
        }

        /// <summary>Platforms without control views in grid cells (e.g. Gtk) paint the cell here.</summary>
        protected override void OnPaint(CellPaintEventArgs args) => Draw(args, args.Item);

        /// <summary>Draws the bar and the ratio of the row's item into the cell.</summary>
        private void Draw(PaintEventArgs e, object item)
        {
            if (item == null) return;

            var bounds = e.ClipRectangle;
            // Get the ratio value from the item.
            double ratioValue = GetRatioValue(item);
            // The ratio is shown with two decimals, e.g. 0.8765 becomes "0.88".
            string textValue = ratioValue.ToString("F2");

            // Measure text to get more robust width/height.
            SizeF textSize = e.Graphics.MeasureString(SystemFonts.Default(), textValue);
            float textWidth = textSize.Width;
            float textHeight = textSize.Height;

            // Calculate positions for the bar and text within the cell.
            float barAndTextTotalWidth = _barWidth + 5 + textWidth; // gap = 5
            float barHeight = bounds.Height * 0.8f;
            float barY = bounds.Y + (bounds.Height - barHeight) / 2f;
            float barX = bounds.X + (bounds.Width - barAndTextTotalWidth) / 2f;

            // Clear the cell background.
            e.Graphics.FillRectangle(Brushes.White, bounds);

            // Draw the bar.
            var barRect = new RectangleF(barX, barY, _barWidth, barHeight);
            // Ratios above 1 draw a full-width red bar; otherwise a green bar fills the
            // ratio's share, so 0.6 on a 50 px bar fills 30 px.
            var colorBrush = ratioValue > 1 ? Brushes.Red : Brushes.LightGreen;
            float fillWidth = (float)((ratioValue > 1) ? _barWidth : _barWidth * ratioValue);
            var colorRect = new RectangleF(barX, barY, fillWidth, barHeight);
            e.Graphics.FillRectangle(colorBrush, colorRect);
            float left = barRect.X;
            float right = barRect.Right;
            float top = barRect.Y;
            float bottom = barRect.Bottom;
            // Only the left and right edges are outlined, marking the full bar length that
            // stands for a ratio of 1.
            e.Graphics.DrawLine(Colors.Gray, left, top, left, bottom);
            e.Graphics.DrawLine(Colors.Gray, right, top, right, bottom);

            // Draw the text.
            float textX = barX + _barWidth + 5;
            float textY = bounds.Y + (bounds.Height - textHeight) / 2;
            e.Graphics.DrawText(SystemFonts.Default(), Colors.Black, new PointF(textX, textY), textValue);
        }

        protected override void OnConfigureCell(CellEventArgs args, Control control)
        {
            base.OnConfigureCell(args, control);
            // Cells are reused across rows, so the drawable is invalidated to repaint with the new
            // item's ratio.
            control.Invalidate();
        }

        private double GetRatioValue(object item)
        {

            // Any failure, such as a missing property, an unparseable string or an unsupported
            // type, leaves the ratio at 0.
            double ratioValue = 0;

            // get the type of the item
            try
            {
                var property = item.GetType().GetProperty(_ratioPropertyName);
                if (property != null)
                {
                    var value = property.GetValue(item);


                    if (value is string stringValue)
                        ratioValue = double.Parse(stringValue);
                    else if (value is double doubleValue)
                        ratioValue = doubleValue;
                    else if (value is float floatValue)
                        ratioValue = floatValue;

                }
            }
            catch
            {
            }

            return ratioValue;
        }
    }
}
