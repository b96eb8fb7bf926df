namespace SYRALIO
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 項目・設定値の一覧グリッド。Windows Forms の DataGridView に、編集開始前の BeforeEdit と
    /// 候補リスト ComboList を加えたもの。
    /// </summary>
    public partial class FlexGridEx : DataGridView
    {
        private string m_ColumnInfo = string.Empty;
        private string m_StyleInfo = string.Empty;
        private string m_ComboList = string.Empty;
        private bool m_UseCompatibleTextRendering = false;

        public FlexGridEx()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AllowUserToOrderColumns = false;
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.CellSelect;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            BackgroundColor = SystemColors.Window;
        }

        /// <summary>
        /// Raised before a cell goes into edit mode. Setting Cancel keeps the cell as it is; setting
        /// ComboList in the handler gives the cell its list of choices for this edit.
        /// </summary>
        public event DataGridViewCellCancelEventHandler BeforeEdit;

        /// <summary>
        /// Choices of the cell about to be edited, separated by '|', e.g. "Yes|No". A list that
        /// starts with '|' also accepts any typed text, with the choices offered as completions.
        /// Empty means plain text. It is reset before each BeforeEdit.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ComboList
        {
            get { return m_ComboList; }
            set { m_ComboList = value ?? string.Empty; }
        }

        /// <summary>
        /// Layout string "columns,fixedColumns,frozenColumns,..,..,defaultWidth,Columns:".
        /// A fixed column is shown as the row header; a default width of -1 lets the columns fill
        /// the grid.
        /// </summary>
        public string ColumnInfo
        {
            get { return m_ColumnInfo; }
            set
            {
                m_ColumnInfo = value ?? string.Empty;
                string[] fields = m_ColumnInfo.Split(',');
                int fixedColumns;
                if (fields.Length > 1 && int.TryParse(fields[1], out fixedColumns))
                {
                    RowHeadersVisible = fixedColumns > 0;
                    RowHeadersWidth = 22;
                }
                int width;
                if (fields.Length > 5 && int.TryParse(fields[5], out width))
                {
                    if (width > 0)
                    {
                        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                        for (int i = 0; i < Columns.Count; i++) Columns[i].Width = width;
                    }
                    else AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                }
            }
        }

        /// <summary>
        /// Styles as "Name{Key:Value;...}" separated by tabs. Normal sets the cells, Fixed the
        /// headers and Highlight the selection; the keys are Font, BackColor and ForeColor.
        /// </summary>
        public string StyleInfo
        {
            get { return m_StyleInfo; }
            set
            {
                m_StyleInfo = value ?? string.Empty;
                ApplyStyleInfo();
            }
        }

        /// <summary>
        /// Kept as set by the designer; the grid draws its text with the DataGridView renderer.
        /// </summary>
        public bool UseCompatibleTextRendering
        {
            get { return m_UseCompatibleTextRendering; }
            set { m_UseCompatibleTextRendering = value; }
        }

        public override bool BeginEdit(bool selectAll)
        {
            DataGridViewCell cell = CurrentCell;
            if (cell == null || cell.IsInEditMode) return base.BeginEdit(selectAll);

            int col = cell.ColumnIndex;
            int row = cell.RowIndex;
            m_ComboList = string.Empty;
            DataGridViewCellCancelEventArgs e = new DataGridViewCellCancelEventArgs(col, row);
            if (BeforeEdit != null) BeforeEdit(this, e);
            if (e.Cancel) return false;

            SetEditor(row, col);
            return base.BeginEdit(selectAll);
        }

        /// <summary>
        /// Columns set to fill are laid out again once the bound columns exist or are shown or
        /// hidden; Mono's grid fills them only when it is resized.
        /// </summary>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            if (AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill) OnResize(EventArgs.Empty);
        }

        protected override void OnColumnStateChanged(DataGridViewColumnStateChangedEventArgs e)
        {
            base.OnColumnStateChanged(e);
            if (AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill) OnResize(EventArgs.Empty);
        }

        /// <summary>
        /// A bound row's errors (DataRow.SetColumnError) are shown on its cells.
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= Rows.Count) return;
            IDataErrorInfo info = Rows[e.RowIndex].DataBoundItem as IDataErrorInfo;
            if (info == null) return;
            DataGridViewCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];
            string error = info[Columns[e.ColumnIndex].DataPropertyName] ?? string.Empty;
            if (cell.ErrorText != error) cell.ErrorText = error;
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);

            // The text editor is shared by every text cell, so the completions are set or cleared
            // on each edit.
            TextBox tb = e.Control as TextBox;
            if (tb == null) return;
            if (m_ComboList.StartsWith("|"))
            {
                AutoCompleteStringCollection source = new AutoCompleteStringCollection();
                source.AddRange(GetItems().ToArray());
                tb.AutoCompleteCustomSource = source;
                tb.AutoCompleteSource = AutoCompleteSource.CustomSource;
                tb.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            }
            else tb.AutoCompleteMode = AutoCompleteMode.None;
        }

        /// <summary>
        /// A list without a leading '|' is edited in a drop-down list; any other cell in a text
        /// box. The cell is swapped before editing starts, while it is not in edit mode.
        /// </summary>
        private void SetEditor(int row, int col)
        {
            if (row < 0 || col < 0) return;
            DataGridViewCell cell = Rows[row].Cells[col];
            bool isList = m_ComboList != string.Empty && !m_ComboList.StartsWith("|");

            if (isList)
            {
                DataGridViewComboBoxCell combo = cell as DataGridViewComboBoxCell;
                if (combo == null)
                {
                    combo = new DataGridViewComboBoxCell();
                    combo.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                    combo.FlatStyle = FlatStyle.Flat;
                }
                combo.Items.Clear();
                List<string> items = GetItems();
                // The current value stays a valid choice, so an empty or old value still shows.
                string value = Convert.ToString(cell.Value);
                if (!items.Contains(value)) items.Insert(0, value);
                combo.Items.AddRange(items.ToArray());
                if (!ReferenceEquals(combo, cell))
                {
                    Rows[row].Cells[col] = combo;
                    CurrentCell = Rows[row].Cells[col];
                }
            }
            else if (cell is DataGridViewComboBoxCell)
            {
                Rows[row].Cells[col] = new DataGridViewTextBoxCell();
                CurrentCell = Rows[row].Cells[col];
            }
        }

        private List<string> GetItems()
        {
            List<string> items = new List<string>();
            foreach (string s in m_ComboList.Split('|'))
            {
                if (s != string.Empty && !items.Contains(s)) items.Add(s);
            }
            return items;
        }

        private void ApplyStyleInfo()
        {
            string[] styles = m_StyleInfo.Split(new char[] { '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string style in styles)
            {
                int open = style.IndexOf('{');
                int close = style.LastIndexOf('}');
                if (open < 0 || close < open) continue;
                string name = style.Substring(0, open).Trim();
                string body = style.Substring(open + 1, close - open - 1);

                List<DataGridViewCellStyle> targets = new List<DataGridViewCellStyle>();
                if (name == "Normal") targets.Add(DefaultCellStyle);
                else if (name == "Fixed")
                {
                    targets.Add(ColumnHeadersDefaultCellStyle);
                    targets.Add(RowHeadersDefaultCellStyle);
                }
                else if (name == "Highlight") targets.Add(DefaultCellStyle);
                if (targets.Count == 0) continue;

                foreach (string pair in body.Split(';'))
                {
                    int colon = pair.IndexOf(':');
                    if (colon < 0) continue;
                    string key = pair.Substring(0, colon).Trim();
                    string val = pair.Substring(colon + 1).Trim();
                    foreach (DataGridViewCellStyle target in targets)
                    {
                        if (key == "Font") target.Font = (Font)new FontConverter().ConvertFromInvariantString(val);
                        else if (key == "BackColor")
                        {
                            Color c = (Color)new ColorConverter().ConvertFromInvariantString(val);
                            if (name == "Highlight") target.SelectionBackColor = c; else target.BackColor = c;
                        }
                        else if (key == "ForeColor")
                        {
                            Color c = (Color)new ColorConverter().ConvertFromInvariantString(val);
                            if (name == "Highlight") target.SelectionForeColor = c; else target.ForeColor = c;
                        }
                    }
                }
            }
        }
    }
}
