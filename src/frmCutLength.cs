/*
 * Edits the CutLength table that Rbf supplies from the base information file in one grid, and
 * writes it back to that file. On load the table is fetched, its DataSet is marked unchanged and
 * the grid is bound. OK passes the grid, the table and the file name to frmTable.SaveTable, and
 * the form closes with Cancel false only when that call returns true.
 */
namespace RebarFactory
{
    using System;
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// 鉄筋定尺画面。BaseInfo.xml の CutLength テーブル（鉄筋ごとの定尺長さのカンマ区切り）を表で編集し、
    /// OK で BaseInfo.xml に書き込む。
    /// </summary>
    public class frmCutLength : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Rbf m_Rbf = null;
        private DataTable m_Table = null;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmCutLength(Rbf rbf)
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

        private void frmCutLength_Load(object sender, EventArgs e)
        {
            try
            {
                Text = Application.ProductName + "：鉄筋定尺";
                m_Table = m_Rbf.GetCutLengthTable();
                // A missing table is reported through the catch below; OK then does nothing,
                // because m_Table stays null.
                if (m_Table == null)
                    throw new ApplicationException(m_Rbf.BaseInfoFileName + "\nにCutLengthﾃｰﾌﾞﾙが見つかりません。");
                // Accepting changes on the whole DataSet makes the loaded rows the baseline for
                // this edit.
                m_Table.DataSet.AcceptChanges();
                frmTable.SetGrid(dgv, m_Table.DefaultView);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Wired in finally, so Cancel still closes the form after a failed load.
                btnOk.Click += new System.EventHandler(this.btnOk_Click);
                btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_Table == null) return;
                // A false result keeps the form open for correction, with m_Cancel still true.
                if (frmTable.SaveTable(dgv, m_Table, m_Rbf.BaseInfoFileName) == false) return;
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
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "長さは「,」で区切って入力して下さい。（例：3500,4000,4500）";
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv.Location = new System.Drawing.Point(10, 30);
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersWidth = 25;
            this.dgv.Size = new System.Drawing.Size(400, 220);
            this.dgv.TabIndex = 0;
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(285, 258);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(350, 258);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 292);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(350, 200);
            this.Name = "frmCutLength";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.frmCutLength_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
