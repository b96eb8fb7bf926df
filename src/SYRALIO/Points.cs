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

    public partial class Points : List<PointObject>
    {
        public Points() { }
        public Color Color { get; set; }
        public string Layer { get; set; }
        public PointShapeEnum Shape { get; set; }
        public SizeF Size { get; set; }
        public DashStyle Style { get; set; }
        public float Width { get; set; }
        public void AddPoints(Points points) { throw new NotImplementedException(); }
        public object Clone() { throw new NotImplementedException(); }
        public void Copy(PointObject point, float dx, float dy) { throw new NotImplementedException(); }
        public void Move(PointObject point, float dx, float dy) { throw new NotImplementedException(); }
        public PointObject Search(string[] layers, PointF point) { throw new NotImplementedException(); }
        public Points SearchByLayer(string[] layers) { throw new NotImplementedException(); }
        public Points SearchByName(string name) { throw new NotImplementedException(); }
        public void SetEnabled(bool enabled) { throw new NotImplementedException(); }
        public void SetEnabled(string layer, bool enabled) { throw new NotImplementedException(); }
    }
}
