/*
 * Loads the FootingFolder table from the XML file at m_Rbf.FootingFolderFile into a grid, lets the
 * user fill its folder columns by double-clicking them, and on OK passes the edited table to
 * frmTable.SaveTable before reloading m_Rbf.FootingFolder. The table is read in the Load handler,
 * and the grid, OK and Cancel handlers are attached in that handler's finally block, so they are
 * wired even when loading fails. A failed load leaves m_Table null, which makes the double-click
 * and OK handlers do nothing, so only Cancel or closing the window does anything.
 */
namespace RebarFactory
{
    using System;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// 基礎断面フォルダ設定画面。テーブルフォルダの FootingFolder.xml（元請ごとの基礎種別別の基礎断面
    /// フォルダ）を表で編集し、OK で書き込む。フォルダの欄はダブルクリックで選べる。
    /// </summary>
    public class frmFootingFolder : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.FolderBrowserDialog fbd;
        private Rbf m_Rbf = null;
        /// <summary>
        /// Null until Load finds the FootingFolder table; both the double-click and the OK handler
        /// check it first and return while it is null.
        /// </summary>
        private DataTable m_Table = null;
        /// <summary>
        /// Cleared only after SaveTable succeeds, so closing the window any other way reports a
        /// cancel.
        /// </summary>
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmFootingFolder(Rbf rbf)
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

        private void frmFootingFolder_Load(object sender, EventArgs e)
        {
            DataSet ds = null;
            XmlTextReader xr = null;
            try
            {
                Text = Application.ProductName + "：基礎断面フォルダ設定";
                string fileName = m_Rbf.FootingFolderFile;
                if (File.Exists(fileName) == false)
                    throw new ApplicationException(fileName + "\nが見つかりません。");
                ds = new DataSet("Rbf");
                xr = new XmlTextReader(fileName);
                // With no resolver, the reader does not fetch external resources such as a DTD
                // referenced by the file.
                xr.XmlResolver = null;
                ds.ReadXml(xr);
                xr.Close();
                if (ds.Tables.Contains("FootingFolder") == false)
                    throw new ApplicationException(fileName + "\nにFootingFolderﾃｰﾌﾞﾙが見つかりません。");
                m_Table = ds.Tables["FootingFolder"];
                // Marks every loaded row Unchanged, so any added, modified or deleted state
                // afterwards comes from the user's edits in the grid.
                ds.AcceptChanges();
                frmTable.SetGrid(dgv, m_Table.DefaultView);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Closes the reader only if an exception skipped the Close above.
                if (xr != null && xr.ReadState != ReadState.Closed) xr.Close();
                dgv.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellDoubleClick);
                btnOk.Click += new System.EventHandler(this.btnOk_Click);
                btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            }
        }

        private void dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (m_Table == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
                if (dgv.Rows[e.RowIndex].IsNewRow) return;
                // 元請名以外の欄はフォルダ。
                DataGridViewColumn col = dgv.Columns[e.ColumnIndex];
                if (col.DataPropertyName == "F_Contractor") return;
                // Commits a cell edit in progress so the value read below is what the user typed,
                // not the value from before the edit.
                dgv.EndEdit();
                DataRowView drv = (DataRowView)dgv.Rows[e.RowIndex].DataBoundItem;
                string folder = Convert.ToString(drv[col.DataPropertyName]);
                // Starts the browser at the stored folder only when that folder exists; otherwise
                // SelectedPath keeps whatever it last held.
                if (Directory.Exists(folder)) fbd.SelectedPath = folder;
                if (fbd.ShowDialog() != DialogResult.OK) return;
                drv[col.DataPropertyName] = fbd.SelectedPath;
                // Commits the chosen path to the bound row.
                drv.EndEdit();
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
                // If saving fails the form stays open and Cancel stays true.
                if (frmTable.SaveTable(dgv, m_Table, m_Rbf.FootingFolderFile) == false) return;
                // 物件の基礎断面フォルダは新しい設定から取り直す。
                m_Rbf.FootingFolder = m_Rbf.GetFootingFolder();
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
            this.lblPrompt = new System.Windows.Forms.Label();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.fbd = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "元請ごとに基礎断面ﾌｧｲﾙのﾌｫﾙﾀﾞを設定して下さい。（ﾌｫﾙﾀﾞ欄はﾀﾞﾌﾞﾙｸﾘｯｸで選択）";
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv.Location = new System.Drawing.Point(10, 30);
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersWidth = 25;
            this.dgv.Size = new System.Drawing.Size(600, 250);
            this.dgv.TabIndex = 0;
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(485, 288);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(550, 288);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(620, 322);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(450, 250);
            this.Name = "frmFootingFolder";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.frmFootingFolder_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
