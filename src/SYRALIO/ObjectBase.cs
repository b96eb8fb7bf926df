namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Common part of every drawing object: name, layer, tag, pen, the Info bag and the flags the
    /// panel reads when it paints and selects. Coordinates are world coordinates (mm) with Y
    /// growing upward, so Top is the end with the larger Y.
    /// </summary>
    public partial class ObjectBase
    {
        /// <summary>
        /// Distance under which two coordinates count as the same in the geometry tests and the
        /// searches (on a line, crossing at a point, ends meeting).
        /// </summary>
        public const float Tolerance = 0.01f;

        private string m_Name = string.Empty;
        private string m_Layer = string.Empty;
        private string m_Tag = string.Empty;
        private Color m_Color = Color.Black;
        private float m_Width = 1.0f;
        private DashStyle m_Style = DashStyle.Solid;
        private HashtableEx m_Info = new HashtableEx();
        private bool m_Locked = false;
        private bool m_Visible = true;
        private bool m_Enabled = true;
        private bool m_HighLight = false;

        public string Name { get { return m_Name; } set { m_Name = value ?? string.Empty; } }
        public string Layer { get { return m_Layer; } set { m_Layer = value ?? string.Empty; } }
        public string Tag { get { return m_Tag; } set { m_Tag = value ?? string.Empty; } }
        public Color Color { get { return m_Color; } set { m_Color = value; } }
        /// <summary>Pen width used when the object is painted.</summary>
        public float Width { get { return m_Width; } set { m_Width = value; } }
        public DashStyle Style { get { return m_Style; } set { m_Style = value; } }
        /// <summary>Free key/value data of the object; never null.</summary>
        public HashtableEx Info { get { return m_Info; } set { m_Info = value ?? new HashtableEx(); } }
        /// <summary>A locked object is kept as it is by the jobs that rebuild the drawing.</summary>
        public bool Locked { get { return m_Locked; } set { m_Locked = value; } }
        public bool Visible { get { return m_Visible; } set { m_Visible = value; } }
        /// <summary>Only enabled objects can be picked on the panel.</summary>
        public bool Enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        /// <summary>Painted in the highlight colour (e.g. a duplicated bar) until cleared.</summary>
        public bool HighLight { get { return m_HighLight; } set { m_HighLight = value; } }

        /// <summary>Copies the common part into target, with its own copy of Info.</summary>
        protected void CopyBaseTo(ObjectBase target)
        {
            target.m_Name = m_Name;
            target.m_Layer = m_Layer;
            target.m_Tag = m_Tag;
            target.m_Color = m_Color;
            target.m_Width = m_Width;
            target.m_Style = m_Style;
            target.m_Info = m_Info.Clone();
            target.m_Locked = m_Locked;
            target.m_Visible = m_Visible;
            target.m_Enabled = m_Enabled;
            target.m_HighLight = m_HighLight;
        }

        internal static float Distance(PointF p1, PointF p2)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>Turns point about center by angle degrees, counter-clockwise (Y up).</summary>
        internal static PointF Rotate(PointF point, PointF center, float angle)
        {
            double rad = angle * Math.PI / 180.0;
            double cos = Math.Cos(rad);
            double sin = Math.Sin(rad);
            double dx = point.X - center.X;
            double dy = point.Y - center.Y;
            return new PointF((float)(center.X + dx * cos - dy * sin), (float)(center.Y + dx * sin + dy * cos));
        }
    }

    /// <summary>A collection kept by the undo manager: it can be copied and later put back.</summary>
    internal interface IObjectCollection
    {
        /// <summary>The collection this one was cloned from (null for an original).</summary>
        object Source { get; }
        object Clone();
        /// <summary>Replaces the contents with the given objects.</summary>
        void Restore(IList items);
    }

    /// <summary>
    /// Base of the panel's object collections (Lines, Points, ...): the layer and enabled/visible
    /// helpers they share. Clone makes deep copies of the objects.
    /// </summary>
    public abstract class ObjectCollection<T> : List<T>, IObjectCollection where T : ObjectBase
    {
        private object m_Source = null;

        object IObjectCollection.Source { get { return m_Source; } }

        /// <summary>A new collection of copies of the objects (boxed, as kept by UndoRedo).</summary>
        public abstract object Clone();

        void IObjectCollection.Restore(IList items)
        {
            Clear();
            foreach (object item in items) Add((T)item);
        }

        /// <summary>Marks a clone as made from this collection, so undo puts it back here.</summary>
        protected TCol CloneInto<TCol>(TCol clone, Func<T, T> copy) where TCol : ObjectCollection<T>
        {
            foreach (T item in this) clone.Add(copy(item));
            clone.m_Source = this;
            return clone;
        }

        /// <summary>True when obj lies on one of layers (null: any layer).</summary>
        protected static bool OnLayers(T obj, string[] layers)
        {
            return layers == null || Array.IndexOf(layers, obj.Layer) >= 0;
        }

        /// <summary>Makes every object pickable or not.</summary>
        public void SetEnabled(bool enabled)
        {
            foreach (T obj in this) obj.Enabled = enabled;
        }

        /// <summary>Makes the objects of one layer pickable or not; the others keep their state.</summary>
        public void SetEnabled(string layer, bool enabled)
        {
            foreach (T obj in this) if (obj.Layer == layer) obj.Enabled = enabled;
        }

        /// <summary>Shows or hides the objects of one layer.</summary>
        protected void SetVisible(string layer, bool visible)
        {
            foreach (T obj in this) if (layer == null || obj.Layer == layer) obj.Visible = visible;
        }
    }
}
