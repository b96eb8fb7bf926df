namespace SYRALIO
{
    using System;
    using System.Drawing;

    /// <summary>A block of table cells drawn as one cell with its own text.</summary>
    public partial class MergeCell
    {
        private int[] m_Range;
        private string m_Text = string.Empty;
        private ContentAlignment m_TextAlign = ContentAlignment.MiddleLeft;

        /// <param name="range">{ first row, last row, first column, last column }, inclusive.</param>
        public MergeCell(int[] range)
        {
            m_Range = range;
        }

        public int Row1 { get { return m_Range[0]; } }
        public int Row2 { get { return m_Range[1]; } }
        public int Col1 { get { return m_Range[2]; } }
        public int Col2 { get { return m_Range[3]; } }
        public string Text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public ContentAlignment TextAlign { get { return m_TextAlign; } set { m_TextAlign = value; } }

        public bool Contains(int row, int col)
        {
            return Row1 <= row && row <= Row2 && Col1 <= col && col <= Col2;
        }
    }
}
