/*
 * Asks for the pitch and names of the X and Y grid lines, prefilled from the job in the
 * constructor, and stores them only when OK is pressed. The caller reads XPitch, YPitch,
 * XNameArray and YNameArray after checking Cancel; before a successful OK the pitches are 0 and
 * the arrays null. The names are split by Rbf.StringToArray, so the number of lines comes from the
 * text entered, not from the pitch.
 */
namespace RebarFactory
{
    using System;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Pitch and names of the grid lines to generate. X lines are the vertical ones, Y lines the
    /// horizontal ones; one line is drawn per name. The values are taken only when OK is pressed.
    /// </summary>
    public class frmGenerateBaseLines : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Label lblXPitch;
        private System.Windows.Forms.TextBox txtXPitch;
        private System.Windows.Forms.Label lblXNames;
        private System.Windows.Forms.TextBox txtXNames;
        private System.Windows.Forms.Label lblYPitch;
        private System.Windows.Forms.TextBox txtYPitch;
        private System.Windows.Forms.Label lblYNames;
        private System.Windows.Forms.TextBox txtYNames;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private float m_XPitch = 0.0F;
        private float m_YPitch = 0.0F;
        private string[] m_XNameArray = null;
        private string[] m_YNameArray = null;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The pitches open with the job's grid pitch, and the names fill the drawing area at that
        /// pitch (X0, X1, … and Y0, Y1, …; 11 of each when no area is set).
        /// </summary>
        public frmGenerateBaseLines(Rbf rbf)
        {
            InitializeComponent();
            Text = Application.ProductName + "：通り芯生成";
            float pitch = rbf.GridPitch;
            txtXPitch.Text = pitch.ToString();
            txtYPitch.Text = pitch.ToString();
            int nx = 11, ny = 11;
            // The count covers both ends of the area: a width of 10000 at pitch 910 gives
            // (int)10.99 + 1 = 11 names, X0 to X10; a zero width or a non-positive pitch keeps the
            // default 11.
            if (rbf.DrawingArea.Width > 0 && pitch > 0) nx = (int)(rbf.DrawingArea.Width / pitch) + 1;
            if (rbf.DrawingArea.Height > 0 && pitch > 0) ny = (int)(rbf.DrawingArea.Height / pitch) + 1;
            txtXNames.Text = GetNames("X", nx);
            txtYNames.Text = GetNames("Y", ny);
        }

        public bool Cancel
        {
            get { return m_Cancel; }
        }

        public float XPitch { get { return m_XPitch; } }
        public float YPitch { get { return m_YPitch; } }
        public string[] XNameArray { get { return m_XNameArray; } }
        public string[] YNameArray { get { return m_YNameArray; } }

        /// <summary>
        /// Joins prefix plus index with commas, e.g. ("X", 3) gives "X0,X1,X2"; a count of 0 or
        /// less gives an empty string.
        /// </summary>
        private static string GetNames(string prefix, int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                if (i > 0) sb.Append(",");
                sb.Append(prefix + i.ToString());
            }
            return sb.ToString();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            float xPitch, yPitch;
            // Both pitches must parse as numbers in the current culture; zero or negative values
            // are accepted as they are. On failure nothing is stored and the form stays open.
            if (!float.TryParse(txtXPitch.Text, out xPitch) || !float.TryParse(txtYPitch.Text, out yPitch))
            {
                MessageBox.Show("ピッチには数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The pitches are stored only after both parse, so a rejected OK leaves the earlier
            // values untouched.
            m_XPitch = xPitch;
            m_YPitch = yPitch;
            // Names are separated by "," (or "|").
            m_XNameArray = Rbf.StringToArray(txtXNames.Text.Trim());
            m_YNameArray = Rbf.StringToArray(txtYNames.Text.Trim());
            // Set last, after every result field is filled.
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
            this.lblXPitch = new System.Windows.Forms.Label();
            this.txtXPitch = new System.Windows.Forms.TextBox();
            this.lblXNames = new System.Windows.Forms.Label();
            this.txtXNames = new System.Windows.Forms.TextBox();
            this.lblYPitch = new System.Windows.Forms.Label();
            this.txtYPitch = new System.Windows.Forms.TextBox();
            this.lblYNames = new System.Windows.Forms.Label();
            this.txtYNames = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "通り芯のピッチと名称（カンマ区切り）を入力して下さい。";
            this.lblXPitch.AutoSize = true;
            this.lblXPitch.Location = new System.Drawing.Point(10, 38);
            this.lblXPitch.Name = "lblXPitch";
            this.lblXPitch.Text = "X通りピッチ(mm)";
            this.txtXPitch.Location = new System.Drawing.Point(120, 35);
            this.txtXPitch.Name = "txtXPitch";
            this.txtXPitch.Size = new System.Drawing.Size(80, 19);
            this.txtXPitch.TabIndex = 1;
            this.txtXPitch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblXNames.AutoSize = true;
            this.lblXNames.Location = new System.Drawing.Point(10, 63);
            this.lblXNames.Name = "lblXNames";
            this.lblXNames.Text = "X通り名称";
            this.txtXNames.Location = new System.Drawing.Point(120, 60);
            this.txtXNames.Name = "txtXNames";
            this.txtXNames.Size = new System.Drawing.Size(300, 19);
            this.txtXNames.TabIndex = 2;
            this.lblYPitch.AutoSize = true;
            this.lblYPitch.Location = new System.Drawing.Point(10, 93);
            this.lblYPitch.Name = "lblYPitch";
            this.lblYPitch.Text = "Y通りピッチ(mm)";
            this.txtYPitch.Location = new System.Drawing.Point(120, 90);
            this.txtYPitch.Name = "txtYPitch";
            this.txtYPitch.Size = new System.Drawing.Size(80, 19);
            this.txtYPitch.TabIndex = 3;
            this.txtYPitch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblYNames.AutoSize = true;
            this.lblYNames.Location = new System.Drawing.Point(10, 118);
            this.lblYNames.Name = "lblYNames";
            this.lblYNames.Text = "Y通り名称";
            this.txtYNames.Location = new System.Drawing.Point(120, 115);
            this.txtYNames.Name = "txtYNames";
            this.txtYNames.Size = new System.Drawing.Size(300, 19);
            this.txtYNames.TabIndex = 4;
            this.btnOk.Location = new System.Drawing.Point(295, 145);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(360, 145);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(430, 177);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtYNames);
            this.Controls.Add(this.lblYNames);
            this.Controls.Add(this.txtYPitch);
            this.Controls.Add(this.lblYPitch);
            this.Controls.Add(this.txtXNames);
            this.Controls.Add(this.lblXNames);
            this.Controls.Add(this.txtXPitch);
            this.Controls.Add(this.lblXPitch);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGenerateBaseLines";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
