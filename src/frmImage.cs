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

    public partial class frmImage : Form
    {
        public frmImage(string fileName) { }
        public bool Cancel { get; set; }
        public Image Image { get; set; }
        public Point P1 { get; set; }
        public Point P2 { get; set; }
        public float Ratio { get; set; }
    }
}
