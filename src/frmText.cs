/*
 * Edits the text, font and angle of a drawing string, holding the pending values in the controls
 * until they are committed. Each Drawing* setter writes both its field and its control, and the
 * chosen font is parked in txtFont.Tag. btnOk_Click copies the controls back to the fields and
 * clears Cancel, so the getters change only after a successful OK, and a caller should read Cancel
 * before using them.
 */
namespace RebarFactory
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Text, font and angle of a drawing string. The values are taken from the controls only
    /// when OK is pressed.
    /// </summary>
    public class frmText : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.Label lblFont;
        private System.Windows.Forms.TextBox txtFont;
        private System.Windows.Forms.Button btnFont;
        private System.Windows.Forms.Label lblAngle;
        private System.Windows.Forms.TextBox txtAngle;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private string m_Text = string.Empty;
        private Font m_Font = null;
        private float m_Angle = 0.0F;
        /// <summary>
        /// Starts true and is cleared only by a successful OK, so the Cancel button, Esc or the
        /// title-bar close box all leave it true.
        /// </summary>
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The value is the angle the dialog opens with.
        /// </summary>
        public frmText(float value)
        {
            InitializeComponent();
            Text = Application.ProductName;
            // The dialog is placed by Location, which the print window sets to the cursor; the
            // other callers leave it at the screen centre set here.
            Location = new Point((Screen.PrimaryScreen.WorkingArea.Width - Width) / 2, (Screen.PrimaryScreen.WorkingArea.Height - Height) / 2);
            // Defaults to a clone of the form's own 9-point font, which is a separate Font object
            // from the one the form holds.
            DrawingFont = (Font)Font.Clone();
            DrawingAngle = value;
        }

        public bool Cancel
        {
            get { return m_Cancel; }
        }

        public string DrawingText
        {
            get { return m_Text; }
            set { m_Text = value; txtText.Text = value; }
        }

        /// <summary>
        /// Chosen with the font dialog; kept as given when the dialog is not used.
        /// </summary>
        public Font DrawingFont
        {
            get { return m_Font; }
            set { m_Font = value; ShowFont(value); }
        }

        /// <summary>
        /// Degrees, counter-clockwise.
        /// </summary>
        public float DrawingAngle
        {
            get { return m_Angle; }
            // Formats with the current culture, which float.TryParse in btnOk_Click reads back;
            // for example, 30 shows as 30 and parses to 30.
            set { m_Angle = value; txtAngle.Text = value.ToString(); }
        }

        private void ShowFont(Font font)
        {
            // The Tag holds the font that OK will commit. A null font shows an empty box, and a
            // 9-point font shows its name followed by 9pt.
            txtFont.Tag = font;
            txtFont.Text = font == null ? string.Empty : font.Name + " " + font.SizeInPoints.ToString() + "pt";
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            using (FontDialog fd = new FontDialog())
            {
                // Preselects the pending font; if the font dialog is cancelled, the Tag and the
                // text stay as they were.
                if (txtFont.Tag != null) fd.Font = (Font)txtFont.Tag;
                if (fd.ShowDialog(this) == DialogResult.OK) ShowFont(fd.Font);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            float angle;
            // A non-numeric angle shows a warning and returns with the dialog still open, and
            // nothing is committed, text and font included.
            if (!float.TryParse(txtAngle.Text, out angle))
            {
                MessageBox.Show("角度には数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_Text = txtText.Text;
            m_Font = (Font)txtFont.Tag;
            m_Angle = angle;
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
        /// The manual start position keeps the Location set in the constructor. AcceptButton and
        /// CancelButton map Enter to OK and Esc to Cancel, and the font box is read-only with no
        /// tab stop, so the font changes only through the button.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblText = new System.Windows.Forms.Label();
            this.txtText = new System.Windows.Forms.TextBox();
            this.lblFont = new System.Windows.Forms.Label();
            this.txtFont = new System.Windows.Forms.TextBox();
            this.btnFont = new System.Windows.Forms.Button();
            this.lblAngle = new System.Windows.Forms.Label();
            this.txtAngle = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblText.AutoSize = true;
            this.lblText.Location = new System.Drawing.Point(10, 13);
            this.lblText.Name = "lblText";
            this.lblText.Text = "テキスト";
            this.txtText.Location = new System.Drawing.Point(80, 10);
            this.txtText.Name = "txtText";
            this.txtText.Size = new System.Drawing.Size(240, 19);
            this.txtText.TabIndex = 1;
            this.lblFont.AutoSize = true;
            this.lblFont.Location = new System.Drawing.Point(10, 38);
            this.lblFont.Name = "lblFont";
            this.lblFont.Text = "フォント";
            this.txtFont.Location = new System.Drawing.Point(80, 35);
            this.txtFont.Name = "txtFont";
            this.txtFont.ReadOnly = true;
            this.txtFont.Size = new System.Drawing.Size(205, 19);
            this.txtFont.TabStop = false;
            this.btnFont.Location = new System.Drawing.Point(290, 33);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(30, 23);
            this.btnFont.TabIndex = 2;
            this.btnFont.Text = "…";
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            this.lblAngle.AutoSize = true;
            this.lblAngle.Location = new System.Drawing.Point(10, 63);
            this.lblAngle.Name = "lblAngle";
            this.lblAngle.Text = "角度(°)";
            this.txtAngle.Location = new System.Drawing.Point(80, 60);
            this.txtAngle.Name = "txtAngle";
            this.txtAngle.Size = new System.Drawing.Size(60, 19);
            this.txtAngle.TabIndex = 3;
            this.txtAngle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.btnOk.Location = new System.Drawing.Point(195, 90);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(260, 90);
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
            this.ClientSize = new System.Drawing.Size(330, 122);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtAngle);
            this.Controls.Add(this.lblAngle);
            this.Controls.Add(this.btnFont);
            this.Controls.Add(this.txtFont);
            this.Controls.Add(this.lblFont);
            this.Controls.Add(this.txtText);
            this.Controls.Add(this.lblText);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmText";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
