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

    public partial class frmGenerateBaseLines : Form
    {
        public frmGenerateBaseLines(Rbf rbf) { }
        public bool Cancel { get; set; }
        public string[] XNameArray { get; set; }
        public float XPitch { get; set; }
        public string[] YNameArray { get; set; }
        public float YPitch { get; set; }
    }
}
