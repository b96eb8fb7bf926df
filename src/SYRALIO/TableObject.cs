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

    public partial class TableObject : ObjectBase
    {
        public TableObject(DataTable table, PointF location, int type) { }
        public TableObject(DataTable table, PointF location, int type, string title, string subTitle, bool[] flags, string[] texts) { }
        public float[] ColWidth { get; set; }
        public Font Font { get; set; }
        public Font HeaderFont { get; set; }
        public float Height { get; set; }
        public List<MergeCell> MergeCells { get; set; }
        public int NofCol { get; set; }
        public int NofDivide { get; set; }
        public int NofRow { get; set; }
        public int SpaceW { get; set; }
        public ContentAlignment[] TextAlign { get; set; }
        public float TotalHeight { get; set; }
        public float TotalWidth { get; set; }
        public float Width { get; set; }
        public void SetSize(bool flag) { throw new NotImplementedException(); }
    }
}
