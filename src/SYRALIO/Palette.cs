namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class Palette
    {
        public Palette(string objectName, byte red, byte green, byte blue, DashStyle style, float width, float displayWidth) { }
        public Color Color { get; set; }
        public float DisplayWidth { get; set; }
        public string Object { get; set; }
        public DashStyle Style { get; set; }
        public float Width { get; set; }
    }
}
