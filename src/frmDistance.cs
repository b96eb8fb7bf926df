/*
 * Modal dialog that collects an X/Y offset and, optionally, a name. The caller sets X, Y, the
 * enable flags, Prompt and ShowBaseLineName before showing it, and each setter writes both the
 * field and its box. On OK both boxes are parsed into the fields and Cancel turns false. Any other
 * way of closing leaves Cancel true and the fields as the caller set them.
 */
namespace RebarFactory
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Offset input for move, copy and stretch. X, Y and BaseLineName are taken from the boxes
    /// only when OK is pressed.
    /// </summary>
    public class frmDistance : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Label lblX;
        private System.Windows.Forms.TextBox txtX;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.TextBox txtY;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private float m_X = 0.0F;
        private float m_Y = 0.0F;
        /// <summary>
        /// Starts true so closing through Cancel, Esc or the title bar counts as cancelled; only a
        /// successful OK clears it.
        /// </summary>
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmDistance()
        {
            // Must run before the setter below, which works on controls created here.
            InitializeComponent();
            Text = Application.ProductName;
            // Hides the name row and shrinks the client area from the designer's 150 to 120; the
            // buttons, anchored bottom-right, move up with it.
            ShowBaseLineName = false;
        }

        public bool Cancel
        {
            get { return m_Cancel; }
        }

        public string Prompt
        {
            set { lblPrompt.Text = value; }
        }

        /// <summary>
        /// A disabled box keeps the value set before the dialog opened (0 when none was set).
        /// </summary>
        public float X
        {
            get { return m_X; }
            set { m_X = value; txtX.Text = value.ToString(); }
        }

        public float Y
        {
            get { return m_Y; }
            set { m_Y = value; txtY.Text = value.ToString(); }
        }

        public bool XEnabled
        {
            set { txtX.Enabled = value; }
        }

        public bool YEnabled
        {
            set { txtY.Enabled = value; }
        }

        /// <summary>
        /// Shows the name box for copying a grid line; the form grows to make room for it.
        /// </summary>
        public bool ShowBaseLineName
        {
            set
            {
                lblName.Visible = value;
                txtName.Visible = value;
                ClientSize = new System.Drawing.Size(ClientSize.Width, value ? 150 : 120);
            }
        }

        public string BaseLineName
        {
            // Read straight from the box on each call and trimmed, so " A1 " gives "A1".
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            float x, y;
            // Both boxes are parsed even when disabled, so a disabled box still supplies the text
            // from the X or Y setter, or the designer's "0". Parsing follows the current culture.
            if (!float.TryParse(txtX.Text, out x) || !float.TryParse(txtY.Text, out y))
            {
                MessageBox.Show("距離には数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The dialog stays open and m_X, m_Y and m_Cancel keep their values, so the entry
                // can be corrected.
                return;
            }
            m_X = x;
            m_Y = y;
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
            this.lblX = new System.Windows.Forms.Label();
            this.txtX = new System.Windows.Forms.TextBox();
            this.lblY = new System.Windows.Forms.Label();
            this.txtY = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "移動距離を入力して下さい。";
            this.lblX.AutoSize = true;
            this.lblX.Location = new System.Drawing.Point(20, 38);
            this.lblX.Name = "lblX";
            this.lblX.Text = "X方向(mm)";
            this.txtX.Location = new System.Drawing.Point(110, 35);
            this.txtX.Name = "txtX";
            this.txtX.Size = new System.Drawing.Size(100, 19);
            this.txtX.TabIndex = 1;
            this.txtX.Text = "0";
            this.txtX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblY.AutoSize = true;
            this.lblY.Location = new System.Drawing.Point(20, 63);
            this.lblY.Name = "lblY";
            this.lblY.Text = "Y方向(mm)";
            this.txtY.Location = new System.Drawing.Point(110, 60);
            this.txtY.Name = "txtY";
            this.txtY.Size = new System.Drawing.Size(100, 19);
            this.txtY.TabIndex = 2;
            this.txtY.Text = "0";
            this.txtY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(20, 88);
            this.lblName.Name = "lblName";
            this.lblName.Text = "通り芯名称";
            this.txtName.Location = new System.Drawing.Point(110, 85);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(100, 19);
            this.txtName.TabIndex = 3;
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(125, 120);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(190, 120);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(260, 150);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtY);
            this.Controls.Add(this.lblY);
            this.Controls.Add(this.txtX);
            this.Controls.Add(this.lblX);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDistance";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
