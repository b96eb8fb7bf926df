using System;
using System.Windows.Forms;
using SYRALIO;


namespace RebarFactory
{
    public partial class frmFooting : Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFooting));
            this.ts = new System.Windows.Forms.ToolStrip();
            this.tbtNew = new System.Windows.Forms.ToolStripButton();
            this.tdbOpen = new System.Windows.Forms.ToolStripDropDownButton();
            this.tmnOpenTemplateFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnOpenContractorFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnOpenJobFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tdbSave = new System.Windows.Forms.ToolStripDropDownButton();
            this.tmnSaveTemplateFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnSaveContractorFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnSaveJobFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tbtOverWrite = new System.Windows.Forms.ToolStripButton();
            this.tbtPrint = new System.Windows.Forms.ToolStripButton();
            this.tbtDrawingArea = new System.Windows.Forms.ToolStripButton();
            this.tbtAssist = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtChangeBar = new System.Windows.Forms.ToolStripButton();
            this.tbtStretch = new System.Windows.Forms.ToolStripButton();
            this.tdbTrim = new System.Windows.Forms.ToolStripDropDownButton();
            this.tmnLTrim = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnRTrim = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tdbSelectArea = new System.Windows.Forms.ToolStripDropDownButton();
            this.tmnAreaMove = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnAreaCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnAreaDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tdbSelectMulti = new System.Windows.Forms.ToolStripDropDownButton();
            this.tmnMultiMove = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnMultiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnMultiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tdbSelectAll = new System.Windows.Forms.ToolStripDropDownButton();
            this.tmnAllMove = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnAllCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnAllDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtUndo = new System.Windows.Forms.ToolStripButton();
            this.tbtRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tslAngle = new System.Windows.Forms.ToolStripLabel();
            this.ttxAngle = new System.Windows.Forms.ToolStripTextBox();
            this.tbtLineSlope = new System.Windows.Forms.ToolStripButton();
            this.sts = new System.Windows.Forms.StatusStrip();
            this.slExplain = new System.Windows.Forms.ToolStripStatusLabel();
            this.slCoordinate = new System.Windows.Forms.ToolStripStatusLabel();
            this.slNote = new System.Windows.Forms.ToolStripStatusLabel();
            this.mnu = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenTemplateFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenContractorFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenJobFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveTemplateFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveContractorFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveJobFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverWrite = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDrawingArea = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAssist = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuClose = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHideAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuShowSubLine = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowOutline = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowMainBar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowMidBar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowTransmitBar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowBaseBar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowStirrup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowParts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowText = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowDimension = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChangeBar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStretch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTrim = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLTrim = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRTrim = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectArea = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAreaMove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAreaCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAreaDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectMulti = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMultiMove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMultiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMultiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAllMove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAllCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAllDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTool = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMeasure = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDistanceFromPtoP = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDistanceFromLtoL = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAngle = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuArea = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAreaZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDisplayAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSetAngle = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAngle0 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAngle30 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAngle45 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAngle60 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAngle90 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLineSlope = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuManual = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.grpLayer = new System.Windows.Forms.GroupBox();
            this.lnkCheckOff = new System.Windows.Forms.LinkLabel();
            this.lnkCheckOn = new System.Windows.Forms.LinkLabel();
            this.chkDimension = new System.Windows.Forms.CheckBox();
            this.rdoText = new System.Windows.Forms.RadioButton();
            this.chkText = new System.Windows.Forms.CheckBox();
            this.rdoParts = new System.Windows.Forms.RadioButton();
            this.chkParts = new System.Windows.Forms.CheckBox();
            this.rdoStirrup = new System.Windows.Forms.RadioButton();
            this.chkStirrup = new System.Windows.Forms.CheckBox();
            this.rdoBaseBar = new System.Windows.Forms.RadioButton();
            this.chkBaseBar = new System.Windows.Forms.CheckBox();
            this.rdoTransmitBar = new System.Windows.Forms.RadioButton();
            this.chkTransmitBar = new System.Windows.Forms.CheckBox();
            this.rdoMidBar = new System.Windows.Forms.RadioButton();
            this.chkMidBar = new System.Windows.Forms.CheckBox();
            this.rdoMainBar = new System.Windows.Forms.RadioButton();
            this.chkMainBar = new System.Windows.Forms.CheckBox();
            this.rdoOutline = new System.Windows.Forms.RadioButton();
            this.chkOutline = new System.Windows.Forms.CheckBox();
            this.rdoSubLine = new System.Windows.Forms.RadioButton();
            this.chkSubLine = new System.Windows.Forms.CheckBox();
            this.grpCommand = new System.Windows.Forms.GroupBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnMove = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.fg = new SYRALIO.FlexGridEx();
            this.dp = new SYRALIO.DrawingPanel();
            this.dpLegend = new SYRALIO.DrawingPanel();
            this.lblLegend = new System.Windows.Forms.Label();
            this.tip = new System.Windows.Forms.ToolTip(this.components);
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.pd = new System.Drawing.Printing.PrintDocument();
            this.tm = new System.Windows.Forms.Timer(this.components);
            this.ctmOutline = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctmPolygon = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmLine = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmMainBar = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctmUpperMainBar = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmLowerMainBar = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmLinearParts = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctmPolyline = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmLinear = new System.Windows.Forms.ToolStripMenuItem();
            this.lblNote = new System.Windows.Forms.Label();
            this.ts.SuspendLayout();
            this.sts.SuspendLayout();
            this.mnu.SuspendLayout();
            this.grpLayer.SuspendLayout();
            this.grpCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dpLegend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.ctmOutline.SuspendLayout();
            this.ctmMainBar.SuspendLayout();
            this.ctmLinearParts.SuspendLayout();
            this.SuspendLayout();
            // 
            // ts
            // 
            this.ts.AutoSize = false;
            this.ts.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtNew,
            this.tdbOpen,
            this.tdbSave,
            this.tbtOverWrite,
            this.tbtPrint,
            this.tbtDrawingArea,
            this.tbtAssist,
            this.toolStripSeparator1,
            this.tbtChangeBar,
            this.tbtStretch,
            this.tdbTrim,
            this.toolStripSeparator6,
            this.tdbSelectArea,
            this.tdbSelectMulti,
            this.tdbSelectAll,
            this.toolStripSeparator2,
            this.tbtUndo,
            this.tbtRedo,
            this.toolStripSeparator4,
            this.tslAngle,
            this.ttxAngle,
            this.tbtLineSlope});
            this.ts.Location = new System.Drawing.Point(0, 24);
            this.ts.Name = "ts";
            this.ts.Size = new System.Drawing.Size(864, 30);
            this.ts.TabIndex = 5;
            this.ts.Text = "toolStrip1";
            // 
            // tbtNew
            // 
            this.tbtNew.AutoSize = false;
            this.tbtNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtNew.Image = ((System.Drawing.Image)(resources.GetObject("tbtNew.Image")));
            this.tbtNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtNew.Name = "tbtNew";
            this.tbtNew.Size = new System.Drawing.Size(35, 30);
            this.tbtNew.Text = "新規";
            // 
            // tdbOpen
            // 
            this.tdbOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tdbOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnOpenTemplateFolder,
            this.tmnOpenContractorFolder,
            this.tmnOpenJobFolder});
            this.tdbOpen.Image = ((System.Drawing.Image)(resources.GetObject("tdbOpen.Image")));
            this.tdbOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbOpen.Name = "tdbOpen";
            this.tdbOpen.Size = new System.Drawing.Size(39, 27);
            this.tdbOpen.Text = "開く";
            // 
            // tmnOpenTemplateFolder
            // 
            this.tmnOpenTemplateFolder.Name = "tmnOpenTemplateFolder";
            this.tmnOpenTemplateFolder.Size = new System.Drawing.Size(161, 22);
            this.tmnOpenTemplateFolder.Text = "テンプレートフォルダ";
            // 
            // tmnOpenContractorFolder
            // 
            this.tmnOpenContractorFolder.Name = "tmnOpenContractorFolder";
            this.tmnOpenContractorFolder.Size = new System.Drawing.Size(161, 22);
            this.tmnOpenContractorFolder.Text = "元請基礎フォルダ";
            // 
            // tmnOpenJobFolder
            // 
            this.tmnOpenJobFolder.Name = "tmnOpenJobFolder";
            this.tmnOpenJobFolder.Size = new System.Drawing.Size(161, 22);
            this.tmnOpenJobFolder.Text = "物件フォルダ";
            // 
            // tdbSave
            // 
            this.tdbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tdbSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnSaveTemplateFolder,
            this.tmnSaveContractorFolder,
            this.tmnSaveJobFolder});
            this.tdbSave.Image = ((System.Drawing.Image)(resources.GetObject("tdbSave.Image")));
            this.tdbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbSave.Name = "tdbSave";
            this.tdbSave.Size = new System.Drawing.Size(44, 27);
            this.tdbSave.Text = "保存";
            // 
            // tmnSaveTemplateFolder
            // 
            this.tmnSaveTemplateFolder.Name = "tmnSaveTemplateFolder";
            this.tmnSaveTemplateFolder.Size = new System.Drawing.Size(161, 22);
            this.tmnSaveTemplateFolder.Text = "テンプレートフォルダ";
            // 
            // tmnSaveContractorFolder
            // 
            this.tmnSaveContractorFolder.Name = "tmnSaveContractorFolder";
            this.tmnSaveContractorFolder.Size = new System.Drawing.Size(161, 22);
            this.tmnSaveContractorFolder.Text = "元請基礎フォルダ";
            // 
            // tmnSaveJobFolder
            // 
            this.tmnSaveJobFolder.Name = "tmnSaveJobFolder";
            this.tmnSaveJobFolder.Size = new System.Drawing.Size(161, 22);
            this.tmnSaveJobFolder.Text = "物件フォルダ";
            // 
            // tbtOverWrite
            // 
            this.tbtOverWrite.AutoSize = false;
            this.tbtOverWrite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtOverWrite.Image = ((System.Drawing.Image)(resources.GetObject("tbtOverWrite.Image")));
            this.tbtOverWrite.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtOverWrite.Name = "tbtOverWrite";
            this.tbtOverWrite.Size = new System.Drawing.Size(35, 30);
            this.tbtOverWrite.Text = "上書";
            // 
            // tbtPrint
            // 
            this.tbtPrint.AutoSize = false;
            this.tbtPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtPrint.Image = ((System.Drawing.Image)(resources.GetObject("tbtPrint.Image")));
            this.tbtPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtPrint.Name = "tbtPrint";
            this.tbtPrint.Size = new System.Drawing.Size(35, 30);
            this.tbtPrint.Text = "印刷";
            // 
            // tbtDrawingArea
            // 
            this.tbtDrawingArea.AutoSize = false;
            this.tbtDrawingArea.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtDrawingArea.Image = ((System.Drawing.Image)(resources.GetObject("tbtDrawingArea.Image")));
            this.tbtDrawingArea.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtDrawingArea.Name = "tbtDrawingArea";
            this.tbtDrawingArea.Size = new System.Drawing.Size(40, 30);
            this.tbtDrawingArea.Text = "エリア";
            // 
            // tbtAssist
            // 
            this.tbtAssist.AutoSize = false;
            this.tbtAssist.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtAssist.Image = ((System.Drawing.Image)(resources.GetObject("tbtAssist.Image")));
            this.tbtAssist.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtAssist.Name = "tbtAssist";
            this.tbtAssist.Size = new System.Drawing.Size(40, 30);
            this.tbtAssist.Text = "補助";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // tbtChangeBar
            // 
            this.tbtChangeBar.AutoSize = false;
            this.tbtChangeBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtChangeBar.Image = ((System.Drawing.Image)(resources.GetObject("tbtChangeBar.Image")));
            this.tbtChangeBar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtChangeBar.Name = "tbtChangeBar";
            this.tbtChangeBar.Size = new System.Drawing.Size(40, 30);
            this.tbtChangeBar.Text = "径変更";
            // 
            // tbtStretch
            // 
            this.tbtStretch.AutoSize = false;
            this.tbtStretch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtStretch.Image = ((System.Drawing.Image)(resources.GetObject("tbtStretch.Image")));
            this.tbtStretch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtStretch.Name = "tbtStretch";
            this.tbtStretch.Size = new System.Drawing.Size(50, 30);
            this.tbtStretch.Text = "ストレッチ";
            // 
            // tdbTrim
            // 
            this.tdbTrim.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tdbTrim.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnLTrim,
            this.tmnRTrim});
            this.tdbTrim.Image = ((System.Drawing.Image)(resources.GetObject("tdbTrim.Image")));
            this.tdbTrim.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbTrim.Name = "tdbTrim";
            this.tdbTrim.Size = new System.Drawing.Size(38, 27);
            this.tdbTrim.Text = "ﾄﾘﾑ";
            this.tdbTrim.Visible = false;
            // 
            // tmnLTrim
            // 
            this.tmnLTrim.Name = "tmnLTrim";
            this.tmnLTrim.Size = new System.Drawing.Size(111, 22);
            this.tmnLTrim.Text = "Ｌトリム";
            // 
            // tmnRTrim
            // 
            this.tmnRTrim.Name = "tmnRTrim";
            this.tmnRTrim.Size = new System.Drawing.Size(111, 22);
            this.tmnRTrim.Text = "Ｒトリム";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 30);
            // 
            // tdbSelectArea
            // 
            this.tdbSelectArea.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tdbSelectArea.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnAreaMove,
            this.tmnAreaCopy,
            this.tmnAreaDelete});
            this.tdbSelectArea.Image = ((System.Drawing.Image)(resources.GetObject("tdbSelectArea.Image")));
            this.tdbSelectArea.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbSelectArea.Name = "tdbSelectArea";
            this.tdbSelectArea.Size = new System.Drawing.Size(70, 27);
            this.tdbSelectArea.Text = "エリア選択";
            // 
            // tmnAreaMove
            // 
            this.tmnAreaMove.Name = "tmnAreaMove";
            this.tmnAreaMove.Size = new System.Drawing.Size(98, 22);
            this.tmnAreaMove.Text = "移動";
            // 
            // tmnAreaCopy
            // 
            this.tmnAreaCopy.Name = "tmnAreaCopy";
            this.tmnAreaCopy.Size = new System.Drawing.Size(98, 22);
            this.tmnAreaCopy.Text = "複写";
            // 
            // tmnAreaDelete
            // 
            this.tmnAreaDelete.Name = "tmnAreaDelete";
            this.tmnAreaDelete.Size = new System.Drawing.Size(98, 22);
            this.tmnAreaDelete.Text = "削除";
            // 
            // tdbSelectMulti
            // 
            this.tdbSelectMulti.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tdbSelectMulti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnMultiMove,
            this.tmnMultiCopy,
            this.tmnMultiDelete});
            this.tdbSelectMulti.Image = ((System.Drawing.Image)(resources.GetObject("tdbSelectMulti.Image")));
            this.tdbSelectMulti.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbSelectMulti.Name = "tdbSelectMulti";
            this.tdbSelectMulti.Size = new System.Drawing.Size(68, 27);
            this.tdbSelectMulti.Text = "複数選択";
            // 
            // tmnMultiMove
            // 
            this.tmnMultiMove.Name = "tmnMultiMove";
            this.tmnMultiMove.Size = new System.Drawing.Size(98, 22);
            this.tmnMultiMove.Text = "移動";
            // 
            // tmnMultiCopy
            // 
            this.tmnMultiCopy.Name = "tmnMultiCopy";
            this.tmnMultiCopy.Size = new System.Drawing.Size(98, 22);
            this.tmnMultiCopy.Text = "複写";
            // 
            // tmnMultiDelete
            // 
            this.tmnMultiDelete.Name = "tmnMultiDelete";
            this.tmnMultiDelete.Size = new System.Drawing.Size(98, 22);
            this.tmnMultiDelete.Text = "削除";
            // 
            // tdbSelectAll
            // 
            this.tdbSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tdbSelectAll.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnAllMove,
            this.tmnAllCopy,
            this.tmnAllDelete});
            this.tdbSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("tdbSelectAll.Image")));
            this.tdbSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbSelectAll.Name = "tdbSelectAll";
            this.tdbSelectAll.Size = new System.Drawing.Size(56, 27);
            this.tdbSelectAll.Text = "全選択";
            // 
            // tmnAllMove
            // 
            this.tmnAllMove.Name = "tmnAllMove";
            this.tmnAllMove.Size = new System.Drawing.Size(98, 22);
            this.tmnAllMove.Text = "移動";
            // 
            // tmnAllCopy
            // 
            this.tmnAllCopy.Name = "tmnAllCopy";
            this.tmnAllCopy.Size = new System.Drawing.Size(98, 22);
            this.tmnAllCopy.Text = "複写";
            // 
            // tmnAllDelete
            // 
            this.tmnAllDelete.Name = "tmnAllDelete";
            this.tmnAllDelete.Size = new System.Drawing.Size(98, 22);
            this.tmnAllDelete.Text = "削除";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 30);
            // 
            // tbtUndo
            // 
            this.tbtUndo.AutoSize = false;
            this.tbtUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtUndo.Enabled = false;
            this.tbtUndo.Image = ((System.Drawing.Image)(resources.GetObject("tbtUndo.Image")));
            this.tbtUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtUndo.Name = "tbtUndo";
            this.tbtUndo.Size = new System.Drawing.Size(35, 30);
            this.tbtUndo.Text = "Undo";
            // 
            // tbtRedo
            // 
            this.tbtRedo.AutoSize = false;
            this.tbtRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtRedo.Enabled = false;
            this.tbtRedo.Image = ((System.Drawing.Image)(resources.GetObject("tbtRedo.Image")));
            this.tbtRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtRedo.Name = "tbtRedo";
            this.tbtRedo.Size = new System.Drawing.Size(35, 30);
            this.tbtRedo.Text = "Redo";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 30);
            // 
            // tslAngle
            // 
            this.tslAngle.Name = "tslAngle";
            this.tslAngle.Size = new System.Drawing.Size(34, 27);
            this.tslAngle.Text = "角度:";
            // 
            // ttxAngle
            // 
            this.ttxAngle.AutoSize = false;
            this.ttxAngle.Name = "ttxAngle";
            this.ttxAngle.Size = new System.Drawing.Size(55, 25);
            this.ttxAngle.Text = "0.00000";
            // 
            // tbtLineSlope
            // 
            this.tbtLineSlope.AutoSize = false;
            this.tbtLineSlope.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtLineSlope.Image = ((System.Drawing.Image)(resources.GetObject("tbtLineSlope.Image")));
            this.tbtLineSlope.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtLineSlope.Name = "tbtLineSlope";
            this.tbtLineSlope.Size = new System.Drawing.Size(30, 30);
            this.tbtLineSlope.Text = "…";
            // 
            // sts
            // 
            this.sts.AutoSize = false;
            this.sts.BackColor = System.Drawing.SystemColors.ControlLight;
            this.sts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slExplain,
            this.slCoordinate,
            this.slNote});
            this.sts.Location = new System.Drawing.Point(0, 711);
            this.sts.Name = "sts";
            this.sts.Size = new System.Drawing.Size(864, 25);
            this.sts.SizingGrip = false;
            this.sts.TabIndex = 3;
            // 
            // slExplain
            // 
            this.slExplain.AutoSize = false;
            this.slExplain.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.slExplain.Name = "slExplain";
            this.slExplain.Size = new System.Drawing.Size(439, 20);
            this.slExplain.Spring = true;
            this.slExplain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // slCoordinate
            // 
            this.slCoordinate.AutoSize = false;
            this.slCoordinate.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.slCoordinate.Name = "slCoordinate";
            this.slCoordinate.Size = new System.Drawing.Size(200, 20);
            this.slCoordinate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // slNote
            // 
            this.slNote.AutoSize = false;
            this.slNote.Name = "slNote";
            this.slNote.Size = new System.Drawing.Size(210, 20);
            this.slNote.Text = "ﾏｳｽﾎｲｰﾙ：拡大・縮小／Home：全画面";
            this.slNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mnu
            // 
            this.mnu.BackColor = System.Drawing.SystemColors.ControlLight;
            this.mnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuView,
            this.mnuEdit,
            this.mnuTool,
            this.mnuHelp});
            this.mnu.Location = new System.Drawing.Point(0, 0);
            this.mnu.Name = "mnu";
            this.mnu.Size = new System.Drawing.Size(864, 24);
            this.mnu.TabIndex = 4;
            this.mnu.Text = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNew,
            this.mnuOpen,
            this.mnuSave,
            this.mnuOverWrite,
            this.mnuPrint,
            this.mnuDrawingArea,
            this.mnuAssist,
            this.mnuSep0,
            this.mnuClose});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(67, 20);
            this.mnuFile.Text = "ファイル(&F)";
            // 
            // mnuNew
            // 
            this.mnuNew.Name = "mnuNew";
            this.mnuNew.Size = new System.Drawing.Size(161, 22);
            this.mnuNew.Text = "新規";
            // 
            // mnuOpen
            // 
            this.mnuOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpenTemplateFolder,
            this.mnuOpenContractorFolder,
            this.mnuOpenJobFolder});
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Size = new System.Drawing.Size(161, 22);
            this.mnuOpen.Text = "開く";
            // 
            // mnuOpenTemplateFolder
            // 
            this.mnuOpenTemplateFolder.Name = "mnuOpenTemplateFolder";
            this.mnuOpenTemplateFolder.Size = new System.Drawing.Size(161, 22);
            this.mnuOpenTemplateFolder.Text = "テンプレートフォルダ";
            // 
            // mnuOpenContractorFolder
            // 
            this.mnuOpenContractorFolder.Name = "mnuOpenContractorFolder";
            this.mnuOpenContractorFolder.Size = new System.Drawing.Size(161, 22);
            this.mnuOpenContractorFolder.Text = "元請基礎フォルダ";
            // 
            // mnuOpenJobFolder
            // 
            this.mnuOpenJobFolder.Name = "mnuOpenJobFolder";
            this.mnuOpenJobFolder.Size = new System.Drawing.Size(161, 22);
            this.mnuOpenJobFolder.Text = "物件フォルダ";
            // 
            // mnuSave
            // 
            this.mnuSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSaveTemplateFolder,
            this.mnuSaveContractorFolder,
            this.mnuSaveJobFolder});
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.Size = new System.Drawing.Size(161, 22);
            this.mnuSave.Text = "名前を付けて保存";
            // 
            // mnuSaveTemplateFolder
            // 
            this.mnuSaveTemplateFolder.Name = "mnuSaveTemplateFolder";
            this.mnuSaveTemplateFolder.Size = new System.Drawing.Size(161, 22);
            this.mnuSaveTemplateFolder.Text = "テンプレートフォルダ";
            // 
            // mnuSaveContractorFolder
            // 
            this.mnuSaveContractorFolder.Name = "mnuSaveContractorFolder";
            this.mnuSaveContractorFolder.Size = new System.Drawing.Size(161, 22);
            this.mnuSaveContractorFolder.Text = "元請基礎フォルダ";
            // 
            // mnuSaveJobFolder
            // 
            this.mnuSaveJobFolder.Name = "mnuSaveJobFolder";
            this.mnuSaveJobFolder.Size = new System.Drawing.Size(161, 22);
            this.mnuSaveJobFolder.Text = "物件フォルダ";
            // 
            // mnuOverWrite
            // 
            this.mnuOverWrite.Name = "mnuOverWrite";
            this.mnuOverWrite.Size = new System.Drawing.Size(161, 22);
            this.mnuOverWrite.Text = "上書き";
            // 
            // mnuPrint
            // 
            this.mnuPrint.Name = "mnuPrint";
            this.mnuPrint.Size = new System.Drawing.Size(161, 22);
            this.mnuPrint.Text = "印刷";
            // 
            // mnuDrawingArea
            // 
            this.mnuDrawingArea.Name = "mnuDrawingArea";
            this.mnuDrawingArea.Size = new System.Drawing.Size(161, 22);
            this.mnuDrawingArea.Text = "描画エリア";
            // 
            // mnuAssist
            // 
            this.mnuAssist.Name = "mnuAssist";
            this.mnuAssist.Size = new System.Drawing.Size(161, 22);
            this.mnuAssist.Text = "入力補助";
            // 
            // mnuSep0
            // 
            this.mnuSep0.Name = "mnuSep0";
            this.mnuSep0.Size = new System.Drawing.Size(158, 6);
            // 
            // mnuClose
            // 
            this.mnuClose.Name = "mnuClose";
            this.mnuClose.Size = new System.Drawing.Size(161, 22);
            this.mnuClose.Text = "閉じる";
            // 
            // mnuView
            // 
            this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuShowAll,
            this.mnuHideAll,
            this.mnuSep3,
            this.mnuShowSubLine,
            this.mnuShowOutline,
            this.mnuShowMainBar,
            this.mnuShowMidBar,
            this.mnuShowTransmitBar,
            this.mnuShowBaseBar,
            this.mnuShowStirrup,
            this.mnuShowParts,
            this.mnuShowText,
            this.mnuShowDimension});
            this.mnuView.Name = "mnuView";
            this.mnuView.Size = new System.Drawing.Size(58, 20);
            this.mnuView.Text = "表示(&V)";
            // 
            // mnuShowAll
            // 
            this.mnuShowAll.Name = "mnuShowAll";
            this.mnuShowAll.Size = new System.Drawing.Size(137, 22);
            this.mnuShowAll.Text = "全て表示";
            // 
            // mnuHideAll
            // 
            this.mnuHideAll.Name = "mnuHideAll";
            this.mnuHideAll.Size = new System.Drawing.Size(137, 22);
            this.mnuHideAll.Text = "全て非表示";
            // 
            // mnuSep3
            // 
            this.mnuSep3.Name = "mnuSep3";
            this.mnuSep3.Size = new System.Drawing.Size(134, 6);
            // 
            // mnuShowSubLine
            // 
            this.mnuShowSubLine.Checked = true;
            this.mnuShowSubLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowSubLine.Name = "mnuShowSubLine";
            this.mnuShowSubLine.Size = new System.Drawing.Size(137, 22);
            this.mnuShowSubLine.Text = "補助線";
            // 
            // mnuShowOutline
            // 
            this.mnuShowOutline.Checked = true;
            this.mnuShowOutline.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowOutline.Name = "mnuShowOutline";
            this.mnuShowOutline.Size = new System.Drawing.Size(137, 22);
            this.mnuShowOutline.Text = "外形線";
            // 
            // mnuShowMainBar
            // 
            this.mnuShowMainBar.Checked = true;
            this.mnuShowMainBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowMainBar.Name = "mnuShowMainBar";
            this.mnuShowMainBar.Size = new System.Drawing.Size(137, 22);
            this.mnuShowMainBar.Text = "主筋";
            // 
            // mnuShowMidBar
            // 
            this.mnuShowMidBar.Checked = true;
            this.mnuShowMidBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowMidBar.Name = "mnuShowMidBar";
            this.mnuShowMidBar.Size = new System.Drawing.Size(137, 22);
            this.mnuShowMidBar.Text = "腹筋";
            // 
            // mnuShowTransmitBar
            // 
            this.mnuShowTransmitBar.Checked = true;
            this.mnuShowTransmitBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowTransmitBar.Name = "mnuShowTransmitBar";
            this.mnuShowTransmitBar.Size = new System.Drawing.Size(137, 22);
            this.mnuShowTransmitBar.Text = "ベース補助筋";
            // 
            // mnuShowBaseBar
            // 
            this.mnuShowBaseBar.Checked = true;
            this.mnuShowBaseBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowBaseBar.Name = "mnuShowBaseBar";
            this.mnuShowBaseBar.Size = new System.Drawing.Size(137, 22);
            this.mnuShowBaseBar.Text = "ベース筋";
            // 
            // mnuShowStirrup
            // 
            this.mnuShowStirrup.Checked = true;
            this.mnuShowStirrup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowStirrup.Name = "mnuShowStirrup";
            this.mnuShowStirrup.Size = new System.Drawing.Size(137, 22);
            this.mnuShowStirrup.Text = "スターラップ";
            // 
            // mnuShowParts
            // 
            this.mnuShowParts.Checked = true;
            this.mnuShowParts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowParts.Name = "mnuShowParts";
            this.mnuShowParts.Size = new System.Drawing.Size(137, 22);
            this.mnuShowParts.Text = "部材";
            // 
            // mnuShowText
            // 
            this.mnuShowText.Checked = true;
            this.mnuShowText.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowText.Name = "mnuShowText";
            this.mnuShowText.Size = new System.Drawing.Size(137, 22);
            this.mnuShowText.Text = "テキスト";
            // 
            // mnuShowDimension
            // 
            this.mnuShowDimension.Name = "mnuShowDimension";
            this.mnuShowDimension.Size = new System.Drawing.Size(137, 22);
            this.mnuShowDimension.Text = "長さ・角度";
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuChangeBar,
            this.mnuStretch,
            this.mnuTrim,
            this.mnuSelectArea,
            this.mnuSelectMulti,
            this.mnuSelectAll,
            this.toolStripSeparator5,
            this.mnuUndo,
            this.mnuRedo});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(57, 20);
            this.mnuEdit.Text = "編集(&E)";
            // 
            // mnuChangeBar
            // 
            this.mnuChangeBar.Name = "mnuChangeBar";
            this.mnuChangeBar.Size = new System.Drawing.Size(134, 22);
            this.mnuChangeBar.Text = "鉄筋径変更";
            // 
            // mnuStretch
            // 
            this.mnuStretch.Name = "mnuStretch";
            this.mnuStretch.Size = new System.Drawing.Size(134, 22);
            this.mnuStretch.Text = "ストレッチ";
            // 
            // mnuTrim
            // 
            this.mnuTrim.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLTrim,
            this.mnuRTrim});
            this.mnuTrim.Name = "mnuTrim";
            this.mnuTrim.Size = new System.Drawing.Size(134, 22);
            this.mnuTrim.Text = "トリム";
            this.mnuTrim.Visible = false;
            // 
            // mnuLTrim
            // 
            this.mnuLTrim.Name = "mnuLTrim";
            this.mnuLTrim.Size = new System.Drawing.Size(111, 22);
            this.mnuLTrim.Text = "Ｌトリム";
            // 
            // mnuRTrim
            // 
            this.mnuRTrim.Name = "mnuRTrim";
            this.mnuRTrim.Size = new System.Drawing.Size(111, 22);
            this.mnuRTrim.Text = "Ｒトリム";
            // 
            // mnuSelectArea
            // 
            this.mnuSelectArea.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAreaMove,
            this.mnuAreaCopy,
            this.mnuAreaDelete});
            this.mnuSelectArea.Name = "mnuSelectArea";
            this.mnuSelectArea.Size = new System.Drawing.Size(134, 22);
            this.mnuSelectArea.Text = "エリア選択";
            // 
            // mnuAreaMove
            // 
            this.mnuAreaMove.Name = "mnuAreaMove";
            this.mnuAreaMove.Size = new System.Drawing.Size(98, 22);
            this.mnuAreaMove.Text = "移動";
            // 
            // mnuAreaCopy
            // 
            this.mnuAreaCopy.Name = "mnuAreaCopy";
            this.mnuAreaCopy.Size = new System.Drawing.Size(98, 22);
            this.mnuAreaCopy.Text = "複写";
            // 
            // mnuAreaDelete
            // 
            this.mnuAreaDelete.Name = "mnuAreaDelete";
            this.mnuAreaDelete.Size = new System.Drawing.Size(98, 22);
            this.mnuAreaDelete.Text = "削除";
            // 
            // mnuSelectMulti
            // 
            this.mnuSelectMulti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMultiMove,
            this.mnuMultiCopy,
            this.mnuMultiDelete});
            this.mnuSelectMulti.Name = "mnuSelectMulti";
            this.mnuSelectMulti.Size = new System.Drawing.Size(134, 22);
            this.mnuSelectMulti.Text = "複数選択";
            // 
            // mnuMultiMove
            // 
            this.mnuMultiMove.Name = "mnuMultiMove";
            this.mnuMultiMove.Size = new System.Drawing.Size(98, 22);
            this.mnuMultiMove.Text = "移動";
            // 
            // mnuMultiCopy
            // 
            this.mnuMultiCopy.Name = "mnuMultiCopy";
            this.mnuMultiCopy.Size = new System.Drawing.Size(98, 22);
            this.mnuMultiCopy.Text = "複写";
            // 
            // mnuMultiDelete
            // 
            this.mnuMultiDelete.Name = "mnuMultiDelete";
            this.mnuMultiDelete.Size = new System.Drawing.Size(98, 22);
            this.mnuMultiDelete.Text = "削除";
            // 
            // mnuSelectAll
            // 
            this.mnuSelectAll.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAllMove,
            this.mnuAllCopy,
            this.mnuAllDelete});
            this.mnuSelectAll.Name = "mnuSelectAll";
            this.mnuSelectAll.Size = new System.Drawing.Size(134, 22);
            this.mnuSelectAll.Text = "全て選択";
            // 
            // mnuAllMove
            // 
            this.mnuAllMove.Name = "mnuAllMove";
            this.mnuAllMove.Size = new System.Drawing.Size(98, 22);
            this.mnuAllMove.Text = "移動";
            // 
            // mnuAllCopy
            // 
            this.mnuAllCopy.Name = "mnuAllCopy";
            this.mnuAllCopy.Size = new System.Drawing.Size(98, 22);
            this.mnuAllCopy.Text = "複写";
            // 
            // mnuAllDelete
            // 
            this.mnuAllDelete.Name = "mnuAllDelete";
            this.mnuAllDelete.Size = new System.Drawing.Size(98, 22);
            this.mnuAllDelete.Text = "削除";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(131, 6);
            // 
            // mnuUndo
            // 
            this.mnuUndo.Enabled = false;
            this.mnuUndo.Name = "mnuUndo";
            this.mnuUndo.Size = new System.Drawing.Size(134, 22);
            this.mnuUndo.Text = "Undo";
            // 
            // mnuRedo
            // 
            this.mnuRedo.Enabled = false;
            this.mnuRedo.Name = "mnuRedo";
            this.mnuRedo.Size = new System.Drawing.Size(134, 22);
            this.mnuRedo.Text = "Redo";
            // 
            // mnuTool
            // 
            this.mnuTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMeasure,
            this.mnuZoom,
            this.mnuSetAngle});
            this.mnuTool.Name = "mnuTool";
            this.mnuTool.Size = new System.Drawing.Size(60, 20);
            this.mnuTool.Text = "ツール(&T)";
            // 
            // mnuMeasure
            // 
            this.mnuMeasure.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDistanceFromPtoP,
            this.mnuDistanceFromLtoL,
            this.mnuAngle,
            this.mnuArea});
            this.mnuMeasure.Name = "mnuMeasure";
            this.mnuMeasure.Size = new System.Drawing.Size(122, 22);
            this.mnuMeasure.Text = "計測";
            // 
            // mnuDistanceFromPtoP
            // 
            this.mnuDistanceFromPtoP.Name = "mnuDistanceFromPtoP";
            this.mnuDistanceFromPtoP.Size = new System.Drawing.Size(134, 22);
            this.mnuDistanceFromPtoP.Text = "２点間距離";
            // 
            // mnuDistanceFromLtoL
            // 
            this.mnuDistanceFromLtoL.Name = "mnuDistanceFromLtoL";
            this.mnuDistanceFromLtoL.Size = new System.Drawing.Size(134, 22);
            this.mnuDistanceFromLtoL.Text = "２線間距離";
            // 
            // mnuAngle
            // 
            this.mnuAngle.Name = "mnuAngle";
            this.mnuAngle.Size = new System.Drawing.Size(134, 22);
            this.mnuAngle.Text = "２線間角度";
            // 
            // mnuArea
            // 
            this.mnuArea.Name = "mnuArea";
            this.mnuArea.Size = new System.Drawing.Size(134, 22);
            this.mnuArea.Text = "面積";
            // 
            // mnuZoom
            // 
            this.mnuZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAreaZoom,
            this.mnuDisplayAll});
            this.mnuZoom.Name = "mnuZoom";
            this.mnuZoom.Size = new System.Drawing.Size(122, 22);
            this.mnuZoom.Text = "ズーム";
            // 
            // mnuAreaZoom
            // 
            this.mnuAreaZoom.Name = "mnuAreaZoom";
            this.mnuAreaZoom.Size = new System.Drawing.Size(134, 22);
            this.mnuAreaZoom.Text = "エリアズーム";
            // 
            // mnuDisplayAll
            // 
            this.mnuDisplayAll.Name = "mnuDisplayAll";
            this.mnuDisplayAll.Size = new System.Drawing.Size(134, 22);
            this.mnuDisplayAll.Text = "全画面表示";
            // 
            // mnuSetAngle
            // 
            this.mnuSetAngle.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAngle0,
            this.mnuAngle30,
            this.mnuAngle45,
            this.mnuAngle60,
            this.mnuAngle90,
            this.mnuLineSlope});
            this.mnuSetAngle.Name = "mnuSetAngle";
            this.mnuSetAngle.Size = new System.Drawing.Size(122, 22);
            this.mnuSetAngle.Text = "角度設定";
            // 
            // mnuAngle0
            // 
            this.mnuAngle0.Name = "mnuAngle0";
            this.mnuAngle0.Size = new System.Drawing.Size(146, 22);
            this.mnuAngle0.Text = "０度";
            // 
            // mnuAngle30
            // 
            this.mnuAngle30.Name = "mnuAngle30";
            this.mnuAngle30.Size = new System.Drawing.Size(146, 22);
            this.mnuAngle30.Text = "３０度";
            // 
            // mnuAngle45
            // 
            this.mnuAngle45.Name = "mnuAngle45";
            this.mnuAngle45.Size = new System.Drawing.Size(146, 22);
            this.mnuAngle45.Text = "４５度";
            // 
            // mnuAngle60
            // 
            this.mnuAngle60.Name = "mnuAngle60";
            this.mnuAngle60.Size = new System.Drawing.Size(146, 22);
            this.mnuAngle60.Text = "６０度";
            // 
            // mnuAngle90
            // 
            this.mnuAngle90.Name = "mnuAngle90";
            this.mnuAngle90.Size = new System.Drawing.Size(146, 22);
            this.mnuAngle90.Text = "９０度";
            // 
            // mnuLineSlope
            // 
            this.mnuLineSlope.Name = "mnuLineSlope";
            this.mnuLineSlope.Size = new System.Drawing.Size(146, 22);
            this.mnuLineSlope.Text = "線分角度取得";
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuManual,
            this.mnuVersion});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(65, 20);
            this.mnuHelp.Text = "ヘルプ(&H)";
            // 
            // mnuManual
            // 
            this.mnuManual.Name = "mnuManual";
            this.mnuManual.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.mnuManual.Size = new System.Drawing.Size(162, 22);
            this.mnuManual.Text = "操作マニュアル";
            // 
            // mnuVersion
            // 
            this.mnuVersion.Name = "mnuVersion";
            this.mnuVersion.Size = new System.Drawing.Size(162, 22);
            this.mnuVersion.Text = "バージョン情報";
            // 
            // grpLayer
            // 
            this.grpLayer.Controls.Add(this.lnkCheckOff);
            this.grpLayer.Controls.Add(this.lnkCheckOn);
            this.grpLayer.Controls.Add(this.chkDimension);
            this.grpLayer.Controls.Add(this.rdoText);
            this.grpLayer.Controls.Add(this.chkText);
            this.grpLayer.Controls.Add(this.rdoParts);
            this.grpLayer.Controls.Add(this.chkParts);
            this.grpLayer.Controls.Add(this.rdoStirrup);
            this.grpLayer.Controls.Add(this.chkStirrup);
            this.grpLayer.Controls.Add(this.rdoBaseBar);
            this.grpLayer.Controls.Add(this.chkBaseBar);
            this.grpLayer.Controls.Add(this.rdoTransmitBar);
            this.grpLayer.Controls.Add(this.chkTransmitBar);
            this.grpLayer.Controls.Add(this.rdoMidBar);
            this.grpLayer.Controls.Add(this.chkMidBar);
            this.grpLayer.Controls.Add(this.rdoMainBar);
            this.grpLayer.Controls.Add(this.chkMainBar);
            this.grpLayer.Controls.Add(this.rdoOutline);
            this.grpLayer.Controls.Add(this.chkOutline);
            this.grpLayer.Controls.Add(this.rdoSubLine);
            this.grpLayer.Controls.Add(this.chkSubLine);
            this.grpLayer.Location = new System.Drawing.Point(5, 60);
            this.grpLayer.Name = "grpLayer";
            this.grpLayer.Size = new System.Drawing.Size(120, 370);
            this.grpLayer.TabIndex = 28;
            this.grpLayer.TabStop = false;
            this.grpLayer.Text = "レイヤ";
            // 
            // lnkCheckOff
            // 
            this.lnkCheckOff.AutoSize = true;
            this.lnkCheckOff.Location = new System.Drawing.Point(10, 345);
            this.lnkCheckOff.Name = "lnkCheckOff";
            this.lnkCheckOff.Size = new System.Drawing.Size(101, 12);
            this.lnkCheckOff.TabIndex = 22;
            this.lnkCheckOff.TabStop = true;
            this.lnkCheckOff.Text = "全てチェックオフ";
            // 
            // lnkCheckOn
            // 
            this.lnkCheckOn.AutoSize = true;
            this.lnkCheckOn.Location = new System.Drawing.Point(10, 320);
            this.lnkCheckOn.Name = "lnkCheckOn";
            this.lnkCheckOn.Size = new System.Drawing.Size(77, 12);
            this.lnkCheckOn.TabIndex = 21;
            this.lnkCheckOn.TabStop = true;
            this.lnkCheckOn.Text = "全てチェック";
            // 
            // chkDimension
            // 
            this.chkDimension.Location = new System.Drawing.Point(10, 290);
            this.chkDimension.Name = "chkDimension";
            this.chkDimension.Size = new System.Drawing.Size(95, 25);
            this.chkDimension.TabIndex = 20;
            this.chkDimension.Text = "長さ･角度";
            this.chkDimension.UseVisualStyleBackColor = true;
            // 
            // rdoText
            // 
            this.rdoText.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoText.Location = new System.Drawing.Point(30, 260);
            this.rdoText.Name = "rdoText";
            this.rdoText.Size = new System.Drawing.Size(80, 25);
            this.rdoText.TabIndex = 19;
            this.rdoText.TabStop = true;
            this.rdoText.Text = "ﾃｷｽﾄ";
            this.rdoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoText.UseVisualStyleBackColor = true;
            // 
            // chkText
            // 
            this.chkText.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkText.Checked = true;
            this.chkText.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkText.Location = new System.Drawing.Point(5, 260);
            this.chkText.Name = "chkText";
            this.chkText.Size = new System.Drawing.Size(25, 25);
            this.chkText.TabIndex = 18;
            this.chkText.UseVisualStyleBackColor = true;
            // 
            // rdoParts
            // 
            this.rdoParts.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoParts.Enabled = false;
            this.rdoParts.Location = new System.Drawing.Point(30, 230);
            this.rdoParts.Name = "rdoParts";
            this.rdoParts.Size = new System.Drawing.Size(80, 25);
            this.rdoParts.TabIndex = 17;
            this.rdoParts.TabStop = true;
            this.rdoParts.Text = "部材";
            this.rdoParts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoParts.UseVisualStyleBackColor = true;
            // 
            // chkParts
            // 
            this.chkParts.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkParts.Checked = true;
            this.chkParts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkParts.Location = new System.Drawing.Point(5, 230);
            this.chkParts.Name = "chkParts";
            this.chkParts.Size = new System.Drawing.Size(25, 25);
            this.chkParts.TabIndex = 16;
            this.chkParts.UseVisualStyleBackColor = true;
            // 
            // rdoStirrup
            // 
            this.rdoStirrup.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoStirrup.Location = new System.Drawing.Point(30, 200);
            this.rdoStirrup.Name = "rdoStirrup";
            this.rdoStirrup.Size = new System.Drawing.Size(80, 25);
            this.rdoStirrup.TabIndex = 15;
            this.rdoStirrup.TabStop = true;
            this.rdoStirrup.Text = "ｽﾀｰﾗｯﾌﾟ";
            this.rdoStirrup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoStirrup.UseVisualStyleBackColor = true;
            // 
            // chkStirrup
            // 
            this.chkStirrup.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkStirrup.Checked = true;
            this.chkStirrup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkStirrup.Location = new System.Drawing.Point(5, 200);
            this.chkStirrup.Name = "chkStirrup";
            this.chkStirrup.Size = new System.Drawing.Size(25, 25);
            this.chkStirrup.TabIndex = 14;
            this.chkStirrup.UseVisualStyleBackColor = true;
            // 
            // rdoBaseBar
            // 
            this.rdoBaseBar.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoBaseBar.Location = new System.Drawing.Point(30, 170);
            this.rdoBaseBar.Name = "rdoBaseBar";
            this.rdoBaseBar.Size = new System.Drawing.Size(80, 25);
            this.rdoBaseBar.TabIndex = 13;
            this.rdoBaseBar.TabStop = true;
            this.rdoBaseBar.Text = "ﾍﾞｰｽ筋";
            this.rdoBaseBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoBaseBar.UseVisualStyleBackColor = true;
            // 
            // chkBaseBar
            // 
            this.chkBaseBar.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkBaseBar.Checked = true;
            this.chkBaseBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBaseBar.Location = new System.Drawing.Point(5, 170);
            this.chkBaseBar.Name = "chkBaseBar";
            this.chkBaseBar.Size = new System.Drawing.Size(25, 25);
            this.chkBaseBar.TabIndex = 12;
            this.chkBaseBar.UseVisualStyleBackColor = true;
            // 
            // rdoTransmitBar
            // 
            this.rdoTransmitBar.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoTransmitBar.Location = new System.Drawing.Point(30, 140);
            this.rdoTransmitBar.Name = "rdoTransmitBar";
            this.rdoTransmitBar.Size = new System.Drawing.Size(80, 25);
            this.rdoTransmitBar.TabIndex = 11;
            this.rdoTransmitBar.TabStop = true;
            this.rdoTransmitBar.Text = "ﾍﾞｰｽ補助筋";
            this.rdoTransmitBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoTransmitBar.UseVisualStyleBackColor = true;
            // 
            // chkTransmitBar
            // 
            this.chkTransmitBar.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkTransmitBar.Checked = true;
            this.chkTransmitBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTransmitBar.Location = new System.Drawing.Point(5, 140);
            this.chkTransmitBar.Name = "chkTransmitBar";
            this.chkTransmitBar.Size = new System.Drawing.Size(25, 25);
            this.chkTransmitBar.TabIndex = 10;
            this.chkTransmitBar.UseVisualStyleBackColor = true;
            // 
            // rdoMidBar
            // 
            this.rdoMidBar.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoMidBar.Location = new System.Drawing.Point(30, 110);
            this.rdoMidBar.Name = "rdoMidBar";
            this.rdoMidBar.Size = new System.Drawing.Size(80, 25);
            this.rdoMidBar.TabIndex = 9;
            this.rdoMidBar.TabStop = true;
            this.rdoMidBar.Text = "腹筋";
            this.rdoMidBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoMidBar.UseVisualStyleBackColor = true;
            // 
            // chkMidBar
            // 
            this.chkMidBar.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkMidBar.Checked = true;
            this.chkMidBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMidBar.Location = new System.Drawing.Point(5, 110);
            this.chkMidBar.Name = "chkMidBar";
            this.chkMidBar.Size = new System.Drawing.Size(25, 25);
            this.chkMidBar.TabIndex = 8;
            this.chkMidBar.UseVisualStyleBackColor = true;
            // 
            // rdoMainBar
            // 
            this.rdoMainBar.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoMainBar.Location = new System.Drawing.Point(30, 80);
            this.rdoMainBar.Name = "rdoMainBar";
            this.rdoMainBar.Size = new System.Drawing.Size(80, 25);
            this.rdoMainBar.TabIndex = 7;
            this.rdoMainBar.TabStop = true;
            this.rdoMainBar.Text = "主筋";
            this.rdoMainBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoMainBar.UseVisualStyleBackColor = true;
            // 
            // chkMainBar
            // 
            this.chkMainBar.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkMainBar.Checked = true;
            this.chkMainBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMainBar.Location = new System.Drawing.Point(5, 80);
            this.chkMainBar.Name = "chkMainBar";
            this.chkMainBar.Size = new System.Drawing.Size(25, 25);
            this.chkMainBar.TabIndex = 6;
            this.chkMainBar.UseVisualStyleBackColor = true;
            // 
            // rdoOutline
            // 
            this.rdoOutline.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoOutline.Location = new System.Drawing.Point(30, 50);
            this.rdoOutline.Name = "rdoOutline";
            this.rdoOutline.Size = new System.Drawing.Size(80, 25);
            this.rdoOutline.TabIndex = 5;
            this.rdoOutline.TabStop = true;
            this.rdoOutline.Text = "外形線";
            this.rdoOutline.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoOutline.UseVisualStyleBackColor = true;
            // 
            // chkOutline
            // 
            this.chkOutline.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkOutline.Checked = true;
            this.chkOutline.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOutline.Location = new System.Drawing.Point(5, 50);
            this.chkOutline.Name = "chkOutline";
            this.chkOutline.Size = new System.Drawing.Size(25, 25);
            this.chkOutline.TabIndex = 4;
            this.chkOutline.UseVisualStyleBackColor = true;
            // 
            // rdoSubLine
            // 
            this.rdoSubLine.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoSubLine.Location = new System.Drawing.Point(30, 20);
            this.rdoSubLine.Name = "rdoSubLine";
            this.rdoSubLine.Size = new System.Drawing.Size(80, 25);
            this.rdoSubLine.TabIndex = 3;
            this.rdoSubLine.TabStop = true;
            this.rdoSubLine.Text = "補助線";
            this.rdoSubLine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoSubLine.UseVisualStyleBackColor = true;
            // 
            // chkSubLine
            // 
            this.chkSubLine.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkSubLine.Checked = true;
            this.chkSubLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSubLine.Location = new System.Drawing.Point(5, 20);
            this.chkSubLine.Name = "chkSubLine";
            this.chkSubLine.Size = new System.Drawing.Size(25, 25);
            this.chkSubLine.TabIndex = 2;
            this.chkSubLine.UseVisualStyleBackColor = true;
            // 
            // grpCommand
            // 
            this.grpCommand.Controls.Add(this.btnDelete);
            this.grpCommand.Controls.Add(this.btnCopy);
            this.grpCommand.Controls.Add(this.btnMove);
            this.grpCommand.Controls.Add(this.btnEdit);
            this.grpCommand.Controls.Add(this.btnAdd);
            this.grpCommand.Location = new System.Drawing.Point(5, 440);
            this.grpCommand.Name = "grpCommand";
            this.grpCommand.Size = new System.Drawing.Size(120, 180);
            this.grpCommand.TabIndex = 29;
            this.grpCommand.TabStop = false;
            this.grpCommand.Text = "操作";
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(15, 140);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 25);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "削   除";
            this.btnDelete.UseVisualStyleBackColor = true;
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(15, 110);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(90, 25);
            this.btnCopy.TabIndex = 3;
            this.btnCopy.Text = "複   写";
            this.btnCopy.UseVisualStyleBackColor = true;
            // 
            // btnMove
            // 
            this.btnMove.Location = new System.Drawing.Point(15, 80);
            this.btnMove.Name = "btnMove";
            this.btnMove.Size = new System.Drawing.Size(90, 25);
            this.btnMove.TabIndex = 2;
            this.btnMove.Text = "移   動";
            this.btnMove.UseVisualStyleBackColor = true;
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(15, 50);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(90, 25);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "編   集";
            this.btnEdit.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(15, 20);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 25);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "追   加";
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // fg
            // 
            this.fg.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.fg.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg.Location = new System.Drawing.Point(675, 55);
            this.fg.Name = "fg";
            this.fg.Size = new System.Drawing.Size(185, 435);
            this.fg.StyleInfo = resources.GetString("fg.StyleInfo");
            this.fg.TabIndex = 50;
            this.fg.UseCompatibleTextRendering = true;
            // 
            // dp
            // 
            this.dp.AddGridLine = true;
            this.dp.AllowMove = false;
            this.dp.AllowObjectMove = false;
            this.dp.AllowResize = false;
            this.dp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dp.AreaZoom = false;
            this.dp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dp.BottomMargin = 550;
            this.dp.CheckApplicationName = false;
            this.dp.DashDotDotPattern = null;
            this.dp.DashDotPattern = null;
            this.dp.DashPattern = null;
            this.dp.DeformLine = 0F;
            this.dp.DeformLineLayers = null;
            this.dp.DeformPoint = 0F;
            this.dp.DeformPointLayers = null;
            this.dp.DotPattern = null;
            this.dp.DrawingMode = SYRALIO.DrawingModeEnum.Constructing;
            this.dp.DrawingRatio = 0F;
            this.dp.DrawingScale = 0F;
            this.dp.GridLineColor = System.Drawing.Color.White;
            this.dp.GridLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.dp.GridLineVisible = false;
            this.dp.GridLineWidth = 1F;
            this.dp.GridShadowColor = System.Drawing.Color.DarkGray;
            this.dp.HighSpeedSnap = true;
            this.dp.ImageData = null;
            this.dp.ImageDensity = 1F;
            this.dp.ImageOrigin = ((System.Drawing.PointF)(resources.GetObject("dp.ImageOrigin")));
            this.dp.ImageSize = new System.Drawing.Size(0, 0);
            this.dp.ImageVisible = true;
            this.dp.IsImageLast = false;
            this.dp.IsMoving = false;
            this.dp.IsResizing = false;
            this.dp.IsSnapFree = false;
            this.dp.LastDrawArcLayers = null;
            this.dp.LastDrawBaseLineLayers = null;
            this.dp.LastDrawCircleLayers = null;
            this.dp.LastDrawDimensionLayers = null;
            this.dp.LastDrawLineLayers = null;
            this.dp.LastDrawPointLayers = null;
            this.dp.LastDrawPolygonLayers = null;
            this.dp.LastDrawPolylineLayers = null;
            this.dp.LastDrawRectangleLayers = null;
            this.dp.LastDrawStringLayers = null;
            this.dp.LastDrawTableLayers = null;
            this.dp.LeftMargin = 270;
            this.dp.LicenseKey = "";
            this.dp.Location = new System.Drawing.Point(130, 55);
            this.dp.MarkerColor = System.Drawing.Color.Black;
            this.dp.MarkerFill = true;
            this.dp.MarkerRect = new System.Drawing.Rectangle[] {
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0)};
            this.dp.MarkerShape = SYRALIO.PointShapeEnum.Rect;
            this.dp.MarkerSize = new System.Drawing.Size(10, 10);
            this.dp.MarkerStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.dp.MarkerWidth = 1F;
            this.dp.MaxUndo = 100;
            this.dp.MaxVertex = 100;
            this.dp.MinusXGrid = 0;
            this.dp.MinusYGrid = 0;
            this.dp.Mode = SYRALIO.ModeEnum.Normal;
            this.dp.Name = "dp";
            this.dp.Object = "";
            this.dp.OfflineCode = "";
            this.dp.OffsetX = 0F;
            this.dp.OffsetY = 0F;
            this.dp.Origin = new System.Drawing.Point(270, 100);
            this.dp.Ratio = 0.6666667F;
            this.dp.RedoFileName = "";
            this.dp.Redraw = true;
            this.dp.RightAngleOnly = false;
            this.dp.RightMargin = 0;
            this.dp.SelectMode = SYRALIO.SelectModeEnum.Rectangle;
            this.dp.SerialCode = "";
            this.dp.ShowCenterMarker = false;
            this.dp.ShowConerMarker = false;
            this.dp.ShowMidMarker = false;
            this.dp.Size = new System.Drawing.Size(540, 650);
            this.dp.SnapCrossPoint = false;
            this.dp.SnapDimensionEnd = false;
            this.dp.SnapGuideRectangleVertex = false;
            this.dp.SnapLineEnd = false;
            this.dp.SnapMode = SYRALIO.SnapModeEnum.Rectangle;
            this.dp.SnapPointObject = false;
            this.dp.SnapPolygonSideCrossPoint = false;
            this.dp.SnapPolygonVertex = false;
            this.dp.SnapRectangleVertex = false;
            this.dp.StretchPointSize = new System.Drawing.SizeF(50F, 50F);
            this.dp.StretchRect = null;
            this.dp.TabIndex = 51;
            this.dp.TableTemp = null;
            this.dp.TabStop = false;
            this.dp.TextRatio = 0.75F;
            this.dp.TopMargin = 0;
            this.dp.TrimR = 500F;
            this.dp.UndoFileName = "";
            this.dp.UseRightClick = false;
            this.dp.X = 0F;
            this.dp.XGrid = 6;
            this.dp.XMax = 300F;
            this.dp.XPitch = 50F;
            this.dp.Y = 0F;
            this.dp.YGrid = 3;
            this.dp.YMax = 150F;
            this.dp.YPitch = 50F;
            this.dp.ZoomingRatio = 1F;
            // 
            // dpLegend
            // 
            this.dpLegend.AddGridLine = true;
            this.dpLegend.AllowMove = false;
            this.dpLegend.AllowObjectMove = false;
            this.dpLegend.AllowResize = false;
            this.dpLegend.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.dpLegend.AreaZoom = false;
            this.dpLegend.BottomMargin = 0;
            this.dpLegend.CheckApplicationName = false;
            this.dpLegend.DashDotDotPattern = null;
            this.dpLegend.DashDotPattern = null;
            this.dpLegend.DashPattern = null;
            this.dpLegend.DeformLine = 0F;
            this.dpLegend.DeformLineLayers = null;
            this.dpLegend.DeformPoint = 0F;
            this.dpLegend.DeformPointLayers = null;
            this.dpLegend.DotPattern = null;
            this.dpLegend.DrawingMode = SYRALIO.DrawingModeEnum.Constructing;
            this.dpLegend.DrawingRatio = 0F;
            this.dpLegend.DrawingScale = 0F;
            this.dpLegend.GridLineColor = System.Drawing.Color.White;
            this.dpLegend.GridLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.dpLegend.GridLineVisible = false;
            this.dpLegend.GridLineWidth = 1F;
            this.dpLegend.GridShadowColor = System.Drawing.Color.DarkGray;
            this.dpLegend.HighSpeedSnap = true;
            this.dpLegend.ImageData = null;
            this.dpLegend.ImageDensity = 1F;
            this.dpLegend.ImageOrigin = ((System.Drawing.PointF)(resources.GetObject("dpLegend.ImageOrigin")));
            this.dpLegend.ImageSize = new System.Drawing.Size(0, 0);
            this.dpLegend.ImageVisible = true;
            this.dpLegend.IsImageLast = false;
            this.dpLegend.IsMoving = false;
            this.dpLegend.IsResizing = false;
            this.dpLegend.IsSnapFree = false;
            this.dpLegend.LastDrawArcLayers = null;
            this.dpLegend.LastDrawBaseLineLayers = null;
            this.dpLegend.LastDrawCircleLayers = null;
            this.dpLegend.LastDrawDimensionLayers = null;
            this.dpLegend.LastDrawLineLayers = null;
            this.dpLegend.LastDrawPointLayers = null;
            this.dpLegend.LastDrawPolygonLayers = null;
            this.dpLegend.LastDrawPolylineLayers = null;
            this.dpLegend.LastDrawRectangleLayers = null;
            this.dpLegend.LastDrawStringLayers = null;
            this.dpLegend.LastDrawTableLayers = null;
            this.dpLegend.LeftMargin = 0;
            this.dpLegend.LicenseKey = "";
            this.dpLegend.Location = new System.Drawing.Point(675, 545);
            this.dpLegend.MarkerColor = System.Drawing.Color.Black;
            this.dpLegend.MarkerFill = true;
            this.dpLegend.MarkerRect = new System.Drawing.Rectangle[] {
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0)};
            this.dpLegend.MarkerShape = SYRALIO.PointShapeEnum.Rect;
            this.dpLegend.MarkerSize = new System.Drawing.Size(10, 10);
            this.dpLegend.MarkerStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.dpLegend.MarkerWidth = 1F;
            this.dpLegend.MaxUndo = 100;
            this.dpLegend.MaxVertex = 100;
            this.dpLegend.MinusXGrid = 0;
            this.dpLegend.MinusYGrid = 0;
            this.dpLegend.Mode = SYRALIO.ModeEnum.Normal;
            this.dpLegend.Name = "dpLegend";
            this.dpLegend.Object = "";
            this.dpLegend.OfflineCode = "";
            this.dpLegend.OffsetX = 0F;
            this.dpLegend.OffsetY = 0F;
            this.dpLegend.Origin = new System.Drawing.Point(0, 160);
            this.dpLegend.Ratio = 0.014652015F;
            this.dpLegend.RedoFileName = "";
            this.dpLegend.Redraw = true;
            this.dpLegend.RightAngleOnly = false;
            this.dpLegend.RightMargin = 0;
            this.dpLegend.SelectMode = SYRALIO.SelectModeEnum.Rectangle;
            this.dpLegend.SerialCode = "";
            this.dpLegend.ShowCenterMarker = false;
            this.dpLegend.ShowConerMarker = false;
            this.dpLegend.ShowMidMarker = false;
            this.dpLegend.Size = new System.Drawing.Size(185, 160);
            this.dpLegend.SnapCrossPoint = false;
            this.dpLegend.SnapDimensionEnd = false;
            this.dpLegend.SnapGuideRectangleVertex = false;
            this.dpLegend.SnapLineEnd = false;
            this.dpLegend.SnapMode = SYRALIO.SnapModeEnum.Rectangle;
            this.dpLegend.SnapPointObject = false;
            this.dpLegend.SnapPolygonSideCrossPoint = false;
            this.dpLegend.SnapPolygonVertex = false;
            this.dpLegend.SnapRectangleVertex = false;
            this.dpLegend.StretchPointSize = new System.Drawing.SizeF(50F, 50F);
            this.dpLegend.StretchRect = null;
            this.dpLegend.TabIndex = 52;
            this.dpLegend.TableTemp = null;
            this.dpLegend.TabStop = false;
            this.dpLegend.TextRatio = 0.75F;
            this.dpLegend.TopMargin = 0;
            this.dpLegend.TrimR = 500F;
            this.dpLegend.UndoFileName = "";
            this.dpLegend.UseRightClick = false;
            this.dpLegend.X = 0F;
            this.dpLegend.XGrid = 24;
            this.dpLegend.XMax = 10920F;
            this.dpLegend.XPitch = 455F;
            this.dpLegend.Y = 0F;
            this.dpLegend.YGrid = 24;
            this.dpLegend.YMax = 10920F;
            this.dpLegend.YPitch = 455F;
            this.dpLegend.ZoomingRatio = 1F;
            // 
            // lblLegend
            // 
            this.lblLegend.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLegend.Location = new System.Drawing.Point(675, 525);
            this.lblLegend.Name = "lblLegend";
            this.lblLegend.Size = new System.Drawing.Size(45, 20);
            this.lblLegend.TabIndex = 53;
            this.lblLegend.Text = "凡例:";
            this.lblLegend.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // ctmOutline
            // 
            this.ctmOutline.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmPolygon,
            this.ctmLine});
            this.ctmOutline.Name = "ctmOutline";
            this.ctmOutline.Size = new System.Drawing.Size(111, 48);
            // 
            // ctmPolygon
            // 
            this.ctmPolygon.Name = "ctmPolygon";
            this.ctmPolygon.Size = new System.Drawing.Size(110, 22);
            this.ctmPolygon.Text = "多角形";
            // 
            // ctmLine
            // 
            this.ctmLine.Name = "ctmLine";
            this.ctmLine.Size = new System.Drawing.Size(110, 22);
            this.ctmLine.Text = "線分";
            // 
            // ctmMainBar
            // 
            this.ctmMainBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmUpperMainBar,
            this.ctmLowerMainBar});
            this.ctmMainBar.Name = "ctmMainBar";
            this.ctmMainBar.Size = new System.Drawing.Size(111, 48);
            // 
            // ctmUpperMainBar
            // 
            this.ctmUpperMainBar.Name = "ctmUpperMainBar";
            this.ctmUpperMainBar.Size = new System.Drawing.Size(110, 22);
            this.ctmUpperMainBar.Text = "上端筋";
            // 
            // ctmLowerMainBar
            // 
            this.ctmLowerMainBar.Name = "ctmLowerMainBar";
            this.ctmLowerMainBar.Size = new System.Drawing.Size(110, 22);
            this.ctmLowerMainBar.Text = "下端筋";
            // 
            // ctmLinearParts
            // 
            this.ctmLinearParts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmPolyline,
            this.ctmLinear});
            this.ctmLinearParts.Name = "ctmLinearParts";
            this.ctmLinearParts.Size = new System.Drawing.Size(119, 48);
            // 
            // ctmPolyline
            // 
            this.ctmPolyline.Name = "ctmPolyline";
            this.ctmPolyline.Size = new System.Drawing.Size(118, 22);
            this.ctmPolyline.Text = "ポリライン";
            // 
            // ctmLinear
            // 
            this.ctmLinear.Name = "ctmLinear";
            this.ctmLinear.Size = new System.Drawing.Size(118, 22);
            this.ctmLinear.Text = "線分";
            // 
            // lblNote
            // 
            this.lblNote.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(675, 500);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(137, 12);
            this.lblNote.TabIndex = 54;
            this.lblNote.Text = "※寸法単位はmmとする。";
            this.lblNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmFooting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(864, 736);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.lblLegend);
            this.Controls.Add(this.dpLegend);
            this.Controls.Add(this.dp);
            this.Controls.Add(this.fg);
            this.Controls.Add(this.grpCommand);
            this.Controls.Add(this.grpLayer);
            this.Controls.Add(this.ts);
            this.Controls.Add(this.sts);
            this.Controls.Add(this.mnu);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.Name = "frmFooting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFooting_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmFooting_FormClosed);
            this.Load += new System.EventHandler(this.frmFooting_Load);
            this.ts.ResumeLayout(false);
            this.ts.PerformLayout();
            this.sts.ResumeLayout(false);
            this.sts.PerformLayout();
            this.mnu.ResumeLayout(false);
            this.mnu.PerformLayout();
            this.grpLayer.ResumeLayout(false);
            this.grpLayer.PerformLayout();
            this.grpCommand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dpLegend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ctmOutline.ResumeLayout(false);
            this.ctmMainBar.ResumeLayout(false);
            this.ctmLinearParts.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
