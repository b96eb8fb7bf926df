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

    public partial class frmLayoutBlockParts : Form
    {
        public frmLayoutBlockParts(frmDesigner owner, DrawingPanel dp, List<string> list) { }
        public string BlockParts { get; set; }
        public bool Cancel { get; set; }
        public string Extract { get; set; }
        public int Index { get; set; }
        public PointObject Object { get; set; }
        public bool ShowCancelButton { get; set; }
        public bool ShowDistance { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
    }
}
