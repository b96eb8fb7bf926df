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

    public partial class LineSortComparer : IComparer<LineObject>
    {
        public LineSortComparer() { }
        public LineSortComparer(bool isHorizontal, SortOrder sortOrder) { }
        public bool CompareY { get; set; }
        public SortOrder SortOrder { get; set; }
        public int Compare(LineObject x, LineObject y) { throw new NotImplementedException(); }
    }
}
