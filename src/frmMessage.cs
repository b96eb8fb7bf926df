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

    public partial class frmMessage : Form
    {
        public frmMessage() { }
        public bool Cancel { get; set; }
        public string Message { get; set; }
        public string Prompt { get; set; }
        public bool ShowCancelButton { get; set; }
    }
}
