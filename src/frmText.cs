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

    public partial class frmText : Form
    {
        public frmText(float value) { }
        public bool Cancel { get; set; }
        public float DrawingAngle { get; set; }
        public Font DrawingFont { get; set; }
        public string DrawingText { get; set; }
    }
}
