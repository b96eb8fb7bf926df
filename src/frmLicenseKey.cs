/*
 * Shows a read-only serial code set by the caller, takes a licence key, and asks
 * LicenseServer.Check to accept the pair. The OK and Cancel click handlers are wired in the Load
 * handler rather than in InitializeComponent. An empty or rejected key keeps the form open with
 * the problem shown, and the caller reads Cancel after the form closes.
 */
namespace RebarFactory
{
    using RebarFactory.Stubs;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// ライセンスキー入力画面。キーはライセンスサーバーで確認し、確認できた時だけ OK で閉じる。
    /// </summary>
    public class frmLicenseKey : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblSerialCaption;
        private System.Windows.Forms.TextBox txtSerialCode;
        private System.Windows.Forms.Label lblKeyCaption;
        private System.Windows.Forms.TextBox txtLicenseKey;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ErrorProvider err;
        private bool m_Cancel = true;
        private bool m_Launched = false;
        private DateTime m_ExpirationDate = Rbf.ExpirationDate;
        private System.ComponentModel.IContainer components = null;

        public frmLicenseKey()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 起動済みの画面から開いた時 true。呼び出し側が設定した値をそのまま保持する。
        /// </summary>
        public bool Launched
        {
            get { return m_Launched; }
            set { m_Launched = value; }
        }

        /// <summary>
        /// 表示するシリアルコード。
        /// </summary>
        public string SerialCode
        {
            get { return txtSerialCode.Text; }
            set { txtSerialCode.Text = value; }
        }

        /// <summary>
        /// ライセンスキーの有効期限。確認できたキーだけが変える。
        /// </summary>
        public DateTime ExpirationDate
        {
            get { return m_ExpirationDate; }
        }

        /// <summary>
        /// Stays true unless a key was accepted by the licence server.
        /// </summary>
        public bool Cancel
        {
            get { return m_Cancel; }
        }

        private void frmLicenseKey_Load(object sender, EventArgs e)
        {
            Text = Application.ProductName + "：ライセンスキー";
            btnOk.Click += new System.EventHandler(this.btnOk_Click);
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Clears the previous attempt's error icon and message first, so a retry shows only
            // the current result.
            err.SetError(txtLicenseKey, string.Empty);
            lblResult.Text = string.Empty;
            // The key is trimmed and passed through Rbf.ConvertToNarrow before the empty check,
            // and that result, not the raw text, goes to the server together with the serial code.
            string key = Rbf.ConvertToNarrow(txtLicenseKey.Text.Trim());
            if (key == string.Empty)
            {
                err.SetError(txtLicenseKey, "ﾗｲｾﾝｽｷｰを入力して下さい。");
                return;
            }
            string reason;
            // reason is used only when Check returns false; it is appended after a line break to
            // the fixed message.
            if (LicenseServer.Check(SerialCode, key, out reason) == false)
            {
                // 確認できなかったキーは受け付けない。Cancel と有効期限はそのまま。
                lblResult.Text = "ﾗｲｾﾝｽｷｰは登録されませんでした。\r\n" + reason;
                return;
            }
            // Reached only after the server accepts the key; the form then closes itself.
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
            this.components = new System.ComponentModel.Container();
            this.lblSerialCaption = new System.Windows.Forms.Label();
            this.txtSerialCode = new System.Windows.Forms.TextBox();
            this.lblKeyCaption = new System.Windows.Forms.Label();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.SuspendLayout();

            this.lblSerialCaption.AutoSize = true;
            this.lblSerialCaption.Location = new System.Drawing.Point(10, 13);
            this.lblSerialCaption.Name = "lblSerialCaption";
            this.lblSerialCaption.Text = "ｼﾘｱﾙｺｰﾄﾞ";
            this.txtSerialCode.Location = new System.Drawing.Point(100, 10);
            this.txtSerialCode.Name = "txtSerialCode";
            this.txtSerialCode.ReadOnly = true;
            this.txtSerialCode.Size = new System.Drawing.Size(260, 19);
            this.txtSerialCode.TabStop = false;
            this.lblKeyCaption.AutoSize = true;
            this.lblKeyCaption.Location = new System.Drawing.Point(10, 43);
            this.lblKeyCaption.Name = "lblKeyCaption";
            this.lblKeyCaption.Text = "ﾗｲｾﾝｽｷｰ";
            this.txtLicenseKey.Location = new System.Drawing.Point(100, 40);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(260, 19);
            this.txtLicenseKey.TabIndex = 0;
            this.lblResult.ForeColor = System.Drawing.Color.Red;
            this.lblResult.Location = new System.Drawing.Point(10, 70);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(370, 40);
            this.btnOk.Location = new System.Drawing.Point(250, 115);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point(315, 115);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.err.ContainerControl = this;

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(390, 150);
            this.Controls.Add(this.lblSerialCaption);
            this.Controls.Add(this.txtSerialCode);
            this.Controls.Add(this.lblKeyCaption);
            this.Controls.Add(this.txtLicenseKey);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicenseKey";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmLicenseKey_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
