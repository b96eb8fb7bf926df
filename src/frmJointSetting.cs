/*
 * Loads the Joint and JointLength tables of the chosen setting file into two grids for editing,
 * and on OK checks both and writes their DataSet back to that file. The Load handler fills the
 * setting-file combo and then calls LoadTable, which resolves the file path and fetches both
 * tables. Switching files goes through DiscardChanges before LoadTable runs again. Cancel turns
 * false only after a successful write.
 */
namespace RebarFactory
{
    using System;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// 継手筋テーブル画面。テーブルフォルダの設定ファイルの Joint と JointLength テーブルを表で編集し、
    /// OK で設定ファイルに書き込む。
    /// </summary>
    public class frmJointSetting : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblSettingFile;
        private System.Windows.Forms.ComboBox cboSettingFile;
        private System.Windows.Forms.Label lblJoint;
        private System.Windows.Forms.DataGridView dgvJoint;
        private System.Windows.Forms.Label lblJointLength;
        private System.Windows.Forms.DataGridView dgvJointLength;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Rbf m_Rbf = null;
        private DataTable m_Joint = null;
        private DataTable m_JointLength = null;
        /// <summary>
        /// Full path that LoadTable resolves from m_SettingFile; OK writes the DataSet to this
        /// path.
        /// </summary>
        private string m_FileName = string.Empty;
        /// <summary>
        /// Name selected in the combo, kept so that a refused switch can put the combo back on it.
        /// </summary>
        private string m_SettingFile = string.Empty;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmJointSetting(Rbf rbf)
        {
            InitializeComponent();
            m_Rbf = rbf;
        }

        /// <summary>
        /// Stays true unless OK is pressed and the tables were written.
        /// </summary>
        public bool Cancel
        {
            get { return m_Cancel; }
        }

        private void frmJointSetting_Load(object sender, EventArgs e)
        {
            try
            {
                Text = Application.ProductName + "：継手筋テーブル";
                // FillSettingFiles fills the combo, and its returned name becomes the current
                // setting file that LoadTable resolves.
                m_SettingFile = frmTable.FillSettingFiles(cboSettingFile, m_Rbf);
                this.LoadTable();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The handlers are attached in finally, so the combo and buttons still respond
                // when the first load throws.
                cboSettingFile.SelectionChangeCommitted += new System.EventHandler(this.cboSettingFile_SelectionChangeCommitted);
                btnOk.Click += new System.EventHandler(this.btnOk_Click);
                btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            }
        }

        private void LoadTable()
        {
            // Fields and grids are cleared first, so a failed load leaves no tables from the
            // previous file; OK returns early while m_Joint is null.
            m_Joint = null;
            m_JointLength = null;
            dgvJoint.DataSource = null;
            dgvJointLength.DataSource = null;
            m_FileName = frmTable.GetSettingFileName(m_Rbf, m_SettingFile);
            // Two null entries by default, so a missing file falls through to the not-found
            // exception below.
            DataTable[] tables = new DataTable[2];
            if (File.Exists(m_FileName)) tables = m_Rbf.GetJointTable(m_FileName);
            // GetJointTable gives both tables or neither.
            if (tables[0] == null)
                throw new ApplicationException(m_FileName + "\nにJoint, JointLengthﾃｰﾌﾞﾙが見つかりません。");
            m_Joint = tables[0];
            m_JointLength = tables[1];
            // AcceptChanges on the loaded data makes only later grid edits count as pending
            // changes in the DataSet.
            m_Joint.DataSet.AcceptChanges();
            frmTable.SetGrid(dgvJoint, m_Joint.DefaultView);
            frmTable.SetGrid(dgvJointLength, m_JointLength.DefaultView);
        }

        private void cboSettingFile_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // After a failed load m_Joint is null and null is passed; a false result restores
                // the previous name in the combo and keeps the current tables.
                if (frmTable.DiscardChanges(m_Joint == null ? null : m_Joint.DataSet) == false)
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

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_Joint == null) return;
                // Both tables are checked before the file, which holds them both, is written.
                frmTable.EndGridEdit(dgvJoint);
                frmTable.EndGridEdit(dgvJointLength);
                frmTable.RemoveBlankRows(m_Joint);
                frmTable.RemoveBlankRows(m_JointLength);
                string error = frmTable.CheckTable(m_Joint);
                string errorLength = frmTable.CheckTable(m_JointLength);
                // The Joint error takes priority: if both tables fail, only the Joint message is
                // shown, and the JointLength message appears only when Joint passes.
                if (error == string.Empty) error = errorLength;
                if (error != string.Empty)
                {
                    // The grids are bound again after RemoveBlankRows has changed the tables, and
                    // the form stays open with nothing written.
                    frmTable.SetGrid(dgvJoint, m_Joint.DefaultView);
                    frmTable.SetGrid(dgvJointLength, m_JointLength.DefaultView);
                    MessageBox.Show("入力に不備があります。\n" + error, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                frmTable.WriteDataSet(m_Joint.DataSet, m_FileName);
                // After the write, the saved contents become the new unchanged baseline.
                m_Joint.DataSet.AcceptChanges();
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
            this.lblJoint = new System.Windows.Forms.Label();
            this.dgvJoint = new System.Windows.Forms.DataGridView();
            this.lblJointLength = new System.Windows.Forms.Label();
            this.dgvJointLength = new System.Windows.Forms.DataGridView();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvJoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvJointLength)).BeginInit();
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
            this.lblJoint.AutoSize = true;
            this.lblJoint.Location = new System.Drawing.Point(10, 40);
            this.lblJoint.Name = "lblJoint";
            this.lblJoint.Text = "継手筋";
            this.dgvJoint.AllowUserToResizeRows = false;
            this.dgvJoint.Location = new System.Drawing.Point(10, 55);
            this.dgvJoint.Name = "dgvJoint";
            this.dgvJoint.RowHeadersWidth = 25;
            this.dgvJoint.Size = new System.Drawing.Size(480, 160);
            this.dgvJoint.TabIndex = 1;
            this.lblJointLength.AutoSize = true;
            this.lblJointLength.Location = new System.Drawing.Point(10, 222);
            this.lblJointLength.Name = "lblJointLength";
            this.lblJointLength.Text = "継手長さ";
            this.dgvJointLength.AllowUserToResizeRows = false;
            this.dgvJointLength.Location = new System.Drawing.Point(10, 237);
            this.dgvJointLength.Name = "dgvJointLength";
            this.dgvJointLength.RowHeadersWidth = 25;
            this.dgvJointLength.Size = new System.Drawing.Size(480, 160);
            this.dgvJointLength.TabIndex = 2;
            this.btnOk.Location = new System.Drawing.Point(365, 405);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point(430, 405);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(500, 440);
            this.Controls.Add(this.lblSettingFile);
            this.Controls.Add(this.cboSettingFile);
            this.Controls.Add(this.lblJoint);
            this.Controls.Add(this.dgvJoint);
            this.Controls.Add(this.lblJointLength);
            this.Controls.Add(this.dgvJointLength);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmJointSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.frmJointSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvJoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvJointLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
