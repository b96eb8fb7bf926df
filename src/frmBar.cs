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

    public partial class frmBar : Form
    {
        public frmBar() { }
        public bool Cancel { get; set; }
        public string Diameter { get; set; }
        public float Length { get; set; }
        public bool LengthEnabled { get; set; }
        public bool NoWeldEnabled { get; set; }
        public string Prompt { get; set; }
    }
}
