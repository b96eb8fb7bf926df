/*
 * Edits, in one grid, one of four tables chosen by TableTypeEnum. Slab and bar-parts tables are
 * read from the setting file picked in the combo; parts info and unit info come through Rbf from
 * the BaseInfo file. On load, the form sets its caption, fills or hides the combo, then calls
 * LoadTable, which calls AcceptChanges and then binds the table's DefaultView through SetGrid;
 * from then on HasChanges reflects only user edits. Switching files asks DiscardChanges first. OK
 * runs SaveTable, which commits grid edits, drops blank new rows and marks bad cells through
 * CheckTable. It writes the whole DataSet with WriteDataSet only when no cell failed.
 */
namespace RebarFactory
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// テーブル設定画面。スラブ筋・鉄筋部材（テーブルフォルダの設定ファイル）、部材情報・ユニット情報
    /// （BaseInfo.xml）のテーブルを表で編集し、OK で読み込んだファイルに書き込む。
    /// </summary>
    public class frmTable : System.Windows.Forms.Form
    {
        // 必須の列、数値の列、カンマ区切りの数値の列（ユニット情報の F_D10 等は別に判定）。
        private static readonly string[] RequiredColumns = { "F_Type", "F_Name", "F_Diameter", "F_Bar", "F_Span", "F_Parts", "F_Quantity", "F_Contractor", "F_Code", "F_Kana" };
        /// <summary>
        /// Parsed as float, so "1.5" passes even for F_Quantity.
        /// </summary>
        private static readonly string[] NumericColumns = { "F_Span", "F_Quantity", "F_Order" };
        /// <summary>
        /// Each comma-separated item must parse as a float; e.g. "4000,6000" passes and "4000,x"
        /// fails.
        /// </summary>
        private static readonly string[] NumberListColumns = { "F_Length" };
        /// <summary>
        /// Column headers; an F_ column not listed here shows its name without the prefix.
        /// </summary>
        private static readonly Dictionary<string, string> Captions = new Dictionary<string, string>
        {
            { "F_Type", "種別" }, { "F_Name", "名称" }, { "F_Diameter", "鉄筋径" }, { "F_Span", "スパン" },
            { "F_Bar1", "鉄筋1" }, { "F_Bar2", "鉄筋2" }, { "F_Bar3", "鉄筋3" }, { "F_Bar", "鉄筋" },
            { "F_Parts", "部材" }, { "F_Quantity", "数量" }, { "F_Order", "順序" }, { "F_Length", "長さ" },
            { "F_Contractor", "元請" }, { "F_Nuno", "布基礎" }, { "F_Beta", "べた基礎" }, { "F_Dokuritu", "独立基礎" },
            { "F_Code", "コード" }, { "F_Kana", "フリガナ" }, { "F_Show", "表示" }, { "F_CustomerCode", "顧客コード" },
            { "F_Joint", "継手" }, { "F_Mark", "記号" }, { "F_Anchor", "定着長さ" }, { "F_Layer", "レイヤ" },
        };

        private System.Windows.Forms.Label lblSettingFile;
        private System.Windows.Forms.ComboBox cboSettingFile;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Button btnBendingType;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Rbf m_Rbf = null;
        private TableTypeEnum m_TableType = TableTypeEnum.Slab;
        private DataTable m_Table = null;
        /// <summary>
        /// The file that OK writes to, set by each LoadTable.
        /// </summary>
        private string m_FileName = string.Empty;
        /// <summary>
        /// The name, without extension, of the loaded setting file; the combo reverts to it when a
        /// switch is refused.
        /// </summary>
        private string m_SettingFile = string.Empty;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmTable(Rbf rbf, TableTypeEnum tableType)
        {
            InitializeComponent();
            m_Rbf = rbf;
            m_TableType = tableType;
        }

        /// <summary>
        /// Stays true unless OK is pressed and the table was written.
        /// </summary>
        public bool Cancel
        {
            get { return m_Cancel; }
        }

        private void frmTable_Load(object sender, EventArgs e)
        {
            try
            {
                if (m_TableType == TableTypeEnum.Slab) Text = Application.ProductName + "：スラブ筋テーブル";
                else if (m_TableType == TableTypeEnum.BarParts) Text = Application.ProductName + "：鉄筋部材登録";
                else if (m_TableType == TableTypeEnum.PartsInfo) Text = Application.ProductName + "：部材情報";
                else Text = Application.ProductName + "：ユニット情報";
                // Reference drawings exist only for unit info rows.
                btnBendingType.Visible = (m_TableType == TableTypeEnum.UnitInfo);

                if (m_TableType == TableTypeEnum.Slab || m_TableType == TableTypeEnum.BarParts)
                {
                    // 設定ファイルのテーブルはテーブルフォルダの設定ファイルから選ぶ。
                    m_SettingFile = FillSettingFiles(cboSettingFile, m_Rbf);
                }
                else
                {
                    lblSettingFile.Visible = false;
                    cboSettingFile.Visible = false;
                    // The hidden combo's space is given to the grid; e.g. a top of 38 and a combo
                    // top of 10 grow the grid by 28 and move it to 10, keeping its bottom edge.
                    dgv.Height += dgv.Top - cboSettingFile.Top;
                    dgv.Top = cboSettingFile.Top;
                }
                this.LoadTable();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Attached in finally, so Cancel and the other buttons work even when loading
                // failed.
                cboSettingFile.SelectionChangeCommitted += new System.EventHandler(this.cboSettingFile_SelectionChangeCommitted);
                btnBendingType.Click += new System.EventHandler(this.btnBendingType_Click);
                btnOk.Click += new System.EventHandler(this.btnOk_Click);
                btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            }
        }

        private void LoadTable()
        {
            // Cleared first, so after a failed load no old table stays bound and btnOk does
            // nothing.
            m_Table = null;
            dgv.DataSource = null;
            string caption;
            if (m_TableType == TableTypeEnum.Slab)
            {
                caption = "Slab";
                m_FileName = GetSettingFileName(m_Rbf, m_SettingFile);
                // If the file is missing, m_Table stays null and the exception below is thrown.
                if (File.Exists(m_FileName)) m_Table = m_Rbf.GetSlabTable(m_FileName);
            }
            else if (m_TableType == TableTypeEnum.BarParts)
            {
                caption = "BarParts";
                m_FileName = GetSettingFileName(m_Rbf, m_SettingFile);
                if (File.Exists(m_FileName)) m_Table = m_Rbf.GetBarPartsTable(m_FileName);
            }
            else if (m_TableType == TableTypeEnum.PartsInfo)
            {
                caption = "PartsInfo";
                m_FileName = m_Rbf.BaseInfoFileName;
                m_Table = m_Rbf.GetPartsInfoTable();
            }
            else
            {
                caption = "UnitInfo";
                m_FileName = m_Rbf.BaseInfoFileName;
                m_Table = m_Rbf.GetUnitInfoTable();
            }
            if (m_Table == null)
                throw new ApplicationException(m_FileName + "\nに" + caption + "ﾃｰﾌﾞﾙが見つかりません。");
            // Accepts the whole DataSet, so DiscardChanges asks only about the user's edits.
            m_Table.DataSet.AcceptChanges();
            SetGrid(dgv, m_Table.DefaultView);
        }

        private void cboSettingFile_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // When the user refuses, the combo is set back and the edited table stays loaded.
                if (DiscardChanges(m_Table == null ? null : m_Table.DataSet) == false)
                {
                    cboSettingFile.SelectedItem = m_SettingFile;
                    return;
                }
                m_SettingFile = cboSettingFile.SelectedItem.ToString();
                this.LoadTable();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnBendingType_Click(object sender, EventArgs e)
        {
            frmBendingType f = null;
            try
            {
                // ユニット情報の行は曲げ形状（F_Type）ごと。その参考図をテンプレートフォルダから表示する。
                if (dgv.CurrentRow == null || dgv.CurrentRow.IsNewRow) return;
                string type = Convert.ToString(((DataRowView)dgv.CurrentRow.DataBoundItem)["F_Type"]);
                f = new frmBendingType(m_Rbf);
                f.Type = type;
                // Shown under the button; its Left and Bottom are client coordinates of this form,
                // hence PointToScreen on the form.
                f.Location = PointToScreen(new System.Drawing.Point(btnBendingType.Left, btnBendingType.Bottom));
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (f != null) f.Dispose();
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_Table == null) return;
                // On false, the form stays open with the bad cells marked.
                if (SaveTable(dgv, m_Table, m_FileName) == false) return;
                m_Cancel = false;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// テーブルフォルダの設定ファイル名（拡張子 .Setting.xml を除く）をコンボに入れ、選択した名前を返す。
        /// 物件の設定ファイルがあればそれを選ぶ。
        /// </summary>
        internal static string FillSettingFiles(ComboBox cbo, Rbf rbf)
        {
            cbo.Items.Clear();
            if (Directory.Exists(rbf.TableFolder) == false)
                throw new ApplicationException("初期設定でﾃｰﾌﾞﾙﾌｫﾙﾀﾞが正しく設定されていません。");
            string[] files = Directory.GetFiles(rbf.TableFolder, "*.Setting.xml");
            // Sorted, so the combo lists the files by name.
            Array.Sort(files);
            foreach (string file in files) cbo.Items.Add(Rbf.GetFileNameWithoutExt(file));
            if (cbo.Items.Count == 0)
                throw new ApplicationException("ﾃｰﾌﾞﾙﾌｫﾙﾀﾞに設定ﾌｧｲﾙ（*.Setting.xml）がありません。");
            // The job's setting file is selected if present; otherwise the first file is selected.
            // The selection is never empty here, because an empty list has already thrown.
            if (cbo.Items.Contains(rbf.SettingFile)) cbo.SelectedItem = rbf.SettingFile;
            else cbo.SelectedIndex = 0;
            return cbo.SelectedItem.ToString();
        }

        /// <summary>テーブルフォルダの設定ファイルのパス。</summary>
        internal static string GetSettingFileName(Rbf rbf, string settingFile)
        {
            // For example, settingFile "A" gives TableFolder\A.Setting.xml.
            return rbf.TableFolder + @"\" + settingFile + ".Setting.xml";
        }

        /// <summary>
        /// 保存していない変更があれば破棄してよいか尋ねる。変更が無いか、破棄してよい時 true。
        /// </summary>
        internal static bool DiscardChanges(DataSet ds)
        {
            // A null DataSet counts as having no changes.
            if (ds == null || ds.HasChanges() == false) return true;
            return MessageBox.Show("変更を破棄して設定ﾌｧｲﾙを切り替えますか？", Application.ProductName,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        /// <summary>
        /// 表にデータを結び付け、列見出しを付ける。
        /// </summary>
        internal static void SetGrid(DataGridView dgv, DataView dv)
        {
            // Removed before it is added, so repeated calls leave exactly one handler.
            dgv.DataError -= new DataGridViewDataErrorEventHandler(Grid_DataError);
            dgv.DataError += new DataGridViewDataErrorEventHandler(Grid_DataError);
            dgv.DataSource = dv;
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                string caption;
                if (Captions.TryGetValue(col.DataPropertyName, out caption)) col.HeaderText = caption;
                else if (col.DataPropertyName.StartsWith("F_")) col.HeaderText = col.DataPropertyName.Substring(2);
                // Sorting is off, so the grid keeps the table's row order.
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// 数値の列に数値でない値が入力された時などに知らせる（入力中の欄はそのまま）。
        /// </summary>
        private static void Grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Stops the grid from throwing; the entry being typed stays for correction.
            e.ThrowException = false;
            MessageBox.Show("入力した値は使用できません。\n" + e.Exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 編集を確定し、空の新しい行を除き、行を検査して、不備が無ければテーブルを含むデータセットを
        /// ファイルに書き込む。不備のある欄は行のエラーとして表に示し、false を返す。autoColumns は
        /// 新しい行に自動で入る列（空の行の判定に含めない）。
        /// </summary>
        internal static bool SaveTable(DataGridView dgv, DataTable dt, string fileName, params string[] autoColumns)
        {
            // Taken before EndGridEdit sets DataSource to null, so the same view can be bound
            // again on failure.
            DataView dv = dgv.DataSource as DataView;
            EndGridEdit(dgv);
            RemoveBlankRows(dt, autoColumns);
            string error = CheckTable(dt);
            if (error != string.Empty)
            {
                // Rebinding shows the column errors CheckTable set on the rows.
                SetGrid(dgv, dv);
                MessageBox.Show("入力に不備があります。\n" + error, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // On success, the grid is left unbound; btnOk closes the form right after.
            WriteDataSet(dt.DataSet, fileName);
            // After writing, the table counts as unchanged.
            dt.DataSet.AcceptChanges();
            return true;
        }

        /// <summary>
        /// 表の編集を確定し、表をデータから切り離す。確定していない新しい行（Mono の表は新しい行を
        /// 先に作る）は取り消す。検査に通らなければ SetGrid で結び直す。
        /// </summary>
        internal static void EndGridEdit(DataGridView dgv)
        {
            dgv.EndEdit();
            DataView dv = dgv.DataSource as DataView;
            if (dv == null) return;
            // Commits the row being edited through the binding's currency manager, which EndEdit
            // on the grid alone does not do.
            dgv.BindingContext[dv].EndCurrentEdit();
            dgv.DataSource = null;
            // New rows are collected first and cancelled afterwards, because cancelling changes
            // the view being enumerated.
            List<DataRowView> pending = new List<DataRowView>();
            foreach (DataRowView drv in dv)
            {
                if (drv.IsNew) pending.Add(drv);
            }
            foreach (DataRowView drv in pending) drv.CancelEdit();
        }

        /// <summary>
        /// 追加された行のうち、autoColumns 以外の欄が全て空（または既定値）の行を除く。表の新しい行の
        /// 欄に入力せずに確定した行（Mono の表は新しい行を先に作る）を保存しないため。
        /// </summary>
        internal static void RemoveBlankRows(DataTable dt, params string[] autoColumns)
        {
            // Walks backwards, so removing a row does not skip the next one.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow dr = dt.Rows[i];
                // Only added rows can be dropped; loaded rows stay even when blank.
                if (dr.RowState != DataRowState.Added) continue;
                bool blank = true;
                foreach (DataColumn dc in dt.Columns)
                {
                    if (Array.IndexOf(autoColumns, dc.ColumnName) != -1) continue;
                    // A value counts as blank when it equals the column default or its text is
                    // empty after trimming; DBNull gives empty text, and a column defaulting to 0
                    // that still holds 0 counts as blank.
                    if (object.Equals(dr[dc], dc.DefaultValue) == false && dr[dc].ToString().Trim() != string.Empty) blank = false;
                }
                if (blank) dt.Rows.Remove(dr);
            }
        }

        /// <summary>
        /// 行を検査し、不備のある欄に列エラーを付ける。最初の不備の説明を返す（不備が無ければ空）。
        /// </summary>
        internal static string CheckTable(DataTable dt)
        {
            // Old errors are cleared first, so cells fixed since the last attempt lose their
            // marks.
            Rbf.ClearGridErr(dt);
            string first = string.Empty;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                // Deleted rows are skipped; reading their values throws.
                if (dr.RowState == DataRowState.Deleted) continue;
                foreach (DataColumn dc in dt.Columns)
                {
                    string name = dc.ColumnName;
                    string value = dr[dc] == DBNull.Value ? string.Empty : dr[dc].ToString().Trim();
                    string msg = string.Empty;
                    float f;
                    // Each cell gets at most one message, checked in this order: required,
                    // numeric, then comma list.
                    if (Array.IndexOf(RequiredColumns, name) != -1 && value == string.Empty)
                        msg = "入力して下さい。";
                    else if (Array.IndexOf(NumericColumns, name) != -1 && value != string.Empty && float.TryParse(value, out f) == false)
                        msg = "数値を入力して下さい。";
                    else if ((Array.IndexOf(NumberListColumns, name) != -1 || IsDiameterColumn(name)) && value != string.Empty)
                    {
                        // Every item is checked; e.g. "4000, x" fails on "x".
                        foreach (string item in value.Split(','))
                        {
                            if (float.TryParse(item.Trim(), out f) == false) msg = "数値をｶﾝﾏ区切りで入力して下さい。";
                        }
                    }
                    if (msg != string.Empty)
                    {
                        dr.SetColumnError(dc, msg);
                        if (first == string.Empty)
                        {
                            string caption;
                            if (Captions.TryGetValue(name, out caption) == false) caption = name;
                            // The number is the 1-based position in dt.Rows, deleted rows
                            // included; e.g. "3行目 数量：数値を入力して下さい。".
                            first = (i + 1).ToString() + "行目 " + caption + "：" + msg;
                        }
                    }
                }
            }
            return first;
        }

        /// <summary>ユニット情報の径ごとの列（F_D10, F_D13 …）。</summary>
        private static bool IsDiameterColumn(string name)
        {
            int n;
            // "F_D10" gives true; "F_Diameter" and "F_D" give false because the rest is not an
            // integer.
            return name.StartsWith("F_D") && int.TryParse(name.Substring(3), out n);
        }

        /// <summary>
        /// データセットをスキーマ付きの Shift-JIS の XML としてファイルに書き込む。スキーマが列の型
        /// （数値、真偽）と、行の無いテーブルを残す。
        /// </summary>
        internal static void WriteDataSet(DataSet ds, string fileName)
        {
            FileStream fs = null;
            XmlTextWriter xw = null;
            try
            {
                // FileMode.Create overwrites an existing file.
                fs = new FileStream(fileName, FileMode.Create);
                xw = new XmlTextWriter(fs, Encoding.GetEncoding("Shift-JIS"));
                xw.Formatting = Formatting.Indented;
                xw.WriteStartDocument();
                // Written with the schema, so the column types and any empty tables are read back.
                ds.WriteXml(xw, XmlWriteMode.WriteSchema);
                xw.Close();
                fs.Close();
            }
            finally
            {
                // On an exception, both are closed here; after a normal close, only the
                // already-closed check runs.
                if (xw != null && xw.WriteState != WriteState.Closed) xw.Close();
                if (fs != null) fs.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the Load handler is attached here; the button and combo handlers are attached in
        /// frmTable_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSettingFile = new System.Windows.Forms.Label();
            this.cboSettingFile = new System.Windows.Forms.ComboBox();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.btnBendingType = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();

            this.lblSettingFile.AutoSize = true;
            this.lblSettingFile.Location = new System.Drawing.Point(10, 13);
            this.lblSettingFile.Name = "lblSettingFile";
            this.lblSettingFile.Text = "設定ﾌｧｲﾙ";
            this.cboSettingFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSettingFile.Location = new System.Drawing.Point(80, 10);
            this.cboSettingFile.Name = "cboSettingFile";
            this.cboSettingFile.Size = new System.Drawing.Size(200, 20);
            this.cboSettingFile.TabIndex = 0;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.Location = new System.Drawing.Point(10, 38);
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersWidth = 25;
            this.dgv.Size = new System.Drawing.Size(480, 320);
            this.dgv.TabIndex = 1;
            this.btnBendingType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnBendingType.Location = new System.Drawing.Point(10, 365);
            this.btnBendingType.Name = "btnBendingType";
            this.btnBendingType.Size = new System.Drawing.Size(80, 25);
            this.btnBendingType.TabIndex = 2;
            this.btnBendingType.Text = "参考図";
            this.btnBendingType.UseVisualStyleBackColor = true;
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(365, 365);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(430, 365);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Controls.Add(this.lblSettingFile);
            this.Controls.Add(this.cboSettingFile);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnBendingType);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 250);
            this.Name = "frmTable";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.frmTable_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
