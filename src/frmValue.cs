/*
 * Edits a single dimension string. The Value setter fills both the field and the text box, and OK
 * copies the box back and clears Cancel. Cancel, Esc or closing the window leaves both the field
 * and the Cancel flag unchanged.
 */
namespace RebarFactory
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Text of a dimension on a print sheet. Value is taken from the box only when OK is pressed.
    /// </summary>
    public class frmValue : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblValue;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private string m_Value = string.Empty;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmValue()
        {
            InitializeComponent();
            Text = Application.ProductName + "－寸法値";
            // The caller places the dialog at the cursor through Location.
            Location = new Point((Screen.PrimaryScreen.WorkingArea.Width - Width) / 2, (Screen.PrimaryScreen.WorkingArea.Height - Height) / 2);
        }

        public bool Cancel
        {
            get { return m_Cancel; }
        }

        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; txtValue.Text = value; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The text is taken as typed with no check, so an empty or non-numeric entry is
            // committed as it is.
            m_Value = txtValue.Text;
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

        /// <summary>
        /// Enter triggers OK through AcceptButton and Esc triggers Cancel through CancelButton. The
        /// manual start position keeps the Location set in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblValue = new System.Windows.Forms.Label();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(10, 13);
            this.lblValue.Name = "lblValue";
            this.lblValue.Text = "寸法値";
            this.txtValue.Location = new System.Drawing.Point(70, 10);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(140, 19);
            this.txtValue.TabIndex = 1;
            this.btnOk.Location = new System.Drawing.Point(85, 40);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(150, 40);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(220, 72);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.lblValue);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmValue";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
