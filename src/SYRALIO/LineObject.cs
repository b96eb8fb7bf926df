namespace SYRALIO
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// A straight segment from Start to End. Left is the end with the smaller X (the lower end
    /// of a vertical line), Right the other one; Bottom is the end with the smaller Y (the left
    /// end of a horizontal line), Top the other one. LeftTop* dress the left end of a horizontal
    /// line and the top end of any other line, RightBottom* the opposite end.
    /// </summary>
    public partial class LineObject : ObjectBase
    {
        private PointF m_Start;
        private PointF m_End;
        private float m_Thickness = 0f;
        private int m_ExtLeftLength = 0;
        private int m_ExtRightLength = 0;
        private bool m_StartFill = true;
        private bool m_EndFill = true;
        private LineEndShapeEnum m_LeftTopShape = LineEndShapeEnum.Plain;
        private LineEndShapeEnum m_RightBottomShape = LineEndShapeEnum.Plain;
        private SizeF m_LeftTopSize = SizeF.Empty;
        private SizeF m_RightBottomSize = SizeF.Empty;
        private Color m_LeftTopColor = Color.Black;
        private Color m_RightBottomColor = Color.Black;
        private float m_LeftTopWidth = 1f;
        private float m_RightBottomWidth = 1f;

        public LineObject(PointF start, PointF end)
        {
            m_Start = start;
            m_End = end;
        }

        public LineObject(PointF start, PointF end, string name, Color color, float width, DashStyle style, string layer)
            : this(start, end)
        {
            Name = name;
            Color = color;
            Width = width;
            Style = style;
            Layer = layer;
        }

        public PointF Start { get { return m_Start; } set { m_Start = value; } }
        public PointF End { get { return m_End; } set { m_End = value; } }
        public float Sx { get { return m_Start.X; } }
        public float Sy { get { return m_Start.Y; } }
        public float Ex { get { return m_End.X; } }
        public float Ey { get { return m_End.Y; } }
        public float Ymax { get { return Math.Max(m_Start.Y, m_End.Y); } }
        public PointF MidPoint { get { return new PointF((m_Start.X + m_End.X) / 2f, (m_Start.Y + m_End.Y) / 2f); } }

        // A vertical line's left end is its lower one; a horizontal line's lower end is its left one.
        private bool StartIsLeft { get { return IsVertical ? m_Start.Y <= m_End.Y : m_Start.X < m_End.X; } }
        private bool StartIsBottom { get { return IsHorizontal ? m_Start.X <= m_End.X : m_Start.Y < m_End.Y; } }

        public PointF Left { get { return StartIsLeft ? m_Start : m_End; } }
        /// <summary>Setting Right moves whichever end is the right one now.</summary>
        public PointF Right
        {
            get { return StartIsLeft ? m_End : m_Start; }
            set { if (StartIsLeft) m_End = value; else m_Start = value; }
        }
        public PointF Bottom { get { return StartIsBottom ? m_Start : m_End; } }
        public PointF Top { get { return StartIsBottom ? m_End : m_Start; } }

        public bool IsHorizontal { get { return Math.Abs(m_End.Y - m_Start.Y) < Tolerance; } }
        public bool IsVertical { get { return Math.Abs(m_End.X - m_Start.X) < Tolerance; } }
        public bool IsInclined { get { return !IsHorizontal && !IsVertical; } }
        /// <summary>Inclined and rising from left to right.</summary>
        public bool IsUpward { get { return IsInclined && Right.Y > Left.Y; } }
        /// <summary>Inclined and falling from left to right.</summary>
        public bool IsDownward { get { return IsInclined && Right.Y < Left.Y; } }

        /// <summary>Drawn width of the member (beam width), not the pen width.</summary>
        public float Thickness { get { return m_Thickness; } set { m_Thickness = value; } }
        /// <summary>Length the drawn line runs past its left/top end (negative: stops short).</summary>
        public int ExtLeftLength { get { return m_ExtLeftLength; } set { m_ExtLeftLength = value; } }
        /// <summary>Length the drawn line runs past its right/bottom end (negative: stops short).</summary>
        public int ExtRightLength { get { return m_ExtRightLength; } set { m_ExtRightLength = value; } }
        public bool StartFill { get { return m_StartFill; } set { m_StartFill = value; } }
        public bool EndFill { get { return m_EndFill; } set { m_EndFill = value; } }
        public LineEndShapeEnum LeftTopShape { get { return m_LeftTopShape; } set { m_LeftTopShape = value; } }
        public LineEndShapeEnum RightBottomShape { get { return m_RightBottomShape; } set { m_RightBottomShape = value; } }
        public SizeF LeftTopSize { get { return m_LeftTopSize; } set { m_LeftTopSize = value; } }
        public SizeF RightBottomSize { get { return m_RightBottomSize; } set { m_RightBottomSize = value; } }
        public Color LeftTopColor { get { return m_LeftTopColor; } set { m_LeftTopColor = value; } }
        public Color RightBottomColor { get { return m_RightBottomColor; } set { m_RightBottomColor = value; } }
        public float LeftTopWidth { get { return m_LeftTopWidth; } set { m_LeftTopWidth = value; } }
        public float RightBottomWidth { get { return m_RightBottomWidth; } set { m_RightBottomWidth = value; } }

        public LineObject Clone()
        {
            LineObject line = (LineObject)MemberwiseClone();
            CopyBaseTo(line);
            return line;
        }

        public float GetLength()
        {
            return Distance(m_Start, m_End);
        }

        /// <summary>
        /// Angle in degrees, 0 to 360 counter-clockwise from +X, of the direction from origin
        /// (one of the ends) to the other end.
        /// </summary>
        public float GetAngle(PointF origin)
        {
            PointF other = origin.Equals(m_End) ? m_Start : m_End;
            double deg = Math.Atan2(other.Y - origin.Y, other.X - origin.X) * 180.0 / Math.PI;
            if (deg < 0) deg += 360.0;
            return (float)deg;
        }

        /// <summary>Y of the point on the (endless) line at x; NaN for a vertical line.</summary>
        public float GetY(float x)
        {
            if (IsVertical) return float.NaN;
            return m_Start.Y + (x - m_Start.X) * (m_End.Y - m_Start.Y) / (m_End.X - m_Start.X);
        }

        /// <summary>
        /// True when point lies on the line. limitless: anywhere on the endless line, ends and
        /// beyond included; otherwise strictly between the ends (touching an end does not count).
        /// </summary>
        public bool Contains(PointF point, bool limitless = false)
        {
            float len = GetLength();
            if (len < Tolerance) return false;
            double dx = (m_End.X - m_Start.X) / len;
            double dy = (m_End.Y - m_Start.Y) / len;
            double px = point.X - m_Start.X;
            double py = point.Y - m_Start.Y;
            if (Math.Abs(px * dy - py * dx) > Tolerance) return false;
            if (limitless) return true;
            double t = px * dx + py * dy;
            return t > Tolerance && t < len - Tolerance;
        }

        /// <summary>True when point lies on the segment, its ends included.</summary>
        internal bool ContainsOrTouches(PointF point)
        {
            return Distance(point, m_Start) < Tolerance || Distance(point, m_End) < Tolerance || Contains(point, false);
        }

        /// <summary>Crossing point with other, both taken as endless lines.</summary>
        public PointF GetCrossPoint(LineObject other)
        {
            return GetCrossPoint(other, true);
        }

        /// <summary>
        /// Crossing point with other. extend: the lines are taken as endless; otherwise the point
        /// must lie on both segments (ends included). Parallel lines or no crossing give NaN, NaN.
        /// </summary>
        public PointF GetCrossPoint(LineObject other, bool extend)
        {
            PointF none = new PointF(float.NaN, float.NaN);
            double ax = m_End.X - m_Start.X, ay = m_End.Y - m_Start.Y;
            double bx = other.m_End.X - other.m_Start.X, by = other.m_End.Y - other.m_Start.Y;
            double den = ax * by - ay * bx;
            double la = Math.Sqrt(ax * ax + ay * ay), lb = Math.Sqrt(bx * bx + by * by);
            if (la < Tolerance || lb < Tolerance || Math.Abs(den) < 1e-9 * la * lb) return none;
            double cx = other.m_Start.X - m_Start.X, cy = other.m_Start.Y - m_Start.Y;
            double t = (cx * by - cy * bx) / den;
            double u = (cx * ay - cy * ax) / den;
            if (!extend)
            {
                double ta = Tolerance / la, tb = Tolerance / lb;
                if (t < -ta || t > 1 + ta || u < -tb || u > 1 + tb) return none;
            }
            return new PointF((float)(m_Start.X + t * ax), (float)(m_Start.Y + t * ay));
        }

        /// <summary>
        /// Point at distance length past the Left end (isLeft) or the Right end, along the line;
        /// a negative length gives a point inside the line, measured from that end.
        /// </summary>
        public PointF GetExtendedPoint(bool isLeft, float length)
        {
            PointF from = isLeft ? Left : Right;
            PointF to = isLeft ? Right : Left;
            float len = GetLength();
            if (len == 0f) return from;
            return new PointF(from.X + (from.X - to.X) * length / len, from.Y + (from.Y - to.Y) * length / len);
        }

        /// <summary>
        /// True when both lines lie on the same endless line and share a stretch longer than the
        /// tolerance; lines that only meet end to end are not duplicates.
        /// </summary>
        public bool IsDuplicate(LineObject other)
        {
            float len = GetLength();
            if (len < Tolerance || other.GetLength() < Tolerance) return false;
            if (!Contains(other.m_Start, true) || !Contains(other.m_End, true)) return false;
            double dx = (m_End.X - m_Start.X) / len;
            double dy = (m_End.Y - m_Start.Y) / len;
            double t1 = (other.m_Start.X - m_Start.X) * dx + (other.m_Start.Y - m_Start.Y) * dy;
            double t2 = (other.m_End.X - m_Start.X) * dx + (other.m_End.Y - m_Start.Y) * dy;
            double overlap = Math.Min(len, Math.Max(t1, t2)) - Math.Max(0, Math.Min(t1, t2));
            return overlap > Tolerance;
        }

        /// <summary>A copy turned about center by angle degrees (counter-clockwise).</summary>
        public LineObject Rotated(PointF center, float angle)
        {
            LineObject line = Clone();
            line.m_Start = Rotate(m_Start, center, angle);
            line.m_End = Rotate(m_End, center, angle);
            return line;
        }

        /// <summary>
        /// The band of the given width centred on the line as a four-cornered polygon; a width
        /// of 0 or less uses Thickness. The polygon takes the line's pen and layer.
        /// </summary>
        public PolygonObject ToPolygonObject(float width)
        {
            float w = width > 0 ? width : m_Thickness;
            float len = GetLength();
            float nx = 0f, ny = 0f;
            if (len > 0f)
            {
                nx = -(m_End.Y - m_Start.Y) / len * w / 2f;
                ny = (m_End.X - m_Start.X) / len * w / 2f;
            }
            PointF[] points = new PointF[]
            {
                new PointF(m_Start.X + nx, m_Start.Y + ny), new PointF(m_End.X + nx, m_End.Y + ny),
                new PointF(m_End.X - nx, m_End.Y - ny), new PointF(m_Start.X - nx, m_Start.Y - ny)
            };
            return new PolygonObject(points, Name, Color, Width, Style, Layer);
        }
    }
}
