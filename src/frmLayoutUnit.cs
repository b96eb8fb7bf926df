/*
 * Edits six rows of unit-assignment settings and two start directions against the Rbf instance
 * passed to the constructor. The constructor fills the controls from Rbf's arrays and matches each
 * stored string to a drop-down item by its text. OK first parses every length field, and only when
 * all eighteen parse does it copy the values into both the form's own arrays and Rbf's, so a
 * failed parse leaves Rbf untouched. The getters expose the form's copies by fixed row index and
 * hold their defaults (false, null, 0 or empty string) until OK succeeds.
 */
namespace RebarFactory
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Settings of the unit assignment, one row per unit kind and direction. The rows open with
    /// Rbf's Parameter values; OK takes the values and stores them back into Rbf, which writes
    /// them to Config.xml on exit.
    /// </summary>
    public class frmLayoutUnit : System.Windows.Forms.Form
    {
        // Row order is that of Rbf's unit arrays: BeamH, BeamV, BaseH, BaseV, IntegratedH, IntegratedV.
        private static readonly string[] RowNames = { "立上り：横", "立上り：縦", "ベース：横", "ベース：縦", "一体型：横", "一体型：縦" };
        /// <summary>
        /// Every method box gets these items. The constructor selects by exact text, so a stored
        /// method must equal one of these strings to show as selected.
        /// </summary>
        private static readonly string[] Methods = { "交差部基点割付", "均等割付", "最大割付", "通り芯割付" };

        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Label lblHDirection;
        private System.Windows.Forms.ComboBox cboHDirection;
        private System.Windows.Forms.Label lblVDirection;
        private System.Windows.Forms.ComboBox cboVDirection;
        private System.Windows.Forms.Label[] lblHeader;
        private System.Windows.Forms.CheckBox[] chkLayout;
        private System.Windows.Forms.ComboBox[] cboMethod;
        private System.Windows.Forms.TextBox[] txtMin;
        private System.Windows.Forms.TextBox[] txtMax;
        private System.Windows.Forms.TextBox[] txtClearance;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Rbf m_Rbf = null;
        /// <summary>
        /// Each array of six is indexed in RowNames order, and the paired getters below read the
        /// fixed slots 0 to 5.
        /// </summary>
        private bool[] m_Layout = new bool[6];
        private string[] m_Method = new string[6];
        private float[] m_Min = new float[6];
        private float[] m_Max = new float[6];
        private float[] m_Clearance = new float[6];
        private string m_HDirection = string.Empty;
        private string m_VDirection = string.Empty;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmLayoutUnit(Rbf rbf)
        {
            InitializeComponent();
            Text = Application.ProductName + "：ユニット割付";
            m_Rbf = rbf;
            // IndexOf returns -1 when Rbf holds a string that is not among the items, and a
            // SelectedIndex of -1 leaves the list with no selection; OK then takes an empty Text
            // for it.
            cboHDirection.SelectedIndex = cboHDirection.Items.IndexOf(rbf.UnitStart[0]);
            cboVDirection.SelectedIndex = cboVDirection.Items.IndexOf(rbf.UnitStart[1]);
            // The loop bound is fixed at six, not taken from the arrays, so each Rbf unit array
            // needs at least six entries. UnitStart is read only at 0 and 1 here but is written at
            // 0 to 5 in OK.
            for (int i = 0; i < 6; i++)
            {
                chkLayout[i].Checked = rbf.UnitLayout[i];
                cboMethod[i].SelectedIndex = cboMethod[i].Items.IndexOf(rbf.UnitMethod[i]);
                // Numbers are shown in the current culture's default format, which float.TryParse
                // in OK reads back with the same culture.
                txtMin[i].Text = rbf.UnitLengthMin[i].ToString();
                txtMax[i].Text = rbf.UnitLengthMax[i].ToString();
                txtClearance[i].Text = rbf.UnitCrossClearance[i].ToString();
            }
        }

        public bool Cancel
        {
            get { return m_Cancel; }
        }

        /// <summary>
        /// 西から割付 or 東から割付; used for every unit kind.
        /// </summary>
        public string BeamHDirection { get { return m_HDirection; } }
        /// <summary>
        /// 南から割付 or 北から割付; used for every unit kind.
        /// </summary>
        public string BeamVDirection { get { return m_VDirection; } }

        public bool LayoutBeamHorizontal { get { return m_Layout[0]; } }
        public bool LayoutBeamVertical { get { return m_Layout[1]; } }
        public bool LayoutBaseHorizontal { get { return m_Layout[2]; } }
        public bool LayoutBaseVertical { get { return m_Layout[3]; } }
        public bool LayoutIntegratedHorizontal { get { return m_Layout[4]; } }
        public bool LayoutIntegratedVertical { get { return m_Layout[5]; } }

        public string BeamHAssign { get { return m_Method[0]; } }
        public string BeamVAssign { get { return m_Method[1]; } }
        public string BaseHAssign { get { return m_Method[2]; } }
        public string BaseVAssign { get { return m_Method[3]; } }
        public string IntegratedHAssign { get { return m_Method[4]; } }
        public string IntegratedVAssign { get { return m_Method[5]; } }

        public float BeamHMin { get { return m_Min[0]; } }
        public float BeamVMin { get { return m_Min[1]; } }
        public float BaseHMin { get { return m_Min[2]; } }
        public float BaseVMin { get { return m_Min[3]; } }
        public float IntegratedHMin { get { return m_Min[4]; } }
        public float IntegratedVMin { get { return m_Min[5]; } }

        public float BeamHMax { get { return m_Max[0]; } }
        public float BeamVMax { get { return m_Max[1]; } }
        public float BaseHMax { get { return m_Max[2]; } }
        public float BaseVMax { get { return m_Max[3]; } }
        public float IntegratedHMax { get { return m_Max[4]; } }
        public float IntegratedVMax { get { return m_Max[5]; } }

        public float BeamHClearance { get { return m_Clearance[0]; } }
        public float BeamVClearance { get { return m_Clearance[1]; } }
        public float BaseHClearance { get { return m_Clearance[2]; } }
        public float BaseVClearance { get { return m_Clearance[3]; } }
        public float IntegratedHClearance { get { return m_Clearance[4]; } }
        public float IntegratedVClearance { get { return m_Clearance[5]; } }

        private void btnOk_Click(object sender, EventArgs e)
        {
            float[] min = new float[6];
            float[] max = new float[6];
            float[] clearance = new float[6];
            for (int i = 0; i < 6; i++)
            {
                // All eighteen fields are validated before anything is stored, so one bad entry
                // aborts with the form still open and both the form's values and Rbf unchanged.
                // The check stops at the first failing row: a blank maximum at index 2 reports
                // ベース：横 even if later rows are also bad. No range check or min-below-max check is
                // made.
                if (!float.TryParse(txtMin[i].Text, out min[i]) || !float.TryParse(txtMax[i].Text, out max[i])
                    || !float.TryParse(txtClearance[i].Text, out clearance[i]))
                {
                    MessageBox.Show(RowNames[i] + "の長さには数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // The Text of a DropDownList box is its selected item, or empty when nothing is
            // selected.
            m_HDirection = cboHDirection.Text;
            m_VDirection = cboVDirection.Text;
            for (int i = 0; i < 6; i++)
            {
                m_Layout[i] = chkLayout[i].Checked;
                m_Method[i] = cboMethod[i].Text;
                m_Min[i] = min[i];
                m_Max[i] = max[i];
                m_Clearance[i] = clearance[i];
                // Even rows are horizontal, odd rows vertical; the start follows the one
                // direction chosen for each.
                m_Rbf.UnitStart[i] = i % 2 == 0 ? m_HDirection : m_VDirection;
                m_Rbf.UnitLayout[i] = m_Layout[i];
                m_Rbf.UnitMethod[i] = m_Method[i];
                m_Rbf.UnitLengthMin[i] = m_Min[i];
                m_Rbf.UnitLengthMax[i] = m_Max[i];
                m_Rbf.UnitCrossClearance[i] = m_Clearance[i];
            }
            // This is set only after both sets of arrays are filled, so a caller that sees Cancel
            // false can read any getter.
            m_Cancel = false;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without touching the form's arrays or Rbf, so Cancel stays true.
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
            this.lblHDirection = new System.Windows.Forms.Label();
            this.cboHDirection = new System.Windows.Forms.ComboBox();
            this.lblVDirection = new System.Windows.Forms.Label();
            this.cboVDirection = new System.Windows.Forms.ComboBox();
            this.lblHeader = new System.Windows.Forms.Label[4];
            this.chkLayout = new System.Windows.Forms.CheckBox[6];
            this.cboMethod = new System.Windows.Forms.ComboBox[6];
            this.txtMin = new System.Windows.Forms.TextBox[6];
            this.txtMax = new System.Windows.Forms.TextBox[6];
            this.txtClearance = new System.Windows.Forms.TextBox[6];
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "ユニットの割付方法を設定して下さい。";
            this.lblHDirection.AutoSize = true;
            this.lblHDirection.Location = new System.Drawing.Point(10, 37);
            this.lblHDirection.Name = "lblHDirection";
            this.lblHDirection.Text = "横方向";
            this.cboHDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHDirection.Items.AddRange(new object[] { "西から割付", "東から割付" });
            this.cboHDirection.Location = new System.Drawing.Point(60, 34);
            this.cboHDirection.Name = "cboHDirection";
            this.cboHDirection.Size = new System.Drawing.Size(110, 20);
            this.cboHDirection.TabIndex = 1;
            this.lblVDirection.AutoSize = true;
            this.lblVDirection.Location = new System.Drawing.Point(190, 37);
            this.lblVDirection.Name = "lblVDirection";
            this.lblVDirection.Text = "縦方向";
            this.cboVDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVDirection.Items.AddRange(new object[] { "南から割付", "北から割付" });
            this.cboVDirection.Location = new System.Drawing.Point(240, 34);
            this.cboVDirection.Name = "cboVDirection";
            this.cboVDirection.Size = new System.Drawing.Size(110, 20);
            this.cboVDirection.TabIndex = 2;
            string[] headers = { "割付方法", "最小長(mm)", "最大長(mm)", "交差部ｸﾘｱﾗﾝｽ" };
            int[] headerX = { 120, 255, 340, 425 };
            for (int j = 0; j < 4; j++)
            {
                this.lblHeader[j] = new System.Windows.Forms.Label();
                this.lblHeader[j].AutoSize = true;
                this.lblHeader[j].Location = new System.Drawing.Point(headerX[j], 65);
                this.lblHeader[j].Name = "lblHeader" + j.ToString();
                this.lblHeader[j].Text = headers[j];
                this.Controls.Add(this.lblHeader[j]);
            }
            for (int i = 0; i < 6; i++)
            {
                int y = 85 + i * 25;
                this.chkLayout[i] = new System.Windows.Forms.CheckBox();
                this.chkLayout[i].AutoSize = true;
                this.chkLayout[i].Location = new System.Drawing.Point(10, y + 2);
                this.chkLayout[i].Name = "chkLayout" + i.ToString();
                this.chkLayout[i].TabIndex = 10 + i * 5;
                this.chkLayout[i].Text = RowNames[i];
                this.cboMethod[i] = new System.Windows.Forms.ComboBox();
                this.cboMethod[i].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboMethod[i].Items.AddRange(Methods);
                this.cboMethod[i].Location = new System.Drawing.Point(120, y);
                this.cboMethod[i].Name = "cboMethod" + i.ToString();
                this.cboMethod[i].Size = new System.Drawing.Size(125, 20);
                this.cboMethod[i].TabIndex = 11 + i * 5;
                this.txtMin[i] = new System.Windows.Forms.TextBox();
                this.txtMin[i].Location = new System.Drawing.Point(255, y);
                this.txtMin[i].Name = "txtMin" + i.ToString();
                this.txtMin[i].Size = new System.Drawing.Size(75, 19);
                this.txtMin[i].TabIndex = 12 + i * 5;
                this.txtMin[i].TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                this.txtMax[i] = new System.Windows.Forms.TextBox();
                this.txtMax[i].Location = new System.Drawing.Point(340, y);
                this.txtMax[i].Name = "txtMax" + i.ToString();
                this.txtMax[i].Size = new System.Drawing.Size(75, 19);
                this.txtMax[i].TabIndex = 13 + i * 5;
                this.txtMax[i].TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                this.txtClearance[i] = new System.Windows.Forms.TextBox();
                this.txtClearance[i].Location = new System.Drawing.Point(425, y);
                this.txtClearance[i].Name = "txtClearance" + i.ToString();
                this.txtClearance[i].Size = new System.Drawing.Size(75, 19);
                this.txtClearance[i].TabIndex = 14 + i * 5;
                this.txtClearance[i].TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                this.Controls.Add(this.chkLayout[i]);
                this.Controls.Add(this.cboMethod[i]);
                this.Controls.Add(this.txtMin[i]);
                this.Controls.Add(this.txtMax[i]);
                this.Controls.Add(this.txtClearance[i]);
            }
            this.btnOk.Location = new System.Drawing.Point(375, 240);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 50;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(440, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 51;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(510, 272);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cboVDirection);
            this.Controls.Add(this.lblVDirection);
            this.Controls.Add(this.cboHDirection);
            this.Controls.Add(this.lblHDirection);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLayoutUnit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
