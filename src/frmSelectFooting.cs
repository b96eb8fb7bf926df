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

    public partial class frmSelectFooting : Form
    {
        public frmSelectFooting(Rbf rbf, DrawingPanel dp, frmDesigner owner) { }
        public bool Cancel { get; set; }
        public int Index { get; set; }
        public LineObject Object { get; set; }
        public bool ShowCancelButton { get; set; }
    }
}
