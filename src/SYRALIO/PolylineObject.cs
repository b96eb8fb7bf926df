/*
 * Stores an open polyline as its own copy of a point array. Lines turns it into one LineObject per
 * consecutive pair, and GetTotalLength sums the pair distances. Move and Clone shift or copy the
 * array.
 */
namespace SYRALIO
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>An open chain of straight segments through Points.</summary>
    public partial class PolylineObject : ObjectBase
    {
        private PointF[] m_Points;

        public PolylineObject(PointF[] points)
        {
            m_Points = (PointF[])points.Clone();
        }

        public PolylineObject(PointF[] points, string name, Color color, float width, DashStyle style, string layer)
            : this(points)
        {
            Name = name;
            Color = color;
            Width = width;
            Style = style;
            Layer = layer;
        }

        /// <summary>
        /// Returns the stored array itself, so writing an element changes this polyline.
        /// </summary>
        public PointF[] Points { get { return m_Points; } }
        /// <summary>
        /// The start and end coordinates read the first and last elements, and they throw on an
        /// empty array.
        /// </summary>
        public float Sx { get { return m_Points[0].X; } }
        public float Sy { get { return m_Points[0].Y; } }
        public float Ex { get { return m_Points[m_Points.Length - 1].X; } }
        public float Ey { get { return m_Points[m_Points.Length - 1].Y; } }

        /// <summary>The segments in order, each with the polyline's pen and layer.</summary>
        public LineObject[] Lines
        {
            get
            {
                // Math.Max keeps the size at zero for an empty array; otherwise n points give n -
                // 1 segments, so a single point gives none.
                LineObject[] lines = new LineObject[Math.Max(0, m_Points.Length - 1)];
                for (int i = 0; i < lines.Length; i++)
                    lines[i] = new LineObject(m_Points[i], m_Points[i + 1], Name, Color, Width, Style, Layer);
                return lines;
            }
        }

        public float GetTotalLength()
        {
            float length = 0f;
            // The loop stops before the last index, so fewer than two points give a length of 0.
            for (int i = 0; i < m_Points.Length - 1; i++) length += Distance(m_Points[i], m_Points[i + 1]);
            return length;
        }

        public void Move(float dx, float dy)
        {
            for (int i = 0; i < m_Points.Length; i++) m_Points[i] = new PointF(m_Points[i].X + dx, m_Points[i].Y + dy);
        }

        public PolylineObject Clone()
        {
            PolylineObject polyline = (PolylineObject)MemberwiseClone();
            // MemberwiseClone alone would share the array with the original, and moving the copy
            // would then also move this polyline; cloning the array prevents that.
            polyline.m_Points = (PointF[])m_Points.Clone();
            CopyBaseTo(polyline);
            return polyline;
        }
    }
}
