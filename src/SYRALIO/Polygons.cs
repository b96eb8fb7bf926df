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

    public partial class Polygons : List<PolygonObject>
    {
        public Color Color { get; set; }
        public string Layer { get; set; }
        public DashStyle Style { get; set; }
        public float Width { get; set; }
        public object Clone() { throw new NotImplementedException(); }
        public void HideLayer(string layer, bool flag) { throw new NotImplementedException(); }
        public Polygons SearchByLayer(string layer) { throw new NotImplementedException(); }
        public void SetEnabled(bool enabled) { throw new NotImplementedException(); }
        public void SetEnabled(string layer, bool enabled, bool flag) { throw new NotImplementedException(); }
    }
}
