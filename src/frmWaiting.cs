/*
 * Shows a top-most progress window with a fixed prompt, no control box and a cancel button the
 * caller can hide. The caller sets PgbMin and PgbMax, then pushes each step through PgbValue,
 * which repaints the bar at once. Cancel only closes the window and reports nothing back.
 */
namespace RebarFactory
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Modeless progress window for the assignment jobs. The caller runs its loop on the UI
    /// thread, so each PgbValue repaints the bar at once.
    /// </summary>
    public class frmWaiting : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.ProgressBar pgb;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public frmWaiting()
        {
            InitializeComponent();
            Text = Application.ProductName;
        }

        public int PgbMin
        {
            set { pgb.Minimum = value; }
        }

        public int PgbMax
        {
            set { pgb.Maximum = value; }
        }

        public int PgbValue
        {
            set
            {
                // ProgressBar throws ArgumentOutOfRangeException for a value outside
                // Minimum..Maximum, so set the range before the first value. PgbMin and PgbMax are
                // write-only.
                pgb.Value = value;
                pgb.Refresh();
            }
        }

        public bool ShowCancelButton
        {
            set { btnCancel.Visible = value; }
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
            this.pgb = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "処理中です。しばらくお待ち下さい。";
            this.pgb.Location = new System.Drawing.Point(10, 32);
            this.pgb.Name = "pgb";
            this.pgb.Size = new System.Drawing.Size(300, 20);
            this.btnCancel.Location = new System.Drawing.Point(250, 60);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(320, 92);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pgb);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWaiting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
