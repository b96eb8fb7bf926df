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

    public partial class StringObject : ObjectBase
    {
        public StringObject(string text, PointF location, float size, Font font, Color color) { }
        public StringObject(string text, PointF location, float size, Font font, Color color, string layer) { }
        public float Angle { get; set; }
        public Font Font { get; set; }
        public HashtableEx Info { get; set; }
        public PointF LeftTop { get; set; }
        public string Tag { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
    }
}
