/*
 * Shows the joint bars at both ends of a crank unit as rows of bar name and quantity, converting
 * between grid rows and "bar,qty|bar,qty" text in SetRows and GetJoint. Each replace button sends
 * that end's non-blank bar names to frmSelectJoint, rewrites the matching cells and merges the
 * old-to-new map into ReplacedList, and also keeps the chosen shape for that end. LeftJoint and
 * RightJoint pick up grid edits only when OK is pressed; until then they return the text last
 * assigned.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Joint bars at the two ends of a crank unit. Each end can be edited in its grid and its
    /// bars replaced by Z- or U-bars through frmSelectJoint; the joints are read back from the
    /// grids only when OK is pressed.
    /// </summary>
    public class frmCrankJoint : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Label lblLeft;
        private System.Windows.Forms.DataGridView dgvLeft;
        private System.Windows.Forms.Button btnLeftReplace;
        private System.Windows.Forms.Label lblRight;
        private System.Windows.Forms.DataGridView dgvRight;
        private System.Windows.Forms.Button btnRightReplace;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Passed to frmSelectJoint for both ends and shown in the prompt with format "0", so
        /// 1234.6 shows as L=1235.
        /// </summary>
        private float m_UnitLength = 0.0F;
        private string m_LeftJoint = string.Empty;
        private string m_RightJoint = string.Empty;
        /// <summary>
        /// Null until a replacement on that end is confirmed; a cancelled replacement leaves the
        /// earlier value.
        /// </summary>
        private JointSymbolEnum? m_LeftCrankType = null;
        private JointSymbolEnum? m_RightCrankType = null;
        /// <summary>
        /// Entries from a confirmed replacement remain even if this form is then cancelled.
        /// </summary>
        private HashtableEx m_ReplacedList = null;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmCrankJoint(float unitLength)
        {
            InitializeComponent();
            Text = Application.ProductName + "：クランク継手";
            m_UnitLength = unitLength;
            m_ReplacedList = new HashtableEx();
            lblPrompt.Text = "クランクユニット（L=" + unitLength.ToString("0") + "）の継手筋を確認して下さい。";
        }

        public bool Cancel
        {
            get { return m_Cancel; }
        }

        /// <summary>
        /// "bar,qty|bar,qty"; empty when every row of the left grid was removed.
        /// </summary>
        public string LeftJoint
        {
            get { return m_LeftJoint; }
            // Setting also rebuilds the grid, so an assignment made while the form is shown
            // discards the user's edits in that grid.
            set { m_LeftJoint = value; SetRows(dgvLeft, value); }
        }

        public string RightJoint
        {
            get { return m_RightJoint; }
            set { m_RightJoint = value; SetRows(dgvRight, value); }
        }

        /// <summary>
        /// Shape chosen when the left bars were replaced. An end that was not replaced takes the
        /// other end's shape, or Z1 when neither was.
        /// </summary>
        public JointSymbolEnum LeftCrankType
        {
            // If only the right end was replaced, both ends report the right end's shape; if
            // neither was, both report Z1.
            get { return m_LeftCrankType ?? m_RightCrankType ?? JointSymbolEnum.Z1; }
        }

        public JointSymbolEnum RightCrankType
        {
            get { return m_RightCrankType ?? m_LeftCrankType ?? JointSymbolEnum.Z1; }
        }

        /// <summary>
        /// Old bar name → new bar name, over both ends.
        /// </summary>
        public HashtableEx ReplacedList
        {
            get { return m_ReplacedList; }
        }

        /// <summary>
        /// Splits on | and then on commas. Empty parts are skipped, a part without a comma gets an
        /// empty quantity, and anything after a second comma is dropped. For example, "D13,4||D16"
        /// gives rows D13/4 and D16/empty, and null or "" leaves the grid empty.
        /// </summary>
        private static void SetRows(DataGridView dgv, string joint)
        {
            dgv.Rows.Clear();
            if (joint == null) return;
            string[] parts = joint.Split('|');
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i] == string.Empty) continue;
                string[] items = parts[i].Split(',');
                dgv.Rows.Add(items[0], items.Length > 1 ? items[1] : string.Empty);
            }
        }

        /// <summary>
        /// Skips the new-row placeholder and rows whose trimmed bar is blank, and trims both cells.
        /// Rows D13/4, blank/2 and D16/empty give "D13,4|D16,".
        /// </summary>
        private static string GetJoint(DataGridView dgv)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewRow row in dgv.Rows)
            {
                if (row.IsNewRow) continue;
                string bar = Convert.ToString(row.Cells[0].Value).Trim();
                if (bar == string.Empty) continue;
                if (sb.Length > 0) sb.Append("|");
                sb.Append(bar + "," + Convert.ToString(row.Cells[1].Value).Trim());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Replaces the bars of one end through frmSelectJoint and returns the chosen shape, or
        /// null when that dialog was cancelled.
        /// </summary>
        private JointSymbolEnum? Replace(DataGridView dgv)
        {
            // Commits a pending cell edit so a bar still being typed is included.
            dgv.EndEdit();
            List<string> jointList = new List<string>();
            foreach (DataGridViewRow row in dgv.Rows)
            {
                string bar = Convert.ToString(row.Cells[0].Value).Trim();
                // Duplicate names are passed once for each row they appear in.
                if (!row.IsNewRow && bar != string.Empty) jointList.Add(bar);
            }
            using (frmSelectJoint f = new frmSelectJoint(m_UnitLength, jointList))
            {
                f.ShowDialog(this);
                if (f.Cancel) return null;
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    if (row.IsNewRow) continue;
                    string bar = Convert.ToString(row.Cells[0].Value).Trim();
                    // Matching uses the trimmed name; only the bar cell is rewritten, and the
                    // quantity stays.
                    if (f.ReplacedList.ContainsKey(bar)) row.Cells[0].Value = f.ReplacedList[bar].ToString();
                }
                // Merges this end's replacements into the map shared by both ends.
                foreach (string key in f.ReplacedList.Keys) m_ReplacedList.Set(key, f.ReplacedList[key]);
                return f.CrankType;
            }
        }

        private void btnLeftReplace_Click(object sender, EventArgs e)
        {
            JointSymbolEnum? type = Replace(dgvLeft);
            if (type != null) m_LeftCrankType = type;
        }

        private void btnRightReplace_Click(object sender, EventArgs e)
        {
            JointSymbolEnum? type = Replace(dgvRight);
            if (type != null) m_RightCrankType = type;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            dgvLeft.EndEdit();
            dgvRight.EndEdit();
            m_LeftJoint = GetJoint(dgvLeft);
            m_RightJoint = GetJoint(dgvRight);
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
        /// Builds one end's grid with bar and quantity columns at x. At x 10 and 270 with width
        /// 250, the left grid ends at 260, so the two grids do not overlap.
        /// </summary>
        private static DataGridView NewGrid(string name, int x)
        {
            DataGridView dgv = new DataGridView();
            dgv.AllowUserToResizeRows = false;
            dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.Columns.Add("colBar", "継手筋");
            dgv.Columns.Add("colQuantity", "本数");
            dgv.Columns[0].Width = 150;
            dgv.Columns[1].Width = 50;
            dgv.Location = new System.Drawing.Point(x, 55);
            dgv.Name = name;
            dgv.RowHeadersWidth = 25;
            dgv.Size = new System.Drawing.Size(250, 150);
            return dgv;
        }

        /// <summary>
        /// All button handlers are attached here; the title and prompt text are set in the
        /// constructor after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPrompt = new System.Windows.Forms.Label();
            this.lblLeft = new System.Windows.Forms.Label();
            this.dgvLeft = NewGrid("dgvLeft", 10);
            this.btnLeftReplace = new System.Windows.Forms.Button();
            this.lblRight = new System.Windows.Forms.Label();
            this.dgvRight = NewGrid("dgvRight", 270);
            this.btnRightReplace = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRight)).BeginInit();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblLeft.AutoSize = true;
            this.lblLeft.Location = new System.Drawing.Point(10, 37);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Text = "左端";
            this.dgvLeft.TabIndex = 1;
            this.btnLeftReplace.Location = new System.Drawing.Point(170, 210);
            this.btnLeftReplace.Name = "btnLeftReplace";
            this.btnLeftReplace.Size = new System.Drawing.Size(90, 25);
            this.btnLeftReplace.TabIndex = 2;
            this.btnLeftReplace.Text = "狭小部置換…";
            this.btnLeftReplace.UseVisualStyleBackColor = true;
            this.btnLeftReplace.Click += new System.EventHandler(this.btnLeftReplace_Click);
            this.lblRight.AutoSize = true;
            this.lblRight.Location = new System.Drawing.Point(270, 37);
            this.lblRight.Name = "lblRight";
            this.lblRight.Text = "右端";
            this.dgvRight.TabIndex = 3;
            this.btnRightReplace.Location = new System.Drawing.Point(430, 210);
            this.btnRightReplace.Name = "btnRightReplace";
            this.btnRightReplace.Size = new System.Drawing.Size(90, 25);
            this.btnRightReplace.TabIndex = 4;
            this.btnRightReplace.Text = "狭小部置換…";
            this.btnRightReplace.UseVisualStyleBackColor = true;
            this.btnRightReplace.Click += new System.EventHandler(this.btnRightReplace_Click);
            this.btnOk.Location = new System.Drawing.Point(395, 245);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(460, 245);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(530, 277);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnRightReplace);
            this.Controls.Add(this.dgvRight);
            this.Controls.Add(this.lblRight);
            this.Controls.Add(this.btnLeftReplace);
            this.Controls.Add(this.dgvLeft);
            this.Controls.Add(this.lblLeft);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCrankJoint";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            ((System.ComponentModel.ISupportInitialize)(this.dgvLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
