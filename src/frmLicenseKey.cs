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

    public partial class frmLicenseKey : Form
    {
        public frmLicenseKey() { }
        public bool Cancel { get; set; }
        public DateTime ExpirationDate { get; set; }
        public bool Launched { get; set; }
        public string SerialCode { get; set; }
    }
}
