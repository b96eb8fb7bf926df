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

    public partial class PolylineObject : ObjectBase
    {
        public float Ex { get; set; }
        public float Ey { get; set; }
        public HashtableEx Info { get; set; }
        public LineObject[] Lines { get; set; }
        public float Sx { get; set; }
        public float Sy { get; set; }
        public float Width { get; set; }
        public float GetTotalLength() { throw new NotImplementedException(); }
    }
}
