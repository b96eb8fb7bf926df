/*
 * Modal dialog for a bar's diameter, picked from a fixed list, and its length in mm. Callers set
 * Prompt, Diameter, Length and the enable flags before showing it, then read Cancel, Diameter and
 * Length after it closes. Diameter and Length keep the values the caller set until OK parses the
 * length box successfully, so after a cancel they read back exactly what was passed in.
 */
namespace RebarFactory
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Diameter and length of a bar drawn on the footing section. Length is taken from the box
    /// only when OK is pressed.
    /// </summary>
    public class frmBar : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Label lblDiameter;
        private System.Windows.Forms.ComboBox cboDiameter;
        private System.Windows.Forms.Label lblLength;
        private System.Windows.Forms.TextBox txtLength;
        private System.Windows.Forms.CheckBox chkNoWeld;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private string m_Diameter = "D10";
        private float m_Length = 0.0F;
        /// <summary>
        /// Starts true and is cleared only in btnOk_Click, so closing by the cancel button, Esc
        /// (the CancelButton) or the title bar all read as cancelled.
        /// </summary>
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmBar()
        {
            InitializeComponent();
            Text = Application.ProductName;
            // The diameters Rbf.GetBarWeight knows.
            cboDiameter.Items.AddRange(new object[] { "D10", "D13", "D16", "D19", "D22", "D25" });
            // Selecting D10 keeps the combo from starting empty and matches the initial
            // m_Diameter.
            cboDiameter.SelectedIndex = 0;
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
        /// A code not in the list leaves the selection as it was.
        /// </summary>
        public string Diameter
        {
            get { return m_Diameter; }
            set
            {
                // IndexOf matches items with Equals, so the code must match exactly: "D13" is
                // found, but "d13" or "D13 " is not.
                int index = cboDiameter.Items.IndexOf(value);
                if (index != -1)
                {
                    cboDiameter.SelectedIndex = index;
                    m_Diameter = value;
                }
            }
        }

        public float Length
        {
            get { return m_Length; }
            // Fills the box with the current culture's default float text, which float.TryParse in
            // btnOk_Click reads back in the same culture.
            set { m_Length = value; txtLength.Text = value.ToString(); }
        }

        public bool LengthEnabled
        {
            set { txtLength.Enabled = value; }
        }

        public bool NoWeldEnabled
        {
            set { chkNoWeld.Enabled = value; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            float length;
            // On a failed parse the dialog stays open, and m_Length and m_Diameter keep their
            // previous values.
            if (!float.TryParse(txtLength.Text, out length))
            {
                MessageBox.Show("長さには数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // In a DropDownList combo, Text is the selected item, so this is always one of the six
            // listed codes.
            m_Diameter = cboDiameter.Text;
            m_Length = length;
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
            this.lblDiameter = new System.Windows.Forms.Label();
            this.cboDiameter = new System.Windows.Forms.ComboBox();
            this.lblLength = new System.Windows.Forms.Label();
            this.txtLength = new System.Windows.Forms.TextBox();
            this.chkNoWeld = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "鉄筋径・長さを設定して下さい。";
            this.lblDiameter.AutoSize = true;
            this.lblDiameter.Location = new System.Drawing.Point(20, 38);
            this.lblDiameter.Name = "lblDiameter";
            this.lblDiameter.Text = "鉄筋径";
            this.cboDiameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDiameter.Location = new System.Drawing.Point(110, 35);
            this.cboDiameter.Name = "cboDiameter";
            this.cboDiameter.Size = new System.Drawing.Size(100, 20);
            this.cboDiameter.TabIndex = 1;
            this.lblLength.AutoSize = true;
            this.lblLength.Location = new System.Drawing.Point(20, 63);
            this.lblLength.Name = "lblLength";
            this.lblLength.Text = "長さ(mm)";
            this.txtLength.Location = new System.Drawing.Point(110, 60);
            this.txtLength.Name = "txtLength";
            this.txtLength.Size = new System.Drawing.Size(100, 19);
            this.txtLength.TabIndex = 2;
            this.txtLength.Text = "0";
            this.txtLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chkNoWeld.AutoSize = true;
            this.chkNoWeld.Location = new System.Drawing.Point(110, 85);
            this.chkNoWeld.Name = "chkNoWeld";
            this.chkNoWeld.TabIndex = 3;
            this.chkNoWeld.Text = "溶接無し";
            this.chkNoWeld.UseVisualStyleBackColor = true;
            this.btnOk.Location = new System.Drawing.Point(125, 110);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(190, 110);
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
            this.ClientSize = new System.Drawing.Size(260, 142);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkNoWeld);
            this.Controls.Add(this.txtLength);
            this.Controls.Add(this.lblLength);
            this.Controls.Add(this.cboDiameter);
            this.Controls.Add(this.lblDiameter);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBar";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
