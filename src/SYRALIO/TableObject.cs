namespace SYRALIO
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;

    /// <summary>
    /// A table drawn from the rows of a DataTable, its left-top corner at Location. Type 1 adds
    /// a header row of column captions; row indexes (NofRow, MergeCell) count that row. Sizes
    /// are in drawing units with the font size taken as the text height. The data rows can be
    /// split into NofDivide parts drawn side by side, each with the header.
    /// </summary>
    public partial class TableObject : ObjectBase
    {
        private PointF m_Location;
        private int m_Type;
        private string[] m_Captions;
        private string[][] m_Cells;
        private float[] m_ColWidth;
        private ContentAlignment[] m_TextAlign;
        private List<MergeCell> m_MergeCells = new List<MergeCell>();
        private Font m_Font = new Font(FontFamily.GenericSansSerif, 3.5f);
        private Font m_HeaderFont = new Font(FontFamily.GenericSansSerif, 3.5f);
        private int m_SpaceW = 2;
        private int m_NofDivide = 1;
        private float m_RowHeight = 0f;

        public TableObject(DataTable table, PointF location, int type)
            : this(table, location, type, string.Empty, string.Empty, null, null)
        {
        }

        /// <param name="filter">Row filter of the view the rows are read through.</param>
        /// <param name="sort">Sort of that view.</param>
        /// <param name="rightAligns">Columns aligned to the right.</param>
        /// <param name="formats">Number format per column (e.g. "0"); empty leaves the value as it is.</param>
        public TableObject(DataTable table, PointF location, int type, string filter, string sort, bool[] rightAligns, string[] formats)
        {
            m_Location = location;
            m_Type = type;
            int nc = table.Columns.Count;
            m_Captions = new string[nc];
            m_ColWidth = new float[nc];
            m_TextAlign = new ContentAlignment[nc];
            for (int j = 0; j < nc; j++)
            {
                m_Captions[j] = table.Columns[j].Caption;
                bool right = rightAligns != null && j < rightAligns.Length && rightAligns[j];
                m_TextAlign[j] = right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            }
            DataView view = new DataView(table, filter ?? string.Empty, sort ?? string.Empty, DataViewRowState.CurrentRows);
            m_Cells = new string[view.Count][];
            for (int i = 0; i < view.Count; i++)
            {
                m_Cells[i] = new string[nc];
                for (int j = 0; j < nc; j++)
                {
                    object value = view[i][j];
                    string format = formats != null && j < formats.Length ? formats[j] : null;
                    if (!string.IsNullOrEmpty(format) && value is IFormattable) m_Cells[i][j] = ((IFormattable)value).ToString(format, null);
                    else m_Cells[i][j] = Convert.ToString(value);
                }
            }
        }

        public PointF Location { get { return m_Location; } set { m_Location = value; } }
        public bool HasHeader { get { return m_Type != 0; } }
        public int NofCol { get { return m_Captions.Length; } }
        /// <summary>Rows of the whole table, the header row included.</summary>
        public int NofRow { get { return m_Cells.Length + (HasHeader ? 1 : 0); } }
        public float[] ColWidth { get { return m_ColWidth; } }
        public ContentAlignment[] TextAlign { get { return m_TextAlign; } }
        public List<MergeCell> MergeCells { get { return m_MergeCells; } }
        public Font Font { get { return m_Font; } set { m_Font = value; } }
        public Font HeaderFont { get { return m_HeaderFont; } set { m_HeaderFont = value; } }
        /// <summary>Blank kept on each side of a cell text.</summary>
        public int SpaceW { get { return m_SpaceW; } set { m_SpaceW = value; } }
        public float RowHeight { get { return m_RowHeight; } }

        /// <summary>Number of parts the data rows are split into (1: not split).</summary>
        public int NofDivide { get { return m_NofDivide; } set { m_NofDivide = Math.Max(1, value); } }

        /// <summary>Data rows in each part (the last part may have fewer).</summary>
        public int RowsPerPart { get { return (m_Cells.Length + m_NofDivide - 1) / m_NofDivide; } }

        /// <summary>Width of one part.</summary>
        public new float Width
        {
            get
            {
                float w = 0f;
                foreach (float cw in m_ColWidth) w += cw;
                return w;
            }
        }

        /// <summary>Height of one part, header included.</summary>
        public float Height { get { return (RowsPerPart + (HasHeader ? 1 : 0)) * m_RowHeight; } }
        /// <summary>Width of all parts side by side, one SpaceW apart.</summary>
        public float TotalWidth { get { return NofDivide * Width + (NofDivide - 1) * m_SpaceW; } }
        public float TotalHeight { get { return Height; } }

        /// <summary>Text of a cell; row 0 is the header row when the table has one.</summary>
        public string GetText(int row, int col)
        {
            if (HasHeader)
            {
                if (row == 0) return m_Captions[col];
                row--;
            }
            return m_Cells[row][col];
        }

        /// <summary>
        /// Sets the row height from the fonts. fitColumns also widens each column to its widest
        /// text (a width set beforehand is kept when it is larger).
        /// </summary>
        public void SetSize(bool fitColumns)
        {
            m_RowHeight = Math.Max(m_Font.Size, HasHeader ? m_HeaderFont.Size : 0f) + 2f;
            if (!fitColumns) return;
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                for (int j = 0; j < NofCol; j++)
                {
                    float w = m_ColWidth[j];
                    for (int i = 0; i < NofRow; i++)
                    {
                        Font font = HasHeader && i == 0 ? m_HeaderFont : m_Font;
                        w = Math.Max(w, MeasureWidth(g, GetText(i, j), font) + 2 * m_SpaceW);
                    }
                    m_ColWidth[j] = w;
                }
            }
        }

        // Text width in drawing units, the font size being the text height.
        private static float MeasureWidth(Graphics g, string text, Font font)
        {
            if (string.IsNullOrEmpty(text)) return 0f;
            float px = g.MeasureString(text, font).Width;
            float emPx = font.SizeInPoints * g.DpiX / 72f;
            return px / emPx * font.Size;
        }
    }
}
