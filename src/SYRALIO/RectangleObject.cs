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

    public partial class RectangleObject : ObjectBase
    {
        public RectangleObject(PointF location, SizeF size) { }
        public float Bottom { get; set; }
        public LineObject BottomSide { get; set; }
        public Color Color { get; set; }
        public Color CrossColor { get; set; }
        public DashStyle CrossStyle { get; set; }
        public float CrossWidth { get; set; }
        public float Cx { get; set; }
        public float Cy { get; set; }
        public HashtableEx Info { get; set; }
        public float Left { get; set; }
        public PointF LeftBottom { get; set; }
        public bool Locked { get; set; }
        public string Name { get; set; }
        public float Right { get; set; }
        public PointF RightBottom { get; set; }
        public LineObject RightSide { get; set; }
        public PointF RightTop { get; set; }
        public SizeF Size { get; set; }
        public DashStyle Style { get; set; }
        public string Tag { get; set; }
        public float Top { get; set; }
        public bool Visible { get; set; }
        public float Width { get; set; }
        public RectangleObject Clone() { throw new NotImplementedException(); }
        public void CopyData(RectangleObject source) { throw new NotImplementedException(); }
        public PolygonObject ToPolygonObject() { throw new NotImplementedException(); }
    }
}
