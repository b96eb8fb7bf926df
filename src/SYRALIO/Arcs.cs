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

    public partial class Arcs : List<ArcObject>
    {
        public Arcs() { }
        public ArcObject SearchByEnd(string[] layers, PointF point, ArcObject except = null) { throw new NotImplementedException(); }
        public Arcs SearchByLayer(string layer) { throw new NotImplementedException(); }
    }
}
