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

    public partial class Rectangles : List<RectangleObject>
    {
        public Color Color { get; set; }
        public Color CrossColor { get; set; }
        public DashStyle CrossStyle { get; set; }
        public float CrossWidth { get; set; }
        public string Layer { get; set; }
        public bool ShowCrossLine { get; set; }
        public DashStyle Style { get; set; }
        public float Width { get; set; }
        public object Clone() { throw new NotImplementedException(); }
        public void SetEnabled(bool enabled) { throw new NotImplementedException(); }
        public void SetEnabled(string layer, bool enabled) { throw new NotImplementedException(); }
    }
}
