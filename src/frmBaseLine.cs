/*
 * Modal dialog that edits a grid line's name and its one coordinate. The BaseLine setter must run
 * before the getter: it keeps the line, copies its name and its start Y (horizontal) or start X
 * (any other line) into fields and boxes, and relabels the position box. OK saves the trimmed name
 * and the parsed number and clears Cancel, but only when the parse succeeds. The getter builds its
 * result from those fields, so after a cancel it returns the line's name and position as they were
 * set.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Name and position of one grid line. The line given is not changed; BaseLine returns a
    /// copy with the name and position from the boxes.
    /// </summary>
    public class frmBaseLine : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.TextBox txtPosition;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Stays null until BaseLine is set; the getter calls Clone on it, so reading BaseLine
        /// first throws.
        /// </summary>
        private LineObject m_BaseLine = null;
        private string m_Name = string.Empty;
        private float m_Position = 0.0F;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmBaseLine()
        {
            InitializeComponent();
            Text = Application.ProductName;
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
        /// A horizontal line is placed by its Y, any other line by its X.
        /// </summary>
        public LineObject BaseLine
        {
            get
            {
                LineObject line = m_BaseLine.Clone();
                line.Name = m_Name;
                if (line.IsHorizontal)
                {
                    // Both ends get the same Y and keep their X values, e.g. (0,500)-(9000,500)
                    // with position 1200 becomes (0,1200)-(9000,1200).
                    line.Start = new PointF(line.Sx, m_Position);
                    line.End = new PointF(line.Ex, m_Position);
                }
                else
                {
                    // Both ends get X = position and keep their Y values, so any non-horizontal
                    // line comes back vertical; a slanted one is straightened.
                    line.Start = new PointF(m_Position, line.Sy);
                    line.End = new PointF(m_Position, line.Ey);
                }
                return line;
            }
            set
            {
                m_BaseLine = value;
                m_Name = value.Name;
                // Only the start point supplies the position shown in the box.
                m_Position = value.IsHorizontal ? value.Sy : value.Sx;
                txtName.Text = m_Name;
                txtPosition.Text = m_Position.ToString();
                lblPosition.Text = value.IsHorizontal ? "Y座標(mm)" : "X座標(mm)";
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            float position;
            // On a failed parse the dialog stays open, and the name and position fields keep the
            // values from the setter.
            if (!float.TryParse(txtPosition.Text, out position))
            {
                MessageBox.Show("座標には数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Surrounding blanks are dropped, and a blank box becomes an empty name, which is
            // accepted as it is.
            m_Name = txtName.Text.Trim();
            m_Position = position;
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
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblPosition = new System.Windows.Forms.Label();
            this.txtPosition = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "通り芯名称を設定して下さい。";
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(20, 38);
            this.lblName.Name = "lblName";
            this.lblName.Text = "通り芯名称";
            this.txtName.Location = new System.Drawing.Point(110, 35);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(100, 19);
            this.txtName.TabIndex = 1;
            this.lblPosition.AutoSize = true;
            this.lblPosition.Location = new System.Drawing.Point(20, 63);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Text = "X座標(mm)";
            this.txtPosition.Location = new System.Drawing.Point(110, 60);
            this.txtPosition.Name = "txtPosition";
            this.txtPosition.Size = new System.Drawing.Size(100, 19);
            this.txtPosition.TabIndex = 2;
            this.txtPosition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.btnOk.Location = new System.Drawing.Point(125, 90);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(190, 90);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(260, 122);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtPosition);
            this.Controls.Add(this.lblPosition);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBaseLine";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
