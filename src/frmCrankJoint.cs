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

    public partial class frmCrankJoint : Form
    {
        public frmCrankJoint(float unitLength) { }
        public bool Cancel { get; set; }
        public object LeftCrankType { get; set; }
        public string LeftJoint { get; set; }
        public HashtableEx ReplacedList { get; set; }
        public object RightCrankType { get; set; }
        public string RightJoint { get; set; }
    }
}
