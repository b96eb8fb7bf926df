/*
 * Event handlers for the designer form's menus and its drawing panel dp. Menu handlers check the
 * data before opening summary windows, refuse to open print windows while dp has unsaved changes,
 * set dp's measuring mode and open help windows. Two clicks on dp line a loaded background image
 * up with two known image points and store that fit in m_Rbf, and dp_Resize rescales the image
 * from the stored fit. The base-line and point handlers run modal dialogs and push a clone of
 * dp.BaseLines onto m_Urm before each change. After a kept edit they clear the redo or undo stack,
 * depending on m_Urm.AfterUndo or AfterRedo. m_PrevX and m_PrevY carry the last offset entered
 * into the next dialog as its default.
 */
using SYRALIO;
using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Drawing.Text;
using System.Xml.Linq;

using Path = System.IO.Path;

namespace RebarFactory
{
    public partial class frmDesigner : Form
    {
        /// <summary>
        /// Opens the Hokyo summary only after two checks. A non-empty string from Check() blocks
        /// it: a beep and a message, then return. A non-empty string from Warning() lets the user
        /// go on with OK or stop with Cancel. Any string other than empty counts as a finding.
        /// mnuSumSlab_Click repeats these steps for Slab, so change both together.
        /// </summary>
        private void mnuSumHokyo_Click(object sender, EventArgs e)
        {
            try
            {
                // The error message is shown with Show, not ShowDialog, so it stays open beside
                // the form while the method returns at once.
                string strMessage = Check();
                if (strMessage != string.Empty)
                {
                    Interaction.Beep();
                    frmMessage frm = new frmMessage();
                    frm.Prompt = "設定に不備があります。";
                    frm.Message = strMessage;
                    frm.Owner = this;
                    frm.Show();
                    return;
                }
                // Warning() runs only when Check() found nothing. ShowDialog blocks, so frm.Cancel
                // holds the user's choice when it is read.
                strMessage = Warning();
                if (strMessage != string.Empty)
                {
                    frmMessage frm = new frmMessage();
                    frm.ShowCancelButton = true;
                    frm.Prompt = "下記項目を確認の上、続行する場合はOKﾎﾞﾀﾝをｸﾘｯｸして下さい。";
                    frm.Message = strMessage;
                    frm.ShowDialog();
                    if (frm.Cancel) return;
                }
                // The wait cursor is set only once both checks pass. The finally block restores
                // Default on every exit, including the early returns and exceptions.
                this.Cursor = Cursors.WaitCursor;
                frmSummary frmSummary = new frmSummary(m_Rbf, dp, EstimateEnum.Hokyo, m_FileName);
                frmSummary.Owner = this;
                // Aligns the summary's right edge with dp's right edge and its top with dp.Top.
                // The point is in this form's client coordinates, so PointToScreen converts it.
                // For example, dp.Left 200, dp.Width 800 and a summary width 300 give client X
                // 700.
                frmSummary.Location = PointToScreen(new System.Drawing.Point(dp.Left + dp.Width - frmSummary.Width, dp.Top));
                frmSummary.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same steps as mnuSumHokyo_Click; only EstimateEnum.Slab differs.
        /// </summary>
        private void mnuSumSlab_Click(object sender, EventArgs e)
        {
            try
            {
                string strMessage = Check();
                if (strMessage != string.Empty)
                {
                    Interaction.Beep();
                    frmMessage frm = new frmMessage();
                    frm.Prompt = "設定に不備があります。";
                    frm.Message = strMessage;
                    frm.Owner = this;
                    frm.Show();
                    return;
                }
                strMessage = Warning();
                if (strMessage != string.Empty)
                {
                    frmMessage frm = new frmMessage();
                    frm.ShowCancelButton = true;
                    frm.Prompt = "下記項目を確認の上、続行する場合はOKﾎﾞﾀﾝをｸﾘｯｸして下さい。";
                    frm.Message = strMessage;
                    frm.ShowDialog();
                    if (frm.Cancel) return;
                }
                this.Cursor = Cursors.WaitCursor;
                frmSummary frmSummary = new frmSummary(m_Rbf, dp, EstimateEnum.Slab, m_FileName);
                frmSummary.Owner = this;
                frmSummary.Location = PointToScreen(new System.Drawing.Point(dp.Left + dp.Width - frmSummary.Width, dp.Top));
                frmSummary.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Refuses while dp.Changed is set and asks the user to save first. Otherwise it opens a
        /// non-modal frmPrint with false as the fourth argument and the state of chkImage.
        /// </summary>
        private void mnuConstructionDrawing_Click(object sender, EventArgs e)
        {
            try
            {
                if (dp.Changed)
                {
                    MessageBox.Show("ﾃﾞｰﾀは変更されています。保存して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                frmPrint frm = new frmPrint(m_Rbf, dp, m_FileName, false, chkImage.Checked);
                frm.Owner = this;
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The same as mnuConstructionDrawing_Click except that frmPrint gets true as its fourth
        /// argument.
        /// </summary>
        private void mnuProductsDrawing_Click(object sender, EventArgs e)
        {
            try
            {
                if (dp.Changed)
                {
                    MessageBox.Show("ﾃﾞｰﾀは変更されています。保存して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                frmPrint frm = new frmPrint(m_Rbf, dp, m_FileName, true, chkImage.Checked);
                frm.Owner = this;
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void mnu3D_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Keeps one frm3D across clicks. A new one is built only when none exists yet or
                // the old one was disposed, for example by closing it. dp_MouseClick tests the
                // same condition to decide whether clicks aim the 3D view.
                if (m_Form3D == null || m_Form3D.IsDisposed) m_Form3D = new frm3D(m_Rbf, dp);
                m_Form3D.Owner = this;
                // Right-aligns the window with dp and puts it 25 pixels below dp's top.
                m_Form3D.Location = new System.Drawing.Point(dp.Right - m_Form3D.Width, dp.Top + 25);
                m_Form3D.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuDistanceFromPtoP_Click(object sender, EventArgs e)
        {
            // The measuring commands only set dp.Mode; dp handles the clicks that follow.
            dp.Mode = ModeEnum.DistanceFromPtoP;
        }

        private void mnuDistanceFromLtoL_Click(object sender, EventArgs e)
        {
            dp.Mode = ModeEnum.DistanceFromLtoL;
        }

        private void mnuAngle_Click(object sender, EventArgs e)
        {
            dp.Mode = ModeEnum.Angle;
        }

        private void mnuArea_Click(object sender, EventArgs e)
        {
            dp.Mode = ModeEnum.Area;
        }

        private void mnuAreaZoom_Click(object sender, System.EventArgs e)
        {
            // A right-button release in dp_MouseUp clears this flag again.
            dp.AreaZoom = true;
        }

        private void mnuDisplayAll_Click(object sender, EventArgs e)
        {
            // The same zoom call dp_Resize makes as its first step.
            dp.Zoom(System.Drawing.Point.Empty, 0, 1.2f, 0.833f);
        }

        private void mnuManual_Click(object sender, EventArgs e)
        {
            try
            {
                // The manual is looked for next to the executable.
                string strPath = Application.StartupPath + @"\マニュアル.pdf";
                if(File.Exists(strPath))
                {
                    Process process = new Process();
                    process.StartInfo.FileName = strPath;
                    // With UseShellExecute the operating system opens the PDF in whatever program
                    // is registered for it. A missing file gives a warning that shows the full
                    // path.
                    process.StartInfo.UseShellExecute = true;
                    process.Start();
                }
                else MessageBox.Show(strPath + "\nが見つかりません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void mnuTutorialVideo_Click(object sender, EventArgs e)
        {
            frmTutorialVideo frm = new frmTutorialVideo();
            frm.Location = PointToScreen(new System.Drawing.Point(dp.Left + dp.Width - frm.Width, dp.Top));
            // ShowDialog does not dispose the form when it closes, so Dispose is called right
            // after.
            frm.ShowDialog();
            frm.Dispose();
        }

        private void mnuInquiry_Click(object sender, EventArgs e)
        {
            string strMessage = "お問合せ前に操作マニュアル，チュートリアルビデオをご覧頂けるようお願い致します。";
            frmMessage frm = new frmMessage();
            frm.Prompt = "お問合せについて";
            frm.Message = strMessage;
            frm.Owner = this;
            // Shown without a modal block, like the check errors.
            frm.Show();
        }

        private void mnuVersion_Click(object sender, EventArgs e)
        {
            try
            {
                frmVersion frm = new frmVersion();
                frm.ShowDialog();
                frm.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Works as a one-shot timer. It clears the tooltip on dp, turns balloon style off and
        /// stops itself, so each Start gives a single tick.
        /// </summary>
        private void tm_Tick(object sender, EventArgs e)
        {
            tip.SetToolTip(dp, string.Empty);
            tip.IsBalloon = false;
            tm.Stop();
        }

        private void Urm_UndoStackChanged(object sender, EventArgs e)
        {
            // The menu item and the toolbar button always follow m_Urm.CanUndo together; the redo
            // handler below does the same for CanRedo.
            mnuUndo.Enabled = m_Urm.CanUndo;
            tbtUndo.Enabled = m_Urm.CanUndo;
        }

        private void Urm_RedoStackChanged(object sender, EventArgs e)
        {
            mnuRedo.Enabled = m_Urm.CanRedo;
            tbtRedo.Enabled = m_Urm.CanRedo;
        }

        /// <summary>
        /// Refits the view and then moves and scales the background image so it keeps its place
        /// relative to the drawing. It uses the Initial* values recorded in dp_MouseClick at the
        /// time of the image fit.
        /// </summary>
        private void dp_Resize(object sender, EventArgs e)
        {
            try
            {
                // Does nothing while dp has zero width or height, or while no image fit has been
                // recorded (InitialDpSize still empty).
                if (dp.Width == 0 || dp.Height == 0 || m_Rbf.InitialDpSize == SizeF.Empty) return;
                dp.Zoom(System.Drawing.Point.Empty, 0, 1.2f, 0.833f);
                dp.X = 0;
                dp.Y = 0;
                dp.UpdateRatio();
                // ratio compares the current scale with the scale at fit time. For example, a fit
                // at Ratio 2.0 and a current Ratio of 3.0 give 1.5, so the image is drawn 1.5
                // times as large.
                float ratio = dp.Ratio / m_Rbf.InitialDpRatio;
                if (m_Image != null)
                {
                    // At the same scale the stored world origin and pixel size are reused
                    // directly.
                    if (ratio == 1)
                    {
                        dp.ImageOrigin = m_Rbf.InitialOrigin;
                        dp.ImageSize = m_Rbf.InitialSizePx;
                    }
                    else
                    {
                        // Scales the image's screen offset from the left margin, and from the
                        // bottom margin, by ratio. Y is measured from the bottom because screen Y
                        // grows downward and the panel height may have changed. Example:
                        // LeftMargin 50 and old origin X 150 give 50 - 1.5*(50-150) = 200. Height
                        // 600, BottomMargin 40, old height 500 and old origin Y 300 give 560 -
                        // 1.5*160 = 320.
                        float pX1 = (float)dp.LeftMargin - ratio * (dp.LeftMargin - m_Rbf.InitialOriginPx.X);
                        float pY1 = (float)dp.Height - dp.BottomMargin - ratio * (m_Rbf.InitialDpSize.Height - dp.BottomMargin - m_Rbf.InitialOriginPx.Y);
                        System.Drawing.Point pt = new System.Drawing.Point((int)pX1, (int)pY1);
                        // The pixel point is cut to int and then turned into world coordinates, so
                        // the stored origin stays in world units.
                        dp.ImageOrigin = dp.ConvertToWcs(pt);
                        dp.ImageSize = new System.Drawing.Size((int)(ratio * m_Rbf.InitialSizePx.Width), (int)(ratio * m_Rbf.InitialSizePx.Height));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void dp_MouseMove(object sender, MouseEventArgs e)
        {
            // Status bar item 1 shows the world coordinates under the cursor.
            sts.Items[1].Text = dp.GetWcsPointString(new System.Drawing.Point(e.X, e.Y));
        }

        private void dp_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the right button cancels an area zoom in progress, drops any points
            // already collected and erases the rubber band.
            if (e.Button == MouseButtons.Right)
            {
                dp.AreaZoom = false;
                dp.ClearPointBuffer();
                dp.RectRubberBand.Erase();
            }
        }

        /// <summary>
        /// A click has one of two roles. While the 3D window is open, it aims that view at the
        /// clicked point. Otherwise, with an image loaded and two distinct image reference points,
        /// the first two clicks record where those points lie on screen.
        /// </summary>
        private void dp_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_Form3D != null && !m_Form3D.IsDisposed)
                {
                    System.Drawing.PointF pt = dp.ConvertToWcs(e.Location);
                    OpenTK.Mathematics.Vector3[] targetEye = new OpenTK.Mathematics.Vector3[2];
                    // Target at the clicked world point at height 0. The eye sits 1000 units back
                    // in Y and 500 up, so the view looks down at the point at an angle.
                    targetEye[0] = new OpenTK.Mathematics.Vector3(pt.X, pt.Y, 0);
                    targetEye[1] = new OpenTK.Mathematics.Vector3(pt.X, pt.Y - 1000, 500);
                    m_Form3D.TargetEye = targetEye;
                }
                else if (m_Image != null && m_ImagePoint1 != m_ImagePoint2)
                {
                    // Point.Empty marks a base that is not set yet. The first click fills
                    // m_ImageBase1 and the second fills m_ImageBase2. Once both are set, later
                    // clicks keep them and only repeat the calculation below.
                    if (m_ImageBase1 == System.Drawing.Point.Empty) m_ImageBase1 = new System.Drawing.Point(e.X, e.Y);
                    else if (m_ImageBase2 == System.Drawing.Point.Empty) m_ImageBase2 = new System.Drawing.Point(e.X, e.Y);
                    if (m_ImageBase1 != System.Drawing.Point.Empty && m_ImageBase2 != System.Drawing.Point.Empty)
                    {
                        // d1 is the scale from image units to screen pixels, taken from X, or from
                        // Y when both image points share the same X.
                        // For example, image X 50 and 150 clicked at screen X 100 and 300 give d1
                        // = 2 and pX1 = 100 - 2*50 = 0, the screen X of image X 0.
                        float d1 = m_ImagePoint2.X != m_ImagePoint1.X
                            ? (float)(m_ImageBase2.X - m_ImageBase1.X) / (m_ImagePoint2.X - m_ImagePoint1.X)
                            : (float)(m_ImageBase2.Y - m_ImageBase1.Y) / (m_ImagePoint2.Y - m_ImagePoint1.Y);
                        float pX1 = m_ImageBase1.X - d1 * m_ImagePoint1.X;
                        // pY2 is the screen Y of image Y 0, taken from the second point. The
                        // single scale d1 serves both axes, so the image is never stretched on one
                        // axis only.
                        float pY2 = m_ImageBase2.Y - d1 * m_ImagePoint2.Y;
                        // The on-screen size is the bitmap's pixel size times m_ImageRatio times
                        // d1. This fits only if m_ImageRatio * pixels is in the same units as
                        // m_ImagePoint1 and m_ImagePoint2.
                        float sW = d1 * m_ImageRatio * m_Image.Width;
                        float sH = d1 * m_ImageRatio * m_Image.Height;
                        dp.ImageData = m_Image;
                        dp.ImageOrigin = dp.ConvertToWcs(new System.Drawing.Point((int)pX1, (int)pY2));
                        dp.ImageSize = new System.Drawing.Size((int)sW, (int)sH);
                        dp.ImageDensity = 1;
                        // The current placement and the Initial* values are both stored in m_Rbf.
                        // dp_Resize reads the Initial* values to rescale the image whenever the
                        // panel size changes.
                        m_Rbf.ImageSize = dp.ImageSize;
                        m_Rbf.ImageOrigin = dp.ImageOrigin;
                        m_Rbf.ImageDensity = dp.ImageDensity;
                        m_Rbf.InitialDpRatio = dp.Ratio;
                        m_Rbf.InitialDpSize = dp.Size;
                        m_Rbf.InitialOrigin = dp.ImageOrigin;
                        m_Rbf.InitialOriginPx = new System.Drawing.Point((int)pX1, (int)pY2);
                        m_Rbf.InitialSizePx = dp.ImageSize;
                        dp.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Acts on the base line at e.Index according to dp.Mode: rename it, move it, copy it or
        /// delete it. Each change first pushes a clone of the whole dp.BaseLines, so one undo
        /// restores the full list. The finally block disposes the dialogs and clears the selection
        /// on every exit, early returns included.
        /// </summary>
        private void dp_BaseLineSelected(object sender, ObjectSelectedEventArgs e)
        {
            frmBaseLine? frmBaseLine = null;
            frmDistance? frmDistance = null;
            try
            {
                LineObject obj = dp.BaseLines[e.Index];
                // Width holds the count of X base lines and Height the count of Y base lines. Only
                // the delete check uses them.
                System.Drawing.Size size = NofBaseLines();
                int countOfXBaseLine = size.Width;
                int countOfYBaseLine = size.Height;
                UndoRedo undoRedo = null;
                switch (dp.Mode)
                {
                    case ModeEnum.SnapToObject:
                        //通り芯設定（対物）
                        if (m_Mode == SelectedModeEnum.BaseLine && obj.Layer == LayerEnum.BaseLine.ToString())
                        {
                            frmBaseLine = new frmBaseLine();
                            frmBaseLine.Text = Application.ProductName + "：通り芯設定";
                            frmBaseLine.Prompt = "通り芯名称を設定して下さい。";
                            frmBaseLine.BaseLine = obj;
                            frmBaseLine.ShowDialog();
                            if (!frmBaseLine.Cancel)
                            {
                                // The snapshot is taken before the element is replaced, so undo
                                // brings back the old line.
                                undoRedo = new UndoRedo(dp.Name, dp.BaseLines.Clone());
                                m_Urm.PushUndo(undoRedo);
                                obj = frmBaseLine.BaseLine;
                                dp.BaseLines[e.Index] = obj;
                                // After a kept edit, a preceding undo makes the redo stack stale,
                                // so it is cleared; after a redo the undo stack is cleared
                                // instead. Every edit in this file repeats this rule.
                                if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                                else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                            }
                        }
                        break;
                    case ModeEnum.Move:
                        //移動（対物）
                        frmDistance = new frmDistance();
                        frmDistance.Text = Application.ProductName + "：移動";
                        frmDistance.Prompt = "移動距離を入力して下さい。";
                        frmDistance.ShowBaseLineName = false;
                        // A horizontal line moves only along Y and any other line only along X.
                        // The open axis starts with the last offset used on it.
                        if (obj.IsHorizontal)
                        {
                            frmDistance.XEnabled = false;
                            frmDistance.Y = m_PrevY;
                        }
                        else
                        {
                            frmDistance.YEnabled = false;
                            frmDistance.X = m_PrevX;
                        }
                        frmDistance.ShowDialog();
                        if (!frmDistance.Cancel)
                        {
                            float offsetX = frmDistance.X;
                            float offsetY = frmDistance.Y;

                            // A zero offset returns before the snapshot, so no undo entry is
                            // pushed; the finally block still runs.
                            if (offsetX == 0 && offsetY == 0) return;
                            undoRedo = new UndoRedo(dp.Name, dp.BaseLines.Clone());
                            m_Urm.PushUndo(undoRedo);
                            dp.BaseLines.Move(e.Index, offsetX, offsetY);
                            m_PrevX = offsetX;
                            m_PrevY = offsetY;
                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        }
                        else
                        {
                            // Cancelling the dialog is reported back to dp through e.Cancel.
                            e.Cancel = true;
                        }
                        break;
                    case ModeEnum.Copy:
                        //複写（対物）
                        frmDistance = new frmDistance();
                        frmDistance.Text = Application.ProductName + "：複写";
                        // Only in base-line mode does the copy dialog ask for a name for the new
                        // line.
                        if (m_Mode == SelectedModeEnum.BaseLine)
                        {
                            frmDistance.Prompt = "複写距離と通り芯名称を入力して下さい。";
                            frmDistance.ShowBaseLineName = true;
                            frmDistance.BaseLineName = obj.Name;
                        }
                        else
                        {
                            frmDistance.Prompt = "複写距離を入力して下さい。";
                            frmDistance.ShowBaseLineName = false;
                        }
                        if (obj.IsHorizontal)
                        {
                            frmDistance.XEnabled = false;
                            frmDistance.Y = m_PrevY;
                        }
                        else
                        {
                            frmDistance.YEnabled = false;
                            frmDistance.X = m_PrevX;
                        }
                        frmDistance.ShowDialog();
                        if (!frmDistance.Cancel)
                        {
                            float offsetX = frmDistance.X;
                            float offsetY = frmDistance.Y;
                            if (offsetX == 0 && offsetY == 0) return;
                            undoRedo = new UndoRedo(dp.Name, dp.BaseLines.Clone());
                            m_Urm.PushUndo(undoRedo);
                            dp.BaseLines.Copy(e.Index, offsetX, offsetY, frmDistance.BaseLineName);
                            // The new copy is read as the last element of the list after Copy.
                            LineObject copyObj = dp.BaseLines[dp.BaseLines.Count - 1];
                            // In SubLine mode the copy becomes a sub line: SubLine layer, black,
                            // and tagged "NotOutput".
                            if (m_Mode == SelectedModeEnum.SubLine)
                            {
                                copyObj.Layer = LayerEnum.SubLine.ToString();
                                copyObj.Color = System.Drawing.Color.Black;
                                copyObj.Tag = "NotOutput";
                            }
                            m_PrevX = offsetX;
                            m_PrevY = offsetY;
                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                        break;
                    case ModeEnum.Delete:
                        //通り芯削除（対物）
                        if (m_Mode == SelectedModeEnum.BaseLine)
                        {
                            // In base-line mode the last line of a direction cannot be deleted. A
                            // horizontal line counts as a Y base line and any other line as an X
                            // base line, so with one Y line the count 1 is below 2 and the delete
                            // is refused. Other modes delete without this check.
                            if (obj.IsHorizontal)
                            {
                                if (countOfYBaseLine < 2)
                                {
                                    MessageBox.Show("Y通り芯が無くなってしまうため、削除できません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            else
                            {
                                if (countOfXBaseLine < 2)
                                {
                                    MessageBox.Show("X通り芯が無くなってしまうため、削除できません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                        // A delete that passes the check is snapshotted like the other edits.
                        undoRedo = new UndoRedo(dp.Name, dp.BaseLines.Clone());
                        m_Urm.PushUndo(undoRedo);
                        dp.BaseLines.Remove(e.Index);
                        if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                        else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (frmBaseLine != null) frmBaseLine.Dispose();
                if (frmDistance != null) frmDistance.Dispose();
                dp.ClearSelectedObject();
            }
        }

        /// <summary>
        /// Runs after a point is drawn on dp. Without a valid job folder the point is removed at
        /// once. Otherwise m_Mode and the selected tab pick a parts dialog. OK moves the point by
        /// the entered offset; Cancel removes the point and pops the top undo entry.
        /// </summary>
        private void dp_PointDrawn(object sender, ObjectDrawnEventArgs e)
        {
            try
            {
                PointObject pt = dp.Points[e.Index];
                // An empty or missing job folder takes the point back out and pops the top undo
                // entry along with it.
                if (m_Rbf.CurrentJobFolder == string.Empty || !Directory.Exists(m_Rbf.CurrentJobFolder))
                {
                    MessageBox.Show("物件情報の設定が行われていません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    dp.Points.Remove(pt);
                    m_Urm.PopUndo();
                    return;
                }
                // The new point is selected while its dialog is open; finally clears the
                // selection.
                dp.SelectedPoints.Add(pt);
                if (m_Mode == SelectedModeEnum.Hokyo)
                {
                    // In Hokyo mode only tabs 1 and 2 open a dialog. On any other tab the point
                    // stays as drawn.
                    if (tab.SelectedIndex == 1 || tab.SelectedIndex == 2)
                    {
                        // The form is reused while it is alive and built anew after disposal. The
                        // finally block disposes it after every point, so a new one is built next
                        // time.
                        if (m_FormParts == null || m_FormParts.IsDisposed) m_FormParts = new frmParts(m_Rbf, this, dp);
                        m_FormParts.Location = PointToScreen(new System.Drawing.Point(dp.Left + dp.Width - m_FormParts.Width, dp.Top));
                        m_FormParts.ShowCancelButton = true;
                        m_FormParts.ShowDistance = true;
                        m_FormParts.X = m_PrevX;
                        m_FormParts.Y = m_PrevY;
                        m_FormParts.Object = pt;
                        m_FormParts.ShowDialog();
                        if (!m_FormParts.Cancel)
                        {
                            // The point moves only for a non-zero offset. The entered values,
                            // zeros included, become the next defaults.
                            if (m_FormParts.X != 0 || m_FormParts.Y != 0)
                            {
                                pt.Move(m_FormParts.X, m_FormParts.Y);
                            }
                            m_PrevX = m_FormParts.X;
                            m_PrevY = m_FormParts.Y;
                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        }
                        else
                        {
                            dp.Points.Remove(pt);
                            m_Urm.PopUndo();
                        }
                    }

                }
                else if (m_Mode == SelectedModeEnum.BlockParts)
                {
                    // In BlockParts mode tab 0 lays out a block part and other tabs use frmParts
                    // as in Hokyo mode.
                    if (tab.SelectedIndex == 0)
                    {
                        if (m_FormLayoutBlockParts == null || m_FormLayoutBlockParts.IsDisposed)
                            m_FormLayoutBlockParts = new frmLayoutBlockParts(this, dp, m_Rbf.BlockPartsList);
                        m_FormLayoutBlockParts.Location = PointToScreen(new System.Drawing.Point(dp.Left + dp.Width - m_FormLayoutBlockParts.Width, dp.Top));
                        m_FormLayoutBlockParts.ShowCancelButton = true;
                        m_FormLayoutBlockParts.ShowDistance = true;
                        // The last block part and extract setting chosen are offered again, like
                        // the offsets.
                        m_FormLayoutBlockParts.BlockParts = m_PrevParts;
                        m_FormLayoutBlockParts.Extract = m_PrevExtract;
                        m_FormLayoutBlockParts.X = m_PrevX;
                        m_FormLayoutBlockParts.Y = m_PrevY;
                        m_FormLayoutBlockParts.Object = pt;
                        m_FormLayoutBlockParts.ShowDialog();
                        if (!m_FormLayoutBlockParts.Cancel)
                        {
                            if (m_FormLayoutBlockParts.X != 0 || m_FormLayoutBlockParts.Y != 0)
                            {
                                pt.Move(m_FormLayoutBlockParts.X, m_FormLayoutBlockParts.Y);
                            }
                            m_PrevX = m_FormLayoutBlockParts.X;
                            m_PrevY = m_FormLayoutBlockParts.Y;
                            // Kept only on OK; a cancelled dialog leaves the previous choices in
                            // place.
                            m_PrevParts = m_FormLayoutBlockParts.BlockParts;
                            m_PrevExtract = m_FormLayoutBlockParts.Extract;
                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        }
                        else
                        {
                            dp.Points.Remove(pt);
                            m_Urm.PopUndo();
                        }
                    }
                    else
                    {
                        if (m_FormParts == null || m_FormParts.IsDisposed) m_FormParts = new frmParts(m_Rbf, this, dp);
                        m_FormParts.Location = PointToScreen(new System.Drawing.Point(dp.Left + dp.Width - m_FormParts.Width, dp.Top));
                        m_FormParts.ShowCancelButton = true;
                        m_FormParts.ShowDistance = true;
                        m_FormParts.X = m_PrevX;
                        m_FormParts.Y = m_PrevY;
                        m_FormParts.Object = pt;
                        m_FormParts.ShowDialog();
                        if (!m_FormParts.Cancel)
                        {
                            if (m_FormParts.X != 0 || m_FormParts.Y != 0)
                            {
                                pt.Move(m_FormParts.X, m_FormParts.Y);
                            }
                            m_PrevX = m_FormParts.X;
                            m_PrevY = m_FormParts.Y;
                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        }
                        else
                        {
                            dp.Points.Remove(pt);
                            m_Urm.PopUndo();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Disposes both forms on every exit, so the null-or-disposed checks above build
                // fresh ones for the next point. SetLayerStatus then updates the layer display
                // after the point change.
                if (m_FormLayoutBlockParts != null) m_FormLayoutBlockParts.Dispose();
                if (m_FormParts != null) m_FormParts.Dispose();
                dp.ClearSelectedObject();
                SetLayerStatus();
            }
        }
    }
}
