namespace SYRALIO
{
    using System;
    using System.Drawing;

    /// <summary>
    /// The texts of a panel (also its StringBuffer of texts waiting to be placed). Font and
    /// Layer are what the panel gives newly placed texts.
    /// </summary>
    public partial class Strings : ObjectCollection<StringObject>
    {
        private Font m_Font = null;
        private string m_Layer = string.Empty;

        public Font Font { get { return m_Font; } set { m_Font = value; } }
        public string Layer { get { return m_Layer; } set { m_Layer = value; } }

        public override object Clone()
        {
            Strings strings = new Strings();
            strings.m_Font = m_Font; strings.m_Layer = m_Layer;
            return CloneInto(strings, s => s.Clone());
        }

        /// <summary>Queues a black text on the collection's layer; the panel places it on the next click.</summary>
        public void Add(string text, float angle, Font font)
        {
            Add(new StringObject(text, PointF.Empty, angle, font ?? m_Font, Color.Black, m_Layer));
        }

        public void Remove(int index)
        {
            RemoveAt(index);
        }

        /// <summary>Hides every text.</summary>
        public void HideLayer()
        {
            SetVisible(null, false);
        }

        public Strings SearchByTag(string tag)
        {
            Strings result = new Strings();
            foreach (StringObject s in this) if (s.Tag == tag) result.Add(s);
            return result;
        }

        public Strings SearchByText(string[] layers, string text)
        {
            Strings result = new Strings();
            foreach (StringObject s in this) if (OnLayers(s, layers) && s.Text == text) result.Add(s);
            return result;
        }
    }
}
