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

    public partial class frmParts : Form
    {
        public frmParts(Rbf rbf, frmDesigner owner, DrawingPanel dp) { }
        public bool Cancel { get; set; }
        public int Index { get; set; }
        public int NofSamePoints { get; set; }
        public PointObject Object { get; set; }
        public bool ShowCancelButton { get; set; }
        public bool ShowDistance { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
    }
}
