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

    public partial class Layout
    {
        public Layout(TabPage page, string title, string paper, float scale) { }
        public Layout(TabPage page, string title, string paper, float[] margin, float scale) { }
        public Point Center { get; set; }
        public Point LeftTop { get; set; }
        public string MarginString { get; set; }
        public string Name { get; set; }
        public List<DrawingPanel> Panels { get; set; }
        public string Paper { get; set; }
        public double Ratio { get; set; }
        public string ScaleString { get; set; }
        public string Title { get; set; }
    }
}
