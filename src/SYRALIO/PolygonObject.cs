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

    public partial class PolygonObject : ObjectBase
    {
        public PolygonObject(PointF[] points) { }
        public PolygonObject(PointF[] points, string layer, Color color, float width, DashStyle style, string name) { }
        public LineObject BottomSide { get; set; }
        public Color Color { get; set; }
        public Color FillColor { get; set; }
        public HashtableEx Info { get; set; }
        public bool IsFill { get; set; }
        public LineObject LeftSide { get; set; }
        public PointF[] Points { get; set; }
        public LineObject RightSide { get; set; }
        public LineObject[] Side { get; set; }
        public string Tag { get; set; }
        public LineObject TopSide { get; set; }
        public bool Visible { get; set; }
        public PolygonObject Clone() { throw new NotImplementedException(); }
        public bool Contains(LineObject line) { throw new NotImplementedException(); }
        public PolygonLocationEnum GetDuplicatedLocation(LineObject line) { throw new NotImplementedException(); }
        public PolygonLocationEnum GetLocation(LineObject line) { throw new NotImplementedException(); }
        public PolygonObject GetRotated(PointF center, float angle) { throw new NotImplementedException(); }
    }
}
