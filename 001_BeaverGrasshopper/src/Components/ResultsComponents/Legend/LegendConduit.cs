using System;
using System.Drawing;
using Rhino.Display;
using Rhino.Geometry;
using BeaverGrasshopper.Components.Utilities;

namespace BeaverGrasshopper.Components.ResultsComponents.Legend
{
    /// <summary>
    /// Viewport overlay that draws the colour legend after scene objects, once per requested edge
    /// position, in screen pixels.
    /// </summary>
    public class LegendConduit : DisplayConduit
    {
        public LegendModel Model { get; set; }
        public LegendLayout Layout { get; set; }

        protected override void PostDrawObjects(DrawEventArgs e)
        {
            // Both Model and Layout must be set before anything is drawn; either one null leaves
            // the viewport untouched.
            if (Model == null || Layout == null) return;
            if (!Layout.ShouldDrawInViewport(e.Viewport.Name)) return;
            // Model.Scale is at least 0.1 (clamped in LegendModel), so every size below stays
            // positive; at scale 1 the pad is 6 px and a cell is 36 by 8 px.
            float s = (float)Model.Scale;
            float pad = BeaverConstants.PAD_BASE * s;
            float cellW = BeaverConstants.CELL_W_BASE * s;
            float cellH = BeaverConstants.BAR_H_BASE * s;
            float textGap = BeaverConstants.TEXT_GAP_BASE * s;

            var vp = e.Viewport.Bounds;
            foreach (LegendPosition pos in Layout.Positions)
            {
                // Left and Right edges use a vertical bar, Top and Bottom a horizontal one.
                bool vertical = pos == LegendPosition.Left || pos == LegendPosition.Right;
                RectangleF block = ComputeBlockRect(vp, pos, Layout.Alignment, vertical, pad, cellW, cellH, textGap);
                if (vertical) DrawVertical(e.Display, block, pad, cellH, pos);
                else DrawHorizontal(e.Display, block, pad, cellH,textGap);
            }
        }
        /// <summary>
        /// Returns the legend's outer rectangle in viewport pixels; the vertical size is capped at
        /// the viewport height less four big margins, and the horizontal size at the width less
        /// four big margins.
        /// </summary>
        private RectangleF ComputeBlockRect(Rectangle vp, LegendPosition pos, LegendAlignment align, bool vertical, float pad, float cellW, float cellH, float textGap)
        {
            // horizontal vs vertical
            float s = (float)Model.Scale;
            float bigMargin = BeaverConstants.MARGIN_BASE * s;

            // Left/right inset grows with scale but stops at scale 1: 8.5 px at scale 0.25, 10 px
            // at scale 1 and above.
            float edgeMargin = BeaverConstants.EDGE_MARGIN_BASE + 2f * (float)Math.Min(1.0, Model.Scale);

            float width, height, x, y;
            if (vertical)
            {
                // label space to the right of the bar: "Negligible\nInternal Forces" makes ~2 lines
                float textWidth = 120f * s;
                width = pad + cellW + textGap + textWidth + pad;
                // Desired MAX height for vertical legend
                int n = Math.Max(1, Model.Colours.Count);
                float desiredMaxHeight = vp.Height - 4 * bigMargin;
                // Height grows with the number of colours, using the bar width as the unit: 10
                // colours at scale 1 give 6 + 36*10*0.9 + 6 = 336 px.
                float desiredHeight = pad + cellW * n * BeaverConstants.SHORTEN_FACTOR_VERTICAL + pad;
                height = Math.Min(desiredHeight, desiredMaxHeight);
            }
            else
            {
                // pad + cellH + textGap + titleRow + bigMargin
                // text block height for 2 lines (bold title + small tag)
                float labelHeight = BeaverConstants.LABEL_H_BASE * s;
                float desiredMaxWidth = vp.Width - 4 * bigMargin;
                // Estimate text needed by max tag (split)
                int sizePx = FontSizePx(Model.Scale);
                int subPx = (int)(sizePx * BeaverConstants.FONT2_RATIO);
                float subGap = BeaverConstants.LABEL_PAD_BASE * s;

                int n = Math.Max(1, Model.Colours.Count);
                // Starting at 1 keeps a positive cell width when there are no tags.
                float maxCellNeeded = 1f; // fallback
                for (int i = 0; i < Model.Tags.Count; i++)
                {
                    string raw = NormalizeTag(Model.Tags[i]);
                    var (main, sub) = SplitGovernedTag(raw);
                    float mainW = MeasureTextPixels(main, sizePx);
                    float subW = MeasureTextPixels(sub ?? string.Empty, subPx);
                    maxCellNeeded = Math.Max(maxCellNeeded, Math.Max(mainW, subW));
                }
                // cell must at least fit cellW, and ideally fit text + padding, so the minimum width is the maximum of these two
                float desiredCellW = Math.Max(cellW, maxCellNeeded + subGap * 2f);
                // Every cell gets the width of the widest label, so all cells are the same size.
                width = pad + desiredCellW * n + pad;

                // Capping only the width here leaves DrawHorizontal to divide the capped width
                // evenly among the cells.
                if (width > desiredMaxWidth) width = desiredMaxWidth;

                height = pad + labelHeight + 2f + cellH + pad;
            }
            x = vp.Left; y = vp.Top;
            switch (pos)
            {
                case LegendPosition.Top:
                    // Top uses a fixed 15 px offset that does not scale, unlike the other edges.
                    y = vp.Top + 15f;
                    x = AlignX(vp, width, align, bigMargin);
                    break;
                case LegendPosition.Bottom:
                    y = vp.Bottom - (bigMargin ) - height;
                    x = AlignX(vp, width, align, bigMargin);
                    break;
                case LegendPosition.Left:
                    x = vp.Left + edgeMargin;
                    y = AlignY(vp, height, align, bigMargin);
                    break;
                case LegendPosition.Right:
                    x = vp.Right - edgeMargin - width;
                    y = AlignY(vp, height, align, bigMargin);
                    break;
            }
            return new RectangleF(x, y, width, height);
        }
        /// <summary>
        /// Left/Right alignment picks the viewport edge; any other value centres the block.
        /// </summary>
        private float AlignX(Rectangle vp, float w, LegendAlignment a, float margin)
        {
            switch (a)
            {
                case LegendAlignment.Left: return vp.Left + margin;
                // The right side keeps only 40% of the margin, e.g. 4.8 px at scale 1.
                case LegendAlignment.Right: return vp.Right - (margin * BeaverConstants.ALIGN_RIGHT_MARGIN_FACTOR) - w; // extra margin coz the UI adds the extra space on the right in the beaver palette button
                case LegendAlignment.Center:
                default: return vp.Left + (vp.Width - w) / 2f;
            }
        }
        /// <summary>
        /// On vertical edges the Left and Right alignment values mean top and bottom.
        /// </summary>
        private float AlignY(Rectangle vp, float h, LegendAlignment a, float margin)
        {
            switch (a)
            {
                case LegendAlignment.Left: return vp.Top + margin;
                case LegendAlignment.Right: return vp.Bottom - margin - h;
                case LegendAlignment.Center:
                default: return vp.Top + (vp.Height - h) / 2f;
            }
        }

        // ---------- Low-level pixel draw helpers ----------
        private void DrawCell(DisplayPipeline dp, RectangleF rf, Color fill, Color border, int borderThickness)
        {
            // Let the renderer handle the painting at integer pixels
            dp.Draw2dRectangle(
                rf.ToRect(),
                BeaverConstants.Transparent,  // we don't need a stroke here; we draw it below for consistency
                0,
                fill);

            // Separate grid/border overlay so grid + separators always draw over fill
            dp.Draw2dRectangle(
                rf.ToRect(),
                border,
                borderThickness,
                BeaverConstants.Transparent);
        }

        /// <summary>
        /// Tick i sits at barTop + i*cellH; with one more tag than colours the last tick lands on
        /// the bar's bottom edge.
        /// </summary>
        private void DrawTicksVertical(DisplayPipeline dp, float barLeft, float xRight, float barTop, float cellH, int nTicks, float s, bool rightSide)
        {
            int thDark = 1;                                         // thin, dark
            int thLight = Math.Max(2, (int)Math.Round(2.0f * s));   // thicker, light (scaled)
            float tick = BeaverConstants.OUT_TICK_LEN_BASE * s;

            for (int i = 0; i < nTicks; i++)
            {
                float y = barTop + i * cellH;

                // thin + dark across the bar
                dp.Draw2dLine(
                    new Point(OptimizationUtilities.RoundI(barLeft), OptimizationUtilities.RoundI(y)),
                    new Point(OptimizationUtilities.RoundI(xRight), OptimizationUtilities.RoundI(y)),
                    BeaverConstants.SepInsideDark, thDark);

                // thicker + lighter tick *outside* the bar
                if (!rightSide)
                {
                    // Bar on the left: the outside tick points right, towards the labels.
                    dp.Draw2dLine(
                        new Point(OptimizationUtilities.RoundI(xRight), OptimizationUtilities.RoundI(y)),
                        new Point(OptimizationUtilities.RoundI(xRight + tick), OptimizationUtilities.RoundI(y)),
                        BeaverConstants.SepOutsideDark, thLight);
                }
                else
                {
                    // Bar on the right: the outside tick points left, towards the labels.
                    dp.Draw2dLine(
                        new Point(OptimizationUtilities.RoundI(barLeft - tick), OptimizationUtilities.RoundI(y)),  // outside (left of the bar)
                        new Point(OptimizationUtilities.RoundI(barLeft), OptimizationUtilities.RoundI(y)),          // up to the bar's edge
                        BeaverConstants.SepOutsideDark, thLight);
                }
            }
        }
        /// <summary>
        /// Vertical separators at each cell boundary, with the outside tick pointing up towards the
        /// labels above the bar.
        /// </summary>
        private void DrawTicksHorizontal(DisplayPipeline dp, float barLeft, float barTop, float barBot, float cellW, int nTicks, float s)
        {
            int thDark = 1;
            int thLight = Math.Max(2, (int)Math.Round(2.0f * s));
            float tick = BeaverConstants.OUT_TICK_LEN_BASE * s;

            for (int i = 0; i < nTicks; i++)
            {
                float x = barLeft + i * cellW;

                // thin + dark inside the bar
                dp.Draw2dLine(
                    new Point(OptimizationUtilities.RoundI(x), OptimizationUtilities.RoundI(barTop)),
                    new Point(OptimizationUtilities.RoundI(x), OptimizationUtilities.RoundI(barBot)),
                    BeaverConstants.SepInsideStrong, thDark);

                // thicker + lighter tick *outside* the bar
                dp.Draw2dLine(
                    new Point(OptimizationUtilities.RoundI(x), OptimizationUtilities.RoundI(barTop - tick)),
                    new Point(OptimizationUtilities.RoundI(x), OptimizationUtilities.RoundI(barTop)),
                    BeaverConstants.SepOutsideStrong, thLight);
            }
        }

        /// <summary>
        /// Draws the vertical bar, its ticks and its labels; the labels go on the inner side of the
        /// bar, facing the viewport centre.
        /// </summary>
        private void DrawVertical(DisplayPipeline dp, RectangleF block, float pad, float barThickness, LegendPosition pos)
        {
            float s = (float)Model.Scale;
            int nColors = Math.Max(1, Model.Colours.Count);
            int sizePx = FontSizePx(Model.Scale);
            int subPx = (int)(sizePx * BeaverConstants.FONT2_RATIO);
            float subGap = BeaverConstants.LABEL_PAD_BASE * s;
            float tagRowH = sizePx * BeaverConstants.LINE_SPACING_COEF; // Pixels per vertical tag row

            bool fieldOnRight = pos == LegendPosition.Right;

            // uniform cell height
            float availH = block.Height - 2f * pad;
            // The block height is shared equally among the colours, so a block capped by the
            // viewport height gets shorter cells.
            float cellH = availH / nColors;

            // bar x-range
            float barLeft = fieldOnRight
                ? (block.Right - pad - barThickness)  // right field: bar on the outside
                : (block.Left + pad);                 // left field:  bar just after left pad

            // Only the top-left case below adds toolbar clearance; other placements start right
            // after the pad.
            float barTop = block.Top + pad;                         // NO extra toolbar-height pad
            
            // Push the left-edge legend down, away from the toolbar, when it is aligned to the top
            if (pos == LegendPosition.Left && Layout.Alignment == LegendAlignment.Left)
            {
                // At scale 1 the bar is 8 px thick, so the 18 px minimum applies.
                float toolbarH = Math.Max(BeaverConstants.EXTRA_DOWN_MIN_PX, 1.2f * barThickness);   // empirical minimum with Beaver palette height
                barTop += toolbarH;                                   // increasing -> box moves down
            }

            // Snapping to whole pixels keeps the cell edges, the ticks and the outline on the same
            // pixel rows.
            barLeft = barLeft.RoundF();
            barTop = barTop.RoundF();
            float barRight = barLeft + barThickness;

            // Make a thin 1px outline that scales with GH view
            int thinPx = Math.Max(1, (int)Math.Round(1.0 * Model.Scale));

            // a) draw colored cells
            for (int i = 0; i < nColors; i++)
            {
                // Colours that are too transparent are made opaque so the cells stay readable over
                // the scene.
                Color c = Model.Colours[i].OpaqueIfTooTransparent(); // avoid washed stage on top of the UI
                var cellF = new RectangleF(barLeft, barTop + i * cellH, barThickness, cellH);
                DrawCell(dp, cellF, c, BeaverConstants.BorderColorThin, thinPx);  // full border
            }

            // A tag list one longer than the colour list labels every boundary including the
            // bottom one; any other length gives one tag per cell.
            int nTicks = (Model.Tags.Count == nColors + 1) ? Model.Tags.Count : nColors;

            DrawTicksVertical(dp, barLeft, barRight, barTop, cellH, nTicks, s, fieldOnRight);

            float tickX = fieldOnRight ? (barLeft - BeaverConstants.OUT_TICK_LEN_BASE * s) : (barRight + BeaverConstants.OUT_TICK_LEN_BASE * s);

            // b) numeric labels placement
            float maxLabelWidth = 0;

            // For a right-edge legend, maxLabelWidth is the widest label line, used to line up two-line
            // labels on a shared left edge.
            if (fieldOnRight)
            {
                for (int i = 0; i < nTicks; i++)
                {
                    // The index is clamped so a shorter tag list repeats its last tag; an empty
                    // tag list would make this index -1.
                    string raw = NormalizeTag(Model.Tags[Math.Min(i, Model.Tags.Count - 1)]);
                    var (main, sub) = SplitGovernedTag(raw);
                    float wMain = MeasureTextPixels(main, sizePx);
                    float wSub = MeasureTextPixels(sub ?? string.Empty, subPx);
                    maxLabelWidth = Math.Max(maxLabelWidth, Math.Max(wMain, wSub));
                }
            }

            // c) labels for each boundary (two-line)
            for (int i = 0; i < nTicks; i++)
            {
                string raw = NormalizeTag(Model.Tags[Math.Min(i, Model.Tags.Count - 1)]);
                var (main, sub) = SplitGovernedTag(raw);

                // main line center
                float yMain = barTop + i * cellH - sizePx * 0.5f;

                if (!fieldOnRight)
                {
                    dp.Draw2dText(main, BeaverConstants.TextColor, new Point2d(tickX + subGap, yMain), false, sizePx, "Arial");
                    if (sub != null)
                        dp.Draw2dText(sub, BeaverConstants.TextColor, new Point2d(tickX + subGap, yMain + tagRowH), false, subPx, "Arial");
                }
                else
                {
                    float rightMargin = BeaverConstants.RIGHT_TEXT_NUDGE * s;
                    float rightX = tickX - subGap - maxLabelWidth + rightMargin;

                    float wMain = MeasureTextPixels(main, sizePx);
                    // MeasureTextPixels returns 0 for a null sub.
                    float wSub = MeasureTextPixels(sub, subPx);
                    float labelWidth = Math.Max(wMain, wSub);
                    bool twoLines = sub != null;
                    bool negligible = string.Equals(main, "Negligible", StringComparison.OrdinalIgnoreCase);
                    // two-line and "Negligible" tags share a common left edge; other tags end just before the ticks
                    double x = (twoLines || negligible) ? rightX : tickX - subGap - BeaverConstants.RIGHT_TEXT_RIGHTPAD * s - labelWidth;

                    // Always draw main tag first
                    dp.Draw2dText(main, BeaverConstants.TextColor, new Point2d(x, yMain), false, sizePx, "Arial");

                    // If there's a second line, draw it slightly below
                    if (sub != null)
                        dp.Draw2dText(sub, BeaverConstants.TextColor, new Point2d(x, yMain + tagRowH), false, subPx, "Arial");
                }
            }

            // d) draw Outer the border around block region (drawn last to ensure visilibility)
            var barRect = new RectangleF(barLeft, barTop, barThickness, cellH * nColors);
            // Drawn last so the outline sits over the cell fills and the separators.
            dp.Draw2dRectangle(barRect.ToRect(), BeaverConstants.BorderColorBar, thinPx, BeaverConstants.Transparent);
        }

        /// <summary>
        /// Draws the horizontal bar centred in the block, with the labels above it.
        /// </summary>
        private void DrawHorizontal(DisplayPipeline dp, RectangleF block, float pad, float barH, float textGap)
        {
            float s = (float)Model.Scale;
            int nColors = Math.Max(1, Model.Colours.Count);

            // Reserve extra headroom above the bar for the toolbar button
            float bigMargin = BeaverConstants.MARGIN_BASE * s;

            // Top edge of the colored bar in screen space
            float barTop = (block.Top + pad + bigMargin + 2f).RoundF();
            float barBot = barTop + barH;

            // Text region (2 lines) above the bar
            bool needsTwoLines = HasGovLongTags();

            // Reserve a *sub-line* band immediately above the bar only
            // when any tag is the two-line "... governed by ..." case.
            // IMPORTANT: we DO NOT shift barTop; layout remains unchanged
            // when there are no long two-line tags.
            float cellW = (block.Width - 2f * pad) / nColors;
            // Long two-line tags ask for cells 35% wider.
            float k = needsTwoLines ? 1.35f : 1f;
            float desiredW = cellW * k;
            float barW = desiredW * nColors;

            // keep inside the block; don't clamp symmetrically
            float availableWidth = block.Width - 2f * pad;
            // The widening factor drops back towards 1, and never below 1, when the wider bar
            // would not fit in the block.
            if (barW > availableWidth)
            {
                float fitK = availableWidth / (cellW * nColors);
                k = Math.Max(1f, fitK);
                desiredW = cellW * k;
                barW = desiredW * nColors;
            }

            // Center the bar in the block
            float barLeft = (block.Left + (block.Width - barW) * 0.5f).RoundF();

            // Thin 1px outline that scales with GH view
            int thinPx = Math.Max(1, (int)Math.Round(1.0 * Model.Scale));

            // a) colored cells
            for (int i = 0; i < nColors; i++)
            {
                Color c = Model.Colours[i].OpaqueIfTooTransparent(); // Opaque if too transparent to avoid washed out colours in the palette UI
                var cellF = new RectangleF(barLeft + i * desiredW, barTop, desiredW, barH);
                DrawCell(dp, cellF, c, BeaverConstants.BorderColorThin, thinPx);  // full border
            }

            // Same tag-count rule as the vertical legend: one extra tag labels the final right
            // edge.
            int nTicks = (Model.Tags.Count == nColors + 1) ? Model.Tags.Count : nColors;

            DrawTicksHorizontal(dp, barLeft, barTop, barBot, desiredW, nTicks, s);

            // c) labels above the bar (two-line tag renderer: bold main + small side)
            int sizePx = FontSizePx(Model.Scale);
            int subPx = (int)(sizePx * BeaverConstants.FONT2_RATIO);
            float subGap = BeaverConstants.LABEL_PAD_BASE * s;

            // Text block centered above the bar
            float mainLineH = sizePx * BeaverConstants.LINE_SPACING_COEF;
            // Both label lines are placed from this anchor upwards, so the text never overlaps the
            // bar.
            float bottomAnchor = barTop - textGap - 8f; // clearance above bar

            for (int i = 0; i < nTicks; i++)
            {
                string raw = NormalizeTag(Model.Tags[Math.Min(i, Model.Tags.Count - 1)]);
                var (main, sub) = SplitGovernedTag(raw);

                float x = barLeft + i * desiredW;

                // With two lines, the main line goes one line height above the anchor and the sub
                // line sits on the anchor.
                if (sub != null)
                {
                    // Draw main line
                    float yMain = bottomAnchor - mainLineH;
                    float ySub = bottomAnchor;
                    dp.Draw2dText(main, BeaverConstants.TextColor, new Point2d(x + subGap, yMain), false, sizePx, "Arial");

                    // Draw second lines
                    dp.Draw2dText(sub, BeaverConstants.TextColor, new Point2d(x + subGap, ySub), false, subPx, "Arial");
                }
                else
                {
                    dp.Draw2dText(main, BeaverConstants.TextColor, new Point2d(x + subGap, bottomAnchor), false, sizePx, "Arial");
                }
            }

            // d) draw outer border around block region (drawn last to ensure visilibility)
            var barRect = new RectangleF(barLeft, barTop, barW, barH);
            dp.Draw2dRectangle(barRect.ToRect(), BeaverConstants.BorderColorBar, thinPx, BeaverConstants.Transparent);
        }
        // ---------- Helpers ----------
        static string NormalizeTag(string raw)
        {
            // Karamba's label sets “Negligible Internal Forces”; present that as “Negligible” here.
            var t = (raw ?? string.Empty).Trim();
            return t.Equals("Negligible Internal Forces", StringComparison.OrdinalIgnoreCase) ? "Negligible" : t;
        }
        /// <summary>
        /// Splits at the first " governed by ": "X governed by Y" becomes ("X governed", "by Y");
        /// tags without the marker, or with nothing after it, stay on one line with a null sub.
        /// </summary>
        static (string main, string sub) SplitGovernedTag(string tag)
        {
            if (string.IsNullOrEmpty(tag)) return (string.Empty, null);
            const string marker = " governed by ";
            int idx = tag.IndexOf(marker, StringComparison.Ordinal);
            if (idx < 0) return (tag, null);
            string head = tag.Substring(0, idx);     // "... governed"
            string tail = tag.Substring(idx + marker.Length); // "... acc. ..."
            // Guard: phony tails
            if (tail.Length == 0) return (tag, null);
            return (head + " governed", "by " + tail);  // exactly two lines
        }
        /// <summary>
        /// Estimated width, not a measured one: 20 chars at 11 px gives 20*11*0.55 = 121 px.
        /// </summary>
        static float MeasureTextPixels(string text, int fontPx)
        {
            // Heuristic width estimate; same metric used for all tags to guarantee a uniform cell size.
            // Width (pixels) ≈ characters × fontSize × 0.55 – reasonable for Arial/DejaVu Sans.
            if (string.IsNullOrEmpty(text)) return 0f;
            return text.Length * fontPx * BeaverConstants.AVG_CHAR_COEF;
        }

        /// <summary>
        /// Font size is 11 px at scale 1, never below 8 px.
        /// </summary>
        private static int FontSizePx(double scale)
            => Math.Max(BeaverConstants.FONT_MIN_PX, (int)Math.Round(BeaverConstants.FONT_BASE_PX * scale));

        /// <summary>Any tag that starts with "ULS", "FIRE" or "SLS" (long "governed by" tags)?</summary>
        private bool HasGovLongTags()
        {
            var tags = Model?.Tags;
            if (tags == null) return false;
            foreach (var raw in tags)
            {
                string t = raw?.Trim();
                if (string.IsNullOrEmpty(t)) continue;
                var up = t.ToUpperInvariant();
                // The check ignores letter case and surrounding spaces; a single matching tag
                // turns on the wider horizontal cells.
                if (up.StartsWith("ULS") || up.StartsWith("FIRE") || up.StartsWith("SLS"))
                    return true;
            }
            return false;
        }
    }
}
