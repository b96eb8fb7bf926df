namespace SYRALIO
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Sorts points by X, then by Y: points along a horizontal line run from left to right,
    /// along a vertical line from bottom to top. Any SortOrder other than Ascending reverses it.
    /// </summary>
    public partial class PointSortComparer : IComparer<PointObject>
    {
        private SortOrder m_SortOrder = SortOrder.Ascending;

        public PointSortComparer() { }

        public SortOrder SortOrder
        {
            get { return m_SortOrder; }
            set { m_SortOrder = value; }
        }

        public int Compare(PointObject x, PointObject y)
        {
            int i = x.X.CompareTo(y.X);
            if (i == 0) i = x.Y.CompareTo(y.Y);
            return m_SortOrder == SortOrder.Ascending ? i : -i;
        }
    }
}
