/*
 * Drives the footing drawing editor. m_Mode holds the chosen layer form, and the Add, Edit, Move,
 * Copy and Delete buttons turn it and m_Command into a panel mode. Each button first calls
 * SetLayer, which picks the pen and makes only that layer's objects pickable. The panel then
 * raises drawn and selected events. Their handlers ask for diameters or offsets in dialogs, and
 * the selection handlers push an undo snapshot before changing a collection; each handler ends by
 * reapplying the layer check boxes through SetLayerStatus. Menu commands select by area, by
 * several picks or everything visible, and measure, trim, zoom and toggle snapping. A grid bound
 * to m_Table holds the settings, and m_Status keeps the status text that mouse-over hints only
 * replace for a while.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Windows.Forms;
    using Application = System.Windows.Forms.Application;

    public partial class frmFooting
    {
        #region 列挙
        /// <summary>選択中の操作</summary>
        private enum SelectedCommandEnum { Add, Edit, Move, Copy, Delete }

        /// <summary>選択中のレイヤ（作図の種類）</summary>
        private enum SelectedModeEnum { SubLine, Outline, OutlinePolygon, UpperMainBar, LowerMainBar, MidBar, TransmitBar, BaseBar, BaseBarPolyline, Stirrup, StirrupPolyline, Parts, PartsPolyline, Text }
        #endregion

        #region フィールド
        /// <summary>Layer name of the text objects; it has no LayerEnum value.</summary>
        private const string TextLayer = "Text";

        /// <summary>
        /// Application object from the main window; it supplies the undo folders, the dot and dash
        /// patterns, the bar shapes by diameter and the contractor list, and it is used without
        /// null checks everywhere in this form.
        /// </summary>
        private Rbf m_Rbf = null;
        /// <summary>
        /// Created in the load handler from m_Rbf's undo and redo folders. Every handler that
        /// changes the drawing works through it, and its AfterUndo and AfterRedo flags decide which
        /// stack a new edit clears.
        /// </summary>
        private UndoRedoManager m_Urm = null;
        /// <summary>
        /// Rows of the property grid. SetGrid binds it and looks up the columns F_Name, F_Value,
        /// F_Item and F_Order by name; F_Item is the key fg_BeforeEdit switches on.
        /// </summary>
        private DataTable m_Table = null;
        /// <summary>
        /// The layer form in force. With m_Command it decides the panel mode each command button
        /// sets, the pen SetLayer prepares and the caption in the status text.
        /// </summary>
        private SelectedModeEnum m_Mode = SelectedModeEnum.SubLine;
        /// <summary>
        /// Panel mode to go back to after a line-angle measurement; mnuLineSlope_Click fills it.
        /// </summary>
        private ModeEnum m_PrevMode = ModeEnum.None;
        /// <summary>
        /// Last command button pressed; SetCommandStatus shows it in bold and picks its prompt from
        /// it.
        /// </summary>
        private SelectedCommandEnum m_Command = SelectedCommandEnum.Add;
        private string m_FileName = string.Empty;
        /// <summary>
        /// Font given to new text objects when the Text layer is chosen.
        /// </summary>
        private Font m_Font = new Font("ＭＳ ゴシック", 9);
        /// <summary>
        /// Layer name that new objects are drawn on. SetLayer writes it and SetLinePen reads it;
        /// the Text case uses TextLayer, which has no LayerEnum value.
        /// </summary>
        private string m_Layer = LayerEnum.SubLine.ToString();
        /// <summary>
        /// Last move or copy offset entered, offered again in the next distance dialog; for base
        /// lines only the axis that applied is updated.
        /// </summary>
        private float m_PrevX = 0;
        private float m_PrevY = 0;
        /// <summary>
        /// While true, the change handler of the layer check boxes is meant to skip its redraw;
        /// SetAllLayers raises it around its batch of changes and lowers it in finally.
        /// </summary>
        private bool m_AvoidLayerStatusChanged = false;
        private string m_JobFolder = string.Empty;
        private string m_TemplateFolder = string.Empty;
        private string m_ContractorFolder = string.Empty;
        /// <summary>False until a layer has been chosen; the command buttons stay disabled until then.</summary>
        private bool m_LayerSelected = false;
        /// <summary>The explanation shown in the status bar when no control is under the mouse.</summary>
        private string m_Status = string.Empty;
        #endregion

        #region コントロール
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem ctmLine;
        private System.Windows.Forms.ToolStripMenuItem ctmLinear;
        private System.Windows.Forms.ToolStripMenuItem ctmLowerMainBar;
        private System.Windows.Forms.ToolStripMenuItem ctmPolygon;
        private System.Windows.Forms.ToolStripMenuItem ctmPolyline;
        private System.Windows.Forms.ToolStripMenuItem ctmUpperMainBar;
        private System.Windows.Forms.ToolStripMenuItem mnuAllCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuAllDelete;
        private System.Windows.Forms.ToolStripMenuItem mnuAllMove;
        private System.Windows.Forms.ToolStripMenuItem mnuAngle;
        private System.Windows.Forms.ToolStripMenuItem mnuAngle0;
        private System.Windows.Forms.ToolStripMenuItem mnuAngle30;
        private System.Windows.Forms.ToolStripMenuItem mnuAngle45;
        private System.Windows.Forms.ToolStripMenuItem mnuAngle60;
        private System.Windows.Forms.ToolStripMenuItem mnuAngle90;
        private System.Windows.Forms.ToolStripMenuItem mnuArea;
        private System.Windows.Forms.ToolStripMenuItem mnuAreaCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuAreaDelete;
        private System.Windows.Forms.ToolStripMenuItem mnuAreaMove;
        private System.Windows.Forms.ToolStripMenuItem mnuAreaZoom;
        private System.Windows.Forms.ToolStripMenuItem mnuAssist;
        private System.Windows.Forms.ToolStripMenuItem mnuChangeBar;
        private System.Windows.Forms.ToolStripMenuItem mnuClose;
        private System.Windows.Forms.ToolStripMenuItem mnuDisplayAll;
        private System.Windows.Forms.ToolStripMenuItem mnuDistanceFromLtoL;
        private System.Windows.Forms.ToolStripMenuItem mnuDistanceFromPtoP;
        private System.Windows.Forms.ToolStripMenuItem mnuDrawingArea;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuHideAll;
        private System.Windows.Forms.ToolStripMenuItem mnuLTrim;
        private System.Windows.Forms.ToolStripMenuItem mnuLineSlope;
        private System.Windows.Forms.ToolStripMenuItem mnuManual;
        private System.Windows.Forms.ToolStripMenuItem mnuMeasure;
        private System.Windows.Forms.ToolStripMenuItem mnuMultiCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuMultiDelete;
        private System.Windows.Forms.ToolStripMenuItem mnuMultiMove;
        private System.Windows.Forms.ToolStripMenuItem mnuNew;
        private System.Windows.Forms.ToolStripMenuItem mnuOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenContractorFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenJobFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenTemplateFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuOverWrite;
        private System.Windows.Forms.ToolStripMenuItem mnuPrint;
        private System.Windows.Forms.ToolStripMenuItem mnuRTrim;
        private System.Windows.Forms.ToolStripMenuItem mnuRedo;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveContractorFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveJobFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveTemplateFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectAll;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectArea;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectMulti;
        private System.Windows.Forms.ToolStripMenuItem mnuSetAngle;
        private System.Windows.Forms.ToolStripMenuItem mnuShowAll;
        private System.Windows.Forms.ToolStripMenuItem mnuShowBaseBar;
        private System.Windows.Forms.ToolStripMenuItem mnuShowDimension;
        private System.Windows.Forms.ToolStripMenuItem mnuShowMainBar;
        private System.Windows.Forms.ToolStripMenuItem mnuShowMidBar;
        private System.Windows.Forms.ToolStripMenuItem mnuShowOutline;
        private System.Windows.Forms.ToolStripMenuItem mnuShowParts;
        private System.Windows.Forms.ToolStripMenuItem mnuShowStirrup;
        private System.Windows.Forms.ToolStripMenuItem mnuShowSubLine;
        private System.Windows.Forms.ToolStripMenuItem mnuShowText;
        private System.Windows.Forms.ToolStripMenuItem mnuShowTransmitBar;
        private System.Windows.Forms.ToolStripMenuItem mnuStretch;
        private System.Windows.Forms.ToolStripMenuItem mnuTool;
        private System.Windows.Forms.ToolStripMenuItem mnuTrim;
        private System.Windows.Forms.ToolStripMenuItem mnuUndo;
        private System.Windows.Forms.ToolStripMenuItem mnuVersion;
        private System.Windows.Forms.ToolStripMenuItem mnuView;
        private System.Windows.Forms.ToolStripMenuItem mnuZoom;
        private System.Windows.Forms.ToolStripMenuItem tmnAllCopy;
        private System.Windows.Forms.ToolStripMenuItem tmnAllDelete;
        private System.Windows.Forms.ToolStripMenuItem tmnAllMove;
        private System.Windows.Forms.ToolStripMenuItem tmnAreaCopy;
        private System.Windows.Forms.ToolStripMenuItem tmnAreaDelete;
        private System.Windows.Forms.ToolStripMenuItem tmnAreaMove;
        private System.Windows.Forms.ToolStripMenuItem tmnLTrim;
        private System.Windows.Forms.ToolStripMenuItem tmnMultiCopy;
        private System.Windows.Forms.ToolStripMenuItem tmnMultiDelete;
        private System.Windows.Forms.ToolStripMenuItem tmnMultiMove;
        private System.Windows.Forms.ToolStripMenuItem tmnOpenContractorFolder;
        private System.Windows.Forms.ToolStripMenuItem tmnOpenJobFolder;
        private System.Windows.Forms.ToolStripMenuItem tmnOpenTemplateFolder;
        private System.Windows.Forms.ToolStripMenuItem tmnRTrim;
        private System.Windows.Forms.ToolStripMenuItem tmnSaveContractorFolder;
        private System.Windows.Forms.ToolStripMenuItem tmnSaveJobFolder;
        private System.Windows.Forms.ToolStripMenuItem tmnSaveTemplateFolder;
        private System.Windows.Forms.CheckBox chkBaseBar;
        private System.Windows.Forms.CheckBox chkDimension;
        private System.Windows.Forms.CheckBox chkMainBar;
        private System.Windows.Forms.CheckBox chkMidBar;
        private System.Windows.Forms.CheckBox chkOutline;
        private System.Windows.Forms.CheckBox chkParts;
        private System.Windows.Forms.CheckBox chkStirrup;
        private System.Windows.Forms.CheckBox chkSubLine;
        private System.Windows.Forms.CheckBox chkText;
        private System.Windows.Forms.CheckBox chkTransmitBar;
        private System.Windows.Forms.ToolStripButton tbtAssist;
        private System.Windows.Forms.ToolStripButton tbtChangeBar;
        private System.Windows.Forms.ToolStripButton tbtDrawingArea;
        private System.Windows.Forms.ToolStripButton tbtLineSlope;
        private System.Windows.Forms.ToolStripButton tbtNew;
        private System.Windows.Forms.ToolStripButton tbtOverWrite;
        private System.Windows.Forms.ToolStripButton tbtPrint;
        private System.Windows.Forms.ToolStripButton tbtRedo;
        private System.Windows.Forms.ToolStripButton tbtStretch;
        private System.Windows.Forms.ToolStripButton tbtUndo;
        private System.Windows.Forms.RadioButton rdoBaseBar;
        private System.Windows.Forms.RadioButton rdoMainBar;
        private System.Windows.Forms.RadioButton rdoMidBar;
        private System.Windows.Forms.RadioButton rdoOutline;
        private System.Windows.Forms.RadioButton rdoParts;
        private System.Windows.Forms.RadioButton rdoStirrup;
        private System.Windows.Forms.RadioButton rdoSubLine;
        private System.Windows.Forms.RadioButton rdoText;
        private System.Windows.Forms.RadioButton rdoTransmitBar;
        private System.Windows.Forms.ToolStripSeparator mnuSep0;
        private System.Windows.Forms.ToolStripSeparator mnuSep3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripDropDownButton tdbOpen;
        private System.Windows.Forms.ToolStripDropDownButton tdbSave;
        private System.Windows.Forms.ToolStripDropDownButton tdbSelectAll;
        private System.Windows.Forms.ToolStripDropDownButton tdbSelectArea;
        private System.Windows.Forms.ToolStripDropDownButton tdbSelectMulti;
        private System.Windows.Forms.ToolStripDropDownButton tdbTrim;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnMove;
        private System.Windows.Forms.ContextMenuStrip ctmLinearParts;
        private System.Windows.Forms.ContextMenuStrip ctmMainBar;
        private System.Windows.Forms.ContextMenuStrip ctmOutline;
        private System.Windows.Forms.ToolStripStatusLabel slCoordinate;
        private System.Windows.Forms.ToolStripStatusLabel slExplain;
        private System.Windows.Forms.ToolStripStatusLabel slNote;
        /// <summary>
        /// The drawing panel; its Mode decides what the next clicks do and which of its events
        /// fire.
        /// </summary>
        private SYRALIO.DrawingPanel dp;
        private SYRALIO.DrawingPanel dpLegend;
        private System.Windows.Forms.GroupBox grpCommand;
        private System.Windows.Forms.GroupBox grpLayer;
        private System.Windows.Forms.Label lblLegend;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.LinkLabel lnkCheckOff;
        private System.Windows.Forms.LinkLabel lnkCheckOn;
        private System.Windows.Forms.ErrorProvider err;
        /// <summary>
        /// Property grid bound to m_Table by SetGrid.
        /// </summary>
        private SYRALIO.FlexGridEx fg;
        private System.Windows.Forms.MenuStrip mnu;
        private System.Windows.Forms.OpenFileDialog ofd;
        private System.Drawing.Printing.PrintDocument pd;
        private System.Windows.Forms.SaveFileDialog sfd;
        private System.Windows.Forms.StatusStrip sts;
        private System.Windows.Forms.ToolTip tip;
        /// <summary>
        /// One-shot timer; tm_Tick clears the measurement tooltip and stops the timer.
        /// </summary>
        private System.Windows.Forms.Timer tm;
        private System.Windows.Forms.ToolStrip ts;
        private System.Windows.Forms.ToolStripLabel tslAngle;
        /// <summary>
        /// Angle in degrees by which single bar sections are turned when moved or copied; see
        /// RotateByAngleBox.
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox ttxAngle;
        #endregion

        #region 初期化
        /// <summary>
        /// rbf must not be null; the load and close handlers use it without checking.
        /// </summary>
        public frmFooting(Rbf rbf)
        {
            // The controls must exist before m_Rbf is stored, because the load handler uses both.
            InitializeComponent();
            m_Rbf = rbf;
        }
        #endregion

        #region フォームイベント
        private void frmFooting_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = Application.ProductName + "：新規";

                // The footing editor shares the undo folders with the main window, which clears
                // its own stacks before opening this form.
                m_Rbf.CreateUndoRedoFolder();
                // Needs the folders created by the line before it.
                m_Urm = new UndoRedoManager(m_Rbf.UndoFolder, m_Rbf.RedoFolder);

                // The table must exist and hold its first record before SetGrid binds it, because
                // SetGrid looks up the columns by name.
                CreateTable();
                AddEmptyRecord();
                SetGrid();

                dp.Mode = ModeEnum.None;
                dp.DotPattern = Rbf.DotPattern;
                dp.DashPattern = Rbf.DashPattern;
                dp.DashDotPattern = Rbf.DashDotPattern;

                // The next lines read DrawingAreaX and DrawingAreaY from dp.JobInfo after this
                // call, and the larger one sizes the grid. For example, X = 12000, Y = 8000 and
                // XPitch = 1000 give XGrid = (int)(12000 / 2 / 1000) + 2 = 8.
                SetDefaultDrawingArea();
                float x = Convert.ToSingle(dp.JobInfo["DrawingAreaX"]);
                float y = Convert.ToSingle(dp.JobInfo["DrawingAreaY"]);
                if (x > y) dp.XGrid = (int)(x / 2.0f / dp.XPitch) + 2;
                else dp.XGrid = (int)(y / 2.0f / dp.XPitch) + 2;
                dp.YGrid = 3;
                // The panels fit their new grids to their size.
                dp.UpdateRatio();
                // The axes and the legend are drawn only after the grid is fixed and the ratio
                // updated.
                DrawBaseLine();
                DrawLegend();
                dpLegend.UpdateRatio();

                // No layer is chosen yet, so there is nothing for a command to act on.
                btnAdd.Enabled = false;
                btnEdit.Enabled = false;
                btnMove.Enabled = false;
                btnCopy.Enabled = false;
                btnDelete.Enabled = false;
                SetStatus("レイヤを選択して下さい。");

                // Applies the check boxes to the axes just drawn.
                SetLayerStatus();
                // Cleared last, so the drawing done during setup does not count as a change and
                // closing an untouched form asks nothing.
                dp.Changed = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // As in the main window the handlers are wired after the setup, also when it
                // failed. m_Urm must exist by now.
                AddHandler();
                AddOtherHandler();
            }
        }

        private void frmFooting_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Only a drawing marked as changed asks. Cancel keeps the form open; OK lets it
                // close and discards the edits.
                if (dp.Changed)
                {
                    DialogResult result = MessageBox.Show("ﾃﾞｰﾀは変更されています。破棄してよろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Cancel) e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void frmFooting_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The undo files of this form are of no use to the main window.
                m_Rbf.DeleteUndoRedoFiles();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Wires what AddHandler leaves out: the show/hide-all items and links, the area
        /// measurement, and the polyline/line submenu of base bars, stirrups and parts.
        /// </summary>
        private void AddOtherHandler()
        {
            // The menu item and the link share one handler for show all and one for hide all; both
            // end in SetAllLayers.
            this.mnuShowAll.Click += new EventHandler(this.mnuShowAll_Click);
            this.mnuHideAll.Click += new EventHandler(this.mnuHideAll_Click);
            this.lnkCheckOn.LinkClicked += new LinkLabelLinkClickedEventHandler(this.mnuShowAll_Click);
            this.lnkCheckOff.LinkClicked += new LinkLabelLinkClickedEventHandler(this.mnuHideAll_Click);
            this.mnuArea.Click += new EventHandler(this.mnuArea_Click);
            // dp_FinishMeasuringArea returns at once unless the panel is in Area mode.
            this.dp.FinishMeasuring += new DrawingPanel.FinishMeasuringEventHandler(this.dp_FinishMeasuringArea);
            // Radio buttons of the three bar layers that have both a line form and a polyline
            // form; ctmPolyline and ctmLinear choose between the two.
            this.rdoBaseBar.Click += new EventHandler(this.rdoBaseBar_Click);
            this.rdoStirrup.Click += new EventHandler(this.rdoStirrup_Click);
            this.rdoParts.Click += new EventHandler(this.rdoParts_Click);
            this.ctmPolyline.Click += new EventHandler(this.ctmPolyline_Click);
            this.ctmLinear.Click += new EventHandler(this.ctmLinear_Click);
        }

        /// <summary>
        /// Binds the property grid to m_Table: item names read-only, values editable.
        /// </summary>
        private void SetGrid()
        {
            // Binding first creates the columns that the following lines look up by name. Sorting
            // is turned off so the rows keep the order of the table.
            fg.DataSource = m_Table;
            foreach (DataGridViewColumn column in fg.Columns) column.SortMode = DataGridViewColumnSortMode.NotSortable;
            fg.Columns["F_Name"].HeaderText = "項目";
            fg.Columns["F_Name"].FillWeight = 45;
            fg.Columns["F_Value"].HeaderText = "設定値";
            fg.Columns["F_Value"].FillWeight = 55;
            fg.Columns["F_Name"].ReadOnly = true;
            // F_Item carries the key that fg_BeforeEdit switches on; it and F_Order stay hidden.
            fg.Columns["F_Item"].Visible = false;
            fg.Columns["F_Order"].Visible = false;
        }
        #endregion

        #region 状態表示
        /// <summary>
        /// Sets all nine layer radio buttons back to the regular font.
        /// </summary>
        private void SetDefaultLayerButtonFont()
        {
            Font font = new Font("ＭＳ ゴシック", 9, FontStyle.Regular);
            RadioButton[] buttons = { rdoSubLine, rdoOutline, rdoMainBar, rdoMidBar, rdoTransmitBar, rdoBaseBar, rdoStirrup, rdoParts, rdoText };
            foreach (RadioButton rdo in buttons) rdo.Font = font;
        }

        /// <summary>
        /// A layer has been chosen: every command button is usable again. SetCommandStatus then
        /// disables those that do not apply to the layer.
        /// </summary>
        private void SetCommandButtonEnabled()
        {
            // Set here and never cleared in this file; SetCommandStatus and mnuChangeBar check it.
            m_LayerSelected = true;
            btnAdd.Enabled = true;
            btnEdit.Enabled = true;
            btnMove.Enabled = true;
            btnCopy.Enabled = true;
            btnDelete.Enabled = true;
        }

        /// <summary>
        /// Shows the current command in bold, disables the commands the layer has no use for and
        /// puts the layer, command and what to do next into the status bar.
        /// </summary>
        private void SetCommandStatus()
        {
            // Before a layer is chosen only the prompt is shown. The button fonts and enabled
            // states are left alone.
            if (!m_LayerSelected)
            {
                SetStatus("レイヤを選択して下さい。");
                return;
            }

            Font regular = new Font("ＭＳ ゴシック", 9, FontStyle.Regular);
            Font bold = new Font("ＭＳ ゴシック", 9, FontStyle.Bold);
            Button[] buttons = { btnAdd, btnEdit, btnMove, btnCopy, btnDelete };
            // Every button goes back to regular before the current one is made bold.
            foreach (Button b in buttons) b.Font = regular;

            // Sub lines are copies of the axes, and outlines carry no settings.
            if (m_Mode == SelectedModeEnum.SubLine)
            {
                // These lines only disable buttons; the buttons come back through
                // SetCommandButtonEnabled.
                btnAdd.Enabled = false;
                btnEdit.Enabled = false;
            }
            else if (m_Mode == SelectedModeEnum.Outline || m_Mode == SelectedModeEnum.OutlinePolygon)
            {
                btnEdit.Enabled = false;
            }

            // Default, kept if m_Command matches no case.
            Button current = btnAdd;
            string prompt = string.Empty;
            switch (m_Command)
            {
                case SelectedCommandEnum.Add:
                    current = btnAdd;
                    if (m_Mode == SelectedModeEnum.Text) prompt = "文字を配置する位置をクリックして下さい。";
                    else if (IsPointMode()) prompt = "鉄筋の位置をクリックして下さい。";
                    else prompt = "作図して下さい。";
                    break;
                case SelectedCommandEnum.Edit:
                    current = btnEdit;
                    if (m_Mode == SelectedModeEnum.Text) prompt = "編集する文字を選択して下さい。";
                    else prompt = "鉄筋径・長さを設定する鉄筋を選択して下さい。";
                    break;
                case SelectedCommandEnum.Move:
                    current = btnMove;
                    prompt = "移動するｵﾌﾞｼﾞｪｸﾄを選択して下さい。";
                    break;
                case SelectedCommandEnum.Copy:
                    current = btnCopy;
                    prompt = "複写するｵﾌﾞｼﾞｪｸﾄを選択して下さい。";
                    break;
                case SelectedCommandEnum.Delete:
                    current = btnDelete;
                    prompt = "削除するｵﾌﾞｼﾞｪｸﾄを選択して下さい。";
                    break;
            }
            current.Font = bold;
            // Example: for the stirrup polyline form with Add, the text is the stirrup caption
            // with (ﾎﾟﾘﾗｲﾝ), a full-width colon, the Add button text without spaces, two spaces
            // and the drawing prompt. SetStatus keeps it as m_Status.
            SetStatus(GetModeCaption() + "：" + current.Text.Replace(" ", string.Empty) + "  " + prompt);
        }

        /// <summary>
        /// Shows text in the status bar and keeps it for when the mouse leaves a control.
        /// </summary>
        private void SetStatus(string text)
        {
            // Control_MouseLeave and the grid restore m_Status, so only texts set here outlast a
            // mouse-over.
            m_Status = text;
            slExplain.Text = text;
        }

        /// <summary>
        /// For a command from the menus: no command button is current any more.
        /// </summary>
        private void SetMenuStatus(string text)
        {
            // Menu commands run outside the Add-to-Delete buttons, so no button stays bold;
            // m_Command itself is left as it was.
            Font regular = new Font("ＭＳ ゴシック", 9, FontStyle.Regular);
            Button[] buttons = { btnAdd, btnEdit, btnMove, btnCopy, btnDelete };
            foreach (Button b in buttons) b.Font = regular;
            SetStatus(text);
        }

        /// <summary>
        /// Returns the caption of the layer radio button, with a suffix where one button covers two
        /// forms. Both main bar modes share the main bar caption, and the only value not listed,
        /// Text, falls to the default.
        /// </summary>
        private string GetModeCaption()
        {
            switch (m_Mode)
            {
                case SelectedModeEnum.SubLine: return rdoSubLine.Text;
                case SelectedModeEnum.Outline: return rdoOutline.Text + "(線分)";
                case SelectedModeEnum.OutlinePolygon: return rdoOutline.Text + "(多角形)";
                case SelectedModeEnum.UpperMainBar:
                case SelectedModeEnum.LowerMainBar: return rdoMainBar.Text;
                case SelectedModeEnum.MidBar: return rdoMidBar.Text;
                case SelectedModeEnum.TransmitBar: return rdoTransmitBar.Text;
                case SelectedModeEnum.BaseBar: return rdoBaseBar.Text + "(線分)";
                case SelectedModeEnum.BaseBarPolyline: return rdoBaseBar.Text + "(ﾎﾟﾘﾗｲﾝ)";
                case SelectedModeEnum.Stirrup: return rdoStirrup.Text + "(線分)";
                case SelectedModeEnum.StirrupPolyline: return rdoStirrup.Text + "(ﾎﾟﾘﾗｲﾝ)";
                case SelectedModeEnum.Parts: return rdoParts.Text + "(線分)";
                case SelectedModeEnum.PartsPolyline: return rdoParts.Text + "(ﾎﾟﾘﾗｲﾝ)";
                default: return rdoText.Text;
            }
        }

        /// <summary>
        /// Shows or hides every object by the layer check boxes. The diameter labels share the
        /// layer of their bar; lengths and angles are on the Dimension layer.
        /// </summary>
        private void SetLayerStatus()
        {
            // Both main bar layers follow the one main bar check box. The keys are layer names, so
            // the names SetLayer gives must match them.
            Dictionary<string, bool> show = new Dictionary<string, bool>();
            show[LayerEnum.SubLine.ToString()] = chkSubLine.Checked;
            show[LayerEnum.Outline.ToString()] = chkOutline.Checked;
            show[LayerEnum.UpperMainBar.ToString()] = chkMainBar.Checked;
            show[LayerEnum.LowerMainBar.ToString()] = chkMainBar.Checked;
            show[LayerEnum.MidBar.ToString()] = chkMidBar.Checked;
            show[LayerEnum.TransmitBar.ToString()] = chkTransmitBar.Checked;
            show[LayerEnum.BaseBar.ToString()] = chkBaseBar.Checked;
            show[LayerEnum.Stirrup.ToString()] = chkStirrup.Checked;
            show[LayerEnum.Parts.ToString()] = chkParts.Checked;
            show[TextLayer] = chkText.Checked;
            show[LayerEnum.Dimension.ToString()] = chkDimension.Checked;

            // Objects with no layer, or with a layer not in the map, keep their visibility as it
            // was.
            Action<ObjectBase> apply = o => { if (o.Layer != null && show.ContainsKey(o.Layer)) o.Visible = show[o.Layer]; };
            // Every collection of the panel is walked, base lines and arcs included.
            dp.BaseLines.ForEach(apply);
            dp.Lines.ForEach(apply);
            dp.Points.ForEach(apply);
            dp.Polylines.ForEach(apply);
            dp.Polygons.ForEach(apply);
            dp.Arcs.ForEach(apply);
            dp.Strings.ForEach(apply);
            // One repaint after all objects are set.
            dp.Refresh();
        }

        private void mnuShowAll_Click(object sender, EventArgs e)
        {
            SetAllLayers(true);
        }

        private void mnuHideAll_Click(object sender, EventArgs e)
        {
            SetAllLayers(false);
        }

        /// <summary>
        /// Checks or clears every layer menu item and check box, then applies them once.
        /// </summary>
        private void SetAllLayers(bool visible)
        {
            try
            {
                // The two arrays hold the layers in the same order, also used in
                // Control_MouseEnter.
                ToolStripMenuItem[] items = { mnuShowSubLine, mnuShowOutline, mnuShowMainBar, mnuShowMidBar, mnuShowTransmitBar, mnuShowBaseBar, mnuShowStirrup, mnuShowParts, mnuShowText, mnuShowDimension };
                CheckBox[] boxes = { chkSubLine, chkOutline, chkMainBar, chkMidBar, chkTransmitBar, chkBaseBar, chkStirrup, chkParts, chkText, chkDimension };
                foreach (ToolStripMenuItem item in items) item.Checked = visible;

                // The check boxes would each run LayerStatus_Changed and redraw once per box.
                m_AvoidLayerStatusChanged = true;
                foreach (CheckBox box in boxes) box.Checked = visible;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Reset and applied in finally, so the layers are shown as checked even if setting
                // the boxes failed.
                m_AvoidLayerStatusChanged = false;
                SetLayerStatus();
            }
        }

        private void Control_MouseEnter(object sender, EventArgs e)
        {
            string text = string.Empty;
            // The sender is either a tool strip item or a control; each branch builds the hint
            // from its text.
            ToolStripItem item = sender as ToolStripItem;
            Control control = sender as Control;

            if (item != null)
            {
                text = item.Text;
                // The items of a drop-down name only the target; the owner names the command.
                ToolStripDropDownItem owner = item.OwnerItem as ToolStripDropDownItem;
                // Example: an item in a drop-down shows its owner's text, a full-width colon, then
                // its own text.
                if (owner != null) text = owner.Text + "：" + text;
                // The angle box shows a fixed hint instead of its contents.
                if (item == ttxAngle) text = "移動・複写の方向の角度(度)";
            }
            else if (control is RadioButton) text = control.Text + "のレイヤを選択します。";
            else if (control is CheckBox)
            {
                CheckBox[] boxes = { chkSubLine, chkOutline, chkMainBar, chkMidBar, chkTransmitBar, chkBaseBar, chkStirrup, chkParts, chkText, chkDimension };
                ToolStripMenuItem[] items = { mnuShowSubLine, mnuShowOutline, mnuShowMainBar, mnuShowMidBar, mnuShowTransmitBar, mnuShowBaseBar, mnuShowStirrup, mnuShowParts, mnuShowText, mnuShowDimension };
                // The two arrays run in parallel, so the index of the box picks the menu item
                // whose text names the layer. A box not in the list leaves the text empty.
                int i = Array.IndexOf(boxes, control);
                if (i >= 0) text = items[i].Text + "の表示・非表示を切り替えます。";
            }
            else if (control != null) text = control.Text.Replace(" ", string.Empty);

            // Written straight to the label, not through SetStatus, so Control_MouseLeave can
            // bring back m_Status.
            slExplain.Text = text;
        }

        private void Control_MouseLeave(object sender, EventArgs e)
        {
            slExplain.Text = m_Status;
        }
        #endregion

        #region レイヤ・コマンド
        /// <summary>
        /// True for the four modes whose objects are bar sections placed as points, not lines.
        /// </summary>
        private bool IsPointMode()
        {
            return m_Mode == SelectedModeEnum.UpperMainBar || m_Mode == SelectedModeEnum.LowerMainBar ||
                m_Mode == SelectedModeEnum.MidBar || m_Mode == SelectedModeEnum.TransmitBar;
        }

        /// <summary>
        /// Sets m_Layer from m_Mode, the pen the panel draws new objects with, and makes only the
        /// objects of that layer pickable.
        /// </summary>
        private void SetLayer()
        {
            // Everything is made unpickable first. The switch then enables only the current layer,
            // so a click cannot act on another layer's objects.
            dp.Points.SetEnabled(false);
            dp.Lines.SetEnabled(false);
            dp.Polygons.SetEnabled(false);
            dp.Strings.SetEnabled(false);
            dp.BaseLines.SetEnabled(false);
            // Master is the default select mode. The move and copy buttons switch polygons and
            // text to Multi only after this call, so that order must be kept.
            dp.SelectMode = SelectModeEnum.Master;

            switch (m_Mode)
            {
                case SelectedModeEnum.SubLine:
                    m_Layer = LayerEnum.SubLine.ToString();
                    // The axes and the sub lines are the objects of this layer.
                    dp.BaseLines.SetEnabled(true);
                    dp.BaseLines.Layer = m_Layer;
                    dp.BaseLines.Color = Color.Black;
                    dp.BaseLines.Width = 0.5f;
                    dp.BaseLines.Style = DashStyle.Dot;
                    break;
                case SelectedModeEnum.Outline:
                    m_Layer = LayerEnum.Outline.ToString();
                    SetLinePen(Color.Black, 1f, DashStyle.Solid);
                    dp.Lines.SetEnabled(m_Layer, true);
                    break;
                case SelectedModeEnum.OutlinePolygon:
                    m_Layer = LayerEnum.Outline.ToString();
                    dp.Polygons.Layer = m_Layer;
                    dp.Polygons.Color = Color.Black;
                    dp.Polygons.Width = 1f;
                    dp.Polygons.Style = DashStyle.Solid;
                    dp.Polygons.SetEnabled(m_Layer, true, false);
                    break;
                case SelectedModeEnum.UpperMainBar:
                case SelectedModeEnum.LowerMainBar:
                case SelectedModeEnum.MidBar:
                case SelectedModeEnum.TransmitBar:
                    // The layer name is the mode's own name. These four SelectedModeEnum names
                    // must therefore match the LayerEnum names that SetLayerStatus uses as keys.
                    m_Layer = m_Mode.ToString();
                    dp.Points.Layer = m_Layer;
                    dp.Points.Color = Color.Red;
                    dp.Points.Width = 1f;
                    dp.Points.Style = DashStyle.Solid;
                    // The marker shows the diameter most recently placed on this layer, or D13 if
                    // none is placed yet.
                    dp.Points.Shape = m_Rbf.GetBarShape(GetLastDiameter(m_Layer));
                    // Main bars are drawn larger than the web and base auxiliary bars.
                    float size = (m_Mode == SelectedModeEnum.UpperMainBar || m_Mode == SelectedModeEnum.LowerMainBar) ? Rbf.Dmain : Rbf.Dsub;
                    dp.Points.Size = new SizeF(size, size);
                    dp.Points.SetEnabled(m_Layer, true);
                    break;
                case SelectedModeEnum.BaseBar:
                // The line and polyline forms share one layer, so lines of the layer are pickable
                // in the polyline form too.
                case SelectedModeEnum.BaseBarPolyline:
                    m_Layer = LayerEnum.BaseBar.ToString();
                    SetLinePen(Color.Green, 1f, DashStyle.Solid);
                    dp.Lines.SetEnabled(m_Layer, true);
                    break;
                case SelectedModeEnum.Stirrup:
                case SelectedModeEnum.StirrupPolyline:
                    m_Layer = LayerEnum.Stirrup.ToString();
                    SetLinePen(Color.Blue, 1f, DashStyle.Solid);
                    dp.Lines.SetEnabled(m_Layer, true);
                    break;
                case SelectedModeEnum.Parts:
                case SelectedModeEnum.PartsPolyline:
                    m_Layer = LayerEnum.Parts.ToString();
                    SetLinePen(Color.Black, 1f, DashStyle.Solid);
                    dp.Lines.SetEnabled(m_Layer, true);
                    break;
                case SelectedModeEnum.Text:
                    m_Layer = TextLayer;
                    dp.Strings.Layer = m_Layer;
                    dp.Strings.Font = m_Font;
                    dp.Strings.SetEnabled(m_Layer, true);
                    break;
            }

            // Polylines and arcs have no collection switch: each one is pickable on its own layer only.
            for (int i = 0; i < dp.Polylines.Count; i++) dp.Polylines[i].Enabled = dp.Polylines[i].Layer == m_Layer;
            for (int i = 0; i < dp.Arcs.Count; i++) dp.Arcs[i].Enabled = dp.Arcs[i].Layer == m_Layer;
        }

        /// <summary>
        /// Sets the pen for new lines on m_Layer; SetLayer must set m_Layer before it calls this.
        /// </summary>
        private void SetLinePen(Color color, float width, DashStyle style)
        {
            dp.Lines.Layer = m_Layer;
            dp.Lines.Color = color;
            dp.Lines.Width = width;
            dp.Lines.Style = style;
            dp.Lines.StartShape = LineEndShapeEnum.Plain;
            dp.Lines.EndShape = LineEndShapeEnum.Plain;
        }

        /// <summary>
        /// The diameter of the last bar placed on the layer, or D13 when there is none yet.
        /// </summary>
        private string GetLastDiameter(string layer)
        {
            // Walks from the end, so the bar placed last wins; points without a Diameter entry are
            // skipped.
            for (int i = dp.Points.Count - 1; i >= 0; i--)
            {
                PointObject po = dp.Points[i];
                if (po.Layer == layer && po.Info.ContainsKey("Diameter")) return po.Info["Diameter"].ToString();
            }
            return "D13";
        }

        /// <summary>
        /// A bar section takes its diameter as name and its legend symbol as shape.
        /// </summary>
        private void SetBarDiameter(PointObject point, string diameter)
        {
            // The diameter is kept in three places: in Info for GetLastDiameter and the dialogs,
            // as the point's name, and as the legend symbol that m_Rbf gives for it.
            point.Info.Set("Diameter", diameter);
            point.Name = diameter;
            point.Shape = m_Rbf.GetBarShape(diameter);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // The command is set before SetLayer and SetCommandStatus run, so the status text
                // and the bold button match what the panel will do.
                m_Command = SelectedCommandEnum.Add;
                SetLayer();

                // Sub lines have no case here: SetCommandStatus disables their Add button, and the
                // panel mode stays as it was.
                switch (m_Mode)
                {
                    case SelectedModeEnum.Outline:
                    case SelectedModeEnum.BaseBar:
                    case SelectedModeEnum.Stirrup:
                    case SelectedModeEnum.Parts:
                        dp.Mode = ModeEnum.DrawLine;
                        break;
                    case SelectedModeEnum.BaseBarPolyline:
                    case SelectedModeEnum.StirrupPolyline:
                    case SelectedModeEnum.PartsPolyline:
                        // Vertices by clicks, ended by a double click.
                        dp.Mode = ModeEnum.EditPolyLine;
                        break;
                    case SelectedModeEnum.OutlinePolygon:
                        dp.Mode = ModeEnum.DrawPolyLine;
                        break;
                    case SelectedModeEnum.UpperMainBar:
                    case SelectedModeEnum.LowerMainBar:
                    case SelectedModeEnum.MidBar:
                    case SelectedModeEnum.TransmitBar:
                        dp.Mode = ModeEnum.DrawShapeKind;
                        break;
                    case SelectedModeEnum.Text:
                        // The text is asked first; the next click on the panel places it.
                        dp.Mode = ModeEnum.DrawHokyoArrow;
                        frmText frmText = new frmText(0);
                        try
                        {
                            frmText.Text = Application.ProductName + "：ﾃｷｽﾄ入力";
                            frmText.ShowDialog();
                            // Cancelling, or entering only spaces, adds nothing to the buffer,
                            // although the panel mode has already been changed.
                            if (!frmText.Cancel && frmText.DrawingText.Trim() != string.Empty)
                                dp.StringBuffer.Add(frmText.DrawingText, frmText.DrawingAngle, frmText.DrawingFont);
                        }
                        finally
                        {
                            frmText.Dispose();
                        }
                        break;
                }
                // Runs after the text dialog too, so the status then shows the placing prompt.
                SetCommandStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                m_Command = SelectedCommandEnum.Edit;
                SetLayer();

                // Each bar form gets its own selection mode; dp_PointSelected handles the SelPoint
                // case for sections.
                switch (m_Mode)
                {
                    case SelectedModeEnum.BaseBar:
                    case SelectedModeEnum.Stirrup:
                    case SelectedModeEnum.Parts:
                        dp.Mode = ModeEnum.SelectedLineOut;
                        break;
                    case SelectedModeEnum.BaseBarPolyline:
                    case SelectedModeEnum.StirrupPolyline:
                    case SelectedModeEnum.PartsPolyline:
                        dp.Mode = ModeEnum.SelectedPolylineOut;
                        break;
                    case SelectedModeEnum.UpperMainBar:
                    case SelectedModeEnum.LowerMainBar:
                    case SelectedModeEnum.MidBar:
                    case SelectedModeEnum.TransmitBar:
                        dp.Mode = ModeEnum.SelPoint;
                        break;
                    case SelectedModeEnum.Text:
                        dp.Mode = ModeEnum.InputCharacter;
                        break;
                    default:
                        // Sub lines and outlines have nothing to edit.
                        dp.Mode = ModeEnum.None;
                        break;
                }
                SetCommandStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnMove_Click(object sender, EventArgs e)
        {
            try
            {
                m_Command = SelectedCommandEnum.Move;
                SetLayer();

                switch (m_Mode)
                {
                    // dp_BaseLineSelected carries out the sub-line cases and refuses to move an
                    // axis.
                    case SelectedModeEnum.SubLine:
                        dp.Mode = ModeEnum.MoveLine;
                        break;
                    case SelectedModeEnum.Outline:
                    case SelectedModeEnum.BaseBar:
                    case SelectedModeEnum.Stirrup:
                    case SelectedModeEnum.Parts:
                        dp.Mode = ModeEnum.LineMove;
                        break;
                    case SelectedModeEnum.BaseBarPolyline:
                    case SelectedModeEnum.StirrupPolyline:
                    case SelectedModeEnum.PartsPolyline:
                        dp.Mode = ModeEnum.PolylineMove;
                        break;
                    case SelectedModeEnum.OutlinePolygon:
                    case SelectedModeEnum.Text:
                        // Polygons and texts move as a one-object selection, through
                        // dp_ObjectSelected.
                        dp.SelectMode = SelectModeEnum.Multi;
                        // Set after SetLayer, which reset the select mode to Master.
                        dp.Mode = ModeEnum.Move;
                        break;
                    case SelectedModeEnum.UpperMainBar:
                    case SelectedModeEnum.LowerMainBar:
                    case SelectedModeEnum.MidBar:
                    case SelectedModeEnum.TransmitBar:
                        dp.Mode = ModeEnum.MovePoint;
                        break;
                }
                SetCommandStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            try
            {
                m_Command = SelectedCommandEnum.Copy;
                SetLayer();

                switch (m_Mode)
                {
                    case SelectedModeEnum.SubLine:
                        // A copied axis or sub line becomes a new sub line in dp_BaseLineSelected.
                        dp.Mode = ModeEnum.CopyLine;
                        break;
                    case SelectedModeEnum.Outline:
                    case SelectedModeEnum.BaseBar:
                    case SelectedModeEnum.Stirrup:
                    case SelectedModeEnum.Parts:
                        dp.Mode = ModeEnum.LineCopy;
                        break;
                    case SelectedModeEnum.BaseBarPolyline:
                    case SelectedModeEnum.StirrupPolyline:
                    case SelectedModeEnum.PartsPolyline:
                        dp.Mode = ModeEnum.PolylineCopy;
                        break;
                    case SelectedModeEnum.OutlinePolygon:
                    case SelectedModeEnum.Text:
                        // As in btnMove_Click, Multi has to be set after SetLayer.
                        dp.SelectMode = SelectModeEnum.Multi;
                        dp.Mode = ModeEnum.Copy;
                        break;
                    case SelectedModeEnum.UpperMainBar:
                    case SelectedModeEnum.LowerMainBar:
                    case SelectedModeEnum.MidBar:
                    case SelectedModeEnum.TransmitBar:
                        dp.Mode = ModeEnum.CopyPoint;
                        break;
                }
                SetCommandStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                m_Command = SelectedCommandEnum.Delete;
                SetLayer();

                switch (m_Mode)
                {
                    case SelectedModeEnum.SubLine:
                        // Only sub lines are removed; dp_BaseLineSelected ignores a picked axis.
                        dp.Mode = ModeEnum.DeleteLine;
                        break;
                    case SelectedModeEnum.Outline:
                    case SelectedModeEnum.BaseBar:
                    case SelectedModeEnum.Stirrup:
                    case SelectedModeEnum.Parts:
                        dp.Mode = ModeEnum.LineRemove;
                        break;
                    case SelectedModeEnum.BaseBarPolyline:
                    case SelectedModeEnum.StirrupPolyline:
                    case SelectedModeEnum.PartsPolyline:
                        dp.Mode = ModeEnum.PolylineRemove;
                        break;
                    case SelectedModeEnum.OutlinePolygon:
                        dp.Mode = ModeEnum.SelectedPolygonOut;
                        break;
                    case SelectedModeEnum.UpperMainBar:
                    case SelectedModeEnum.LowerMainBar:
                    case SelectedModeEnum.MidBar:
                    case SelectedModeEnum.TransmitBar:
                        // dp_PointSelected removes the picked section at once, without asking.
                        dp.Mode = ModeEnum.DeletePoint;
                        break;
                    case SelectedModeEnum.Text:
                        dp.Mode = ModeEnum.StringOut;
                        break;
                }
                SetCommandStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 再作図・消去
        /// <summary>
        /// The bar layers that carry diameter, length and angle labels; all of them for an empty
        /// layer.
        /// </summary>
        private string[] GetBarLayers(string layer)
        {
            // The point layers of main, mid and transmit bars are not in the list used for an
            // empty layer.
            if (layer != string.Empty) return new string[] { layer };
            return new string[] { LayerEnum.Stirrup.ToString(), LayerEnum.BaseBar.ToString(), LayerEnum.Parts.ToString() };
        }

        /// <summary>
        /// Erases the diameter labels of the layer (empty: every bar layer) and draws them again
        /// from the lines and polylines there, e.g. after the bars were moved.
        /// </summary>
        private void RedrawDiameter(string layer)
        {
            try
            {
                // For each layer the old labels are removed before any are drawn, so a redraw
                // leaves one label per bar.
                foreach (string l in GetBarLayers(layer))
                {
                    // Diameter labels are the only strings on a bar layer.
                    for (int i = dp.Strings.Count - 1; i >= 0; i--)
                    {
                        // The loop runs from the end, so a removal does not shift the strings
                        // still to be visited.
                        if (dp.Strings[i].Layer == l) dp.Strings.Remove(i);
                    }
                    for (int i = 0; i < dp.Lines.Count; i++)
                    {
                        if (dp.Lines[i].Layer == l) DrawDiameter(dp.Lines[i]);
                    }
                    for (int i = 0; i < dp.Polylines.Count; i++)
                    {
                        if (dp.Polylines[i].Layer == l) DrawDiameter(dp.Polylines[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown with the message only; the catch of the calling handler shows it in a
                // box.
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Erases the length and line-angle labels of the layer (empty: every bar layer) and draws
        /// them again: segment lengths of the polylines, angles between joined lines.
        /// </summary>
        private void RedrawLength(string layer)
        {
            try
            {
                foreach (string l in GetBarLayers(layer))
                {
                    // Length labels are found by tag, not by layer; the tag is the bar layer name
                    // followed by |Length.
                    string tag = l + "|Length";
                    for (int i = dp.Strings.Count - 1; i >= 0; i--)
                    {
                        if (dp.Strings[i].Tag == tag) dp.Strings.Remove(i);
                    }
                    for (int i = 0; i < dp.Polylines.Count; i++)
                    {
                        if (dp.Polylines[i].Layer == l) DrawLength(dp.Polylines[i]);
                    }

                    // Line angles are drawn again from every line now on the layer, after the old
                    // labels with the |LineAngle tag are gone.
                    EraseAngle(l + "|LineAngle");
                    DrawAngle(dp.Lines.SearchByLayer(l));
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Erases the angle labels with the given tag, "layer|PolylineAngle" or "layer|LineAngle".
        /// </summary>
        private void EraseAngle(string tag)
        {
            try
            {
                // Walks backwards for the same reason as RedrawDiameter.
                for (int i = dp.Strings.Count - 1; i >= 0; i--)
                {
                    if (dp.Strings[i].Tag == tag) dp.Strings.Remove(i);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        #endregion

        #region 作図イベント
        /// <summary>
        /// A drawn line keeps the undo entry LinesBeforeAdd pushed; joined bar lines get their
        /// angles labelled.
        /// </summary>
        private void dp_LineDrawn(object sender, ObjectDrawnEventArgs e)
        {
            try
            {
                // e.Index points into dp.Lines, at the line the panel has just drawn.
                LineObject lo = dp.Lines[e.Index];
                // Only the three bar layers get length and angle labels; outline lines skip the
                // redraw.
                if (lo.Layer == LayerEnum.Stirrup.ToString() || lo.Layer == LayerEnum.BaseBar.ToString() || lo.Layer == LayerEnum.Parts.ToString())
                    RedrawLength(lo.Layer);

                // A new line after an undo drops the redo stack; after a redo, the undo stack is
                // cleared instead. The other handlers follow the same rule.
                if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Runs in finally, so new labels on a hidden layer stay hidden even after an
                // error.
                SetLayerStatus();
            }
        }

        /// <summary>
        /// A placed bar section asks for its diameter; cancelling removes it with its undo entry.
        /// </summary>
        private void dp_PointDrawn(object sender, ObjectDrawnEventArgs e)
        {
            frmBar frmBar = null;
            try
            {
                PointObject pt = dp.Points[e.Index];
                // Selected while the dialog is open; finally clears the selection.
                dp.SelectedPoints.Add(pt);

                frmBar = new frmBar();
                frmBar.Prompt = "鉄筋径を設定して下さい。";
                frmBar.LengthEnabled = false;
                frmBar.NoWeldEnabled = false;
                // Proposes the last diameter placed on the same layer.
                frmBar.Diameter = GetLastDiameter(pt.Layer);
                frmBar.ShowDialog();

                if (!frmBar.Cancel)
                {
                    SetBarDiameter(pt, frmBar.Diameter);
                    if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                    else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                }
                else
                {
                    dp.Points.Remove(pt);
                    m_Urm.PopUndo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (frmBar != null) frmBar.Dispose();
                dp.ClearSelectedObject();
                SetLayerStatus();
            }
        }

        /// <summary>
        /// Changes the diameter of a bar section, or moves, copies or removes it.
        /// </summary>
        private void dp_PointSelected(object sender, ObjectSelectedEventArgs e)
        {
            frmBar frmBar = null;
            frmDistance frmDistance = null;
            try
            {
                PointObject po = dp.Points[e.Index];
                UndoRedo u = null;

                // The panel mode set by the Edit, Move, Copy or Delete button picks the action;
                // any other mode does nothing here.
                switch (dp.Mode)
                {
                    case ModeEnum.SelPoint:     // 鉄筋径変更
                        frmBar = new frmBar();
                        frmBar.Prompt = "鉄筋径を設定して下さい。";
                        frmBar.LengthEnabled = false;
                        frmBar.NoWeldEnabled = false;
                        if (po.Info.ContainsKey("Diameter")) frmBar.Diameter = po.Info["Diameter"].ToString();
                        frmBar.ShowDialog();

                        if (!frmBar.Cancel)
                        {
                            // The snapshot is taken before the diameter changes, so undo brings
                            // the old one back. A cancelled dialog pushes nothing and sets
                            // e.Cancel.
                            u = new UndoRedo(dp.Name, dp.Points.Clone());
                            m_Urm.PushUndo(u, null);
                            SetBarDiameter(po, frmBar.Diameter);
                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        }
                        else e.Cancel = true;
                        break;

                    case ModeEnum.MovePoint:    // 移動
                    case ModeEnum.CopyPoint:    // 複写
                        bool isMove = dp.Mode == ModeEnum.MovePoint;
                        frmDistance = new frmDistance();
                        frmDistance.Text = Application.ProductName + (isMove ? "－移動" : "－複写");
                        frmDistance.Prompt = isMove ? "移動距離を入力して下さい。" : "複写距離を入力して下さい。";
                        // The last offset is offered again.
                        frmDistance.X = m_PrevX;
                        frmDistance.Y = m_PrevY;
                        frmDistance.ShowDialog();

                        if (!frmDistance.Cancel)
                        {
                            PointF d = new PointF(frmDistance.X, frmDistance.Y);
                            // A zero offset returns before any undo entry is pushed; finally still
                            // disposes the dialogs, clears the selection and reapplies the layers.
                            if (d.X == 0 && d.Y == 0) return;
                            // The offset is stored as typed, before the rotation, so the next
                            // dialog shows the values that were entered and not the turned ones.
                            m_PrevX = d.X;
                            m_PrevY = d.Y;
                            // Example: with the angle box at 0, or holding text that is not
                            // numeric, the offset is used as typed.
                            d = RotateByAngleBox(d);

                            u = new UndoRedo(dp.Name, dp.Points.Clone());
                            m_Urm.PushUndo(u, null);
                            if (isMove) dp.Points.Move(po, d.X, d.Y);
                            else dp.Points.Copy(po, d.X, d.Y);
                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        }
                        else e.Cancel = true;
                        break;

                    case ModeEnum.DeletePoint:  // 削除
                        // Deleting needs no dialog: the snapshot is pushed and the point removed
                        // straight away.
                        u = new UndoRedo(dp.Name, dp.Points.Clone());
                        m_Urm.PushUndo(u, null);
                        dp.Points.Remove(po);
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
                if (frmBar != null) frmBar.Dispose();
                if (frmDistance != null) frmDistance.Dispose();
                dp.ClearSelectedObject();
                SetLayerStatus();
            }
        }

        /// <summary>
        /// Sub lines: a picked axis or sub line is copied by a distance onto the sub-line layer;
        /// sub lines can also be moved and removed. The axes themselves stay.
        /// </summary>
        private void dp_BaseLineSelected(object sender, ObjectSelectedEventArgs e)
        {
            frmDistance frmDistance = null;
            try
            {
                LineObject obj = dp.BaseLines[e.Index];
                // Only base lines on the SubLine layer count as sub lines; every other base line
                // is treated as an axis.
                bool isSubLine = obj.Layer == LayerEnum.SubLine.ToString();
                UndoRedo u = null;

                switch (dp.Mode)
                {
                    case ModeEnum.MoveLine:     // 移動
                    case ModeEnum.CopyLine:     // 複写
                        bool isMove = dp.Mode == ModeEnum.MoveLine;
                        // An axis may be copied but not moved; the early return still runs
                        // finally.
                        if (isMove && !isSubLine) return;

                        frmDistance = new frmDistance();
                        frmDistance.Text = Application.ProductName + (isMove ? "－移動" : "－複写");
                        frmDistance.Prompt = isMove ? "移動距離を入力して下さい。" : "複写距離を入力して下さい。";
                        frmDistance.ShowBaseLineName = false;
                        // A horizontal line is offset in Y only, a vertical one in X only.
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
                            float x = frmDistance.X;
                            float y = frmDistance.Y;
                            // Zero on the enabled axis means there is nothing to do, so it returns
                            // before any undo entry.
                            if (x == 0 && y == 0) return;

                            u = new UndoRedo(dp.Name, dp.BaseLines.Clone());
                            // Base lines are saved with the one-argument PushUndo, while points
                            // use the two-argument form with null.
                            m_Urm.PushUndo(u);
                            if (isMove) dp.BaseLines.Move(e.Index, x, y);
                            else
                            {
                                dp.BaseLines.Copy(e.Index, x, y, string.Empty);
                                // The copy is taken to be the last base line. It is restyled as a
                                // dotted sub line whatever the source looked like, and it is
                                // tagged NotOutput.
                                LineObject copy = dp.BaseLines[dp.BaseLines.Count - 1];
                                copy.Layer = LayerEnum.SubLine.ToString();
                                copy.Color = Color.Black;
                                copy.Width = 0.5f;
                                copy.Style = DashStyle.Dot;
                                copy.Tag = "NotOutput";
                            }
                            // Only the offset of the axis that was enabled is kept for next time.
                            if (obj.IsHorizontal) m_PrevY = y;
                            else m_PrevX = x;
                            if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
                            else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
                        }
                        else e.Cancel = true;
                        break;

                    case ModeEnum.DeleteLine:   // 削除
                        // A picked axis is left in place and nothing is pushed.
                        if (!isSubLine) return;
                        u = new UndoRedo(dp.Name, dp.BaseLines.Clone());
                        m_Urm.PushUndo(u);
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
                if (frmDistance != null) frmDistance.Dispose();
                dp.ClearSelectedObject();
                SetLayerStatus();
            }
        }

        /// <summary>
        /// Turns a move or copy offset by the angle in the toolbar box, about the origin.
        /// </summary>
        private PointF RotateByAngleBox(PointF offset)
        {
            // When the text is not numeric, the offset is returned unchanged.
            if (!Microsoft.VisualBasic.Information.IsNumeric(ttxAngle.Text)) return offset;
            float angle = Convert.ToSingle(ttxAngle.Text);
            if (angle == 0) return offset;
            // Turned about the origin, so the offset keeps its length and only its direction
            // changes by the angle.
            return DrawingPanel.GetRotatedPoint(offset, new PointF(0, 0), angle);
        }

        private void dp_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the world coordinates of the mouse in the status bar.
            slCoordinate.Text = dp.GetWcsPointString(new Point(e.X, e.Y));
        }

        private void dp_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the right button cancels a pending area zoom, the clicks collected so far
            // and the rubber band.
            if (e.Button == MouseButtons.Right)
            {
                dp.AreaZoom = false;
                dp.ClearPointBuffer();
                dp.RectRubberBand.Erase();
            }
        }

        /// <summary>
        /// The panel takes no focus, so a value still being typed in the grid is committed here,
        /// before the drawing is worked on.
        /// </summary>
        private void dp_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (fg.IsCurrentCellInEditMode) fg.EndEdit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region トリム
        /// <summary>
        /// L trim joins two clicked lines in a corner at their crossing, keeping the clicked side
        /// of each; R trim rounds the corner with an arc of radius dp.TrimR. The panel raises
        /// FinishTrimming.
        /// </summary>
        private void mnuLTrim_Click(object sender, EventArgs e)
        {
            dp.Mode = ModeEnum.LTrim;
            SetMenuStatus("Ｌﾄﾘﾑ：2本の線をｸﾘｯｸして下さい。");
        }

        private void mnuRTrim_Click(object sender, EventArgs e)
        {
            dp.Mode = ModeEnum.RTrim;
            SetMenuStatus("Ｒﾄﾘﾑ：2本の線をｸﾘｯｸして下さい。");
        }
        #endregion

        #region メニュー
        private void mnuAreaMove_Click(object sender, EventArgs e)
        {
            // The area commands pass SelectModeEnum.Multi and the multi-pick commands pass Single.
            SetSelectMode(SelectModeEnum.Multi, ModeEnum.Move, "ｴﾘｱ選択：移動するｵﾌﾞｼﾞｪｸﾄを囲んで下さい。");
        }

        private void mnuAreaCopy_Click(object sender, EventArgs e)
        {
            SetSelectMode(SelectModeEnum.Multi, ModeEnum.Copy, "ｴﾘｱ選択：複写するｵﾌﾞｼﾞｪｸﾄを囲んで下さい。");
        }

        private void mnuAreaDelete_Click(object sender, EventArgs e)
        {
            SetSelectMode(SelectModeEnum.Multi, ModeEnum.Remove, "ｴﾘｱ選択：削除するｵﾌﾞｼﾞｪｸﾄを囲んで下さい。");
        }

        private void mnuMultiMove_Click(object sender, EventArgs e)
        {
            SetSelectMode(SelectModeEnum.Single, ModeEnum.Move, "複数選択：移動するｵﾌﾞｼﾞｪｸﾄを選択して下さい。");
        }

        private void mnuMultiCopy_Click(object sender, EventArgs e)
        {
            SetSelectMode(SelectModeEnum.Single, ModeEnum.Copy, "複数選択：複写するｵﾌﾞｼﾞｪｸﾄを選択して下さい。");
        }

        private void mnuMultiDelete_Click(object sender, EventArgs e)
        {
            SetSelectMode(SelectModeEnum.Single, ModeEnum.Remove, "複数選択：削除するｵﾌﾞｼﾞｪｸﾄを選択して下さい。");
        }

        private void mnuStretch_Click(object sender, EventArgs e)
        {
            // Stretch uses the area selection too.
            SetSelectMode(SelectModeEnum.Multi, ModeEnum.Stretch, "ｽﾄﾚｯﾁ：伸縮する範囲を囲んで下さい。");
        }

        /// <summary>
        /// Every kind of object becomes pickable; dp_ObjectSelected then acts on the selection.
        /// </summary>
        private void SetSelectMode(SelectModeEnum selectMode, ModeEnum mode, string status)
        {
            try
            {
                // Base lines and arcs keep the pickability SetLayer gave them.
                dp.SelectMode = selectMode;
                dp.Mode = mode;
                dp.Points.SetEnabled(true);
                dp.Lines.SetEnabled(true);
                dp.Polygons.SetEnabled(true);
                dp.Strings.SetEnabled(true);
                for (int i = 0; i < dp.Polylines.Count; i++) dp.Polylines[i].Enabled = true;
                SetMenuStatus(status);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Selects every visible object.
        /// </summary>
        private void SelectAllObjects()
        {
            // Hidden objects are skipped, so the All commands act only on the layers shown; base
            // lines are never selected.
            for (int i = 0; i < dp.Points.Count; i++) if (dp.Points[i].Visible) dp.SelectedPoints.Add(dp.Points[i]);
            for (int i = 0; i < dp.Lines.Count; i++) if (dp.Lines[i].Visible) dp.SelectedLines.Add(dp.Lines[i]);
            for (int i = 0; i < dp.Polylines.Count; i++) if (dp.Polylines[i].Visible) dp.SelectedPolylines.Add(dp.Polylines[i]);
            for (int i = 0; i < dp.Polygons.Count; i++) if (dp.Polygons[i].Visible) dp.SelectedPolygons.Add(dp.Polygons[i]);
            for (int i = 0; i < dp.Arcs.Count; i++) if (dp.Arcs[i].Visible) dp.SelectedArcs.Add(dp.Arcs[i]);
            for (int i = 0; i < dp.Strings.Count; i++) if (dp.Strings[i].Visible) dp.SelectedStrings.Add(dp.Strings[i]);
            dp.Refresh();
        }

        private void mnuAllMove_Click(object sender, EventArgs e)
        {
            MoveOrCopyAll(true);
        }

        private void mnuAllCopy_Click(object sender, EventArgs e)
        {
            MoveOrCopyAll(false);
        }

        private void MoveOrCopyAll(bool isMove)
        {
            frmDistance frm = null;
            try
            {
                // Everything visible is selected before the dialog, so the panel shows what will
                // change; finally clears the selection.
                SelectAllObjects();

                frm = new frmDistance();
                frm.Text = Application.ProductName + (isMove ? "－移動" : "－複写");
                frm.Prompt = isMove ? "移動距離を入力して下さい。" : "複写距離を入力して下さい。";
                frm.X = m_PrevX;
                frm.Y = m_PrevY;
                frm.ShowDialog();

                if (!frm.Cancel)
                {
                    float x = frm.X;
                    float y = frm.Y;
                    // Zero in both returns without an undo entry.
                    if (x == 0 && y == 0) return;

                    // Every kind of object may change, so the whole panel is saved for undo
                    // through PushUndo with dp.
                    UndoRedo u = new UndoRedo(dp.Name, "FileName");
                    m_Urm.PushUndo(u, dp);
                    // Unlike a single bar section, this offset is not turned by the angle box.
                    if (isMove) dp.MoveSelectedObjects(x, y);
                    else dp.CopySelectedObjects(x, y);
                    // The labels of every bar layer are rebuilt after the objects have moved, been
                    // copied or been removed.
                    RedrawDiameter(string.Empty);
                    RedrawLength(string.Empty);
                    m_PrevX = x;
                    m_PrevY = y;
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
                if (frm != null) frm.Dispose();
                dp.ClearSelectedObject();
                SetLayerStatus();
            }
        }

        private void mnuAllDelete_Click(object sender, EventArgs e)
        {
            try
            {
                SelectAllObjects();

                // The selection is made before the question, so it shows what will go; on Cancel,
                // finally clears it.
                DialogResult res = MessageBox.Show("表示されている全てのｵﾌﾞｼﾞｪｸﾄを削除します。\nよろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (res == DialogResult.OK)
                {
                    UndoRedo u = new UndoRedo(dp.Name, "FileName");
                    m_Urm.PushUndo(u, dp);
                    dp.RemoveSelectedObject();
                    RedrawDiameter(string.Empty);
                    RedrawLength(string.Empty);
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
                dp.ClearSelectedObject();
                SetLayerStatus();
            }
        }

        private void mnuUndo_Click(object sender, EventArgs e)
        {
            try
            {
                // Guarded by CanUndo, so a click with an empty stack does nothing.
                if (!m_Urm.CanUndo) return;
                m_Urm.Undo(dp);
                // The restored objects may lie on hidden layers.
                SetLayerStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void mnuRedo_Click(object sender, EventArgs e)
        {
            try
            {
                if (!m_Urm.CanRedo) return;
                m_Urm.Redo(dp);
                SetLayerStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Urm_UndoStackChanged(object sender, EventArgs e)
        {
            // The menu item and the toolbar button follow the stack together.
            mnuUndo.Enabled = m_Urm.CanUndo;
            tbtUndo.Enabled = m_Urm.CanUndo;
        }

        private void Urm_RedoStackChanged(object sender, EventArgs e)
        {
            mnuRedo.Enabled = m_Urm.CanRedo;
            tbtRedo.Enabled = m_Urm.CanRedo;
        }

        /// <summary>
        /// 鉄筋径変更: picks bars of the chosen bar layer to set their diameter, as 編集 does.
        /// </summary>
        private void mnuChangeBar_Click(object sender, EventArgs e)
        {
            // Only the bar modes get past this test, since sub lines, outlines and text have no
            // diameter.
            if (!m_LayerSelected || m_Mode == SelectedModeEnum.SubLine || m_Mode == SelectedModeEnum.Outline ||
                m_Mode == SelectedModeEnum.OutlinePolygon || m_Mode == SelectedModeEnum.Text)
            {
                MessageBox.Show("鉄筋のﾚｲﾔを選択して下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Reuses the edit button's handler, so the mode, the status text and the bold button
            // are set as for 編集.
            btnEdit_Click(btnEdit, EventArgs.Empty);
        }

        /// <summary>
        /// 入力補助: snapping to bar sections, line ends, vertices and crossings, on or off.
        /// </summary>
        private void mnuAssist_Click(object sender, EventArgs e)
        {
            // The new state is the opposite of the menu item's; all five snaps, the menu item and
            // the toolbar button take it.
            bool on = !mnuAssist.Checked;
            mnuAssist.Checked = on;
            tbtAssist.Checked = on;
            dp.SnapPointObject = on;
            dp.SnapLineEnd = on;
            dp.SnapCrossPoint = on;
            dp.SnapPolygonVertex = on;
            dp.SnapPolygonSideCrossPoint = on;
        }

        private void mnuClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void mnuDistanceFromPtoP_Click(object sender, EventArgs e)
        {
            dp.Mode = ModeEnum.TowPoint;
            SetMenuStatus("2点間距離：2点をｸﾘｯｸして下さい。");
        }

        private void mnuDistanceFromLtoL_Click(object sender, EventArgs e)
        {
            dp.Mode = ModeEnum.TwoLineDist;
            SetMenuStatus("2線間距離：平行な2線をｸﾘｯｸして下さい。");
        }

        private void mnuAngle_Click(object sender, EventArgs e)
        {
            dp.Mode = ModeEnum.TwoLineAngle;
            SetMenuStatus("2線間角度：2線をｸﾘｯｸして下さい。");
        }

        private void mnuArea_Click(object sender, EventArgs e)
        {
            dp.Mode = ModeEnum.Area;
            SetMenuStatus("面積：領域の頂点を順にｸﾘｯｸして下さい。");
        }

        /// <summary>
        /// The area measurement; dp_FinishMeasuring shows the distances and angles.
        /// </summary>
        private void dp_FinishMeasuringArea(object sender, FinishMeasuringEventArgs e)
        {
            // The panel raises FinishMeasuring for other measurements too; only Area mode is
            // handled here.
            if (dp.Mode != ModeEnum.Area) return;
            // mm² are shown as m².
            float d = e.Result / 1000000f;
            // Whole numbers print with no decimals and others with three: 3,000,000 mm² gives 3
            // m2, and 2,500,000 mm² gives 2.500 m2.
            string format = (d - (int)d < 0.0001f) ? "0" : "0.000";
            tip.SetToolTip(dp, "面積 = " + d.ToString(format) + " m2");
        }

        /// <summary>
        /// 線分角度取得: the next measured line angle goes into the angle box, then the panel
        /// returns to the mode it was in.
        /// </summary>
        private void mnuLineSlope_Click(object sender, EventArgs e)
        {
            // m_PrevMode is not overwritten when the command is chosen twice in a row, so the
            // earlier mode is kept.
            if (dp.Mode != ModeEnum.AngleMeasure) m_PrevMode = dp.Mode;
            dp.Mode = ModeEnum.AngleMeasure;
            // Uses SetStatus, not SetMenuStatus, so the bold command button is left as it is.
            SetStatus("線分角度取得：線分をｸﾘｯｸして下さい。");
        }

        private void mnuSetAngle_Click(object sender, EventArgs e)
        {
            float angle = 0;
            // mnuAngle0, and any other sender, give 0. The box gets five decimals, for example
            // 30.00000.
            if (sender == mnuAngle30) angle = 30;
            else if (sender == mnuAngle45) angle = 45;
            else if (sender == mnuAngle60) angle = 60;
            else if (sender == mnuAngle90) angle = 90;
            ttxAngle.Text = angle.ToString("0.00000");
        }

        private void mnuAreaZoom_Click(object sender, EventArgs e)
        {
            // The area zoom stays pending until it is used, or until dp_MouseUp cancels it on a
            // right button release.
            dp.AreaZoom = true;
        }

        private void mnuDisplayAll_Click(object sender, EventArgs e)
        {
            dp.Zoom(Point.Empty, 0, 1.2f, 0.833f);
        }

        private void mnuManual_Click(object sender, EventArgs e)
        {
            try
            {
                // The manual is looked for next to the executable. Shell execute opens it with the
                // program registered for PDF files.
                string strPath = Application.StartupPath + @"\マニュアル.pdf";
                if (File.Exists(strPath))
                {
                    Process process = new Process();
                    process.StartInfo.FileName = strPath;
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

        private void tm_Tick(object sender, EventArgs e)
        {
            // One shot: clears the measurement balloon.
            tip.SetToolTip(dp, string.Empty);
            tip.IsBalloon = false;
            tm.Stop();
        }
        #endregion

        #region グリッド
        /// <summary>
        /// Item names cannot be edited; items with fixed choices get them as a list. Starting an
        /// edit clears the marks of the last check.
        /// </summary>
        private void fg_BeforeEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                // Header rows and every column but F_Value refuse editing.
                if (e.RowIndex < 0 || fg.Columns[e.ColumnIndex].DataPropertyName != "F_Value")
                {
                    e.Cancel = true;
                    return;
                }
                // The error marks of the last check are cleared as soon as an edit starts.
                Rbf.ClearGridErr(m_Table);

                DataRowView drv = (DataRowView)fg.Rows[e.RowIndex].DataBoundItem;
                // F_Item picks the list; items not named here leave fg.ComboList untouched.
                switch (drv["F_Item"].ToString())
                {
                    case "PartsType":
                        fg.ComboList = Rbf.GetFgComboList(new List<string> { "立上り", "ベース", "一体型", "継手", "その他" }, true);
                        break;
                    case "FootingType":
                        fg.ComboList = Rbf.GetFgComboList(new List<string> { "布基礎", "べた基礎", "独立基礎" }, true);
                        break;
                    case "Contractor":
                        // Any name may be typed; the registered contractors are offered.
                        fg.ComboList = Rbf.GetFgComboList(m_Rbf.GetContractorList("全て"), false);
                        break;
                    case "Location":
                        fg.ComboList = Rbf.GetFgComboList(new List<string> { "外周", "内部" }, true);
                        break;
                    case "IsDouble":
                    case "IsDual":
                    case "IsSymmetry":
                    case "IsOutside":
                        // The flag items take one of these two values.
                        fg.ComboList = "Yes|No";
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Shows the error of the item under the mouse, or its name.
        /// </summary>
        private void fg_MouseMove(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = fg.HitTest(e.X, e.Y);
            // Outside the rows, the kept status text comes back.
            if (hit.RowIndex < 0 || hit.RowIndex >= fg.Rows.Count)
            {
                slExplain.Text = m_Status;
                return;
            }
            DataRowView drv = fg.Rows[hit.RowIndex].DataBoundItem as DataRowView;
            if (drv == null) return;
            // GetColumnError gives an empty string when the value has no error, and the prompt is
            // shown then.
            string error = drv.Row.GetColumnError("F_Value");
            slExplain.Text = drv["F_Name"].ToString() + "：" + (error != string.Empty ? error : "値を設定して下さい。");
        }

        private void fg_MouseLeave(object sender, EventArgs e)
        {
            // Restores the status text in the same way as Control_MouseLeave.
            slExplain.Text = m_Status;
        }
        #endregion
    }
}
