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

    public partial class MergeCell
    {
        public MergeCell(int[] range) { }
        public string Text { get; set; }
        public ContentAlignment TextAlign { get; set; }
    }
}
