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

    public partial class frmLock : Form
    {
        public frmLock(bool flag) { }
        public bool Cancel { get; set; }
        public string JointLockType { get; set; }
        public string[] ObjectList { get; set; }
        public string UnitLockType { get; set; }
    }
}
