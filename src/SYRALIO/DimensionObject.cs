namespace SYRALIO
{
    using System;
    using System.Drawing;

    /// <summary>
    /// A dimension between two points, shown with Text laid out by Layout and TextLocation.
    /// StartSize and EndSize are the lengths of its two extension lines.
    /// </summary>
    public partial class DimensionObject : ObjectBase
    {
        private PointF m_Point1;
        private PointF m_Point2;
        private string m_Text;
        private DimLayoutEnum m_Layout;
        private DimTextLocationEnum m_TextLocation;
        private float m_StartSize;
        private float m_EndSize;
        private Font m_Font;

        public DimensionObject(PointF p1, PointF p2, string text, DimLayoutEnum layout, DimTextLocationEnum textLocation, float startSize, float endSize)
        {
            m_Point1 = p1;
            m_Point2 = p2;
            m_Text = text ?? string.Empty;
            m_Layout = layout;
            m_TextLocation = textLocation;
            m_StartSize = startSize;
            m_EndSize = endSize;
        }

        public PointF Point1 { get { return m_Point1; } set { m_Point1 = value; } }
        public PointF Point2 { get { return m_Point2; } set { m_Point2 = value; } }
        public string Text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public DimLayoutEnum Layout { get { return m_Layout; } set { m_Layout = value; } }
        public DimTextLocationEnum TextLocation { get { return m_TextLocation; } set { m_TextLocation = value; } }
        public float StartSize { get { return m_StartSize; } set { m_StartSize = value; } }
        public float EndSize { get { return m_EndSize; } set { m_EndSize = value; } }
        public Font Font { get { return m_Font; } set { m_Font = value; } }

        /// <summary>
        /// The measured length: the X span for a horizontal layout, the Y span for a vertical one,
        /// the distance between the points for the others.
        /// </summary>
        public float Value
        {
            get
            {
                switch (m_Layout)
                {
                    case DimLayoutEnum.Horizontal:
                    case DimLayoutEnum.HorizontalMirror:
                        return Math.Abs(m_Point2.X - m_Point1.X);
                    case DimLayoutEnum.Vertical:
                    case DimLayoutEnum.VerticalMirror:
                        return Math.Abs(m_Point2.Y - m_Point1.Y);
                    default:
                        return Distance(m_Point1, m_Point2);
                }
            }
        }

        public DimensionObject Clone()
        {
            DimensionObject dim = (DimensionObject)MemberwiseClone();
            CopyBaseTo(dim);
            return dim;
        }
    }
}
