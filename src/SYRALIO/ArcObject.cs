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

    public partial class ArcObject : ObjectBase
    {
        public ArcObject(PointF center, float radius, float startAngle, float endAngle, string name, Color color, float width, DashStyle style, string layer) { }
        public Color Color { get; set; }
        public float Cx { get; set; }
        public float Cy { get; set; }
        public PointF End { get; set; }
        public float EndAngle { get; set; }
        public HashtableEx Info { get; set; }
        public float Radius { get; set; }
        public PointF Start { get; set; }
        public float StartAngle { get; set; }
        public float Width { get; set; }
        public float GetLength() { throw new NotImplementedException(); }
    }
}
