/*
 * Collects the joint-bar assignment options: which of four bar groups get joints, and two lengths
 * in mm. The caller seeds MaxDistanceUsingSJ and MinCrank through setters that also fill the text
 * boxes, while the checkboxes start checked. OK parses both boxes, copies every value into its
 * field and sets Cancel to false. Until then the getters return the seeded values, and the four
 * bar flags stay false.
 */
namespace RebarFactory
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Settings of the joint-bar assignment. The values are taken only when OK is pressed.
    /// </summary>
    public class frmLayoutJoint : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.CheckBox chkUpperMainBar;
        private System.Windows.Forms.CheckBox chkLowerMainBar;
        private System.Windows.Forms.CheckBox chkMidBar;
        private System.Windows.Forms.CheckBox chkTransmitBar;
        private System.Windows.Forms.Label lblMaxDistanceUsingSJ;
        private System.Windows.Forms.TextBox txtMaxDistanceUsingSJ;
        private System.Windows.Forms.Label lblMinCrank;
        private System.Windows.Forms.TextBox txtMinCrank;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private float m_MaxDistanceUsingSJ = 0.0F;
        private float m_MinCrank = 0.0F;
        private bool m_UpperMainBar = false;
        private bool m_LowerMainBar = false;
        private bool m_MidBar = false;
        private bool m_TransmitBar = false;
        /// <summary>
        /// Stays true when the form is closed by ｷｬﾝｾﾙ, Esc (the CancelButton) or the title-bar
        /// close.
        /// </summary>
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmLayoutJoint()
        {
            InitializeComponent();
            Text = Application.ProductName + "：継手筋割付";
        }

        public bool Cancel
        {
            get { return m_Cancel; }
        }

        /// <summary>
        /// Crank spacing up to which SJ joints are used; wider cranks use HA (Rbf.MaxDistanceUsingSJ).
        /// </summary>
        public float MaxDistanceUsingSJ
        {
            get { return m_MaxDistanceUsingSJ; }
            set { m_MaxDistanceUsingSJ = value; txtMaxDistanceUsingSJ.Text = value.ToString(); }
        }

        /// <summary>
        /// Units up to this length are treated as crank units (Rbf.MinCrank).
        /// </summary>
        public float MinCrank
        {
            get { return m_MinCrank; }
            set { m_MinCrank = value; txtMinCrank.Text = value.ToString(); }
        }

        public bool UpperMainBar
        {
            get { return m_UpperMainBar; }
        }

        public bool LowerMainBar
        {
            get { return m_LowerMainBar; }
        }

        public bool MidBar
        {
            get { return m_MidBar; }
        }

        public bool TransmitBar
        {
            get { return m_TransmitBar; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            float distance, crank;
            // Both boxes must parse; if either fails, the form stays open and no field changes, so
            // the getters keep their earlier values.
            if (!float.TryParse(txtMaxDistanceUsingSJ.Text, out distance) || !float.TryParse(txtMinCrank.Text, out crank))
            {
                MessageBox.Show("数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_MaxDistanceUsingSJ = distance;
            m_MinCrank = crank;
            // The bar flags are read only here, so after a cancel they are false even though the
            // boxes start checked.
            m_UpperMainBar = chkUpperMainBar.Checked;
            m_LowerMainBar = chkLowerMainBar.Checked;
            m_MidBar = chkMidBar.Checked;
            m_TransmitBar = chkTransmitBar.Checked;
            m_Cancel = false;
            Close();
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
            this.chkUpperMainBar = new System.Windows.Forms.CheckBox();
            this.chkLowerMainBar = new System.Windows.Forms.CheckBox();
            this.chkMidBar = new System.Windows.Forms.CheckBox();
            this.chkTransmitBar = new System.Windows.Forms.CheckBox();
            this.lblMaxDistanceUsingSJ = new System.Windows.Forms.Label();
            this.txtMaxDistanceUsingSJ = new System.Windows.Forms.TextBox();
            this.lblMinCrank = new System.Windows.Forms.Label();
            this.txtMinCrank = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "継手筋を割り付ける鉄筋を選択して下さい。";
            this.chkUpperMainBar.AutoSize = true;
            this.chkUpperMainBar.Checked = true;
            this.chkUpperMainBar.Location = new System.Drawing.Point(25, 35);
            this.chkUpperMainBar.Name = "chkUpperMainBar";
            this.chkUpperMainBar.TabIndex = 1;
            this.chkUpperMainBar.Text = "主筋(上)";
            this.chkLowerMainBar.AutoSize = true;
            this.chkLowerMainBar.Checked = true;
            this.chkLowerMainBar.Location = new System.Drawing.Point(145, 35);
            this.chkLowerMainBar.Name = "chkLowerMainBar";
            this.chkLowerMainBar.TabIndex = 2;
            this.chkLowerMainBar.Text = "主筋(下)";
            this.chkMidBar.AutoSize = true;
            this.chkMidBar.Checked = true;
            this.chkMidBar.Location = new System.Drawing.Point(25, 58);
            this.chkMidBar.Name = "chkMidBar";
            this.chkMidBar.TabIndex = 3;
            this.chkMidBar.Text = "腹筋";
            this.chkTransmitBar.AutoSize = true;
            this.chkTransmitBar.Checked = true;
            this.chkTransmitBar.Location = new System.Drawing.Point(145, 58);
            this.chkTransmitBar.Name = "chkTransmitBar";
            this.chkTransmitBar.TabIndex = 4;
            this.chkTransmitBar.Text = "ベース補助筋";
            this.lblMaxDistanceUsingSJ.AutoSize = true;
            this.lblMaxDistanceUsingSJ.Location = new System.Drawing.Point(10, 90);
            this.lblMaxDistanceUsingSJ.Name = "lblMaxDistanceUsingSJ";
            this.lblMaxDistanceUsingSJ.Text = "SJ使用最大クランク間隔(mm)";
            this.txtMaxDistanceUsingSJ.Location = new System.Drawing.Point(200, 87);
            this.txtMaxDistanceUsingSJ.Name = "txtMaxDistanceUsingSJ";
            this.txtMaxDistanceUsingSJ.Size = new System.Drawing.Size(80, 19);
            this.txtMaxDistanceUsingSJ.TabIndex = 5;
            this.txtMaxDistanceUsingSJ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblMinCrank.AutoSize = true;
            this.lblMinCrank.Location = new System.Drawing.Point(10, 115);
            this.lblMinCrank.Name = "lblMinCrank";
            this.lblMinCrank.Text = "クランクユニット長さ(mm)";
            this.txtMinCrank.Location = new System.Drawing.Point(200, 112);
            this.txtMinCrank.Name = "txtMinCrank";
            this.txtMinCrank.Size = new System.Drawing.Size(80, 19);
            this.txtMinCrank.TabIndex = 6;
            this.txtMinCrank.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.btnOk.Location = new System.Drawing.Point(155, 145);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(220, 145);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(290, 177);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtMinCrank);
            this.Controls.Add(this.lblMinCrank);
            this.Controls.Add(this.txtMaxDistanceUsingSJ);
            this.Controls.Add(this.lblMaxDistanceUsingSJ);
            this.Controls.Add(this.chkTransmitBar);
            this.Controls.Add(this.chkMidBar);
            this.Controls.Add(this.chkLowerMainBar);
            this.Controls.Add(this.chkUpperMainBar);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLayoutJoint";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
