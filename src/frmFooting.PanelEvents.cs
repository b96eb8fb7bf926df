/*
 * Handles the events dp raises for the footing input form: picks on lines, polylines, polygons,
 * strings and general selections, the end of trimming and measuring, and the moments before
 * points, lines, polygons or strings are added. Many edit paths follow one order: read the hit
 * object by e.Index, show a modal dialog, push an undo snapshot to m_Urm, change the drawing,
 * redraw the diameter and length annotations, then clear the opposite history stack. The move and
 * copy dialogs all share m_PrevX and m_PrevY, so the last accepted offset is offered again in any
 * handler. The ttxAngle text rotates line and polyline offsets, and angle measuring writes into
 * it. The pick, trimming and measuring handlers show any exception in a warning box, and their
 * finally blocks dispose dialogs and clear dp's selection.
 */
using System;
using System.Windows.Forms;
using SYRALIO;
using Microsoft.VisualBasic;

namespace RebarFactory
{
    /// <summary>
    /// 基礎入力クラス
    /// </summary>
    public partial class frmFooting : Form
    {
        #region イベント

        /// <summary>
        /// Runs when a line is picked. It widens the pick to the group m_Rbf.CollectBlocks gathers
        /// from the clicked line, makes that group dp's selection and then acts by dp.Mode. The
        /// selection is cleared again in finally, so it only lives for this one event.
        /// </summary>
        private void dp_LineSelected(object sender, ObjectSelectedEventArgs e)
        {
            // Declared outside try so finally can dispose whichever dialog the chosen mode
            // created; both stay null for LineRemove.
            frmBar frmBar = null;
            frmDistance frmDistance = null;
            try
            {
                // ｵﾌﾞｼﾞｪｸﾄを判定
                LineObject line = dp.Lines[e.Index];
                UndoRedo u = null;

                // 同じ鉄筋径の連続したｵﾌﾞｼﾞｪｸﾄ配列を取得する
                System.Collections.ArrayList aryObject = new System.Collections.ArrayList();
                // The clicked line goes in first, so it is in the group even if CollectBlocks adds
                // nothing; aryObject.Count == 1 later means only the clicked line was found.
                aryObject.Add(line);
                m_Rbf.CollectBlocks(aryObject, dp, line);

                // Drops any earlier selection so move, copy and remove below act on this group
                // alone.
                dp.ClearSelectedObject();

                // Items that are neither LineObject nor ArcObject stay in aryObject but never join
                // the selection.
                for (int i = 0; i < aryObject.Count; i++)
                {
                    LineObject ln = aryObject[i] as LineObject;
                    ArcObject ac = aryObject[i] as ArcObject;
                    if (ln != null) dp.SelectedLines.Add(ln);
                    else if (ac != null) dp.SelectedArcs.Add(ac);
                }

                switch (dp.Mode)
                {
                    case ModeEnum.SelectedLineOut:      // 範囲で抜き出した線

                        // In any other m_Mode this case does nothing but the cleanup in finally.
                        if (m_Mode == SelectedModeEnum.Stirrup || m_Mode == SelectedModeEnum.BaseBar)
                        {
                            frmBar = new frmBar();
                            frmBar.Prompt = "鉄筋径・長さを設定して下さい。";
                            frmBar.LengthEnabled = true;
                            frmBar.NoWeldEnabled = false;

                            // 鉄筋径を設定
                            if (line.Info.ContainsKey("Diameter")) frmBar.Diameter = line.Info["Diameter"].ToString();

                            // 長さを設定　1線選択されている場合は、その線の長さを、複数線が選択されている場合はそれらの長さの合計を長さに設定する
                            if (aryObject.Count == 1)
                            {
                                // A lone line offers its own Length; for example a line whose
                                // Length is 1200 opens the dialog at 1200.
                                if (line.Info.ContainsKey("Length")) frmBar.Length = Convert.ToSingle(line.Info["Length"]);
                            }
                            else
                            {
                                // For a group a stored TotalLength wins, and only without one is
                                // the figure computed from the collected objects by
                                // GetTotalLength.
                                if (line.Info.ContainsKey("TotalLength")) frmBar.Length = Convert.ToSingle(line.Info["TotalLength"]);
                                else frmBar.Length = GetTotalLength(aryObject);
                            }

                            // Modal; frmBar.Cancel tells whether the user confirmed.
                            frmBar.ShowDialog();

                            if (!frmBar.Cancel)
                            {
                                // The snapshot is pushed before any Info is changed, so it holds
                                // the state from before this edit.
                                u = new UndoRedo(dp.Name, "FileName");
                                m_Urm.PushUndo(u, dp);

                                for(int i = 0; i < aryObject.Count;i++)
                                {
                                    LineObject ln = aryObject[i] as LineObject;
                                    ArcObject ac = aryObject[i] as ArcObject;

                                    if (ln != null)
                                    {
                                        ln.Info.Set("Diameter", frmBar.Diameter);
                                        // The key written mirrors the one read above: a lone line
                                        // stores Length and a line in a group stores TotalLength,
                                        // so the next pick of the same group finds its total
                                        // again.
                                        if (aryObject.Count == 1) ln.Info.Set("Length", frmBar.Length);
                                        else ln.Info.Set("TotalLength", frmBar.Length);
                                        // Every member gets the width Rbf.Dstp whatever diameter
                                        // was chosen, whereas the polyline handlers derive width
                                        // from the diameter.
                                        ln.Width = Rbf.Dstp;

                                        // Colour follows the layer name; objects on layers other
                                        // than Stirrup and BaseBar keep their colour.
                                        if (ln.Layer == LayerEnum.Stirrup.ToString()) ln.Color = System.Drawing.Color.Blue;
                                        else if (ln.Layer == LayerEnum.BaseBar.ToString()) ln.Color = System.Drawing.Color.Green;
                                    }
                                    else if(ac != null)
                                    {
                                        ac.Info.Set("Diameter", frmBar.Diameter);
                                        // An arc can only reach this point as part of a group,
                                        // since the first item is always the clicked line, so it
                                        // always takes TotalLength.
                                        ac.Info.Set("TotalLength", frmBar.Length);
                                        ac.Width = Rbf.Dstp;

                                        if (ac.Layer == LayerEnum.Stirrup.ToString()) ac.Color = System.Drawing.Color.Blue;
                                        else if (ac.Layer == LayerEnum.BaseBar.ToString()) ac.Color = System.Drawing.Color.Green;
                                    }
                                }

                                // 鉄筋径を再作図
                                DrawDiameter(line);

                                // After a new edit is recorded, the redo stack is dropped if the
                                // last action was an undo, and the undo stack if it was a redo.
                                if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                                else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                            }
                        }

                        break;
                    // Acts on the whole collected group, because that group is dp's selection at
                    // this point.
                    case ModeEnum.LineMove:     // 移動

                        frmDistance = new frmDistance();
                        frmDistance.Text = Application.ProductName + "－移動";
                        frmDistance.Prompt = "移動距離を入力して下さい。";
                        // Prefills the last accepted offset, shared with every other move and copy
                        // dialog in this form.
                        frmDistance.X = m_PrevX;
                        frmDistance.Y = m_PrevY;
                        frmDistance.ShowDialog();

                        if (!frmDistance.Cancel)
                        {
                            float distX = frmDistance.X;
                            float distY = frmDistance.Y;

                            // 入力値が０の場合はｷｬﾝｾﾙ
                            if (distX == 0 && distY == 0) return;

                            // A zero offset has already returned without pushing undo or setting
                            // e.Cancel, though finally still runs. The offset is stored before
                            // rotation, so the next dialog shows it as typed, not as rotated.
                            m_PrevX = distX;
                            m_PrevY = distY;

                            // 角度が指定されている場合は回転させる
                            if (Information.IsNumeric(ttxAngle.Text))
                            {
                                // Rotation needs ttxAngle to pass Information.IsNumeric and to be
                                // non-zero; blank or non-numeric text leaves the offset as typed.
                                float angle = Convert.ToSingle(ttxAngle.Text);
                                if (angle != 0)
                                {
                                    System.Drawing.PointF p = new System.Drawing.PointF(distX, distY);
                                    // Rotating about (0,0) turns the offset vector itself, so its
                                    // length is unchanged and only its direction follows the
                                    // angle.
                                    p = DrawingPanel.GetRotatedPoint(p, new System.Drawing.PointF(0, 0), angle);
                                    distX = p.X;
                                    distY = p.Y;
                                }
                            }

                            u = new UndoRedo(dp.Name, "FileName");
                            m_Urm.PushUndo(u, dp);

                            // The snapshot above is pushed first, then every selected line and arc
                            // is shifted by the same offset.
                            dp.MoveSelectedObjects(distX, distY);

                            // 鉄筋径を再作図
                            RedrawDiameter(line.Layer);

                            // 止筋・幅止筋の長さを再作図
                            RedrawLength(line.Layer);

                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();

                        }
                        else
                        {
                            // A cancelled dialog is reported back through e.Cancel; nothing was
                            // pushed to history.
                            e.Cancel = true;
                        }

                        break;
                    // Same steps as LineMove, but the selection is duplicated at the offset and
                    // the originals stay in place.
                    case ModeEnum.LineCopy:     // 複写

                        frmDistance = new frmDistance();
                        frmDistance.Text = Application.ProductName + "－複写";
                        frmDistance.Prompt = "複写距離を入力して下さい。";
                        frmDistance.X = m_PrevX;
                        frmDistance.Y = m_PrevY;
                        frmDistance.ShowDialog();

                        if (!frmDistance.Cancel)
                        {
                            float distX = frmDistance.X;
                            float distY = frmDistance.Y;

                            // 入力値が０の場合はｷｬﾝｾﾙ
                            if (distX == 0 && distY == 0) return;

                            // As with move, the unrotated offset is remembered for the next
                            // dialog.
                            m_PrevX = distX;
                            m_PrevY = distY;

                            // 角度が指定されている場合は回転させる
                            if (Information.IsNumeric(ttxAngle.Text))
                            {
                                float angle = Convert.ToSingle(ttxAngle.Text);
                                if (angle != 0)
                                {
                                    System.Drawing.PointF p = new System.Drawing.PointF(distX, distY);
                                    p = DrawingPanel.GetRotatedPoint(p, new System.Drawing.PointF(0, 0), angle);
                                    distX = p.X;
                                    distY = p.Y;
                                }
                            }

                            u = new UndoRedo(dp.Name, "FileName");
                            m_Urm.PushUndo(u, dp);

                            // The copies are placed at the rotated offset; the redraws below then
                            // use the clicked line's layer.
                            dp.CopySelectedObjects(distX, distY);

                            // 鉄筋径を再作図
                            RedrawDiameter(line.Layer);

                            // 止筋・幅止筋の長さを再作図
                            RedrawLength(line.Layer);

                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();

                        }
                        else
                        {
                            e.Cancel = true;
                        }

                        break;
                    // No confirmation is asked here, unlike ModeEnum.Remove in dp_ObjectSelected,
                    // and the whole collected group is removed.
                    case ModeEnum.LineRemove:      // 削除

                        u = new UndoRedo(dp.Name, "FileName");
                        m_Urm.PushUndo(u, dp);

                        // After removal, line still refers to the removed object, but only its
                        // Layer is read for the redraws.
                        dp.RemoveSelectedObject();

                        // 鉄筋径を再作図
                        RedrawDiameter(line.Layer);

                        // 止筋・幅止筋の長さを再作図
                        RedrawLength(line.Layer);

                        if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                        else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();

                        break;
                }
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (frmBar != null) frmBar.Dispose();
                if (frmDistance != null) frmDistance.Dispose();

                // Runs on every path, including the zero-offset return, so no selection outlives
                // this event.
                dp.ClearSelectedObject();
                SetLayerStatus();
            }
        }

        /// <summary>
        /// Runs after a polyline is drawn. The dialog starts at the polyline's total length;
        /// confirming stores diameter and length, sets the width and draws the diameter, length and
        /// angle annotations, while cancelling removes the polyline so no unlabelled one remains.
        /// The angle redraw uses the form's m_Layer rather than the polyline's own layer.
        /// </summary>
        private void dp_PolylineDrawn(object sender, ObjectDrawnEventArgs e)
        {
            frmBar frmBar = null;
            try
            {
                // ﾎﾟﾘﾗｲﾝのｵﾌﾞｼﾞｪｸﾄを判定
                PolylineObject poly = dp.Polylines[e.Index];
                // The new polyline is selected while the dialog is open; finally clears it again.
                dp.SelectedPolylines.Add(poly);

                frmBar = new frmBar();
                frmBar.Prompt = "鉄筋径・長さを設定して下さい。";
                frmBar.LengthEnabled = true;
                frmBar.NoWeldEnabled = false;

                // 全体の長さを設定
                frmBar.Length = poly.GetTotalLength();

                // Nothing is pushed to m_Urm in this handler.
                frmBar.ShowDialog();

                if (!frmBar.Cancel)
                {
                    poly.Info.Set("Diameter", frmBar.Diameter);
                    poly.Info.Set("Length", frmBar.Length);

                    // Substring(1) drops the first character of the diameter text and parses the
                    // rest, so one prefix character followed by 25 gives 25. Text of any other
                    // shape makes Convert.ToSingle throw; the catch shows the message, and the
                    // Info values set just above are kept.
                    float settei = Convert.ToSingle(frmBar.Diameter.Substring(1));
                    // The parsed diameter goes through dp.ConvertToUcs, and the result becomes the
                    // drawn width, so width tracks the chosen diameter.
                    poly.Width = (float)dp.ConvertToUcs(settei);

                    // 鉄筋径を作図
                    DrawDiameter(poly);

                    // 指定箇所の長さを作図
                    DrawLength(poly);

                    // 角度を表示
                    DrawPolylineAngle(m_Layer);
                }
                else
                {
                    // A cancelled dialog discards the freshly drawn polyline altogether.
                    dp.Polylines.Remove(poly);
                }

            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (frmBar != null) frmBar.Dispose();
                dp.ClearSelectedObject();
                SetLayerStatus();
            }
        }

        /// <summary>
        /// Runs when a polyline is picked and acts by dp.Mode: edit diameter and length, move, copy
        /// or remove. Unlike the line handler it works on the single picked polyline through
        /// dp.Polylines rather than on a selection, and redraws the annotations of that polyline's
        /// layer.
        /// </summary>
        private void dp_PolylineSelected(object sender, ObjectSelectedEventArgs e)
        {
            frmBar frmBar = null;
            frmDistance frmDistance = null;
            try
            {
                // ﾎﾟﾘﾗｲﾝのｵﾌﾞｼﾞｪｸﾄを判定
                PolylineObject poly = dp.Polylines[e.Index];

                switch (dp.Mode)
                {
                    // Diameter and length are prefilled only when present in Info; otherwise the
                    // dialog keeps its own defaults.
                    case ModeEnum.SelectedPolylineOut:     // ポリラインで囲んだ鉄筋識別線２

                        frmBar = new frmBar();
                        frmBar.Prompt = "鉄筋径・長さを設定して下さい。";
                        frmBar.LengthEnabled = true;
                        frmBar.NoWeldEnabled = false;

                        // 鉄筋径を設定
                        if (poly.Info.ContainsKey("Diameter")) frmBar.Diameter = poly.Info["Diameter"].ToString();

                        // 長さを設定
                        if (poly.Info.ContainsKey("Length")) frmBar.Length = Convert.ToSingle(poly.Info["Length"]);

                        frmBar.ShowDialog();

                        if (!frmBar.Cancel)
                        {
                            poly.Info.Set("Diameter", frmBar.Diameter);
                            poly.Info.Set("Length", frmBar.Length);

                            // Same parsing as in dp_PolylineDrawn: the first character is dropped
                            // and the rest becomes the width after dp.ConvertToUcs.
                            float settei = Convert.ToSingle(frmBar.Diameter.Substring(1));
                            poly.Width = (float)dp.ConvertToUcs(settei);

                            // 鉄筋径を作図
                            DrawDiameter(poly);
                        }

                        break;
                    case ModeEnum.PolylineMove:     // 移動

                        frmDistance = new frmDistance();
                        frmDistance.Text = Application.ProductName + "－移動";
                        frmDistance.Prompt = "移動距離を入力して下さい。";
                        frmDistance.X = m_PrevX;
                        frmDistance.Y = m_PrevY;
                        frmDistance.ShowDialog();

                        if (!frmDistance.Cancel)
                        {
                            float distX = frmDistance.X;
                            float distY = frmDistance.Y;

                            // 入力値が0の場合はｷｬﾝｾﾙ
                            if (distX == 0 && distY == 0) return;

                            // As with lines, the offset is stored before rotation by ttxAngle.
                            m_PrevX = distX;
                            m_PrevY = distY;

                            // 角度が指定されている場合は回転させる
                            if (Information.IsNumeric(ttxAngle.Text))
                            {
                                float angle = Convert.ToSingle(ttxAngle.Text);
                                if (angle != 0)
                                {
                                    System.Drawing.PointF p = new System.Drawing.PointF(distX, distY);
                                    p = DrawingPanel.GetRotatedPoint(p, new System.Drawing.PointF(0, 0), angle);
                                    distX = p.X;
                                    distY = p.Y;
                                }
                            }

                            // Only this polyline moves; the diameter, length and angle annotations
                            // of its layer are then rebuilt.
                            dp.Polylines.Move(poly, distX, distY);

                            // 鉄筋径を再作図
                            RedrawDiameter(poly.Layer);

                            // 止筋・幅止筋の長さを再作図
                            RedrawLength(poly.Layer);

                            // ﾎﾟﾘﾗｲﾝの角度を更新
                            DrawPolylineAngle(poly.Layer);

                        }
                        else
                        {
                            // A cancelled dialog is reported back through e.Cancel.
                            e.Cancel = true;
                        }

                        break;
                    case ModeEnum.PolylineCopy:     // 複写

                        frmDistance = new frmDistance();
                        frmDistance.Text = Application.ProductName + "－複写";
                        frmDistance.Prompt = "複写距離を入力して下さい。";
                        frmDistance.X = m_PrevX;
                        frmDistance.Y = m_PrevY;
                        frmDistance.ShowDialog();

                        if (!frmDistance.Cancel)
                        {
                            float distX = frmDistance.X;
                            float distY = frmDistance.Y;

                            // 入力値が0の場合はｷｬﾝｾﾙ
                            if (distX == 0 && distY == 0) return;

                            m_PrevX = distX;
                            m_PrevY = distY;

                            // 角度が指定されている場合は回転させる
                            if (Information.IsNumeric(ttxAngle.Text))
                            {
                                float angle = Convert.ToSingle(ttxAngle.Text);
                                if (angle != 0)
                                {
                                    System.Drawing.PointF p = new System.Drawing.PointF(distX, distY);
                                    p = DrawingPanel.GetRotatedPoint(p, new System.Drawing.PointF(0, 0), angle);
                                    distX = p.X;
                                    distY = p.Y;
                                }
                            }

                            // The original polyline stays and a copy is placed at the offset.
                            dp.Polylines.Copy(poly, distX, distY);

                            // 鉄筋径を再作図
                            RedrawDiameter(poly.Layer);

                            // 止筋・幅止筋の長さを再作図
                            RedrawLength(poly.Layer);

                            // ﾎﾟﾘﾗｲﾝの角度を更新
                            DrawPolylineAngle(poly.Layer);

                        }else
                        {
                            e.Cancel = true;
                        }

                        break;
                    case ModeEnum.PolylineRemove:      // 削除

                        // Removal needs no dialog; poly.Layer is still read afterwards from the
                        // removed object for the redraws.
                        dp.Polylines.Remove(poly);

                        // 鉄筋径を再作図
                        RedrawDiameter(poly.Layer);

                        // 止筋・幅止筋の長さを再作図
                        RedrawLength(poly.Layer);

                        // ﾎﾟﾘﾗｲﾝの角度を更新
                        DrawPolylineAngle(poly.Layer);

                        break;
                }
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (frmBar != null) frmBar.Dispose();
                if (frmDistance != null) frmDistance.Dispose();

                dp.ClearSelectedObject();
                SetLayerStatus();
            }
        }

        /// <summary>
        /// Runs when a polygon is picked, and only SelectedPolygonOut acts: it saves a clone of the
        /// polygon collection and removes the polygon. Its finally clears the selection but, unlike
        /// the other pick handlers, does not call SetLayerStatus.
        /// </summary>
        private void dp_PolygonSelected(object sender, ObjectSelectedEventArgs e)
        {
            try
            {
                // ﾎﾟﾘｺﾞﾝのｵﾌﾞｼﾞｪｸﾄを判定
                PolygonObject poly = dp.Polygons[e.Index];

                switch (dp.Mode)
                {
                    case ModeEnum.SelectedPolygonOut:     // ポリゴンで囲んだ鉄筋識別線

                        // 変更前を保存
                        UndoRedo u = new UndoRedo(dp.Name, dp.Polygons.Clone());
                        // This snapshot form carries the cloned collection itself and passes null
                        // in place of dp.
                        m_Urm.PushUndo(u, null);

                        dp.Polygons.Remove(poly);

                        if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                        else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();

                        break;
                }
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                dp.ClearSelectedObject();
            }
        }

        /// <summary>
        /// Runs when a string is picked: InputCharacter edits it through frmText, StringBufferIn
        /// adds it to dp.StringBuffer, StringOut deletes it, and StringMoveOut does nothing here.
        /// </summary>
        private void dp_StringSelected(object sender, ObjectSelectedEventArgs e)
        {
            frmText frmText = null;
            try
            {
                UndoRedo u = null;

                switch (dp.Mode)
                {
                    case ModeEnum.InputCharacter:      // 文字挿入

                        frmText = new frmText(0);
                        frmText.Text = Application.ProductName + ":ﾃｷｽﾄ入力";
                        // Prefilled with the picked string's text, font and angle, so pressing OK
                        // unchanged rewrites the same values.
                        frmText.DrawingText = dp.Strings[e.Index].Text;
                        frmText.DrawingFont = dp.Strings[e.Index].Font;
                        frmText.DrawingAngle = dp.Strings[e.Index].Angle;

                        frmText.ShowDialog();

                        // Blank or whitespace-only text counts as a cancel: the string stays
                        // unchanged and e.Cancel is set.
                        if (!frmText.Cancel && frmText.DrawingText.Trim() != string.Empty)
                        {
                            // 変更前を保存
                            u = new UndoRedo(dp.Name, dp.Strings.Clone());
                            // The snapshot is taken only after the user confirmed, so a cancelled
                            // edit leaves no history entry.
                            m_Urm.PushUndo(u, null);

                            dp.Strings[e.Index].Text = frmText.DrawingText;
                            dp.Strings[e.Index].Font = frmText.DrawingFont;
                            dp.Strings[e.Index].Angle = frmText.DrawingAngle;

                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        }else
                        {
                            e.Cancel = true;
                        }
                        break;
                    case ModeEnum.StringBufferIn:       // 文字複数複写

                        // Bufferに登録
                        StringObject str = dp.Strings[e.Index];
                        // Adding to StringBuffer changes no drawn content, so no undo entry is
                        // pushed.
                        dp.StringBuffer.Add(str);

                        break;
                    // Accepted with no action; finally still clears the selection.
                    case ModeEnum.StringMoveOut:

                        break;

                    case ModeEnum.StringOut:      // 文字削除

                        // 変更前を保存
                        u = new UndoRedo(dp.Name, dp.Strings.Clone());
                        // The clone is pushed before removal, so it still holds the string about
                        // to be deleted.
                        m_Urm.PushUndo(u, null);

                        // 文字オブジェクトを削除
                        dp.Strings.Remove(e.Index);

                        if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                        else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        break;
                }
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (frmText != null) frmText.Dispose();
                dp.ClearSelectedObject();
            }
        }

        /// <summary>
        /// Runs on a general selection and acts on whatever dp already holds as selected, not on a
        /// group built here. It moves, copies, removes after confirmation, or stretches, then
        /// redraws the annotations with string.Empty in place of a layer name. Its finally also
        /// clears stretch points and refreshes dp.
        /// </summary>
        private void dp_ObjectSelected(object sender, ObjectSelectedEventArgs e)
        {
            frmDistance frmDistance = null;
            try
            {
                UndoRedo u = null;
                // new DialogResult() is the enum's zero value, DialogResult.None, so r only
                // becomes OK through the remove confirmation.
                DialogResult r = new DialogResult();

                switch (dp.Mode)
                {
                    case ModeEnum.Move:     // 移動

                        frmDistance = new frmDistance();
                        frmDistance.Text = Application.ProductName + "－移動";
                        frmDistance.Prompt = "移動距離を入力して下さい。";
                        frmDistance.X = m_PrevX;
                        frmDistance.Y = m_PrevY;
                        frmDistance.ShowDialog();

                        if (!frmDistance.Cancel)
                        {
                            float distX = frmDistance.X;
                            float distY = frmDistance.Y;

                            // 入力値が０の場合はｷｬﾝｾﾙ
                            if (distX == 0 && distY == 0) return;

                            // No ttxAngle rotation here, unlike the line and polyline handlers;
                            // the offset is applied as typed.
                            u = new UndoRedo(dp.Name, "FileName");
                            m_Urm.PushUndo(u, dp);

                            dp.MoveSelectedObjects(distX, distY);

                            // 鉄筋径を再作図
                            RedrawDiameter(string.Empty);

                            // 止筋・幅止筋の長さを再作図
                            RedrawLength(string.Empty);

                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();

                            // The offset is remembered only after the move succeeded; if
                            // MoveSelectedObjects throws, the catch skips this and the previous
                            // offset stays.
                            m_PrevX = distX;
                            m_PrevY = distY;
                        }
                        else
                        {
                            e.Cancel = true;
                        }

                        break;
                    case ModeEnum.Copy:     // 複写

                        frmDistance = new frmDistance();
                        frmDistance.Text = Application.ProductName + "－複写";
                        frmDistance.Prompt = "複写距離を入力して下さい。";
                        frmDistance.X = m_PrevX;
                        frmDistance.Y = m_PrevY;
                        frmDistance.ShowDialog();

                        if (!frmDistance.Cancel)
                        {
                            float distX = frmDistance.X;
                            float distY = frmDistance.Y;

                            // 入力値が０の場合はｷｬﾝｾﾙ
                            if (distX == 0 && distY == 0) return;

                            u = new UndoRedo(dp.Name, "FileName");
                            m_Urm.PushUndo(u, dp);

                            dp.CopySelectedObjects(distX, distY);

                            // 鉄筋径を再作図
                            RedrawDiameter(string.Empty);

                            // 止筋・幅止筋の長さを再作図
                            RedrawLength(string.Empty);

                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();

                            // Stored after the copy, same as for move.
                            m_PrevX = distX;
                            m_PrevY = distY;
                        }
                        else
                        {
                            e.Cancel = true;
                        }

                        break;

                    case ModeEnum.Remove:      // 削除

                        // Any answer other than OK sets e.Cancel and leaves both history and
                        // drawing untouched.
                        r = MessageBox.Show("選択したｵﾌﾞｼﾞｪｸﾄを削除します。よろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                        if(r == DialogResult.OK)
                        {
                            u = new UndoRedo(dp.Name, "FileName");
                            m_Urm.PushUndo(u, dp);

                            dp.RemoveSelectedObject();

                            // 鉄筋径を再作図
                            RedrawDiameter(string.Empty);

                            // 止筋・幅止筋の長さを再作図
                            RedrawLength(string.Empty);

                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        }
                        else
                        {
                            e.Cancel = true;
                        }

                        break;
                    case ModeEnum.Stretch:   // 移動ｽﾄﾚｯﾁ

                        // This dialog gets no title and no prefill from m_PrevX and m_PrevY, and
                        // its values are neither checked for zero nor kept for later dialogs.
                        frmDistance = new frmDistance();
                        frmDistance.Prompt = "ｽﾄﾚｯﾁ距離を入力して下さい。";
                        frmDistance.ShowDialog();

                        if (!frmDistance.Cancel)
                        {
                            u = new UndoRedo(dp.Name, "FileName");
                            m_Urm.PushUndo(u, dp);

                            dp.Stretch(frmDistance.X, frmDistance.Y, false);

                            // 鉄筋径を再作図
                            RedrawDiameter(string.Empty);

                            // 止筋・幅止筋の長さを再作図
                            RedrawLength(string.Empty);

                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        }
                        else
                        {
                            e.Cancel = true;
                        }

                        break;
                }
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (frmDistance != null) frmDistance.Dispose();
                dp.ClearSelectedObject();
                // Stretch points are cleared after every mode, and Refresh repaints once the
                // selection is gone.
                dp.ClearStretchPoints();
                dp.Refresh();
                SetLayerStatus();
            }
        }

        /// <summary>
        /// After trimming, the layer of e.Line1 decides which length annotations RedrawLength
        /// rebuilds; no undo entry is pushed here.
        /// </summary>
        private void dp_FinishTrimming(object sender, FinishTrimmingEventArgs e)
        {
            try
            {
                // 鉄筋籠の種別を判定
                string strLayer = e.Line1.Layer;

                // 幅止筋、限定筋、温度筋長さを作図
                RedrawLength(strLayer);
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void dp_FinishMeasuring(object sender, FinishMeasuringEventArgs e)
        {
            try
            {
                // The balloon tooltip and tm's 3000 start before the mode switch, so they run for
                // every mode, including AngleMeasure, which sets no tooltip.
                tip.IsBalloon = true;
                tm.Interval = 3000;
                tm.Start();

                // 小数点以下実数値判定
                float fract = e.Result - (int)e.Result;
                string format = "0.000";
                if (fract == 0) format = "0";

                switch (dp.Mode)
                {
                    case ModeEnum.TwoLineDist:    // 2線間距離

                        // A negative result is treated as the lines not being parallel, and the
                        // tooltip asks for parallel lines instead of giving a distance.
                        if (e.Result >= 0)
                            tip.SetToolTip(dp, "2線間距離 = " + e.Result.ToString(format) + " mm");
                        else
                            tip.SetToolTip(dp, "平行な2線を選択して下さい。");
                        break;

                    case ModeEnum.TowPoint:     // 2点間距離

                        tip.SetToolTip(dp, "2点間距離 = " + e.Result.ToString(format) + " mm");

                        break;
                    case ModeEnum.TwoLineAngle:   // 2線間角度

                        // opp is the supplementary angle: 60 shows 60°(120°), while 90 gives opp
                        // 90, equal to the result, so only 90° is shown.
                        float opp = 180 - e.Result;
                        if (opp != e.Result) tip.SetToolTip(dp, "2線間角度 = " + e.Result.ToString(format) + "°(" + opp.ToString(format) + "°)");
                        else tip.SetToolTip(dp, "2線間角度 = " + e.Result.ToString(format) + "°");

                        break;
                    case ModeEnum.AngleMeasure:     // 角度測定
                        
                        float f = e.Result;
                        // Results above 90 are shifted down by 360, so 270 becomes -90 and 135
                        // becomes -225, while 45 stays 45. The value is written to ttxAngle with
                        // five decimals, where the line and polyline move and copy handlers read
                        // it for rotation.
                        if (f > 90) f -= 360;
                        ttxAngle.Text = f.ToString("0.00000");
                        // Puts dp back in the mode saved in m_PrevMode, so each angle measurement
                        // is a one-shot step.
                        dp.Mode = m_PrevMode;
                        break;
                }
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Pushes a clone of the point collection just before dp adds points, so the state from
        /// before the add is on the undo stack. Unlike the edit handlers, these before-add handlers
        /// do not clear the opposite stack.
        /// </summary>
        private void dp_PointsBeforeAdd(object sender, EventArgs e)
        {
            // 変更前を保存
            UndoRedo u = new UndoRedo(dp.Name, dp.Points.Clone());
            m_Urm.PushUndo(u, null);
        }

        /// <summary>
        /// Lines use the FileName form with dp passed, the same form the line edit handlers push,
        /// rather than a cloned collection.
        /// </summary>
        private void dp_LinesBeforeAdd(object sender, EventArgs e)
        {
            // 変更前を保存
            UndoRedo u = new UndoRedo(dp.Name, "FileName");
            m_Urm.PushUndo(u, dp);
        }

        /// <summary>
        /// Same pattern as points: a clone of the polygon collection with null in place of dp.
        /// </summary>
        private void dp_PolygonsBeforeAdd(object sender, EventArgs e)
        {
            // 変更前を保存
            UndoRedo u = new UndoRedo(dp.Name, dp.Polygons.Clone());
            m_Urm.PushUndo(u, null);
        }

        /// <summary>
        /// The string collection is cloned the same way before strings are added.
        /// </summary>
        private void dp_StringsBeforeAdd(object sender, EventArgs e)
        {
            // 変更前を保存
            UndoRedo u = new UndoRedo(dp.Name, dp.Strings.Clone());
            m_Urm.PushUndo(u, null);
        }

        #endregion
    }
}
