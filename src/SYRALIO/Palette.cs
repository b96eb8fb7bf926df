namespace SYRALIO
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// The pen of one kind of drawn object (Object is its name, e.g. "スターラップ"): colour,
    /// dash style, printed width and the width shown on screen.
    /// </summary>
    public partial class Palette
    {
        private string m_Object;
        private Color m_Color;
        private DashStyle m_Style;
        private float m_Width;
        private float m_DisplayWidth;

        public Palette(string objectName, byte red, byte green, byte blue, DashStyle style, float width, float displayWidth)
        {
            m_Object = objectName;
            m_Color = Color.FromArgb(red, green, blue);
            m_Style = style;
            m_Width = width;
            m_DisplayWidth = displayWidth;
        }

        public string Object { get { return m_Object; } }
        public Color Color { get { return m_Color; } }
        public DashStyle Style { get { return m_Style; } }
        public float Width { get { return m_Width; } }
        public float DisplayWidth { get { return m_DisplayWidth; } }
    }
}
