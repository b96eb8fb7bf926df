/*
 * Holds a panel's rectangles, with the pen, cross pen and cross-line setting given to newly drawn
 * ones. Changing Layer also records when it changed, by drawing a number from the counter
 * Lines.s_LayerStamp.
 */
namespace SYRALIO
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// The rectangles of a panel. The pen, cross pen and ShowCrossLine are what the panel gives
    /// newly drawn rectangles.
    /// </summary>
    public partial class Rectangles : ObjectCollection<RectangleObject>
    {
        private Color m_Color = Color.Black;
        private string m_Layer = string.Empty;
        private DashStyle m_Style = DashStyle.Solid;
        private float m_Width = 1f;
        private bool m_ShowCrossLine = false;
        private Color m_CrossColor = Color.Black;
        private DashStyle m_CrossStyle = DashStyle.Solid;
        private float m_CrossWidth = 1f;

        public Color Color { get { return m_Color; } set { m_Color = value; } }
        /// <summary>
        /// Every assignment, even of the same layer, increments the shared Lines.s_LayerStamp and
        /// keeps the new value, so among stamps drawn from that counter a larger one marks a later
        /// layer change.
        /// </summary>
        public string Layer { get { return m_Layer; } set { m_Layer = value; LayerStamp = ++Lines.s_LayerStamp; } }

        /// <summary>See Lines.LayerStamp.</summary>
        internal long LayerStamp { get; private set; }
        public DashStyle Style { get { return m_Style; } set { m_Style = value; } }
        public float Width { get { return m_Width; } set { m_Width = value; } }
        public bool ShowCrossLine { get { return m_ShowCrossLine; } set { m_ShowCrossLine = value; } }
        public Color CrossColor { get { return m_CrossColor; } set { m_CrossColor = value; } }
        public DashStyle CrossStyle { get { return m_CrossStyle; } set { m_CrossStyle = value; } }
        public float CrossWidth { get { return m_CrossWidth; } set { m_CrossWidth = value; } }

        public override object Clone()
        {
            Rectangles rects = new Rectangles();
            // m_Layer is copied directly rather than through Layer, so the clone's LayerStamp
            // stays at its default of 0.
            rects.m_Color = m_Color; rects.m_Layer = m_Layer; rects.m_Style = m_Style; rects.m_Width = m_Width;
            rects.m_ShowCrossLine = m_ShowCrossLine; rects.m_CrossColor = m_CrossColor;
            rects.m_CrossStyle = m_CrossStyle; rects.m_CrossWidth = m_CrossWidth;
            // Each rectangle is copied through RectangleObject.Clone.
            return CloneInto(rects, r => r.Clone());
        }
    }
}
