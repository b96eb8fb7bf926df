using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;
using SYRALIO;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;

namespace RebarFactory
{
    public partial class frmDesigner : Form
    {
        /// <summary>
        /// Builds the designer window; layouts are suspended first and resumed at the end so the
        /// many size and location settings are applied in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDesigner));
            this.sts = new System.Windows.Forms.StatusStrip();
            this.slExplain = new System.Windows.Forms.ToolStripStatusLabel();
            this.slCoordinate = new System.Windows.Forms.ToolStripStatusLabel();
            this.slNote = new System.Windows.Forms.ToolStripStatusLabel();
            this.mnu = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportCsv = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverWrite = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGenerateBaseLines = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImageInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImageAdjust = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImageDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuLicenseKey = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCustomerContractor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuContractor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFooting = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFootingFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFootingData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTable = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuJointTable = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSlabTable = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBarPartsTable = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBlockPartsTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUnitInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPartsInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCutLength = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRecentFile0 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRecentFile1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRecentFile2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHideAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuShowBaseLine = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowSubLine = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowOutline = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowJoint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowHokyo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowBlockParts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowSlab = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowText = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowImage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowCode = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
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
            this.mnuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteJoint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteHokyo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteBlockParts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteSlab = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLock = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSetLock = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReleaseLock = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStretch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAssign = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAssignUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAssignJoint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAssignBlockParts= new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAssignSlab = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSum = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSumAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSumUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSumUnitParts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSumJoint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSumHokyo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSumBlockParts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSumSlab = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConstructionDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProductsDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu3D = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTool = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMeasure = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDistanceFromPtoP = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDistanceFromLtoL = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAngle = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuArea = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAreaZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDisplayAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuManual = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTutorialVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInquiry = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.ts = new System.Windows.Forms.ToolStrip();
            this.tbtNew = new System.Windows.Forms.ToolStripButton();
            this.tbtOpen = new System.Windows.Forms.ToolStripButton();
            this.tbtSave = new System.Windows.Forms.ToolStripButton();
            this.tbtOverWrite = new System.Windows.Forms.ToolStripButton();
            this.tbtInfo = new System.Windows.Forms.ToolStripButton();
            this.tbtGenerateBaseLines = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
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
            this.tdbLock = new System.Windows.Forms.ToolStripDropDownButton();
            this.tmnSetLock = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnReleaseLock = new System.Windows.Forms.ToolStripMenuItem();
            this.tbtStretch = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tdbAssign = new System.Windows.Forms.ToolStripDropDownButton();
            this.tmnAssignUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnAssignJoint = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnAssignBlockParts = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnAssignSlab = new System.Windows.Forms.ToolStripMenuItem();
            this.tdbSum = new System.Windows.Forms.ToolStripDropDownButton();
            this.tmnSumAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnSumUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnSumUnitParts = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnSumJoint = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnSumHokyo = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnSumBlockParts = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnSumSlab = new System.Windows.Forms.ToolStripMenuItem();
            this.tdbDrawing = new System.Windows.Forms.ToolStripDropDownButton();
            this.tmnConstructionDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnProductsDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbt3D = new System.Windows.Forms.ToolStripButton();
            this.tdbMeasure = new System.Windows.Forms.ToolStripDropDownButton();
            this.tmnDistanceFromPtoP = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnDistanceFromLtoL = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnAngle = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnArea = new System.Windows.Forms.ToolStripMenuItem();
            this.tdbZoom = new System.Windows.Forms.ToolStripDropDownButton();
            this.tmnAreaZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.tmnDisplayAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtUndo = new System.Windows.Forms.ToolStripButton();
            this.tbtRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tslSnap = new System.Windows.Forms.ToolStripLabel();
            this.tcbSnap = new System.Windows.Forms.ToolStripComboBox();
            this.tslRemain = new System.Windows.Forms.ToolStripLabel();
            this.dp = new SYRALIO.DrawingPanel();
            this.tab = new System.Windows.Forms.TabControl();
            this.tab0 = new System.Windows.Forms.TabPage();
            this.tab1 = new System.Windows.Forms.TabPage();
            this.tab2 = new System.Windows.Forms.TabPage();
            this.tab3 = new System.Windows.Forms.TabPage();
            this.grpLayer = new System.Windows.Forms.GroupBox();
            this.chkImage = new System.Windows.Forms.CheckBox();
            this.lnkCheckOff = new System.Windows.Forms.LinkLabel();
            this.lnkCheckOn = new System.Windows.Forms.LinkLabel();
            this.chkCode = new System.Windows.Forms.CheckBox();
            this.rdoText = new System.Windows.Forms.RadioButton();
            this.chkText = new System.Windows.Forms.CheckBox();
            this.rdoSlab = new System.Windows.Forms.RadioButton();
            this.chkSlab = new System.Windows.Forms.CheckBox();
            this.rdoBlockParts = new System.Windows.Forms.RadioButton();
            this.chkBlockParts = new System.Windows.Forms.CheckBox();
            this.rdoHokyo = new System.Windows.Forms.RadioButton();
            this.chkHokyo = new System.Windows.Forms.CheckBox();
            this.rdoJoint = new System.Windows.Forms.RadioButton();
            this.chkJoint = new System.Windows.Forms.CheckBox();
            this.rdoUnit = new System.Windows.Forms.RadioButton();
            this.chkUnit = new System.Windows.Forms.CheckBox();
            this.rdoOutline = new System.Windows.Forms.RadioButton();
            this.chkOutline = new System.Windows.Forms.CheckBox();
            this.rdoSubLine = new System.Windows.Forms.RadioButton();
            this.chkSubLine = new System.Windows.Forms.CheckBox();
            this.rdoBaseLine = new System.Windows.Forms.RadioButton();
            this.chkBaseLine = new System.Windows.Forms.CheckBox();
            this.grpCommand = new System.Windows.Forms.GroupBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnMove = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.tip = new System.Windows.Forms.ToolTip(this.components);
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.fbd = new System.Windows.Forms.FolderBrowserDialog();
            this.pd = new System.Drawing.Printing.PrintDocument();
            this.tm = new System.Windows.Forms.Timer(this.components);
            this.ctmUnit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctmIntegrated = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmBeam = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmBase = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmSlab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctmSlabArea = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmHSlabArea = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmVSlabArea = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmOutline = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctmPolygon = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmLine = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmMove = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctmPMove = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmNMove = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmCopy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctmPCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmNCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.sts.SuspendLayout();
            this.mnu.SuspendLayout();
            this.ts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dp)).BeginInit();
            this.tab.SuspendLayout();
            this.grpLayer.SuspendLayout();
            this.grpCommand.SuspendLayout();
            this.ctmUnit.SuspendLayout();
            this.ctmSlab.SuspendLayout();
            this.ctmOutline.SuspendLayout();
            this.ctmMove.SuspendLayout();
            this.ctmCopy.SuspendLayout();
            this.SuspendLayout();
            
            this.sts.AutoSize = false;
            this.sts.BackColor = System.Drawing.Color.AntiqueWhite;
            this.sts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slExplain,
            this.slCoordinate,
            this.slNote});
            this.sts.Location = new System.Drawing.Point(0, 736);
            this.sts.Name = "sts";
            this.sts.Size = new System.Drawing.Size(1084, 25);
            this.sts.TabIndex = 0;

            this.slExplain.AutoSize = false;
            this.slExplain.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.slExplain.Name = "slExplain";
            this.slExplain.Size = new System.Drawing.Size(469, 20);
            this.slExplain.Spring = true;
            this.slExplain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.slCoordinate.AutoSize = false;
            this.slCoordinate.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.slCoordinate.Name = "slCoordinate";
            this.slCoordinate.Size = new System.Drawing.Size(200, 20);
            this.slCoordinate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.slNote.AutoSize = false;
            this.slNote.Name = "slNote";
            this.slNote.Size = new System.Drawing.Size(400, 20);
            this.slNote.Text = "ﾏｳｽﾎｲｰﾙ：拡大・縮小／両ﾎﾞﾀﾝﾄﾞﾗｯｸﾞ：ｽﾞｰﾑ ／Home：全画面／矢印：移動";
            this.slNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.mnu.BackColor = System.Drawing.Color.AntiqueWhite;
            this.mnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuView,
            this.mnuEdit,
            this.mnuAssign,
            this.mnuSum,
            this.mnuDrawing,
            this.mnuTool,
            this.mnuHelp});
            this.mnu.Location = new System.Drawing.Point(0, 0);
            this.mnu.Name = "mnu";
            this.mnu.Size = new System.Drawing.Size(1084, 24);
            this.mnu.TabIndex = 1;
            this.mnu.Text = "menuStrip1";

            // File menu
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNew,
            this.mnuOpen,
            this.mnuImportCsv,
            this.mnuSave,
            this.mnuOverWrite,
            this.mnuInfo,
            this.mnuGenerateBaseLines,
            this.mnuImage,
            this.mnuSep0,
            this.mnuLicenseKey,
            this.mnuConfig,
            this.mnuParameter,
            this.mnuCustomerContractor,
            this.mnuFooting,
            this.mnuTable,
            this.mnuSep1,
            this.mnuRecentFile0,
            this.mnuRecentFile1,
            this.mnuRecentFile2,
            this.mnuSep2,
            this.mnuQuit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(67, 20);
            this.mnuFile.Text = "ファイル(&F)";

            this.mnuNew.Name = "mnuNew";
            this.mnuNew.Size = new System.Drawing.Size(169, 22);
            this.mnuNew.Text = "新規";

            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Size = new System.Drawing.Size(169, 22);
            this.mnuOpen.Text = "開く";

            this.mnuImportCsv.Name = "mnuImportCsv";
            this.mnuImportCsv.Size = new System.Drawing.Size(169, 22);
            this.mnuImportCsv.Text = "CSVインポート";

            this.mnuSave.Name = "mnuSave";
            this.mnuSave.Size = new System.Drawing.Size(169, 22);
            this.mnuSave.Text = "名前を付けて保存";

            this.mnuOverWrite.Name = "mnuOverWrite";
            this.mnuOverWrite.Size = new System.Drawing.Size(169, 22);
            this.mnuOverWrite.Text = "上書き";

            this.mnuInfo.Name = "mnuInfo";
            this.mnuInfo.Size = new System.Drawing.Size(169, 22);
            this.mnuInfo.Text = "物件情報";

            this.mnuGenerateBaseLines.Name = "mnuGenerateBaseLines";
            this.mnuGenerateBaseLines.Size = new System.Drawing.Size(169, 22);
            this.mnuGenerateBaseLines.Text = "通り芯生成";

            this.mnuImage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuImageInsert,
            this.mnuImageAdjust,
            this.mnuImageDelete});
            this.mnuImage.Name = "mnuImage";
            this.mnuImage.Size = new System.Drawing.Size(169, 22);
            this.mnuImage.Text = "イメージデータ";

            this.mnuImageInsert.Name = "mnuImageInsert";
            this.mnuImageInsert.Size = new System.Drawing.Size(98, 22);
            this.mnuImageInsert.Text = "挿入";

            this.mnuImageAdjust.Name = "mnuImageAdjust";
            this.mnuImageAdjust.Size = new System.Drawing.Size(98, 22);
            this.mnuImageAdjust.Text = "調整";

            this.mnuImageDelete.Name = "mnuImageDelete";
            this.mnuImageDelete.Size = new System.Drawing.Size(98, 22);
            this.mnuImageDelete.Text = "削除";

            this.mnuSep0.Name = "mnuSep0";
            this.mnuSep0.Size = new System.Drawing.Size(166, 6);

            this.mnuLicenseKey.Name = "mnuLicenseKey";
            this.mnuLicenseKey.Size = new System.Drawing.Size(169, 22);
            this.mnuLicenseKey.Text = "ライセンスキー";

            this.mnuConfig.Name = "mnuConfig";
            this.mnuConfig.Size = new System.Drawing.Size(169, 22);
            this.mnuConfig.Text = "初期設定";

            this.mnuParameter.Name = "mnuParameter";
            this.mnuParameter.Size = new System.Drawing.Size(169, 22);
            this.mnuParameter.Text = "パラメータ設定";

            this.mnuCustomerContractor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCustomer,
            this.mnuContractor});
            this.mnuCustomerContractor.Name = "mnuCustomerContractor";
            this.mnuCustomerContractor.Size = new System.Drawing.Size(169, 22);
            this.mnuCustomerContractor.Text = "顧客元請情報";

            this.mnuCustomer.Name = "mnuCustomer";
            this.mnuCustomer.Size = new System.Drawing.Size(122, 22);
            this.mnuCustomer.Text = "顧客情報";

            this.mnuContractor.Name = "mnuContractor";
            this.mnuContractor.Size = new System.Drawing.Size(122, 22);
            this.mnuContractor.Text = "元請情報";

            this.mnuFooting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFootingFolder,
            this.mnuFootingData});
            this.mnuFooting.Name = "mnuFooting";
            this.mnuFooting.Size = new System.Drawing.Size(169, 22);
            this.mnuFooting.Text = "基礎断面";

            this.mnuFootingFolder.Name = "mnuFootingFolder";
            this.mnuFootingFolder.Size = new System.Drawing.Size(133, 22);
            this.mnuFootingFolder.Text = "フォルダ設定";

            this.mnuFootingData.Name = "mnuFootingData";
            this.mnuFootingData.Size = new System.Drawing.Size(133, 22);
            this.mnuFootingData.Text = "断面作成";

            this.mnuTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuJointTable,
            this.mnuSlabTable,
            this.mnuBarPartsTable,
            this.mnuBlockPartsTable,
            this.toolStripSeparator7,
            this.mnuUnitInfo,
            this.mnuPartsInfo,
            this.mnuCutLength});
            this.mnuTable.Name = "mnuTable";
            this.mnuTable.Size = new System.Drawing.Size(169, 22);
            this.mnuTable.Text = "テーブル設定";

            this.mnuJointTable.Name = "mnuJointTable";
            this.mnuJointTable.Size = new System.Drawing.Size(146, 22);
            this.mnuJointTable.Text = "継手筋";

            this.mnuSlabTable.Name = "mnuSlabTable";
            this.mnuSlabTable.Size = new System.Drawing.Size(146, 22);
            this.mnuSlabTable.Text = "スラブ筋";

            this.mnuBarPartsTable.Name = "mnuBarPartsTable";
            this.mnuBarPartsTable.Size = new System.Drawing.Size(146, 22);
            this.mnuBarPartsTable.Text = "鉄筋部材登録";

            this.mnuBlockPartsTable.Name = "mnuBlockPartsTable";
            this.mnuBlockPartsTable.Size = new System.Drawing.Size(146, 22);
            this.mnuBlockPartsTable.Text = "複合部材登録";

            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(143, 6);

            this.mnuUnitInfo.Name = "mnuUnitInfo";
            this.mnuUnitInfo.Size = new System.Drawing.Size(146, 22);
            this.mnuUnitInfo.Text = "ユニット情報";

            this.mnuPartsInfo.Name = "mnuPartsInfo";
            this.mnuPartsInfo.Size = new System.Drawing.Size(146, 22);
            this.mnuPartsInfo.Text = "部材情報";

            this.mnuCutLength.Name = "mnuCutLength";
            this.mnuCutLength.Size = new System.Drawing.Size(146, 22);
            this.mnuCutLength.Text = "鉄筋定尺";
            this.mnuCutLength.Visible = false;

            this.mnuSep1.Name = "mnuSep1";
            this.mnuSep1.Size = new System.Drawing.Size(166, 6);
            this.mnuSep1.Visible = false;

            this.mnuRecentFile0.Name = "mnuRecentFile0";
            this.mnuRecentFile0.Size = new System.Drawing.Size(169, 22);
            this.mnuRecentFile0.Text = "最近使用したﾌｧｲﾙ0";
            this.mnuRecentFile0.Visible = false;

            this.mnuRecentFile1.Name = "mnuRecentFile1";
            this.mnuRecentFile1.Size = new System.Drawing.Size(169, 22);
            this.mnuRecentFile1.Text = "最近使用したﾌｧｲﾙ1";
            this.mnuRecentFile1.Visible = false;

            this.mnuRecentFile2.Name = "mnuRecentFile2";
            this.mnuRecentFile2.Size = new System.Drawing.Size(169, 22);
            this.mnuRecentFile2.Text = "最近使用したﾌｧｲﾙ2";
            this.mnuRecentFile2.Visible = false;

            this.mnuSep2.Name = "mnuSep2";
            this.mnuSep2.Size = new System.Drawing.Size(166, 6);

            this.mnuQuit.Name = "mnuQuit";
            this.mnuQuit.Size = new System.Drawing.Size(169, 22);
            this.mnuQuit.Text = "終了";

            // View menu
            this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuShowAll,
            this.mnuHideAll,
            this.toolStripSeparator6,
            this.mnuShowBaseLine,
            this.mnuShowSubLine,
            this.mnuShowOutline,
            this.mnuShowUnit,
            this.mnuShowJoint,
            this.mnuShowHokyo,
            this.mnuShowBlockParts,
            this.mnuShowSlab,
            this.mnuShowText,
            this.mnuShowImage,
            this.mnuShowCode});
            this.mnuView.Name = "mnuView";
            this.mnuView.Size = new System.Drawing.Size(58, 20);
            this.mnuView.Text = "表示(&V)";

            this.mnuShowAll.Name = "mnuShowAll";
            this.mnuShowAll.Size = new System.Drawing.Size(135, 22);
            this.mnuShowAll.Text = "全て表示";

            this.mnuHideAll.Name = "mnuHideAll";
            this.mnuHideAll.Size = new System.Drawing.Size(135, 22);
            this.mnuHideAll.Text = "全て非表示";

            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(132, 6);

            this.mnuShowBaseLine.Checked = true;
            this.mnuShowBaseLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowBaseLine.Name = "mnuShowBaseLine";
            this.mnuShowBaseLine.Size = new System.Drawing.Size(135, 22);
            this.mnuShowBaseLine.Text = "通り芯";

            this.mnuShowSubLine.Checked = true;
            this.mnuShowSubLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowSubLine.Name = "mnuShowSubLine";
            this.mnuShowSubLine.Size = new System.Drawing.Size(135, 22);
            this.mnuShowSubLine.Text = "補助線";

            this.mnuShowOutline.Checked = true;
            this.mnuShowOutline.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowOutline.Name = "mnuShowOutline";
            this.mnuShowOutline.Size = new System.Drawing.Size(135, 22);
            this.mnuShowOutline.Text = "外形線";

            this.mnuShowUnit.Checked = true;
            this.mnuShowUnit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowUnit.Name = "mnuShowUnit";
            this.mnuShowUnit.Size = new System.Drawing.Size(135, 22);
            this.mnuShowUnit.Text = "ユニット";

            this.mnuShowJoint.Checked = true;
            this.mnuShowJoint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowJoint.Name = "mnuShowJoint";
            this.mnuShowJoint.Size = new System.Drawing.Size(135, 22);
            this.mnuShowJoint.Text = "継手筋";

            this.mnuShowHokyo.Checked = true;
            this.mnuShowHokyo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowHokyo.Name = "mnuShowHokyo";
            this.mnuShowHokyo.Size = new System.Drawing.Size(135, 22);
            this.mnuShowHokyo.Text = "補強筋";

            this.mnuShowBlockParts.Checked = true;
            this.mnuShowBlockParts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowBlockParts.Name = "mnuShowBlockParts";
            this.mnuShowBlockParts.Size = new System.Drawing.Size(135, 22);
            this.mnuShowBlockParts.Text = "複合部材";

            this.mnuShowSlab.Checked = true;
            this.mnuShowSlab.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowSlab.Name = "mnuShowSlab";
            this.mnuShowSlab.Size = new System.Drawing.Size(135, 22);
            this.mnuShowSlab.Text = "スラブ";

            this.mnuShowText.Checked = true;
            this.mnuShowText.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowText.Name = "mnuShowText";
            this.mnuShowText.Size = new System.Drawing.Size(135, 22);
            this.mnuShowText.Text = "テキスト";

            this.mnuShowImage.Checked = true;
            this.mnuShowImage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowImage.Name = "mnuShowImage";
            this.mnuShowImage.Size = new System.Drawing.Size(135, 22);
            this.mnuShowImage.Text = "イメージデータ";

            this.mnuShowCode.Name = "mnuShowCode";
            this.mnuShowCode.Size = new System.Drawing.Size(135, 22);
            this.mnuShowCode.Text = "符号";

            // Edit menu
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSelectArea,
            this.mnuSelectMulti,
            this.mnuSelectAll,
            this.mnuDelete,
            this.mnuLock,
            this.mnuStretch,
            this.toolStripSeparator8,
            this.mnuUndo,
            this.mnuRedo});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(57, 20);
            this.mnuEdit.Text = "編集(&E)";

            this.mnuSelectArea.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAreaMove,
            this.mnuAreaCopy,
            this.mnuAreaDelete});
            this.mnuSelectArea.Name = "mnuSelectArea";
            this.mnuSelectArea.Size = new System.Drawing.Size(124, 22);
            this.mnuSelectArea.Text = "エリア選択";

            this.mnuAreaMove.Name = "mnuAreaMove";
            this.mnuAreaMove.Size = new System.Drawing.Size(98, 22);
            this.mnuAreaMove.Text = "移動";

            this.mnuAreaCopy.Name = "mnuAreaCopy";
            this.mnuAreaCopy.Size = new System.Drawing.Size(98, 22);
            this.mnuAreaCopy.Text = "複写";

            this.mnuAreaDelete.Name = "mnuAreaDelete";
            this.mnuAreaDelete.Size = new System.Drawing.Size(98, 22);
            this.mnuAreaDelete.Text = "削除";

            this.mnuSelectMulti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMultiMove,
            this.mnuMultiCopy,
            this.mnuMultiDelete});
            this.mnuSelectMulti.Name = "mnuSelectMulti";
            this.mnuSelectMulti.Size = new System.Drawing.Size(124, 22);
            this.mnuSelectMulti.Text = "複数選択";

            this.mnuMultiMove.Name = "mnuMultiMove";
            this.mnuMultiMove.Size = new System.Drawing.Size(98, 22);
            this.mnuMultiMove.Text = "移動";

            this.mnuMultiCopy.Name = "mnuMultiCopy";
            this.mnuMultiCopy.Size = new System.Drawing.Size(98, 22);
            this.mnuMultiCopy.Text = "複写";

            this.mnuMultiDelete.Name = "mnuMultiDelete";
            this.mnuMultiDelete.Size = new System.Drawing.Size(98, 22);
            this.mnuMultiDelete.Text = "削除";

            this.mnuSelectAll.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAllMove,
            this.mnuAllCopy,
            this.mnuAllDelete});
            this.mnuSelectAll.Name = "mnuSelectAll";
            this.mnuSelectAll.Size = new System.Drawing.Size(124, 22);
            this.mnuSelectAll.Text = "全て選択";

            this.mnuAllMove.Name = "mnuAllMove";
            this.mnuAllMove.Size = new System.Drawing.Size(98, 22);
            this.mnuAllMove.Text = "移動";

            this.mnuAllCopy.Name = "mnuAllCopy";
            this.mnuAllCopy.Size = new System.Drawing.Size(98, 22);
            this.mnuAllCopy.Text = "複写";

            this.mnuAllDelete.Name = "mnuAllDelete";
            this.mnuAllDelete.Size = new System.Drawing.Size(98, 22);
            this.mnuAllDelete.Text = "削除";

            this.mnuDelete.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDeleteUnit,
            this.mnuDeleteJoint,
            this.mnuDeleteHokyo,
            this.mnuDeleteBlockParts,
            this.mnuDeleteSlab});
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.Size = new System.Drawing.Size(124, 22);
            this.mnuDelete.Text = "一括削除";

            this.mnuDeleteUnit.Name = "mnuDeleteUnit";
            this.mnuDeleteUnit.Size = new System.Drawing.Size(122, 22);
            this.mnuDeleteUnit.Text = "ユニット";

            this.mnuDeleteJoint.Name = "mnuDeleteJoint";
            this.mnuDeleteJoint.Size = new System.Drawing.Size(122, 22);
            this.mnuDeleteJoint.Text = "継手筋";

            this.mnuDeleteHokyo.Name = "mnuDeleteHokyo";
            this.mnuDeleteHokyo.Size = new System.Drawing.Size(122, 22);
            this.mnuDeleteHokyo.Text = "補強筋";

            this.mnuDeleteBlockParts.Name = "mnuDeleteBlockParts";
            this.mnuDeleteBlockParts.Size = new System.Drawing.Size(122, 22);
            this.mnuDeleteBlockParts.Text = "複合部材";

            this.mnuDeleteSlab.Name = "mnuDeleteSlab";
            this.mnuDeleteSlab.Size = new System.Drawing.Size(122, 22);
            this.mnuDeleteSlab.Text = "スラブ筋";

            this.mnuLock.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSetLock,
            this.mnuReleaseLock});
            this.mnuLock.Name = "mnuLock";
            this.mnuLock.Size = new System.Drawing.Size(124, 22);
            this.mnuLock.Text = "ロック";

            this.mnuSetLock.Name = "mnuSetLock";
            this.mnuSetLock.Size = new System.Drawing.Size(100, 22);
            this.mnuSetLock.Text = "ロック";

            this.mnuReleaseLock.Name = "mnuReleaseLock";
            this.mnuReleaseLock.Size = new System.Drawing.Size(100, 22);
            this.mnuReleaseLock.Text = "解除";

            this.mnuStretch.Name = "mnuStretch";
            this.mnuStretch.Size = new System.Drawing.Size(124, 22);
            this.mnuStretch.Text = "ストレッチ";

            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(121, 6);

            this.mnuUndo.Enabled = false;
            this.mnuUndo.Name = "mnuUndo";
            this.mnuUndo.Size = new System.Drawing.Size(124, 22);
            this.mnuUndo.Text = "Undo";

            this.mnuRedo.Enabled = false;
            this.mnuRedo.Name = "mnuRedo";
            this.mnuRedo.Size = new System.Drawing.Size(124, 22);
            this.mnuRedo.Text = "Redo";

            // Assign menu
            this.mnuAssign.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAssignUnit,
            this.mnuAssignJoint,
            this.mnuAssignBlockParts,
            this.mnuAssignSlab});
            this.mnuAssign.Name = "mnuAssign";
            this.mnuAssign.Size = new System.Drawing.Size(59, 20);
            this.mnuAssign.Text = "割付(&A)";

            this.mnuAssignUnit.Name = "mnuAssignUnit";
            this.mnuAssignUnit.Size = new System.Drawing.Size(122, 22);
            this.mnuAssignUnit.Text = "ユニット";

            this.mnuAssignJoint.Name = "mnuAssignJoint";
            this.mnuAssignJoint.Size = new System.Drawing.Size(122, 22);
            this.mnuAssignJoint.Text = "継手筋";

            this.mnuAssignBlockParts.Name = "mnuAssignBlockParts";
            this.mnuAssignBlockParts.Size = new System.Drawing.Size(122, 22);
            this.mnuAssignBlockParts.Text = "複合部材";

            this.mnuAssignSlab.Name = "mnuAssignSlab";
            this.mnuAssignSlab.Size = new System.Drawing.Size(122, 22);
            this.mnuAssignSlab.Text = "スラブ筋";

            // Sum menu
            this.mnuSum.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSumAll,
            this.mnuSumUnit,
            this.mnuSumUnitParts,
            this.mnuSumJoint,
            this.mnuSumHokyo,
            this.mnuSumBlockParts,
            this.mnuSumSlab});
            this.mnuSum.Name = "mnuSum";
            this.mnuSum.Size = new System.Drawing.Size(57, 20);
            this.mnuSum.Text = "積算(&S)";

            this.mnuSumAll.Name = "mnuSumAll";
            this.mnuSumAll.Size = new System.Drawing.Size(133, 22);
            this.mnuSumAll.Text = "全て積算";

            this.mnuSumUnit.Name = "mnuSumUnit";
            this.mnuSumUnit.Size = new System.Drawing.Size(133, 22);
            this.mnuSumUnit.Text = "ユニット";

            this.mnuSumUnitParts.Name = "mnuSumUnitParts";
            this.mnuSumUnitParts.Size = new System.Drawing.Size(133, 22);
            this.mnuSumUnitParts.Text = "ユニット部材";

            this.mnuSumJoint.Name = "mnuSumJoint";
            this.mnuSumJoint.Size = new System.Drawing.Size(133, 22);
            this.mnuSumJoint.Text = "継手筋";

            this.mnuSumHokyo.Name = "mnuSumHokyo";
            this.mnuSumHokyo.Size = new System.Drawing.Size(133, 22);
            this.mnuSumHokyo.Text = "補強筋";

            this.mnuSumBlockParts.Name = "mnuSumBlockParts";
            this.mnuSumBlockParts.Size = new System.Drawing.Size(133, 22);
            this.mnuSumBlockParts.Text = "複合部材";

            this.mnuSumSlab.Name = "mnuSumSlab";
            this.mnuSumSlab.Size = new System.Drawing.Size(133, 22);
            this.mnuSumSlab.Text = "スラブ筋";

            // Drawing menu
            this.mnuDrawing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuConstructionDrawing,
            this.mnuProductsDrawing,
            this.mnu3D});
            this.mnuDrawing.Name = "mnuDrawing";
            this.mnuDrawing.Size = new System.Drawing.Size(59, 20);
            this.mnuDrawing.Text = "出図(&D)";

            this.mnuConstructionDrawing.Name = "mnuConstructionDrawing";
            this.mnuConstructionDrawing.Size = new System.Drawing.Size(110, 22);
            this.mnuConstructionDrawing.Text = "割付図";

            this.mnuProductsDrawing.Name = "mnuProductsDrawing";
            this.mnuProductsDrawing.Size = new System.Drawing.Size(110, 22);
            this.mnuProductsDrawing.Text = "製品図";

            this.mnu3D.Name = "mnu3D";
            this.mnu3D.Size = new System.Drawing.Size(110, 22);
            this.mnu3D.Text = "3D";

            // Tool menu
            this.mnuTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMeasure,
            this.mnuZoom});
            this.mnuTool.Name = "mnuTool";
            this.mnuTool.Size = new System.Drawing.Size(60, 20);
            this.mnuTool.Text = "ツール(&T)";

            this.mnuMeasure.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDistanceFromPtoP,
            this.mnuDistanceFromLtoL,
            this.mnuAngle,
            this.mnuArea});
            this.mnuMeasure.Name = "mnuMeasure";
            this.mnuMeasure.Size = new System.Drawing.Size(100, 22);
            this.mnuMeasure.Text = "計測";

            this.mnuDistanceFromPtoP.Name = "mnuDistanceFromPtoP";
            this.mnuDistanceFromPtoP.Size = new System.Drawing.Size(134, 22);
            this.mnuDistanceFromPtoP.Text = "2点間距離";

            this.mnuDistanceFromLtoL.Name = "mnuDistanceFromLtoL";
            this.mnuDistanceFromLtoL.Size = new System.Drawing.Size(134, 22);
            this.mnuDistanceFromLtoL.Text = "2線間距離";

            this.mnuAngle.Name = "mnuAngle";
            this.mnuAngle.Size = new System.Drawing.Size(134, 22);
            this.mnuAngle.Text = "2線間角度";

            this.mnuArea.Name = "mnuArea";
            this.mnuArea.Size = new System.Drawing.Size(134, 22);
            this.mnuArea.Text = "多角形面積";

            this.mnuZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAreaZoom,
            this.mnuDisplayAll});
            this.mnuZoom.Name = "mnuZoom";
            this.mnuZoom.Size = new System.Drawing.Size(100, 22);
            this.mnuZoom.Text = "ズーム";

            this.mnuAreaZoom.Name = "mnuAreaZoom";
            this.mnuAreaZoom.Size = new System.Drawing.Size(116, 22);
            this.mnuAreaZoom.Text = "ｴﾘｱｽﾞｰﾑ";

            this.mnuDisplayAll.Name = "mnuDisplayAll";
            this.mnuDisplayAll.Size = new System.Drawing.Size(116, 22);
            this.mnuDisplayAll.Text = "全画面";

            // Help menu
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuManual,
            this.mnuTutorialVideo,
            this.mnuInquiry,
            this.mnuVersion});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(65, 20);
            this.mnuHelp.Text = "ヘルプ(&H)";

            this.mnuManual.Name = "mnuManual";
            this.mnuManual.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.mnuManual.Size = new System.Drawing.Size(162, 22);
            this.mnuManual.Text = "操作マニュアル";

            this.mnuTutorialVideo.Name = "mnuTutorialVideo";
            this.mnuTutorialVideo.Size = new System.Drawing.Size(162, 22);
            this.mnuTutorialVideo.Text = "チュートリアルビデオ";

            this.mnuInquiry.Name = "mnuInquiry";
            this.mnuInquiry.Size = new System.Drawing.Size(162, 22);
            this.mnuInquiry.Text = "お問合せについて";

            this.mnuVersion.Name = "mnuVersion";
            this.mnuVersion.Size = new System.Drawing.Size(162, 22);
            this.mnuVersion.Text = "バージョン情報";

            // Toolbar
            this.ts.AutoSize = false;
            this.ts.BackColor = System.Drawing.Color.Bisque;
            this.ts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtNew,
            this.tbtOpen,
            this.tbtSave,
            this.tbtOverWrite,
            this.tbtInfo,
            this.tbtGenerateBaseLines,
            this.toolStripSeparator1,
            this.tdbSelectArea,
            this.tdbSelectMulti,
            this.tdbSelectAll,
            this.tdbLock,
            this.tbtStretch,
            this.toolStripSeparator2,
            this.tdbAssign,
            this.tdbSum,
            this.tdbDrawing,
            this.toolStripSeparator3,
            this.tbt3D,
            this.tdbMeasure,
            this.tdbZoom,
            this.toolStripSeparator4,
            this.tbtUndo,
            this.tbtRedo,
            this.toolStripSeparator5,
            this.tslSnap,
            this.tcbSnap,
            this.tslRemain});
            this.ts.Location = new System.Drawing.Point(0, 24);
            this.ts.Name = "ts";
            this.ts.Size = new System.Drawing.Size(1084, 30);
            this.ts.TabIndex = 2;
            this.ts.Text = "toolStrip1";

            // All toolbar buttons
            this.tbtNew.AutoSize = false;
            this.tbtNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtNew.Image = ((System.Drawing.Image)(resources.GetObject("tbtNew.Image")));
            this.tbtNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtNew.Name = "tbtNew";
            this.tbtNew.Size = new System.Drawing.Size(35, 30);
            this.tbtNew.Text = "新規";
            this.tbtNew.ToolTipText = "ﾃﾞｰﾀをｸﾘｱします。";

            this.tbtOpen.AutoSize = false;
            this.tbtOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtOpen.Image = ((System.Drawing.Image)(resources.GetObject("tbtOpen.Image")));
            this.tbtOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtOpen.Name = "tbtOpen";
            this.tbtOpen.Size = new System.Drawing.Size(35, 30);
            this.tbtOpen.Text = "開く";
            this.tbtOpen.ToolTipText = "既存ﾃﾞｰﾀを開きます。";

            this.tbtSave.AutoSize = false;
            this.tbtSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtSave.Image = ((System.Drawing.Image)(resources.GetObject("tbtSave.Image")));
            this.tbtSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtSave.Name = "tbtSave";
            this.tbtSave.Size = new System.Drawing.Size(35, 30);
            this.tbtSave.Text = "保存";
            this.tbtSave.ToolTipText = "ﾃﾞｰﾀに名前を付けて保存します。";

            this.tbtOverWrite.AutoSize = false;
            this.tbtOverWrite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtOverWrite.Image = ((System.Drawing.Image)(resources.GetObject("tbtOverWrite.Image")));
            this.tbtOverWrite.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtOverWrite.Name = "tbtOverWrite";
            this.tbtOverWrite.Size = new System.Drawing.Size(35, 30);
            this.tbtOverWrite.Text = "上書";
            this.tbtOverWrite.ToolTipText = "ﾃﾞｰﾀを上書します。";

            this.tbtInfo.AutoSize = false;
            this.tbtInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtInfo.Image = ((System.Drawing.Image)(resources.GetObject("tbtInfo.Image")));
            this.tbtInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtInfo.Name = "tbtInfo";
            this.tbtInfo.Size = new System.Drawing.Size(35, 30);
            this.tbtInfo.Text = "物件";
            this.tbtInfo.ToolTipText = "物件情報を編集します。";

            this.tbtGenerateBaseLines.AutoSize = false;
            this.tbtGenerateBaseLines.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtGenerateBaseLines.Image = ((System.Drawing.Image)(resources.GetObject("tbtGenerateBaseLines.Image")));
            this.tbtGenerateBaseLines.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtGenerateBaseLines.Name = "tbtGenerateBaseLines";
            this.tbtGenerateBaseLines.Size = new System.Drawing.Size(40, 30);
            this.tbtGenerateBaseLines.Text = "通り芯";
            this.tbtGenerateBaseLines.ToolTipText = "等間隔の通り芯を生成します。";

            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);

            this.tdbSelectArea.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tdbSelectArea.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnAreaMove,
            this.tmnAreaCopy,
            this.tmnAreaDelete});
            this.tdbSelectArea.Image = ((System.Drawing.Image)(resources.GetObject("tdbSelectArea.Image")));
            this.tdbSelectArea.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbSelectArea.Name = "tdbSelectArea";
            this.tdbSelectArea.Size = new System.Drawing.Size(62, 27);
            this.tdbSelectArea.Text = "ｴﾘｱ選択";
            this.tdbSelectArea.ToolTipText = "ｴﾘｱ選択による移動・複写・削除を実行します。";

            this.tmnAreaMove.Name = "tmnAreaMove";
            this.tmnAreaMove.Size = new System.Drawing.Size(98, 22);
            this.tmnAreaMove.Text = "移動";

            this.tmnAreaCopy.Name = "tmnAreaCopy";
            this.tmnAreaCopy.Size = new System.Drawing.Size(98, 22);
            this.tmnAreaCopy.Text = "複写";

            this.tmnAreaDelete.Name = "tmnAreaDelete";
            this.tmnAreaDelete.Size = new System.Drawing.Size(98, 22);
            this.tmnAreaDelete.Text = "削除";

            this.tdbSelectMulti.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tdbSelectMulti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnMultiMove,
            this.tmnMultiCopy,
            this.tmnMultiDelete});
            this.tdbSelectMulti.Image = ((System.Drawing.Image)(resources.GetObject("tdbSelectMulti.Image")));
            this.tdbSelectMulti.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbSelectMulti.Name = "tdbSelectMulti";
            this.tdbSelectMulti.Size = new System.Drawing.Size(68, 27);
            this.tdbSelectMulti.Text = "複数選択";
            this.tdbSelectMulti.ToolTipText = "複数選択による移動・複写・削除を実行します。";

            this.tmnMultiMove.Name = "tmnMultiMove";
            this.tmnMultiMove.Size = new System.Drawing.Size(98, 22);
            this.tmnMultiMove.Text = "移動";

            this.tmnMultiCopy.Name = "tmnMultiCopy";
            this.tmnMultiCopy.Size = new System.Drawing.Size(98, 22);
            this.tmnMultiCopy.Text = "複写";

            this.tmnMultiDelete.Name = "tmnMultiDelete";
            this.tmnMultiDelete.Size = new System.Drawing.Size(98, 22);
            this.tmnMultiDelete.Text = "削除";

            this.tdbSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tdbSelectAll.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnAllMove,
            this.tmnAllCopy,
            this.tmnAllDelete});
            this.tdbSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("tdbSelectAll.Image")));
            this.tdbSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbSelectAll.Name = "tdbSelectAll";
            this.tdbSelectAll.Size = new System.Drawing.Size(56, 27);
            this.tdbSelectAll.Text = "全選択";
            this.tdbSelectAll.ToolTipText = "全選択による移動・複写・削除を実行します。";

            this.tmnAllMove.Name = "tmnAllMove";
            this.tmnAllMove.Size = new System.Drawing.Size(98, 22);
            this.tmnAllMove.Text = "移動";

            this.tmnAllCopy.Name = "tmnAllCopy";
            this.tmnAllCopy.Size = new System.Drawing.Size(98, 22);
            this.tmnAllCopy.Text = "複写";

            this.tmnAllDelete.Name = "tmnAllDelete";
            this.tmnAllDelete.Size = new System.Drawing.Size(98, 22);
            this.tmnAllDelete.Text = "削除";

            this.tdbLock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tdbLock.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnSetLock,
            this.tmnReleaseLock});
            this.tdbLock.Image = ((System.Drawing.Image)(resources.GetObject("tdbLock.Image")));
            this.tdbLock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbLock.Name = "tdbLock";
            this.tdbLock.Size = new System.Drawing.Size(46, 27);
            this.tdbLock.Text = "ロック";
            this.tdbLock.ToolTipText = "ｵﾌﾞｼﾞｪｸﾄに対するﾛｯｸとﾛｯｸ解除を行います。";

            this.tmnSetLock.Name = "tmnSetLock";
            this.tmnSetLock.Size = new System.Drawing.Size(100, 22);
            this.tmnSetLock.Text = "ロック";

            this.tmnReleaseLock.Name = "tmnReleaseLock";
            this.tmnReleaseLock.Size = new System.Drawing.Size(100, 22);
            this.tmnReleaseLock.Text = "解除";

            this.tbtStretch.AutoSize = false;
            this.tbtStretch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtStretch.Image = ((System.Drawing.Image)(resources.GetObject("tbtStretch.Image")));
            this.tbtStretch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtStretch.Name = "tbtStretch";
            this.tbtStretch.Size = new System.Drawing.Size(50, 30);
            this.tbtStretch.Text = "ストレッチ";
            this.tbtStretch.ToolTipText = "ｽﾄﾚｯﾁ(頂点移動)を実行します。";

            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 30);

            this.tdbAssign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tdbAssign.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnAssignUnit,
            this.tmnAssignJoint,
            this.tmnAssignBlockParts,
            this.tmnAssignSlab});
            this.tdbAssign.Image = ((System.Drawing.Image)(resources.GetObject("tdbAssign.Image")));
            this.tdbAssign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbAssign.Name = "tdbAssign";
            this.tdbAssign.Size = new System.Drawing.Size(44, 27);
            this.tdbAssign.Text = "割付";
            this.tdbAssign.ToolTipText = "ﾕﾆｯﾄ・継手筋・ｽﾗﾌﾞ筋等の割付を実行します。";

            this.tmnAssignUnit.Name = "tmnAssignUnit";
            this.tmnAssignUnit.Size = new System.Drawing.Size(122, 22);
            this.tmnAssignUnit.Text = "ユニット";

            this.tmnAssignJoint.Name = "tmnAssignJoint";
            this.tmnAssignJoint.Size = new System.Drawing.Size(122, 22);
            this.tmnAssignJoint.Text = "継手筋";

            this.tmnAssignBlockParts.Name = "tmnAssignBlockParts";
            this.tmnAssignBlockParts.Size = new System.Drawing.Size(122, 22);
            this.tmnAssignBlockParts.Text = "複合部材";

            this.tmnAssignSlab.Name = "tmnAssignSlab";
            this.tmnAssignSlab.Size = new System.Drawing.Size(122, 22);
            this.tmnAssignSlab.Text = "スラブ筋";

            this.tdbSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tdbSum.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnSumAll,
            this.tmnSumUnit,
            this.tmnSumUnitParts,
            this.tmnSumJoint,
            this.tmnSumHokyo,
            this.tmnSumBlockParts,
            this.tmnSumSlab});
            this.tdbSum.Image = ((System.Drawing.Image)(resources.GetObject("tdbSum.Image")));
            this.tdbSum.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbSum.Name = "tdbSum";
            this.tdbSum.Size = new System.Drawing.Size(44, 27);
            this.tdbSum.Text = "積算";
            this.tdbSum.ToolTipText = "積算を実行します。";

            this.tmnSumAll.Name = "tmnSumAll";
            this.tmnSumAll.Size = new System.Drawing.Size(133, 22);
            this.tmnSumAll.Text = "全て積算";

            this.tmnSumUnit.Name = "tmnSumUnit";
            this.tmnSumUnit.Size = new System.Drawing.Size(133, 22);
            this.tmnSumUnit.Text = "ユニット";

            this.tmnSumUnitParts.Name = "tmnSumUnitParts";
            this.tmnSumUnitParts.Size = new System.Drawing.Size(133, 22);
            this.tmnSumUnitParts.Text = "ユニット部材";

            this.tmnSumJoint.Name = "tmnSumJoint";
            this.tmnSumJoint.Size = new System.Drawing.Size(133, 22);
            this.tmnSumJoint.Text = "継手筋";

            this.tmnSumHokyo.Name = "tmnSumHokyo";
            this.tmnSumHokyo.Size = new System.Drawing.Size(133, 22);
            this.tmnSumHokyo.Text = "補強筋";

            this.tmnSumBlockParts.Name = "tmnSumBlockParts";
            this.tmnSumBlockParts.Size = new System.Drawing.Size(133, 22);
            this.tmnSumBlockParts.Text = "複合部材";

            this.tmnSumSlab.Name = "tmnSumSlab";
            this.tmnSumSlab.Size = new System.Drawing.Size(133, 22);
            this.tmnSumSlab.Text = "スラブ筋";

            this.tdbDrawing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tdbDrawing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnConstructionDrawing,
            this.tmnProductsDrawing});
            this.tdbDrawing.Image = ((System.Drawing.Image)(resources.GetObject("tdbDrawing.Image")));
            this.tdbDrawing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbDrawing.Name = "tdbDrawing";
            this.tdbDrawing.Size = new System.Drawing.Size(44, 27);
            this.tdbDrawing.Text = "出図";
            this.tdbDrawing.ToolTipText = "割付図・製品図を出図します。";

            this.tmnConstructionDrawing.Name = "tmnConstructionDrawing";
            this.tmnConstructionDrawing.Size = new System.Drawing.Size(110, 22);
            this.tmnConstructionDrawing.Text = "割付図";

            this.tmnProductsDrawing.Name = "tmnProductsDrawing";
            this.tmnProductsDrawing.Size = new System.Drawing.Size(110, 22);
            this.tmnProductsDrawing.Text = "製品図";

            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 30);

            this.tbt3D.AutoSize = false;
            this.tbt3D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbt3D.Image = ((System.Drawing.Image)(resources.GetObject("tbt3D.Image")));
            this.tbt3D.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbt3D.Name = "tbt3D";
            this.tbt3D.Size = new System.Drawing.Size(35, 30);
            this.tbt3D.Text = "3D";
            this.tbt3D.ToolTipText = "3D表示を行います。";

            this.tdbMeasure.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tdbMeasure.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnDistanceFromPtoP,
            this.tmnDistanceFromLtoL,
            this.tmnAngle,
            this.tmnArea});
            this.tdbMeasure.Image = ((System.Drawing.Image)(resources.GetObject("tdbMeasure.Image")));
            this.tdbMeasure.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbMeasure.Name = "tdbMeasure";
            this.tdbMeasure.Size = new System.Drawing.Size(44, 27);
            this.tdbMeasure.Text = "計測";
            this.tdbMeasure.ToolTipText = "距離・角度・面積を計測します。";

            this.tmnDistanceFromPtoP.Name = "tmnDistanceFromPtoP";
            this.tmnDistanceFromPtoP.Size = new System.Drawing.Size(134, 22);
            this.tmnDistanceFromPtoP.Text = "2点間距離";

            this.tmnDistanceFromLtoL.Name = "tmnDistanceFromLtoL";
            this.tmnDistanceFromLtoL.Size = new System.Drawing.Size(134, 22);
            this.tmnDistanceFromLtoL.Text = "2線間距離";

            this.tmnAngle.Name = "tmnAngle";
            this.tmnAngle.Size = new System.Drawing.Size(134, 22);
            this.tmnAngle.Text = "2線間角度";

            this.tmnArea.Name = "tmnArea";
            this.tmnArea.Size = new System.Drawing.Size(134, 22);
            this.tmnArea.Text = "多角形面積";

            this.tdbZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tdbZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnAreaZoom,
            this.tmnDisplayAll});
            this.tdbZoom.Image = ((System.Drawing.Image)(resources.GetObject("tdbZoom.Image")));
            this.tdbZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tdbZoom.Name = "tdbZoom";
            this.tdbZoom.Size = new System.Drawing.Size(46, 27);
            this.tdbZoom.Text = "ズーム";
            this.tdbZoom.ToolTipText = "ｽﾞｰﾑを実行します。";

            this.tmnAreaZoom.Name = "tmnAreaZoom";
            this.tmnAreaZoom.Size = new System.Drawing.Size(126, 22);
            this.tmnAreaZoom.Text = "エリアズーム";

            this.tmnDisplayAll.Name = "tmnDisplayAll";
            this.tmnDisplayAll.Size = new System.Drawing.Size(126, 22);
            this.tmnDisplayAll.Text = "全画面";

            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 30);

            this.tbtUndo.AutoSize = false;
            this.tbtUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtUndo.Enabled = false;
            this.tbtUndo.Image = ((System.Drawing.Image)(resources.GetObject("tbtUndo.Image")));
            this.tbtUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtUndo.Name = "tbtUndo";
            this.tbtUndo.Size = new System.Drawing.Size(40, 30);
            this.tbtUndo.Text = "Undo";
            this.tbtUndo.ToolTipText = "Undoを実行します。";

            this.tbtRedo.AutoSize = false;
            this.tbtRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtRedo.Enabled = false;
            this.tbtRedo.Image = ((System.Drawing.Image)(resources.GetObject("tbtRedo.Image")));
            this.tbtRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtRedo.Name = "tbtRedo";
            this.tbtRedo.Size = new System.Drawing.Size(40, 30);
            this.tbtRedo.Text = "Redo";
            this.tbtRedo.ToolTipText = "Redoを実行します。";

            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 30);

            this.tslSnap.Name = "tslSnap";
            this.tslSnap.Size = new System.Drawing.Size(45, 27);
            this.tslSnap.Text = "スナップ:";

            this.tcbSnap.AutoSize = false;
            this.tcbSnap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tcbSnap.Items.AddRange(new object[] {
            "デフォルト",
            "2分点",
            "3分点",
            "4分点"});
            this.tcbSnap.Name = "tcbSnap";
            this.tcbSnap.Size = new System.Drawing.Size(70, 23);
            this.tcbSnap.ToolTipText = "ｽﾅｯﾌﾟﾓｰﾄﾞを選択します。";

            this.tslRemain.ForeColor = System.Drawing.Color.Red;
            this.tslRemain.Name = "tslRemain";
            this.tslRemain.Size = new System.Drawing.Size(27, 27);
            this.tslRemain.Text = "残り";
            this.tslRemain.Visible = false;

            // DrawingPanel
            this.dp.AddGridLine = true;
            this.dp.AllowMove = false;
            this.dp.AllowObjectMove = false;
            this.dp.AllowResize = false;
            this.dp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dp.AreaZoom = false;
            this.dp.BackColor = System.Drawing.Color.Ivory;
            this.dp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dp.BottomMargin = 100;
            this.dp.CheckApplicationName = false;
            this.dp.DashDotDotPattern = null;
            this.dp.DashDotPattern = null;
            this.dp.DashPattern = null;
            this.dp.DeformLine = 0F;
            this.dp.DeformLineLayers = null;
            this.dp.DeformPoint = 0F;
            this.dp.DeformPointLayers = null;
            this.dp.DotPattern = null;
            this.dp.DrawingMode = SYRALIO.DrawingModeEnum.Detail;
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
            this.dp.LeftMargin = 100;
            this.dp.LicenseKey = "";
            this.dp.Location = new System.Drawing.Point(130, 85);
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
            this.dp.MarkerShape = SYRALIO.PointShapeEnum.Cross;
            this.dp.MarkerSize = new System.Drawing.Size(10, 10);
            this.dp.MarkerStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.dp.MarkerWidth = 1F;
            this.dp.MaxUndo = 100;
            this.dp.MaxVertex = 100;
            this.dp.MinusXGrid = 0;
            this.dp.MinusYGrid = 0;
            this.dp.Mode = SYRALIO.ModeEnum.None;
            this.dp.Name = "dp";
            this.dp.Object = "";
            this.dp.OfflineCode = "";
            this.dp.OffsetX = 0F;
            this.dp.OffsetY = 0F;
            this.dp.Origin = new System.Drawing.Point(100, 547);
            this.dp.Ratio = 0.05009158F;
            this.dp.RedoFileName = "";
            this.dp.Redraw = true;
            this.dp.RightAngleOnly = false;
            this.dp.RightMargin = 0;
            this.dp.SelectMode = SYRALIO.SelectModeEnum.Normal;
            this.dp.SerialCode = "";
            this.dp.ShowCenterMarker = false;
            this.dp.ShowConerMarker = false;
            this.dp.ShowMidMarker = false;
            this.dp.Size = new System.Drawing.Size(949, 647);
            this.dp.SnapCrossPoint = false;
            this.dp.SnapDimensionEnd = false;
            this.dp.SnapGuideRectangleVertex = false;
            this.dp.SnapLineEnd = false;
            this.dp.SnapMode = SYRALIO.SnapModeEnum.Default;
            this.dp.SnapPointObject = false;
            this.dp.SnapPolygonSideCrossPoint = false;
            this.dp.SnapPolygonVertex = false;
            this.dp.SnapRectangleVertex = false;
            this.dp.StretchPointSize = new System.Drawing.SizeF(50F, 50F);
            this.dp.StretchRect = null;
            this.dp.TabIndex = 3;
            this.dp.TableTemp = null;
            this.dp.TabStop = false;
            this.dp.TextRatio = 0.75F;
            this.dp.TopMargin = 0;
            this.dp.TrimR = 500F;
            this.dp.UndoFileName = "";
            this.dp.UseRightClick = false;
            this.dp.X = 0F;
            this.dp.XGrid = 24;
            this.dp.XMax = 10920F;
            this.dp.XPitch = 455F;
            this.dp.Y = 0F;
            this.dp.YGrid = 24;
            this.dp.YMax = 10920F;
            this.dp.YPitch = 455F;
            this.dp.ZoomingRatio = 1F;

            // Tab controls
            this.tab.Controls.Add(this.tab0);
            this.tab.Controls.Add(this.tab1);
            this.tab.Controls.Add(this.tab2);
            this.tab.Controls.Add(this.tab3);
            this.tab.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tab.Location = new System.Drawing.Point(130, 60);
            this.tab.Name = "tab";
            this.tab.SelectedIndex = 0;
            this.tab.Size = new System.Drawing.Size(195, 22);
            this.tab.TabIndex = 26;

            this.tab0.Location = new System.Drawing.Point(4, 22);
            this.tab0.Name = "tab0";
            this.tab0.Padding = new System.Windows.Forms.Padding(3);
            this.tab0.Size = new System.Drawing.Size(187, 0);
            this.tab0.TabIndex = 0;
            this.tab0.Text = "外形";
            this.tab0.UseVisualStyleBackColor = true;

            this.tab1.Location = new System.Drawing.Point(4, 24);
            this.tab1.Name = "tab1";
            this.tab1.Padding = new System.Windows.Forms.Padding(3);
            this.tab1.Size = new System.Drawing.Size(187, 0);
            this.tab1.TabIndex = 1;
            this.tab1.Text = "立上り";
            this.tab1.UseVisualStyleBackColor = true;

            this.tab2.Location = new System.Drawing.Point(4, 24);
            this.tab2.Name = "tab2";
            this.tab2.Size = new System.Drawing.Size(187, 0);
            this.tab2.TabIndex = 2;
            this.tab2.Text = "ベース";
            this.tab2.UseVisualStyleBackColor = true;

            this.tab3.Location = new System.Drawing.Point(4, 24);
            this.tab3.Name = "tab3";
            this.tab3.Size = new System.Drawing.Size(187, 0);
            this.tab3.TabIndex = 3;
            this.tab3.Text = "スラブ";
            this.tab3.UseVisualStyleBackColor = true;

            // Layer groupbox
            this.grpLayer.Controls.Add(this.chkImage);
            this.grpLayer.Controls.Add(this.lnkCheckOff);
            this.grpLayer.Controls.Add(this.lnkCheckOn);
            this.grpLayer.Controls.Add(this.chkCode);
            this.grpLayer.Controls.Add(this.rdoText);
            this.grpLayer.Controls.Add(this.chkText);
            this.grpLayer.Controls.Add(this.rdoSlab);
            this.grpLayer.Controls.Add(this.chkSlab);
            this.grpLayer.Controls.Add(this.rdoBlockParts);
            this.grpLayer.Controls.Add(this.chkBlockParts);
            this.grpLayer.Controls.Add(this.rdoHokyo);
            this.grpLayer.Controls.Add(this.chkHokyo);
            this.grpLayer.Controls.Add(this.rdoJoint);
            this.grpLayer.Controls.Add(this.chkJoint);
            this.grpLayer.Controls.Add(this.rdoUnit);
            this.grpLayer.Controls.Add(this.chkUnit);
            this.grpLayer.Controls.Add(this.rdoOutline);
            this.grpLayer.Controls.Add(this.chkOutline);
            this.grpLayer.Controls.Add(this.rdoSubLine);
            this.grpLayer.Controls.Add(this.chkSubLine);
            this.grpLayer.Controls.Add(this.rdoBaseLine);
            this.grpLayer.Controls.Add(this.chkBaseLine);
            this.grpLayer.Location = new System.Drawing.Point(5, 65);
            this.grpLayer.Name = "grpLayer";
            this.grpLayer.Size = new System.Drawing.Size(120, 405);
            this.grpLayer.TabIndex = 27;
            this.grpLayer.TabStop = false;
            this.grpLayer.Text = "レイヤ";

            this.chkImage.Checked = true;
            this.chkImage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkImage.Location = new System.Drawing.Point(10, 290);
            this.chkImage.Name = "chkImage";
            this.chkImage.Size = new System.Drawing.Size(110, 25);
            this.chkImage.TabIndex = 23;
            this.chkImage.Text = "イメージデータ";
            this.chkImage.UseVisualStyleBackColor = true;

            this.lnkCheckOff.AutoSize = true;
            this.lnkCheckOff.Location = new System.Drawing.Point(10, 375);
            this.lnkCheckOff.Name = "lnkCheckOff";
            this.lnkCheckOff.Size = new System.Drawing.Size(101, 12);
            this.lnkCheckOff.TabIndex = 22;
            this.lnkCheckOff.TabStop = true;
            this.lnkCheckOff.Text = "全てチェックオフ";

            this.lnkCheckOn.AutoSize = true;
            this.lnkCheckOn.Location = new System.Drawing.Point(10, 350);
            this.lnkCheckOn.Name = "lnkCheckOn";
            this.lnkCheckOn.Size = new System.Drawing.Size(77, 12);
            this.lnkCheckOn.TabIndex = 21;
            this.lnkCheckOn.TabStop = true;
            this.lnkCheckOn.Text = "全てチェック";

            this.chkCode.Location = new System.Drawing.Point(10, 320);
            this.chkCode.Name = "chkCode";
            this.chkCode.Size = new System.Drawing.Size(60, 25);
            this.chkCode.TabIndex = 20;
            this.chkCode.Text = " 符号";
            this.chkCode.UseVisualStyleBackColor = true;

            this.rdoText.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoText.Location = new System.Drawing.Point(30, 260);
            this.rdoText.Name = "rdoText";
            this.rdoText.Size = new System.Drawing.Size(80, 25);
            this.rdoText.TabIndex = 19;
            this.rdoText.TabStop = true;
            this.rdoText.Text = "テキスト";
            this.rdoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoText.UseVisualStyleBackColor = true;

            this.chkText.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkText.Checked = true;
            this.chkText.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkText.Location = new System.Drawing.Point(5, 260);
            this.chkText.Name = "chkText";
            this.chkText.Size = new System.Drawing.Size(25, 25);
            this.chkText.TabIndex = 18;
            this.chkText.UseVisualStyleBackColor = true;

            this.rdoSlab.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoSlab.Location = new System.Drawing.Point(30, 230);
            this.rdoSlab.Name = "rdoSlab";
            this.rdoSlab.Size = new System.Drawing.Size(80, 25);
            this.rdoSlab.TabIndex = 17;
            this.rdoSlab.TabStop = true;
            this.rdoSlab.Text = "スラブ";
            this.rdoSlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoSlab.UseVisualStyleBackColor = true;

            this.chkSlab.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkSlab.Checked = true;
            this.chkSlab.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSlab.Location = new System.Drawing.Point(5, 230);
            this.chkSlab.Name = "chkSlab";
            this.chkSlab.Size = new System.Drawing.Size(25, 25);
            this.chkSlab.TabIndex = 16;
            this.chkSlab.UseVisualStyleBackColor = true;

            this.rdoBlockParts.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoBlockParts.Location = new System.Drawing.Point(30, 200);
            this.rdoBlockParts.Name = "rdoBlockParts";
            this.rdoBlockParts.Size = new System.Drawing.Size(80, 25);
            this.rdoBlockParts.TabIndex = 13;
            this.rdoBlockParts.TabStop = true;
            this.rdoBlockParts.Text = "複合部材";
            this.rdoBlockParts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoBlockParts.UseVisualStyleBackColor = true;

            this.chkBlockParts.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkBlockParts.Checked = true;
            this.chkBlockParts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBlockParts.Location = new System.Drawing.Point(5, 200);
            this.chkBlockParts.Name = "chkBlockParts";
            this.chkBlockParts.Size = new System.Drawing.Size(25, 25);
            this.chkBlockParts.TabIndex = 12;
            this.chkBlockParts.UseVisualStyleBackColor = true;

            this.rdoHokyo.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoHokyo.Location = new System.Drawing.Point(30, 170);
            this.rdoHokyo.Name = "rdoHokyo";
            this.rdoHokyo.Size = new System.Drawing.Size(80, 25);
            this.rdoHokyo.TabIndex = 11;
            this.rdoHokyo.TabStop = true;
            this.rdoHokyo.Text = "補強筋";
            this.rdoHokyo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoHokyo.UseVisualStyleBackColor = true;

            this.chkHokyo.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkHokyo.Checked = true;
            this.chkHokyo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkHokyo.Location = new System.Drawing.Point(5, 170);
            this.chkHokyo.Name = "chkHokyo";
            this.chkHokyo.Size = new System.Drawing.Size(25, 25);
            this.chkHokyo.TabIndex = 10;
            this.chkHokyo.UseVisualStyleBackColor = true;

            this.rdoJoint.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoJoint.Location = new System.Drawing.Point(30, 140);
            this.rdoJoint.Name = "rdoJoint";
            this.rdoJoint.Size = new System.Drawing.Size(80, 25);
            this.rdoJoint.TabIndex = 9;
            this.rdoJoint.TabStop = true;
            this.rdoJoint.Text = "継手筋";
            this.rdoJoint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoJoint.UseVisualStyleBackColor = true;

            this.chkJoint.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkJoint.Checked = true;
            this.chkJoint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkJoint.Location = new System.Drawing.Point(5, 140);
            this.chkJoint.Name = "chkJoint";
            this.chkJoint.Size = new System.Drawing.Size(25, 25);
            this.chkJoint.TabIndex = 8;
            this.chkJoint.UseVisualStyleBackColor = true;

            this.rdoUnit.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoUnit.Location = new System.Drawing.Point(30, 110);
            this.rdoUnit.Name = "rdoUnit";
            this.rdoUnit.Size = new System.Drawing.Size(80, 25);
            this.rdoUnit.TabIndex = 7;
            this.rdoUnit.TabStop = true;
            this.rdoUnit.Text = "ユニット";
            this.rdoUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoUnit.UseVisualStyleBackColor = true;

            this.chkUnit.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkUnit.Checked = true;
            this.chkUnit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUnit.Location = new System.Drawing.Point(5, 110);
            this.chkUnit.Name = "chkUnit";
            this.chkUnit.Size = new System.Drawing.Size(25, 25);
            this.chkUnit.TabIndex = 6;
            this.chkUnit.UseVisualStyleBackColor = true;

            this.rdoOutline.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoOutline.Location = new System.Drawing.Point(30, 80);
            this.rdoOutline.Name = "rdoOutline";
            this.rdoOutline.Size = new System.Drawing.Size(80, 25);
            this.rdoOutline.TabIndex = 5;
            this.rdoOutline.TabStop = true;
            this.rdoOutline.Text = "外形線";
            this.rdoOutline.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoOutline.UseVisualStyleBackColor = true;

            this.chkOutline.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkOutline.Checked = true;
            this.chkOutline.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOutline.Location = new System.Drawing.Point(5, 80);
            this.chkOutline.Name = "chkOutline";
            this.chkOutline.Size = new System.Drawing.Size(25, 25);
            this.chkOutline.TabIndex = 4;
            this.chkOutline.UseVisualStyleBackColor = true;

            this.rdoSubLine.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoSubLine.Location = new System.Drawing.Point(30, 50);
            this.rdoSubLine.Name = "rdoSubLine";
            this.rdoSubLine.Size = new System.Drawing.Size(80, 25);
            this.rdoSubLine.TabIndex = 3;
            this.rdoSubLine.TabStop = true;
            this.rdoSubLine.Text = "補助線";
            this.rdoSubLine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoSubLine.UseVisualStyleBackColor = true;

            this.chkSubLine.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkSubLine.Checked = true;
            this.chkSubLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSubLine.Location = new System.Drawing.Point(5, 50);
            this.chkSubLine.Name = "chkSubLine";
            this.chkSubLine.Size = new System.Drawing.Size(25, 25);
            this.chkSubLine.TabIndex = 2;
            this.chkSubLine.UseVisualStyleBackColor = true;

            this.rdoBaseLine.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoBaseLine.Location = new System.Drawing.Point(30, 20);
            this.rdoBaseLine.Name = "rdoBaseLine";
            this.rdoBaseLine.Size = new System.Drawing.Size(80, 25);
            this.rdoBaseLine.TabIndex = 1;
            this.rdoBaseLine.TabStop = true;
            this.rdoBaseLine.Text = "通り芯";
            this.rdoBaseLine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoBaseLine.UseVisualStyleBackColor = true;

            this.chkBaseLine.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkBaseLine.Checked = true;
            this.chkBaseLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBaseLine.Location = new System.Drawing.Point(5, 20);
            this.chkBaseLine.Name = "chkBaseLine";
            this.chkBaseLine.Size = new System.Drawing.Size(25, 25);
            this.chkBaseLine.TabIndex = 0;
            this.chkBaseLine.UseVisualStyleBackColor = true;

            // Command groupbox
            this.grpCommand.Controls.Add(this.btnDelete);
            this.grpCommand.Controls.Add(this.btnCopy);
            this.grpCommand.Controls.Add(this.btnMove);
            this.grpCommand.Controls.Add(this.btnEdit);
            this.grpCommand.Controls.Add(this.btnAdd);
            this.grpCommand.Location = new System.Drawing.Point(5, 490);
            this.grpCommand.Name = "grpCommand";
            this.grpCommand.Size = new System.Drawing.Size(120, 180);
            this.grpCommand.TabIndex = 28;
            this.grpCommand.TabStop = false;
            this.grpCommand.Text = "操作";

            this.btnDelete.Location = new System.Drawing.Point(15, 140);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 25);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "削   除";
            this.btnDelete.UseVisualStyleBackColor = true;

            this.btnCopy.Location = new System.Drawing.Point(15, 110);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(90, 25);
            this.btnCopy.TabIndex = 3;
            this.btnCopy.Text = "複   写";
            this.btnCopy.UseVisualStyleBackColor = true;

            this.btnMove.Location = new System.Drawing.Point(15, 80);
            this.btnMove.Name = "btnMove";
            this.btnMove.Size = new System.Drawing.Size(90, 25);
            this.btnMove.TabIndex = 2;
            this.btnMove.Text = "移   動";
            this.btnMove.UseVisualStyleBackColor = true;

            this.btnEdit.Location = new System.Drawing.Point(15, 50);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(90, 25);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "編   集";
            this.btnEdit.UseVisualStyleBackColor = true;

            this.btnAdd.Location = new System.Drawing.Point(15, 20);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 25);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "追   加";
            this.btnAdd.UseVisualStyleBackColor = true;


            // Context menus
            this.ctmUnit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmIntegrated,
            this.ctmBeam,
            this.ctmBase});
            this.ctmUnit.Name = "ctmUnit";
            this.ctmUnit.Size = new System.Drawing.Size(111, 70);

            this.ctmIntegrated.Name = "ctmIntegrated";
            this.ctmIntegrated.Size = new System.Drawing.Size(110, 22);
            this.ctmIntegrated.Text = "一体型";

            this.ctmBeam.Name = "ctmBeam";
            this.ctmBeam.Size = new System.Drawing.Size(110, 22);
            this.ctmBeam.Text = "立上り";

            this.ctmBase.Name = "ctmBase";
            this.ctmBase.Size = new System.Drawing.Size(110, 22);
            this.ctmBase.Text = "ベース";

            this.ctmSlab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmSlabArea,
            this.ctmHSlabArea,
            this.ctmVSlabArea});
            this.ctmSlab.Name = "ctmSlab";
            this.ctmSlab.Size = new System.Drawing.Size(125, 70);

            this.ctmSlabArea.Name = "ctmSlabArea";
            this.ctmSlabArea.Size = new System.Drawing.Size(124, 22);
            this.ctmSlabArea.Text = "スラブ";

            this.ctmHSlabArea.Name = "ctmHSlabArea";
            this.ctmHSlabArea.Size = new System.Drawing.Size(124, 22);
            this.ctmHSlabArea.Text = "スラブ：横";

            this.ctmVSlabArea.Name = "ctmVSlabArea";
            this.ctmVSlabArea.Size = new System.Drawing.Size(124, 22);
            this.ctmVSlabArea.Text = "スラブ：縦";

            this.ctmOutline.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmPolygon,
            this.ctmLine});
            this.ctmOutline.Name = "ctmOutline";
            this.ctmOutline.Size = new System.Drawing.Size(111, 48);

            this.ctmPolygon.Name = "ctmPolygon";
            this.ctmPolygon.Size = new System.Drawing.Size(110, 22);
            this.ctmPolygon.Text = "多角形";

            this.ctmLine.Name = "ctmLine";
            this.ctmLine.Size = new System.Drawing.Size(110, 22);
            this.ctmLine.Text = "線分";

            this.ctmMove.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmPMove,
            this.ctmNMove});
            this.ctmMove.Name = "ctmOutline";
            this.ctmMove.Size = new System.Drawing.Size(135, 48);

            this.ctmPMove.Name = "ctmPMove";
            this.ctmPMove.Size = new System.Drawing.Size(134, 22);
            this.ctmPMove.Text = "ポイント指定";

            this.ctmNMove.Name = "ctmNMove";
            this.ctmNMove.Size = new System.Drawing.Size(134, 22);
            this.ctmNMove.Text = "数値指定";

            this.ctmCopy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmPCopy,
            this.ctmNCopy});
            this.ctmCopy.Name = "ctmOutline";
            this.ctmCopy.Size = new System.Drawing.Size(135, 48);

            this.ctmPCopy.Name = "ctmPCopy";
            this.ctmPCopy.Size = new System.Drawing.Size(134, 22);
            this.ctmPCopy.Text = "ポイント指定";

            this.ctmNCopy.Name = "ctmNCopy";
            this.ctmNCopy.Size = new System.Drawing.Size(134, 22);
            this.ctmNCopy.Text = "数値指定";

            // Form settings
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.OldLace;
            this.ClientSize = new System.Drawing.Size(1084, 761);
            this.Controls.Add(this.grpCommand);
            this.Controls.Add(this.grpLayer);
            this.Controls.Add(this.tab);
            this.Controls.Add(this.dp);
            this.Controls.Add(this.ts);
            this.Controls.Add(this.sts);
            this.Controls.Add(this.mnu);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.mnu;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "frmDesigner";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmDesigner_FormClosing);
            this.FormClosed += frmDesigner_FormClosed;
            this.Load += new System.EventHandler(this.frmDesigner_Load);
            this.Shown += new System.EventHandler(this.frmDesigner_Shown);
            this.Resize += new System.EventHandler(this.frmDesigner_Resize);
            this.sts.ResumeLayout(false);
            this.sts.PerformLayout();
            this.mnu.ResumeLayout(false);
            this.mnu.PerformLayout();
            this.ts.ResumeLayout(false);
            this.ts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dp)).EndInit();
            this.tab.ResumeLayout(false);
            this.grpLayer.ResumeLayout(false);
            this.grpLayer.PerformLayout();
            this.grpCommand.ResumeLayout(false);
            this.ctmUnit.ResumeLayout(false);
            this.ctmSlab.ResumeLayout(false);
            this.ctmOutline.ResumeLayout(false);
            this.ctmMove.ResumeLayout(false);
            this.ctmCopy.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
