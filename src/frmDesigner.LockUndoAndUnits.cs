/*
 * Menu handlers for the designer form that lock or unlock groups of drawing objects, switch to
 * stretch mode, step through undo and redo, and regenerate unit lines along type lines. Every
 * editing handler snapshots the drawing with m_Urm.PushUndo under the tag "FileName" before
 * changing anything, and Undo and Redo check for that same tag to decide whether to reload the
 * background image. After an edit, AfterUndo or AfterRedo on the manager decides which stack is
 * cleared. Objects locked here are also what the unit-assignment handler leaves untouched, so
 * locking must come before assignment to protect existing layouts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYRALIO;

namespace RebarFactory
{
    public partial class frmDesigner : Form
    {
        #region ロック
        /// <summary>
        /// Opens frmLock in lock mode and sets Locked to true on every object of each category the
        /// user picked; nothing else on the objects changes.
        /// </summary>
        private void mnuSetLock_Click(object sender, EventArgs e)
        {
            frmLock F = null;

            try
            {
                // The constructor flag selects lock mode; mnuReleaseLock_Click passes false for
                // the same dialog.
                F = new frmLock(true);
                F.ShowDialog();

                // A cancelled dialog leaves the drawing and both undo stacks untouched, because no
                // snapshot is pushed.
                if (!F.Cancel)
                {
                    // The snapshot is taken before the loops, so one Undo restores every lock
                    // changed in this call. It is pushed even when ObjectList is empty and nothing
                    // changes.
                    UndoRedo UR = new UndoRedo(dp.Name, "FileName");
                    m_Urm.PushUndo(UR, dp);

                    // ObjectList is walked in order; a category listed twice only sets the same
                    // flags again, so duplicates are harmless.
                    string[] SA = F.ObjectList;
                    for (int i = 0; i < SA.Length; i++)
                    {
                        // Each category string is compared exactly, and any value that matches
                        // none of the first four falls through to the slab-area branch at the end.
                        if (SA[i] == "ユニット")
                        {
                            // Unit type lines live on three layers, and layers are matched by
                            // their enum name as a string, so renaming an enum member changes what
                            // is matched.
                            string[] LA = new string[3] { LayerEnum.BeamType.ToString(), LayerEnum.BaseType.ToString(), LayerEnum.IntegratedType.ToString() };
                            for (int j = 0; j < dp.Lines.Count; j++)
                            {
                                if (LA.Contains(dp.Lines[j].Layer))
                                {
                                    LineObject LN = dp.Lines[j];
                                    // Only the presence of the "IsOutside" key counts, never its
                                    // value; a line carrying the key with any value is treated as
                                    // an outer line.
                                    bool blnOut = LN.Info.ContainsKey("IsOutside");

                                    // "全て" locks every matching line, "外周" only lines that carry
                                    // IsOutside, and any other UnitLockType only lines without it.
                                    // For example, with three BeamType lines of which one carries
                                    // IsOutside, "外周" locks one and any third setting locks two.
                                    if (F.UnitLockType == "全て") LN.Locked = true;
                                    else if (F.UnitLockType == "外周") { if (blnOut) LN.Locked = true; }
                                    else { if (!blnOut) LN.Locked = true; }
                                }
                            }
                        }
                        else if (SA[i] == "継手筋")
                        {
                            // Joint objects are points rather than lines, but the same three-way
                            // filter is applied using JointLockType.
                            string[] LA = new string[2] { LayerEnum.BeamJoint.ToString(), LayerEnum.BaseJoint.ToString() };
                            for (int j = 0; j < dp.Points.Count; j++)
                            {
                                if (LA.Contains(dp.Points[j].Layer))
                                {
                                    PointObject PT = dp.Points[j];
                                    bool blnOut = PT.Info.ContainsKey("IsOutside");

                                    if (F.JointLockType == "全て") PT.Locked = true;
                                    else if (F.JointLockType == "外周") { if (blnOut) PT.Locked = true; }
                                    else { if (!blnOut) PT.Locked = true; }
                                }
                            }
                        }
                        else if (SA[i] == "補強筋")
                        {
                            // The reinforcing-bar category has no outer/inner filter; every point
                            // on either of the two layers is locked.
                            string[] LA = new string[2] { LayerEnum.BeamHokyo.ToString(), LayerEnum.BaseHokyo.ToString() };
                            for (int j = 0; j < dp.Points.Count; j++)
                            {
                                if (LA.Contains(dp.Points[j].Layer)) dp.Points[j].Locked = true;
                            }
                        }
                        else if (SA[i] == "複合部材")
                        {
                            // Composite members are matched by comparing against the two layer
                            // names directly instead of through an array, with the same effect.
                            for (int j = 0; j < dp.Points.Count; j++)
                            {
                                if (dp.Points[j].Layer == LayerEnum.BeamOther.ToString() || dp.Points[j].Layer == LayerEnum.BaseOther.ToString()) dp.Points[j].Locked = true;
                            }
                        }
                        else
                        {
                            // The final branch acts on rectangles in the three slab-area layers
                            // rather than on points or lines.
                            string[] LA = new string[3] { LayerEnum.SlabArea.ToString(), LayerEnum.HSlabArea.ToString(), LayerEnum.VSlabArea.ToString() };
                            for (int j = 0; j < dp.Rectangles.Count; j++)
                            {
                                if (LA.Contains(dp.Rectangles[j].Layer)) dp.Rectangles[j].Locked = true;
                            }
                        }
                    }

                    // When AfterUndo is set the redo stack is cleared; otherwise, when AfterRedo
                    // is set, the undo stack is cleared. With neither flag set, both stacks are
                    // kept.
                    if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                    else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown partway through the loops, is only reported.
                // Locks already changed stay changed, and the pushed snapshot can restore them.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The null-conditional call covers the case where the frmLock constructor itself
                // threw and F was never assigned.
                F?.Dispose();
            }
        }

        /// <summary>
        /// Mirror of mnuSetLock_Click: the same dialog opens in release mode and the same category
        /// and IsOutside filters set Locked to false instead of true.
        /// </summary>
        private void mnuReleaseLock_Click(object sender, EventArgs e)
        {
            frmLock F = null;

            try
            {
                F = new frmLock(false);
                F.ShowDialog();

                if (!F.Cancel)
                {
                    // The snapshot again comes first, so one Undo re-locks everything released in
                    // this call.
                    UndoRedo UR = new UndoRedo(dp.Name, "FileName");
                    m_Urm.PushUndo(UR, dp);

                    string[] SA = F.ObjectList;
                    for (int i = 0; i < SA.Length; i++)
                    {
                        if (SA[i] == "ユニット")
                        {
                            string[] LA = new string[3] { LayerEnum.BeamType.ToString(), LayerEnum.BaseType.ToString(), LayerEnum.IntegratedType.ToString() };
                            for (int j = 0; j < dp.Lines.Count; j++)
                            {
                                if (LA.Contains(dp.Lines[j].Layer))
                                {
                                    LineObject LN = dp.Lines[j];
                                    bool blnOut = LN.Info.ContainsKey("IsOutside");

                                    // With "外周" only outer lines are unlocked, so inner lines that
                                    // are still locked stay locked; "全て" is needed to clear every
                                    // unit lock at once.
                                    if (F.UnitLockType == "全て") LN.Locked = false;
                                    else if (F.UnitLockType == "外周") { if (blnOut) LN.Locked = false; }
                                    else { if (!blnOut) LN.Locked = false; }
                                }
                            }
                        }
                        else if (SA[i] == "継手筋")
                        {
                            string[] LA = new string[2] { LayerEnum.BeamJoint.ToString(), LayerEnum.BaseJoint.ToString() };
                            for (int j = 0; j < dp.Points.Count; j++)
                            {
                                if (LA.Contains(dp.Points[j].Layer))
                                {
                                    PointObject PT = dp.Points[j];
                                    bool blnOut = PT.Info.ContainsKey("IsOutside");

                                    if (F.JointLockType == "全て") PT.Locked = false;
                                    else if (F.JointLockType == "外周") { if (blnOut) PT.Locked = false; }
                                    else { if (!blnOut) PT.Locked = false; }
                                }
                            }
                        }
                        else if (SA[i] == "補強筋")
                        {
                            string[] LA = new string[2] { LayerEnum.BeamHokyo.ToString(), LayerEnum.BaseHokyo.ToString() };
                            for (int j = 0; j < dp.Points.Count; j++)
                            {
                                if (LA.Contains(dp.Points[j].Layer)) dp.Points[j].Locked = false;
                            }
                        }
                        else if (SA[i] == "複合部材")
                        {
                            for (int j = 0; j < dp.Points.Count; j++)
                            {
                                if (dp.Points[j].Layer == LayerEnum.BeamOther.ToString() || dp.Points[j].Layer == LayerEnum.BaseOther.ToString()) dp.Points[j].Locked = false;
                            }
                        }
                        else
                        {
                            // As in the lock handler, any unrecognised category string lands here
                            // and unlocks the slab-area rectangles.
                            string[] LA = new string[3] { LayerEnum.SlabArea.ToString(), LayerEnum.HSlabArea.ToString(), LayerEnum.VSlabArea.ToString() };
                            for (int j = 0; j < dp.Rectangles.Count; j++)
                            {
                                if (LA.Contains(dp.Rectangles[j].Layer)) dp.Rectangles[j].Locked = false;
                            }
                        }
                    }

                    // The stacks are handled exactly as after locking, so both handlers leave the
                    // undo state consistent in the same way.
                    if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                    else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                F?.Dispose();
            }
        }
        #endregion

        #region 引伸ばし
        /// <summary>
        /// Enters stretch mode and enables every object collection so that all kinds of shape can
        /// be picked. Nothing is pushed to the undo stack here; this only changes the interaction
        /// mode.
        /// </summary>
        private void mnuStretch_Click(object sender, EventArgs e)
        {
            dp.Mode = ModeEnum.StretchShape;
            dp.Points.SetEnabled(true);
            dp.Lines.SetEnabled(true);
            dp.Rectangles.SetEnabled(true);
            dp.Polygons.SetEnabled(true);
            dp.Strings.SetEnabled(true);
        }
        #endregion

        #region Undo
        /// <summary>
        /// Restores the previous snapshot into dp and, for snapshots tagged "FileName", reloads the
        /// background image, which the snapshot does not appear to carry.
        /// </summary>
        private void mnuUndo_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns before SetLayerStatus when there is nothing to undo, so the layer
                // display is not refreshed on a no-op.
                if (!m_Urm.CanUndo) return;

                // Undo returns the tag the snapshot was pushed with; every handler in this class
                // pushes "FileName", so their snapshots all take the reload path below.
                string strModify = m_Urm.Undo(dp);
                if (strModify == "FileName")
                {
                    // The image is read again from m_ImageFile rather than taken from the
                    // snapshot, so a file changed on disk since it was loaded shows its current
                    // content.
                    m_Image = Rbf.GetImageFromFile(m_ImageFile);
                    // When the image cannot be loaded, dp keeps its previous image data and
                    // placement, and only the layer status is refreshed.
                    if (m_Image != null)
                    {
                        // The window is maximized, and origin, size and density are copied from
                        // m_Rbf, so the image is positioned by the current settings object rather
                        // than by the snapshot.
                        WindowState = FormWindowState.Maximized;
                        dp.ImageData = m_Image;
                        dp.ImageOrigin = m_Rbf.ImageOrigin;
                        dp.ImageSize = m_Rbf.ImageSize;
                        dp.ImageDensity = m_Rbf.ImageDensity;
                    }
                }

                // Refreshes the layer status after the restore so it matches the restored objects.
                SetLayerStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Redo
        /// <summary>
        /// Same steps as mnuUndo_Click but moving forward through the redo stack; a "FileName"
        /// result reloads the image the same way.
        /// </summary>
        private void mnuRedo_Click(object sender, EventArgs e)
        {
            try
            {
                // No-op when the redo stack is empty, again skipping the layer status refresh.
                if (!m_Urm.CanRedo) return;

                string strModify = m_Urm.Redo(dp);
                if (strModify == "FileName")
                {
                    m_Image = Rbf.GetImageFromFile(m_ImageFile);
                    if (m_Image != null)
                    {
                        WindowState = FormWindowState.Maximized;
                        dp.ImageData = m_Image;
                        dp.ImageOrigin = m_Rbf.ImageOrigin;
                        dp.ImageSize = m_Rbf.ImageSize;
                        dp.ImageDensity = m_Rbf.ImageDensity;
                    }
                }

                SetLayerStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region ユニットの割付
        /// <summary>
        /// Validates the settings, asks for layout parameters, then deletes every unit line whose
        /// type line is not locked and regenerates units along each unlocked type line using the
        /// chosen method and direction.
        /// </summary>
        private void mnuAssignUnit_Click(object sender, EventArgs e)
        {
            frmLayoutUnit frm = null;
            frmWaiting frmW = null;

            try
            {
                #region チェック

                //設定チェック
                string strErr = Check();
                // An error here ends the command. The message window is modeless and owned by this
                // form, so it stays open while the user corrects the settings.
                if (strErr != string.Empty)
                {
                    frmMessage f = new frmMessage();
                    f.Prompt = "設定に不備があります。";
                    f.Message = strErr;
                    f.Owner = this;
                    f.Show();

                    return; //終了
                }

                //下位互換用ワーニングチェック
                strErr = Warning();
                // Warnings are shown modally with a cancel button, and only an explicit cancel
                // stops the command; OK continues to the layout dialog.
                if (strErr != string.Empty)
                {
                    frmMessage f = new frmMessage();
                    f.ShowCancelButton = true;
                    f.Prompt = "下記項目を確認の上、続行する場合はOKﾎﾞﾀﾝをｸﾘｯｸして下さい。";
                    f.Message = strErr;
                    f.ShowDialog();

                    if (f.Cancel) return; //終了
                }

                #endregion

                frm = new frmLayoutUnit(m_Rbf);
                // Places the dialog so its right edge meets the right edge of dp and its top meets
                // dp's top, in screen coordinates. For example, dp.Left 10, dp.Width 800 and
                // frm.Width 300 give a client x of 510, which PointToScreen then converts.
                frm.Location = PointToScreen(new Point(dp.Left + dp.Width - frm.Width, dp.Top));
                frm.ShowDialog();

                // A cancelled layout dialog changes nothing; the finally block still disposes the
                // forms and refreshes the layer status.
                if (!frm.Cancel)
                {
                    // One snapshot covers the removal and every assignment below, so a single
                    // Undo, which the incomplete-assignment message suggests, reverts the whole
                    // run.
                    UndoRedo UR = new UndoRedo(dp.Name, "FileName");
                    m_Urm.PushUndo(UR, dp);

                    // blnRetC starts true and only ever turns false, while blnRetL holds just the
                    // result of the most recent assignment call.
                    bool blnRetC = true;    //割付が完了しているか
                    bool blnRetL = false;   //実際に割付を行ったか
                    float gp = m_Rbf.GridPitch;

                    // Lines to delete are collected first and removed together after the loop, so
                    // the indexed loop never runs over a list that is shrinking.
                    Lines lnsRemove = new Lines();
                    for (int i = 0; i < dp.Lines.Count; i++)
                    {
                        if (dp.Lines[i].Layer == LayerEnum.Beam.ToString() || dp.Lines[i].Layer == LayerEnum.Base.ToString() || dp.Lines[i].Layer == LayerEnum.Integrated.ToString())
                        {
                            LineObject LNOrigin = dp.Lines[i];
                            // The type line for a unit line is found by appending "Type" to its
                            // layer name and matching the same Tag. For example, a Beam line with
                            // Tag "A" looks for a BeamType line tagged "A".
                            string[] strNames = new string[1] { LNOrigin.Layer + "Type" };

                            LineObject LNTypeRef = null;
                            // When several type lines match, only the first one decides whether
                            // the unit line stays.
                            Lines lnsTypeRef = dp.Lines.SearchByName(strNames, LNOrigin.Tag);
                            if (lnsTypeRef.Count > 0) LNTypeRef = lnsTypeRef[0];

                            // Unit lines survive only when their type line exists and is locked;
                            // lines with no type line at all are always removed.
                            if (LNTypeRef == null || LNTypeRef.Locked == false)
                            {
                                lnsRemove.Add(LNOrigin);
                            }
                        }
                    }
                    dp.Lines.RemoveRange(lnsRemove);

                    // The type lines are copied into ltList before any assignment runs, so lines
                    // that the assign methods add to dp.Lines are not visited by the loop below.
                    List<LineObject> ltList = new List<LineObject>();
                    for (int i = 0; i < dp.Lines.Count; i++)
                    {
                        LineObject LNType = dp.Lines[i];

                        if (LNType.Layer == LayerEnum.BeamType.ToString() || LNType.Layer == LayerEnum.BaseType.ToString() || LNType.Layer == LayerEnum.IntegratedType.ToString())
                        {
                            ltList.Add(LNType);
                        }
                    }

                    // j counts the unlocked type lines processed and drives the progress bar.
                    int j = 0;
                    frmW = new frmWaiting();
                    frmW.ShowCancelButton = false;
                    frmW.PgbMin = 0;
                    // PgbMax counts locked type lines too, while j advances only for unlocked
                    // ones, so with locked lines present the bar stops short of its maximum.
                    frmW.PgbMax = ltList.Count;
                    frmW.PgbValue = 0;
                    frmW.Show();
                    frmW.Refresh();

                    // Locked type lines of any kind are skipped entirely, which keeps their
                    // existing units, preserved by the removal step above, unchanged.
                    for (int i = 0; i < ltList.Count; i++)
                    {
                        LineObject LNType = ltList[i];

                        if (LNType.Locked == false && LNType.Layer == LayerEnum.BeamType.ToString())
                        {
                            // The value is set before j is incremented, so the bar shows 0 while
                            // the first line is processed.
                            frmW.PgbValue = j;
                            j = j + 1;

                            // Each type line is handled by at most one orientation. A line that is
                            // neither horizontal nor vertical, or whose orientation is switched
                            // off in the dialog, is skipped and does not affect blnRetC.
                            if (frm.LayoutBeamHorizontal && LNType.IsHorizontal)
                            {
                                float fMax = frm.BeamHMax;
                                float fMin = frm.BeamHMin;
                                float fClr = frm.BeamHClearance;
                                // "西から割付" selects the LeftToRight methods, and any other direction
                                // value selects RightToLeft. Among the method strings, anything
                                // other than the three named ones goes to AssignByBaseLine, which
                                // takes no clearance value.
                                if (frm.BeamHDirection == "西から割付")
                                {
                                    if (frm.BeamHAssign == "交差部基点割付") blnRetL = AssignLeftToRightByCrossPoint(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BeamHAssign == "均等割付") blnRetL = AssignLeftToRightByEven(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BeamHAssign == "最大割付") blnRetL = AssignLeftToRightByMaximum(LNType, fMax, fMin, fClr, gp);
                                    else blnRetL = AssignByBaseLine(LNType, fMax, fMin, gp);
                                    // One failed line marks the whole run incomplete, but the loop
                                    // still goes on to assign the remaining lines.
                                    if (!blnRetL) blnRetC = false;
                                }
                                else
                                {
                                    if (frm.BeamHAssign == "交差部基点割付") blnRetL = AssignRightToLeftByCrossPoint(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BeamHAssign == "均等割付") blnRetL = AssignRightToLeftByEven(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BeamHAssign == "最大割付") blnRetL = AssignRightToLeftByMaximum(LNType, fMax, fMin, fClr, gp);
                                    else blnRetL = AssignByBaseLine(LNType, fMax, fMin, gp);
                                    if (!blnRetL) blnRetC = false;
                                }
                            }
                            else if (frm.LayoutBeamVertical && LNType.IsVertical)
                            {
                                float fMax = frm.BeamVMax;
                                float fMin = frm.BeamVMin;
                                float fClr = frm.BeamVClearance;
                                // For vertical lines "南から割付" maps to the LeftToRight methods, so
                                // left-to-right here follows the line in the south-to-north sense.
                                if (frm.BeamVDirection == "南から割付")
                                {
                                    if (frm.BeamVAssign == "交差部基点割付") blnRetL = AssignLeftToRightByCrossPoint(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BeamVAssign == "均等割付") blnRetL = AssignLeftToRightByEven(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BeamVAssign == "最大割付") blnRetL = AssignLeftToRightByMaximum(LNType, fMax, fMin, fClr, gp);
                                    else blnRetL = AssignByBaseLine(LNType, fMax, fMin, gp);
                                    if (!blnRetL) blnRetC = false;
                                }
                                else
                                {
                                    if (frm.BeamVAssign == "交差部基点割付") blnRetL = AssignRightToLeftByCrossPoint(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BeamVAssign == "均等割付") blnRetL = AssignRightToLeftByEven(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BeamVAssign == "最大割付") blnRetL = AssignRightToLeftByMaximum(LNType, fMax, fMin, fClr, gp);
                                    else blnRetL = AssignByBaseLine(LNType, fMax, fMin, gp);
                                    if (!blnRetL) blnRetC = false;
                                }
                            }
                        }
                        else if (LNType.Locked == false && LNType.Layer == LayerEnum.BaseType.ToString())
                        {
                            frmW.PgbValue = j;
                            j = j + 1;

                            if (frm.LayoutBaseHorizontal && LNType.IsHorizontal)
                            {
                                float fMax = frm.BaseHMax;
                                float fMin = frm.BaseHMin;
                                float fClr = frm.BaseHClearance;
                                // Base type lines take their sizes, clearance and method from the
                                // Base settings, but choose direction from BeamHDirection, so one
                                // direction setting governs both kinds.
                                if (frm.BeamHDirection == "西から割付")
                                {
                                    if (frm.BaseHAssign == "交差部基点割付") blnRetL = AssignLeftToRightByCrossPoint(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BaseHAssign == "均等割付") blnRetL = AssignLeftToRightByEven(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BaseHAssign == "最大割付") blnRetL = AssignLeftToRightByMaximum(LNType, fMax, fMin, fClr, gp);
                                    else blnRetL = AssignByBaseLine(LNType, fMax, fMin, gp);
                                    if (!blnRetL) blnRetC = false;
                                }
                                else
                                {
                                    if (frm.BaseHAssign == "交差部基点割付") blnRetL = AssignRightToLeftByCrossPoint(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BaseHAssign == "均等割付") blnRetL = AssignRightToLeftByEven(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BaseHAssign == "最大割付") blnRetL = AssignRightToLeftByMaximum(LNType, fMax, fMin, fClr, gp);
                                    else blnRetL = AssignByBaseLine(LNType, fMax, fMin, gp);
                                    if (!blnRetL) blnRetC = false;
                                }
                            }
                            else if (frm.LayoutBaseVertical && LNType.IsVertical)
                            {
                                float fMax = frm.BaseVMax;
                                float fMin = frm.BaseVMin;
                                float fClr = frm.BaseVClearance;
                                if (frm.BeamVDirection == "南から割付")
                                {
                                    if (frm.BaseVAssign == "交差部基点割付") blnRetL = AssignLeftToRightByCrossPoint(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BaseVAssign == "均等割付") blnRetL = AssignLeftToRightByEven(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BaseVAssign == "最大割付") blnRetL = AssignLeftToRightByMaximum(LNType, fMax, fMin, fClr, gp);
                                    else blnRetL = AssignByBaseLine(LNType, fMax, fMin, gp);
                                    if (!blnRetL) blnRetC = false;
                                }
                                else
                                {
                                    if (frm.BaseVAssign == "交差部基点割付") blnRetL = AssignRightToLeftByCrossPoint(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BaseVAssign == "均等割付") blnRetL = AssignRightToLeftByEven(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.BaseVAssign == "最大割付") blnRetL = AssignRightToLeftByMaximum(LNType, fMax, fMin, fClr, gp);
                                    else blnRetL = AssignByBaseLine(LNType, fMax, fMin, gp);
                                    if (!blnRetL) blnRetC = false;
                                }
                            }
                        }
                        else if (LNType.Locked == false && LNType.Layer == LayerEnum.IntegratedType.ToString())
                        {
                            frmW.PgbValue = j;
                            j = j + 1;

                            if (frm.LayoutIntegratedHorizontal && LNType.IsHorizontal)
                            {
                                float fMax = frm.IntegratedHMax;
                                float fMin = frm.IntegratedHMin;
                                float fClr = frm.IntegratedHClearance;
                                // Integrated type lines likewise read BeamHDirection for
                                // direction, with their own sizes, clearance and method.
                                if (frm.BeamHDirection == "西から割付")
                                {
                                    if (frm.IntegratedHAssign == "交差部基点割付") blnRetL = AssignLeftToRightByCrossPoint(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.IntegratedHAssign == "均等割付") blnRetL = AssignLeftToRightByEven(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.IntegratedHAssign == "最大割付") blnRetL = AssignLeftToRightByMaximum(LNType, fMax, fMin, fClr, gp);
                                    else blnRetL = AssignByBaseLine(LNType, fMax, fMin, gp);
                                    if (!blnRetL) blnRetC = false;
                                }
                                else
                                {
                                    if (frm.IntegratedHAssign == "交差部基点割付") blnRetL = AssignRightToLeftByCrossPoint(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.IntegratedHAssign == "均等割付") blnRetL = AssignRightToLeftByEven(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.IntegratedHAssign == "最大割付") blnRetL = AssignRightToLeftByMaximum(LNType, fMax, fMin, fClr, gp);
                                    else blnRetL = AssignByBaseLine(LNType, fMax, fMin, gp);
                                    if (!blnRetL) blnRetC = false;
                                }
                            }
                            else if (frm.LayoutIntegratedVertical && LNType.IsVertical)
                            {
                                float fMax = frm.IntegratedVMax;
                                float fMin = frm.IntegratedVMin;
                                float fClr = frm.IntegratedVClearance;
                                // Vertical direction for integrated lines also comes from
                                // BeamVDirection, as in the base branch.
                                if (frm.BeamVDirection == "南から割付")
                                {
                                    if (frm.IntegratedVAssign == "交差部基点割付") blnRetL = AssignLeftToRightByCrossPoint(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.IntegratedVAssign == "均等割付") blnRetL = AssignLeftToRightByEven(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.IntegratedVAssign == "最大割付") blnRetL = AssignLeftToRightByMaximum(LNType, fMax, fMin, fClr, gp);
                                    else blnRetL = AssignByBaseLine(LNType, fMax, fMin, gp);
                                    if (!blnRetL) blnRetC = false;
                                }
                                else
                                {
                                    if (frm.IntegratedVAssign == "交差部基点割付") blnRetL = AssignRightToLeftByCrossPoint(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.IntegratedVAssign == "均等割付") blnRetL = AssignRightToLeftByEven(LNType, fMax, fMin, fClr, gp);
                                    else if (frm.IntegratedVAssign == "最大割付") blnRetL = AssignRightToLeftByMaximum(LNType, fMax, fMin, fClr, gp);
                                    else blnRetL = AssignByBaseLine(LNType, fMax, fMin, gp);
                                    if (!blnRetL) blnRetC = false;
                                }
                            }
                        }
                    }

                    // Only a warning is shown; units generated for lines that did succeed stay in
                    // the drawing until the user undoes the run.
                    if (!blnRetC)
                    {
                        MessageBox.Show("割付が不完全です。Undoﾎﾞﾀﾝをｸﾘｯｸし、ﾊﾟﾗﾒｰﾀを変えて再度割付を行うか、\n手動で割付を行ってください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // Clears a stack the same way as the lock handlers, once the assignment has
                    // finished.
                    if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                    else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Both forms are disposed here on every path, including early returns and
                // exceptions; the waiting form is never closed separately before this point.
                frm?.Dispose();
                frmW?.Dispose();

                // SetLayerStatus runs in the finally block, so the layer display is refreshed even
                // when the settings check or the warning stops the command.
                SetLayerStatus();
            }
        }
        #endregion
    }
}
