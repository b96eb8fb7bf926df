/*
 * Models an axis-parallel rectangle in Y-up coordinates from a left-top corner and a size, and
 * derives every edge, corner and the centre from those two values. Two sides can be produced as
 * LineObjects and the whole shape as a PolygonObject, each taking the rectangle's pen and layer.
 * Clone makes an independent copy, while CopyData overwrites this object's geometry and cross pen
 * from another rectangle.
 */
namespace SYRALIO
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// An axis-parallel rectangle given by its left-top corner (Location; Top is the larger Y)
    /// and Size. With ShowCrossLine its diagonals are drawn with the Cross pen.
    /// </summary>
    public partial class RectangleObject : ObjectBase
    {
        private PointF m_Location;
        private SizeF m_Size;
        private bool m_ShowCrossLine = false;
        private Color m_CrossColor = Color.Black;
        private DashStyle m_CrossStyle = DashStyle.Solid;
        private float m_CrossWidth = 1f;

        public RectangleObject(PointF location, SizeF size)
        {
            m_Location = location;
            m_Size = size;
        }

        public RectangleObject(PointF location, SizeF size, string name, Color color, float width, DashStyle style, string layer)
            : this(location, size)
        {
            Name = name;
            Color = color;
            Width = width;
            Style = style;
            Layer = layer;
        }

        /// <summary>The left-top corner.</summary>
        public PointF Location { get { return m_Location; } set { m_Location = value; } }
        public SizeF Size { get { return m_Size; } set { m_Size = value; } }
        /// <summary>
        /// Top is Location.Y and Bottom subtracts the height, so Y grows upward: Location (10, 50)
        /// with Size (20, 30) gives Left 10, Right 30, Top 50, Bottom 20, Cx 20 and Cy 35.
        /// </summary>
        public float Left { get { return m_Location.X; } }
        public float Right { get { return m_Location.X + m_Size.Width; } }
        public float Top { get { return m_Location.Y; } }
        public float Bottom { get { return m_Location.Y - m_Size.Height; } }
        public float Cx { get { return m_Location.X + m_Size.Width / 2f; } }
        public float Cy { get { return m_Location.Y - m_Size.Height / 2f; } }
        public PointF LeftTop { get { return m_Location; } }
        public PointF LeftBottom { get { return new PointF(Left, Bottom); } }
        public PointF RightTop { get { return new PointF(Right, Top); } }
        public PointF RightBottom { get { return new PointF(Right, Bottom); } }
        /// <summary>
        /// BottomSide runs left to right and RightSide runs bottom to top; both get an empty name.
        /// </summary>
        public LineObject BottomSide { get { return new LineObject(LeftBottom, RightBottom, string.Empty, Color, Width, Style, Layer); } }
        public LineObject RightSide { get { return new LineObject(RightBottom, RightTop, string.Empty, Color, Width, Style, Layer); } }
        public float Area { get { return m_Size.Width * m_Size.Height; } }

        public bool ShowCrossLine { get { return m_ShowCrossLine; } set { m_ShowCrossLine = value; } }
        public Color CrossColor { get { return m_CrossColor; } set { m_CrossColor = value; } }
        public DashStyle CrossStyle { get { return m_CrossStyle; } set { m_CrossStyle = value; } }
        public float CrossWidth { get { return m_CrossWidth; } set { m_CrossWidth = value; } }

        public RectangleObject Clone()
        {
            // Every field here is a value type, so the memberwise copy shares no geometry with
            // this rectangle. CopyBaseTo then runs from this object onto the copy.
            RectangleObject rect = (RectangleObject)MemberwiseClone();
            CopyBaseTo(rect);
            return rect;
        }

        /// <summary>Takes over the geometry, pens and data of source (with its own copy of Info).</summary>
        public void CopyData(RectangleObject source)
        {
            m_Location = source.m_Location;
            m_Size = source.m_Size;
            m_ShowCrossLine = source.m_ShowCrossLine;
            m_CrossColor = source.m_CrossColor;
            m_CrossStyle = source.m_CrossStyle;
            m_CrossWidth = source.m_CrossWidth;
            source.CopyBaseTo(this);
        }

        /// <summary>The four corners, left-top first and then clockwise, as a polygon.</summary>
        public PolygonObject ToPolygonObject()
        {
            // With Y upward these corners run clockwise, so the shoelace sum is negative: for
            // width w and height h the signed area is -w·h. The cross pen and ShowCrossLine are
            // not passed to the polygon.
            PointF[] points = new PointF[] { LeftTop, RightTop, RightBottom, LeftBottom };
            return new PolygonObject(points, Name, Color, Width, Style, Layer);
        }
    }
}
