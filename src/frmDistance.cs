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

    public partial class frmDistance : Form
    {
        public frmDistance() { }
        public string BaseLineName { get; set; }
        public bool Cancel { get; set; }
        public string Prompt { get; set; }
        public bool ShowBaseLineName { get; set; }
        public float X { get; set; }
        public bool XEnabled { get; set; }
        public float Y { get; set; }
        public bool YEnabled { get; set; }
    }
}
