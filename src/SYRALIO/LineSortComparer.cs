namespace SYRALIO
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Sorts lines by position. By default horizontal lines come first, ordered by Y (then X) of
    /// their left end, and the other lines follow, ordered by X (then Y) of their left/lower end;
    /// so a list of grid lines of one direction sorts from bottom to top or from left to right.
    /// CompareY fixes the key for every line: Y first when true, X first when false.
    /// </summary>
    public partial class LineSortComparer : IComparer<LineObject>
    {
        private SortOrder m_SortOrder = SortOrder.Ascending;
        private bool? m_CompareY = null;

        public LineSortComparer() { }

        /// <summary>Lines of the given direction: horizontal ones sort by Y, others by X.</summary>
        public LineSortComparer(bool isHorizontal, SortOrder sortOrder)
        {
            m_CompareY = isHorizontal;
            m_SortOrder = sortOrder;
        }

        public bool CompareY
        {
            get { return m_CompareY ?? true; }
            set { m_CompareY = value; }
        }

        /// <summary>Any value other than Ascending reverses the order.</summary>
        public SortOrder SortOrder
        {
            get { return m_SortOrder; }
            set { m_SortOrder = value; }
        }

        public int Compare(LineObject x, LineObject y)
        {
            int i;
            if (m_CompareY.HasValue)
            {
                i = CompareKey(x, y, m_CompareY.Value);
            }
            else
            {
                i = (x.IsHorizontal ? 0 : 1).CompareTo(y.IsHorizontal ? 0 : 1);
                if (i == 0) i = CompareKey(x, y, x.IsHorizontal);
            }
            return m_SortOrder == SortOrder.Ascending ? i : -i;
        }

        private static int CompareKey(LineObject x, LineObject y, bool compareY)
        {
            if (compareY)
            {
                int i = x.Bottom.Y.CompareTo(y.Bottom.Y);
                return i != 0 ? i : x.Bottom.X.CompareTo(y.Bottom.X);
            }
            int j = x.Left.X.CompareTo(y.Left.X);
            return j != 0 ? j : x.Left.Y.CompareTo(y.Left.Y);
        }
    }
}
