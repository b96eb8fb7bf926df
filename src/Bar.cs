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

    public partial class Bar
    {
        public Bar(PointObject point) { }
        public PointF Center { get; set; }
        public string Diameter { get; set; }
        public float FootingTopLevel { get; set; }
        public string Layer { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
    }
}
