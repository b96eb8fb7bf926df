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

    public partial class Parts
    {
        public Parts(string name, int quantity) { }
        public string Name { get; set; }
        public int Quantity { get; set; }
    }
}
