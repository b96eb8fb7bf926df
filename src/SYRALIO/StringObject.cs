/*
 * Holds one placed text: its string, anchor point, rotation angle and font, with colour and layer
 * set through the base class; Clone and Move let callers copy or shift it.
 */
namespace SYRALIO
{
    using System;
    using System.Drawing;

    /// <summary>
    /// A text placed with its left-top corner at LeftTop and turned by Angle degrees about that
    /// corner.
    /// </summary>
    public partial class StringObject : ObjectBase
    {
        private string m_Text;
        private PointF m_LeftTop;
        private float m_Angle;
        private Font m_Font;

        public StringObject(string text, PointF location, float angle, Font font, Color color)
        {
            // A null text is stored as empty, as the Text setter also does, so Text never returns
            // null.
            m_Text = text ?? string.Empty;
            m_LeftTop = location;
            m_Angle = angle;
            m_Font = font;
            Color = color;
        }

        public StringObject(string text, PointF location, float angle, Font font, Color color, string layer)
            : this(text, location, angle, font, color)
        {
            Layer = layer;
        }

        public string Text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public PointF LeftTop { get { return m_LeftTop; } set { m_LeftTop = value; } }
        public float X { get { return m_LeftTop.X; } }
        public float Y { get { return m_LeftTop.Y; } }
        public float Angle { get { return m_Angle; } set { m_Angle = value; } }
        public Font Font { get { return m_Font; } set { m_Font = value; } }

        public StringObject Clone()
        {
            // MemberwiseClone copies fields shallowly, so the clone and the original share the
            // same Font instance; CopyBaseTo is then called with the clone.
            StringObject so = (StringObject)MemberwiseClone();
            CopyBaseTo(so);
            return so;
        }

        public void Move(float dx, float dy)
        {
            // Only the anchor shifts and Angle is unchanged, so the text turns about its new
            // corner; e.g. (10, 5) moved by (3, -2) becomes (13, 3).
            m_LeftTop = new PointF(m_LeftTop.X + dx, m_LeftTop.Y + dy);
        }
    }
}
