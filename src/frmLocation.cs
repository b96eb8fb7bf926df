/*
 * Lets the user mark an outline line or polygon as outer or inner by writing "Outside" or "Inside"
 * under the Location key of its Info table. The caller assigns LObject or PObject, which clears
 * the other and loads the radio buttons, and sets ShowCancelButton to choose the mode.
 * btnUpdate_Click then writes to whichever object is set. In edit mode, with an owner designer, it
 * first clones the DrawingPanel's whole Lines or Polygons collection onto the undo stack. It
 * redraws the panel after the write.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Location of an outline line or polygon: 外周 (Info "Location" = "Outside", read by
    /// Rbf.IsOutside) or 内部 ("Inside"). Modal with OK/ｷｬﾝｾﾙ when a shape is drawn; modeless with
    /// 更新 when one is selected, and then the change is one undo step.
    /// </summary>
    public class frmLocation : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.RadioButton rdoOutside;
        private System.Windows.Forms.RadioButton rdoInside;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnCancel;
        private frmDesigner m_FormDesigner = null;
        private DrawingPanel m_Dp = null;
        private LineObject m_LObject = null;
        private PolygonObject m_PObject = null;
        private int m_Index = -1;
        /// <summary>
        /// Reset to true by SetLocation each time an object is loaded, so in the modeless form a
        /// false left by an earlier 更新 does not carry over to the next selection.
        /// </summary>
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmLocation(frmDesigner owner, DrawingPanel dp)
        {
            InitializeComponent();
            Text = Application.ProductName + "：外形線";
            m_FormDesigner = owner;
            m_Dp = dp;
        }

        /// <summary>Stays true unless OK or 更新 is pressed.</summary>
        public bool Cancel
        {
            get { return m_Cancel; }
        }

        /// <summary>Index of the selected object in its collection (edit mode).</summary>
        public int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }

        /// <summary>The outline line to edit; a line without Location starts on 外周.</summary>
        public LineObject LObject
        {
            get { return m_LObject; }
            set
            {
                // Clearing the other object decides which one btnUpdate_Click writes to; value
                // must not be null, since its Info is read at once.
                m_LObject = value;
                m_PObject = null;
                SetLocation(value.Info);
            }
        }

        /// <summary>The outline polygon to edit.</summary>
        public PolygonObject PObject
        {
            get { return m_PObject; }
            set
            {
                m_PObject = value;
                m_LObject = null;
                SetLocation(value.Info);
            }
        }

        /// <summary>
        /// true: OK and ｷｬﾝｾﾙ (a new shape); false: 更新 only (the form stays open for the next
        /// selection).
        /// </summary>
        public bool ShowCancelButton
        {
            set
            {
                btnCancel.Visible = value;
                // The mode is read back later from btnCancel.Visible, not stored separately.
                btnUpdate.Text = value ? "OK" : "更新";
            }
        }

        private void SetLocation(HashtableEx info)
        {
            m_Cancel = true;
            // Only the exact string "Inside" selects 内部; a missing key, "Outside" or any other
            // value leaves 外周 checked.
            bool inside = info.ContainsKey("Location") && info["Location"].ToString() == "Inside";
            rdoInside.Checked = inside;
            rdoOutside.Checked = !inside;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing loaded the click does nothing and Cancel stays true.
                if (m_LObject == null && m_PObject == null) return;
                // A new shape's undo entry was pushed when it was drawn; an edit pushes its own.
                bool isEdit = !btnCancel.Visible && m_FormDesigner != null;
                if (isEdit)
                {
                    // The clone is taken before the Location write so that undoing restores the
                    // old value; only the collection of the edited kind is cloned, tagged with the
                    // panel's Name.
                    object data = m_LObject != null ? (object)m_Dp.Lines.Clone() : m_Dp.Polygons.Clone();
                    m_FormDesigner.Urm.PushUndo(new UndoRedo(m_Dp.Name, data), null);
                }
                HashtableEx info = m_LObject != null ? m_LObject.Info : m_PObject.Info;
                info.Set("Location", rdoOutside.Checked ? "Outside" : "Inside");
                if (isEdit)
                {
                    // After an undo, this change clears the redo stack; otherwise, after a redo,
                    // it clears the undo stack.
                    if (m_FormDesigner.Urm.AfterUndo) m_FormDesigner.Urm.ClearRedoStack();
                    else if (m_FormDesigner.Urm.AfterRedo) m_FormDesigner.Urm.ClearUndoStack();
                }
                m_Cancel = false;
                m_Dp.Refresh();
                // In 更新 mode the form stays open for the next selection.
                if (btnCancel.Visible) Close();
            }
            catch (Exception ex)
            {
                // An exception is shown as a warning and the form stays open; if it comes before
                // the flag is cleared, Cancel stays true.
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
            this.rdoOutside = new System.Windows.Forms.RadioButton();
            this.rdoInside = new System.Windows.Forms.RadioButton();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Text = "外形線の位置を選択して下さい。";
            this.rdoOutside.Size = new System.Drawing.Size(75, 20);
            this.rdoOutside.Checked = true;
            this.rdoOutside.Location = new System.Drawing.Point(25, 35);
            this.rdoOutside.Name = "rdoOutside";
            this.rdoOutside.TabIndex = 0;
            this.rdoOutside.TabStop = true;
            this.rdoOutside.Text = "外周";
            this.rdoOutside.UseVisualStyleBackColor = true;
            this.rdoInside.Size = new System.Drawing.Size(75, 20);
            this.rdoInside.Location = new System.Drawing.Point(125, 35);
            this.rdoInside.Name = "rdoInside";
            this.rdoInside.TabIndex = 1;
            this.rdoInside.Text = "内部";
            this.rdoInside.UseVisualStyleBackColor = true;
            this.btnUpdate.Location = new System.Drawing.Point(105, 70);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(60, 25);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "OK";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this.btnCancel.Location = new System.Drawing.Point(170, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnUpdate;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(240, 105);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.rdoOutside);
            this.Controls.Add(this.rdoInside);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLocation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
