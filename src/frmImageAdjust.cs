/*
 * Lets the user nudge and rescale the plan's background image while seeing the result. The arrow
 * buttons shift the panel's ImageOrigin by the move step, and the enlarge and reduce buttons
 * multiply ImageSize by 1 plus or minus the percentage. After every accepted step, Apply copies
 * the panel's image state into Rbf and redraws the panel. Text that does not parse shows a warning
 * and changes nothing.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Modeless window that moves and scales the background image of the plan. Every step is
    /// applied to the panel at once and stored in Rbf, together with the Initial* values from
    /// which the main window rescales the image when the panel is resized.
    /// </summary>
    public class frmImageAdjust : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.Label lblMove;
        private System.Windows.Forms.TextBox txtMove;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnLeft;
        private System.Windows.Forms.Button btnRight;
        private System.Windows.Forms.Label lblScale;
        private System.Windows.Forms.TextBox txtScale;
        private System.Windows.Forms.Button btnEnlarge;
        private System.Windows.Forms.Button btnReduce;
        private System.Windows.Forms.Button btnClose;
        /// <summary>
        /// Both come from the constructor, and every step writes to both: first to the panel, then
        /// to Rbf through Apply.
        /// </summary>
        private Rbf m_Rbf = null;
        private DrawingPanel m_Dp = null;
        private System.ComponentModel.IContainer components = null;

        public frmImageAdjust(Rbf rbf, DrawingPanel dp, string imageFile)
        {
            InitializeComponent();
            Text = Application.ProductName + "：イメージデータ調整";
            m_Rbf = rbf;
            m_Dp = dp;
            lblFile.Text = System.IO.Path.GetFileName(imageFile);
        }

        /// <summary>
        /// Moves the image origin by the step in drawing units (mm); dx and dy give the direction.
        /// </summary>
        private void MoveImage(int dx, int dy)
        {
            float step;
            // A value that does not parse returns before anything moves, so neither the panel nor
            // Rbf changes. A negative step parses and reverses the direction of the button.
            if (!float.TryParse(txtMove.Text, out step))
            {
                MessageBox.Show("移動量には数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Example: with step 100 and origin (500, 200), btnUp passes (0, 1) and the origin
            // becomes (500, 300). Up therefore increases Y.
            m_Dp.ImageOrigin = new PointF(m_Dp.ImageOrigin.X + dx * step, m_Dp.ImageOrigin.Y + dy * step);
            Apply();
        }

        /// <summary>
        /// Scales the image about its origin by the percentage in the box; sign 1 enlarges, -1 reduces.
        /// </summary>
        private void ScaleImage(int sign)
        {
            float percent;
            if (!float.TryParse(txtScale.Text, out percent))
            {
                MessageBox.Show("倍率には数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Example: 1 percent gives f = 1.01 to enlarge and 0.99 to reduce, so 800x600 becomes
            // 808x606 or 792x594. The int cast truncates, so a width of 50 stays 50 (50.5 becomes
            // 50), and enlarging then reducing 800 gives 799.
            float f = 1.0F + sign * percent / 100.0F;
            m_Dp.ImageSize = new Size((int)(m_Dp.ImageSize.Width * f), (int)(m_Dp.ImageSize.Height * f));
            Apply();
        }

        /// <summary>
        /// Runs after every step, so the Initial* baseline always matches the state after the
        /// latest step rather than the state when the window opened. Refresh comes last so that the
        /// redraw sees the new values.
        /// </summary>
        private void Apply()
        {
            m_Rbf.ImageOrigin = m_Dp.ImageOrigin;
            m_Rbf.ImageSize = m_Dp.ImageSize;
            m_Rbf.ImageDensity = m_Dp.ImageDensity;
            m_Rbf.InitialDpRatio = m_Dp.Ratio;
            m_Rbf.InitialDpSize = m_Dp.Size;
            m_Rbf.InitialOrigin = m_Dp.ImageOrigin;
            m_Rbf.InitialOriginPx = m_Dp.ConvertToUcs(m_Dp.ImageOrigin);
            m_Rbf.InitialSizePx = m_Dp.ImageSize;
            m_Dp.Refresh();
        }

        /// <summary>
        /// Each handler passes a unit direction or a sign; the step size itself is read from the
        /// text boxes on every click.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e) { MoveImage(0, 1); }
        private void btnDown_Click(object sender, EventArgs e) { MoveImage(0, -1); }
        private void btnLeft_Click(object sender, EventArgs e) { MoveImage(-1, 0); }
        private void btnRight_Click(object sender, EventArgs e) { MoveImage(1, 0); }
        private void btnEnlarge_Click(object sender, EventArgs e) { ScaleImage(1); }
        private void btnReduce_Click(object sender, EventArgs e) { ScaleImage(-1); }

        /// <summary>
        /// Each step is already stored in Rbf, so closing keeps them all; the form has no undo.
        /// </summary>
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
        /// Gives the four arrow buttons and the two scale buttons one shared 45x25 size; their
        /// Click handlers are attached in InitializeComponent.
        /// </summary>
        private static Button NewButton(string name, string text, int x, int y)
        {
            Button btn = new Button();
            btn.Location = new System.Drawing.Point(x, y);
            btn.Name = name;
            btn.Size = new System.Drawing.Size(45, 25);
            btn.Text = text;
            btn.UseVisualStyleBackColor = true;
            return btn;
        }

        /// <summary>
        /// The step starts at 100 mm and the scale at 1 percent. btnClose is the CancelButton, so
        /// Esc also closes the window.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFile = new System.Windows.Forms.Label();
            this.lblMove = new System.Windows.Forms.Label();
            this.txtMove = new System.Windows.Forms.TextBox();
            this.btnUp = NewButton("btnUp", "↑", 60, 60);
            this.btnLeft = NewButton("btnLeft", "←", 10, 88);
            this.btnRight = NewButton("btnRight", "→", 110, 88);
            this.btnDown = NewButton("btnDown", "↓", 60, 116);
            this.lblScale = new System.Windows.Forms.Label();
            this.txtScale = new System.Windows.Forms.TextBox();
            this.btnEnlarge = NewButton("btnEnlarge", "拡大", 180, 60);
            this.btnReduce = NewButton("btnReduce", "縮小", 230, 60);
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(10, 10);
            this.lblFile.Name = "lblFile";
            this.lblMove.AutoSize = true;
            this.lblMove.Location = new System.Drawing.Point(10, 35);
            this.lblMove.Name = "lblMove";
            this.lblMove.Text = "移動量(mm)";
            this.txtMove.Location = new System.Drawing.Point(90, 32);
            this.txtMove.Name = "txtMove";
            this.txtMove.Size = new System.Drawing.Size(65, 19);
            this.txtMove.Text = "100";
            this.txtMove.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            this.lblScale.AutoSize = true;
            this.lblScale.Location = new System.Drawing.Point(180, 35);
            this.lblScale.Name = "lblScale";
            this.lblScale.Text = "倍率(%)";
            this.txtScale.Location = new System.Drawing.Point(235, 32);
            this.txtScale.Name = "txtScale";
            this.txtScale.Size = new System.Drawing.Size(40, 19);
            this.txtScale.Text = "1";
            this.txtScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.btnEnlarge.Click += new System.EventHandler(this.btnEnlarge_Click);
            this.btnReduce.Click += new System.EventHandler(this.btnReduce_Click);
            this.btnClose.Location = new System.Drawing.Point(215, 150);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(60, 25);
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(285, 182);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnReduce);
            this.Controls.Add(this.btnEnlarge);
            this.Controls.Add(this.txtScale);
            this.Controls.Add(this.lblScale);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.txtMove);
            this.Controls.Add(this.lblMove);
            this.Controls.Add(this.lblFile);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImageAdjust";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
