namespace SYRALIO
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// The polygons of a panel. Color, Layer, Style and Width are what the panel gives newly
    /// drawn polygons.
    /// </summary>
    public partial class Polygons : ObjectCollection<PolygonObject>
    {
        private Color m_Color = Color.Black;
        private string m_Layer = string.Empty;
        private DashStyle m_Style = DashStyle.Solid;
        private float m_Width = 1f;

        public Color Color { get { return m_Color; } set { m_Color = value; } }
        public string Layer { get { return m_Layer; } set { m_Layer = value; } }
        public DashStyle Style { get { return m_Style; } set { m_Style = value; } }
        public float Width { get { return m_Width; } set { m_Width = value; } }

        public override object Clone()
        {
            Polygons polygons = new Polygons();
            polygons.m_Color = m_Color; polygons.m_Layer = m_Layer; polygons.m_Style = m_Style; polygons.m_Width = m_Width;
            return CloneInto(polygons, p => p.Clone());
        }

        /// <summary>Gives the polygons of layer the visibility visible.</summary>
        public void HideLayer(string layer, bool visible)
        {
            SetVisible(layer, visible);
        }

        public Polygons SearchByLayer(string layer)
        {
            Polygons result = new Polygons();
            foreach (PolygonObject p in this) if (p.Layer == layer) result.Add(p);
            return result;
        }

        /// <summary>Sets the polygons of layer to enabled and all the others to othersEnabled.</summary>
        public void SetEnabled(string layer, bool enabled, bool othersEnabled)
        {
            foreach (PolygonObject p in this) p.Enabled = p.Layer == layer ? enabled : othersEnabled;
        }
    }
}
