/*
 * Holds the commands of the slab area dialog and the wiring that connects its controls to their
 * handlers. Two links copy one direction's assignment parameters onto the other after a
 * confirmation. Each copy takes the diameters, pitches, starts, remain, spare and staggering, then
 * only the fields of the source side's active mode. The update button validates with Check and
 * records an undo snapshot when a designer is attached. It then builds the slab from the controls
 * through Object, passes it to m_Source.CopyData and adjusts the undo and redo stacks. AddHandler,
 * called from the load handler, attaches the hover-hint, change-tracking and command handlers in
 * one pass.
 */
using System;
using System.Windows.Forms;
using SYRALIO;

namespace RebarFactory
{
    partial class frmSlabArea
    {
        /// <summary>
        /// Copies the east-west (horizontal) parameters onto the north-south (vertical) ones.
        /// </summary>
        private void lnkCopyToVertical_Click(object sender, EventArgs e)
        {
            try
            {
                // Only Cancel aborts; dismissing the box with its close button also returns
                // Cancel.
                DialogResult res= MessageBox.Show("東西方向割付ﾊﾟﾗﾒｰﾀを南北方向にｺﾋﾟｰします。\nよろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if(res == DialogResult.Cancel) return;
                // Combo boxes are copied by index, so the copy relies on both sides listing the
                // same items in the same order. An index that the target lacks throws and is
                // reported by the catch below, and the fields already copied keep their new
                // values.
                this.cboVDiameter.SelectedIndex      = this.cboHDiameter.SelectedIndex;
                // Setting the lower diameter raises cboV_SelectedIndexChanged, which enables or
                // disables the vertical lower-layer fields before their values arrive.
                this.cboVLowerDiameter.SelectedIndex = this.cboHLowerDiameter.SelectedIndex;
                this.txtVPitch.Text                  = this.txtHPitch.Text;
                this.txtVLowerPitch.Text             = this.txtHLowerPitch.Text;
                this.txtVStart.Text                  = this.txtHStart.Text;
                this.txtVLowerStart.Text             = this.txtHLowerStart.Text;
                this.txtVRemain.Text                 = this.txtHRemain.Text;
                this.txtVSpare.Text                  = this.txtHSpare.Text;
                // Each assignment here raises the target control's change handler, so the copy
                // also sets m_Changed.
                this.chkVChidori.Checked             = this.chkHChidori.Checked;
                // Only the source side's active mode is copied: the table name in table mode,
                // otherwise the end shapes and lengths. The target's fields for the other mode
                // keep their old values.
                if(this.rdoHSlabTable.Checked)
                {
                    this.rdoVSlabTable.Checked = true;
                    this.txtVSlabTable.Text    = this.txtHSlabTable.Text;
                }
                else
                {
                    // The mode is switched first, so SetVerticalEnabled has already run for
                    // max-length mode when the shape values are set.
                    this.rdoVMaxLength.Checked       = true;
                    this.cboVLeftShape.SelectedIndex = this.cboHLeftShape.SelectedIndex;
                    this.cboVLowerLeftShape.SelectedIndex  = this.cboHLowerLeftShape.SelectedIndex;
                    this.cboVRightShape.SelectedIndex      = this.cboHRightShape.SelectedIndex;
                    this.cboVLowerRightShape.SelectedIndex = this.cboHLowerRightShape.SelectedIndex;
                    this.txtVLeftLength.Text           = this.txtHLeftLength.Text;
                    this.txtVLowerLeftLength.Text      = this.txtHLowerLeftLength.Text;
                    this.txtVRightLength.Text          = this.txtHRightLength.Text;
                    this.txtVLowerRightLength.Text     = this.txtHLowerRightLength.Text;
                    this.txtVJointLength.Text          = this.txtHJointLength.Text;
                    this.txtVLowerJointLength.Text     = this.txtHLowerJointLength.Text;
                }

            
            }
            catch(Exception ex)
            {
                // Shows the failure as a warning so that it does not escape the click handler.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Mirror of lnkCopyToVertical_Click in the other direction, with the same confirmation,
        /// index-based copying and partial copy on failure.
        /// </summary>
        private void lnkCopyToHorizontal_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult res= MessageBox.Show("南北方向割付ﾊﾟﾗﾒｰﾀを東西方向にｺﾋﾟｰします。\nよろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if(res == DialogResult.Cancel) return;
                this.cboHDiameter.SelectedIndex      = this.cboVDiameter.SelectedIndex;
                this.cboHLowerDiameter.SelectedIndex = this.cboVLowerDiameter.SelectedIndex;
                this.txtHPitch.Text                  = this.txtVPitch.Text;
                this.txtHLowerPitch.Text             = this.txtVLowerPitch.Text;
                this.txtHStart.Text                  = this.txtVStart.Text;
                this.txtHLowerStart.Text             = this.txtVLowerStart.Text;
                this.txtHRemain.Text                 = this.txtVRemain.Text;
                this.txtHSpare.Text                  = this.txtVSpare.Text;
                this.chkHChidori.Checked             = this.chkVChidori.Checked;
                // The table name is copied only when the vertical side is in table mode; otherwise
                // the end-shape and length fields are copied.
                if(this.rdoVSlabTable.Checked)
                {
                    this.rdoHSlabTable.Checked = true;
                    this.txtHSlabTable.Text    = this.txtVSlabTable.Text;
                }
                else
                {
                    this.rdoHMaxLength.Checked       = true;
                    this.cboHLeftShape.SelectedIndex = this.cboVLeftShape.SelectedIndex;
                    this.cboHLowerLeftShape.SelectedIndex  = this.cboVLowerLeftShape.SelectedIndex;
                    this.cboHRightShape.SelectedIndex      = this.cboVRightShape.SelectedIndex;
                    this.cboHLowerRightShape.SelectedIndex = this.cboVLowerRightShape.SelectedIndex;
                    this.txtHLeftLength.Text           = this.txtVLeftLength.Text;
                    this.txtHLowerLeftLength.Text      = this.txtVLowerLeftLength.Text;
                    this.txtHRightLength.Text          = this.txtVRightLength.Text;
                    this.txtHLowerRightLength.Text     = this.txtVLowerRightLength.Text;
                    this.txtHJointLength.Text          = this.txtVJointLength.Text;
                    this.txtHLowerJointLength.Text     = this.txtVLowerJointLength.Text;
                }

            
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // A failed Check leaves m_Cancel and m_Changed as they were, and the form stays
                // open.
                if (!Check()) return;
                // Cleared before the object is built, so Cancel reads false even if a later step
                // throws.
                m_Cancel = false;
                RectangleObject obj;
                if(m_FormDesigner != null)
                {
                    // The rectangles are captured before CopyData, so undo returns to the state
                    // before this update; with no designer attached, no undo entry is made.
                    UndoRedo ur = new UndoRedo(this.m_Dp.Name, this.m_Dp.Rectangles.Clone());
                    m_FormDesigner.Urm.PushUndo(ur, null);
                }
                // Object builds the slab settings from the current control values.
                obj = this.Object;
                m_Source.CopyData(obj);
                if(m_FormDesigner != null)
                {
                    // When the last stack action was an undo, the redo stack is cleared; when it
                    // was a redo, the undo stack is cleared; otherwise neither stack is touched.
                    if(m_FormDesigner.Urm.AfterUndo) m_FormDesigner.Urm.ClearRedoStack();
                    else if(m_FormDesigner.Urm.AfterRedo) m_FormDesigner.Urm.ClearUndoStack();
                }

                
                // The dialog now matches the slab, so any later edit marks it changed again.
                m_Changed = false;
                // With the cancel button hidden, the dialog stays open after updating; otherwise
                // it closes, and Cancel then reports false.
                if(this.btnCancel.Visible) this.Close();
            }
            catch(Exception ex)
            {
                // Errors from any step above are shown as a warning, and the dialog stays open.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing this way leaves m_Cancel true, so the caller sees Cancel as true.
            this.Close();
        }

        /// <summary>
        /// Attaches every handler in one pass. It is called once from frmSlabArea_Load; a second
        /// call would attach each handler again, and each would then run twice per event.
        /// </summary>
        private void AddHandler()
        {
            // Hover hints: Control_MouseEnter looks for a Label just left of each control, and
            // where none is found it shows the control's own text.
            this.txtThickness.MouseEnter += Control_MouseEnter;
            this.txtLevel.MouseEnter += Control_MouseEnter;
            this.txtMaxLength.MouseEnter += Control_MouseEnter;
            this.txtMinLength.MouseEnter += Control_MouseEnter;
            this.cboHDiameter.MouseEnter += Control_MouseEnter;
            this.cboVDiameter.MouseEnter += Control_MouseEnter;
            this.cboHLowerDiameter.MouseEnter += Control_MouseEnter;
            this.cboVLowerDiameter.MouseEnter += Control_MouseEnter;
            this.txtHPitch.MouseEnter += Control_MouseEnter;
            this.txtHLowerPitch.MouseEnter += Control_MouseEnter;
            this.txtVPitch.MouseEnter += Control_MouseEnter;
            this.txtVLowerPitch.MouseEnter += Control_MouseEnter;
            this.txtHStart.MouseEnter += Control_MouseEnter;
            this.txtHLowerStart.MouseEnter += Control_MouseEnter;
            this.txtVStart.MouseEnter += Control_MouseEnter;
            this.txtVLowerStart.MouseEnter += Control_MouseEnter;
            this.txtHRemain.MouseEnter += Control_MouseEnter;
            this.txtVRemain.MouseEnter += Control_MouseEnter;
            this.txtHSpare.MouseEnter += Control_MouseEnter;
            this.txtVSpare.MouseEnter += Control_MouseEnter;
            this.chkHChidori.MouseEnter += Control_MouseEnter;
            this.chkVChidori.MouseEnter += Control_MouseEnter;
            this.rdoHSlabTable.MouseEnter += Control_MouseEnter;
            this.rdoVSlabTable.MouseEnter += Control_MouseEnter;
            this.rdoHMaxLength.MouseEnter += Control_MouseEnter;
            this.rdoVMaxLength.MouseEnter += Control_MouseEnter;
            this.txtHSlabTable.MouseEnter += Control_MouseEnter;
            this.txtVSlabTable.MouseEnter += Control_MouseEnter;
            this.btnHSlabTable.MouseEnter += Control_MouseEnter;
            this.btnVSlabTable.MouseEnter += Control_MouseEnter;
            this.cboHLeftShape.MouseEnter += Control_MouseEnter;
            this.cboHLowerLeftShape.MouseEnter += Control_MouseEnter;
            this.cboVLeftShape.MouseEnter += Control_MouseEnter;
            this.cboVLowerLeftShape.MouseEnter += Control_MouseEnter;
            this.cboHRightShape.MouseEnter += Control_MouseEnter;
            this.cboHLowerRightShape.MouseEnter += Control_MouseEnter;
            this.cboVRightShape.MouseEnter += Control_MouseEnter;
            this.cboVLowerRightShape.MouseEnter += Control_MouseEnter;
            this.txtHLeftLength.MouseEnter += Control_MouseEnter;
            this.txtHLowerLeftLength.MouseEnter += Control_MouseEnter;
            this.txtVLeftLength.MouseEnter += Control_MouseEnter;
            this.txtVLowerLeftLength.MouseEnter += Control_MouseEnter;
            this.txtHRightLength.MouseEnter += Control_MouseEnter;
            this.txtHLowerRightLength.MouseEnter += Control_MouseEnter;
            this.txtVRightLength.MouseEnter += Control_MouseEnter;
            this.txtVLowerRightLength.MouseEnter += Control_MouseEnter;
            this.txtHJointLength.MouseEnter += Control_MouseEnter;
            this.txtHLowerJointLength.MouseEnter += Control_MouseEnter;
            this.txtVJointLength.MouseEnter += Control_MouseEnter;
            this.txtVLowerJointLength.MouseEnter += Control_MouseEnter;
            this.lnkCopyToVertical.MouseEnter += Control_MouseEnter;
            this.lnkCopyToHorizontal.MouseEnter += Control_MouseEnter;
            this.btnUpdate.MouseEnter += Control_MouseEnter;
            this.btnCancel.MouseEnter += Control_MouseEnter;

            // Every control given a hint also gets MouseLeave, so the status bar clears when the
            // pointer leaves that control.
            this.txtThickness.MouseLeave       += Control_MouseLeave;
            this.txtLevel.MouseLeave           += Control_MouseLeave;
            this.txtMaxLength.MouseLeave       += Control_MouseLeave;
            this.txtMinLength.MouseLeave       += Control_MouseLeave;
            this.cboHDiameter.MouseLeave       += Control_MouseLeave;
            this.cboVDiameter.MouseLeave       += Control_MouseLeave;
            this.cboHLowerDiameter.MouseLeave  += Control_MouseLeave;
            this.cboVLowerDiameter.MouseLeave  += Control_MouseLeave;
            this.txtHPitch.MouseLeave          += Control_MouseLeave;
            this.txtHLowerPitch.MouseLeave     += Control_MouseLeave;
            this.txtVPitch.MouseLeave          += Control_MouseLeave;
            this.txtVLowerPitch.MouseLeave     += Control_MouseLeave;
            this.txtHStart.MouseLeave          += Control_MouseLeave;
            this.txtHLowerStart.MouseLeave     += Control_MouseLeave;
            this.txtVStart.MouseLeave          += Control_MouseLeave;
            this.txtVLowerStart.MouseLeave     += Control_MouseLeave;
            this.txtHRemain.MouseLeave         += Control_MouseLeave;
            this.txtVRemain.MouseLeave         += Control_MouseLeave;
            this.txtHSpare.MouseLeave          += Control_MouseLeave;
            this.txtVSpare.MouseLeave          += Control_MouseLeave;
            this.chkHChidori.MouseLeave        += Control_MouseLeave;
            this.chkVChidori.MouseLeave        += Control_MouseLeave;
            this.rdoHSlabTable.MouseLeave      += Control_MouseLeave;
            this.rdoVSlabTable.MouseLeave      += Control_MouseLeave;
            this.rdoHMaxLength.MouseLeave      += Control_MouseLeave;
            this.rdoVMaxLength.MouseLeave      += Control_MouseLeave;
            this.txtHSlabTable.MouseLeave      += Control_MouseLeave;
            this.txtVSlabTable.MouseLeave      += Control_MouseLeave;
            this.btnHSlabTable.MouseLeave      += Control_MouseLeave;
            this.btnVSlabTable.MouseLeave      += Control_MouseLeave;
            this.cboHLeftShape.MouseLeave      += Control_MouseLeave;
            this.cboHLowerLeftShape.MouseLeave += Control_MouseLeave;
            this.cboVLeftShape.MouseLeave      += Control_MouseLeave;
            this.cboVLowerLeftShape.MouseLeave += Control_MouseLeave;
            this.cboHRightShape.MouseLeave     += Control_MouseLeave;
            this.cboHLowerRightShape.MouseLeave+= Control_MouseLeave;
            this.cboVRightShape.MouseLeave     += Control_MouseLeave;
            this.cboVLowerRightShape.MouseLeave+= Control_MouseLeave;
            this.txtHLeftLength.MouseLeave     += Control_MouseLeave;
            this.txtHLowerLeftLength.MouseLeave+= Control_MouseLeave;
            this.txtVLeftLength.MouseLeave     += Control_MouseLeave;
            this.txtVLowerLeftLength.MouseLeave+= Control_MouseLeave;
            this.txtHRightLength.MouseLeave    += Control_MouseLeave;
            this.txtHLowerRightLength.MouseLeave += Control_MouseLeave;
            this.txtVRightLength.MouseLeave    += Control_MouseLeave;
            this.txtVLowerRightLength.MouseLeave += Control_MouseLeave;
            this.txtHJointLength.MouseLeave    += Control_MouseLeave;
            this.txtHLowerJointLength.MouseLeave += Control_MouseLeave;
            this.txtVJointLength.MouseLeave    += Control_MouseLeave;
            this.txtVLowerJointLength.MouseLeave += Control_MouseLeave;
            this.lnkCopyToVertical.MouseLeave  += Control_MouseLeave;
            this.lnkCopyToHorizontal.MouseLeave+= Control_MouseLeave;
            this.btnUpdate.MouseLeave          += Control_MouseLeave;
            this.btnCancel.MouseLeave          += Control_MouseLeave;

            // Each direction's two mode buttons share that direction's handler, which recomputes
            // the direction's enabled fields.
            this.rdoHSlabTable.CheckedChanged += rdoHAssign_CheckedChanged;
            this.rdoHMaxLength.CheckedChanged += rdoHAssign_CheckedChanged;

            this.rdoVSlabTable.CheckedChanged += rdoVAssign_CheckedChanged;
            this.rdoVMaxLength.CheckedChanged += rdoVAssign_CheckedChanged;

            // Both staggering boxes share one handler, which only marks the dialog changed.
            this.chkHChidori.CheckedChanged += chkChidori_CheckedChanged;
            this.chkVChidori.CheckedChanged += chkChidori_CheckedChanged;

            // All six combo boxes of a direction share one handler. Only the lower diameter
            // affects enabling, but every selection reruns SetHorizontalEnabled and marks the
            // dialog changed.
            this.cboHDiameter.SelectedIndexChanged      += cboH_SelectedIndexChanged;
            this.cboHLowerDiameter.SelectedIndexChanged += cboH_SelectedIndexChanged;
            this.cboHLeftShape.SelectedIndexChanged     += cboH_SelectedIndexChanged;
            this.cboHRightShape.SelectedIndexChanged    += cboH_SelectedIndexChanged;
            this.cboHLowerLeftShape.SelectedIndexChanged+= cboH_SelectedIndexChanged;
            this.cboHLowerRightShape.SelectedIndexChanged+= cboH_SelectedIndexChanged;

            this.cboVDiameter.SelectedIndexChanged      += cboV_SelectedIndexChanged;
            this.cboVLowerDiameter.SelectedIndexChanged += cboV_SelectedIndexChanged;
            this.cboVLeftShape.SelectedIndexChanged     += cboV_SelectedIndexChanged;
            this.cboVRightShape.SelectedIndexChanged    += cboV_SelectedIndexChanged;
            this.cboVLowerLeftShape.SelectedIndexChanged+= cboV_SelectedIndexChanged;
            this.cboVLowerRightShape.SelectedIndexChanged+= cboV_SelectedIndexChanged;

            // Every text box marks the dialog changed, including the table-name boxes that the
            // file picker fills; none of these handlers recompute enabling.
            this.txtThickness.TextChanged += txt_TextChanged;
            this.txtLevel.TextChanged += txt_TextChanged;
            this.txtMaxLength.TextChanged += txt_TextChanged;
            this.txtMinLength.TextChanged += txt_TextChanged;

            this.txtHPitch.TextChanged += txt_TextChanged;
            this.txtHStart.TextChanged += txt_TextChanged;
            this.txtHRemain.TextChanged+= txt_TextChanged;
            this.txtHSpare.TextChanged += txt_TextChanged;
            this.txtHLowerPitch.TextChanged += txt_TextChanged;
            this.txtHLowerStart.TextChanged += txt_TextChanged;
            this.txtHSlabTable.TextChanged += txt_TextChanged;
            this.txtHLeftLength.TextChanged += txt_TextChanged;
            this.txtHRightLength.TextChanged += txt_TextChanged;
            this.txtHJointLength.TextChanged += txt_TextChanged;
            this.txtHLowerLeftLength.TextChanged += txt_TextChanged;
            this.txtHLowerRightLength.TextChanged += txt_TextChanged;
            this.txtHLowerJointLength.TextChanged += txt_TextChanged;

            this.txtVPitch.TextChanged += txt_TextChanged;
            this.txtVStart.TextChanged += txt_TextChanged;
            this.txtVRemain.TextChanged+= txt_TextChanged;
            this.txtVSpare.TextChanged += txt_TextChanged;
            this.txtVLowerPitch.TextChanged += txt_TextChanged;
            this.txtVLowerStart.TextChanged += txt_TextChanged;
            this.txtVSlabTable.TextChanged += txt_TextChanged;
            this.txtVLeftLength.TextChanged += txt_TextChanged;
            this.txtVRightLength.TextChanged += txt_TextChanged;
            this.txtVJointLength.TextChanged += txt_TextChanged;
            this.txtVLowerLeftLength.TextChanged += txt_TextChanged;
            this.txtVLowerRightLength.TextChanged += txt_TextChanged;
            this.txtVLowerJointLength.TextChanged += txt_TextChanged;

            // One picker handler serves both directions and tells them apart by sender.
            this.btnHSlabTable.Click += btnSlabTable_Click;
            this.btnVSlabTable.Click += btnSlabTable_Click;

            this.lnkCopyToVertical.Click   += lnkCopyToVertical_Click;
            this.lnkCopyToHorizontal.Click += lnkCopyToHorizontal_Click;

            // btnUpdate_Click is the only handler here that sets m_Cancel to false.
            this.btnUpdate.Click += btnUpdate_Click;
            this.btnCancel.Click += btnCancel_Click;
        }
    }

}
