/*
 * Shows one slab area's two bar lists in two grids and writes them back. The Object setter splits
 * each stored list into entry and separator tokens, keeps them in m_Lists, and tags each grid row
 * with the index of its entry token. btnUpdate_Click rebuilds each string with GetBars from those
 * tokens and the edited rows, pushes an undo snapshot and stores the strings in Info. It then sets
 * Object again, so m_Lists and the row tags always describe the string that is now stored.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// The slab bars that 割付>スラブ筋 gave a slab area: Info HorizontalBars (東西方向) and
    /// VerticalBars (南北方向), "bar,qty" entries separated by '|', '$' and '%'. Bars and
    /// quantities can be changed, removed and added; the separators of the entries that stay are
    /// kept, so the groups of upper, lower and staggered bars keep their places. 更新 is one undo
    /// step. Modeless, for a slab selected on the riser or base tab.
    /// </summary>
    public class frmSlabBars : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Label lblHorizontal;
        private System.Windows.Forms.DataGridView dgvHorizontal;
        private System.Windows.Forms.Label lblVertical;
        private System.Windows.Forms.DataGridView dgvVertical;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnClose;
        private Rbf m_Rbf = null;
        private frmDesigner m_FormDesigner = null;
        private DrawingPanel m_Dp = null;
        private RectangleObject m_Object = null;
        private int m_Index = -1;
        /// <summary>
        /// Per direction (0 horizontal, 1 vertical, the same order as Keys and the grids), the
        /// tokens of the stored list. Even indices hold entries; odd indices hold the separators,
        /// which Regex.Split keeps because the pattern captures them.
        /// </summary>
        private string[][] m_Lists = new string[2][];
        private System.ComponentModel.IContainer components = null;

        private static readonly string[] Keys = { "HorizontalBars", "VerticalBars" };

        public frmSlabBars(Rbf rbf, frmDesigner owner, DrawingPanel dp)
        {
            InitializeComponent();
            Text = Application.ProductName + "：スラブ筋";
            m_Rbf = rbf;
            m_FormDesigner = owner;
            m_Dp = dp;
        }

        public int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }

        public RectangleObject Object
        {
            get { return m_Object; }
            // Setting this reloads both grids and replaces m_Lists. value must not be null, since
            // its Name is read.
            set
            {
                m_Object = value;
                lblPrompt.Text = "スラブ " + value.Name + " のスラブ筋";
                DataGridView[] grids = { dgvHorizontal, dgvVertical };
                for (int d = 0; d < 2; d++)
                {
                    grids[d].Rows.Clear();
                    // Tokens alternate entry, separator, entry, …; a row remembers its entry's token.
                    m_Lists[d] = value.Info.ContainsKey(Keys[d]) ? Regex.Split(value.Info[Keys[d]].ToString(), @"([|%$])") : new string[0];
                    for (int k = 0; k < m_Lists[d].Length; k += 2)
                    {
                        string[] item = m_Lists[d][k].Split(',');
                        // Only "bar,qty" entries with a bar name become rows. Other tokens, such
                        // as the single empty token Regex.Split returns for an empty list, live
                        // only in m_Lists, and GetBars copies them back unchanged.
                        if (item.Length != 2 || item[0] == string.Empty) continue;
                        int row = grids[d].Rows.Add(item[0], item[1]);
                        grids[d].Rows[row].Tag = k;
                    }
                }
            }
        }

        /// <summary>
        /// The bar string again from the grid: each kept entry in its old place, a removed one as
        /// an empty entry (skipped by the readers), new rows at the end after '|'.
        /// </summary>
        private string GetBars(DataGridView grid, string[] tokens)
        {
            // A clone, so m_Lists stays as loaded if a bad quantity throws below.
            string[] entries = (string[])tokens.Clone();
            for (int k = 0; k < entries.Length; k += 2)
            {
                string[] item = entries[k].Split(',');
                // Every entry that had a row is blanked first, so an entry whose row the user
                // deleted stays empty in the result.
                if (item.Length == 2 && item[0] != string.Empty) entries[k] = string.Empty;
            }
            StringBuilder added = new StringBuilder();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow) continue;
                string name = Convert.ToString(row.Cells[0].Value).Trim();
                if (name == string.Empty) continue;
                int qty;
                // The quantity must be a whole number of at least 0. The message is shown by
                // btnUpdate_Click, and nothing is stored.
                if (!int.TryParse(Convert.ToString(row.Cells[1].Value), out qty) || qty < 0)
                    throw new ApplicationException("本数を入力して下さい。");
                string entry = name + "," + qty.ToString();
                // Loaded rows carry their token index as the tag. A row typed in by the user has
                // no int tag and is appended.
                if (row.Tag is int) entries[(int)row.Tag] = entry;
                else added.Append((entries.Length > 0 || added.Length > 0 ? "|" : string.Empty) + entry);
            }
            // Example: tokens ["13,4","|","10,2"]. Row 0 is changed to 13,5, row 2 is deleted and
            // a new row 16,3 is added. The entries become ["13,5","|",""] plus "|16,3", giving
            // "13,5||16,3".
            return string.Concat(entries) + added.ToString();
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_Object == null) return;
                // Commits any cell still being edited, so its text reaches the row values that
                // GetBars reads.
                dgvHorizontal.EndEdit();
                dgvVertical.EndEdit();
                // Both strings are built before the undo push, so a bad quantity aborts the update
                // before anything changes.
                string[] bars = { GetBars(dgvHorizontal, m_Lists[0]), GetBars(dgvVertical, m_Lists[1]) };
                // The undo entry is pushed while Info still holds the old lists.
                if (m_FormDesigner != null) m_FormDesigner.Urm.PushUndo(new UndoRedo(m_Dp.Name, m_Dp.Rectangles.Clone()), null);
                for (int d = 0; d < 2; d++)
                {
                    // An area that never had this key and now has no bars is left without the key.
                    if (bars[d] != string.Empty || m_Object.Info.ContainsKey(Keys[d])) m_Object.Info.Set(Keys[d], bars[d]);
                }
                if (m_FormDesigner != null)
                {
                    if (m_FormDesigner.Urm.AfterUndo) m_FormDesigner.Urm.ClearRedoStack();
                    else if (m_FormDesigner.Urm.AfterRedo) m_FormDesigner.Urm.ClearUndoStack();
                }
                // Reloading re-splits the new string, so the tokens and row tags match it. Without
                // this, rows added in this update would be appended again on the next 更新.
                Object = m_Object;
                m_Dp.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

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
        /// The loop gives both grids the same two columns and places them side by side, 235 pixels
        /// apart.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPrompt = new System.Windows.Forms.Label();
            this.lblHorizontal = new System.Windows.Forms.Label();
            this.dgvHorizontal = new System.Windows.Forms.DataGridView();
            this.lblVertical = new System.Windows.Forms.Label();
            this.dgvVertical = new System.Windows.Forms.DataGridView();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHorizontal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVertical)).BeginInit();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "スラブ筋";
            this.lblHorizontal.AutoSize = true;
            this.lblHorizontal.Location = new System.Drawing.Point(10, 35);
            this.lblHorizontal.Name = "lblHorizontal";
            this.lblHorizontal.Text = "東西方向";
            this.lblVertical.AutoSize = true;
            this.lblVertical.Location = new System.Drawing.Point(245, 35);
            this.lblVertical.Name = "lblVertical";
            this.lblVertical.Text = "南北方向";
            DataGridView[] grids = { dgvHorizontal, dgvVertical };
            string[] names = { "dgvHorizontal", "dgvVertical" };
            for (int i = 0; i < grids.Length; i++)
            {
                grids[i].AllowUserToResizeRows = false;
                grids[i].ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                grids[i].Columns.Add("colBar", "鉄筋");
                grids[i].Columns.Add("colQuantity", "本数");
                grids[i].Columns[0].Width = 130;
                grids[i].Columns[1].Width = 50;
                grids[i].Location = new System.Drawing.Point(10 + 235 * i, 55);
                grids[i].Name = names[i];
                grids[i].RowHeadersWidth = 25;
                grids[i].Size = new System.Drawing.Size(225, 220);
                grids[i].TabIndex = i;
            }
            this.btnUpdate.Location = new System.Drawing.Point(345, 285);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(60, 25);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "更新";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this.btnClose.Location = new System.Drawing.Point(410, 285);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(60, 25);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);

            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(480, 320);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.lblHorizontal);
            this.Controls.Add(this.dgvHorizontal);
            this.Controls.Add(this.lblVertical);
            this.Controls.Add(this.dgvVertical);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSlabBars";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            ((System.ComponentModel.ISupportInitialize)(this.dgvHorizontal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVertical)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
