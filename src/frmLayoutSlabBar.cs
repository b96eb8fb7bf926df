/*
 * Asks which slab-bar directions to assign through two check boxes that both start ticked, and
 * returns the answer through read-only properties that the caller reads after the form closes.
 * Enter and Esc reach the OK and Cancel buttons because they are set as the form's AcceptButton
 * and CancelButton.
 */
namespace RebarFactory
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Directions for the slab-bar assignment. The choices are taken only when OK is pressed.
    /// </summary>
    public class frmLayoutSlabBar : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.CheckBox chkHorizontal;
        private System.Windows.Forms.CheckBox chkVertical;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private bool m_LayoutHorizontal = false;
        private bool m_LayoutVertical = false;
        /// <summary>
        /// Starts true, so closing by Cancel, Esc or the title-bar close box reads as cancelled;
        /// only btnOk_Click sets it false.
        /// </summary>
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmLayoutSlabBar()
        {
            InitializeComponent();
            Text = Application.ProductName + "：スラブ筋割付";
        }

        public bool Cancel
        {
            get { return m_Cancel; }
        }

        /// <summary>
        /// Bars of the east-west direction (SlabArea and HSlabArea).
        /// </summary>
        public bool LayoutHorizontal
        {
            get { return m_LayoutHorizontal; }
        }

        /// <summary>
        /// Bars of the north-south direction (SlabArea and VSlabArea).
        /// </summary>
        public bool LayoutVertical
        {
            get { return m_LayoutVertical; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Both boxes may be cleared, and OK still returns with Cancel false and both
            // directions false, so the caller has to handle the empty choice.
            m_LayoutHorizontal = chkHorizontal.Checked;
            m_LayoutVertical = chkVertical.Checked;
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
            this.chkHorizontal = new System.Windows.Forms.CheckBox();
            this.chkVertical = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "割り付けるスラブ筋の方向を選択して下さい。";
            this.chkHorizontal.AutoSize = true;
            this.chkHorizontal.Checked = true;
            this.chkHorizontal.Location = new System.Drawing.Point(25, 35);
            this.chkHorizontal.Name = "chkHorizontal";
            this.chkHorizontal.TabIndex = 1;
            this.chkHorizontal.Text = "東西方向（横筋）";
            this.chkHorizontal.UseVisualStyleBackColor = true;
            this.chkVertical.AutoSize = true;
            this.chkVertical.Checked = true;
            this.chkVertical.Location = new System.Drawing.Point(25, 58);
            this.chkVertical.Name = "chkVertical";
            this.chkVertical.TabIndex = 2;
            this.chkVertical.Text = "南北方向（縦筋）";
            this.chkVertical.UseVisualStyleBackColor = true;
            this.btnOk.Location = new System.Drawing.Point(165, 85);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(230, 85);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 117);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkVertical);
            this.Controls.Add(this.chkHorizontal);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLayoutSlabBar";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
