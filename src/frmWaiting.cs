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

    public partial class frmWaiting : Form
    {
        public frmWaiting() { }
        public int PgbMax { get; set; }
        public int PgbMin { get; set; }
        public int PgbValue { get; set; }
        public bool ShowCancelButton { get; set; }
    }
}
