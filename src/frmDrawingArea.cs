/*
 * Modal dialog for the editor's drawing width, height and horizontal shift. The constructor seeds
 * 800 by 800 and 0 through the setters, which fill both the fields and the boxes, and a caller may
 * override these before showing it. On OK all three boxes must parse; then the fields are replaced
 * and Cancel becomes false. Any other close keeps the seeded or caller values and leaves Cancel
 * true.
 */
namespace RebarFactory
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Drawing area and horizontal offset of the footing section editor. The values are taken
    /// from the boxes only when OK is pressed.
    /// </summary>
    public class frmDrawingArea : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.TextBox txtHeight;
        private System.Windows.Forms.Label lblDeltaX;
        private System.Windows.Forms.TextBox txtDeltaX;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private SizeF m_Area = SizeF.Empty;
        private float m_DeltaX = 0.0F;
        /// <summary>
        /// Stays true unless OK parses all three boxes.
        /// </summary>
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmDrawingArea()
        {
            // Must precede the Area and DeltaX setters, which write to the boxes created here.
            InitializeComponent();
            Text = Application.ProductName + "：作図範囲";
            // The editor's default area (frmFooting.SetDefaultDrawingArea).
            Area = new SizeF(800f, 800f);
            DeltaX = 0f;
        }

        public bool Cancel
        {
            get { return m_Cancel; }
        }

        public SizeF Area
        {
            get { return m_Area; }
            set
            {
                m_Area = value;
                txtWidth.Text = value.Width.ToString();
                txtHeight.Text = value.Height.ToString();
            }
        }

        public float DeltaX
        {
            get { return m_DeltaX; }
            set { m_DeltaX = value; txtDeltaX.Text = value.ToString(); }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            float width, height, dx;
            // Width and height are checked before the shift, each with its own warning. No range
            // check follows, so a zero or negative size is accepted.
            if (!float.TryParse(txtWidth.Text, out width) || !float.TryParse(txtHeight.Text, out height))
            {
                MessageBox.Show("幅・高さには数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!float.TryParse(txtDeltaX.Text, out dx))
            {
                MessageBox.Show("X方向移動量には数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_Area = new SizeF(width, height);
            m_DeltaX = dx;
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
            this.lblWidth = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.lblDeltaX = new System.Windows.Forms.Label();
            this.txtDeltaX = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "作図範囲を設定して下さい。";
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(20, 38);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Text = "幅(mm)";
            this.txtWidth.Location = new System.Drawing.Point(130, 35);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(100, 19);
            this.txtWidth.TabIndex = 1;
            this.txtWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(20, 63);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Text = "高さ(mm)";
            this.txtHeight.Location = new System.Drawing.Point(130, 60);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(100, 19);
            this.txtHeight.TabIndex = 2;
            this.txtHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblDeltaX.AutoSize = true;
            this.lblDeltaX.Location = new System.Drawing.Point(20, 88);
            this.lblDeltaX.Name = "lblDeltaX";
            this.lblDeltaX.Text = "X方向移動量(mm)";
            this.txtDeltaX.Location = new System.Drawing.Point(130, 85);
            this.txtDeltaX.Name = "txtDeltaX";
            this.txtDeltaX.Size = new System.Drawing.Size(100, 19);
            this.txtDeltaX.TabIndex = 3;
            this.txtDeltaX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.btnOk.Location = new System.Drawing.Point(145, 115);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(210, 115);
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
            this.ClientSize = new System.Drawing.Size(280, 147);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtDeltaX);
            this.Controls.Add(this.lblDeltaX);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDrawingArea";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
