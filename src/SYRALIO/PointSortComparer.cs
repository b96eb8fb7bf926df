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

    public partial class PointSortComparer : IComparer<PointObject>
    {
        public PointSortComparer() { }
        public SortOrder SortOrder { get; set; }
        public int Compare(PointObject x, PointObject y) { throw new NotImplementedException(); }
    }
}
