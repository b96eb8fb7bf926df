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

    public partial class Polylines : List<PolylineObject>
    {
        public void Copy(PolylineObject polyline, float dx, float dy) { throw new NotImplementedException(); }
        public void Move(PolylineObject polyline, float dx, float dy) { throw new NotImplementedException(); }
        public Polylines SearchByLayer(string layer) { throw new NotImplementedException(); }
    }
}
