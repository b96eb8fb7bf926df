namespace SYRALIO
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// A circular arc about (Cx, Cy) running counter-clockwise from StartAngle to EndAngle
    /// (degrees from +X, Y up).
    /// </summary>
    public partial class ArcObject : ObjectBase
    {
        private PointF m_Center;
        private float m_Radius;
        private float m_StartAngle;
        private float m_EndAngle;
        private PointF m_Start;
        private PointF m_End;

        public ArcObject(PointF center, float radius, float startAngle, float endAngle, string name, Color color, float width, DashStyle style, string layer)
        {
            m_Center = center;
            m_Radius = radius;
            m_StartAngle = startAngle;
            m_EndAngle = endAngle;
            UpdateEnds();
            Name = name;
            Color = color;
            Width = width;
            Style = style;
            Layer = layer;
        }

        public PointF Center { get { return m_Center; } set { m_Center = value; UpdateEnds(); } }
        public float Cx { get { return m_Center.X; } }
        public float Cy { get { return m_Center.Y; } }
        public float Radius { get { return m_Radius; } set { m_Radius = value; UpdateEnds(); } }
        public float StartAngle { get { return m_StartAngle; } set { m_StartAngle = value; m_Start = GetPoint(value); } }
        public float EndAngle { get { return m_EndAngle; } set { m_EndAngle = value; m_End = GetPoint(value); } }

        /// <summary>
        /// The end at StartAngle. Setting it keeps the given point exactly (e.g. a tangent point
        /// on a line, so the line's end and the arc's meet) and turns StartAngle towards it.
        /// </summary>
        public PointF Start { get { return m_Start; } set { m_Start = value; m_StartAngle = GetAngle(value); } }
        /// <summary>The end at EndAngle; setting it works like setting Start.</summary>
        public PointF End { get { return m_End; } set { m_End = value; m_EndAngle = GetAngle(value); } }

        private void UpdateEnds()
        {
            m_Start = GetPoint(m_StartAngle);
            m_End = GetPoint(m_EndAngle);
        }

        private float GetAngle(PointF point)
        {
            double deg = Math.Atan2(point.Y - m_Center.Y, point.X - m_Center.X) * 180.0 / Math.PI;
            return (float)(deg < 0 ? deg + 360.0 : deg);
        }

        /// <summary>Counter-clockwise sweep from StartAngle to EndAngle, in (0, 360] degrees.</summary>
        public float SweepAngle
        {
            get
            {
                float sweep = (m_EndAngle - m_StartAngle) % 360f;
                if (sweep <= 0f) sweep += 360f;
                return sweep;
            }
        }

        private PointF GetPoint(float angle)
        {
            double rad = angle * Math.PI / 180.0;
            return new PointF((float)(m_Center.X + m_Radius * Math.Cos(rad)), (float)(m_Center.Y + m_Radius * Math.Sin(rad)));
        }

        public float GetLength()
        {
            return (float)(m_Radius * SweepAngle * Math.PI / 180.0);
        }

        public ArcObject Clone()
        {
            ArcObject arc = (ArcObject)MemberwiseClone();
            CopyBaseTo(arc);
            return arc;
        }
    }
}
