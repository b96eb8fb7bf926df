/*
 * A modal dialog that previews how each joint name in a caller-supplied list would be rewritten as
 * a Z- or U-shaped bar name, and lets the user pick a shape variant from an image combo box. On
 * load, and whenever a radio button becomes checked, SetContents rebuilds the name mapping and
 * preview text, and the combo box is refilled from the matching image list. Event handlers are
 * attached only after Load has finished populating the controls. The caller reads Cancel,
 * ReplacedList and CrankType after the dialog closes.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class frmSelectJoint : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.RadioButton rdoZ;
        private System.Windows.Forms.RadioButton rdoU;
        private System.Windows.Forms.RichTextBox rtxContents;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ImageList imlZ;
        private System.Windows.Forms.ImageList imlU;
        private System.Windows.Forms.ComboBox cboType;
        /// <summary>
        /// Added to each joint name's numeric two-character prefix to form the middle dimension of
        /// the new name.
        /// </summary>
        private float m_Length = 0.0F;
        private List<string> m_JointList = null;
        /// <summary>
        /// Keyed by original joint name with the rewritten name as value; cleared and rebuilt by
        /// every SetContents call.
        /// </summary>
        private HashtableEx m_ReplacedList = null;
        /// <summary>
        /// Stays true when the dialog is closed by the Cancel button, Esc (CancelButton) or the
        /// window frame; only OK clears it.
        /// </summary>
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The list is only stored here; SetContents reads it during Load, so it must be non-null
        /// by then.
        /// </summary>
        public frmSelectJoint(float length, List<string> jointList)
        {
            InitializeComponent();

            m_ReplacedList = new HashtableEx();
            m_Length = length;
            m_JointList = jointList;
        }

        /// <summary>
        /// Only replaces the stored list; the preview and mapping are not rebuilt until the next
        /// Load or radio change.
        /// </summary>
        public List<string> Jointlist
        {
            set { m_JointList = value; }
        }

        public HashtableEx ReplacedList
        {
            get { return m_ReplacedList; }
        }

        public bool IsZ
        {
            get { return rdoZ.Checked; }
        }

        /// <summary>
        /// Builds the enum member name from the shape letter and the 1-based combo index, e.g. U
        /// checked with index 2 gives "U3"; Enum.Parse throws if no such member exists.
        /// </summary>
        public JointSymbolEnum CrankType
        {
            get
            {
                if (rdoZ.Checked == true)
                {
                    return (JointSymbolEnum)Enum.Parse(typeof(JointSymbolEnum), "Z" + (cboType.SelectedIndex + 1).ToString());
                }
                else
                {
                    return (JointSymbolEnum)Enum.Parse(typeof(JointSymbolEnum), "U" + (cboType.SelectedIndex + 1).ToString());
                }
            }
            set
            {
                string val = value.ToString();
                if (val.IndexOf("Z") != -1)
                {
                    rdoZ.Checked = true;
                }
                else
                {
                    rdoU.Checked = true;
                }

                // Parses everything after the first character, so "Z4" selects index 3; this needs
                // the combo already filled, and it runs after the radio change that resets the
                // index to 0.
                cboType.SelectedIndex = Convert.ToInt32(val.Substring(1)) - 1;
            }
        }

        public bool Cancel
        {
            get { return m_Cancel; }
        }

        private void frmSelectJoint_Load(object sender, System.EventArgs e)
        {
            try
            {
                Text = Application.ProductName + "：狭小部継手置換";
                this.SetContents();
                this.cboType.Items.Clear();
                foreach (Image image in imlZ.Images)
                {
                    this.cboType.Items.Add(image);
                }
                cboType.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // In finally, so the controls still get their handlers when setup above throws.
                this.AddHandler();
            }
        }

        /// <summary>
        /// The combo box is owner-drawn, so its items are painted from whichever image list matches
        /// the checked radio button.
        /// </summary>
        private void cboType_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                e.DrawBackground();

                ImageList iml = imlZ;
                if (rdoU.Checked == true) iml = imlU;
                Image image;
                // Index is -1 when no item is being drawn (e.g. an empty selection); the first
                // image is shown instead.
                if (e.Index > -1)
                {
                    image = iml.Images[e.Index];
                }
                else
                {
                    image = iml.Images[0];
                }
                e.Graphics.DrawImage(image, e.Bounds.X, e.Bounds.Y);

                e.DrawFocusRectangle();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Both radio buttons share this handler, and it fires for the button being unchecked too;
        /// acting only on the checked one avoids rebuilding twice.
        /// </summary>
        private void rdo_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                RadioButton rdo = (RadioButton)sender;
                if (rdo.Checked == true)
                {
                    this.SetContents();
                    this.cboType.Items.Clear();
                    if (rdo.Name == rdoZ.Name)
                    {
                        foreach (Image image in imlZ.Images)
                        {
                            this.cboType.Items.Add(image);
                        }
                    }
                    else
                    {
                        foreach (Image image in imlU.Images)
                        {
                            this.cboType.Items.Add(image);
                        }
                    }
                    this.cboType.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // Set before Close so the caller sees the dialog as accepted.
            this.m_Cancel = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void AddHandler()
        {
            cboType.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboType_DrawItem);
            rdoZ.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            rdoU.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            btnOk.Click += new System.EventHandler(this.btnOk_Click);
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        }

        /// <summary>
        /// Example: name "13-200x150", m_Length 500: the prefix "13" is numeric, so l = 513;
        /// "200x150" splits into w = 200 and h = 150, and since w &gt; h the Z result is
        /// "13Z-200x513x200". Names without "-", or whose dimension part does not split into
        /// exactly two values, are left out of the preview and the mapping. Every name needs at
        /// least two characters, or Substring throws.
        /// </summary>
        private void SetContents()
        {
            m_ReplacedList.Clear();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < m_JointList.Count; i++)
            {
                string name = m_JointList[i];
                string newName = string.Empty;
                string s = name.Substring(0, 2);
                float l = m_Length;
                // A non-numeric prefix leaves l at m_Length but is still copied into the new name.
                if (Microsoft.VisualBasic.Information.IsNumeric(s)) l += Convert.ToSingle(s);
                int index = name.IndexOf("-");
                if (index != -1)
                {
                    string[] vals = name.Substring(index + 1).Split('x');
                    if (vals.Length == 2)
                    {
                        float w = Convert.ToSingle(vals[0]);
                        float h = Convert.ToSingle(vals[1]);

                        if (rdoZ.Checked == true)
                        {
                            // The larger of width and height is used for both outer dimensions;
                            // when they are equal, h is taken, which is the same value.
                            if (w > h) newName = s + "Z-" + w.ToString() + "x" + l.ToString() + "x" + w.ToString();
                            else newName = s + "Z-" + h.ToString() + "x" + l.ToString() + "x" + h.ToString();
                        }
                        else
                        {
                            if (w > h) newName = s + "U-" + w.ToString() + "x" + l.ToString() + "x" + w.ToString();
                            else newName = s + "U-" + h.ToString() + "x" + l.ToString() + "x" + h.ToString();
                        }
                        sb.Append(name + "\r\n");
                        sb.Append(" →" + " ");
                        sb.Append(newName + "\r\n");

                        // Only names that produced a new name are recorded, matching the preview
                        // text.
                        m_ReplacedList.Set(name, newName);
                    }
                }
            }
            rtxContents.Text = sb.ToString();
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer container that owns the image lists.
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new
                                                 System.ComponentModel.ComponentResourceManager(typeof(frmSelectJoint));
            this.lblPrompt = new System.Windows.Forms.Label();
            this.rdoZ = new System.Windows.Forms.RadioButton();
            this.rdoU = new System.Windows.Forms.RadioButton();
            this.rtxContents = new System.Windows.Forms.RichTextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.imlZ = new System.Windows.Forms.ImageList(this.components);
            this.imlU = new System.Windows.Forms.ImageList(this.components);
            this.cboType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(173, 12);
            this.lblPrompt.TabIndex = 11;
            this.lblPrompt.Text = "下記の継手置換を実行します。";
            this.rdoZ.AutoSize = true;
            this.rdoZ.Checked = true;
            this.rdoZ.Location = new System.Drawing.Point(25, 35);
            this.rdoZ.Name = "rdoZ";
            this.rdoZ.Size = new System.Drawing.Size(59, 16);
            this.rdoZ.TabIndex = 12;
            this.rdoZ.TabStop = true;
            this.rdoZ.Text = "Ｚ形筋";
            this.rdoZ.UseVisualStyleBackColor = true;
            this.rdoU.AutoSize = true;
            this.rdoU.Location = new System.Drawing.Point(125, 35);
            this.rdoU.Name = "rdoU";
            this.rdoU.Size = new System.Drawing.Size(59, 16);
            this.rdoU.TabIndex = 13;
            this.rdoU.Text = "Ｕ形筋";
            this.rdoU.UseVisualStyleBackColor = true;
            this.rtxContents.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxContents.Location = new System.Drawing.Point(10, 60);
            this.rtxContents.Name = "rtxContents";
            this.rtxContents.Size = new System.Drawing.Size(285, 80);
            this.rtxContents.TabIndex = 62;
            this.rtxContents.Text = "";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom |
                        System.Windows.Forms.AnchorStyles.Right));
            this.btnCancel.Location = new System.Drawing.Point(235, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 64;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom |
                        System.Windows.Forms.AnchorStyles.Right));
            this.btnOk.Location = new System.Drawing.Point(170, 150);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.TabIndex = 63;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.imlZ.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imlZ.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlZ.ImageStream"));
            this.imlZ.TransparentColor = System.Drawing.Color.Transparent;
            this.imlZ.Images.SetKeyName(0, "Z1.bmp");
            this.imlZ.Images.SetKeyName(1, "Z2.bmp");
            this.imlZ.Images.SetKeyName(2, "Z3.bmp");
            this.imlZ.Images.SetKeyName(3, "Z4.bmp");
            this.imlU.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imlU.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlU.ImageStream"));
            this.imlU.TransparentColor = System.Drawing.Color.Transparent;
            this.imlU.Images.SetKeyName(0, "U1.bmp");
            this.imlU.Images.SetKeyName(1, "U2.bmp");
            this.imlU.Images.SetKeyName(2, "U3.bmp");
            this.imlU.Images.SetKeyName(3, "U4.bmp");
            this.cboType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.FormattingEnabled = true;
            this.cboType.IntegralHeight = false;
            this.cboType.ItemHeight = 35;
            this.cboType.Location = new System.Drawing.Point(230, 10);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(65, 41);
            this.cboType.TabIndex = 65;

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(304, 181);
            this.Controls.Add(this.cboType);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.rtxContents);
            this.Controls.Add(this.rdoU);
            this.Controls.Add(this.rdoZ);
            this.Controls.Add(this.lblPrompt);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectJoint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmSelectJoint_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
