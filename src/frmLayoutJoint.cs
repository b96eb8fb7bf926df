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

    public partial class frmLayoutJoint : Form
    {
        public frmLayoutJoint() { }
        public bool Cancel { get; set; }
        public bool LowerMainBar { get; set; }
        public float MaxDistanceUsingSJ { get; set; }
        public bool MidBar { get; set; }
        public float MinCrank { get; set; }
        public bool TransmitBar { get; set; }
        public bool UpperMainBar { get; set; }
    }
}
