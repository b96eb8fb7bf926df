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

    public partial class UnitSortComparer : IComparer<UnitObject>
    {
        public UnitSortComparer(SortOrder order) { }
        public int Compare(UnitObject x, UnitObject y) { throw new NotImplementedException(); }
    }
}
