/*
 * Edits the point shape used for each bar diameter from D10 to D25 and saves the shapes through
 * the Rbf object. On load, each grid row gets the symbol text that Rbf.GetBarShapeString gives for
 * the diameter's current shape. On OK, each row's symbol is turned back into a PointShapeEnum. The
 * six ShapeD properties are then set in Diameters order, and WriteParameter persists them.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// パラメータ設定画面。鉄筋径ごとの表記（点の形）を選び、OK で Parameter.xml に書き込む。
    /// </summary>
    public class frmParameter : System.Windows.Forms.Form
    {
        /// <summary>
        /// Row i of the grid matches Diameters[i], and btnOk_Click assigns shapes[0] to ShapeD10
        /// through shapes[5] to ShapeD25, so this order must not change.
        /// </summary>
        private static readonly string[] Diameters = { "D10", "D13", "D16", "D19", "D22", "D25" };
        // GetBarShapeString の表記。空欄は既定の形（□）。
        private static readonly string[] Symbols = { "", "×", "〇", "〇＋／", "〇＋×", "◎", "◎＋×" };

        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDiameter;
        private System.Windows.Forms.DataGridViewComboBoxColumn colSymbol;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Rbf m_Rbf = null;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmParameter(Rbf rbf)
        {
            InitializeComponent();
            m_Rbf = rbf;
        }

        /// <summary>
        /// Stays true unless OK is pressed and the parameters were written.
        /// </summary>
        public bool Cancel
        {
            get { return m_Cancel; }
        }

        private void frmParameter_Load(object sender, EventArgs e)
        {
            try
            {
                Text = Application.ProductName + "：パラメータ設定";
                // The combo items are added here rather than in InitializeComponent, before the
                // rows that use them are created.
                colSymbol.Items.AddRange(Symbols);
                for (int i = 0; i < Diameters.Length; i++)
                {
                    string symbol = Rbf.GetBarShapeString(m_Rbf.GetBarShape(Diameters[i]));
                    // The first cell reads, for example, "D10表記"; the second holds the symbol
                    // string of the current shape.
                    dgv.Rows.Add(Diameters[i] + "表記", symbol);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Attached in finally, so OK and ｷｬﾝｾﾙ are wired even when filling the grid
                // throws.
                btnOk.Click += new System.EventHandler(this.btnOk_Click);
                btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits a combo cell still being edited, so its new choice is the value read
                // below.
                dgv.EndEdit();
                PointShapeEnum[] shapes = new PointShapeEnum[Diameters.Length];
                for (int i = 0; i < Diameters.Length; i++)
                {
                    // ReadParameter と同じく、表記の無い径は □（Rectangle）。
                    string symbol = Convert.ToString(dgv.Rows[i].Cells[1].Value);
                    // For example, an empty cell gives PointShapeEnum.Rectangle.
                    shapes[i] = Rbf.GetBarShape(symbol, PointShapeEnum.Rectangle);
                }
                m_Rbf.ShapeD10 = shapes[0];
                m_Rbf.ShapeD13 = shapes[1];
                m_Rbf.ShapeD16 = shapes[2];
                m_Rbf.ShapeD19 = shapes[3];
                m_Rbf.ShapeD22 = shapes[4];
                m_Rbf.ShapeD25 = shapes[5];
                // The ShapeD properties are already set when WriteParameter runs; if it throws,
                // the warning is shown, the form stays open and Cancel stays true.
                m_Rbf.WriteParameter();
                m_Cancel = false;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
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
            this.dgv = new System.Windows.Forms.DataGridView();
            this.colDiameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSymbol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "鉄筋径ごとの表記を選択して下さい。";
            this.colDiameter.HeaderText = "鉄筋径";
            this.colDiameter.Name = "colDiameter";
            this.colDiameter.ReadOnly = true;
            this.colDiameter.Width = 90;
            this.colSymbol.HeaderText = "表記";
            this.colSymbol.Name = "colSymbol";
            this.colSymbol.Width = 110;
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colDiameter, this.colSymbol });
            this.dgv.Location = new System.Drawing.Point(10, 30);
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersVisible = false;
            this.dgv.Size = new System.Drawing.Size(225, 160);
            this.dgv.TabIndex = 0;
            this.btnOk.Location = new System.Drawing.Point(110, 200);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point(175, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(245, 235);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmParameter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmParameter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
