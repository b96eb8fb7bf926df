namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class frmLocation : Form
    {
        public frmLocation(frmDesigner owner, DrawingPanel dp) { }
        public bool Cancel { get; set; }
        public int Index { get; set; }
        public LineObject LObject { get; set; }
        public PolygonObject PObject { get; set; }
        public bool ShowCancelButton { get; set; }
    }
}
