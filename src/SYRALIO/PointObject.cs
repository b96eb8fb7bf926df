/*
 * Holds one marker point with its shape, box size and fill flag, on top of the pen and layer
 * settings that ObjectBase carries. The constructors chain from shortest to longest, and each one
 * adds one setting. Move shifts the point in place. Clone and Rotated return independent copies,
 * and Rotated changes only the copy's point.
 */
namespace SYRALIO
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// A marker at one point (joint, part, bar section) drawn with Shape in a box of Size
    /// centred on Point.
    /// </summary>
    public partial class PointObject : ObjectBase
    {
        private PointF m_Point;
        /// <summary>
        /// Every constructor overwrites this Circle initialiser, because they all chain to the
        /// first one, which assigns shape.
        /// </summary>
        private PointShapeEnum m_Shape = PointShapeEnum.Circle;
        private SizeF m_Size;
        /// <summary>
        /// No constructor sets the fill flag, so every new marker starts unfilled until IsFill is
        /// assigned.
        /// </summary>
        private bool m_IsFill = false;

        public PointObject(PointF point, string name, PointShapeEnum shape, SizeF size, Color color, float width)
        {
            m_Point = point;
            m_Shape = shape;
            m_Size = size;
            Name = name;
            Color = color;
            Width = width;
        }

        public PointObject(PointF point, string name, PointShapeEnum shape, SizeF size, Color color, float width, DashStyle style)
            : this(point, name, shape, size, color, width)
        {
            Style = style;
        }

        public PointObject(PointF point, string name, PointShapeEnum shape, SizeF size, Color color, float width, DashStyle style, string layer)
            : this(point, name, shape, size, color, width, style)
        {
            Layer = layer;
        }

        public PointF Point { get { return m_Point; } set { m_Point = value; } }
        public float X { get { return m_Point.X; } }
        public float Y { get { return m_Point.Y; } }
        public PointShapeEnum Shape { get { return m_Shape; } set { m_Shape = value; } }
        public SizeF Size { get { return m_Size; } set { m_Size = value; } }
        public bool IsFill { get { return m_IsFill; } set { m_IsFill = value; } }

        public PointObject Clone()
        {
            // All fields of this class are value types, so the memberwise copy already has its own
            // point and size. CopyBaseTo then runs from this object onto the copy.
            PointObject point = (PointObject)MemberwiseClone();
            CopyBaseTo(point);
            return point;
        }

        public void Move(float dx, float dy)
        {
            // PointF is a struct, so a new value is built: (10, 20) moved by (5, -3) becomes (15,
            // 17).
            m_Point = new PointF(m_Point.X + dx, m_Point.Y + dy);
        }

        /// <summary>A copy turned about center by angle degrees (counter-clockwise).</summary>
        public PointObject Rotated(PointF center, float angle)
        {
            PointObject point = Clone();
            point.m_Point = Rotate(m_Point, center, angle);
            return point;
        }
    }
}
