/*
 * Renders the panel's drawing with GDI+, either on screen from OnPaint or into an off-screen
 * bitmap from GetImage, and both paths go through DrawAll. DrawAll draws the background image
 * (below or above everything, depending on IsImageLast), then the grid, then each object list in a
 * fixed type order. Each list is passed through Ordered, which skips hidden objects and moves
 * those on the list's last-drawn layers to the end. Each object drawer gets its pen and brush from
 * MakePen/MakeBrush, which replace the object's colour with red when it is selected or magenta
 * when it is highlighted, and maps world points with ToScreen. Only the on-screen pass adds the
 * mouse feedback and the panel markers on top.
 */
namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    /// <summary>
    /// Painting of the drawing panel: background image, grid, the objects in their own pens
    /// (selected ones red, highlighted ones magenta), then the rubber band, the stretch points,
    /// the snap mark and the panel markers. Object pen widths are in pixels; point, text-free
    /// sizes and table fonts are world sizes; text fonts are scaled by TextRatio * ZoomingRatio.
    /// </summary>
    public partial class DrawingPanel
    {
        private static readonly Color SelectedColor = Color.Red;
        private static readonly Color HighLightColor = Color.Magenta;
        /// <summary>
        /// Created on first use in StringContains over a 1x1 bitmap and shared by every panel, so
        /// text can be measured when no paint Graphics is at hand.
        /// </summary>
        private static Graphics s_Measure;

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base call raises the Paint event first, so anything its handlers draw ends up
            // under the drawing.
            base.OnPaint(e);
            // Passing true adds the rubber band, stretch points, snap mark and markers, which
            // GetImage leaves out.
            DrawAll(e.Graphics, true);
        }

        /// <summary>The drawing as a bitmap of the panel size, without the mouse feedback.</summary>
        public Image GetImage()
        {
            // Each side is at least 1 because a Bitmap cannot be created with a zero size, for
            // example when the panel has collapsed to nothing.
            Bitmap bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // DrawAll paints no background of its own (on screen that comes from the control),
                // so the bitmap is filled with BackColor first.
                g.Clear(BackColor);
                DrawAll(g, false);
            }
            // The caller owns the returned bitmap and has to dispose it.
            return bmp;
        }

        private void DrawAll(Graphics g, bool interactive)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            bool image = ImageVisible && ImageData != null;
            // IsImageLast decides whether the image lies under the grid and objects or covers
            // them.
            if (image && !IsImageLast) DrawImage(g);
            DrawGrid(g);
            // With Redraw off, only the image, the grid and the interactive feedback are drawn.
            if (Redraw)
            {
                foreach (PolygonObject o in Ordered(Polygons, LastDrawPolygonLayers)) DrawPolygon(g, o);
                foreach (RectangleObject o in Ordered(Rectangles, LastDrawRectangleLayers)) DrawRectangle(g, o);
                // Arcs use the circle layer list when no arc layer list is set.
                foreach (ArcObject o in Ordered(Arcs, LastDrawArcLayers ?? LastDrawCircleLayers)) DrawArc(g, o);
                // Base lines go through the same DrawLine as ordinary lines, but before them, so
                // ordinary lines cover them.
                foreach (LineObject o in Ordered(BaseLines, LastDrawBaseLineLayers)) DrawLine(g, o);
                foreach (LineObject o in Ordered(Lines, LastDrawLineLayers)) DrawLine(g, o);
                foreach (PolylineObject o in Ordered(Polylines, LastDrawPolylineLayers)) DrawPolyline(g, o);
                foreach (PointObject o in Ordered(Points, LastDrawPointLayers)) DrawPoint(g, o);
                foreach (DimensionObject o in Ordered(Dimensions, LastDrawDimensionLayers)) DrawDimension(g, o);
                foreach (TableObject o in Ordered(Tables, LastDrawTableLayers)) DrawTable(g, o);
                foreach (StringObject o in Ordered(Strings, LastDrawStringLayers)) DrawString(g, o);
            }
            if (image && IsImageLast) DrawImage(g);
            // The export path stops here, so the bitmap holds only the drawing.
            if (!interactive) return;
            DrawFeedback(g);
            DrawMarkers(g);
        }

        // The visible objects of a list, those on the last-drawn layers at the end.
        private static IEnumerable<ObjectBase> Ordered(IList list, string[] lastLayers)
        {
            // The method is a lazy iterator: deferred objects are collected while the first loop
            // runs and keep their relative order. For example, [A on L1, B on L2, C on L1] with
            // lastLayers {"L1"} yields B, A, C. Every item of the list is cast to ObjectBase.
            List<ObjectBase> last = new List<ObjectBase>();
            foreach (ObjectBase o in list)
            {
                if (!o.Visible) continue;
                // A null layer list means nothing is deferred.
                if (lastLayers != null && Array.IndexOf(lastLayers, o.Layer) >= 0) last.Add(o);
                else yield return o;
            }
            foreach (ObjectBase o in last) yield return o;
        }

        #region ペン
        /// <summary>
        /// Pens are created new for each call, and the caller disposes them.
        /// </summary>
        private Pen MakePen(ObjectBase o, Color color, float width, DashStyle style)
        {
            bool selected = IsSelected(o);
            // Selection wins over highlight, and both win over the object's own colour.
            Color c = selected ? SelectedColor : o.HighLight ? HighLightColor : PenColor(color);
            // A selected pen is one pixel wider. The 0.5 floor keeps zero or negative widths
            // visible: width 0 gives 0.5, or 1 when selected.
            Pen pen = new Pen(c, Math.Max(0.5f, width + (selected ? 1f : 0f)));
            ApplyStyle(pen, style);
            return pen;
        }

        // The dash patterns set on the panel replace the built-in ones of the same style.
        private void ApplyStyle(Pen pen, DashStyle style)
        {
            float[] pattern = null;
            if (style == DashStyle.Dot) pattern = DotPattern;
            else if (style == DashStyle.Dash) pattern = DashPattern;
            else if (style == DashStyle.DashDot) pattern = DashDotPattern;
            else if (style == DashStyle.DashDotDot) pattern = DashDotDotPattern;
            // A panel pattern counts only if it has at least two entries and all of them are
            // positive; otherwise the built-in style is used. For example, a DashPattern of {4, 0}
            // falls back to the plain Dash style. When Custom has no pattern, the pen is left as
            // it is.
            if (pattern != null && pattern.Length > 1 && Array.TrueForAll(pattern, v => v > 0f)) pen.DashPattern = pattern;
            else if (style != DashStyle.Custom) pen.DashStyle = style;
        }

        private Brush MakeBrush(ObjectBase o, Color color)
        {
            // Uses the same colour rule as MakePen; the caller disposes the brush.
            return new SolidBrush(IsSelected(o) ? SelectedColor : o.HighLight ? HighLightColor : PenColor(color));
        }

        private static bool OnLayers(ObjectBase o, string[] layers)
        {
            // A null layer list means the object is on none of them.
            return layers != null && Array.IndexOf(layers, o.Layer) >= 0;
        }

        private PointF[] ToScreen(PointF[] points)
        {
            // Returns a new array and leaves the world points untouched.
            PointF[] s = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++) s[i] = ToScreen(points[i]);
            return s;
        }
        #endregion

        #region 背景
        private void DrawImage(Graphics g)
        {
            PointF o = ToScreen(ImageOrigin);
            // The image size is scaled by the zoom ratio alone, from the world origin that
            // ToScreen maps.
            float w = ImageSize.Width * m_ZoomingRatio, h = ImageSize.Height * m_ZoomingRatio;
            // An image with no area after scaling is skipped.
            if (w <= 0f || h <= 0f) return;
            // Full density draws the image directly without a colour matrix.
            if (ImageDensity >= 1f)
            {
                g.DrawImage(ImageData, o.X, o.Y, w, h);
                return;
            }
            ColorMatrix cm = new ColorMatrix();
            // Matrix33 scales the alpha channel, so a density of 0.5 draws the image at half
            // opacity. Negative densities are clamped to 0, which makes it invisible.
            cm.Matrix33 = Math.Max(0f, ImageDensity);
            using (ImageAttributes ia = new ImageAttributes())
            {
                ia.SetColorMatrix(cm);
                // This overload takes an integer rectangle, so the target is rounded to whole
                // pixels. The source is the whole image in pixels.
                g.DrawImage(ImageData, Rectangle.Round(new RectangleF(o.X, o.Y, w, h)), 0, 0, ImageData.Width, ImageData.Height, GraphicsUnit.Pixel, ia);
            }
        }

        // Grid lines (over a shadow one pixel down and right) or, with AddGridLine, marks at the crossings.
        private void DrawGrid(Graphics g)
        {
            float s = Scale;
            // No grid is drawn when a pitch is not positive or when adjacent grid lines would be
            // less than 3 pixels apart. For example, a pitch of 10 at Scale 0.2 gives 2 pixels, so
            // nothing is drawn.
            if (m_XPitch <= 0f || m_YPitch <= 0f || m_XPitch * s < 3f || m_YPitch * s < 3f) return;
            if (!GridLineVisible && !AddGridLine) return;
            // The index ranges are inclusive at both ends, so there are MinusXGrid + m_XGrid + 1
            // vertical lines.
            int x0 = -MinusXGrid, x1 = m_XGrid, y0 = -MinusYGrid, y1 = m_YGrid;
            using (Pen shadow = new Pen(GridShadowColor, Math.Max(1f, GridLineWidth)))
            using (Pen pen = new Pen(GridLineColor, Math.Max(1f, GridLineWidth)))
            {
                // Only the main pen takes the grid style; the shadow stays solid.
                ApplyStyle(pen, GridLineStyle);
                // When both options are set, full grid lines win over the crossing marks.
                if (GridLineVisible)
                {
                    for (int i = x0; i <= x1; i++) GridLine(g, shadow, pen, new PointF(i * m_XPitch, y0 * m_YPitch), new PointF(i * m_XPitch, y1 * m_YPitch));
                    for (int j = y0; j <= y1; j++) GridLine(g, shadow, pen, new PointF(x0 * m_XPitch, j * m_YPitch), new PointF(x1 * m_XPitch, j * m_YPitch));
                    return;
                }
                // Marks use only the shadow pen and form a 5-pixel cross at each of the
                // (x1-x0+1)*(y1-y0+1) crossings.
                for (int i = x0; i <= x1; i++)
                {
                    for (int j = y0; j <= y1; j++)
                    {
                        PointF p = ToScreen(new PointF(i * m_XPitch, j * m_YPitch));
                        g.DrawLine(shadow, p.X - 2f, p.Y, p.X + 2f, p.Y);
                        g.DrawLine(shadow, p.X, p.Y - 2f, p.X, p.Y + 2f);
                    }
                }
            }
        }

        private void GridLine(Graphics g, Pen shadow, Pen pen, PointF a, PointF b)
        {
            PointF p = ToScreen(a), q = ToScreen(b);
            // The shadow is drawn first so the real line lies over it.
            g.DrawLine(shadow, p.X + 1f, p.Y + 1f, q.X + 1f, q.Y + 1f);
            g.DrawLine(pen, p, q);
        }
        #endregion

        #region 図形
        private void DrawLine(Graphics g, LineObject l)
        {
            // A nonzero extension moves the drawn end outward along the line; the end marks below
            // still sit at the unextended ends.
            PointF a = l.ExtLeftLength != 0 ? l.GetExtendedPoint(true, l.ExtLeftLength) : l.Left;
            PointF b = l.ExtRightLength != 0 ? l.GetExtendedPoint(false, l.ExtRightLength) : l.Right;
            // On the deform layers, a positive DeformLine replaces the object's width with a pixel
            // width.
            float width = OnLayers(l, DeformLineLayers) && DeformLine > 0f ? DeformLine : l.Width;
            using (Pen pen = MakePen(l, l.Color, width, l.Style))
            {
                g.DrawLine(pen, ToScreen(a), ToScreen(b));
                // A positive thickness adds an outline of the polygon built from the line, drawn 1
                // pixel wide in the same colour and dash style.
                if (l.Thickness > 0f)
                {
                    pen.Width = 1f;
                    g.DrawPolygon(pen, ToScreen(l.ToPolygonObject(l.Thickness).Points));
                }
            }
            // Horizontal lines take their ends from Left/Right, and all other lines from
            // Top/Bottom.
            DrawLineEnd(g, l, l.IsHorizontal ? l.Left : l.Top, l.LeftTopShape, l.LeftTopSize, l.LeftTopColor, l.LeftTopWidth, l.StartFill);
            DrawLineEnd(g, l, l.IsHorizontal ? l.Right : l.Bottom, l.RightBottomShape, l.RightBottomSize, l.RightBottomColor, l.RightBottomWidth, l.EndFill);
        }

        // A round or cross mark of world size at one end of a line.
        private void DrawLineEnd(Graphics g, LineObject l, PointF end, LineEndShapeEnum shape, SizeF size, Color color, float width, bool fill)
        {
            // Plain ends, and sizes that are not positive, draw nothing.
            if (shape == LineEndShapeEnum.Plain || size.Width <= 0f || size.Height <= 0f) return;
            PointF c = ToScreen(end);
            // The mark size is a world size, so it grows and shrinks with the zoom.
            float w = size.Width * Scale, h = size.Height * Scale;
            RectangleF r = new RectangleF(c.X - w / 2f, c.Y - h / 2f, w, h);
            using (Pen pen = MakePen(l, color, width, DashStyle.Solid))
            using (Brush brush = MakeBrush(l, color))
            {
                if (shape == LineEndShapeEnum.Round)
                {
                    // The fill comes before the outline so the outline stays visible.
                    if (fill) g.FillEllipse(brush, r);
                    g.DrawEllipse(pen, r);
                }
                else
                {
                    g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                    g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top);
                }
            }
        }

        private void DrawPolyline(Graphics g, PolylineObject p)
        {
            // DrawLines needs at least two points, so shorter polylines are skipped.
            if (p.Points.Length < 2) return;
            using (Pen pen = MakePen(p, p.Color, p.Width, p.Style)) g.DrawLines(pen, ToScreen(p.Points));
        }

        private void DrawPolygon(Graphics g, PolygonObject p)
        {
            if (p.Points.Length < 2) return;
            PointF[] s = ToScreen(p.Points);
            if (p.IsFill)
            {
                // An empty fill colour falls back to the outline colour. The fill is drawn before
                // the outline so the outline stays on top.
                using (Brush brush = MakeBrush(p, p.FillColor.IsEmpty ? p.Color : p.FillColor)) g.FillPolygon(brush, s);
            }
            using (Pen pen = MakePen(p, p.Color, p.Width, p.Style)) g.DrawPolygon(pen, s);
        }

        private void DrawRectangle(Graphics g, RectangleObject r)
        {
            PointF lt = ToScreen(r.LeftTop), rb = ToScreen(r.RightBottom);
            // Min and Abs give the box a positive width and height, whatever screen order the two
            // corners end up in.
            using (Pen pen = MakePen(r, r.Color, r.Width, r.Style)) g.DrawRectangle(pen, Math.Min(lt.X, rb.X), Math.Min(lt.Y, rb.Y), Math.Abs(rb.X - lt.X), Math.Abs(rb.Y - lt.Y));
            if (!r.ShowCrossLine) return;
            // The cross lines use their own colour, width and style, but still turn red or magenta
            // when the rectangle is selected or highlighted.
            using (Pen pen = MakePen(r, r.CrossColor, r.CrossWidth, r.CrossStyle))
            {
                g.DrawLine(pen, lt, rb);
                g.DrawLine(pen, ToScreen(r.RightTop), ToScreen(r.LeftBottom));
            }
        }

        private void DrawArc(Graphics g, ArcObject a)
        {
            float r = a.Radius * Scale;
            // Arcs whose radius is not positive after scaling are skipped.
            if (r <= 0f) return;
            PointF c = ToScreen(a.Center);
            // The screen Y runs down, so the counter-clockwise world angles turn negative.
            using (Pen pen = MakePen(a, a.Color, a.Width, a.Style)) g.DrawArc(pen, c.X - r, c.Y - r, 2f * r, 2f * r, -a.StartAngle, -a.SweepAngle);
        }

        private void DrawPoint(Graphics g, PointObject p)
        {
            PointF c = ToScreen(p.Point);
            float w = p.Size.Width * Scale, h = p.Size.Height * Scale;
            // On the deform layers, a positive DeformPoint sets both sides to that many pixels,
            // whatever the zoom.
            if (OnLayers(p, DeformPointLayers) && DeformPoint > 0f) w = h = DeformPoint;
            // A 4-pixel floor keeps points visible when zoomed far out.
            w = Math.Max(4f, w);
            h = Math.Max(4f, h);
            using (Pen pen = MakePen(p, p.Color, p.Width, p.Style))
            using (Brush brush = MakeBrush(p, p.Color))
            {
                DrawShape(g, pen, brush, new RectangleF(c.X - w / 2f, c.Y - h / 2f, w, h), p.Shape, p.IsFill);
            }
        }

        private static void DrawShape(Graphics g, Pen pen, Brush brush, RectangleF r, PointShapeEnum shape, bool fill)
        {
            // Shared by points and panel markers; the box r is in screen pixels.
            float cx = r.X + r.Width / 2f, cy = r.Y + r.Height / 2f;
            // The inner box is inset by 20% on each side, so a 10-pixel box gets a 6-pixel inner
            // box.
            RectangleF inner = RectangleF.Inflate(r, -r.Width * 0.2f, -r.Height * 0.2f);
            PointF[] down = { new PointF(r.Left, r.Top), new PointF(r.Right, r.Top), new PointF(cx, r.Bottom) };
            PointF[] up = { new PointF(r.Left, r.Bottom), new PointF(r.Right, r.Bottom), new PointF(cx, r.Top) };
            PointF[] diamond = { new PointF(cx, r.Top), new PointF(r.Right, cy), new PointF(cx, r.Bottom), new PointF(r.Left, cy) };
            switch (shape)
            {
                case PointShapeEnum.FilledCircle:
                case PointShapeEnum.ShapeCircleFill:
                    g.FillEllipse(brush, r);
                    g.DrawEllipse(pen, r);
                    break;
                case PointShapeEnum.Ring:
                    g.DrawEllipse(pen, r);
                    g.DrawEllipse(pen, inner);
                    break;
                case PointShapeEnum.CircleCross:
                    g.DrawEllipse(pen, r);
                    g.DrawLine(pen, cx, r.Top, cx, r.Bottom);
                    g.DrawLine(pen, r.Left, cy, r.Right, cy);
                    break;
                case PointShapeEnum.CircleQuarter:
                    g.DrawEllipse(pen, r);
                    // Starting at -90 (straight up) and sweeping 90 degrees clockwise on screen
                    // fills the upper-right quarter.
                    g.FillPie(brush, r.X, r.Y, r.Width, r.Height, -90f, 90f);
                    break;
                case PointShapeEnum.DoubleCircleFilled:
                    g.DrawEllipse(pen, r);
                    g.FillEllipse(brush, inner);
                    break;
                case PointShapeEnum.DoubleCircleQuarter:
                    g.DrawEllipse(pen, r);
                    g.DrawEllipse(pen, inner);
                    g.FillPie(brush, inner.X, inner.Y, inner.Width, inner.Height, -90f, 90f);
                    break;
                case PointShapeEnum.Cross:
                    g.DrawLine(pen, cx, r.Top, cx, r.Bottom);
                    g.DrawLine(pen, r.Left, cy, r.Right, cy);
                    break;
                case PointShapeEnum.LowerAndUpper:
                    g.DrawEllipse(pen, r);
                    g.DrawLine(pen, r.Left, cy, r.Right, cy);
                    break;
                case PointShapeEnum.FilledTriangleDown:
                    g.FillPolygon(brush, down);
                    g.DrawPolygon(pen, down);
                    break;
                case PointShapeEnum.ShapeTriangle:
                case PointShapeEnum.ShapeTriangleFill:
                    // The plain triangle is filled only when the fill flag is set; the Fill
                    // variant is always filled.
                    if (fill || shape == PointShapeEnum.ShapeTriangleFill) g.FillPolygon(brush, up);
                    g.DrawPolygon(pen, up);
                    break;
                case PointShapeEnum.ShapeDiamondFill:
                    g.FillPolygon(brush, diamond);
                    g.DrawPolygon(pen, diamond);
                    break;
                case PointShapeEnum.Rect:
                case PointShapeEnum.Rectangle:
                case PointShapeEnum.Square:
                case PointShapeEnum.ShapeRectangleFill:
                    if (fill || shape == PointShapeEnum.ShapeRectangleFill) g.FillRectangle(brush, r);
                    g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                    break;
                default:
                    // Circle, ShapeCircle and HorizontalEllipse: the ellipse of the box.
                    if (fill) g.FillEllipse(brush, r);
                    g.DrawEllipse(pen, r);
                    break;
            }
        }

        // A text font at its screen size: Font.Size * TextRatio * ZoomingRatio in the font's unit.
        private Font ScreenFont(Font font)
        {
            // The font falls back from the object's font to the string list's font, then to the
            // panel's own Font.
            Font f = font ?? Strings.Font ?? Font;
            // A TextRatio that is not positive counts as 1.
            float size = f.Size * (TextRatio > 0f ? TextRatio : 1f) * m_ZoomingRatio;
            // For example, a size of 10 with TextRatio 1.5 at zoom 2 gives 30; at zoom 0.01 it
            // gives 0.15, which is raised to 1. The caller disposes the font.
            return new Font(f.FontFamily, Math.Max(1f, Math.Min(1000f, size)), f.Style, f.Unit);
        }

        private void DrawString(Graphics g, StringObject s)
        {
            // Empty text is not drawn at all.
            if (string.IsNullOrEmpty(s.Text)) return;
            PointF p = ToScreen(s.LeftTop);
            using (Font font = ScreenFont(s.Font))
            using (Brush brush = MakeBrush(s, s.Color))
            {
                // Saving and restoring the state keeps the translation and rotation from reaching
                // the objects drawn after this one.
                GraphicsState state = g.Save();
                // The text's top-left corner is placed at LeftTop, and the text turns about that
                // point.
                g.TranslateTransform(p.X, p.Y);
                g.RotateTransform(-s.Angle);
                g.DrawString(s.Text, font, brush, 0f, 0f);
                g.Restore(state);
            }
        }

        // True when a screen point lies on the (turned) box of a text.
        private bool StringContains(StringObject s, PointF screen)
        {
            if (s_Measure == null) s_Measure = Graphics.FromImage(new Bitmap(1, 1));
            SizeF size;
            // Measures at the same screen font that DrawString uses, so the box matches what is
            // drawn.
            using (Font font = ScreenFont(s.Font)) size = s_Measure.MeasureString(s.Text, font);
            PointF p = ToScreen(s.LeftTop);
            double rad = s.Angle * Math.PI / 180.0;
            double dx = screen.X - p.X, dy = screen.Y - p.Y;
            // Turning the offset by +Angle undoes the -Angle rotation used for drawing, which puts
            // the point in the text's own axes. For example, at Angle 90 a point 10 pixels above
            // the anchor (dx 0, dy -10) gives tx 10 and ty 0, which is on the box.
            double tx = dx * Math.Cos(rad) - dy * Math.Sin(rad), ty = dx * Math.Sin(rad) + dy * Math.Cos(rad);
            return tx >= 0 && tx <= size.Width && ty >= 0 && ty <= size.Height;
        }
        #endregion

        #region 寸法・表
        // The dimension line a-b, the two extension lines (ext[0]-ext[1], ext[2]-ext[3]) and the
        // text angle. EndSize is the distance of the dimension line from the measured points,
        // StartSize the gap between a measured point and its extension line.
        private static void DimensionGeometry(DimensionObject d, out PointF a, out PointF b, out PointF[] ext, out float angle)
        {
            PointF p1 = d.Point1, p2 = d.Point2;
            // Extension lines run past the dimension line by half the gap.
            float gap = d.StartSize, off = d.EndSize, over = gap / 2f;
            // For example, with p1 (0,0), p2 (100,20), off 10 and gap 4, the default case puts y
            // at 30, giving a (0,30), b (100,30) and extension lines (0,4)-(0,32) and
            // (100,24)-(100,32).
            switch (d.Layout)
            {
                case DimLayoutEnum.HorizontalMirror:
                case DimLayoutEnum.Bottom:
                    {
                        // These layouts put the line at the smaller Y, offset away from both
                        // points.
                        float y = Math.Min(p1.Y, p2.Y) - off;
                        a = new PointF(p1.X, y); b = new PointF(p2.X, y); angle = 0f;
                        ext = new PointF[] { new PointF(p1.X, p1.Y - gap), new PointF(p1.X, y - over), new PointF(p2.X, p2.Y - gap), new PointF(p2.X, y - over) };
                        return;
                    }
                case DimLayoutEnum.Vertical:
                case DimLayoutEnum.RightSide:
                    {
                        // Vertical layouts put the line at a fixed X, past the larger X here or
                        // below the smaller X in the next case, with the text turned 90 degrees.
                        float x = Math.Max(p1.X, p2.X) + off;
                        a = new PointF(x, p1.Y); b = new PointF(x, p2.Y); angle = 90f;
                        ext = new PointF[] { new PointF(p1.X + gap, p1.Y), new PointF(x + over, p1.Y), new PointF(p2.X + gap, p2.Y), new PointF(x + over, p2.Y) };
                        return;
                    }
                case DimLayoutEnum.VerticalMirror:
                case DimLayoutEnum.Left:
                    {
                        float x = Math.Min(p1.X, p2.X) - off;
                        a = new PointF(x, p1.Y); b = new PointF(x, p2.Y); angle = 90f;
                        ext = new PointF[] { new PointF(p1.X - gap, p1.Y), new PointF(x - over, p1.Y), new PointF(p2.X - gap, p2.Y), new PointF(x - over, p2.Y) };
                        return;
                    }
                default:
                    {
                        float y = Math.Max(p1.Y, p2.Y) + off;
                        a = new PointF(p1.X, y); b = new PointF(p2.X, y); angle = 0f;
                        ext = new PointF[] { new PointF(p1.X, p1.Y + gap), new PointF(p1.X, y + over), new PointF(p2.X, p2.Y + gap), new PointF(p2.X, y + over) };
                        return;
                    }
            }
        }

        private void DrawDimension(Graphics g, DimensionObject d)
        {
            PointF a, b;
            PointF[] ext;
            float angle;
            DimensionGeometry(d, out a, out b, out ext, out angle);
            PointF sa = ToScreen(a), sb = ToScreen(b);
            using (Pen pen = MakePen(d, d.Color, d.Width, d.Style))
            {
                g.DrawLine(pen, sa, sb);
                g.DrawLine(pen, ToScreen(ext[0]), ToScreen(ext[1]));
                g.DrawLine(pen, ToScreen(ext[2]), ToScreen(ext[3]));
                // Slanted ticks at both ends of the dimension line.
                foreach (PointF e in new PointF[] { sa, sb }) g.DrawLine(pen, e.X - 3f, e.Y + 3f, e.X + 3f, e.Y - 3f);
            }
            // When no text is set, the measured value is shown rounded to a whole number.
            string text = d.Text != string.Empty ? d.Text : d.Value.ToString("0");
            float len = GetDistanceFromPtoP(sa, sb);
            using (Font font = ScreenFont(d.Font ?? Dimensions.Font))
            using (Brush brush = MakeBrush(d, d.Color))
            {
                SizeF size = g.MeasureString(text, font);
                // Outside and Next always place the text outside; AutoPosition does so only when
                // the text is wider than the dimension line on screen.
                bool outside = d.TextLocation == DimTextLocationEnum.Outside || d.TextLocation == DimTextLocationEnum.Next
                    || (d.TextLocation == DimTextLocationEnum.AutoPosition && size.Width > len);
                PointF mid = new PointF((sa.X + sb.X) / 2f, (sa.Y + sb.Y) / 2f);
                GraphicsState state = g.Save();
                g.TranslateTransform(mid.X, mid.Y);
                g.RotateTransform(-angle);
                // Inside text is centred on the midpoint. Outside text starts half the line length
                // plus 3 pixels from the midpoint along the rotated x axis, which puts it past one
                // end.
                float x = outside ? len / 2f + 3f : -size.Width / 2f;
                // The text sits on top of the line, and Upper raises it by 2 more pixels.
                float y = -size.Height - (d.TextLocation == DimTextLocationEnum.Upper ? 2f : 0f);
                g.DrawString(text, font, brush, x, y);
                g.Restore(state);
            }
        }

        // A table in world units, each part beside the last; the header row starts every part.
        private void DrawTable(Graphics g, TableObject t)
        {
            // The row height is computed on demand when it has not been set yet.
            if (t.RowHeight <= 0f) t.SetSize(false);
            float s = Scale, rh = t.RowHeight;
            // RowsPerPart is treated as at least 1, so the row split below never divides into
            // empty parts.
            int header = t.HasHeader ? 1 : 0, dataRows = t.NofRow - header, per = Math.Max(1, t.RowsPerPart);
            using (Pen pen = MakePen(t, t.Color, ((ObjectBase)t).Width, DashStyle.Solid))
            using (Brush brush = MakeBrush(t, t.Color))
            using (Font font = new Font(t.Font.FontFamily, Math.Max(1f, t.Font.Size * s), t.Font.Style, GraphicsUnit.Pixel))
            using (Font hfont = new Font(t.HeaderFont.FontFamily, Math.Max(1f, t.HeaderFont.Size * s), t.HeaderFont.Style, GraphicsUnit.Pixel))
            {
                for (int k = 0; k < t.NofDivide; k++)
                {
                    // Each part is offset to the right by the table width plus SpaceW in world
                    // units.
                    float x0 = t.Location.X + k * (t.Width + t.SpaceW);
                    List<int> rows = new List<int>();
                    if (header == 1) rows.Add(0);
                    // For example, with a header, 7 data rows and 3 rows per part, the parts get
                    // rows [0,1,2,3], [0,4,5,6] and [0,7].
                    for (int i = k * per; i < Math.Min(dataRows, (k + 1) * per); i++) rows.Add(i + header);
                    for (int li = 0; li < rows.Count; li++)
                    {
                        int row = rows[li];
                        float x = x0;
                        for (int col = 0; col < t.NofCol; col++)
                        {
                            float w = t.ColWidth[col];
                            // Only the first merge that contains the cell is used.
                            MergeCell m = t.MergeCells.Find(mc => mc.Contains(row, col));
                            // Only a merge's top-left cell draws anything. The other covered cells
                            // are skipped, but x still advances past their columns.
                            if (m == null || (m.Row1 == row && m.Col1 == col))
                            {
                                float mw = w, mh = rh;
                                string text = t.GetText(row, col);
                                ContentAlignment align = t.TextAlign[col];
                                if (m != null)
                                {
                                    mw = 0f;
                                    // The merged width is cut off at the last column.
                                    for (int j = m.Col1; j <= Math.Min(m.Col2, t.NofCol - 1); j++) mw += t.ColWidth[j];
                                    // The merged height stops at the last row of this part: a
                                    // merge over rows 2 to 5 in a part ending at row 3 is two rows
                                    // high.
                                    mh = rh * (Math.Min(m.Row2, rows[rows.Count - 1]) - m.Row1 + 1);
                                    if (m.Text != string.Empty) text = m.Text;
                                    align = m.TextAlign;
                                }
                                // li is the row's position within the part, so rows go down from
                                // the part's top by decreasing world Y.
                                PointF lt = ToScreen(new PointF(x, t.Location.Y - li * rh));
                                RectangleF cell = new RectangleF(lt.X, lt.Y, mw * s, mh * s);
                                g.DrawRectangle(pen, cell.X, cell.Y, cell.Width, cell.Height);
                                // The text is inset by SpaceW on the left and right.
                                RectangleF inner = RectangleF.Inflate(cell, -t.SpaceW * s, 0f);
                                // Row 0 uses the header font when the table has a header.
                                using (StringFormat sf = Format(align)) g.DrawString(text, row < header ? hfont : font, brush, inner, sf);
                            }
                            x += w;
                        }
                    }
                }
            }
        }

        private static StringFormat Format(ContentAlignment align)
        {
            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            // The enum name drives both axes. For example, TopLeft gives Near/Near, MiddleCenter
            // gives Center/Center and BottomRight gives Far/Far.
            string a = align.ToString();
            sf.Alignment = a.EndsWith("Right") ? StringAlignment.Far : a.EndsWith("Center") ? StringAlignment.Center : StringAlignment.Near;
            sf.LineAlignment = a.StartsWith("Top") ? StringAlignment.Near : a.StartsWith("Bottom") ? StringAlignment.Far : StringAlignment.Center;
            // NoWrap keeps each cell on one line; the caller disposes the format.
            return sf;
        }
        #endregion

        #region 操作表示
        // Rubber band, input preview, picked lines, stretch points and the snap mark.
        private void DrawFeedback(Graphics g)
        {
            using (Pen pen = new Pen(SelectedColor, 1f))
            {
                foreach (KeyValuePair<ObjectBase, int> sp in m_StretchPoints)
                {
                    // Each entry pairs an object with the index of one of its vertices.
                    PointF c = ToScreen(Vertices(sp.Key)[sp.Value]);
                    // Stretch squares never shrink below 5 pixels.
                    float w = Math.Max(5f, StretchPointSize.Width * Scale), h = Math.Max(5f, StretchPointSize.Height * Scale);
                    g.DrawRectangle(pen, c.X - w / 2f, c.Y - h / 2f, w, h);
                }
                pen.Width = 2f;
                foreach (KeyValuePair<LineObject, PointF> kv in m_PickedLines) g.DrawLine(pen, ToScreen(kv.Key.Start), ToScreen(kv.Key.End));
                pen.Width = 1f;
                pen.DashStyle = DashStyle.Dash;
                InputKind k = Kind;
                // The rubber band is shown only while dragging for an area zoom or a group, pick
                // or stretch input. Its corners are already in pixels, so they skip ToScreen.
                if (m_Dragging && (AreaZoom || k == InputKind.Group || k == InputKind.Pick || k == InputKind.Stretch))
                {
                    g.DrawRectangle(pen, Math.Min(m_DownPx.X, m_NowPx.X), Math.Min(m_DownPx.Y, m_NowPx.Y), Math.Abs(m_NowPx.X - m_DownPx.X), Math.Abs(m_NowPx.Y - m_DownPx.Y));
                }
                if (m_Buffer.Count > 0)
                {
                    List<PointF> p = new List<PointF>(m_Buffer);
                    // The live cursor is added as the last point, so the preview follows the
                    // mouse.
                    p.Add(m_Cursor);
                    PointF[] s = ToScreen(p.ToArray());
                    // Because the buffer is not empty and the cursor is added, there are always at
                    // least two points; Rect previews the box spanned by the first two.
                    if (k == InputKind.Rect) g.DrawRectangle(pen, Math.Min(s[0].X, s[1].X), Math.Min(s[0].Y, s[1].Y), Math.Abs(s[1].X - s[0].X), Math.Abs(s[1].Y - s[0].Y));
                    else if ((k == InputKind.Polygon || k == InputKind.Area) && s.Length > 2) g.DrawPolygon(pen, s);
                    else if (s.Length > 1) g.DrawLines(pen, s);
                }
                if (m_SnapMark.HasValue)
                {
                    PointF c = ToScreen(m_SnapMark.Value);
                    // The snap mark is an 8-pixel solid square, unaffected by the dashed style
                    // above.
                    pen.DashStyle = DashStyle.Solid;
                    g.DrawRectangle(pen, c.X - 4f, c.Y - 4f, 8f, 8f);
                }
            }
        }

        private void DrawMarkers(Graphics g)
        {
            if (!ShowConerMarker && !ShowMidMarker && !ShowCenterMarker) return;
            // The marker rectangles are refreshed before each draw, so they follow the current
            // panel size.
            UpdateMarkerRect();
            using (Pen pen = new Pen(PenColor(MarkerColor), Math.Max(1f, MarkerWidth)))
            using (Brush brush = new SolidBrush(PenColor(MarkerColor)))
            {
                ApplyStyle(pen, MarkerStyle);
                for (int i = 0; i < 9; i++)
                {
                    // Rectangles 0 to 3 are the corners, 4 to 7 the midpoints, and 8 the centre.
                    bool show = i < 4 ? ShowConerMarker : i < 8 ? ShowMidMarker : ShowCenterMarker;
                    if (show) DrawShape(g, pen, brush, m_MarkerRect[i], MarkerShape, MarkerFill);
                }
            }
        }
        #endregion
    }
}
