namespace RebarFactory
{
    partial class frmPrint
    {
        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrint));
            this.mnu = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverWrite = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuClose = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuManual = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.sts = new System.Windows.Forms.StatusStrip();
            this.sl = new System.Windows.Forms.ToolStripStatusLabel();
            this.tab = new System.Windows.Forms.TabControl();
            this.pd = new System.Drawing.Printing.PrintDocument();
            this.ctmPage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctmAddPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmPanel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctmAlign = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmAlignTop = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmAlignLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmText = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmAddText = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmEditText = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmMoveText = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmDeleteText = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmDimension = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmAddDimension = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmEditDimension = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmDeleteDimension = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmDivideTable = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmDivide2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmDivide3 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmDivide4 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmDivide1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmScale = new System.Windows.Forms.ToolStripMenuItem();
            this.tcbScale = new System.Windows.Forms.ToolStripComboBox();
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.mnu.SuspendLayout();
            this.sts.SuspendLayout();
            this.ctmPage.SuspendLayout();
            this.ctmPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnu
            // 
            this.mnu.BackColor = System.Drawing.Color.AntiqueWhite;
            this.mnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuEdit});
            this.mnu.Location = new System.Drawing.Point(0, 0);
            this.mnu.Name = "mnu";
            this.mnu.Size = new System.Drawing.Size(1184, 24);
            this.mnu.TabIndex = 28;
            this.mnu.Text = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpen,
            this.mnuSave,
            this.mnuOverWrite,
            this.mnuPrint,
            this.mnuSep0,
            this.mnuClose});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(67, 20);
            this.mnuFile.Text = "ファイル(&F)";
            // 
            // mnuOpen
            // 
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Size = new System.Drawing.Size(161, 22);
            this.mnuOpen.Text = "開く";
            // 
            // mnuSave
            // 
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.Size = new System.Drawing.Size(161, 22);
            this.mnuSave.Text = "名前を付けて保存";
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
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuManual,
            this.mnuVersion});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(65, 20);
            this.mnuEdit.Text = "ヘルプ(&H)";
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
            // sts
            // 
            this.sts.BackColor = System.Drawing.Color.AntiqueWhite;
            this.sts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sl});
            this.sts.Location = new System.Drawing.Point(0, 939);
            this.sts.Name = "sts";
            this.sts.Size = new System.Drawing.Size(1184, 22);
            this.sts.TabIndex = 27;
            this.sts.Text = "statusStrip1";
            // 
            // sl
            // 
            this.sl.Name = "sl";
            this.sl.Size = new System.Drawing.Size(0, 17);
            // 
            // tab
            // 
            this.tab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tab.Location = new System.Drawing.Point(0, 24);
            this.tab.Name = "tab";
            this.tab.SelectedIndex = 0;
            this.tab.Size = new System.Drawing.Size(1184, 915);
            this.tab.TabIndex = 29;
            // 
            // ctmPage
            // 
            this.ctmPage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmAddPanel,
            this.ctmSelectAll});
            this.ctmPage.Name = "ctmPage";
            this.ctmPage.Size = new System.Drawing.Size(138, 48);
            // 
            // ctmAddPanel
            // 
            this.ctmAddPanel.Name = "ctmAddPanel";
            this.ctmAddPanel.Size = new System.Drawing.Size(137, 22);
            this.ctmAddPanel.Text = "パネルを追加";
            // 
            // ctmSelectAll
            // 
            this.ctmSelectAll.Name = "ctmSelectAll";
            this.ctmSelectAll.Size = new System.Drawing.Size(137, 22);
            this.ctmSelectAll.Text = "全て選択";
            // 
            // ctmPanel
            // 
            this.ctmPanel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmAlign,
            this.ctmText,
            this.ctmDimension,
            this.ctmDivideTable,
            this.ctmScale});
            this.ctmPanel.Name = "ctmPanel";
            this.ctmPanel.Size = new System.Drawing.Size(121, 114);
            // 
            // ctmAlign
            // 
            this.ctmAlign.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmAlignTop,
            this.ctmAlignLeft});
            this.ctmAlign.Name = "ctmAlign";
            this.ctmAlign.Size = new System.Drawing.Size(120, 22);
            this.ctmAlign.Text = "整列";
            // 
            // ctmAlignTop
            // 
            this.ctmAlignTop.Name = "ctmAlignTop";
            this.ctmAlignTop.Size = new System.Drawing.Size(119, 22);
            this.ctmAlignTop.Text = "上端揃え";
            // 
            // ctmAlignLeft
            // 
            this.ctmAlignLeft.Name = "ctmAlignLeft";
            this.ctmAlignLeft.Size = new System.Drawing.Size(119, 22);
            this.ctmAlignLeft.Text = "左端揃え";
            // 
            // ctmText
            // 
            this.ctmText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmAddText,
            this.ctmEditText,
            this.ctmMoveText,
            this.ctmDeleteText});
            this.ctmText.Name = "ctmText";
            this.ctmText.Size = new System.Drawing.Size(120, 22);
            this.ctmText.Text = "テキスト";
            // 
            // ctmAddText
            // 
            this.ctmAddText.Name = "ctmAddText";
            this.ctmAddText.Size = new System.Drawing.Size(98, 22);
            this.ctmAddText.Text = "追加";
            // 
            // ctmEditText
            // 
            this.ctmEditText.Name = "ctmEditText";
            this.ctmEditText.Size = new System.Drawing.Size(98, 22);
            this.ctmEditText.Text = "編集";
            // 
            // ctmMoveText
            // 
            this.ctmMoveText.Name = "ctmMoveText";
            this.ctmMoveText.Size = new System.Drawing.Size(98, 22);
            this.ctmMoveText.Text = "移動";
            // 
            // ctmDeleteText
            // 
            this.ctmDeleteText.Name = "ctmDeleteText";
            this.ctmDeleteText.Size = new System.Drawing.Size(98, 22);
            this.ctmDeleteText.Text = "削除";
            // 
            // ctmDimension
            // 
            this.ctmDimension.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmAddDimension,
            this.ctmEditDimension,
            this.ctmDeleteDimension});
            this.ctmDimension.Name = "ctmDimension";
            this.ctmDimension.Size = new System.Drawing.Size(120, 22);
            this.ctmDimension.Text = "寸法線";
            // 
            // ctmAddDimension
            // 
            this.ctmAddDimension.Name = "ctmAddDimension";
            this.ctmAddDimension.Size = new System.Drawing.Size(98, 22);
            this.ctmAddDimension.Text = "追加";
            // 
            // ctmEditDimension
            // 
            this.ctmEditDimension.Name = "ctmEditDimension";
            this.ctmEditDimension.Size = new System.Drawing.Size(98, 22);
            this.ctmEditDimension.Text = "編集";
            // 
            // ctmDeleteDimension
            // 
            this.ctmDeleteDimension.Name = "ctmDeleteDimension";
            this.ctmDeleteDimension.Size = new System.Drawing.Size(98, 22);
            this.ctmDeleteDimension.Text = "削除";
            // 
            // ctmDivideTable
            // 
            this.ctmDivideTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmDivide2,
            this.ctmDivide3,
            this.ctmDivide4,
            this.ctmDivide1});
            this.ctmDivideTable.Name = "ctmDivideTable";
            this.ctmDivideTable.Size = new System.Drawing.Size(120, 22);
            this.ctmDivideTable.Text = "表の分割";
            this.ctmDivideTable.Visible = false;
            // 
            // ctmDivide2
            // 
            this.ctmDivide2.Name = "ctmDivide2";
            this.ctmDivide2.Size = new System.Drawing.Size(118, 22);
            this.ctmDivide2.Text = "2分割";
            // 
            // ctmDivide3
            // 
            this.ctmDivide3.Name = "ctmDivide3";
            this.ctmDivide3.Size = new System.Drawing.Size(118, 22);
            this.ctmDivide3.Text = "3分割";
            // 
            // ctmDivide4
            // 
            this.ctmDivide4.Name = "ctmDivide4";
            this.ctmDivide4.Size = new System.Drawing.Size(118, 22);
            this.ctmDivide4.Text = "4分割";
            // 
            // ctmDivide1
            // 
            this.ctmDivide1.Name = "ctmDivide1";
            this.ctmDivide1.Size = new System.Drawing.Size(118, 22);
            this.ctmDivide1.Text = "分割無し";
            // 
            // ctmScale
            // 
            this.ctmScale.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tcbScale});
            this.ctmScale.Name = "ctmScale";
            this.ctmScale.Size = new System.Drawing.Size(120, 22);
            this.ctmScale.Text = "スケール";
            // 
            // tcbScale
            // 
            this.tcbScale.AutoSize = false;
            this.tcbScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tcbScale.Items.AddRange(new object[] {
            "1/10",
            "1/15",
            "1/20",
            "1/25",
            "1/30",
            "1/40",
            "1/50",
            "1/60",
            "1/80",
            "1/100",
            "1/120",
            "1/150",
            "1/200",
            "1/250",
            "1/300",
            "1/400",
            "1/500"});
            this.tcbScale.Name = "tcbScale";
            this.tcbScale.Size = new System.Drawing.Size(70, 23);
            // 
            // frmPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.OldLace;
            this.ClientSize = new System.Drawing.Size(1184, 961);
            this.Controls.Add(this.tab);
            this.Controls.Add(this.mnu);
            this.Controls.Add(this.sts);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "frmPrint";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmPrint_Load);
            this.Shown += new System.EventHandler(this.frmPrint_Shown);
            this.Resize += new System.EventHandler(this.frmPrint_Resize);
            this.mnu.ResumeLayout(false);
            this.mnu.PerformLayout();
            this.sts.ResumeLayout(false);
            this.sts.PerformLayout();
            this.ctmPage.ResumeLayout(false);
            this.ctmPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private enum OperationMode : int
        {
            Neutral = 0,
            MovePaper = 1,
            MoveShape = 2,
            AddPanel = 3,
            WaitMovePanel = 4,
            MovePanel = 5,
        }
    }
}
