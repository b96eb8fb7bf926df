/*
 * Collects which object kinds to lock or unlock and, for units and joint bars, whether to limit
 * that to 外周 or 内部 ones. The choices are copied from the controls into fields only in btnOk_Click.
 * After the dialog closes, the caller reads Cancel first and then ObjectList, UnitLockType and
 * JointLockType. Cancelling leaves them at their defaults: an empty array and 全て.
 */
namespace RebarFactory
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Objects to lock or unlock. The choices are taken only when OK is pressed.
    /// </summary>
    public class frmLock : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.CheckedListBox clbObject;
        private System.Windows.Forms.GroupBox grpUnit;
        private System.Windows.Forms.RadioButton rdoUnitAll;
        private System.Windows.Forms.RadioButton rdoUnitOutside;
        private System.Windows.Forms.RadioButton rdoUnitInside;
        private System.Windows.Forms.GroupBox grpJoint;
        private System.Windows.Forms.RadioButton rdoJointAll;
        private System.Windows.Forms.RadioButton rdoJointOutside;
        private System.Windows.Forms.RadioButton rdoJointInside;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private string[] m_ObjectList = new string[0];
        /// <summary>
        /// Defaults hold the 全て label text, the same string the 全て radio buttons return.
        /// </summary>
        private string m_UnitLockType = "全て";
        private string m_JointLockType = "全て";
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// isLock chooses between setting (true) and releasing (false) the lock; only the
        /// wording differs.
        /// </summary>
        public frmLock(bool isLock)
        {
            InitializeComponent();
            Text = Application.ProductName + (isLock ? "：ロック" : "：ロック解除");
            lblPrompt.Text = isLock ? "ロックする対象を選択して下さい。" : "ロックを解除する対象を選択して下さい。";
            // Every kind starts checked, so pressing OK at once returns all five items.
            for (int i = 0; i < clbObject.Items.Count; i++) clbObject.SetItemChecked(i, true);
        }

        public bool Cancel
        {
            get { return m_Cancel; }
        }

        /// <summary>
        /// Checked items: ユニット, 継手筋, 補強筋, 複合部材, スラブ筋.
        /// </summary>
        public string[] ObjectList
        {
            get { return m_ObjectList; }
        }

        /// <summary>
        /// 全て, 外周 (units carrying IsOutside) or 内部 (the others).
        /// </summary>
        public string UnitLockType
        {
            get { return m_UnitLockType; }
        }

        public string JointLockType
        {
            get { return m_JointLockType; }
        }

        /// <summary>
        /// Returns the button's display text, so callers compare against the Japanese labels; 全て is
        /// the fallback when neither of the other two is checked.
        /// </summary>
        private static string GetLockType(RadioButton all, RadioButton outside, RadioButton inside)
        {
            if (outside.Checked) return outside.Text;
            if (inside.Checked) return inside.Text;
            return all.Text;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            List<string> list = new List<string>();
            // Items keep list order; for example, unchecking 補強筋 gives ユニット, 継手筋, 複合部材, スラブ筋. With
            // every item unchecked the array is empty, yet Cancel still becomes false.
            foreach (object item in clbObject.CheckedItems) list.Add(item.ToString());
            m_ObjectList = list.ToArray();
            m_UnitLockType = GetLockType(rdoUnitAll, rdoUnitOutside, rdoUnitInside);
            m_JointLockType = GetLockType(rdoJointAll, rdoJointOutside, rdoJointInside);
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
            this.clbObject = new System.Windows.Forms.CheckedListBox();
            this.grpUnit = new System.Windows.Forms.GroupBox();
            this.rdoUnitAll = new System.Windows.Forms.RadioButton();
            this.rdoUnitOutside = new System.Windows.Forms.RadioButton();
            this.rdoUnitInside = new System.Windows.Forms.RadioButton();
            this.grpJoint = new System.Windows.Forms.GroupBox();
            this.rdoJointAll = new System.Windows.Forms.RadioButton();
            this.rdoJointOutside = new System.Windows.Forms.RadioButton();
            this.rdoJointInside = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpUnit.SuspendLayout();
            this.grpJoint.SuspendLayout();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.clbObject.CheckOnClick = true;
            this.clbObject.Items.AddRange(new object[] { "ユニット", "継手筋", "補強筋", "複合部材", "スラブ筋" });
            this.clbObject.Location = new System.Drawing.Point(10, 32);
            this.clbObject.Name = "clbObject";
            this.clbObject.Size = new System.Drawing.Size(120, 100);
            this.clbObject.TabIndex = 1;
            this.rdoUnitAll.Checked = true;
            this.rdoUnitAll.Location = new System.Drawing.Point(10, 18);
            this.rdoUnitAll.Name = "rdoUnitAll";
            this.rdoUnitAll.Size = new System.Drawing.Size(52, 18);
            this.rdoUnitAll.Text = "全て";
            this.rdoUnitOutside.Location = new System.Drawing.Point(65, 18);
            this.rdoUnitOutside.Name = "rdoUnitOutside";
            this.rdoUnitOutside.Size = new System.Drawing.Size(52, 18);
            this.rdoUnitOutside.Text = "外周";
            this.rdoUnitInside.Location = new System.Drawing.Point(120, 18);
            this.rdoUnitInside.Name = "rdoUnitInside";
            this.rdoUnitInside.Size = new System.Drawing.Size(52, 18);
            this.rdoUnitInside.Text = "内部";
            this.grpUnit.Controls.Add(this.rdoUnitAll);
            this.grpUnit.Controls.Add(this.rdoUnitOutside);
            this.grpUnit.Controls.Add(this.rdoUnitInside);
            this.grpUnit.Location = new System.Drawing.Point(140, 28);
            this.grpUnit.Name = "grpUnit";
            this.grpUnit.Size = new System.Drawing.Size(180, 45);
            this.grpUnit.TabIndex = 2;
            this.grpUnit.TabStop = false;
            this.grpUnit.Text = "ユニット";
            this.rdoJointAll.Checked = true;
            this.rdoJointAll.Location = new System.Drawing.Point(10, 18);
            this.rdoJointAll.Name = "rdoJointAll";
            this.rdoJointAll.Size = new System.Drawing.Size(52, 18);
            this.rdoJointAll.Text = "全て";
            this.rdoJointOutside.Location = new System.Drawing.Point(65, 18);
            this.rdoJointOutside.Name = "rdoJointOutside";
            this.rdoJointOutside.Size = new System.Drawing.Size(52, 18);
            this.rdoJointOutside.Text = "外周";
            this.rdoJointInside.Location = new System.Drawing.Point(120, 18);
            this.rdoJointInside.Name = "rdoJointInside";
            this.rdoJointInside.Size = new System.Drawing.Size(52, 18);
            this.rdoJointInside.Text = "内部";
            this.grpJoint.Controls.Add(this.rdoJointAll);
            this.grpJoint.Controls.Add(this.rdoJointOutside);
            this.grpJoint.Controls.Add(this.rdoJointInside);
            this.grpJoint.Location = new System.Drawing.Point(140, 80);
            this.grpJoint.Name = "grpJoint";
            this.grpJoint.Size = new System.Drawing.Size(180, 45);
            this.grpJoint.TabIndex = 3;
            this.grpJoint.TabStop = false;
            this.grpJoint.Text = "継手筋";
            this.btnOk.Location = new System.Drawing.Point(195, 140);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(260, 140);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(330, 172);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.grpJoint);
            this.Controls.Add(this.grpUnit);
            this.Controls.Add(this.clbObject);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLock";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.grpUnit.ResumeLayout(false);
            this.grpUnit.PerformLayout();
            this.grpJoint.ResumeLayout(false);
            this.grpJoint.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
