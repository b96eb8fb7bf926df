/*
 * Handles the footing-section form's UI events: choosing a drawing mode from radio buttons and
 * their popup menus, keeping layer-visibility check boxes and menu items in step, printing,
 * setting the drawing area, and creating, opening, saving and overwriting *.Footing.xml files. The
 * mode handlers share one sequence: reset the layer-button fonts and command buttons, bold the
 * chosen button, set m_Mode, then call the add, edit or copy click handler so the new mode takes
 * effect at once. The file handlers share m_FileName and three remembered folders (template,
 * contractor, job). Each picks its start folder by falling back from the remembered folder to a
 * configured folder to a default. Most handlers catch any exception and show its message in a
 * warning box, so the exception does not leave the UI event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using SYRALIO;
using System.Drawing.Drawing2D;
using Application = System.Windows.Forms.Application;

namespace RebarFactory
{
    public partial class frmFooting : Form
    {
        #region 変更時の処理
        /// <summary>
        /// Shared handler for the layer radio buttons that need no popup menu. It tells them apart
        /// by control name and re-enters a command so the new m_Mode is used at once.
        /// </summary>
        private void Mode_Changed(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not a RadioButton throws InvalidCastException here, and the
                // catch below reports it.
                RadioButton rdo = (RadioButton)sender;
                // SetDefaultLayerButtonFont runs before the bold font is assigned, so the bold
                // font on the chosen button is the last font change in this handler.
                SetDefaultLayerButtonFont();
                SetCommandButtonEnabled();
                Font fontGothic = new System.Drawing.Font("ＭＳ ゴシック", 9, FontStyle.Bold);
                rdo.Font = fontGothic;

                // The match is on the designer Name string. A name not listed here leaves m_Mode
                // unchanged, but SetCommandStatus still runs.
                switch (rdo.Name)
                {
                    // The sub-line layer always re-enters the copy command, whatever m_Command
                    // currently holds.
                    case "rdoSubLine":
                        m_Mode = SelectedModeEnum.SubLine;
                        this.btnCopy_Click(this.btnCopy, EventArgs.Empty);
                        break;
                    case "rdoMidBar":
                        m_Mode = SelectedModeEnum.MidBar;
                        // Keeps the current command where possible: Add re-runs add, and every
                        // other command falls to edit. For example, with m_Command set to Copy,
                        // choosing this button starts edit.
                        if (m_Command == SelectedCommandEnum.Add) this.btnAdd_Click(this.btnAdd, EventArgs.Empty);
                        else this.btnEdit_Click(this.btnEdit, EventArgs.Empty);
                        break;
                    case "rdoTransmitBar":
                        m_Mode = SelectedModeEnum.TransmitBar;
                        if (m_Command == SelectedCommandEnum.Add) this.btnAdd_Click(this.btnAdd, EventArgs.Empty);
                        else this.btnEdit_Click(this.btnEdit, EventArgs.Empty);
                        break;
                    case "rdoBaseBar":
                        m_Mode = SelectedModeEnum.BaseBar;
                        if (m_Command == SelectedCommandEnum.Add) this.btnAdd_Click(this.btnAdd, EventArgs.Empty);
                        else this.btnEdit_Click(this.btnEdit, EventArgs.Empty);
                        break;
                    case "rdoStirrup":
                        m_Mode = SelectedModeEnum.Stirrup;
                        if (m_Command == SelectedCommandEnum.Add) this.btnAdd_Click(this.btnAdd, EventArgs.Empty);
                        else this.btnEdit_Click(this.btnEdit, EventArgs.Empty);
                        break;
                    case "rdoText":
                        m_Mode = SelectedModeEnum.Text;
                        // The text layer always goes to edit, even when the current command is
                        // Add.
                        this.btnEdit_Click(this.btnEdit, EventArgs.Empty);
                        break;
                }

                // Runs after m_Mode and the command have been set, so it sees the new mode.
                SetCommandStatus();
            }
            catch (Exception ex)
            {
                // The message box uses the product name as its caption. The remaining handlers in
                // this file follow the same pattern.
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens the outline popup only when the button is checked. The point (Width, 0) is in
        /// rdoOutline's own coordinates, so the menu appears at the button's top-right edge.
        /// </summary>
        private void rdoOutline_Click(object sender, EventArgs e)
        {
            RadioButton rdo = (RadioButton)sender;
            if (!rdo.Checked) return;

            ctmOutline.Show(rdoOutline, new Point(rdoOutline.Width, 0));
        }

        /// <summary>
        /// Polygon outline mode always starts the add command and ignores m_Command, unlike the bar
        /// modes.
        /// </summary>
        private void ctmPolygon_Click(object sender, EventArgs e)
        {
            try
            {
                SetDefaultLayerButtonFont();
                SetCommandButtonEnabled();
                Font fontGothic = new System.Drawing.Font("ＭＳ ゴシック", 9, FontStyle.Bold);
                // The outline button is bolded here, not in Mode_Changed, because the mode is
                // fixed only after a menu choice.
                rdoOutline.Font = fontGothic;
                m_Mode = SelectedModeEnum.OutlinePolygon;
                this.btnAdd_Click(this.btnAdd, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same sequence as the polygon item, but sets plain Outline mode. It also always calls
        /// add.
        /// </summary>
        private void ctmLine_Click(object sender, EventArgs e)
        {
            try
            {
                SetDefaultLayerButtonFont();
                SetCommandButtonEnabled();
                Font fontGothic = new System.Drawing.Font("ＭＳ ゴシック", 9, FontStyle.Bold);
                rdoOutline.Font = fontGothic;
                m_Mode = SelectedModeEnum.Outline;
                this.btnAdd_Click(this.btnAdd, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same popup pattern as the outline button, but any error from the cast or Show is caught
        /// and reported.
        /// </summary>
        private void rdoMainBar_Click(object sender, EventArgs e)
        {
            try
            {
                RadioButton rdo = (RadioButton)sender;
                if (!rdo.Checked) return;

                ctmMainBar.Show(rdoMainBar, new Point(rdoMainBar.Width, 0));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Shared handler for the upper and lower main-bar menu items. Any sender other than
        /// ctmUpperMainBar is treated as the lower item.
        /// </summary>
        private void ctmMainBar_Click(object sender, EventArgs e)
        {
            try
            {
                SetDefaultLayerButtonFont();
                SetCommandButtonEnabled();
                Font fontGothic = new System.Drawing.Font("ＭＳ ゴシック", 9, FontStyle.Bold);
                rdoMainBar.Font = fontGothic;
                // The cast throws for a sender that is not a ToolStripMenuItem, and the catch
                // reports it.
                ToolStripMenuItem ctm = (ToolStripMenuItem)sender;

                if (ctm == ctmUpperMainBar)
                {
                    // The button caption is rewritten so the single radio button shows which main
                    // bar, upper or lower, is active.
                    rdoMainBar.Text = "主筋(上)";
                    m_Mode = SelectedModeEnum.UpperMainBar;
                    // Keeps the current command: Add re-runs add, and anything else re-enters
                    // edit.
                    if (m_Command == SelectedCommandEnum.Add) this.btnAdd_Click(this.btnAdd, EventArgs.Empty);
                    else this.btnEdit_Click(this.btnEdit, EventArgs.Empty);
                }
                else
                {
                    rdoMainBar.Text = "主筋(下)";
                    m_Mode = SelectedModeEnum.LowerMainBar;
                    if (m_Command == SelectedCommandEnum.Add) this.btnAdd_Click(this.btnAdd, EventArgs.Empty);
                    else this.btnEdit_Click(this.btnEdit, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// One popup, ctmLinearParts, serves the base-bar, stirrup and parts buttons. Its item
        /// handlers later read which of these buttons is checked to find the target layer.
        /// </summary>
        private void rdoBaseBar_Click(object sender, EventArgs e)
        {
            RadioButton rdo = (RadioButton)sender;
            if (!rdo.Checked) return;

            // The menu is anchored to the right edge of whichever button raised it.
            ctmLinearParts.Show(rdoBaseBar, new Point(rdoBaseBar.Width, 0));
        }

        private void rdoStirrup_Click(object sender, EventArgs e)
        {
            RadioButton rdo = (RadioButton)sender;
            if (!rdo.Checked) return;

            ctmLinearParts.Show(rdoStirrup, new Point(rdoStirrup.Width, 0));
        }

        private void rdoParts_Click(object sender, EventArgs e)
        {
            RadioButton rdo = (RadioButton)sender;
            if (!rdo.Checked) return;

            ctmLinearParts.Show(rdoParts, new Point(rdoParts.Width, 0));
        }

        /// <summary>
        /// Switches the checked linear layer to its polyline variant, after the user confirms.
        /// </summary>
        private void ctmPolyline_Click(object sender, EventArgs e)
        {
            try
            {
                // Warns that a section made from polylines cannot have its bending elongation
                // length calculated. Cancel returns before any font or mode change.
                DialogResult rst = MessageBox.Show("ﾎﾟﾘﾗｲﾝによって作成した断面は曲げによる伸縮長を算定できません。\nよろしいですか？", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (rst == DialogResult.Cancel) return;
                SetDefaultLayerButtonFont();
                SetCommandButtonEnabled();
                Font fontGothic = new System.Drawing.Font("ＭＳ ゴシック", 9, FontStyle.Bold);

                // Tested in this order: base bar, then stirrup. Parts is chosen whenever neither
                // of the first two is checked.
                if (rdoBaseBar.Checked)
                {
                    rdoBaseBar.Font = fontGothic;
                    m_Mode = SelectedModeEnum.BaseBarPolyline;
                }
                else if (rdoStirrup.Checked)
                {
                    rdoStirrup.Font = fontGothic;
                    m_Mode = SelectedModeEnum.StirrupPolyline;
                }
                else
                {
                    rdoParts.Font = fontGothic;
                    m_Mode = SelectedModeEnum.PartsPolyline;
                }

                // Re-enters add or edit, as in the other mode handlers, so drawing continues in
                // the polyline mode.
                if (m_Command == SelectedCommandEnum.Add) this.btnAdd_Click(this.btnAdd, EventArgs.Empty);
                else this.btnEdit_Click(this.btnEdit, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Straight-line counterpart of ctmPolyline_Click. It uses the same order of button checks
        /// but asks for no confirmation.
        /// </summary>
        private void ctmLinear_Click(object sender, EventArgs e)
        {
            try
            {
                SetDefaultLayerButtonFont();
                SetCommandButtonEnabled();
                Font fontGothic = new System.Drawing.Font("ＭＳ ゴシック", 9, FontStyle.Bold);

                // The mapping is BaseBar, Stirrup, then Parts as the fallback, the same as the
                // polyline handler.
                if (rdoBaseBar.Checked)
                {
                    rdoBaseBar.Font = fontGothic;
                    m_Mode = SelectedModeEnum.BaseBar;
                }
                else if (rdoStirrup.Checked)
                {
                    rdoStirrup.Font = fontGothic;
                    m_Mode = SelectedModeEnum.Stirrup;
                }
                else
                {
                    rdoParts.Font = fontGothic;
                    m_Mode = SelectedModeEnum.Parts;
                }

                if (m_Command == SelectedCommandEnum.Add) this.btnAdd_Click(this.btnAdd, EventArgs.Empty);
                else this.btnEdit_Click(this.btnEdit, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Mirrors each layer's visibility between its check box and its View-menu item, then
        /// applies the layer status.
        /// </summary>
        private void LayerStatus_Changed(object sender, EventArgs e)
        {
            try
            {
                // While m_AvoidLayerStatusChanged is true, the handler returns at once, so Checked
                // values can be set elsewhere without running this logic.
                if (m_AvoidLayerStatusChanged) return;
                // Exactly one of chk and mnu is non-null for a CheckBox or a ToolStripMenuItem
                // sender. Any other sender skips both branches.
                CheckBox chk = sender as CheckBox;
                ToolStripMenuItem mnu = sender as ToolStripMenuItem;

                if (chk != null)
                {
                    // The check box has already changed, so its value is copied to the matching
                    // menu item.
                    if (chk.Equals(chkSubLine)) mnuShowSubLine.Checked = chkSubLine.Checked;
                    else if (chk.Equals(chkOutline)) mnuShowOutline.Checked = chkOutline.Checked;
                    else if (chk.Equals(chkMainBar)) mnuShowMainBar.Checked = chkMainBar.Checked;
                    else if (chk.Equals(chkMidBar)) mnuShowMidBar.Checked = chkMidBar.Checked;
                    else if (chk.Equals(chkTransmitBar)) mnuShowTransmitBar.Checked = chkTransmitBar.Checked;
                    else if (chk.Equals(chkBaseBar)) mnuShowBaseBar.Checked = chkBaseBar.Checked;
                    else if (chk.Equals(chkStirrup)) mnuShowStirrup.Checked = chkStirrup.Checked;
                    else if (chk.Equals(chkParts)) mnuShowParts.Checked = chkParts.Checked;
                    else if (chk.Equals(chkText)) mnuShowText.Checked = chkText.Checked;
                    else if (chk.Equals(chkDimension)) mnuShowDimension.Checked = chkDimension.Checked;
                }
                else if (mnu != null)
                {
                    // The menu item's Checked is toggled here by hand, and the new value is then
                    // copied to the matching check box.
                    mnu.Checked = !mnu.Checked;
                    if (mnu.Equals(mnuShowSubLine)) chkSubLine.Checked = mnuShowSubLine.Checked;
                    else if (mnu.Equals(mnuShowOutline)) chkOutline.Checked = mnuShowOutline.Checked;
                    else if (mnu.Equals(mnuShowMainBar)) chkMainBar.Checked = mnuShowMainBar.Checked;
                    else if (mnu.Equals(mnuShowMidBar)) chkMidBar.Checked = mnuShowMidBar.Checked;
                    else if (mnu.Equals(mnuShowTransmitBar)) chkTransmitBar.Checked = mnuShowTransmitBar.Checked;
                    else if (mnu.Equals(mnuShowBaseBar)) chkBaseBar.Checked = mnuShowBaseBar.Checked;
                    else if (mnu.Equals(mnuShowStirrup)) chkStirrup.Checked = mnuShowStirrup.Checked;
                    else if (mnu.Equals(mnuShowParts)) chkParts.Checked = mnuShowParts.Checked;
                    else if (mnu.Equals(mnuShowText)) chkText.Checked = mnuShowText.Checked;
                    else if (mnu.Equals(mnuShowDimension)) chkDimension.Checked = mnuShowDimension.Checked;
                }

                // Runs after both controls agree, and also when the sender matched no known
                // control.
                SetLayerStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion 変更時の処理

        #region 印刷に関する処理
        /// <summary>
        /// Shows the print dialog for the form's document pd and prints on OK.
        /// </summary>
        private void mnuPrint_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.PrintDialog pdl = null;

            try
            {
                pdl = new PrintDialog();
                pdl.Document = pd;
                // Landscape is set on the document's default page settings before the dialog
                // opens, so the dialog starts from that setting.
                pd.DefaultPageSettings.Landscape = true;

                if (pdl.ShowDialog() == DialogResult.OK)
                {
                    // Print raises PrintPage, which pd_PrintPage handles.
                    pd.Print();
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            finally
            {
                // Runs on success, cancel and error, so the dialog is always disposed.
                if (pdl != null) pdl.Dispose();
            }
        }

        /// <summary>
        /// Draws the one printed page: a title line, then the drawing image.
        /// </summary>
        private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                Font fnt = new System.Drawing.Font("ＭＳ ゴシック", 10, FontStyle.Bold);
                SolidBrush sb = new SolidBrush(Color.Black);
                Point p = new Point(50, 50);

                // The title uses the current file name without its extension.
                string fileName = Rbf.GetFileNameWithoutExt(m_FileName);
                string title = "基礎断面 (" + fileName + ")";
                string type = GetValue("PartsType");
                // For a file F1 with PartsType 継手, the title becomes "継手 (F1)". Any other type
                // keeps "基礎断面 (F1)".
                if (type == "継手" || type == "その他") title = type + " (" + fileName + ")";
                e.Graphics.DrawString(title, fnt, sb, p);
                sb.Dispose();

                // The image is placed 50 units below the title's top. Setting HasMorePages to
                // false ends the job after this single page.
                e.Graphics.DrawImage(dp.GetImage(), 50, 100);
                e.HasMorePages = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion 印刷に関する処理

        #region 画面サイズに関する処理
        /// <summary>
        /// Opens the drawing-area dialog prefilled from the job info, then applies and stores the
        /// new size and X offset.
        /// </summary>
        private void mnuDrawingArea_Click(object sender, EventArgs e)
        {
            frmDrawingArea f = null;
            try
            {
                f = new frmDrawingArea();
                // The area is prefilled only when both keys exist. With only one key, the dialog
                // keeps its own default.
                if (dp.JobInfo.ContainsKey("DrawingAreaX") && dp.JobInfo.ContainsKey("DrawingAreaY"))
                {
                    // Convert.ToSingle throws on a value it cannot parse, and the catch below
                    // reports it.
                    float vx = Convert.ToSingle(dp.JobInfo["DrawingAreaX"]);
                    float vy = Convert.ToSingle(dp.JobInfo["DrawingAreaY"]);
                    f.Area = new SizeF(vx, vy);
                }

                if (dp.JobInfo.ContainsKey("DpX"))
                {
                    float dpx = Convert.ToSingle(dp.JobInfo["DpX"]);
                    f.DeltaX = dpx;
                }

                // Nothing is applied when the dialog reports Cancel.
                f.ShowDialog();

                if (!f.Cancel)
                {
                    float dx = f.DeltaX;
                    float wd = f.Area.Width;
                    float ht = f.Area.Height;

                    // The grid count is based on the larger side. For example, width 3000, height
                    // 2000 and XPitch 100 give (int)(3000/2/100) + 2 = 17.
                    if (wd > ht) dp.XGrid = (int)(wd / 2 / dp.XPitch) + 2;
                    else dp.XGrid = (int)(ht / 2 / dp.XPitch) + 2;
                    // The Y grid count is fixed at 3 whatever the chosen size.
                    dp.YGrid = 3;

                    // Both branches end with dp.X equal to dx. A zero offset gives X = 0.
                    if (dx == 0)
                    {
                        dp.X = 0;
                    }
                    else dp.X = dx;

                    // The base line is redrawn after the grid counts and X have been updated, so
                    // it uses the new values.
                    DrawBaseLine();
                    dp.JobInfo.Set("DrawingAreaX", wd);
                    dp.JobInfo.Set("DrawingAreaY", ht);
                    // A zero offset removes DpX instead of storing 0, so a missing key means no
                    // offset the next time the dialog is prefilled.
                    if (dx != 0) dp.JobInfo.Set("DpX", dx);
                    else dp.JobInfo.Remove("DpX");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (f != null) f.Dispose();
            }
        }
        #endregion 画面サイズに関する処理

        #region ファイルに関する処理
        /// <summary>
        /// Starts a blank footing after the user confirms that unsaved changes may be discarded.
        /// </summary>
        private void mnuNew_Click(object sender, EventArgs e)
        {
            try
            {
                if (dp.Changed)
                {
                    DialogResult result = MessageBox.Show("ﾃﾞｰﾀは変更されています。破棄してよろしいですか？", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    // Cancel returns, but the finally block below still refreshes dp.
                    if (result == DialogResult.Cancel) return;
                }

                dp.New();
                this.SetDefaultDrawingArea();
                this.DrawBaseLine();
                // The undo and redo stacks are cleared so no step can reach back into the
                // discarded document.
                m_Urm.ClearUndoStack();
                m_Urm.ClearRedoStack();

                // Reset after the drawing calls above, so the new document starts out unchanged.
                dp.Changed = false;
                // An empty file name makes mnuOverWrite_Click go to the save-as path.
                m_FileName = string.Empty;
                this.Text = System.Windows.Forms.Application.ProductName + "：新規";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Runs even after a Cancel return or an error.
                dp.Refresh();
            }
        }

        /// <summary>
        /// Opens a footing file, starting the dialog in one of three folder families chosen by the
        /// menu or toolbar item that was clicked.
        /// </summary>
        private void mnuOpen_Click(object sender, EventArgs e)
        {
            try
            {
                if (dp.Changed)
                {
                    DialogResult result = MessageBox.Show("ﾃﾞｰﾀは変更されています。破棄してよろしいですか？", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Cancel) return;
                }

                ToolStripDropDownItem mnu = (ToolStripDropDownItem)sender;
                // Each family has a menu item and a toolbar item, and both are accepted.
                if (mnu == mnuOpenTemplateFolder || mnu == tmnOpenTemplateFolder)
                {
                    // Fallback order: the last folder used for this family, then the configured
                    // template folder, then the desktop.
                    if (System.IO.Directory.Exists(m_TemplateFolder)) ofd.InitialDirectory = m_TemplateFolder;
                    else if (System.IO.Directory.Exists(m_Rbf.TemplateFolder)) ofd.InitialDirectory = m_Rbf.TemplateFolder;
                    else ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }
                else if (mnu == mnuOpenContractorFolder || mnu == tmnOpenContractorFolder)
                {
                    // The default contractor folder is built from the Contractor and FootingType
                    // values on the form.
                    string ctrRootName = GetValue("Contractor");
                    string type = GetValue("FootingType");
                    string defaultFolder = m_Rbf.GetFootingFolder(ctrRootName, type);

                    if (System.IO.Directory.Exists(m_ContractorFolder)) ofd.InitialDirectory = m_ContractorFolder;
                    else if (System.IO.Directory.Exists(defaultFolder)) ofd.InitialDirectory = defaultFolder;
                    else ofd.InitialDirectory = m_Rbf.GetFootingFolderRoot();
                }
                else
                {
                    // Any other sender uses the job-folder chain: last used, current job, job
                    // root, then desktop.
                    if (System.IO.Directory.Exists(m_JobFolder)) ofd.InitialDirectory = m_JobFolder;
                    else if (System.IO.Directory.Exists(m_Rbf.CurrentJobFolder)) ofd.InitialDirectory = m_Rbf.CurrentJobFolder;
                    else if (System.IO.Directory.Exists(m_Rbf.JobFolder)) ofd.InitialDirectory = m_Rbf.JobFolder;
                    else ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }

                ofd.FileName = string.Empty;
                // Only files ending in .Footing.xml are listed.
                ofd.Filter = "基礎ﾌｧｲﾙ (*.Footing.xml)|*.Footing.xml";

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // LoadData runs before any form state changes. If it throws, m_FileName, the
                    // folders and the title keep their old values.
                    this.LoadData(ofd.FileName);
                    // Remembers the folder for the family that was used, so the next open or save
                    // from that family starts there.
                    if (mnu == mnuOpenTemplateFolder || mnu == tmnOpenTemplateFolder) m_TemplateFolder = Path.GetDirectoryName(ofd.FileName);
                    else if (mnu == mnuOpenContractorFolder || mnu == tmnOpenContractorFolder) m_ContractorFolder = Path.GetDirectoryName(ofd.FileName);
                    else m_JobFolder = Path.GetDirectoryName(ofd.FileName);
                    m_FileName = ofd.FileName;
                    dp.Mode = ModeEnum.None;
                    dp.Changed = false;
                    // Undo and redo history from the previous document is dropped.
                    dp.UndoStack.Clear();
                    dp.RedoStack.Clear();
                    this.Text = System.Windows.Forms.Application.ProductName + "：" + Rbf.GetFileNameWithoutExt(m_FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Layer status is applied after every open attempt, including a cancelled one.
                SetLayerStatus();
            }
        }

        /// <summary>
        /// Validates the footing, asks for a path in the chosen folder family, checks the file
        /// name, then saves.
        /// </summary>
        private void mnuSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                ToolStripDropDownItem mnu = (ToolStripDropDownItem)sender;
                // If Check fails, no dialog is shown and nothing is saved.
                Boolean b = Check();
                if (!b)
                {
                    MessageBox.Show("設定に不備があります。", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Folder selection follows the same fallback chains as mnuOpen_Click.
                if (mnu.Equals(mnuSaveTemplateFolder) || mnu.Equals(tmnSaveTemplateFolder))
                {
                    if (Directory.Exists(m_TemplateFolder)) sfd.InitialDirectory = m_TemplateFolder;
                    else if (Directory.Exists(m_Rbf.TemplateFolder)) sfd.InitialDirectory = m_Rbf.TemplateFolder;
                    else sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }
                else if (mnu.Equals(mnuSaveContractorFolder) || mnu.Equals(tmnSaveContractorFolder))
                {
                    string ctrRootName = GetValue("Contractor");
                    string type = GetValue("FootingType");
                    string defaultFolder = m_Rbf.GetFootingFolder(ctrRootName, type);

                    if (Directory.Exists(m_ContractorFolder)) sfd.InitialDirectory = m_ContractorFolder;
                    else if (Directory.Exists(defaultFolder)) sfd.InitialDirectory = defaultFolder;
                    else sfd.InitialDirectory = m_Rbf.GetFootingFolderRoot();
                }
                else
                {
                    if (Directory.Exists(m_JobFolder)) sfd.InitialDirectory = m_JobFolder;
                    else if (Directory.Exists(m_Rbf.CurrentJobFolder)) sfd.InitialDirectory = m_Rbf.CurrentJobFolder;
                    else if (Directory.Exists(m_Rbf.JobFolder)) sfd.InitialDirectory = m_Rbf.JobFolder;
                    else sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }
                sfd.Filter = "ﾃﾞｻﾞｲﾅﾌｧｲﾙ (*.Footing.xml)|*.Footing.xml";

                // When the form has a Code value, it becomes the suggested file name. Otherwise
                // the name field is cleared.
                string code = GetValue("Code");
                if (code != string.Empty) sfd.FileName = code;
                else sfd.FileName = string.Empty;

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // The name rules are checked on the name without its extension. For example,
                    // "F-1-A" has two hyphens and is rejected, and "F_1" is rejected for its
                    // underscore.
                    int hyphenCount = 0;
                    int underBarCount = 0;
                    string fileName = Rbf.GetFileNameWithoutExt(sfd.FileName);
                    foreach (char c in fileName)
                    {
                        if (c.Equals('-')) hyphenCount += 1;
                        else if (c.Equals('_')) underBarCount += 1;
                    }
                    if (hyphenCount > 1)
                    {
                        MessageBox.Show("ﾌｧｲﾙ名中の(-)は1文字以下として下さい。", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // A rejected name returns without saving and without changing m_FileName
                        // or the remembered folders.
                        return;
                    }
                    if (underBarCount > 0)
                    {
                        MessageBox.Show("ﾌｧｲﾙ名中に(_)ｱﾝﾀﾞｰｽｺｱは使用できません。", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Saving happens only after all checks pass. The folder and file name are
                    // recorded afterwards, so a failed save leaves them unchanged.
                    this.SaveData(sfd.FileName);
                    dp.Mode = ModeEnum.None;
                    if (mnu.Equals(mnuSaveTemplateFolder) || mnu.Equals(tmnSaveTemplateFolder)) m_TemplateFolder = Path.GetDirectoryName(sfd.FileName);
                    else if (mnu.Equals(mnuSaveContractorFolder) || mnu.Equals(tmnSaveContractorFolder)) m_ContractorFolder = Path.GetDirectoryName(sfd.FileName);
                    else m_JobFolder = Path.GetDirectoryName(sfd.FileName);
                    m_FileName = sfd.FileName;
                    this.Text = System.Windows.Forms.Application.ProductName + "：" + Rbf.GetFileNameWithoutExt(m_FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Saves over the current file after the user confirms. When there is no existing file, it
        /// falls back to save-as.
        /// </summary>
        private void mnuOverWrite_Click(object sender, System.EventArgs e)
        {
            try
            {
                string folder = m_FileName == string.Empty ? string.Empty : Path.GetDirectoryName(m_FileName);
                // The same Check as save-as runs first, and a failure stops before any prompt.
                Boolean b = Check();
                if (!b)
                {
                    MessageBox.Show("設定に不備があります。", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // File.Exists returns false for an empty m_FileName, so a new document goes to
                // mnuSave_Click with mnuSaveTemplateFolder as sender and starts in the
                // template-folder chain.
                if (File.Exists(m_FileName))
                {
                    DialogResult result = MessageBox.Show(m_FileName + "\nに上書きします。よろしいですか？", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.OK)
                    {
                        // If the user does not choose OK, nothing is written.
                        this.SaveData(m_FileName);
                        dp.Mode = ModeEnum.None;
                    }
                }
                else mnuSave_Click(mnuSaveTemplateFolder, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion ファイルに関する処理
    }
}
