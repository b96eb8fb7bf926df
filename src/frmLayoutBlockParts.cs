/*
 * Edits the composite-part settings of one PointObject, writing the chosen block name and extract
 * target into its Info under "BlockParts" and "Extract". The caller passes the names list, assigns
 * Object (which resets Cancel and shows any saved values), and picks the mode with
 * ShowCancelButton. With Cancel shown the button reads OK and closes the form after writing; with
 * it hidden the button reads 更新, the form stays open, and each write is preceded by an undo entry.
 * ShowDistance shows the X/Y boxes, which are parsed only while visible.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Composite part of a point on the outline tab: the block name (the setting file's BlockParts
    /// names, Info "BlockParts") and where 割付>複合部材 expands it (Info "Extract": 立上り or
    /// ベース). Modal with OK/ｷｬﾝｾﾙ and the X/Y offset for a placed point; modeless with 更新 for a
    /// selected one (one undo step).
    /// </summary>
    public class frmLayoutBlockParts : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblBlockParts;
        private System.Windows.Forms.ComboBox cboBlockParts;
        private System.Windows.Forms.Label lblExtract;
        private System.Windows.Forms.RadioButton rdoBeam;
        private System.Windows.Forms.RadioButton rdoBase;
        private System.Windows.Forms.Label lblDistance;
        private System.Windows.Forms.TextBox txtX;
        private System.Windows.Forms.TextBox txtY;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// May be null; then no undo entry is pushed even in 更新 mode.
        /// </summary>
        private frmDesigner m_FormDesigner = null;
        private DrawingPanel m_Dp = null;
        private PointObject m_Object = null;
        /// <summary>
        /// Only stored and returned through Index.
        /// </summary>
        private int m_Index = -1;
        private float m_X = 0f;
        private float m_Y = 0f;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmLayoutBlockParts(frmDesigner owner, DrawingPanel dp, List<string> list)
        {
            InitializeComponent();
            Text = Application.ProductName + "：複合部材";
            m_FormDesigner = owner;
            m_Dp = dp;
            foreach (string name in list) cboBlockParts.Items.Add(name);
            // The first name is preselected; with an empty list nothing is selected, and pressing
            // the button then warns instead of writing.
            if (cboBlockParts.Items.Count > 0) cboBlockParts.SelectedIndex = 0;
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

        /// <summary>The chosen block name; a name not in the list leaves the choice as it is.</summary>
        public string BlockParts
        {
            get { return cboBlockParts.SelectedItem == null ? string.Empty : cboBlockParts.SelectedItem.ToString(); }
            set { if (cboBlockParts.Items.Contains(value)) cboBlockParts.SelectedItem = value; }
        }

        /// <summary>立上り or ベース.</summary>
        public string Extract
        {
            get { return rdoBase.Checked ? "ベース" : "立上り"; }
            set
            {
                // Any value other than "ベース", including an empty string, selects 立上り.
                rdoBase.Checked = value == "ベース";
                rdoBeam.Checked = !rdoBase.Checked;
            }
        }

        /// <summary>The point; its own BlockParts and Extract, when it has them, are shown.</summary>
        public PointObject Object
        {
            get { return m_Object; }
            set
            {
                m_Object = value;
                // Cancel is reset so that it reflects only a press made for this point.
                m_Cancel = true;
                // A missing key leaves the control as it was, so a point without saved values
                // shows the previous choice.
                if (value.Info.ContainsKey("BlockParts")) BlockParts = value.Info["BlockParts"].ToString();
                if (value.Info.ContainsKey("Extract")) Extract = value.Info["Extract"].ToString();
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

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_Object == null) return;
                if (cboBlockParts.SelectedItem == null)
                {
                    MessageBox.Show("複合部材を選択して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The offset is parsed only when the boxes are visible; if either box fails to
                // parse, Info is left untouched.
                if (txtX.Visible && (!float.TryParse(txtX.Text, out m_X) || !float.TryParse(txtY.Text, out m_Y)))
                {
                    MessageBox.Show("数値を入力して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The undo entry clones m_Dp's points before Info changes, so undoing restores the
                // previous BlockParts and Extract values.
                bool isEdit = !btnCancel.Visible && m_FormDesigner != null;
                if (isEdit) m_FormDesigner.Urm.PushUndo(new UndoRedo(m_Dp.Name, m_Dp.Points.Clone()), null);
                m_Object.Info.Set("BlockParts", BlockParts);
                m_Object.Info.Set("Extract", Extract);
                if (isEdit)
                {
                    // After the write, if the last step was an undo the redo stack is cleared;
                    // otherwise, if it was a redo, the undo stack is cleared.
                    if (m_FormDesigner.Urm.AfterUndo) m_FormDesigner.Urm.ClearRedoStack();
                    else if (m_FormDesigner.Urm.AfterRedo) m_FormDesigner.Urm.ClearUndoStack();
                }
                m_Cancel = false;
                // The panel is redrawn so that the new Info is shown.
                m_Dp.Refresh();
                // Only the OK mode closes; in 更新 mode the form stays open for the next point.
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
            this.lblBlockParts = new System.Windows.Forms.Label();
            this.cboBlockParts = new System.Windows.Forms.ComboBox();
            this.lblExtract = new System.Windows.Forms.Label();
            this.rdoBeam = new System.Windows.Forms.RadioButton();
            this.rdoBase = new System.Windows.Forms.RadioButton();
            this.lblDistance = new System.Windows.Forms.Label();
            this.txtX = new System.Windows.Forms.TextBox();
            this.txtY = new System.Windows.Forms.TextBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblBlockParts.AutoSize = true;
            this.lblBlockParts.Location = new System.Drawing.Point(10, 15);
            this.lblBlockParts.Name = "lblBlockParts";
            this.lblBlockParts.Text = "複合部材";
            this.cboBlockParts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBlockParts.Location = new System.Drawing.Point(100, 12);
            this.cboBlockParts.Name = "cboBlockParts";
            this.cboBlockParts.Size = new System.Drawing.Size(170, 20);
            this.cboBlockParts.TabIndex = 0;
            this.lblExtract.AutoSize = true;
            this.lblExtract.Location = new System.Drawing.Point(10, 45);
            this.lblExtract.Name = "lblExtract";
            this.lblExtract.Text = "展開先";
            this.rdoBeam.Size = new System.Drawing.Size(75, 20);
            this.rdoBeam.Checked = true;
            this.rdoBeam.Location = new System.Drawing.Point(100, 43);
            this.rdoBeam.Name = "rdoBeam";
            this.rdoBeam.TabIndex = 1;
            this.rdoBeam.TabStop = true;
            this.rdoBeam.Text = "立上り";
            this.rdoBeam.UseVisualStyleBackColor = true;
            this.rdoBase.Size = new System.Drawing.Size(75, 20);
            this.rdoBase.Location = new System.Drawing.Point(180, 43);
            this.rdoBase.Name = "rdoBase";
            this.rdoBase.TabIndex = 2;
            this.rdoBase.Text = "ベース";
            this.rdoBase.UseVisualStyleBackColor = true;
            this.lblDistance.AutoSize = true;
            this.lblDistance.Location = new System.Drawing.Point(10, 75);
            this.lblDistance.Name = "lblDistance";
            this.lblDistance.Text = "移動距離 X, Y(mm)";
            this.txtX.Location = new System.Drawing.Point(125, 72);
            this.txtX.Name = "txtX";
            this.txtX.Size = new System.Drawing.Size(70, 19);
            this.txtX.TabIndex = 3;
            this.txtX.Text = "0";
            this.txtY.Location = new System.Drawing.Point(200, 72);
            this.txtY.Name = "txtY";
            this.txtY.Size = new System.Drawing.Size(70, 19);
            this.txtY.TabIndex = 4;
            this.txtY.Text = "0";
            this.btnUpdate.Location = new System.Drawing.Point(145, 105);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(60, 25);
            this.btnUpdate.TabIndex = 5;
            this.btnUpdate.Text = "OK";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this.btnCancel.Location = new System.Drawing.Point(210, 105);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnUpdate;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(280, 140);
            this.Controls.Add(this.lblBlockParts);
            this.Controls.Add(this.cboBlockParts);
            this.Controls.Add(this.lblExtract);
            this.Controls.Add(this.rdoBeam);
            this.Controls.Add(this.rdoBase);
            this.Controls.Add(this.lblDistance);
            this.Controls.Add(this.txtX);
            this.Controls.Add(this.txtY);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLayoutBlockParts";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
