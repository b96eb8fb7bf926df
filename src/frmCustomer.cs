/*
 * Edits the customers and, below them, the branches of the customer selected in the upper grid,
 * both held in one DataSet read from the XML file at rbf.Db. On load the file is read into
 * m_DataSet and the customer grid is bound. Each change of the current customer cell re-filters
 * one shared DataView over the branch table to that customer's code, and each new branch row is
 * given that code. On OK both grids end editing, blank rows go, both tables are checked, branches
 * follow renamed or deleted customers, and the set is written back before Cancel turns false.
 */
namespace RebarFactory
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// 顧客情報画面。顧客データベースの顧客（M01_Customer）と、選択した顧客の支店（M02_Branch）を
    /// 表で追加・編集・削除し、OK でデータベースファイルに書き込む。
    /// </summary>
    public class frmCustomer : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblCustomer;
        private System.Windows.Forms.DataGridView dgvCustomer;
        private System.Windows.Forms.Label lblBranch;
        private System.Windows.Forms.DataGridView dgvBranch;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Rbf m_Rbf = null;
        private DataSet m_DataSet = null;
        private DataTable m_Customer = null;
        private DataTable m_Branch = null;
        /// <summary>
        /// One view over the branch table for the form's whole life; only its RowFilter changes, so
        /// the branch grid shows the rows of one customer code at a time.
        /// </summary>
        private DataView m_BranchView = null;
        /// <summary>
        /// Customer code the branch view was last filtered to; ShowBranch skips rebinding while the
        /// current code still matches it.
        /// </summary>
        private string m_BranchCode = string.Empty;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmCustomer(Rbf rbf)
        {
            InitializeComponent();
            m_Rbf = rbf;
        }

        /// <summary>
        /// Stays true unless OK is pressed and the database was written.
        /// </summary>
        public bool Cancel
        {
            get { return m_Cancel; }
        }

        private void frmCustomer_Load(object sender, EventArgs e)
        {
            try
            {
                Text = Application.ProductName + "：顧客情報";
                m_DataSet = OpenDb(m_Rbf);
                m_Customer = m_DataSet.Tables["M01_Customer"];
                m_Branch = m_DataSet.Tables["M02_Branch"];
                // New customer rows start shown; CheckMaster also puts true into any F_Show left
                // DBNull.
                m_Customer.Columns["F_Show"].DefaultValue = true;
                m_Branch.TableNewRow += new DataTableNewRowEventHandler(this.m_Branch_TableNewRow);
                // This filter only matches an empty customer code, and ShowBranch replaces it
                // before the branch grid is first bound.
                m_BranchView = new DataView(m_Branch, "F_CustomerCode = ''", string.Empty, DataViewRowState.CurrentRows);
                // The branch list follows the current customer from the first current cell on.
                dgvCustomer.CurrentCellChanged += new System.EventHandler(this.dgvCustomer_CurrentCellChanged);
                frmTable.SetGrid(dgvCustomer, m_Customer.DefaultView);
                this.ShowBranch();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Wired in finally, so Cancel still closes the form after a failed load; OK
                // returns at once when the file could not be read, because m_DataSet is then null.
                btnOk.Click += new System.EventHandler(this.btnOk_Click);
                btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            }
        }

        /// <summary>選択中の顧客のコード。新しい行やコードの無い行では空。</summary>
        private string CurrentCode()
        {
            // The grid's new row is not yet in the table, so it has no code and counts as no
            // customer.
            if (dgvCustomer.CurrentRow == null || dgvCustomer.CurrentRow.IsNewRow) return string.Empty;
            DataRowView drv = dgvCustomer.CurrentRow.DataBoundItem as DataRowView;
            if (drv == null) return string.Empty;
            return Convert.ToString(drv["F_Code"]).Trim();
        }

        /// <summary>選択中の顧客の支店を表に出す。</summary>
        private void ShowBranch()
        {
            string code = CurrentCode();
            // Rebinds only on first show or when the customer changes; for example, moving between
            // cells of customer A01 leaves the branch grid as it is.
            if (dgvBranch.DataSource != null && code == m_BranchCode) return;
            m_BranchCode = code;
            // The grid is bound again after the filter changes; Mono's grid does not follow a
            // changed RowFilter by itself.
            dgvBranch.DataSource = null;
            // Quotes are doubled for the DataView expression: code O'B gives F_CustomerCode =
            // 'O''B'.
            m_BranchView.RowFilter = "F_CustomerCode = '" + code.Replace("'", "''") + "'";
            // With no customer code (a new or blank customer row), the branch grid is read-only
            // and offers no new row, since a branch added there would get an empty customer code.
            dgvBranch.AllowUserToAddRows = (code != string.Empty);
            dgvBranch.ReadOnly = (code == string.Empty);
            frmTable.SetGrid(dgvBranch, m_BranchView);
            // The customer code is filled in by m_Branch_TableNewRow rather than typed, so its
            // column is hidden.
            dgvBranch.Columns["F_CustomerCode"].Visible = false;
            dgvBranch.Columns["F_Name"].Width = 300;
        }

        private void m_Branch_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // Ties each new branch to the customer selected in the upper grid, the same code the
            // view is filtered to.
            e.Row["F_CustomerCode"] = CurrentCode();
        }

        private void dgvCustomer_CurrentCellChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_BranchView == null) return;
                // Commits a pending branch edit while the view still shows the old customer,
                // before the filter changes.
                dgvBranch.EndEdit();
                this.ShowBranch();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_DataSet == null) return;
                // Branches first: unbinding the customers moves the current cell, which rebinds
                // the branch grid.
                frmTable.EndGridEdit(dgvBranch);
                frmTable.EndGridEdit(dgvCustomer);
                frmTable.RemoveBlankRows(m_Customer, "F_Show");
                frmTable.RemoveBlankRows(m_Branch, "F_CustomerCode");
                // Both checks run every time; the message shows the customer error when there is
                // one, otherwise the branch error.
                string error = CheckMaster(m_Customer);
                string errorBranch = frmTable.CheckTable(m_Branch);
                if (error == string.Empty) error = errorBranch;
                if (error != string.Empty)
                {
                    // Rebinds both grids after a failed check, so they show the rows as they now
                    // stand along with the column errors CheckMaster set.
                    frmTable.SetGrid(dgvCustomer, m_Customer.DefaultView);
                    this.ShowBranch();
                    MessageBox.Show("入力に不備があります。\n" + error, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // 支店は顧客コードで顧客に付く。コードを変えた顧客の支店は新しいコードに付け替え、
                // 削除した顧客の支店は削除する。
                foreach (DataRow dr in m_Customer.Rows)
                {
                    // A deleted row only holds its old values, so the code is read from the
                    // Original version. For example, renaming customer A01 to A02 moves every
                    // branch with F_CustomerCode A01 to A02, and deleting A01 deletes them. Added
                    // rows have no original and are skipped.
                    if (dr.RowState == DataRowState.Deleted)
                        this.RelinkBranches(dr["F_Code", DataRowVersion.Original].ToString(), null);
                    else if (dr.RowState == DataRowState.Modified)
                    {
                        string original = dr["F_Code", DataRowVersion.Original].ToString();
                        if (original != dr["F_Code"].ToString()) this.RelinkBranches(original, dr["F_Code"].ToString());
                    }
                }
                // If the write throws, the catch shows the message, the form stays open and
                // m_Cancel stays true.
                SaveDb(m_DataSet, m_Rbf.Db);
                m_Rbf.SetCustomerList();
                m_Cancel = false;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void RelinkBranches(string oldCode, string newCode)
        {
            // Searches the whole branch table rather than the filtered view, so branches of any
            // customer are found; Select leaves out rows already deleted.
            foreach (DataRow dr in m_Branch.Select("F_CustomerCode = '" + oldCode.Replace("'", "''") + "'"))
            {
                // A null newCode means the customer was deleted.
                if (newCode == null) dr.Delete();
                else dr["F_CustomerCode"] = newCode;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 顧客データベースを読み込む。ファイルが無ければ、起動フォルダの空のデータベース Customer.xml を
        /// 設定のパスに置いてから読む。
        /// </summary>
        internal static DataSet OpenDb(Rbf rbf)
        {
            // An empty path is refused. A missing file is first created by copying Customer.xml
            // from the startup folder, and File.Copy throws if that template is absent.
            if (rbf.Db == string.Empty)
                throw new ApplicationException("初期設定で顧客ﾃﾞｰﾀﾍﾞｰｽが設定されていません。");
            if (File.Exists(rbf.Db) == false)
                File.Copy(Application.StartupPath + "\\Customer.xml", rbf.Db);
            DataSet ds = new DataSet("Rbf");
            XmlTextReader xr = null;
            try
            {
                xr = new XmlTextReader(rbf.Db);
                // With a null XmlResolver, the reader fetches no external resources named in the
                // file.
                xr.XmlResolver = null;
                ds.ReadXml(xr);
            }
            finally
            {
                if (xr != null) xr.Close();
            }
            // Every loaded row becomes Unchanged, so the Deleted and Modified states and the
            // Original values that btnOk_Click reads come only from the user's edits.
            ds.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// 顧客・元請のテーブルを整えて検査する。コードは半角に、フリガナは全角にする。コード、名称、
        /// フリガナは必須、コードは重複不可、フリガナはカタカナで始まること（ア行…ワ行の抽出に使う）。
        /// 最初の不備の説明を返す（不備が無ければ空）。
        /// </summary>
        internal static string CheckMaster(DataTable dt)
        {
            // Values are normalised first so the duplicate test compares cleaned codes; a DBNull
            // converts to an empty string.
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dr["F_Code"] = Rbf.ConvertToNarrow(Convert.ToString(dr["F_Code"]).Trim());
                dr["F_Name"] = Convert.ToString(dr["F_Name"]).Trim();
                dr["F_Kana"] = Rbf.ConvertToWide(Convert.ToString(dr["F_Kana"]).Trim());
                if (dr["F_Show"] == DBNull.Value) dr["F_Show"] = true;
            }
            string error = frmTable.CheckTable(dt);
            List<string> codes = new List<string>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                if (dr.RowState == DataRowState.Deleted) continue;
                string code = dr["F_Code"].ToString();
                string kana = dr["F_Kana"].ToString();
                string msg = string.Empty;
                // A code is a duplicate when an earlier non-deleted row already has it: the first
                // occurrence passes and later ones are marked. Empty codes are never flagged as
                // duplicates.
                if (code != string.Empty && codes.Contains(code))
                {
                    dr.SetColumnError("F_Code", "同じｺｰﾄﾞが登録されています。");
                    msg = "ｺｰﾄﾞ：同じｺｰﾄﾞが登録されています。";
                }
                codes.Add(code);
                // The first character must lie between ァ and ヶ in code-point order; a kana
                // starting with あ or with ー fails.
                if (kana != string.Empty && (kana[0] < 'ァ' || kana[0] > 'ヶ'))
                {
                    dr.SetColumnError("F_Kana", "全角ｶﾀｶﾅで入力して下さい。");
                    msg = "ﾌﾘｶﾞﾅ：全角ｶﾀｶﾅで入力して下さい。";
                }
                // Only one message survives. A CheckTable error wins; otherwise the first row with
                // a problem is reported. Rows are numbered from 1 over dt.Rows, deleted ones
                // included, so index 2 gives 3行目. When both tests fail in one row, the kana
                // message is the one kept.
                if (error == string.Empty && msg != string.Empty) error = (i + 1).ToString() + "行目 " + msg;
            }
            return error;
        }

        /// <summary>顧客データベースをファイルに書き込む。</summary>
        internal static void SaveDb(DataSet ds, string fileName)
        {
            frmTable.WriteDataSet(ds, fileName);
            // The saved rows become the new baseline, so a later OK compares against what is now
            // on disk.
            ds.AcceptChanges();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
                // The form owns the DataSet it read and disposes of it along with itself.
                if (m_DataSet != null) m_DataSet.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblCustomer = new System.Windows.Forms.Label();
            this.dgvCustomer = new System.Windows.Forms.DataGridView();
            this.lblBranch = new System.Windows.Forms.Label();
            this.dgvBranch = new System.Windows.Forms.DataGridView();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCustomer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBranch)).BeginInit();
            this.SuspendLayout();

            this.lblCustomer.AutoSize = true;
            this.lblCustomer.Location = new System.Drawing.Point(10, 10);
            this.lblCustomer.Name = "lblCustomer";
            this.lblCustomer.Text = "顧客（ﾌﾘｶﾞﾅは全角ｶﾀｶﾅ）";
            this.dgvCustomer.AllowUserToResizeRows = false;
            this.dgvCustomer.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCustomer.Location = new System.Drawing.Point(10, 25);
            this.dgvCustomer.MultiSelect = false;
            this.dgvCustomer.Name = "dgvCustomer";
            this.dgvCustomer.RowHeadersWidth = 25;
            this.dgvCustomer.Size = new System.Drawing.Size(480, 210);
            this.dgvCustomer.TabIndex = 0;
            this.lblBranch.AutoSize = true;
            this.lblBranch.Location = new System.Drawing.Point(10, 243);
            this.lblBranch.Name = "lblBranch";
            this.lblBranch.Text = "選択した顧客の支店";
            this.dgvBranch.AllowUserToResizeRows = false;
            this.dgvBranch.Location = new System.Drawing.Point(10, 258);
            this.dgvBranch.Name = "dgvBranch";
            this.dgvBranch.RowHeadersWidth = 25;
            this.dgvBranch.Size = new System.Drawing.Size(480, 140);
            this.dgvBranch.TabIndex = 1;
            this.btnOk.Location = new System.Drawing.Point(365, 406);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point(430, 406);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(500, 440);
            this.Controls.Add(this.lblCustomer);
            this.Controls.Add(this.dgvCustomer);
            this.Controls.Add(this.lblBranch);
            this.Controls.Add(this.dgvBranch);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCustomer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.frmCustomer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCustomer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBranch)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
