namespace SYRALIO
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// The lines of a panel. The searches take the layers to look in. Left/Right searches look
    /// at horizontal lines only and Top/Bottom searches at the other lines, so at a joint each
    /// line is found from one direction; two ends match when they lie within ObjectBase.Tolerance
    /// of each other. Color, Layer, Width, Style and the end shapes are the pen the panel gives
    /// newly drawn lines.
    /// </summary>
    public partial class Lines : ObjectCollection<LineObject>
    {
        private Color m_Color = Color.Black;
        private string m_Layer = string.Empty;
        private float m_Width = 1f;
        private DashStyle m_Style = DashStyle.Solid;
        private LineEndShapeEnum m_StartShape = LineEndShapeEnum.Plain;
        private LineEndShapeEnum m_EndShape = LineEndShapeEnum.Plain;
        private Font m_Font = null;

        public Lines() { }

        public Color Color { get { return m_Color; } set { m_Color = value; } }
        public string Layer { get { return m_Layer; } set { m_Layer = value; LayerStamp = ++s_LayerStamp; } }

        /// <summary>
        /// When a collection's Layer was last set, across all collections: the forms set the Layer of
        /// the collection a drawing mode draws into just before they set the mode.
        /// </summary>
        internal long LayerStamp { get; private set; }
        internal static long s_LayerStamp;
        public float Width { get { return m_Width; } set { m_Width = value; } }
        public DashStyle Style { get { return m_Style; } set { m_Style = value; } }
        public LineEndShapeEnum StartShape { get { return m_StartShape; } set { m_StartShape = value; } }
        public LineEndShapeEnum EndShape { get { return m_EndShape; } set { m_EndShape = value; } }
        public Font Font { get { return m_Font; } set { m_Font = value; } }

        // Extent of all ends; 0 for an empty collection.
        public float Xmin { get { return Extent(p => p.X, Math.Min); } }
        public float Xmax { get { return Extent(p => p.X, Math.Max); } }
        public float Ymin { get { return Extent(p => p.Y, Math.Min); } }
        public float Ymax { get { return Extent(p => p.Y, Math.Max); } }

        private float Extent(Func<PointF, float> coord, Func<float, float, float> pick)
        {
            if (Count == 0) return 0f;
            float v = coord(this[0].Start);
            foreach (LineObject line in this) v = pick(v, pick(coord(line.Start), coord(line.End)));
            return v;
        }

        /// <summary>Highest Y of the lines (0 when empty).</summary>
        public float GetTop() { return Ymax; }
        /// <summary>Lowest Y of the lines (0 when empty).</summary>
        public float GetBottom() { return Ymin; }

        public override object Clone()
        {
            Lines lines = new Lines();
            lines.m_Color = m_Color; lines.m_Layer = m_Layer; lines.m_Width = m_Width; lines.m_Style = m_Style;
            lines.m_StartShape = m_StartShape; lines.m_EndShape = m_EndShape; lines.m_Font = m_Font;
            return CloneInto(lines, l => l.Clone());
        }

        /// <summary>Removes the lines of one layer.</summary>
        public void Clear(string layer)
        {
            RemoveAll(l => l.Layer == layer);
        }

        public void Remove(int index)
        {
            RemoveAt(index);
        }

        public void RemoveRange(Lines lines)
        {
            foreach (LineObject line in lines) base.Remove(line);
        }

        /// <summary>Adds a copy of line shifted by (dx, dy).</summary>
        public void Copy(LineObject line, float dx, float dy)
        {
            LineObject copy = line.Clone();
            Shift(copy, dx, dy);
            Add(copy);
        }

        /// <summary>Adds a copy of the index-th line shifted by (dx, dy) and named name.</summary>
        public void Copy(int index, float dx, float dy, string name)
        {
            LineObject copy = this[index].Clone();
            Shift(copy, dx, dy);
            copy.Name = name;
            Add(copy);
        }

        public void Move(LineObject line, float dx, float dy)
        {
            Shift(line, dx, dy);
        }

        public void Move(int index, float dx, float dy)
        {
            Shift(this[index], dx, dy);
        }

        private static void Shift(LineObject line, float dx, float dy)
        {
            line.Start = new PointF(line.Sx + dx, line.Sy + dy);
            line.End = new PointF(line.Ex + dx, line.Ey + dy);
        }

        public void HideLayer(string layer)
        {
            SetVisible(layer, false);
        }

        /// <summary>Gives the lines of layer the visibility visible.</summary>
        public void HideLayer(string layer, bool visible)
        {
            SetVisible(layer, visible);
        }

        /// <summary>The horizontal lines (visibleOnly: only the visible ones).</summary>
        public Lines GetHorizontals(bool visibleOnly)
        {
            return Filter(l => l.IsHorizontal && (!visibleOnly || l.Visible));
        }

        /// <summary>The vertical lines (visibleOnly: only the visible ones).</summary>
        public Lines GetVerticals(bool visibleOnly)
        {
            return Filter(l => l.IsVertical && (!visibleOnly || l.Visible));
        }

        private Lines Filter(Predicate<LineObject> match)
        {
            Lines result = new Lines();
            foreach (LineObject line in this) if (match(line)) result.Add(line);
            return result;
        }

        public Lines SearchByLayer(string layer)
        {
            return Filter(l => l.Layer == layer);
        }

        /// <summary>The lines of layer (visibleOnly: only the visible ones).</summary>
        public Lines SearchByLayer(string layer, bool visibleOnly)
        {
            return Filter(l => l.Layer == layer && (!visibleOnly || l.Visible));
        }

        public Lines SearchByLayer(string[] layers)
        {
            return Filter(l => OnLayers(l, layers));
        }

        public Lines SearchByName(string[] layers, string name)
        {
            return Filter(l => OnLayers(l, layers) && l.Name == name);
        }

        private static bool Same(PointF p1, PointF p2)
        {
            return Math.Abs(p1.X - p2.X) < ObjectBase.Tolerance && Math.Abs(p1.Y - p2.Y) < ObjectBase.Tolerance;
        }

        /// <summary>The lines other than except that start or end at point.</summary>
        public Lines SearchByEnds(string[] layers, PointF point, LineObject except = null)
        {
            return Filter(l => l != except && OnLayers(l, layers) && (Same(l.Start, point) || Same(l.End, point)));
        }

        /// <summary>
        /// The lines that pass through point: includeEnds also takes the lines that only start
        /// or end there.
        /// </summary>
        public Lines SearchByPoint(string[] layers, PointF point, bool includeEnds)
        {
            return SearchByPoint(layers, point, includeEnds, null);
        }

        public Lines SearchByPoint(string[] layers, PointF point, bool includeEnds, LineObject except)
        {
            return Filter(l => l != except && OnLayers(l, layers) && (includeEnds ? l.ContainsOrTouches(point) : l.Contains(point, false)));
        }

        /// <summary>Index of the first horizontal line whose left end is point, or -1.</summary>
        public int SearchIndexByLeft(string[] layers, PointF point)
        {
            return FindIndex(l => OnLayers(l, layers) && l.IsHorizontal && Same(l.Left, point));
        }

        /// <summary>Index of the first horizontal line whose right end is point, or -1.</summary>
        public int SearchIndexByRight(string[] layers, PointF point)
        {
            return FindIndex(l => OnLayers(l, layers) && l.IsHorizontal && Same(l.Right, point));
        }

        /// <summary>Index of the first non-horizontal line whose top end is point, or -1.</summary>
        public int SearchIndexByTop(string[] layers, PointF point)
        {
            return FindIndex(l => OnLayers(l, layers) && !l.IsHorizontal && Same(l.Top, point));
        }

        /// <summary>Index of the first non-horizontal line whose bottom end is point, or -1.</summary>
        public int SearchIndexByBottom(string[] layers, PointF point)
        {
            return FindIndex(l => OnLayers(l, layers) && !l.IsHorizontal && Same(l.Bottom, point));
        }

        public LineObject SearchByLeft(string[] layers, PointF point)
        {
            int i = SearchIndexByLeft(layers, point);
            return i == -1 ? null : this[i];
        }

        public LineObject SearchByRight(string[] layers, PointF point)
        {
            int i = SearchIndexByRight(layers, point);
            return i == -1 ? null : this[i];
        }

        public LineObject SearchByTop(string[] layers, PointF point)
        {
            int i = SearchIndexByTop(layers, point);
            return i == -1 ? null : this[i];
        }

        public LineObject SearchByBottom(string[] layers, PointF point)
        {
            int i = SearchIndexByBottom(layers, point);
            return i == -1 ? null : this[i];
        }

        /// <summary>Horizontal lines lying at y (NaN: at any height).</summary>
        public Lines SearchHorizontalLines(string[] layers, float y)
        {
            return Filter(l => OnLayers(l, layers) && l.IsHorizontal && (float.IsNaN(y) || Math.Abs(l.Sy - y) < ObjectBase.Tolerance));
        }

        /// <summary>Inclined lines: the upward ones (rising to the right) and/or the downward ones.</summary>
        public Lines SearchDiagonal(string[] layers, bool upward, bool downward)
        {
            return Filter(l => OnLayers(l, layers) && (upward && l.IsUpward || downward && l.IsDownward));
        }

        /// <summary>
        /// True when other crosses line: not parallel, meeting within line (its ends included)
        /// and within other, where includeEnds lets other only touch with one of its own ends.
        /// </summary>
        private static bool Crosses(LineObject line, LineObject other, bool includeEnds, out PointF cross)
        {
            cross = line.GetCrossPoint(other, false);
            if (float.IsNaN(cross.X) || float.IsNaN(cross.Y)) return false;
            return includeEnds || other.Contains(cross, false);
        }

        /// <summary>The lines crossing line, those meeting it with an end included.</summary>
        public Lines SearchCrossLines(string[] layers, LineObject line)
        {
            return SearchCrossLines(layers, line, true);
        }

        /// <summary>The lines crossing line; includeEnds also takes the lines that only touch it with an end.</summary>
        public Lines SearchCrossLines(string[] layers, LineObject line, bool includeEnds)
        {
            PointF cross;
            return Filter(l => l != line && OnLayers(l, layers) && Crosses(line, l, includeEnds, out cross));
        }

        /// <summary>The lines crossing line at point; includeEnds also takes the lines that only end there.</summary>
        public Lines SearchCrossLines(string[] layers, LineObject line, PointF point, bool includeEnds)
        {
            PointF cross;
            return Filter(l => l != line && OnLayers(l, layers) && Crosses(line, l, includeEnds, out cross)
                && ObjectBase.Distance(cross, point) < ObjectBase.Tolerance);
        }

        public int SearchCrossLineIndex(string[] layers, LineObject line, PointF point, bool includeEnds)
        {
            PointF cross;
            return FindIndex(l => l != line && OnLayers(l, layers) && Crosses(line, l, includeEnds, out cross)
                && ObjectBase.Distance(cross, point) < ObjectBase.Tolerance);
        }

        public LineObject SearchCrossLine(string[] layers, LineObject line, PointF point, bool includeEnds)
        {
            int i = SearchCrossLineIndex(layers, line, point, includeEnds);
            return i == -1 ? null : this[i];
        }
    }
}
