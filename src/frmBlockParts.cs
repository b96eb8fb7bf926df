/*
 * Edits a composite-part table whose rows carry F_Name, F_Order and F_Parts. The list box shows
 * each distinct F_Name, and the grid shows the selected name's rows through a DataView filter.
 * Load fills the file combo through frmTable.FillSettingFiles, then LoadTable reads the table
 * through Rbf. The event handlers are hooked only afterwards, in finally, so filling the controls
 * fires none of them, yet they are hooked even when loading fails. New grid rows get their name
 * and next order number from the TableNewRow handler. Switching files first asks
 * frmTable.DiscardChanges, and OK passes the grid, table and m_FileName to frmTable.SaveTable.
 */
namespace RebarFactory
{
    using System;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// 複合部材登録画面。テーブルフォルダの設定ファイルの BlockParts テーブルを、複合部材の名称ごとに
    /// 構成部材と数量の表で編集し、OK で設定ファイルに書き込む。
    /// </summary>
    public class frmBlockParts : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblSettingFile;
        private System.Windows.Forms.ComboBox cboSettingFile;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.ListBox lstName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblParts;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Rbf m_Rbf = null;
        /// <summary>
        /// Null until a table loads, and null again when LoadTable throws; Add, OK and the file
        /// switch check for this.
        /// </summary>
        private DataTable m_Table = null;
        /// <summary>
        /// Sorted by F_Order; ShowParts replaces its RowFilter on every redisplay.
        /// </summary>
        private DataView m_View = null;
        private string m_FileName = string.Empty;
        /// <summary>
        /// The settings file as listed in the combo; m_FileName is the path LoadTable derives from
        /// it.
        /// </summary>
        private string m_SettingFile = string.Empty;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmBlockParts(Rbf rbf)
        {
            InitializeComponent();
            m_Rbf = rbf;
        }

        /// <summary>
        /// Stays true unless OK is pressed and the table was written.
        /// </summary>
        public bool Cancel
        {
            get { return m_Cancel; }
        }

        private void frmBlockParts_Load(object sender, EventArgs e)
        {
            try
            {
                Text = Application.ProductName + "：複合部材登録";
                m_SettingFile = frmTable.FillSettingFiles(cboSettingFile, m_Rbf);
                this.LoadTable();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                cboSettingFile.SelectionChangeCommitted += new System.EventHandler(this.cboSettingFile_SelectionChangeCommitted);
                lstName.SelectedIndexChanged += new System.EventHandler(this.lstName_SelectedIndexChanged);
                btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
                btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
                btnOk.Click += new System.EventHandler(this.btnOk_Click);
                btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            }
        }

        private void LoadTable()
        {
            // Unhooks the old table so the discarded table no longer calls back into this form.
            if (m_Table != null) m_Table.TableNewRow -= new DataTableNewRowEventHandler(this.m_Table_TableNewRow);
            m_Table = null;
            dgv.DataSource = null;
            lstName.Items.Clear();
            m_FileName = frmTable.GetSettingFileName(m_Rbf, m_SettingFile);
            // A missing file leaves m_Table null and ends in the same error as a file without the
            // table.
            if (File.Exists(m_FileName)) m_Table = m_Rbf.GetBlockPartsTable(m_FileName);
            if (m_Table == null)
                throw new ApplicationException(m_FileName + "\nにBlockPartsﾃｰﾌﾞﾙが見つかりません。");
            // Rows read from the file start as Unchanged, so only later edits show up as changes.
            m_Table.DataSet.AcceptChanges();
            m_Table.TableNewRow += new DataTableNewRowEventHandler(this.m_Table_TableNewRow);
            // 名称は最初に現れた順（GetBlockPartsList と同じ）。
            foreach (DataRow dr in m_Table.Rows)
            {
                string name = dr["F_Name"].ToString();
                if (lstName.Items.Contains(name) == false) lstName.Items.Add(name);
            }
            // This first filter matches only empty names; ShowParts replaces it at once.
            m_View = new DataView(m_Table, "F_Name = ''", "F_Order", DataViewRowState.CurrentRows);
            // On first load the list handler is not hooked yet, so ShowParts is called directly
            // below.
            if (lstName.Items.Count > 0) lstName.SelectedIndex = 0;
            this.ShowParts();
        }

        /// <summary>選択した複合部材の構成部材を表に出す。</summary>
        private void ShowParts()
        {
            // With nothing selected the name is empty, so only rows with an empty F_Name match,
            // and the grid is read-only with no new-row line.
            string name = lstName.SelectedIndex == -1 ? string.Empty : lstName.SelectedItem.ToString();
            // The grid is bound again after the filter changes; Mono's grid does not follow a
            // changed RowFilter by itself.
            dgv.DataSource = null;
            // Single quotes are doubled for the filter syntax, e.g. the name A'B gives F_Name =
            // 'A''B'.
            m_View.RowFilter = "F_Name = '" + name.Replace("'", "''") + "'";
            dgv.AllowUserToAddRows = (name != string.Empty);
            dgv.ReadOnly = (name == string.Empty);
            frmTable.SetGrid(dgv, m_View);
            // These two columns are filled by the TableNewRow handler, so the user edits only the
            // remaining columns.
            dgv.Columns["F_Name"].Visible = false;
            dgv.Columns["F_Order"].Visible = false;
            dgv.Columns["F_Parts"].Width = 170;
        }

        private void m_Table_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // 新しい行は選択中の複合部材の最後に付く。
            if (lstName.SelectedIndex == -1) return;
            string name = lstName.SelectedItem.ToString();
            // Finds the largest numeric F_Order among this name's current rows and skips any
            // non-numeric value; with orders 01, 02 and 05 the new row gets 06, and with none it
            // gets 01.
            int order = 0;
            foreach (DataRow dr in m_Table.Select("F_Name = '" + name.Replace("'", "''") + "'"))
            {
                int n;
                if (int.TryParse(dr["F_Order"].ToString(), out n) && n > order) order = n;
            }
            e.Row["F_Name"] = name;
            // The "00" format pads to two digits, and an order of 100 or more is written in full.
            e.Row["F_Order"] = (order + 1).ToString("00");
        }

        private void lstName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Commits a pending cell edit before the filter and the binding change.
                dgv.EndEdit();
                this.ShowParts();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (m_Table == null) return;
            string name = txtName.Text.Trim();
            // The empty-name and duplicate checks replace IsValidString's message, so
            // IsValidString's message shows only for a non-empty new name.
            string msg = Rbf.IsValidString(name);
            if (name == string.Empty) msg = "名称を入力して下さい。";
            else if (lstName.Items.Contains(name)) msg = "同じ名称が登録されています。";
            if (msg != string.Empty)
            {
                MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // 構成部材の無い名称は保存されない。
            lstName.Items.Add(name);
            // Selecting the new name fires SelectedIndexChanged, which shows its empty grid ready
            // for new rows.
            lstName.SelectedItem = name;
            txtName.Text = string.Empty;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lstName.SelectedIndex == -1) return;
            string name = lstName.SelectedItem.ToString();
            if (MessageBox.Show("「" + name + "」を削除します。よろしいですか？", Application.ProductName,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;
            // Drops any open cell edit before the rows under it are deleted.
            dgv.CancelEdit();
            // Rows loaded from the file are marked Deleted and stay in the table until saved,
            // while rows added since the load are removed outright.
            foreach (DataRow dr in m_Table.Select("F_Name = '" + name.Replace("'", "''") + "'")) dr.Delete();
            lstName.Items.Remove(name);
            // ShowParts is called in any case, which also covers a list left empty.
            if (lstName.Items.Count > 0) lstName.SelectedIndex = 0;
            this.ShowParts();
        }

        private void cboSettingFile_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // Null is passed when no table is loaded; if the user keeps the changes, the combo
                // is put back on the current file.
                if (frmTable.DiscardChanges(m_Table == null ? null : m_Table.DataSet) == false)
                {
                    cboSettingFile.SelectedItem = m_SettingFile;
                    return;
                }
                // If LoadTable throws after this, m_SettingFile already names the new file and the
                // form has no table.
                m_SettingFile = cboSettingFile.SelectedItem.ToString();
                this.LoadTable();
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
                if (m_Table == null) return;
                // On false the dialog stays open and the grid is rebound under the current filter.
                if (frmTable.SaveTable(dgv, m_Table, m_FileName, "F_Name", "F_Order") == false)
                {
                    dgv.DataSource = null;
                    this.ShowParts();
                    return;
                }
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

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblSettingFile = new System.Windows.Forms.Label();
            this.cboSettingFile = new System.Windows.Forms.ComboBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lstName = new System.Windows.Forms.ListBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lblParts = new System.Windows.Forms.Label();
            this.dgv = new System.Windows.Forms.DataGridView();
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
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(10, 40);
            this.lblName.Name = "lblName";
            this.lblName.Text = "複合部材";
            this.lstName.IntegralHeight = false;
            this.lstName.Location = new System.Drawing.Point(10, 55);
            this.lstName.Name = "lstName";
            this.lstName.Size = new System.Drawing.Size(160, 235);
            this.lstName.TabIndex = 1;
            this.txtName.Location = new System.Drawing.Point(10, 297);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(160, 19);
            this.txtName.TabIndex = 2;
            this.btnAdd.Location = new System.Drawing.Point(10, 322);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(77, 25);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "追加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnDelete.Location = new System.Drawing.Point(93, 322);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(77, 25);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "削除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.lblParts.AutoSize = true;
            this.lblParts.Location = new System.Drawing.Point(180, 40);
            this.lblParts.Name = "lblParts";
            this.lblParts.Text = "構成部材";
            this.dgv.AllowUserToResizeRows = false;
                        this.dgv.Location = new System.Drawing.Point(180, 55);
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersWidth = 25;
            this.dgv.Size = new System.Drawing.Size(310, 292);
            this.dgv.TabIndex = 5;
            this.btnOk.Location = new System.Drawing.Point(365, 357);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point(430, 357);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(500, 392);
            this.Controls.Add(this.lblSettingFile);
            this.Controls.Add(this.cboSettingFile);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lstName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.lblParts);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBlockParts";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.frmBlockParts_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
