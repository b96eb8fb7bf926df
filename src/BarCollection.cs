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

    public partial class BarCollection : List<Bar>
    {
        public BarCollection() { }
        public BarCollection Clone() { throw new NotImplementedException(); }
        public float GetBottom() { throw new NotImplementedException(); }
        public float GetTop() { throw new NotImplementedException(); }
        public Points ToPoints() { throw new NotImplementedException(); }
    }
}
