/*
 * Opens the customer database through frmCustomer.OpenDb and binds its M03_Contractor table to the
 * grid with frmTable.SetGrid. OK commits the edit, removes blank rows, validates with
 * frmCustomer.CheckMaster and saves the whole DataSet to m_Rbf.Db. Cancel stays true until that
 * save succeeds.
 */
namespace RebarFactory
{
    using System;
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// 元請情報画面。顧客データベースの元請（M03_Contractor）を表で追加・編集・削除し、OK で
    /// データベースファイルに書き込む。
    /// </summary>
    public class frmContractor : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblContractor;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Rbf m_Rbf = null;
        private DataSet m_DataSet = null;
        private DataTable m_Contractor = null;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmContractor(Rbf rbf)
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

        private void frmContractor_Load(object sender, EventArgs e)
        {
            try
            {
                Text = Application.ProductName + "：元請情報";
                m_DataSet = frmCustomer.OpenDb(m_Rbf);
                m_Contractor = m_DataSet.Tables["M03_Contractor"];
                // Rows added in the grid start with F_Show set to true.
                m_Contractor.Columns["F_Show"].DefaultValue = true;
                frmTable.SetGrid(dgv, m_Contractor.DefaultView);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                btnOk.Click += new System.EventHandler(this.btnOk_Click);
                btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Still null when Load failed, so OK then does nothing and the form stays open.
                if (m_DataSet == null) return;
                // Commits the cell being edited so its value reaches the table before blank rows
                // are removed and the check runs.
                frmTable.EndGridEdit(dgv);
                frmTable.RemoveBlankRows(m_Contractor, "F_Show");
                string error = frmCustomer.CheckMaster(m_Contractor);
                // CheckMaster returns an empty string when every row passes; any other text is
                // shown under the general message, and nothing is saved.
                if (error != string.Empty)
                {
                    // Binds the grid to the table's view again now that blank rows are gone.
                    frmTable.SetGrid(dgv, m_Contractor.DefaultView);
                    MessageBox.Show("入力に不備があります。\n" + error, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                frmCustomer.SaveDb(m_DataSet, m_Rbf.Db);
                // Reached only after SaveDb returned without throwing.
                m_Rbf.SetContractorList();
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
                // The form opened this DataSet, so the form disposes it.
                if (m_DataSet != null) m_DataSet.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblContractor = new System.Windows.Forms.Label();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();

            this.lblContractor.AutoSize = true;
            this.lblContractor.Location = new System.Drawing.Point(10, 10);
            this.lblContractor.Name = "lblContractor";
            this.lblContractor.Text = "元請（ﾌﾘｶﾞﾅは全角ｶﾀｶﾅ）";
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv.Location = new System.Drawing.Point(10, 25);
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersWidth = 25;
            this.dgv.Size = new System.Drawing.Size(480, 300);
            this.dgv.TabIndex = 0;
            this.btnOk.Location = new System.Drawing.Point(365, 333);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point(430, 333);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(500, 367);
            this.Controls.Add(this.lblContractor);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmContractor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.frmContractor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
