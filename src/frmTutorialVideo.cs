/*
 * Shows the tutorial page address as a link and opens it through the shell when it is clicked. The
 * link and Close handlers are attached in the Load handler, which InitializeComponent wires.
 * Cancel turns false only after Process.Start returns without throwing, and the form then closes.
 */
namespace RebarFactory
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// チュートリアルビデオ画面。ビデオを掲載しているウェブページを既定のブラウザで開く。
    /// </summary>
    public class frmTutorialVideo : System.Windows.Forms.Form
    {
        /// <summary>チュートリアルビデオの掲載ページ（製品のウェブサイト）。</summary>
        private const string TutorialUrl = "https://vendor.example/";

        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.LinkLabel lnkUrl;
        private System.Windows.Forms.Button btnClose;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmTutorialVideo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays true unless the page was opened.
        /// </summary>
        public bool Cancel
        {
            get { return m_Cancel; }
        }

        private void frmTutorialVideo_Load(object sender, EventArgs e)
        {
            Text = Application.ProductName + "：チュートリアルビデオ";
            lnkUrl.Text = TutorialUrl;
            lnkUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkUrl_LinkClicked);
            btnClose.Click += new System.EventHandler(this.btnClose_Click);
        }

        /// <summary>
        /// Any exception from starting the process, such as no program registered for the address,
        /// is shown as its message; the form then stays open and Cancel stays true.
        /// </summary>
        private void lnkUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = TutorialUrl;
                // Shell execution opens the page in the default browser.
                process.StartInfo.UseShellExecute = true;
                process.Start();
                m_Cancel = false;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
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
        /// Esc maps to the Close button through CancelButton. There is no AcceptButton, so Enter
        /// acts only on the focused control.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPrompt = new System.Windows.Forms.Label();
            this.lnkUrl = new System.Windows.Forms.LinkLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(15, 15);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "チュートリアルビデオは下記のウェブページでご覧頂けます。";
            this.lnkUrl.AutoSize = true;
            this.lnkUrl.Location = new System.Drawing.Point(15, 40);
            this.lnkUrl.Name = "lnkUrl";
            this.lnkUrl.TabIndex = 0;
            this.btnClose.Location = new System.Drawing.Point(295, 70);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(60, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(365, 105);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.lnkUrl);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTutorialVideo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.frmTutorialVideo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
