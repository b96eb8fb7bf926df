/*
 * Compares two units for sorting: Length decides first, with its sign flipped for Descending, and
 * only an equal length falls through to an ordinal Code comparison.
 */
namespace RebarFactory
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// ユニットを長さで並べる（同じ長さは符号の昇順）。SortOrder.None は並べ替えない。
    /// </summary>
    public partial class UnitSortComparer : IComparer<UnitObject>
    {
        private SortOrder m_Order = SortOrder.Ascending;

        public UnitSortComparer(SortOrder order)
        {
            m_Order = order;
        }

        public int Compare(UnitObject x, UnitObject y)
        {
            if (m_Order == SortOrder.None) return 0;
            int result = x.Length.CompareTo(y.Length);
            // The flip comes before the tie check, so Descending never reverses the Code order of
            // equal lengths.
            if (m_Order == SortOrder.Descending) result = -result;
            if (result == 0) result = string.CompareOrdinal(x.Code, y.Code);
            return result;
        }
    }
}
