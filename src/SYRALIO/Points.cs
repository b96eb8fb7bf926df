/*
 * Keeps the marker points of a panel, along with the settings given to newly placed ones. Lookups
 * return a new Points that holds the matches. Copy adds a shifted clone, whereas Move shifts the
 * given point in place and AddPoints hands the given collection to AddRange without cloning its
 * points first.
 */
namespace SYRALIO
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// The point objects of a panel. Color, Layer, Shape, Size, Style and Width are what the
    /// panel gives newly placed points.
    /// </summary>
    public partial class Points : ObjectCollection<PointObject>
    {
        private Color m_Color = Color.Black;
        private string m_Layer = string.Empty;
        private PointShapeEnum m_Shape = PointShapeEnum.Circle;
        private SizeF m_Size = new SizeF(100f, 100f);
        private DashStyle m_Style = DashStyle.Solid;
        private float m_Width = 1f;

        public Points() { }

        public Color Color { get { return m_Color; } set { m_Color = value; } }
        public string Layer { get { return m_Layer; } set { m_Layer = value; } }
        public PointShapeEnum Shape { get { return m_Shape; } set { m_Shape = value; } }
        public SizeF Size { get { return m_Size; } set { m_Size = value; } }
        public DashStyle Style { get { return m_Style; } set { m_Style = value; } }
        public float Width { get { return m_Width; } set { m_Width = value; } }

        public override object Clone()
        {
            Points points = new Points();
            points.m_Color = m_Color; points.m_Layer = m_Layer; points.m_Shape = m_Shape;
            points.m_Size = m_Size; points.m_Style = m_Style; points.m_Width = m_Width;
            // The default settings are copied first; CloneInto then receives the new collection
            // and a delegate that copies each item through PointObject.Clone.
            return CloneInto(points, p => p.Clone());
        }

        public void AddPoints(Points points)
        {
            AddRange(points);
        }

        /// <summary>Adds a copy of point shifted by (dx, dy).</summary>
        public void Copy(PointObject point, float dx, float dy)
        {
            // Cloning before moving leaves the given point where it was; only the shifted copy
            // joins this collection.
            PointObject copy = point.Clone();
            copy.Move(dx, dy);
            Add(copy);
        }

        public void Move(PointObject point, float dx, float dy)
        {
            point.Move(dx, dy);
        }

        /// <summary>The first point on layers lying at point, or null.</summary>
        public PointObject Search(string[] layers, PointF point)
        {
            // The distance must be strictly below ObjectBase.Tolerance, so a point exactly
            // Tolerance away is not found.
            return Find(p => OnLayers(p, layers) && ObjectBase.Distance(p.Point, point) < ObjectBase.Tolerance);
        }

        public Points SearchByLayer(string[] layers)
        {
            // The result is built with new Points, so it carries the default Color, Layer, Shape,
            // Size, Style and Width rather than this collection's settings; with no match it is
            // empty.
            Points result = new Points();
            foreach (PointObject p in this) if (OnLayers(p, layers)) result.Add(p);
            return result;
        }

        public Points SearchByName(string name)
        {
            Points result = new Points();
            // Names are compared with string ==, which is ordinal and case-sensitive.
            foreach (PointObject p in this) if (p.Name == name) result.Add(p);
            return result;
        }
    }
}
