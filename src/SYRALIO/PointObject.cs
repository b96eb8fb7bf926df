namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class PointObject : ObjectBase
    {
        public PointObject(PointF point, string layer, PointShapeEnum shape, SizeF size, Color color, float width) { }
        public PointObject(PointF point, string layer, PointShapeEnum shape, SizeF size, Color color, float width, DashStyle style) { }
        public PointObject(PointF point, string layer, PointShapeEnum shape, SizeF size, Color color, float width, DashStyle style, string name) { }
        public Color Color { get; set; }
        public bool HighLight { get; set; }
        public HashtableEx Info { get; set; }
        public bool IsFill { get; set; }
        public bool Locked { get; set; }
        public string Name { get; set; }
        public PointF Point { get; set; }
        public SizeF Size { get; set; }
        public DashStyle Style { get; set; }
        public bool Visible { get; set; }
        public float Width { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public PointObject Clone() { throw new NotImplementedException(); }
        public void Move(float dx, float dy) { throw new NotImplementedException(); }
        public PointObject Rotated(PointF center, float angle) { throw new NotImplementedException(); }
    }
}
