/*
 * Shows an image scaled to fit the preview box and records two clicked base points, then hands the
 * image, scale and points back to the caller when OK is pressed. Clicks update m_P1, m_P2 and
 * m_NofPoints, SetPrompt turns that count into the prompt text and the OK button's state, and
 * Invalidate makes pic_Paint redraw the image with a red cross at each point picked. The points
 * are in preview pixels because the image is drawn at the box's origin at Ratio scale, so dividing
 * a point by Ratio gives its image pixel: at Ratio 0.5 a click at (100, 200) is image pixel (200,
 * 400).
 */
namespace RebarFactory
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Preview of a background image in which the user clicks its lower-left and upper-right base
    /// points. P1 and P2 are in preview pixels, where the image is drawn at Ratio of its size.
    /// </summary>
    public class frmImage : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.PictureBox pic;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Image m_Image = null;
        private float m_Ratio = 1.0F;
        private Point m_P1 = Point.Empty;
        private Point m_P2 = Point.Empty;
        /// <summary>
        /// Number of base points picked so far, 0 to 2; it decides which point the next click sets
        /// and which marks are drawn.
        /// </summary>
        private int m_NofPoints = 0;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmImage(string fileName)
        {
            InitializeComponent();
            Text = Application.ProductName + "：イメージデータ挿入";
            m_Image = Rbf.GetImageFromFile(fileName);
            // The whole image fits the preview; a small image is not enlarged.
            m_Ratio = Math.Min(1.0F, Math.Min((float)pic.Width / m_Image.Width, (float)pic.Height / m_Image.Height));
            SetPrompt();
        }

        public bool Cancel
        {
            get { return m_Cancel; }
        }

        public Image Image
        {
            get { return m_Image; }
        }

        public float Ratio
        {
            get { return m_Ratio; }
        }

        /// <summary>
        /// Lower-left base point.
        /// </summary>
        public Point P1
        {
            get { return m_P1; }
        }

        /// <summary>
        /// Upper-right base point.
        /// </summary>
        public Point P2
        {
            get { return m_P2; }
        }

        private void SetPrompt()
        {
            if (m_NofPoints == 0) lblPrompt.Text = "イメージ上の左下基点をｸﾘｯｸして下さい。";
            else if (m_NofPoints == 1) lblPrompt.Text = "イメージ上の右上基点をｸﾘｯｸして下さい。";
            else lblPrompt.Text = "OKﾎﾞﾀﾝをｸﾘｯｸして下さい。（ｸﾘｯｸで基点を選び直します）";
            // OK is enabled only once both points are picked.
            btnOk.Enabled = m_NofPoints == 2;
        }

        /// <summary>
        /// The first click sets P1, the second P2; a third starts again from P1.
        /// </summary>
        private void pic_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_NofPoints == 2) m_NofPoints = 0;
            if (m_NofPoints == 0) m_P1 = e.Location;
            else m_P2 = e.Location;
            m_NofPoints++;
            SetPrompt();
            pic.Invalidate();
        }

        private void pic_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(m_Image, 0, 0, m_Ratio * m_Image.Width, m_Ratio * m_Image.Height);
            if (m_NofPoints > 0) DrawMark(e.Graphics, m_P1);
            if (m_NofPoints > 1) DrawMark(e.Graphics, m_P2);
        }

        private static void DrawMark(Graphics g, Point p)
        {
            // Draws a 13-pixel cross centred on p.
            g.DrawLine(Pens.Red, p.X - 6, p.Y, p.X + 6, p.Y);
            g.DrawLine(Pens.Red, p.X, p.Y - 6, p.X, p.Y + 6);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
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
            this.pic = new System.Windows.Forms.PictureBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pic)).BeginInit();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.pic.BackColor = System.Drawing.Color.White;
            this.pic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic.Cursor = System.Windows.Forms.Cursors.Cross;
            this.pic.Location = new System.Drawing.Point(10, 30);
            this.pic.Name = "pic";
            this.pic.Size = new System.Drawing.Size(640, 480);
            this.pic.TabStop = false;
            this.pic.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pic_MouseClick);
            this.pic.Paint += new System.Windows.Forms.PaintEventHandler(this.pic_Paint);
            this.btnOk.Location = new System.Drawing.Point(525, 520);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(590, 520);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(660, 552);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pic);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.pic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
