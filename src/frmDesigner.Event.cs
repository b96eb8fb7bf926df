/*
 * Menu handlers on the designer form that rebuild joint points, expand block parts, lay out slab
 * bars and open summary windows. Every handler first calls Check and Warning. A non-empty Check
 * result is shown in a modeless message and ends the handler. A non-empty Warning result is shown
 * modally, and the user can cancel there. The three editing handlers push an undo snapshot of dp
 * before their first change. Once the edit completes, each clears the redo stack or the undo
 * stack, depending on the AfterUndo and AfterRedo flags. The summary handlers only open a modeless
 * frmSummary with a different EstimateEnum value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SYRALIO;
using Microsoft.VisualBasic;

namespace RebarFactory
{
    public partial class frmDesigner : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds every unlocked BeamJoint and BaseJoint point through a Joint instance. It then
        /// asks the user, unit by unit, to adjust the joints at both ends of each crank unit.
        /// Finally it warns when a "C" joint length exceeds the length of the unit it sits on. The
        /// settings chosen in frmLayoutJoint are stored back into m_Rbf only after all of this
        /// finishes without an exception.
        /// </summary>
        private void mnuAssignJoint_Click(object sender, EventArgs e)
        {
            // These are declared outside the try so the finally block can dispose whichever of
            // them were created, whether the handler returns early, completes or throws.
            frmLayoutJoint frm = null;
            frmCrankJoint frmCrankJoint = null;
            frmWaiting frmWaiting = null;
            Joint jn = null;

            try
            {
                // Check returns string.Empty when nothing is wrong; any other text blocks the
                // whole operation before dp is touched.
                string errmsg = this.Check();
                if (errmsg != string.Empty)
                {
                    Interaction.Beep();
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.Prompt = "設定に不備があります。";
                    frmMessage.Message = errmsg;
                    frmMessage.Owner = this;
                    // The message is shown modeless with this form as Owner, and the handler
                    // returns at once, so the user can read the list while editing the settings.
                    frmMessage.Show();
                    return;
                }
                // Warning findings do not block on their own; the user decides to continue or stop
                // in the modal dialog.
                errmsg = this.Warning();
                if (errmsg != string.Empty)
                {
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.ShowCancelButton = true;
                    frmMessage.Prompt = "下記項目を確認の上、続行する場合はOKﾎﾞﾀﾝをｸﾘｯｸして下さい。";
                    frmMessage.Message = errmsg;
                    // ShowDialog blocks until the dialog closes, so Cancel can be read right after
                    // it.
                    frmMessage.ShowDialog();
                    if (frmMessage.Cancel) { return; }
                }
                frm = new frmLayoutJoint();
                frm.MaxDistanceUsingSJ = this.m_Rbf.MaxDistanceUsingSJ;
                frm.MinCrank = this.m_Rbf.MinCrank;
                frm.ShowDialog();
                // Nothing is changed and no undo entry is pushed when the dialog is cancelled.
                if (!frm.Cancel)
                {
                    // The snapshot is taken before the first removal, so a single undo restores
                    // dp.Points as it was before this handler ran.
                    UndoRedo Reserve = new UndoRedo(dp.Name, "FileName");
                    this.m_Urm.PushUndo(Reserve, this.dp);

                    // The loop runs backwards because Remove shifts later items down. In a forward
                    // loop, removing index 3 would move the point at 4 into slot 3 while i
                    // advances to 4, skipping it.
                    for (int i = dp.Points.Count - 1; i >= 0; i--)
                    {
                        PointObject point = dp.Points[i];
                        if (point.Layer == LayerEnum.BeamJoint.ToString() || point.Layer == LayerEnum.BaseJoint.ToString())
                        {
                            // Locked joint points are neither removed nor renumbered here; the
                            // later Assign call works around them.
                            if (!point.Locked)
                            {
                                // The point's number is erased while the point is still in the
                                // collection, and only then is the point removed.
                                this.ErasePointNumber(point);
                                dp.Points.Remove(point);
                            }
                        }
                    }

                    // The waiting form is only handed to Assign here and is disposed in the
                    // finally block.
                    frmWaiting = new frmWaiting();
                    // The bar choices from frmLayoutJoint are copied onto the Joint instance
                    // before Assign runs, because Assign is the step that creates the new joint
                    // points in dp.
                    jn = new Joint(m_Rbf, dp);
                    jn.UpperMainBar = frm.UpperMainBar;
                    jn.LowerMainBar = frm.LowerMainBar;
                    jn.MidBar = frm.MidBar;
                    jn.TransmitBar = frm.TransmitBar;
                    jn.MaxDistanceUsingSJ = frm.MaxDistanceUsingSJ;
                    jn.Assign(frmWaiting);

                    // Crank units come from GetCrankUnit using the minimum crank value just
                    // entered. Their end points are looked up on the BeamJoint layer only, so
                    // BaseJoint points are never offered in frmCrankJoint.
                    List<LineObject> peninsularLines = this.GetCrankUnit(frm.MinCrank);
                    string[] layers = new string[] { LayerEnum.BeamJoint.ToString() };
                    for (int count = 0; count < peninsularLines.Count; count++)
                    {
                        LineObject peninsularLine = peninsularLines[count];
                        PointObject leftPoint = dp.Points.Search(layers, peninsularLine.Left);
                        PointObject rightPoint = dp.Points.Search(layers, peninsularLine.Right);
                        // A unit is skipped silently, with no dialog, unless both ends have a
                        // point and both points carry JointParts.
                        if (leftPoint != null && rightPoint != null)
                        {
                            if (leftPoint.Info.ContainsKey("JointParts") && rightPoint.Info.ContainsKey("JointParts"))
                            {
                                float unitLength = peninsularLine.GetLength();
                                this.tab.SelectedIndex = 1;
                                dp.SelectedPoints.Add(leftPoint);
                                dp.SelectedPoints.Add(rightPoint);
                                // The unit length is passed to the dialog, and the current
                                // JointParts of both ends prefill it.
                                frmCrankJoint = new frmCrankJoint(unitLength);
                                frmCrankJoint.LeftJoint = leftPoint.Info["JointParts"].ToString();
                                frmCrankJoint.RightJoint = rightPoint.Info["JointParts"].ToString();

                                // The dialog is placed at the top-right corner of dp's area,
                                // converted from form coordinates to screen coordinates.
                                frmCrankJoint.Location = this.PointToScreen(new Point(this.dp.Left + this.dp.Width - frmCrankJoint.Width, this.dp.Top));
                                frmCrankJoint.ShowDialog();
                                if (!frmCrankJoint.Cancel)
                                {
                                    // joinht stays empty unless a newly added rebar with symbol Z
                                    // or U is found. The left end sets it first, and the right end
                                    // only looks for its own when the left end found none. The
                                    // right end then reuses whatever value the left end set.
                                    string joinht = string.Empty;
                                    // 左端
                                    if (frmCrankJoint.LeftJoint != string.Empty)
                                    {
                                        // JointParts holds entries separated by '|', each entry
                                        // holding fields separated by ','; only the first field,
                                        // the rebar name, is used. For example, "p1,a|p2,b|p1,c"
                                        // yields belongs0 = [p1, p2], because duplicates are
                                        // skipped.
                                        List<string> belongs0 = new List<string>();
                                        List<string> reolaces0 = new List<string>();
                                        string[] parts = leftPoint.Info["JointParts"].ToString().Split('|');
                                        string[] reoinfolftArray = frmCrankJoint.LeftJoint.Split('|');
                                        for (int j = 0; j < parts.Length; j++)
                                        {
                                            string[] reoitemlft = parts[j].Split(',');
                                            if (!belongs0.Contains(reoitemlft[0])) { belongs0.Add(reoitemlft[0]); }
                                        }
                                        for (int j = 0; j < reoinfolftArray.Length; j++)
                                        {
                                            string[] reoitemlft = reoinfolftArray[j].Split(',');
                                            if (!reolaces0.Contains(reoitemlft[0])) { reolaces0.Add(reoitemlft[0]); }
                                        }
                                        // Only names chosen in the dialog that were not on the
                                        // point before are examined. The third character of the
                                        // name, Substring(2, 1), picks Z or U, and the first such
                                        // name ends the search. Names present in both lists never
                                        // set joinht.
                                        for (int j = 0; j < reolaces0.Count; j++)
                                        {
                                            string rebar = reolaces0[j];
                                            if (!belongs0.Contains(rebar))
                                            {
                                                string symbol = rebar.Substring(2, 1);
                                                if (symbol == "Z")
                                                {
                                                    joinht = "Z";
                                                    break;
                                                }
                                                else if (symbol == "U")
                                                {
                                                    joinht = "U";
                                                    break;
                                                }
                                            }
                                        }
                                        // JointParts is overwritten only after the comparison,
                                        // because the comparison needs the old value.
                                        leftPoint.Info.Set("JointParts", frmCrankJoint.LeftJoint);
                                        // Crank data is recorded only when a new Z or U rebar was
                                        // introduced at either end.
                                        if (joinht != string.Empty)
                                        {
                                            // CrankLength is the distance between the two end
                                            // points. CrankPoint stores the left point's
                                            // coordinates as "X,Y".
                                            float crank = DrawingPanel.GetDistanceFromPtoP(leftPoint.Point, rightPoint.Point);
                                            leftPoint.Info.Set("Symbol", frmCrankJoint.LeftCrankType.ToString());
                                            leftPoint.Info.Set("CrankLength", crank);
                                            leftPoint.Info.Set("CrankPoint", leftPoint.X.ToString() + "," + leftPoint.Y.ToString());
                                            // Each key of ReplacedList is replaced by its value
                                            // across the whole detail string, in key enumeration
                                            // order. A later key can therefore also match text
                                            // produced by an earlier replacement. An empty result
                                            // leaves the stored detail unchanged.
                                            if (leftPoint.Info.ContainsKey("JointDetail"))
                                            {
                                                string jointDetail = leftPoint.Info["JointDetail"].ToString();
                                                HashtableEx replaceList = frmCrankJoint.ReplacedList;
                                                foreach (string key in replaceList.Keys)
                                                {
                                                    jointDetail = jointDetail.Replace(key, replaceList[key].ToString());
                                                }
                                                if (jointDetail.Length > 0)
                                                {
                                                    leftPoint.Info.Set("JointDetail", jointDetail);
                                                }
                                            }
                                        }
                                        // IsSpecialJoint decides how the point is marked. A
                                        // special joint gets the IsSpecial flag and red colour;
                                        // otherwise the flag is removed and the point returns to
                                        // the standard joint colour.
                                        if (this.m_Rbf.IsSpecialJoint(frmCrankJoint.LeftJoint))
                                        {
                                            leftPoint.Info.Set("IsSpecial", true);
                                            leftPoint.Color = Color.Red;
                                        }
                                        else
                                        {
                                            leftPoint.Info.Remove("IsSpecial");
                                            leftPoint.Color = Rbf.ColorJoint;
                                        }
                                    }
                                    else
                                    {
                                        // Clearing the left joint in the dialog deletes the point
                                        // itself rather than leaving it with empty JointParts.
                                        dp.Points.Remove(leftPoint);
                                    }
                                    // 右端
                                    if (frmCrankJoint.RightJoint != string.Empty)
                                    {
                                        // The right end looks for Z or U only when the left end
                                        // found none. The search works the same way as on the
                                        // left.
                                        if (joinht == string.Empty)
                                        {
                                            List<string> belongs0 = new List<string>();
                                            List<string> reolaces0 = new List<string>();
                                            string[] parts = rightPoint.Info["JointParts"].ToString().Split('|');
                                            string[] reoinfolftArray = frmCrankJoint.RightJoint.Split('|');
                                            for (int j = 0; j < parts.Length; j++)
                                            {
                                                string[] reoitemlft = parts[j].Split(',');
                                                if (!belongs0.Contains(reoitemlft[0])) { belongs0.Add(reoitemlft[0]); }
                                            }
                                            for (int j = 0; j < reoinfolftArray.Length; j++)
                                            {
                                                string[] reoitemlft = reoinfolftArray[j].Split(',');
                                                if (!reolaces0.Contains(reoitemlft[0])) { reolaces0.Add(reoitemlft[0]); }
                                            }
                                            for (int j = 0; j < reolaces0.Count; j++)
                                            {
                                                string rebar = reolaces0[j];
                                                if (!belongs0.Contains(rebar))
                                                {
                                                    string symbol = rebar.Substring(2, 1);
                                                    if (symbol == "Z")
                                                    {
                                                        joinht = "Z";
                                                        break;
                                                    }
                                                    else if (symbol == "U")
                                                    {
                                                        joinht = "U";
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // As on the left, JointParts is replaced only after the
                                        // old value has been read for comparison.
                                        rightPoint.Info.Set("JointParts", frmCrankJoint.RightJoint);
                                        if (joinht != string.Empty)
                                        {
                                            float crank = DrawingPanel.GetDistanceFromPtoP(leftPoint.Point, rightPoint.Point);
                                            rightPoint.Info.Set("Symbol", frmCrankJoint.RightCrankType.ToString());
                                            rightPoint.Info.Set("CrankLength", crank);
                                            rightPoint.Info.Set("CrankPoint", leftPoint.X.ToString() + "," + leftPoint.Y.ToString());
                                            // Unlike the left end, the right end's detail is
                                            // filtered rather than rewritten. Only '|'-separated
                                            // detail entries that contain at least one rebar name
                                            // from the new RightJoint survive. For example, a
                                            // detail of "r1 x|r2 y|r3 z" with names [r1, r3]
                                            // becomes "r1 x|r3 z".
                                            if (rightPoint.Info.ContainsKey("JointDetail"))
                                            {
                                                List<string> belongs0 = new List<string>();
                                                string[] reoinfo0 = frmCrankJoint.RightJoint.Split('|');
                                                for (int j = 0; j < reoinfo0.Length; j++)
                                                {
                                                    string[] reolaces0item = reoinfo0[j].Split(',');
                                                    if (!belongs0.Contains(reolaces0item[0])) { belongs0.Add(reolaces0item[0]); }
                                                }

                                                string newDetail = string.Empty;
                                                string[] jointDetails = rightPoint.Info["JointDetail"].ToString().Split('|');
                                                for (int j = 0; j < jointDetails.Length; j++)
                                                {
                                                    for (int k = 0; k < belongs0.Count; k++)
                                                    {
                                                        if (jointDetails[j].Contains(belongs0[k]))
                                                        {
                                                            newDetail = newDetail + jointDetails[j] + "|";
                                                            break;
                                                        }
                                                    }
                                                }
                                                // The trailing '|' added after the last kept entry
                                                // is cut off. When no entry matched, the old detail
                                                // is left as it was.
                                                if (newDetail.Length > 0)
                                                {
                                                    newDetail = newDetail.Substring(0, newDetail.Length - 1);
                                                    rightPoint.Info.Set("JointDetail", newDetail);
                                                }
                                            }
                                        }
                                        if (this.m_Rbf.IsSpecialJoint(frmCrankJoint.RightJoint))
                                        {
                                            rightPoint.Info.Set("IsSpecial", true);
                                            rightPoint.Color = Color.Red;
                                        }
                                        else
                                        {
                                            rightPoint.Info.Remove("IsSpecial");
                                            rightPoint.Color = Rbf.ColorJoint;
                                        }
                                    }
                                    else
                                    {
                                        // An empty right joint from the dialog deletes the right
                                        // point, mirroring the left end.
                                        dp.Points.Remove(rightPoint);
                                    }
                                }
                                // The selection made for the dialog is cleared for every unit that
                                // reached the dialog, confirmed or cancelled.
                                dp.SelectedPoints.Clear();
                            }
                        }
                    }
                    // Numbering is reset once, after all removals and additions, so joint numbers
                    // follow the final set of points.
                    this.ResetPointNumber("継手筋");

                    // 継手長さがﾕﾆｯﾄ長さを超える場合は警告する
                    StringBuilder sbMessage = new StringBuilder();
                    List<LineObject> allpeninsularLines = this.GetPeninsularUnit();
                    string[] lineLayers = new string[] { LayerEnum.Beam.ToString(), LayerEnum.Integrated.ToString() };
                    for (int count = 0; count < allpeninsularLines.Count; count++)
                    {
                        LineObject peninsularLine = allpeninsularLines[count];
                        // Each end is tested for lines crossing it on the Beam or Integrated
                        // layers. Only one end is checked per unit: the left end if it has a
                        // crossing, otherwise the right end. A unit with no crossing at either end
                        // is not checked.
                        Lines lefts = dp.Lines.SearchCrossLines(lineLayers, peninsularLine, peninsularLine.Left, true);
                        Lines rights = dp.Lines.SearchCrossLines(lineLayers, peninsularLine, peninsularLine.Right, true);
                        if (lefts.Count > 0)
                        {
                            PointObject leftPoint = dp.Points.Search(layers, peninsularLine.Left);
                            if (leftPoint != null && leftPoint.Info.ContainsKey("JointParts"))
                            {
                                string[] reolaces = leftPoint.Info["JointParts"].ToString().Split('|');
                                for (int j = 0; j < reolaces.Length; j++)
                                {
                                    string[] reoitem = reolaces[j].Split(',');
                                    // Only entries with exactly two comma fields are considered.
                                    // The rebar name must contain '-', and the text from index 2
                                    // up to the dash is the symbol.
                                    if (reoitem.Length == 2)
                                    {
                                        string wiht = reoitem[0];
                                        int idx = wiht.IndexOf("-");
                                        if (idx != -1)
                                        {
                                            string symbol = wiht.Substring(2, idx - 2);
                                            if (symbol == "C")
                                            {
                                                string[] withtArray = wiht.Substring(idx + 1).Split('x');
                                                for (int k = 0; k < withtArray.Length; k++)
                                                {
                                                    float withtValue = Convert.ToSingle(withtArray[k]);
                                                    if (withtValue > peninsularLine.GetLength())
                                                    {
                                                        errmsg = string.Concat("継手番号", leftPoint.Name, "の継手長さがﾕﾆｯﾄ", peninsularLine.Name, "の長さを超えています。\r\n");
                                                        // The accumulated text is searched for this point's
                                                        // name prefix, so each joint point is reported at
                                                        // most once, even when several values or units
                                                        // exceed the length.
                                                        if (sbMessage.ToString().IndexOf(string.Concat("継手番号", leftPoint.Name, "の継手")) == -1)
                                                        {
                                                            sbMessage.Append(errmsg);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (rights.Count > 0)
                        {
                            // In this branch the variable leftPoint holds the point found at
                            // peninsularLine.Right. The checks that follow are the same as in the
                            // left-end branch.
                            PointObject leftPoint = dp.Points.Search(layers, peninsularLine.Right);
                            if (leftPoint != null && leftPoint.Info.ContainsKey("JointParts"))
                            {
                                string[] reolaces = leftPoint.Info["JointParts"].ToString().Split('|');
                                for (int j = 0; j < reolaces.Length; j++)
                                {
                                    string[] reoitem = reolaces[j].Split(',');
                                    if (reoitem.Length == 2)
                                    {
                                        string wiht = reoitem[0];
                                        int idx = wiht.IndexOf("-");
                                        if (idx != -1)
                                        {
                                            string symbol = wiht.Substring(2, idx - 2);
                                            if (symbol == "C")
                                            {
                                                string[] withtArray = wiht.Substring(idx + 1).Split('x');
                                                for (int k = 0; k < withtArray.Length; k++)
                                                {
                                                    float withtValue = Convert.ToSingle(withtArray[k]);
                                                    if (withtValue > peninsularLine.GetLength())
                                                    {
                                                        errmsg = string.Concat("継手番号", leftPoint.Name, "の継手長さがﾕﾆｯﾄ", peninsularLine.Name, "の長さを超えています。\r\n");
                                                        if (sbMessage.ToString().IndexOf(string.Concat("継手番号", leftPoint.Name, "の継手")) == -1)
                                                        {
                                                            sbMessage.Append(errmsg);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The length warning is informational and modeless; the joints it reports stay
                    // as assigned.
                    if (sbMessage.Length > 0)
                    {
                        Interaction.Beep();
                        frmMessage frmMessage = new frmMessage();
                        frmMessage.Prompt = "確認して下さい。";
                        frmMessage.Message = sbMessage.ToString();
                        frmMessage.Owner = this;
                        frmMessage.Show();
                    }
                    // The dialog values are stored only when everything above succeeded; an
                    // exception skips these lines and keeps the old settings.
                    this.m_Rbf.MaxDistanceUsingSJ = frm.MaxDistanceUsingSJ;
                    this.m_Rbf.MinCrank = frm.MinCrank;
                    // Which stack is cleared depends on the last undo-manager action. After an
                    // undo the redo stack is dropped; after a redo the undo stack is dropped; with
                    // neither flag set both stacks are kept.
                    if (this.m_Urm.AfterUndo) this.m_Urm.ClearRedoStack();
                    else if (this.m_Urm.AfterRedo) this.m_Urm.ClearUndoStack();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // This cleanup also runs on the early returns after Check and Warning.
                // SetLayerStatus is called on every exit path.
                if (frm != null) frm.Dispose();
                if (frmCrankJoint != null) frmCrankJoint.Dispose();
                if (frmWaiting != null) frmWaiting.Dispose();
                if (jn != null) jn.Dispose();
                this.SetLayerStatus();
            }
        }
        /// <summary>
        /// Copies the parts of each block placed on the BlockOther layer onto a point at the same
        /// position on the BeamOther or BaseOther layer. It updates an existing point there or adds
        /// a new one. The parts text comes from the job's setting file, looked up by the block name
        /// stored on the source point.
        /// </summary>
        private void mnuAssignBlockParts_Click(object sender, EventArgs e)
        {
            try
            {
                string errmsg = this.Check();
                if (errmsg != string.Empty)
                {
                    Interaction.Beep();
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.Prompt = "設定に不備があります。";
                    frmMessage.Message = errmsg;
                    frmMessage.Owner = this;
                    frmMessage.Show();
                    return;
                }
                errmsg = this.Warning();
                if (errmsg != string.Empty)
                {
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.ShowCancelButton = true;
                    frmMessage.Prompt = "下記項目を確認の上、続行する場合はOKﾎﾞﾀﾝをｸﾘｯｸして下さい。";
                    frmMessage.Message = errmsg;
                    frmMessage.ShowDialog();
                    if (frmMessage.Cancel) { return; }
                }
                // ﾕｰｻﾞｰﾁｪｯｸ
                DialogResult response = MessageBox.Show("外形ﾀﾌﾞに配置されている人通口部材・端部材を展開します。よろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (response == DialogResult.Cancel) { return; }
                // 元に戻すを登録
                UndoRedo Reserve = new UndoRedo(dp.Name, "FileName");
                // The undo snapshot is pushed after the confirmation and before the first change,
                // so cancelling leaves the undo stack untouched.
                this.m_Urm.PushUndo(Reserve, this.dp);

                // The file path is the job folder, a backslash, the setting file name and the
                // suffix ".Setting.xml"; a job folder "J" and setting "S" give "J\S.Setting.xml".
                string settingFile = this.m_Rbf.CurrentJobFolder + @"\" + this.m_Rbf.SettingFile + ".Setting.xml";
                // Count is read again on each pass. Points added inside the loop carry the
                // BeamOther or BaseOther layer, so the BlockOther test skips them wherever they
                // end up in the collection.
                for (int i = 0; i < dp.Points.Count; i++)
                {
                    if (dp.Points[i].Layer == LayerEnum.BlockOther.ToString())
                    {
                        PointObject point = dp.Points[i];
                        // A block point is expanded only when it has both BlockParts and Extract;
                        // points missing either are left alone.
                        if (point.Info.ContainsKey("BlockParts") && point.Info.ContainsKey("Extract"))
                        {
                            string blockname = point.Info["BlockParts"].ToString();
                            string blockType = point.Info["Extract"].ToString();
                            string blockParts = this.m_Rbf.GetBlockParts(settingFile, blockname);
                            string layer = LayerEnum.BeamOther.ToString();
                            // An Extract value of "ベース" targets the BaseOther layer; any other
                            // value falls back to BeamOther.
                            if (blockType == "ベース")
                            {
                                layer = LayerEnum.BaseOther.ToString();
                            }
                            // When GetBlockParts returns an empty string, the block is skipped and
                            // no target point is created or changed.
                            if (blockParts != string.Empty)
                            {
                                // A point already at the same position on the target layer is
                                // reused, so repeating the command does not add duplicates. If
                                // that point is locked, its OtherParts are kept unchanged.
                                PointObject pt = dp.Points.Search(new string[] { layer }, point.Point);
                                if (pt != null)
                                {
                                    if (!pt.Locked)
                                    {
                                        pt.Info.Set("OtherParts", blockParts);
                                    }
                                }
                                else
                                {
                                    // The clone starts from the block point. BlockParts and
                                    // Extract are removed so the new point does not itself look
                                    // like a block source. It gets a fresh number from
                                    // GetPointNumber and has that number drawn.
                                    PointObject otherPoint = point.Clone();
                                    otherPoint.Layer = layer;
                                    otherPoint.Color = Color.Green;
                                    otherPoint.Info.Set("OtherParts", blockParts);
                                    otherPoint.Info.Remove("BlockParts");
                                    otherPoint.Info.Remove("Extract");
                                    otherPoint.Name = this.GetPointNumber(otherPoint).ToString();
                                    dp.Points.Add(otherPoint);
                                    DrawPointNumber(otherPoint);
                                }
                            }
                        }
                    }
                }
                // Same undo and redo bookkeeping as in the joint handler; it is skipped when an
                // exception leaves the loop early.
                if (this.m_Urm.AfterUndo) this.m_Urm.ClearRedoStack();
                else if (this.m_Urm.AfterRedo) this.m_Urm.ClearUndoStack();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // The layer status is refreshed on every exit path, including the early returns
                // and a cancelled confirmation.
                this.SetLayerStatus();
            }
        }
        /// <summary>
        /// Lays out slab bars on every unlocked slab rectangle, in the directions chosen in
        /// frmLayoutSlabBar. Each rectangle's HAssign or VAssign value selects either the
        /// table-based or the maximum-based assignment.
        /// </summary>
        private void mnuAssignSlab_Click(object sender, EventArgs e)
        {
            frmLayoutSlabBar frm = null;
            frmWaiting frmWaiting = null;

            try
            {
                string errmsg = this.Check();
                if (errmsg != string.Empty)
                {
                    Interaction.Beep();
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.Prompt = "設定に不備があります。";
                    frmMessage.Message = errmsg;
                    frmMessage.Owner = this;
                    frmMessage.Show();
                    return;
                }
                errmsg = this.Warning();
                if (errmsg != string.Empty)
                {
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.ShowCancelButton = true;
                    frmMessage.Prompt = "下記項目を確認の上、続行する場合はOKﾎﾞﾀﾝをｸﾘｯｸして下さい。";
                    frmMessage.Message = errmsg;
                    frmMessage.ShowDialog();
                    if (frmMessage.Cancel) { return; }
                }
                // Only the direction choices of this dialog are read below; a cancel leaves dp and
                // the undo stack untouched.
                frm = new frmLayoutSlabBar();
                frm.ShowDialog();
                if (!frm.Cancel)
                {
                    UndoRedo Reserve = new UndoRedo(dp.Name, "FileName");
                    this.m_Urm.PushUndo(Reserve, this.dp);

                    // Progress runs from 0 to the rectangle count. The value is set to the index
                    // before each rectangle is processed, so the bar reaches Count - 1 on the last
                    // one, and the user cannot cancel.
                    frmWaiting = new frmWaiting();
                    frmWaiting.ShowCancelButton = false;
                    frmWaiting.PgbMin = 0;
                    frmWaiting.PgbMax = dp.Rectangles.Count;
                    frmWaiting.PgbValue = 0;
                    frmWaiting.Show();
                    frmWaiting.Refresh();

                    for (int i = 0; i < dp.Rectangles.Count; i++)
                    {
                        frmWaiting.PgbValue = i;
                        RectangleObject rectangle = dp.Rectangles[i];
                        // Locked rectangles are skipped in both directions.
                        if (!rectangle.Locked)
                        {
                            // Horizontal layout covers SlabArea and HSlabArea rectangles, and
                            // vertical layout covers SlabArea and VSlabArea. A SlabArea rectangle
                            // is therefore processed twice when both directions are chosen.
                            if (frm.LayoutHorizontal)
                            {
                                if (rectangle.Layer == LayerEnum.SlabArea.ToString() || rectangle.Layer == LayerEnum.HSlabArea.ToString())
                                {
                                    // Only the exact value "Table" selects table assignment; any
                                    // other HAssign value uses the maximum-based assignment. The
                                    // second argument true marks the horizontal direction.
                                    string hAssign = rectangle.Info["HAssign"].ToString();
                                    if (hAssign == "Table")
                                    {
                                        this.AssignSlabBarsByTable(rectangle, true, false);
                                    }
                                    else
                                    {
                                        this.AssignSlabBarsByMaximum(rectangle, true, false);
                                    }

                                }
                            }
                            if (frm.LayoutVertical)
                            {
                                if (rectangle.Layer == LayerEnum.SlabArea.ToString() || rectangle.Layer == LayerEnum.VSlabArea.ToString())
                                {
                                    // VAssign is read the same way as HAssign. The second argument
                                    // false marks the vertical direction.
                                    string vAssign = rectangle.Info["VAssign"].ToString();
                                    if (vAssign == "Table")
                                    {
                                        this.AssignSlabBarsByTable(rectangle, false, false);
                                    }
                                    else
                                    {
                                        this.AssignSlabBarsByMaximum(rectangle, false, false);
                                    }
                                }
                            }
                        }
                    }
                    // The undo bookkeeping runs only after every rectangle has been processed.
                    if (this.m_Urm.AfterUndo) this.m_Urm.ClearRedoStack();
                    else if (this.m_Urm.AfterRedo) this.m_Urm.ClearUndoStack();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Both forms are disposed here, so the progress window closes even when an
                // assignment throws.
                if (frmWaiting != null) frmWaiting.Dispose();
                if (frm != null) frm.Dispose();
                this.SetLayerStatus();
            }
        }
        /// <summary>
        /// Opens a modeless summary of all estimates for dp, after the same Check and Warning gate
        /// as the editing handlers. It makes no changes and pushes no undo entry.
        /// </summary>
        private void mnuSumAll_Click(object sender, EventArgs e)
        {
            try
            {
                string errmsg = this.Check();
                if (errmsg != string.Empty)
                {
                    Interaction.Beep();
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.Prompt = "設定に不備があります。";
                    frmMessage.Message = errmsg;
                    frmMessage.Owner = this;
                    frmMessage.Show();
                    return;
                }
                errmsg = this.Warning();
                if (errmsg != string.Empty)
                {
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.ShowCancelButton = true;
                    frmMessage.Prompt = "下記項目を確認の上、続行する場合はOKﾎﾞﾀﾝをｸﾘｯｸして下さい。";
                    frmMessage.Message = errmsg;
                    frmMessage.ShowDialog();
                    if (frmMessage.Cancel) { return; }
                }
                // The wait cursor covers only the construction and display of frmSummary; the
                // finally block restores the default cursor as soon as Show returns.
                this.Cursor = Cursors.WaitCursor;
                // EstimateEnum.All selects what frmSummary totals. m_FileName is passed along with
                // m_Rbf and dp.
                frmSummary frmSummary = new frmSummary(this.m_Rbf, this.dp, EstimateEnum.All, this.m_FileName);
                frmSummary.Owner = this;
                // The summary is placed at the top-right corner of dp's area in screen
                // coordinates, the same placement the crank dialog uses.
                frmSummary.Location = this.PointToScreen(new Point(this.dp.Left + this.dp.Width - frmSummary.Width, this.dp.Top));
                frmSummary.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Same flow as mnuSumAll_Click, but frmSummary is opened with EstimateEnum.Unit.
        /// </summary>
        private void mnuSumUnit_Click(object sender, EventArgs e)
        {
            try
            {
                string errmsg = this.Check();
                if (errmsg != string.Empty)
                {
                    Interaction.Beep();
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.Prompt = "設定に不備があります。";
                    frmMessage.Message = errmsg;
                    frmMessage.Owner = this;
                    frmMessage.Show();
                    return;
                }
                errmsg = this.Warning();
                if (errmsg != string.Empty)
                {
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.ShowCancelButton = true;
                    frmMessage.Prompt = "下記項目を確認の上、続行する場合はOKﾎﾞﾀﾝをｸﾘｯｸして下さい。";
                    frmMessage.Message = errmsg;
                    frmMessage.ShowDialog();
                    if (frmMessage.Cancel) { return; }
                }
                this.Cursor = Cursors.WaitCursor;
                // Only the EstimateEnum argument differs from the other summary handlers.
                frmSummary frmSummary = new frmSummary(this.m_Rbf, this.dp, EstimateEnum.Unit, this.m_FileName);
                frmSummary.Owner = this;
                frmSummary.Location = this.PointToScreen(new Point(this.dp.Left + this.dp.Width - frmSummary.Width, this.dp.Top));
                frmSummary.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Same flow as the other summary handlers, opening frmSummary with EstimateEnum.UnitParts.
        /// </summary>
        private void mnuSumUnitParts_Click(object sender, EventArgs e)
        {
            try
            {
                string errmsg = this.Check();
                if (errmsg != string.Empty)
                {
                    Interaction.Beep();
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.Prompt = "設定に不備があります。";
                    frmMessage.Message = errmsg;
                    frmMessage.Owner = this;
                    frmMessage.Show();
                    return;
                }
                errmsg = this.Warning();
                if (errmsg != string.Empty)
                {
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.ShowCancelButton = true;
                    frmMessage.Prompt = "下記項目を確認の上、続行する場合はOKﾎﾞﾀﾝをｸﾘｯｸして下さい。";
                    frmMessage.Message = errmsg;
                    frmMessage.ShowDialog();
                    if (frmMessage.Cancel) { return; }
                }
                this.Cursor = Cursors.WaitCursor;
                frmSummary frmSummary = new frmSummary(this.m_Rbf, this.dp, EstimateEnum.UnitParts, this.m_FileName);
                frmSummary.Owner = this;
                frmSummary.Location = this.PointToScreen(new Point(this.dp.Left + this.dp.Width - frmSummary.Width, this.dp.Top));
                frmSummary.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Same flow as the other summary handlers, opening frmSummary with EstimateEnum.Joint.
        /// </summary>
        private void mnuSumJoint_Click(object sender, EventArgs e)
        {
            try
            {
                string errmsg = this.Check();
                if (errmsg != string.Empty)
                {
                    Interaction.Beep();
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.Prompt = "設定に不備があります。";
                    frmMessage.Message = errmsg;
                    frmMessage.Owner = this;
                    frmMessage.Show();
                    return;
                }
                errmsg = this.Warning();
                if (errmsg != string.Empty)
                {
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.ShowCancelButton = true;
                    frmMessage.Prompt = "下記項目を確認の上、続行する場合はOKﾎﾞﾀﾝをｸﾘｯｸして下さい。";
                    frmMessage.Message = errmsg;
                    frmMessage.ShowDialog();
                    if (frmMessage.Cancel) { return; }
                }
                this.Cursor = Cursors.WaitCursor;
                frmSummary frmSummary = new frmSummary(this.m_Rbf, this.dp, EstimateEnum.Joint, this.m_FileName);
                frmSummary.Owner = this;
                frmSummary.Location = this.PointToScreen(new Point(this.dp.Left + this.dp.Width - frmSummary.Width, this.dp.Top));
                frmSummary.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Same flow as the other summary handlers, opening frmSummary with
        /// EstimateEnum.BlockParts.
        /// </summary>
        private void mnuSumBlockParts_Click(object sender, EventArgs e)
        {
            try
            {
                string errmsg = this.Check();
                if (errmsg != string.Empty)
                {
                    Interaction.Beep();
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.Prompt = "設定に不備があります。";
                    frmMessage.Message = errmsg;
                    frmMessage.Owner = this;
                    frmMessage.Show();
                    return;
                }
                errmsg = this.Warning();
                if (errmsg != string.Empty)
                {
                    frmMessage frmMessage = new frmMessage();
                    frmMessage.ShowCancelButton = true;
                    frmMessage.Prompt = "下記項目を確認の上、続行する場合はOKﾎﾞﾀﾝをｸﾘｯｸして下さい。";
                    frmMessage.Message = errmsg;
                    frmMessage.ShowDialog();
                    if (frmMessage.Cancel) { return; }
                }
                this.Cursor = Cursors.WaitCursor;
                frmSummary frmSummary = new frmSummary(this.m_Rbf, this.dp, EstimateEnum.BlockParts, this.m_FileName);
                frmSummary.Owner = this;
                frmSummary.Location = this.PointToScreen(new Point(this.dp.Left + this.dp.Width - frmSummary.Width, this.dp.Top));
                // Show returns right away, so the summary stays open alongside the designer while
                // the finally block resets the cursor.
                frmSummary.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
