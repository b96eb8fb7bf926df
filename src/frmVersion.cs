/*
 * Shows a fixed-size, centred about box with the product name, product version and the edition
 * from Rbf.Edition, all filled in when the form loads. After the dialog closes, the caller reads
 * Cancel, which turns false only when the OK button's Click handler runs.
 */
namespace RebarFactory
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// バージョン情報画面。製品名、バージョン、エディションを表示する。
    /// </summary>
    public class frmVersion : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblEdition;
        private System.Windows.Forms.Button btnOk;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmVersion()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays true unless OK is pressed.
        /// </summary>
        public bool Cancel
        {
            get { return m_Cancel; }
        }

        private void frmVersion_Load(object sender, EventArgs e)
        {
            Text = Application.ProductName + "：バージョン情報";
            lblProduct.Text = Application.ProductName;
            lblVersion.Text = "バージョン " + Application.ProductVersion;
            lblEdition.Text = "エディション " + Rbf.Edition;
            // Click is wired here rather than in InitializeComponent, so Cancel can turn false
            // only after the form has loaded. btnOk is both AcceptButton and CancelButton, so
            // Enter and Escape also run this handler. Closing from the title bar leaves Cancel
            // true.
            btnOk.Click += new System.EventHandler(this.btnOk_Click);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            m_Cancel = false;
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
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblEdition = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblProduct.AutoSize = true;
            this.lblProduct.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblProduct.Location = new System.Drawing.Point(15, 15);
            this.lblProduct.Name = "lblProduct";
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(15, 45);
            this.lblVersion.Name = "lblVersion";
            this.lblEdition.AutoSize = true;
            this.lblEdition.Location = new System.Drawing.Point(15, 65);
            this.lblEdition.Name = "lblEdition";
            this.btnOk.Location = new System.Drawing.Point(205, 95);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(275, 130);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblEdition);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVersion";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmVersion_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
