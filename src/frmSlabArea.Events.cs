/*
 * Runs the interactive side of the slab area dialog. Loading marks the dialog as cancelled and
 * attaches the control events, and only the update path in the partner file clears that mark. The
 * mode radio buttons, combo boxes, staggering check boxes and text boxes all set m_Changed. The
 * mode and combo-box handlers also recompute which horizontal or vertical fields are enabled. One
 * shared file picker writes a setting name into the horizontal or vertical table box, and one
 * shared hover handler puts a hint in the status bar.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.IO;
    using System.Windows.Forms;

    public partial class frmSlabArea
    {
        /// <summary>
        /// True unless 更新/OK was pressed.
        /// </summary>
        public bool Cancel
        {
            // m_Cancel is set true on load and is set false only by btnUpdate_Click, after Check
            // passes.
            get { return m_Cancel; }
        }

        private void frmSlabArea_Load(object sender, EventArgs e)
        {
            // Starts as cancelled, so closing by any route other than a successful update reports
            // Cancel as true.
            m_Cancel = true;
            // Events are attached here, after construction, so values put into the controls before
            // loading raise none of these handlers and do not mark the dialog changed.
            AddHandler();
        }

        private void frmSlabArea_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The edited slab is shown unselected again.
            m_Dp.ClearSelectedObject();
            m_Dp.Refresh();
        }

        /// <summary>
        /// Picks the setting file whose slab table gives the bars.
        /// </summary>
        private void btnSlabTable_Click(object sender, EventArgs e)
        {
            // ofd is shared by both table buttons; clearing FileName stops the last pick being
            // offered again, and InitialDirectory is changed only when the table folder exists.
            ofd.FileName = string.Empty;
            ofd.Filter = "設定ﾌｧｲﾙ (*.Setting.xml)|*.Setting.xml";
            if (Directory.Exists(m_Rbf.TableFolder)) ofd.InitialDirectory = m_Rbf.TableFolder;
            if (ofd.ShowDialog() != DialogResult.OK) return;
            string name = Path.GetFileName(ofd.FileName);
            // Strips the 12-character suffix, so "Slab1.Setting.xml" (17 characters) becomes
            // Substring(0, 5), which is "Slab1"; a name shorter than the suffix makes Substring
            // throw.
            name = name.Substring(0, name.Length - ".Setting.xml".Length);
            // Any sender other than btnHSlabTable fills the vertical box; writing either box also
            // raises txt_TextChanged.
            if (sender == btnHSlabTable) txtHSlabTable.Text = name;
            else txtVSlabTable.Text = name;
        }

        /// <summary>
        /// Wired to both radio buttons of the pair, so one switch runs this twice: once for the
        /// button turning off and once for the one turning on.
        /// </summary>
        private void rdoHAssign_CheckedChanged(object sender, EventArgs e)
        {
            SetHorizontalEnabled();
            m_Changed = true;
        }

        private void rdoVAssign_CheckedChanged(object sender, EventArgs e)
        {
            SetVerticalEnabled();
            m_Changed = true;
        }

        private void cboH_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetHorizontalEnabled();
            m_Changed = true;
        }

        private void cboV_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetVerticalEnabled();
            m_Changed = true;
        }

        private void chkChidori_CheckedChanged(object sender, EventArgs e)
        {
            m_Changed = true;
        }

        private void txt_TextChanged(object sender, EventArgs e)
        {
            m_Changed = true;
        }

        /// <summary>
        /// The same rules as the Object setter: table mode has no end shapes or staggering, and
        /// "無し" has no lower layer.
        /// </summary>
        private void SetHorizontalEnabled()
        {
            // Lower pitch and start need a lower diameter; the lower end-shape fields below need
            // that and max-length mode as well.
            bool lower = cboHLowerDiameter.Text != "無し";
            txtHLowerPitch.Enabled = lower;
            txtHLowerStart.Enabled = lower;
            chkHChidori.Enabled = !rdoHSlabTable.Checked;
            txtHSlabTable.Enabled = rdoHSlabTable.Checked;
            btnHSlabTable.Enabled = rdoHSlabTable.Checked;
            // End shapes and lengths apply only in max-length mode.
            foreach (Control c in new Control[] { cboHLeftShape, cboHRightShape, txtHLeftLength, txtHRightLength, txtHJointLength })
                c.Enabled = rdoHMaxLength.Checked;
            foreach (Control c in new Control[] { cboHLowerLeftShape, cboHLowerRightShape, txtHLowerLeftLength, txtHLowerRightLength, txtHLowerJointLength })
                c.Enabled = rdoHMaxLength.Checked && lower;
        }

        private void SetVerticalEnabled()
        {
            // Same rules as SetHorizontalEnabled, applied to the vertical controls.
            bool lower = cboVLowerDiameter.Text != "無し";
            txtVLowerPitch.Enabled = lower;
            txtVLowerStart.Enabled = lower;
            chkVChidori.Enabled = !rdoVSlabTable.Checked;
            txtVSlabTable.Enabled = rdoVSlabTable.Checked;
            btnVSlabTable.Enabled = rdoVSlabTable.Checked;
            foreach (Control c in new Control[] { cboVLeftShape, cboVRightShape, txtVLeftLength, txtVRightLength, txtVJointLength })
                c.Enabled = rdoVMaxLength.Checked;
            foreach (Control c in new Control[] { cboVLowerLeftShape, cboVLowerRightShape, txtVLowerLeftLength, txtVLowerRightLength, txtVLowerJointLength })
                c.Enabled = rdoVMaxLength.Checked && lower;
        }

        /// <summary>
        /// The hover hint in the status bar: the caption of the label beside the control.
        /// </summary>
        private void Control_MouseEnter(object sender, EventArgs e)
        {
            Control c = sender as Control;
            if (c == null || c.Parent == null) return;
            // Looks 5 pixels left of the control at its vertical middle, in the parent's
            // coordinates, which is where the control's caption label is expected to sit.
            Control label = c.Parent.GetChildAtPoint(new System.Drawing.Point(c.Left - 5, c.Top + c.Height / 2));
            // A label "長さ:" gives "長さを入力します。"; when no Label is found there, the control's own
            // text is shown instead.
            sl.Text = label is Label ? label.Text.TrimEnd(':') + "を入力します。" : c.Text;
        }

        private void Control_MouseLeave(object sender, EventArgs e)
        {
            sl.Text = string.Empty;
        }
    }
}
