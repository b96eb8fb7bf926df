/*
 * Lets the user choose a footing section for a line on the drawing panel, edit the values that go
 * with it, and write them back into that line. Setting Object fills the section list, loads the
 * section's values through SetSectionValues, and then lets the line's own Info entries overwrite
 * them. A later combo choice reloads values from the section file only. btnUpdate_Click checks the
 * numeric boxes, writes Tag, Name and Info, and repaints the panel. The cancel button's
 * visibility, set through ShowCancelButton, decides whether an undo snapshot is pushed and whether
 * the form closes after an update.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Footing section of a unit line. The sections offered are the job folder's *.Footing.xml of
    /// the line's parts type (立上り, ベース, 一体型); choosing one fills the unit values from the
    /// section file. The line gets the section name as Tag (and as Name on a Type line, or
    /// "section-length" on a unit line) and the Info keys Code, FootingTopLevel, Clearance,
    /// LeftClearance, RightClearance, Pitch, StartPosition, MaxRemain, IsSymmetry and IsOutside.
    /// Modal with OK/ｷｬﾝｾﾙ for a drawn line, modeless with 更新 for a selected one (one undo step).
    /// </summary>
    public class frmSelectFooting : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblFooting;
        private System.Windows.Forms.ComboBox cboFooting;
        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Label lblFootingTopLevel;
        private System.Windows.Forms.TextBox txtFootingTopLevel;
        private System.Windows.Forms.Label lblClearance;
        private System.Windows.Forms.TextBox txtLeftClearance;
        private System.Windows.Forms.TextBox txtRightClearance;
        private System.Windows.Forms.Label lblPitch;
        private System.Windows.Forms.TextBox txtPitch;
        private System.Windows.Forms.Label lblStartPosition;
        private System.Windows.Forms.TextBox txtStartPosition;
        private System.Windows.Forms.Label lblMaxRemain;
        private System.Windows.Forms.TextBox txtMaxRemain;
        private System.Windows.Forms.CheckBox chkIsSymmetry;
        private System.Windows.Forms.CheckBox chkIsOutside;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnCancel;
        private Rbf m_Rbf = null;
        private DrawingPanel m_Dp = null;
        private frmDesigner m_FormDesigner = null;
        private LineObject m_Object = null;
        private int m_Index = -1;
        /// <summary>
        /// Starts true and is reset to true each time Object is set, so a reused modeless form only
        /// reports false for an update made to the current line.
        /// </summary>
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// m_Rbf must be non-null before Object is set, because the setter reads the section list
        /// and job folder from it. owner may be null; an update then pushes no undo entry.
        /// </summary>
        public frmSelectFooting(Rbf rbf, DrawingPanel dp, frmDesigner owner)
        {
            InitializeComponent();
            Text = Application.ProductName + "：基礎断面選択";
            m_Rbf = rbf;
            m_Dp = dp;
            m_FormDesigner = owner;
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

        /// <summary>
        /// The unit line. Its own Info values win over those of its section; a line without a
        /// section starts on the first one listed.
        /// </summary>
        public LineObject Object
        {
            get { return m_Object; }
            set
            {
                m_Object = value;
                m_Cancel = true;
                cboFooting.Items.Clear();
                // The section list is filled only here. Each assignment clears the list and
                // rebuilds it for the parts type derived from the new line's layer.
                foreach (string name in m_Rbf.GetFootingList(m_Rbf.CurrentJobFolder, GetPartsType(value.Layer), string.Empty))
                    cboFooting.Items.Add(name);
                string section = value.Tag ?? string.Empty;
                // A tag that is not among the job's files is still added, so the line's current
                // section stays selectable. The list is a DropDownList, which can only show items
                // it contains.
                if (section != string.Empty && !cboFooting.Items.Contains(section)) cboFooting.Items.Add(section);
                if (section == string.Empty && cboFooting.Items.Count > 0) section = cboFooting.Items[0].ToString();
                cboFooting.SelectedItem = section == string.Empty ? null : section;
                // The top level comes from m_Rbf rather than the section file, because
                // SetSectionValues never touches this box.
                txtFootingTopLevel.Text = m_Rbf.FootingTopLevel.ToString();
                SetSectionValues(section);

                HashtableEx info = value.Info;
                if (info.ContainsKey("Code")) txtCode.Text = info["Code"].ToString();
                if (info.ContainsKey("FootingTopLevel")) txtFootingTopLevel.Text = info["FootingTopLevel"].ToString();
                // Clearance fills both sides first, so a LeftClearance or RightClearance entry on
                // the next lines overrides only its own side. Example: Clearance 50 and
                // RightClearance 70 give 50 on the left and 70 on the right.
                if (info.ContainsKey("Clearance")) txtLeftClearance.Text = txtRightClearance.Text = info["Clearance"].ToString();
                if (info.ContainsKey("LeftClearance")) txtLeftClearance.Text = info["LeftClearance"].ToString();
                if (info.ContainsKey("RightClearance")) txtRightClearance.Text = info["RightClearance"].ToString();
                if (info.ContainsKey("Pitch")) txtPitch.Text = info["Pitch"].ToString();
                if (info.ContainsKey("StartPosition")) txtStartPosition.Text = info["StartPosition"].ToString();
                if (info.ContainsKey("MaxRemain")) txtMaxRemain.Text = info["MaxRemain"].ToString();
                // A line that has been through this dialog carries its own flags (presence only).
                if (info.ContainsKey("Pitch"))
                {
                    chkIsSymmetry.Checked = info.ContainsKey("IsSymmetry");
                    chkIsOutside.Checked = info.ContainsKey("IsOutside");
                }
            }
        }

        /// <summary>
        /// The button's visibility also acts as the mode flag read by btnUpdate_Click. Visible
        /// means OK closes the form and no undo entry is pushed; hidden means 更新 leaves the form
        /// open and records an undo step.
        /// </summary>
        public bool ShowCancelButton
        {
            set
            {
                btnCancel.Visible = value;
                btnUpdate.Text = value ? "OK" : "更新";
            }
        }

        /// <summary>立上り for Beam(Type), ベース for Base(Type), 一体型 for Integrated(Type).</summary>
        private static string GetPartsType(string layer)
        {
            // The "Type" suffix is stripped so a unit layer and its Type layer map alike, for
            // example "BaseType" to "Base". Any layer that matches neither Base nor Integrated
            // falls back to 立上り.
            string unit = layer.Replace("Type", string.Empty);
            if (unit == LayerEnum.Base.ToString()) return "ベース";
            if (unit == LayerEnum.Integrated.ToString()) return "一体型";
            return "立上り";
        }

        /// <summary>Fills the unit values from the section file's job information.</summary>
        private void SetSectionValues(string section)
        {
            // Only Code is cleared. If the section is empty or its file is missing, the other
            // boxes keep whatever they already held.
            txtCode.Text = string.Empty;
            if (section == string.Empty) return;
            string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, section);
            if (!File.Exists(file)) return;
            // A temporary panel is loaded only to read the section file's JobInfo, and the using
            // block disposes it afterwards.
            using (DrawingPanel dp = new DrawingPanel())
            {
                dp.Load(file, false, false);
                HashtableEx ji = dp.JobInfo;
                if (ji.ContainsKey("Code")) txtCode.Text = ji["Code"].ToString();
                if (ji.ContainsKey("Clearance")) txtLeftClearance.Text = txtRightClearance.Text = ji["Clearance"].ToString();
                if (ji.ContainsKey("Pitch")) txtPitch.Text = ji["Pitch"].ToString();
                if (ji.ContainsKey("StartPosition")) txtStartPosition.Text = ji["StartPosition"].ToString();
                if (ji.ContainsKey("MaxRemain")) txtMaxRemain.Text = ji["MaxRemain"].ToString();
                chkIsSymmetry.Checked = ji.ContainsKey("IsSymmetry") && ji["IsSymmetry"].ToString() == "Yes";
                chkIsOutside.Checked = ji.ContainsKey("Location") && ji["Location"].ToString() == "外周";
            }
        }

        /// <summary>
        /// WinForms raises SelectionChangeCommitted only for a user choice, not when the Object
        /// setter assigns SelectedItem. Picking a section here replaces the line's own values with
        /// those from the section file.
        /// </summary>
        private void cboFooting_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (cboFooting.SelectedItem != null) SetSectionValues(cboFooting.SelectedItem.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_Object == null) return;
                if (cboFooting.SelectedItem == null)
                {
                    MessageBox.Show("基礎断面を選択して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The position of each box fixes its index in values. Index 0 is the top level, 1
                // and 2 are left and right clearance, and 3 to 5 are pitch, start and max remain.
                TextBox[] boxes = { txtFootingTopLevel, txtLeftClearance, txtRightClearance, txtPitch, txtStartPosition, txtMaxRemain };
                float[] values = new float[boxes.Length];
                for (int i = 0; i < boxes.Length; i++)
                {
                    // Parsing stops at the first box that fails, and focus moves there before
                    // anything on the line has been changed.
                    if (!float.TryParse(boxes[i].Text, out values[i]))
                    {
                        MessageBox.Show("数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        boxes[i].Focus();
                        return;
                    }
                }
                // A drawn line's undo entry was pushed when it was drawn; an edit pushes its own.
                bool isEdit = !btnCancel.Visible && m_FormDesigner != null;
                // The snapshot clones the panel's lines before Tag, Name and Info change, so
                // undoing restores the state from before this edit.
                if (isEdit) m_FormDesigner.Urm.PushUndo(new UndoRedo(m_Dp.Name, m_Dp.Lines.Clone()), null);

                string section = cboFooting.SelectedItem.ToString();
                m_Object.Tag = section;
                // A unit line gets its length rounded to a whole number. Example: section "F1"
                // with length 3640.4 gives "F1-3640".
                m_Object.Name = m_Object.Layer.EndsWith("Type") ? section : section + "-" + m_Object.GetLength().ToString("0");
                HashtableEx info = m_Object.Info;
                info.Set("Code", txtCode.Text);
                info.Set("FootingTopLevel", values[0]);
                // Clearance is stored with the left value, next to separate left and right
                // entries.
                info.Set("Clearance", values[1]);
                info.Set("LeftClearance", values[1]);
                info.Set("RightClearance", values[2]);
                info.Set("Pitch", values[3]);
                info.Set("StartPosition", values[4]);
                info.Set("MaxRemain", values[5]);
                // The flags are stored by presence, matching how the Object setter reads them
                // back. Removing a key clears the flag.
                if (chkIsSymmetry.Checked) info.Set("IsSymmetry", true); else info.Remove("IsSymmetry");
                if (chkIsOutside.Checked) info.Set("IsOutside", true); else info.Remove("IsOutside");

                if (isEdit)
                {
                    // Depending on whether the undo manager's last action was an undo or a redo,
                    // one of its stacks is cleared after this edit.
                    if (m_FormDesigner.Urm.AfterUndo) m_FormDesigner.Urm.ClearRedoStack();
                    else if (m_FormDesigner.Urm.AfterRedo) m_FormDesigner.Urm.ClearUndoStack();
                }
                m_Cancel = false;
                m_Dp.Refresh();
                // In modal mode the form closes with Cancel false. In modeless mode it stays open
                // for the next selected line.
                if (btnCancel.Visible) Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Closing without an update leaves Cancel true and the line unchanged.
        /// </summary>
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
        /// Labels sit on rows 28 pixels apart, and the boxes use the same row numbers.
        /// txtRightClearance is placed beside the left box on row 3, at y = 12 + 28 × 3 = 96. The
        /// loop gives pitch, start and max remain tab indexes 4 to 6. These are then shifted to 5
        /// to 7 so the right clearance box takes 4. StartPosition is Manual, so the caller must
        /// position the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFooting = new System.Windows.Forms.Label();
            this.cboFooting = new System.Windows.Forms.ComboBox();
            this.lblCode = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.lblFootingTopLevel = new System.Windows.Forms.Label();
            this.txtFootingTopLevel = new System.Windows.Forms.TextBox();
            this.lblClearance = new System.Windows.Forms.Label();
            this.txtLeftClearance = new System.Windows.Forms.TextBox();
            this.txtRightClearance = new System.Windows.Forms.TextBox();
            this.lblPitch = new System.Windows.Forms.Label();
            this.txtPitch = new System.Windows.Forms.TextBox();
            this.lblStartPosition = new System.Windows.Forms.Label();
            this.txtStartPosition = new System.Windows.Forms.TextBox();
            this.lblMaxRemain = new System.Windows.Forms.Label();
            this.txtMaxRemain = new System.Windows.Forms.TextBox();
            this.chkIsSymmetry = new System.Windows.Forms.CheckBox();
            this.chkIsOutside = new System.Windows.Forms.CheckBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            System.Windows.Forms.Label[] labels = { lblFooting, lblCode, lblFootingTopLevel, lblClearance, lblPitch, lblStartPosition, lblMaxRemain };
            string[] names = { "lblFooting", "lblCode", "lblFootingTopLevel", "lblClearance", "lblPitch", "lblStartPosition", "lblMaxRemain" };
            string[] texts = { "基礎断面", "部材ｺｰﾄﾞ", "基礎天端(mm)", "ｸﾘｱﾗﾝｽ 左/右(mm)", "ﾋﾟｯﾁ(mm)", "ｽﾀｰﾄ(mm)", "最大空寸(mm)" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new System.Drawing.Point(10, 15 + 28 * i);
                labels[i].Name = names[i];
                labels[i].Text = texts[i];
            }
            this.cboFooting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFooting.Location = new System.Drawing.Point(130, 12);
            this.cboFooting.Name = "cboFooting";
            this.cboFooting.Size = new System.Drawing.Size(150, 20);
            this.cboFooting.TabIndex = 0;
            this.cboFooting.SelectionChangeCommitted += new System.EventHandler(this.cboFooting_SelectionChangeCommitted);
            System.Windows.Forms.TextBox[] boxes = { txtCode, txtFootingTopLevel, txtLeftClearance, txtPitch, txtStartPosition, txtMaxRemain };
            string[] boxNames = { "txtCode", "txtFootingTopLevel", "txtLeftClearance", "txtPitch", "txtStartPosition", "txtMaxRemain" };
            int[] rows = { 1, 2, 3, 4, 5, 6 };
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].Location = new System.Drawing.Point(130, 12 + 28 * rows[i]);
                boxes[i].Name = boxNames[i];
                boxes[i].Size = new System.Drawing.Size(i == 0 ? 150 : 70, 19);
                boxes[i].TabIndex = i + 1;
            }
            this.txtCode.ReadOnly = true;
            this.txtRightClearance.Location = new System.Drawing.Point(210, 96);
            this.txtRightClearance.Name = "txtRightClearance";
            this.txtRightClearance.Size = new System.Drawing.Size(70, 19);
            this.txtRightClearance.TabIndex = 4;
            this.txtPitch.TabIndex = 5;
            this.txtStartPosition.TabIndex = 6;
            this.txtMaxRemain.TabIndex = 7;
            this.chkIsSymmetry.AutoSize = true;
            this.chkIsSymmetry.Location = new System.Drawing.Point(130, 208);
            this.chkIsSymmetry.Name = "chkIsSymmetry";
            this.chkIsSymmetry.TabIndex = 8;
            this.chkIsSymmetry.Text = "左右対称";
            this.chkIsSymmetry.UseVisualStyleBackColor = true;
            this.chkIsOutside.AutoSize = true;
            this.chkIsOutside.Location = new System.Drawing.Point(210, 208);
            this.chkIsOutside.Name = "chkIsOutside";
            this.chkIsOutside.TabIndex = 9;
            this.chkIsOutside.Text = "外周";
            this.chkIsOutside.UseVisualStyleBackColor = true;
            this.btnUpdate.Location = new System.Drawing.Point(155, 240);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(60, 25);
            this.btnUpdate.TabIndex = 10;
            this.btnUpdate.Text = "OK";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this.btnCancel.Location = new System.Drawing.Point(220, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnUpdate;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(290, 275);
            this.Controls.AddRange(labels);
            this.Controls.Add(this.cboFooting);
            this.Controls.AddRange(boxes);
            this.Controls.Add(this.txtRightClearance);
            this.Controls.Add(this.chkIsSymmetry);
            this.Controls.Add(this.chkIsOutside);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectFooting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
