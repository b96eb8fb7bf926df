namespace SYRALIO
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// A closed polygon through Points (the closing side from the last point back to the first
    /// is implied).
    /// </summary>
    public partial class PolygonObject : ObjectBase
    {
        private PointF[] m_Points;
        private bool m_IsFill = false;
        private Color m_FillColor = Color.Empty;

        public PolygonObject(PointF[] points)
        {
            m_Points = (PointF[])points.Clone();
        }

        public PolygonObject(PointF[] points, string name, Color color, float width, DashStyle style, string layer)
            : this(points)
        {
            Name = name;
            Color = color;
            Width = width;
            Style = style;
            Layer = layer;
        }

        public PointF[] Points { get { return m_Points; } }
        public bool IsFill { get { return m_IsFill; } set { m_IsFill = value; } }
        public Color FillColor { get { return m_FillColor; } set { m_FillColor = value; } }

        /// <summary>The sides in point order, the closing side last; zero-length sides are skipped.</summary>
        public LineObject[] Side
        {
            get
            {
                System.Collections.Generic.List<LineObject> sides = new System.Collections.Generic.List<LineObject>();
                for (int i = 0; i < m_Points.Length; i++)
                {
                    PointF p1 = m_Points[i];
                    PointF p2 = m_Points[(i + 1) % m_Points.Length];
                    if (!p1.Equals(p2)) sides.Add(new LineObject(p1, p2, string.Empty, Color, Width, Style, Layer));
                }
                return sides.ToArray();
            }
        }

        /// <summary>Signed area by the shoelace formula: positive when the points run counter-clockwise.</summary>
        internal float SignedArea
        {
            get
            {
                double a = 0;
                for (int i = 0; i < m_Points.Length; i++)
                {
                    PointF p1 = m_Points[i];
                    PointF p2 = m_Points[(i + 1) % m_Points.Length];
                    a += (double)p1.X * p2.Y - (double)p2.X * p1.Y;
                }
                return (float)(a / 2.0);
            }
        }

        public LineObject LeftSide { get { return GetExtremeSide(PolygonLocationEnum.Left, l => -Math.Min(l.Sx, l.Ex)); } }
        public LineObject RightSide { get { return GetExtremeSide(PolygonLocationEnum.Right, l => Math.Max(l.Sx, l.Ex)); } }
        public LineObject BottomSide { get { return GetExtremeSide(PolygonLocationEnum.Bottom, l => -Math.Min(l.Sy, l.Ey)); } }
        public LineObject TopSide { get { return GetExtremeSide(PolygonLocationEnum.Top, l => Math.Max(l.Sy, l.Ey)); } }

        // The side facing the given way that lies furthest out; null when no side faces that way.
        private LineObject GetExtremeSide(PolygonLocationEnum location, Func<LineObject, float> outwardness)
        {
            LineObject result = null;
            foreach (LineObject side in Side)
            {
                if (GetSideLocation(side) != location) continue;
                if (result == null || outwardness(side) > outwardness(result)) result = side;
            }
            return result;
        }

        // Which way the outside of the polygon lies from this side, by its larger normal component.
        private PolygonLocationEnum GetSideLocation(LineObject side)
        {
            float dx = side.Ex - side.Sx;
            float dy = side.Ey - side.Sy;
            float nx = dy, ny = -dx;
            if (SignedArea < 0) { nx = -nx; ny = -ny; }
            if (Math.Abs(nx) >= Math.Abs(ny)) return nx < 0 ? PolygonLocationEnum.Left : PolygonLocationEnum.Right;
            return ny > 0 ? PolygonLocationEnum.Top : PolygonLocationEnum.Bottom;
        }

        /// <summary>Inside the polygon or on its boundary.</summary>
        internal bool Contains(PointF point)
        {
            foreach (LineObject side in Side)
            {
                if (side.ContainsOrTouches(point)) return true;
            }
            bool inside = false;
            for (int i = 0, j = m_Points.Length - 1; i < m_Points.Length; j = i++)
            {
                PointF pi = m_Points[i], pj = m_Points[j];
                if ((pi.Y > point.Y) != (pj.Y > point.Y) &&
                    point.X < (pj.X - pi.X) * (point.Y - pi.Y) / (pj.Y - pi.Y) + pi.X)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>True when the whole line lies inside the polygon or on its boundary.</summary>
        public bool Contains(LineObject line)
        {
            if (!Contains(line.Start) || !Contains(line.End) || !Contains(line.MidPoint)) return false;
            // A side crossing the line in its middle means the line leaves a concave polygon.
            foreach (LineObject side in Side)
            {
                PointF p = line.GetCrossPoint(side, false);
                if (float.IsNaN(p.X)) continue;
                if (line.Contains(p, false) && side.Contains(p, false)) return false;
            }
            return true;
        }

        /// <summary>
        /// For a line lying on a side: the side of the polygon it forms (Left, Right, Top or
        /// Bottom). For any other line: InPolygon or OutPolygon by its midpoint.
        /// </summary>
        public PolygonLocationEnum GetLocation(LineObject line)
        {
            foreach (LineObject side in Side)
            {
                if (side.IsDuplicate(line)) return GetSideLocation(side);
            }
            return Contains(line.MidPoint) ? PolygonLocationEnum.InPolygon : PolygonLocationEnum.OutPolygon;
        }

        /// <summary>
        /// OnPolygonCoundary when the line lies on a side with both ends on the boundary,
        /// InsideOnPolygonCoundary when it runs along a side only in part, otherwise InPolygon or
        /// OutPolygon by its midpoint.
        /// </summary>
        public PolygonLocationEnum GetDuplicatedLocation(LineObject line)
        {
            foreach (LineObject side in Side)
            {
                if (!side.IsDuplicate(line)) continue;
                if (OnBoundary(line.Start) && OnBoundary(line.End)) return PolygonLocationEnum.OnPolygonCoundary;
                return PolygonLocationEnum.InsideOnPolygonCoundary;
            }
            return Contains(line.MidPoint) ? PolygonLocationEnum.InPolygon : PolygonLocationEnum.OutPolygon;
        }

        private bool OnBoundary(PointF point)
        {
            foreach (LineObject side in Side)
            {
                if (side.ContainsOrTouches(point)) return true;
            }
            return false;
        }

        public PolygonObject Clone()
        {
            PolygonObject polygon = (PolygonObject)MemberwiseClone();
            polygon.m_Points = (PointF[])m_Points.Clone();
            CopyBaseTo(polygon);
            return polygon;
        }

        /// <summary>A copy turned about center by angle degrees (counter-clockwise).</summary>
        public PolygonObject GetRotated(PointF center, float angle)
        {
            PolygonObject polygon = Clone();
            for (int i = 0; i < polygon.m_Points.Length; i++) polygon.m_Points[i] = Rotate(m_Points[i], center, angle);
            return polygon;
        }
    }
}
