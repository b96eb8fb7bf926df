/*
 * Edits the parts of one PointObject and stores them as a single string in its Info. The Object
 * setter parses that string into grid rows and fills the list of offered parts, filtered by the
 * diameter combo. 追加 (or a double-click) and 削除 change the rows. btnUpdate_Click validates the
 * rows, joins them back into one string and writes it to the target points. In modeless mode it
 * first pushes a clone of the panel's Points for undo, and with chkAll ticked it also targets
 * every point frmDesigner.IsSameParts matches.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Parts of a joint, reinforcing or other point: "part,qty|part,qty" in Info JointParts,
    /// HokyoParts or OtherParts by the point's layer. The parts offered are the setting file's
    /// BarParts of the matching type (継手筋, 補強筋; every type for other parts). Modal with OK/ｷｬﾝｾﾙ
    /// and the X/Y offset for a placed point; modeless with 更新 for a selected one, where the
    /// change (one undo step) can go to every point with the same parts, and a changed joint is
    /// marked UserChanged. Closing the modeless form gives the points their layer colours back.
    /// </summary>
    public class frmParts : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Label lblDiameter;
        private System.Windows.Forms.ComboBox cboDiameter;
        private System.Windows.Forms.ListBox lstParts;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.DataGridView dgvParts;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblSamePoints;
        private System.Windows.Forms.CheckBox chkAll;
        private System.Windows.Forms.Label lblDistance;
        private System.Windows.Forms.TextBox txtX;
        private System.Windows.Forms.TextBox txtY;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnCancel;
        private Rbf m_Rbf = null;
        private frmDesigner m_FormDesigner = null;
        private DrawingPanel m_Dp = null;
        private PointObject m_Object = null;
        private int m_Index = -1;
        private int m_NofSamePoints = 1;
        /// <summary>
        /// The offset is read from the text boxes only when they are shown; otherwise it keeps the
        /// values set through X and Y.
        /// </summary>
        private float m_X = 0f;
        private float m_Y = 0f;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmParts(Rbf rbf, frmDesigner owner, DrawingPanel dp)
        {
            InitializeComponent();
            Text = Application.ProductName + "：部材";
            m_Rbf = rbf;
            m_FormDesigner = owner;
            m_Dp = dp;
            cboDiameter.SelectedIndex = 0;
        }

        /// <summary>Stays true unless OK or 更新 is pressed.</summary>
        public bool Cancel
        {
            get { return m_Cancel; }
        }

        public int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }

        /// <summary>The selected point and the others with the same parts.</summary>
        public int NofSamePoints
        {
            get { return m_NofSamePoints; }
            set
            {
                m_NofSamePoints = value;
                // For example, 3 shows "同一部材の点：3箇所" and reveals the checkbox, while 1 hides it;
                // every set unticks it.
                lblSamePoints.Text = "同一部材の点：" + value.ToString() + "箇所";
                chkAll.Visible = value > 1;
                chkAll.Checked = false;
            }
        }

        public PointObject Object
        {
            get { return m_Object; }
            set
            {
                m_Object = value;
                // Reset for each new selection, so an earlier 更新 does not report as this one's
                // result.
                m_Cancel = true;
                dgvParts.Rows.Clear();
                string key = GetKey(value.Layer);
                if (value.Info.ContainsKey(key) && value.Info[key].ToString() != string.Empty)
                {
                    // For example, "A,2|B" gives rows (A, 2) and (B, 1): an item without a comma
                    // gets quantity 1, and fields after the second are ignored.
                    foreach (string part in value.Info[key].ToString().Split('|'))
                    {
                        string[] item = part.Split(',');
                        dgvParts.Rows.Add(item[0], item.Length > 1 ? item[1] : "1");
                    }
                }
                // Runs after m_Object is set, because the offered parts depend on its layer.
                SetPartsList();
            }
        }

        public bool ShowCancelButton
        {
            set
            {
                btnCancel.Visible = value;
                btnUpdate.Text = value ? "OK" : "更新";
            }
        }

        /// <summary>Shows the X/Y offset by which a placed point is moved.</summary>
        public bool ShowDistance
        {
            set { lblDistance.Visible = txtX.Visible = txtY.Visible = value; }
        }

        public float X
        {
            get { return m_X; }
            set { m_X = value; txtX.Text = value.ToString(); }
        }

        public float Y
        {
            get { return m_Y; }
            set { m_Y = value; txtY.Text = value.ToString(); }
        }

        private static string GetKey(string layer)
        {
            // Joint is tested first, so a layer name containing both words maps to JointParts. For
            // example, BaseHokyo maps to HokyoParts and BeamOther to OtherParts.
            if (layer.IndexOf("Joint") != -1) return "JointParts";
            if (layer.IndexOf("Hokyo") != -1) return "HokyoParts";
            return "OtherParts";
        }

        /// <summary>The job's setting file, or the table folder's copy when the job has none.</summary>
        private string GetSettingFile()
        {
            string file = m_Rbf.CurrentJobFolder + @"\" + m_Rbf.SettingFile + ".Setting.xml";
            // The fallback path is returned without checking that it exists.
            if (!File.Exists(file)) file = m_Rbf.TableFolder + @"\" + m_Rbf.SettingFile + ".Setting.xml";
            return file;
        }

        private void SetPartsList()
        {
            // The constructor's SelectedIndex = 0 fires the combo event before any Object is set;
            // this return covers that call.
            if (m_Object == null) return;
            string key = GetKey(m_Object.Layer);
            // Other parts pass an empty type.
            string type = key == "JointParts" ? "継手筋" : key == "HokyoParts" ? "補強筋" : string.Empty;
            // Index 0 (全て) passes an empty diameter; choosing D16 passes "D16".
            string diameter = cboDiameter.SelectedIndex > 0 ? cboDiameter.Text : string.Empty;
            lstParts.Items.Clear();
            foreach (string name in m_Rbf.GetBarPartsList(GetSettingFile(), type, diameter)) lstParts.Items.Add(name);
        }

        private void cboDiameter_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetPartsList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>Adds the chosen part once more: a new row of 1, or one more on its row.</summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // With no part selected in the list, the click (or double-click) does nothing.
            if (lstParts.SelectedItem == null) return;
            string name = lstParts.SelectedItem.ToString();
            foreach (DataGridViewRow row in dgvParts.Rows)
            {
                int qty;
                // Only a row whose quantity parses as an integer is incremented, for example (A,
                // 2) becomes (A, 3). If no such row exists, a new row of 1 is added below, even
                // when a row for the same part holds non-numeric text.
                if (Convert.ToString(row.Cells[0].Value) == name && int.TryParse(Convert.ToString(row.Cells[1].Value), out qty))
                {
                    row.Cells[1].Value = (qty + 1).ToString();
                    return;
                }
            }
            dgvParts.Rows.Add(name, "1");
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The grid allows added rows, and its empty new-row placeholder cannot be removed, so
            // it is skipped.
            if (dgvParts.CurrentRow != null && !dgvParts.CurrentRow.IsNewRow) dgvParts.Rows.Remove(dgvParts.CurrentRow);
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_Object == null) return;
                // Commits a cell still being edited, so typed text is included below.
                dgvParts.EndEdit();
                StringBuilder sb = new StringBuilder();
                foreach (DataGridViewRow row in dgvParts.Rows)
                {
                    string name = Convert.ToString(row.Cells[0].Value).Trim();
                    // Blank-named rows and the placeholder row are skipped; names are trimmed
                    // before use.
                    if (row.IsNewRow || name == string.Empty) continue;
                    int qty;
                    // A non-integer or non-positive quantity on any row stops the whole update
                    // before anything is written.
                    if (!int.TryParse(Convert.ToString(row.Cells[1].Value), out qty) || qty <= 0)
                    {
                        MessageBox.Show("数量を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (sb.Length > 0) sb.Append("|");
                    // Rows (A, 2) and (B, 1) give "A,2|B,1"; quantities are written as parsed, so
                    // "03" becomes 3.
                    sb.Append(name + "," + qty.ToString());
                }
                // A grid with no named rows writes nothing.
                if (sb.Length == 0)
                {
                    MessageBox.Show("部材を指定して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The out arguments write straight into m_X and m_Y, so a valid X is kept even
                // when Y fails to parse.
                if (txtX.Visible && (!float.TryParse(txtX.Text, out m_X) || !float.TryParse(txtY.Text, out m_Y)))
                {
                    MessageBox.Show("数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bool isEdit = !btnCancel.Visible && m_FormDesigner != null;
                List<PointObject> targets = new List<PointObject>();
                targets.Add(m_Object);
                if (isEdit)
                {
                    // The checkbox is only visible when NofSamePoints is above 1.
                    if (chkAll.Visible && chkAll.Checked)
                    {
                        for (int i = 0; i < m_Dp.Points.Count; i++)
                        {
                            PointObject po = m_Dp.Points[i];
                            // Targets are gathered before any Info is changed, so IsSameParts
                            // compares against the selected point's old parts.
                            if (po != m_Object && m_FormDesigner.IsSameParts(m_Object, po)) targets.Add(po);
                        }
                    }
                    // The clone is taken before the writes below, so undo restores every target's
                    // old parts in one step.
                    m_FormDesigner.Urm.PushUndo(new UndoRedo(m_Dp.Name, m_Dp.Points.Clone()), null);
                }

                string parts = sb.ToString();
                foreach (PointObject po in targets)
                {
                    string key = GetKey(po.Layer);
                    // Computed before the Set, by exact string comparison with the new parts.
                    bool changed = !po.Info.ContainsKey(key) || po.Info[key].ToString() != parts;
                    po.Info.Set(key, parts);
                    if (key == "JointParts")
                    {
                        // The IsSpecial flag follows the new parts: it is set when
                        // Rbf.IsSpecialJoint accepts them and removed otherwise.
                        if (m_Rbf.IsSpecialJoint(parts)) po.Info.Set("IsSpecial", true);
                        else po.Info.Remove("IsSpecial");
                        // UserChanged is only set in edit mode for a real change; it is never
                        // removed here.
                        if (isEdit && changed) po.Info.Set("UserChanged", true);
                    }
                }

                if (isEdit)
                {
                    // Same stack handling as an outline edit: after an undo the redo stack is
                    // cleared, after a redo the undo stack.
                    if (m_FormDesigner.Urm.AfterUndo) m_FormDesigner.Urm.ClearRedoStack();
                    else if (m_FormDesigner.Urm.AfterRedo) m_FormDesigner.Urm.ClearUndoStack();
                }
                m_Cancel = false;
                m_Dp.Refresh();
                // In 更新 mode the form stays open so the next selected point can be edited.
                if (btnCancel.Visible) Close();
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

        /// <summary>The designer drew the points with the same parts gold; their own colours come back.</summary>
        private void frmParts_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Only the modeless form with an owner restores colours; the modal OK/ｷｬﾝｾﾙ form
                // returns at once.
                if (btnCancel.Visible || m_FormDesigner == null) return;
                string[] layers = { LayerEnum.BeamJoint.ToString(), LayerEnum.BaseJoint.ToString(), LayerEnum.BeamHokyo.ToString(),
                    LayerEnum.BaseHokyo.ToString(), LayerEnum.BeamOther.ToString(), LayerEnum.BaseOther.ToString() };
                // All six joint, reinforcing and other layers are reset, whichever layer the
                // edited point was on.
                foreach (string layer in layers) m_FormDesigner.SetJointDefault(layer);
                m_Dp.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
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
            this.lstParts = new System.Windows.Forms.ListBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.dgvParts = new System.Windows.Forms.DataGridView();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lblSamePoints = new System.Windows.Forms.Label();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.lblDistance = new System.Windows.Forms.Label();
            this.txtX = new System.Windows.Forms.TextBox();
            this.txtY = new System.Windows.Forms.TextBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParts)).BeginInit();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "部材を選択して追加して下さい。";
            this.lblDiameter.AutoSize = true;
            this.lblDiameter.Location = new System.Drawing.Point(10, 35);
            this.lblDiameter.Name = "lblDiameter";
            this.lblDiameter.Text = "径";
            this.cboDiameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDiameter.Items.AddRange(new object[] { "全て", "D10", "D13", "D16", "D19", "D22", "D25" });
            this.cboDiameter.Location = new System.Drawing.Point(40, 32);
            this.cboDiameter.Name = "cboDiameter";
            this.cboDiameter.Size = new System.Drawing.Size(100, 20);
            this.cboDiameter.TabIndex = 0;
            this.cboDiameter.SelectedIndexChanged += new System.EventHandler(this.cboDiameter_SelectedIndexChanged);
            this.lstParts.IntegralHeight = false;
            this.lstParts.Location = new System.Drawing.Point(10, 58);
            this.lstParts.Name = "lstParts";
            this.lstParts.Size = new System.Drawing.Size(130, 160);
            this.lstParts.TabIndex = 1;
            this.lstParts.DoubleClick += new System.EventHandler(this.btnAdd_Click);
            this.btnAdd.Location = new System.Drawing.Point(148, 110);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(50, 25);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "追加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.dgvParts.AllowUserToResizeRows = false;
            this.dgvParts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvParts.Columns.Add("colParts", "部材");
            this.dgvParts.Columns.Add("colQuantity", "数量");
            this.dgvParts.Columns[0].Width = 130;
            this.dgvParts.Columns[1].Width = 50;
            this.dgvParts.Location = new System.Drawing.Point(205, 32);
            this.dgvParts.Name = "dgvParts";
            this.dgvParts.RowHeadersWidth = 25;
            this.dgvParts.Size = new System.Drawing.Size(230, 186);
            this.dgvParts.TabIndex = 3;
            this.btnDelete.Location = new System.Drawing.Point(375, 224);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(60, 25);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "削除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.lblSamePoints.AutoSize = true;
            this.lblSamePoints.Location = new System.Drawing.Point(10, 230);
            this.lblSamePoints.Name = "lblSamePoints";
            this.lblSamePoints.Text = "同一部材の点：1箇所";
            this.chkAll.AutoSize = true;
            this.chkAll.Location = new System.Drawing.Point(10, 250);
            this.chkAll.Name = "chkAll";
            this.chkAll.TabIndex = 5;
            this.chkAll.Text = "同一部材の点を全て変更";
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.Visible = false;
            this.lblDistance.AutoSize = true;
            this.lblDistance.Location = new System.Drawing.Point(10, 280);
            this.lblDistance.Name = "lblDistance";
            this.lblDistance.Text = "移動距離 X, Y(mm)";
            this.txtX.Location = new System.Drawing.Point(140, 277);
            this.txtX.Name = "txtX";
            this.txtX.Size = new System.Drawing.Size(70, 19);
            this.txtX.TabIndex = 6;
            this.txtX.Text = "0";
            this.txtY.Location = new System.Drawing.Point(215, 277);
            this.txtY.Name = "txtY";
            this.txtY.Size = new System.Drawing.Size(70, 19);
            this.txtY.TabIndex = 7;
            this.txtY.Text = "0";
            this.btnUpdate.Location = new System.Drawing.Point(310, 305);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(60, 25);
            this.btnUpdate.TabIndex = 8;
            this.btnUpdate.Text = "OK";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this.btnCancel.Location = new System.Drawing.Point(375, 305);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(445, 340);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.lblDiameter);
            this.Controls.Add(this.cboDiameter);
            this.Controls.Add(this.lstParts);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.dgvParts);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.lblSamePoints);
            this.Controls.Add(this.chkAll);
            this.Controls.Add(this.lblDistance);
            this.Controls.Add(this.txtX);
            this.Controls.Add(this.txtY);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmParts";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmParts_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dgvParts)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
