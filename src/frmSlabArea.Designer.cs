namespace RebarFactory
{
    partial class frmSlabArea
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(frmSlabArea));
            
            // Error Provider
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            
            // Status Strip
            this.sts = new System.Windows.Forms.StatusStrip();
            this.sl = new System.Windows.Forms.ToolStripStatusLabel();
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            
            // Labels and Textboxes
            this.lblPrompt = new System.Windows.Forms.Label();
            this.txtThickness = new System.Windows.Forms.TextBox();
            this.lblThickness = new System.Windows.Forms.Label();
            this.txtLevel = new System.Windows.Forms.TextBox();
            this.lblLevel = new System.Windows.Forms.Label();
            this.txtMaxLength = new System.Windows.Forms.TextBox();
            this.lblMaxLength = new System.Windows.Forms.Label();
            this.txtMinLength = new System.Windows.Forms.TextBox();
            this.lblMinLength = new System.Windows.Forms.Label();
            
            // Horizontal GroupBox
            this.grpHorizontal = new System.Windows.Forms.GroupBox();
            this.txtHSpare = new System.Windows.Forms.TextBox();
            this.lblHSpare = new System.Windows.Forms.Label();
            this.lblHAssign = new System.Windows.Forms.Label();
            
            // Lower Assignment (Horizontal)
            this.grpHLowerAssign = new System.Windows.Forms.GroupBox();
            this.txtHLowerJointLength = new System.Windows.Forms.TextBox();
            this.lblHLowerJointLength = new System.Windows.Forms.Label();
            this.txtHLowerRightLength = new System.Windows.Forms.TextBox();
            this.lblHLowerRightLength = new System.Windows.Forms.Label();
            this.txtHLowerLeftLength = new System.Windows.Forms.TextBox();
            this.lblHLowerLeftLength = new System.Windows.Forms.Label();
            this.cboHLowerRightShape = new System.Windows.Forms.ComboBox();
            this.lblHLowerRightShape = new System.Windows.Forms.Label();
            this.cboHLowerLeftShape = new System.Windows.Forms.ComboBox();
            this.lblHLowerLeftShape = new System.Windows.Forms.Label();
            
            // Lower Bar (Horizontal)
            this.grpHLowerBar = new System.Windows.Forms.GroupBox();
            this.txtHLowerStart = new System.Windows.Forms.TextBox();
            this.lblHLowerStart = new System.Windows.Forms.Label();
            this.txtHLowerPitch = new System.Windows.Forms.TextBox();
            this.lblHLowerPitch = new System.Windows.Forms.Label();
            this.cboHLowerDiameter = new System.Windows.Forms.ComboBox();
            this.lblHLowerDiameter = new System.Windows.Forms.Label();
            
            // Horizontal misc
            this.txtHJointLength = new System.Windows.Forms.TextBox();
            this.lblHJointLength = new System.Windows.Forms.Label();
            this.txtHRightLength = new System.Windows.Forms.TextBox();
            this.lblHRightLength = new System.Windows.Forms.Label();
            this.txtHLeftLength = new System.Windows.Forms.TextBox();
            this.lblHLeftLength = new System.Windows.Forms.Label();
            this.cboHRightShape = new System.Windows.Forms.ComboBox();
            this.lblHRightShape = new System.Windows.Forms.Label();
            this.cboHLeftShape = new System.Windows.Forms.ComboBox();
            this.lblHLeftShape = new System.Windows.Forms.Label();
            this.btnHSlabTable = new System.Windows.Forms.Button();
            this.txtHSlabTable = new System.Windows.Forms.TextBox();
            this.lblHSlabTable = new System.Windows.Forms.Label();
            this.rdoHMaxLength = new System.Windows.Forms.RadioButton();
            this.rdoHSlabTable = new System.Windows.Forms.RadioButton();
            this.grpHSep = new System.Windows.Forms.GroupBox();
            this.chkHChidori = new System.Windows.Forms.CheckBox();
            this.txtHRemain = new System.Windows.Forms.TextBox();
            this.lblHRemain = new System.Windows.Forms.Label();
            this.txtHStart = new System.Windows.Forms.TextBox();
            this.lblHStart = new System.Windows.Forms.Label();
            this.txtHPitch = new System.Windows.Forms.TextBox();
            this.lblHPitch = new System.Windows.Forms.Label();
            this.cboHDiameter = new System.Windows.Forms.ComboBox();
            this.lblHDiameter = new System.Windows.Forms.Label();
            
            // Vertical GroupBox
            this.grpVertical = new System.Windows.Forms.GroupBox();
            this.txtVSpare = new System.Windows.Forms.TextBox();
            this.lblVSpare = new System.Windows.Forms.Label();
            this.lblVAssign = new System.Windows.Forms.Label();
            
            // Lower Assignment (Vertical)
            this.grpVLowerAssign = new System.Windows.Forms.GroupBox();
            this.txtVLowerJointLength = new System.Windows.Forms.TextBox();
            this.lblVLowerJointLength = new System.Windows.Forms.Label();
            this.txtVLowerRightLength = new System.Windows.Forms.TextBox();
            this.lblVLowerRightLength = new System.Windows.Forms.Label();
            this.txtVLowerLeftLength = new System.Windows.Forms.TextBox();
            this.lblVLowerLeftLength = new System.Windows.Forms.Label();
            this.cboVLowerRightShape = new System.Windows.Forms.ComboBox();
            this.lblVLowerRightShape = new System.Windows.Forms.Label();
            this.cboVLowerLeftShape = new System.Windows.Forms.ComboBox();
            this.lblVLowerLeftShape = new System.Windows.Forms.Label();
            
            // Lower Bar (Vertical)
            this.grpVLowerBar = new System.Windows.Forms.GroupBox();
            this.txtVLowerStart = new System.Windows.Forms.TextBox();
            this.lblVLowerStart = new System.Windows.Forms.Label();
            this.txtVLowerPitch = new System.Windows.Forms.TextBox();
            this.lblVLowerPitch = new System.Windows.Forms.Label();
            this.cboVLowerDiameter = new System.Windows.Forms.ComboBox();
            this.lblVLowerDiameter = new System.Windows.Forms.Label();
            
            // Vertical misc
            this.txtVJointLength = new System.Windows.Forms.TextBox();
            this.lblVJointLength = new System.Windows.Forms.Label();
            this.txtVRightLength = new System.Windows.Forms.TextBox();
            this.lblVRightLength = new System.Windows.Forms.Label();
            this.txtVLeftLength = new System.Windows.Forms.TextBox();
            this.lblVLeftLength = new System.Windows.Forms.Label();
            this.cboVRightShape = new System.Windows.Forms.ComboBox();
            this.lblVRightShape = new System.Windows.Forms.Label();
            this.cboVLeftShape = new System.Windows.Forms.ComboBox();
            this.lblVLeftShape = new System.Windows.Forms.Label();
            this.btnVSlabTable = new System.Windows.Forms.Button();
            this.txtVSlabTable = new System.Windows.Forms.TextBox();
            this.lblVSlabTable = new System.Windows.Forms.Label();
            this.rdoVMaxLength = new System.Windows.Forms.RadioButton();
            this.rdoVSlabTable = new System.Windows.Forms.RadioButton();
            this.grpVSep = new System.Windows.Forms.GroupBox();
            this.chkVChidori = new System.Windows.Forms.CheckBox();
            this.txtVRemain = new System.Windows.Forms.TextBox();
            this.lblVRemain = new System.Windows.Forms.Label();
            this.txtVStart = new System.Windows.Forms.TextBox();
            this.lblVStart = new System.Windows.Forms.Label();
            this.txtVPitch = new System.Windows.Forms.TextBox();
            this.lblVPitch = new System.Windows.Forms.Label();
            this.cboVDiameter = new System.Windows.Forms.ComboBox();
            this.lblVDiameter = new System.Windows.Forms.Label();
            
            // Links and Buttons
            this.lnkCopyToVertical = new System.Windows.Forms.LinkLabel();
            this.lnkCopyToHorizontal = new System.Windows.Forms.LinkLabel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.sts.SuspendLayout();
            this.grpHorizontal.SuspendLayout();
            this.grpHLowerAssign.SuspendLayout();
            this.grpHLowerBar.SuspendLayout();
            this.grpVertical.SuspendLayout();
            this.grpVLowerAssign.SuspendLayout();
            this.grpVLowerBar.SuspendLayout();
            this.SuspendLayout();
            
            // Error Provider
            this.err.ContainerControl = this;
            
            // Status Strip
            this.sts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.sl });
            this.sts.Location = new System.Drawing.Point(0, 499);
            this.sts.Name = "sts";
            this.sts.Size = new System.Drawing.Size(584, 22);
            this.sts.SizingGrip = false;
            this.sts.TabIndex = 15;
            this.sts.Text = "statusStrip1";
            this.sl.Name = "sl";
            this.sl.Size = new System.Drawing.Size(0, 17);
            
            // Prompt
            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(10, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(173, 12);
            this.lblPrompt.TabIndex = 10;
            this.lblPrompt.Text = "割付ﾊﾟﾗﾒｰﾀを設定して下さい。";
            
            // Thickness
            this.txtThickness.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtThickness.Location = new System.Drawing.Point(75, 30);
            this.txtThickness.Name = "txtThickness";
            this.txtThickness.Size = new System.Drawing.Size(60, 19);
            this.txtThickness.TabIndex = 0;
            this.txtThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblThickness.Location = new System.Drawing.Point(10, 30);
            this.lblThickness.Name = "lblThickness";
            this.lblThickness.Size = new System.Drawing.Size(65, 20);
            this.lblThickness.TabIndex = 11;
            this.lblThickness.Text = "ｽﾗﾌﾞ厚:";
            this.lblThickness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Level
            this.txtLevel.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtLevel.Location = new System.Drawing.Point(210, 30);
            this.txtLevel.Name = "txtLevel";
            this.txtLevel.Size = new System.Drawing.Size(60, 19);
            this.txtLevel.TabIndex = 1;
            this.txtLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblLevel.Location = new System.Drawing.Point(145, 30);
            this.lblLevel.Name = "lblLevel";
            this.lblLevel.Size = new System.Drawing.Size(65, 20);
            this.lblLevel.TabIndex = 12;
            this.lblLevel.Text = "ﾚﾍﾞﾙ(GL+):";
            this.lblLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Max Length
            this.txtMaxLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtMaxLength.Location = new System.Drawing.Point(370, 30);
            this.txtMaxLength.Name = "txtMaxLength";
            this.txtMaxLength.Size = new System.Drawing.Size(60, 19);
            this.txtMaxLength.TabIndex = 2;
            this.txtMaxLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblMaxLength.Location = new System.Drawing.Point(305, 30);
            this.lblMaxLength.Name = "lblMaxLength";
            this.lblMaxLength.Size = new System.Drawing.Size(65, 20);
            this.lblMaxLength.TabIndex = 13;
            this.lblMaxLength.Text = "最大長さ:";
            this.lblMaxLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Min Length
            this.txtMinLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtMinLength.Location = new System.Drawing.Point(505, 30);
            this.txtMinLength.Name = "txtMinLength";
            this.txtMinLength.Size = new System.Drawing.Size(60, 19);
            this.txtMinLength.TabIndex = 3;
            this.txtMinLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblMinLength.Location = new System.Drawing.Point(440, 30);
            this.lblMinLength.Name = "lblMinLength";
            this.lblMinLength.Size = new System.Drawing.Size(65, 20);
            this.lblMinLength.TabIndex = 14;
            this.lblMinLength.Text = "最小長さ:";
            this.lblMinLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Horizontal GroupBox
            this.grpHorizontal.Controls.Add(this.txtHSpare);
            this.grpHorizontal.Controls.Add(this.lblHSpare);
            this.grpHorizontal.Controls.Add(this.lblHAssign);
            this.grpHorizontal.Controls.Add(this.grpHLowerAssign);
            this.grpHorizontal.Controls.Add(this.grpHLowerBar);
            this.grpHorizontal.Controls.Add(this.txtHJointLength);
            this.grpHorizontal.Controls.Add(this.lblHJointLength);
            this.grpHorizontal.Controls.Add(this.txtHRightLength);
            this.grpHorizontal.Controls.Add(this.lblHRightLength);
            this.grpHorizontal.Controls.Add(this.txtHLeftLength);
            this.grpHorizontal.Controls.Add(this.lblHLeftLength);
            this.grpHorizontal.Controls.Add(this.cboHRightShape);
            this.grpHorizontal.Controls.Add(this.lblHRightShape);
            this.grpHorizontal.Controls.Add(this.cboHLeftShape);
            this.grpHorizontal.Controls.Add(this.lblHLeftShape);
            this.grpHorizontal.Controls.Add(this.btnHSlabTable);
            this.grpHorizontal.Controls.Add(this.txtHSlabTable);
            this.grpHorizontal.Controls.Add(this.lblHSlabTable);
            this.grpHorizontal.Controls.Add(this.rdoHMaxLength);
            this.grpHorizontal.Controls.Add(this.rdoHSlabTable);
            this.grpHorizontal.Controls.Add(this.grpHSep);
            this.grpHorizontal.Controls.Add(this.chkHChidori);
            this.grpHorizontal.Controls.Add(this.txtHRemain);
            this.grpHorizontal.Controls.Add(this.lblHRemain);
            this.grpHorizontal.Controls.Add(this.txtHStart);
            this.grpHorizontal.Controls.Add(this.lblHStart);
            this.grpHorizontal.Controls.Add(this.txtHPitch);
            this.grpHorizontal.Controls.Add(this.lblHPitch);
            this.grpHorizontal.Controls.Add(this.cboHDiameter);
            this.grpHorizontal.Controls.Add(this.lblHDiameter);
            this.grpHorizontal.Location = new System.Drawing.Point(5, 60);
            this.grpHorizontal.Name = "grpHorizontal";
            this.grpHorizontal.Size = new System.Drawing.Size(280, 400);
            this.grpHorizontal.TabIndex = 4;
            this.grpHorizontal.TabStop = false;
            this.grpHorizontal.Text = "東西方向";
            
            // Horizontal spare
            this.txtHSpare.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtHSpare.Location = new System.Drawing.Point(70, 130);
            this.txtHSpare.Name = "txtHSpare";
            this.txtHSpare.Size = new System.Drawing.Size(60, 19);
            this.txtHSpare.TabIndex = 4;
            this.txtHSpare.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHSpare.Location = new System.Drawing.Point(10, 130);
            this.lblHSpare.Name = "lblHSpare";
            this.lblHSpare.Size = new System.Drawing.Size(60, 20);
            this.lblHSpare.TabIndex = 21;
            this.lblHSpare.Text = "予備本数:";
            this.lblHSpare.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Horizontal Assignment Label
            this.lblHAssign.Location = new System.Drawing.Point(120, 155);
            this.lblHAssign.Name = "lblHAssign";
            this.lblHAssign.Size = new System.Drawing.Size(35, 20);
            this.lblHAssign.TabIndex = 23;
            this.lblHAssign.Text = "割付";
            this.lblHAssign.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            
            // Lower Assignment Horizontal
            this.grpHLowerAssign.Controls.Add(this.txtHLowerJointLength);
            this.grpHLowerAssign.Controls.Add(this.lblHLowerJointLength);
            this.grpHLowerAssign.Controls.Add(this.txtHLowerRightLength);
            this.grpHLowerAssign.Controls.Add(this.lblHLowerRightLength);
            this.grpHLowerAssign.Controls.Add(this.txtHLowerLeftLength);
            this.grpHLowerAssign.Controls.Add(this.lblHLowerLeftLength);
            this.grpHLowerAssign.Controls.Add(this.cboHLowerRightShape);
            this.grpHLowerAssign.Controls.Add(this.lblHLowerRightShape);
            this.grpHLowerAssign.Controls.Add(this.cboHLowerLeftShape);
            this.grpHLowerAssign.Controls.Add(this.lblHLowerLeftShape);
            this.grpHLowerAssign.Location = new System.Drawing.Point(140, 250);
            this.grpHLowerAssign.Name = "grpHLowerAssign";
            this.grpHLowerAssign.Size = new System.Drawing.Size(135, 145);
            this.grpHLowerAssign.TabIndex = 16;
            this.grpHLowerAssign.TabStop = false;
            this.grpHLowerAssign.Text = "下端筋";
            
            // Lower Joint Length
            this.txtHLowerJointLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtHLowerJointLength.Location = new System.Drawing.Point(65, 115);
            this.txtHLowerJointLength.Name = "txtHLowerJointLength";
            this.txtHLowerJointLength.Size = new System.Drawing.Size(60, 19);
            this.txtHLowerJointLength.TabIndex = 4;
            this.txtHLowerJointLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHLowerJointLength.Location = new System.Drawing.Point(5, 115);
            this.lblHLowerJointLength.Name = "lblHLowerJointLength";
            this.lblHLowerJointLength.Size = new System.Drawing.Size(60, 20);
            this.lblHLowerJointLength.TabIndex = 9;
            this.lblHLowerJointLength.Text = "継手長さ:";
            this.lblHLowerJointLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Right Length
            this.txtHLowerRightLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtHLowerRightLength.Location = new System.Drawing.Point(65, 90);
            this.txtHLowerRightLength.Name = "txtHLowerRightLength";
            this.txtHLowerRightLength.Size = new System.Drawing.Size(60, 19);
            this.txtHLowerRightLength.TabIndex = 3;
            this.txtHLowerRightLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHLowerRightLength.Location = new System.Drawing.Point(5, 90);
            this.lblHLowerRightLength.Name = "lblHLowerRightLength";
            this.lblHLowerRightLength.Size = new System.Drawing.Size(60, 20);
            this.lblHLowerRightLength.TabIndex = 8;
            this.lblHLowerRightLength.Text = "東端定着:";
            this.lblHLowerRightLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Left Length
            this.txtHLowerLeftLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtHLowerLeftLength.Location = new System.Drawing.Point(65, 65);
            this.txtHLowerLeftLength.Name = "txtHLowerLeftLength";
            this.txtHLowerLeftLength.Size = new System.Drawing.Size(60, 19);
            this.txtHLowerLeftLength.TabIndex = 2;
            this.txtHLowerLeftLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHLowerLeftLength.Location = new System.Drawing.Point(5, 65);
            this.lblHLowerLeftLength.Name = "lblHLowerLeftLength";
            this.lblHLowerLeftLength.Size = new System.Drawing.Size(60, 20);
            this.lblHLowerLeftLength.TabIndex = 7;
            this.lblHLowerLeftLength.Text = "西端定着:";
            this.lblHLowerLeftLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Right Shape
            this.cboHLowerRightShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHLowerRightShape.FormattingEnabled = true;
            this.cboHLowerRightShape.Items.AddRange(new object[] { "L曲げ", "ﾌｯｸ", "ｽﾄﾚｰﾄ" });
            this.cboHLowerRightShape.Location = new System.Drawing.Point(65, 40);
            this.cboHLowerRightShape.Name = "cboHLowerRightShape";
            this.cboHLowerRightShape.Size = new System.Drawing.Size(60, 20);
            this.cboHLowerRightShape.TabIndex = 1;
            this.lblHLowerRightShape.Location = new System.Drawing.Point(5, 40);
            this.lblHLowerRightShape.Name = "lblHLowerRightShape";
            this.lblHLowerRightShape.Size = new System.Drawing.Size(60, 20);
            this.lblHLowerRightShape.TabIndex = 6;
            this.lblHLowerRightShape.Text = "東端形状:";
            this.lblHLowerRightShape.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Left Shape
            this.cboHLowerLeftShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHLowerLeftShape.FormattingEnabled = true;
            this.cboHLowerLeftShape.Items.AddRange(new object[] { "L曲げ", "ﾌｯｸ", "ｽﾄﾚｰﾄ" });
            this.cboHLowerLeftShape.Location = new System.Drawing.Point(65, 15);
            this.cboHLowerLeftShape.Name = "cboHLowerLeftShape";
            this.cboHLowerLeftShape.Size = new System.Drawing.Size(60, 20);
            this.cboHLowerLeftShape.TabIndex = 0;
            this.lblHLowerLeftShape.Location = new System.Drawing.Point(5, 15);
            this.lblHLowerLeftShape.Name = "lblHLowerLeftShape";
            this.lblHLowerLeftShape.Size = new System.Drawing.Size(60, 20);
            this.lblHLowerLeftShape.TabIndex = 5;
            this.lblHLowerLeftShape.Text = "西端形状:";
            this.lblHLowerLeftShape.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Bar Horizontal
            this.grpHLowerBar.Controls.Add(this.txtHLowerStart);
            this.grpHLowerBar.Controls.Add(this.lblHLowerStart);
            this.grpHLowerBar.Controls.Add(this.txtHLowerPitch);
            this.grpHLowerBar.Controls.Add(this.lblHLowerPitch);
            this.grpHLowerBar.Controls.Add(this.cboHLowerDiameter);
            this.grpHLowerBar.Controls.Add(this.lblHLowerDiameter);
            this.grpHLowerBar.Location = new System.Drawing.Point(140, 15);
            this.grpHLowerBar.Name = "grpHLowerBar";
            this.grpHLowerBar.Size = new System.Drawing.Size(135, 100);
            this.grpHLowerBar.TabIndex = 6;
            this.grpHLowerBar.TabStop = false;
            this.grpHLowerBar.Text = "下端筋";
            
            // Lower Start
            this.txtHLowerStart.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtHLowerStart.Location = new System.Drawing.Point(65, 65);
            this.txtHLowerStart.Name = "txtHLowerStart";
            this.txtHLowerStart.Size = new System.Drawing.Size(60, 19);
            this.txtHLowerStart.TabIndex = 2;
            this.txtHLowerStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHLowerStart.Location = new System.Drawing.Point(5, 65);
            this.lblHLowerStart.Name = "lblHLowerStart";
            this.lblHLowerStart.Size = new System.Drawing.Size(60, 20);
            this.lblHLowerStart.TabIndex = 5;
            this.lblHLowerStart.Text = "開始位置:";
            this.lblHLowerStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Pitch
            this.txtHLowerPitch.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtHLowerPitch.Location = new System.Drawing.Point(65, 40);
            this.txtHLowerPitch.Name = "txtHLowerPitch";
            this.txtHLowerPitch.Size = new System.Drawing.Size(60, 19);
            this.txtHLowerPitch.TabIndex = 1;
            this.txtHLowerPitch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHLowerPitch.Location = new System.Drawing.Point(5, 40);
            this.lblHLowerPitch.Name = "lblHLowerPitch";
            this.lblHLowerPitch.Size = new System.Drawing.Size(60, 20);
            this.lblHLowerPitch.TabIndex = 4;
            this.lblHLowerPitch.Text = "ﾋﾟｯﾁ:";
            this.lblHLowerPitch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Diameter
            this.cboHLowerDiameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHLowerDiameter.FormattingEnabled = true;
            this.cboHLowerDiameter.Items.AddRange(new object[] { "無し", "D10", "D10D13", "D13", "D13D16", "D16", "D16D19", "D19" });
            this.cboHLowerDiameter.Location = new System.Drawing.Point(65, 15);
            this.cboHLowerDiameter.Name = "cboHLowerDiameter";
            this.cboHLowerDiameter.Size = new System.Drawing.Size(60, 20);
            this.cboHLowerDiameter.TabIndex = 0;
            this.lblHLowerDiameter.Location = new System.Drawing.Point(5, 15);
            this.lblHLowerDiameter.Name = "lblHLowerDiameter";
            this.lblHLowerDiameter.Size = new System.Drawing.Size(60, 20);
            this.lblHLowerDiameter.TabIndex = 3;
            this.lblHLowerDiameter.Text = "鉄筋径:";
            this.lblHLowerDiameter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Horizontal misc locations
            this.txtHJointLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtHJointLength.Location = new System.Drawing.Point(70, 365);
            this.txtHJointLength.Name = "txtHJointLength";
            this.txtHJointLength.Size = new System.Drawing.Size(60, 19);
            this.txtHJointLength.TabIndex = 15;
            this.txtHJointLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHJointLength.Location = new System.Drawing.Point(10, 365);
            this.lblHJointLength.Name = "lblHJointLength";
            this.lblHJointLength.Size = new System.Drawing.Size(60, 20);
            this.lblHJointLength.TabIndex = 29;
            this.lblHJointLength.Text = "継手長さ:";
            this.lblHJointLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.txtHRightLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtHRightLength.Location = new System.Drawing.Point(70, 340);
            this.txtHRightLength.Name = "txtHRightLength";
            this.txtHRightLength.Size = new System.Drawing.Size(60, 19);
            this.txtHRightLength.TabIndex = 14;
            this.txtHRightLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHRightLength.Location = new System.Drawing.Point(10, 340);
            this.lblHRightLength.Name = "lblHRightLength";
            this.lblHRightLength.Size = new System.Drawing.Size(60, 20);
            this.lblHRightLength.TabIndex = 28;
            this.lblHRightLength.Text = "東端定着:";
            this.lblHRightLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.txtHLeftLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtHLeftLength.Location = new System.Drawing.Point(70, 315);
            this.txtHLeftLength.Name = "txtHLeftLength";
            this.txtHLeftLength.Size = new System.Drawing.Size(60, 19);
            this.txtHLeftLength.TabIndex = 13;
            this.txtHLeftLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHLeftLength.Location = new System.Drawing.Point(10, 315);
            this.lblHLeftLength.Name = "lblHLeftLength";
            this.lblHLeftLength.Size = new System.Drawing.Size(60, 20);
            this.lblHLeftLength.TabIndex = 27;
            this.lblHLeftLength.Text = "西端定着:";
            this.lblHLeftLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.cboHRightShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHRightShape.FormattingEnabled = true;
            this.cboHRightShape.Items.AddRange(new object[] { "L曲げ", "ﾌｯｸ", "ｽﾄﾚｰﾄ" });
            this.cboHRightShape.Location = new System.Drawing.Point(70, 290);
            this.cboHRightShape.Name = "cboHRightShape";
            this.cboHRightShape.Size = new System.Drawing.Size(60, 20);
            this.cboHRightShape.TabIndex = 12;
            this.lblHRightShape.Location = new System.Drawing.Point(10, 290);
            this.lblHRightShape.Name = "lblHRightShape";
            this.lblHRightShape.Size = new System.Drawing.Size(60, 20);
            this.lblHRightShape.TabIndex = 26;
            this.lblHRightShape.Text = "東端形状:";
            this.lblHRightShape.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.cboHLeftShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHLeftShape.FormattingEnabled = true;
            this.cboHLeftShape.Items.AddRange(new object[] { "L曲げ", "ﾌｯｸ", "ｽﾄﾚｰﾄ" });
            this.cboHLeftShape.Location = new System.Drawing.Point(70, 265);
            this.cboHLeftShape.Name = "cboHLeftShape";
            this.cboHLeftShape.Size = new System.Drawing.Size(60, 20);
            this.cboHLeftShape.TabIndex = 11;
            this.lblHLeftShape.Location = new System.Drawing.Point(10, 265);
            this.lblHLeftShape.Name = "lblHLeftShape";
            this.lblHLeftShape.Size = new System.Drawing.Size(60, 20);
            this.lblHLeftShape.TabIndex = 25;
            this.lblHLeftShape.Text = "西端形状:";
            this.lblHLeftShape.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.btnHSlabTable.Location = new System.Drawing.Point(240, 200);
            this.btnHSlabTable.Name = "btnHSlabTable";
            this.btnHSlabTable.Size = new System.Drawing.Size(25, 20);
            this.btnHSlabTable.TabIndex = 9;
            this.btnHSlabTable.Text = "…";
            this.btnHSlabTable.UseVisualStyleBackColor = true;
            
            this.txtHSlabTable.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txtHSlabTable.Location = new System.Drawing.Point(70, 200);
            this.txtHSlabTable.Name = "txtHSlabTable";
            this.txtHSlabTable.ReadOnly = true;
            this.txtHSlabTable.Size = new System.Drawing.Size(170, 19);
            this.txtHSlabTable.TabIndex = 8;
            this.lblHSlabTable.Location = new System.Drawing.Point(10, 200);
            this.lblHSlabTable.Name = "lblHSlabTable";
            this.lblHSlabTable.Size = new System.Drawing.Size(60, 20);
            this.lblHSlabTable.TabIndex = 24;
            this.lblHSlabTable.Text = "設定ﾌｧｲﾙ:";
            this.lblHSlabTable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.rdoHMaxLength.AutoSize = true;
            this.rdoHMaxLength.Checked = true;
            this.rdoHMaxLength.Location = new System.Drawing.Point(10, 230);
            this.rdoHMaxLength.Name = "rdoHMaxLength";
            this.rdoHMaxLength.Size = new System.Drawing.Size(155, 16);
            this.rdoHMaxLength.TabIndex = 10;
            this.rdoHMaxLength.TabStop = true;
            this.rdoHMaxLength.Text = "最大長の鉄筋を多用する";
            this.rdoHMaxLength.UseVisualStyleBackColor = true;
            
            this.rdoHSlabTable.AutoSize = true;
            this.rdoHSlabTable.Location = new System.Drawing.Point(10, 180);
            this.rdoHSlabTable.Name = "rdoHSlabTable";
            this.rdoHSlabTable.Size = new System.Drawing.Size(149, 16);
            this.rdoHSlabTable.TabIndex = 7;
            this.rdoHSlabTable.Text = "ｽﾗﾌﾞ筋設定ﾃｰﾌﾞﾙに従う";
            this.rdoHSlabTable.UseVisualStyleBackColor = true;
            
            this.grpHSep.Location = new System.Drawing.Point(10, 165);
            this.grpHSep.Name = "grpHSep";
            this.grpHSep.Size = new System.Drawing.Size(260, 2);
            this.grpHSep.TabIndex = 22;
            this.grpHSep.TabStop = false;
            
            this.chkHChidori.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkHChidori.Location = new System.Drawing.Point(145, 130);
            this.chkHChidori.Name = "chkHChidori";
            this.chkHChidori.Size = new System.Drawing.Size(75, 19);
            this.chkHChidori.TabIndex = 5;
            this.chkHChidori.Text = "ﾁﾄﾞﾘ:";
            this.chkHChidori.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkHChidori.UseVisualStyleBackColor = true;
            
            this.txtHRemain.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtHRemain.Location = new System.Drawing.Point(70, 105);
            this.txtHRemain.Name = "txtHRemain";
            this.txtHRemain.Size = new System.Drawing.Size(60, 19);
            this.txtHRemain.TabIndex = 3;
            this.txtHRemain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHRemain.Location = new System.Drawing.Point(10, 105);
            this.lblHRemain.Name = "lblHRemain";
            this.lblHRemain.Size = new System.Drawing.Size(60, 20);
            this.lblHRemain.TabIndex = 20;
            this.lblHRemain.Text = "最大空き:";
            this.lblHRemain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.txtHStart.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtHStart.Location = new System.Drawing.Point(70, 80);
            this.txtHStart.Name = "txtHStart";
            this.txtHStart.Size = new System.Drawing.Size(60, 19);
            this.txtHStart.TabIndex = 2;
            this.txtHStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHStart.Location = new System.Drawing.Point(10, 80);
            this.lblHStart.Name = "lblHStart";
            this.lblHStart.Size = new System.Drawing.Size(60, 20);
            this.lblHStart.TabIndex = 19;
            this.lblHStart.Text = "開始位置:";
            this.lblHStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.txtHPitch.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtHPitch.Location = new System.Drawing.Point(70, 55);
            this.txtHPitch.Name = "txtHPitch";
            this.txtHPitch.Size = new System.Drawing.Size(60, 19);
            this.txtHPitch.TabIndex = 1;
            this.txtHPitch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblHPitch.Location = new System.Drawing.Point(10, 55);
            this.lblHPitch.Name = "lblHPitch";
            this.lblHPitch.Size = new System.Drawing.Size(60, 20);
            this.lblHPitch.TabIndex = 18;
            this.lblHPitch.Text = "ﾋﾟｯﾁ:";
            this.lblHPitch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.cboHDiameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHDiameter.FormattingEnabled = true;
            this.cboHDiameter.Items.AddRange(new object[] { "D10", "D10D13", "D13", "D13D16", "D16", "D16D19", "D19" });
            this.cboHDiameter.Location = new System.Drawing.Point(70, 30);
            this.cboHDiameter.Name = "cboHDiameter";
            this.cboHDiameter.Size = new System.Drawing.Size(60, 20);
            this.cboHDiameter.TabIndex = 0;
            this.lblHDiameter.Location = new System.Drawing.Point(10, 30);
            this.lblHDiameter.Name = "lblHDiameter";
            this.lblHDiameter.Size = new System.Drawing.Size(60, 20);
            this.lblHDiameter.TabIndex = 17;
            this.lblHDiameter.Text = "鉄筋径:";
            this.lblHDiameter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Vertical GroupBox (similar structure to Horizontal)
            this.grpVertical.Controls.Add(this.txtVSpare);
            this.grpVertical.Controls.Add(this.lblVSpare);
            this.grpVertical.Controls.Add(this.lblVAssign);
            this.grpVertical.Controls.Add(this.grpVLowerAssign);
            this.grpVertical.Controls.Add(this.grpVLowerBar);
            this.grpVertical.Controls.Add(this.txtVJointLength);
            this.grpVertical.Controls.Add(this.lblVJointLength);
            this.grpVertical.Controls.Add(this.txtVRightLength);
            this.grpVertical.Controls.Add(this.lblVRightLength);
            this.grpVertical.Controls.Add(this.txtVLeftLength);
            this.grpVertical.Controls.Add(this.lblVLeftLength);
            this.grpVertical.Controls.Add(this.cboVRightShape);
            this.grpVertical.Controls.Add(this.lblVRightShape);
            this.grpVertical.Controls.Add(this.cboVLeftShape);
            this.grpVertical.Controls.Add(this.lblVLeftShape);
            this.grpVertical.Controls.Add(this.btnVSlabTable);
            this.grpVertical.Controls.Add(this.txtVSlabTable);
            this.grpVertical.Controls.Add(this.lblVSlabTable);
            this.grpVertical.Controls.Add(this.rdoVMaxLength);
            this.grpVertical.Controls.Add(this.rdoVSlabTable);
            this.grpVertical.Controls.Add(this.grpVSep);
            this.grpVertical.Controls.Add(this.chkVChidori);
            this.grpVertical.Controls.Add(this.txtVRemain);
            this.grpVertical.Controls.Add(this.lblVRemain);
            this.grpVertical.Controls.Add(this.txtVStart);
            this.grpVertical.Controls.Add(this.lblVStart);
            this.grpVertical.Controls.Add(this.txtVPitch);
            this.grpVertical.Controls.Add(this.lblVPitch);
            this.grpVertical.Controls.Add(this.cboVDiameter);
            this.grpVertical.Controls.Add(this.lblVDiameter);
            this.grpVertical.Location = new System.Drawing.Point(300, 60);
            this.grpVertical.Name = "grpVertical";
            this.grpVertical.Size = new System.Drawing.Size(280, 400);
            this.grpVertical.TabIndex = 5;
            this.grpVertical.TabStop = false;
            this.grpVertical.Text = "南北方向";
            
            // Vertical spare
            this.txtVSpare.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtVSpare.Location = new System.Drawing.Point(70, 130);
            this.txtVSpare.Name = "txtVSpare";
            this.txtVSpare.Size = new System.Drawing.Size(60, 19);
            this.txtVSpare.TabIndex = 4;
            this.txtVSpare.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblVSpare.Location = new System.Drawing.Point(10, 130);
            this.lblVSpare.Name = "lblVSpare";
            this.lblVSpare.Size = new System.Drawing.Size(60, 20);
            this.lblVSpare.TabIndex = 21;
            this.lblVSpare.Text = "予備本数:";
            this.lblVSpare.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Vertical Assignment Label
            this.lblVAssign.Location = new System.Drawing.Point(120, 155);
            this.lblVAssign.Name = "lblVAssign";
            this.lblVAssign.Size = new System.Drawing.Size(35, 20);
            this.lblVAssign.TabIndex = 23;
            this.lblVAssign.Text = "割付";
            this.lblVAssign.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            
            // Lower Assignment Vertical (similar fields)
            this.grpVLowerAssign.Controls.Add(this.txtVLowerJointLength);
            this.grpVLowerAssign.Controls.Add(this.lblVLowerJointLength);
            this.grpVLowerAssign.Controls.Add(this.txtVLowerRightLength);
            this.grpVLowerAssign.Controls.Add(this.lblVLowerRightLength);
            this.grpVLowerAssign.Controls.Add(this.txtVLowerLeftLength);
            this.grpVLowerAssign.Controls.Add(this.lblVLowerLeftLength);
            this.grpVLowerAssign.Controls.Add(this.cboVLowerRightShape);
            this.grpVLowerAssign.Controls.Add(this.lblVLowerRightShape);
            this.grpVLowerAssign.Controls.Add(this.cboVLowerLeftShape);
            this.grpVLowerAssign.Controls.Add(this.lblVLowerLeftShape);
            this.grpVLowerAssign.Location = new System.Drawing.Point(140, 250);
            this.grpVLowerAssign.Name = "grpVLowerAssign";
            this.grpVLowerAssign.Size = new System.Drawing.Size(135, 145);
            this.grpVLowerAssign.TabIndex = 16;
            this.grpVLowerAssign.TabStop = false;
            this.grpVLowerAssign.Text = "下端筋";
            
            // Lower Joint Length (Vertical)
            this.txtVLowerJointLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtVLowerJointLength.Location = new System.Drawing.Point(65, 115);
            this.txtVLowerJointLength.Name = "txtVLowerJointLength";
            this.txtVLowerJointLength.Size = new System.Drawing.Size(60, 19);
            this.txtVLowerJointLength.TabIndex = 4;
            this.txtVLowerJointLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblVLowerJointLength.Location = new System.Drawing.Point(5, 115);
            this.lblVLowerJointLength.Name = "lblVLowerJointLength";
            this.lblVLowerJointLength.Size = new System.Drawing.Size(60, 20);
            this.lblVLowerJointLength.TabIndex = 9;
            this.lblVLowerJointLength.Text = "継手長さ:";
            this.lblVLowerJointLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Right Length (Vertical)
            this.txtVLowerRightLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtVLowerRightLength.Location = new System.Drawing.Point(65, 90);
            this.txtVLowerRightLength.Name = "txtVLowerRightLength";
            this.txtVLowerRightLength.Size = new System.Drawing.Size(60, 19);
            this.txtVLowerRightLength.TabIndex = 3;
            this.txtVLowerRightLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblVLowerRightLength.Location = new System.Drawing.Point(5, 90);
            this.lblVLowerRightLength.Name = "lblVLowerRightLength";
            this.lblVLowerRightLength.Size = new System.Drawing.Size(60, 20);
            this.lblVLowerRightLength.TabIndex = 8;
            this.lblVLowerRightLength.Text = "東端定着:";
            this.lblVLowerRightLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Left Length (Vertical)
            this.txtVLowerLeftLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtVLowerLeftLength.Location = new System.Drawing.Point(65, 65);
            this.txtVLowerLeftLength.Name = "txtVLowerLeftLength";
            this.txtVLowerLeftLength.Size = new System.Drawing.Size(60, 19);
            this.txtVLowerLeftLength.TabIndex = 2;
            this.txtVLowerLeftLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblVLowerLeftLength.Location = new System.Drawing.Point(5, 65);
            this.lblVLowerLeftLength.Name = "lblVLowerLeftLength";
            this.lblVLowerLeftLength.Size = new System.Drawing.Size(60, 20);
            this.lblVLowerLeftLength.TabIndex = 7;
            this.lblVLowerLeftLength.Text = "西端定着:";
            this.lblVLowerLeftLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Right Shape (Vertical)
            this.cboVLowerRightShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVLowerRightShape.FormattingEnabled = true;
            this.cboVLowerRightShape.Items.AddRange(new object[] { "L曲げ", "ﾌｯｸ", "ｽﾄﾚｰﾄ" });
            this.cboVLowerRightShape.Location = new System.Drawing.Point(65, 40);
            this.cboVLowerRightShape.Name = "cboVLowerRightShape";
            this.cboVLowerRightShape.Size = new System.Drawing.Size(60, 20);
            this.cboVLowerRightShape.TabIndex = 1;
            this.lblVLowerRightShape.Location = new System.Drawing.Point(5, 40);
            this.lblVLowerRightShape.Name = "lblVLowerRightShape";
            this.lblVLowerRightShape.Size = new System.Drawing.Size(60, 20);
            this.lblVLowerRightShape.TabIndex = 6;
            this.lblVLowerRightShape.Text = "東端形状:";
            this.lblVLowerRightShape.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Left Shape (Vertical)
            this.cboVLowerLeftShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVLowerLeftShape.FormattingEnabled = true;
            this.cboVLowerLeftShape.Items.AddRange(new object[] { "L曲げ", "ﾌｯｸ", "ｽﾄﾚｰﾄ" });
            this.cboVLowerLeftShape.Location = new System.Drawing.Point(65, 15);
            this.cboVLowerLeftShape.Name = "cboVLowerLeftShape";
            this.cboVLowerLeftShape.Size = new System.Drawing.Size(60, 20);
            this.cboVLowerLeftShape.TabIndex = 0;
            this.lblVLowerLeftShape.Location = new System.Drawing.Point(5, 15);
            this.lblVLowerLeftShape.Name = "lblVLowerLeftShape";
            this.lblVLowerLeftShape.Size = new System.Drawing.Size(60, 20);
            this.lblVLowerLeftShape.TabIndex = 5;
            this.lblVLowerLeftShape.Text = "西端形状:";
            this.lblVLowerLeftShape.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Bar Vertical
            this.grpVLowerBar.Controls.Add(this.txtVLowerStart);
            this.grpVLowerBar.Controls.Add(this.lblVLowerStart);
            this.grpVLowerBar.Controls.Add(this.txtVLowerPitch);
            this.grpVLowerBar.Controls.Add(this.lblVLowerPitch);
            this.grpVLowerBar.Controls.Add(this.cboVLowerDiameter);
            this.grpVLowerBar.Controls.Add(this.lblVLowerDiameter);
            this.grpVLowerBar.Location = new System.Drawing.Point(140, 15);
            this.grpVLowerBar.Name = "grpVLowerBar";
            this.grpVLowerBar.Size = new System.Drawing.Size(135, 100);
            this.grpVLowerBar.TabIndex = 6;
            this.grpVLowerBar.TabStop = false;
            this.grpVLowerBar.Text = "下端筋";
            
            // Lower Start Vertical
            this.txtVLowerStart.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtVLowerStart.Location = new System.Drawing.Point(65, 65);
            this.txtVLowerStart.Name = "txtVLowerStart";
            this.txtVLowerStart.Size = new System.Drawing.Size(60, 19);
            this.txtVLowerStart.TabIndex = 2;
            this.txtVLowerStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblVLowerStart.Location = new System.Drawing.Point(5, 65);
            this.lblVLowerStart.Name = "lblVLowerStart";
            this.lblVLowerStart.Size = new System.Drawing.Size(60, 20);
            this.lblVLowerStart.TabIndex = 5;
            this.lblVLowerStart.Text = "開始位置:";
            this.lblVLowerStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Pitch Vertical
            this.txtVLowerPitch.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtVLowerPitch.Location = new System.Drawing.Point(65, 40);
            this.txtVLowerPitch.Name = "txtVLowerPitch";
            this.txtVLowerPitch.Size = new System.Drawing.Size(60, 19);
            this.txtVLowerPitch.TabIndex = 1;
            this.txtVLowerPitch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblVLowerPitch.Location = new System.Drawing.Point(5, 40);
            this.lblVLowerPitch.Name = "lblVLowerPitch";
            this.lblVLowerPitch.Size = new System.Drawing.Size(60, 20);
            this.lblVLowerPitch.TabIndex = 4;
            this.lblVLowerPitch.Text = "ﾋﾟｯﾁ:";
            this.lblVLowerPitch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Lower Diameter Vertical
            this.cboVLowerDiameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVLowerDiameter.FormattingEnabled = true;
            this.cboVLowerDiameter.Items.AddRange(new object[] { "無し", "D10", "D10D13", "D13", "D13D16", "D16", "D16D19", "D19" });
            this.cboVLowerDiameter.Location = new System.Drawing.Point(65, 15);
            this.cboVLowerDiameter.Name = "cboVLowerDiameter";
            this.cboVLowerDiameter.Size = new System.Drawing.Size(60, 20);
            this.cboVLowerDiameter.TabIndex = 0;
            this.lblVLowerDiameter.Location = new System.Drawing.Point(5, 15);
            this.lblVLowerDiameter.Name = "lblVLowerDiameter";
            this.lblVLowerDiameter.Size = new System.Drawing.Size(60, 20);
            this.lblVLowerDiameter.TabIndex = 3;
            this.lblVLowerDiameter.Text = "鉄筋径:";
            this.lblVLowerDiameter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Vertical misc locations
            this.txtVJointLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtVJointLength.Location = new System.Drawing.Point(70, 365);
            this.txtVJointLength.Name = "txtVJointLength";
            this.txtVJointLength.Size = new System.Drawing.Size(60, 19);
            this.txtVJointLength.TabIndex = 15;
            this.txtVJointLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblVJointLength.Location = new System.Drawing.Point(10, 365);
            this.lblVJointLength.Name = "lblVJointLength";
            this.lblVJointLength.Size = new System.Drawing.Size(60, 20);
            this.lblVJointLength.TabIndex = 29;
            this.lblVJointLength.Text = "継手長さ:";
            this.lblVJointLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.txtVRightLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtVRightLength.Location = new System.Drawing.Point(70, 340);
            this.txtVRightLength.Name = "txtVRightLength";
            this.txtVRightLength.Size = new System.Drawing.Size(60, 19);
            this.txtVRightLength.TabIndex = 14;
            this.txtVRightLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblVRightLength.Location = new System.Drawing.Point(10, 340);
            this.lblVRightLength.Name = "lblVRightLength";
            this.lblVRightLength.Size = new System.Drawing.Size(60, 20);
            this.lblVRightLength.TabIndex = 28;
            this.lblVRightLength.Text = "東端定着:";
            this.lblVRightLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.txtVLeftLength.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtVLeftLength.Location = new System.Drawing.Point(70, 315);
            this.txtVLeftLength.Name = "txtVLeftLength";
            this.txtVLeftLength.Size = new System.Drawing.Size(60, 19);
            this.txtVLeftLength.TabIndex = 13;
            this.txtVLeftLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblVLeftLength.Location = new System.Drawing.Point(10, 315);
            this.lblVLeftLength.Name = "lblVLeftLength";
            this.lblVLeftLength.Size = new System.Drawing.Size(60, 20);
            this.lblVLeftLength.TabIndex = 27;
            this.lblVLeftLength.Text = "西端定着:";
            this.lblVLeftLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.cboVRightShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVRightShape.FormattingEnabled = true;
            this.cboVRightShape.Items.AddRange(new object[] { "L曲げ", "ﾌｯｸ", "ｽﾄﾚｰﾄ" });
            this.cboVRightShape.Location = new System.Drawing.Point(70, 290);
            this.cboVRightShape.Name = "cboVRightShape";
            this.cboVRightShape.Size = new System.Drawing.Size(60, 20);
            this.cboVRightShape.TabIndex = 12;
            this.lblVRightShape.Location = new System.Drawing.Point(10, 290);
            this.lblVRightShape.Name = "lblVRightShape";
            this.lblVRightShape.Size = new System.Drawing.Size(60, 20);
            this.lblVRightShape.TabIndex = 26;
            this.lblVRightShape.Text = "東端形状:";
            this.lblVRightShape.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.cboVLeftShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVLeftShape.FormattingEnabled = true;
            this.cboVLeftShape.Items.AddRange(new object[] { "L曲げ", "ﾌｯｸ", "ｽﾄﾚｰﾄ" });
            this.cboVLeftShape.Location = new System.Drawing.Point(70, 265);
            this.cboVLeftShape.Name = "cboVLeftShape";
            this.cboVLeftShape.Size = new System.Drawing.Size(60, 20);
            this.cboVLeftShape.TabIndex = 11;
            this.lblVLeftShape.Location = new System.Drawing.Point(10, 265);
            this.lblVLeftShape.Name = "lblVLeftShape";
            this.lblVLeftShape.Size = new System.Drawing.Size(60, 20);
            this.lblVLeftShape.TabIndex = 25;
            this.lblVLeftShape.Text = "西端形状:";
            this.lblVLeftShape.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.btnVSlabTable.Location = new System.Drawing.Point(240, 200);
            this.btnVSlabTable.Name = "btnVSlabTable";
            this.btnVSlabTable.Size = new System.Drawing.Size(25, 20);
            this.btnVSlabTable.TabIndex = 9;
            this.btnVSlabTable.Text = "…";
            this.btnVSlabTable.UseVisualStyleBackColor = true;
            
            this.txtVSlabTable.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txtVSlabTable.Location = new System.Drawing.Point(70, 200);
            this.txtVSlabTable.Name = "txtVSlabTable";
            this.txtVSlabTable.ReadOnly = true;
            this.txtVSlabTable.Size = new System.Drawing.Size(170, 19);
            this.txtVSlabTable.TabIndex = 8;
            this.lblVSlabTable.Location = new System.Drawing.Point(10, 200);
            this.lblVSlabTable.Name = "lblVSlabTable";
            this.lblVSlabTable.Size = new System.Drawing.Size(60, 20);
            this.lblVSlabTable.TabIndex = 24;
            this.lblVSlabTable.Text = "設定ﾌｧｲﾙ:";
            this.lblVSlabTable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.rdoVMaxLength.AutoSize = true;
            this.rdoVMaxLength.Checked = true;
            this.rdoVMaxLength.Location = new System.Drawing.Point(10, 230);
            this.rdoVMaxLength.Name = "rdoVMaxLength";
            this.rdoVMaxLength.Size = new System.Drawing.Size(155, 16);
            this.rdoVMaxLength.TabIndex = 10;
            this.rdoVMaxLength.TabStop = true;
            this.rdoVMaxLength.Text = "最大長の鉄筋を多用する";
            this.rdoVMaxLength.UseVisualStyleBackColor = true;
            
            this.rdoVSlabTable.AutoSize = true;
            this.rdoVSlabTable.Location = new System.Drawing.Point(10, 180);
            this.rdoVSlabTable.Name = "rdoVSlabTable";
            this.rdoVSlabTable.Size = new System.Drawing.Size(149, 16);
            this.rdoVSlabTable.TabIndex = 7;
            this.rdoVSlabTable.Text = "ｽﾗﾌﾞ筋設定ﾃｰﾌﾞﾙに従う";
            this.rdoVSlabTable.UseVisualStyleBackColor = true;
            
            this.grpVSep.Location = new System.Drawing.Point(10, 165);
            this.grpVSep.Name = "grpVSep";
            this.grpVSep.Size = new System.Drawing.Size(260, 2);
            this.grpVSep.TabIndex = 22;
            this.grpVSep.TabStop = false;
            
            this.chkVChidori.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkVChidori.Location = new System.Drawing.Point(140, 130);
            this.chkVChidori.Name = "chkVChidori";
            this.chkVChidori.Size = new System.Drawing.Size(83, 19);
            this.chkVChidori.TabIndex = 5;
            this.chkVChidori.Text = "ﾁﾄﾞﾘ:";
            this.chkVChidori.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkVChidori.UseVisualStyleBackColor = true;
            
            this.txtVRemain.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtVRemain.Location = new System.Drawing.Point(70, 105);
            this.txtVRemain.Name = "txtVRemain";
            this.txtVRemain.Size = new System.Drawing.Size(60, 19);
            this.txtVRemain.TabIndex = 3;
            this.txtVRemain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblVRemain.Location = new System.Drawing.Point(10, 105);
            this.lblVRemain.Name = "lblVRemain";
            this.lblVRemain.Size = new System.Drawing.Size(60, 20);
            this.lblVRemain.TabIndex = 20;
            this.lblVRemain.Text = "最大空き:";
            this.lblVRemain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.txtVStart.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtVStart.Location = new System.Drawing.Point(70, 80);
            this.txtVStart.Name = "txtVStart";
            this.txtVStart.Size = new System.Drawing.Size(60, 19);
            this.txtVStart.TabIndex = 2;
            this.txtVStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblVStart.Location = new System.Drawing.Point(10, 80);
            this.lblVStart.Name = "lblVStart";
            this.lblVStart.Size = new System.Drawing.Size(60, 20);
            this.lblVStart.TabIndex = 19;
            this.lblVStart.Text = "開始位置:";
            this.lblVStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.txtVPitch.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtVPitch.Location = new System.Drawing.Point(70, 55);
            this.txtVPitch.Name = "txtVPitch";
            this.txtVPitch.Size = new System.Drawing.Size(60, 19);
            this.txtVPitch.TabIndex = 1;
            this.txtVPitch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblVPitch.Location = new System.Drawing.Point(10, 55);
            this.lblVPitch.Name = "lblVPitch";
            this.lblVPitch.Size = new System.Drawing.Size(60, 20);
            this.lblVPitch.TabIndex = 18;
            this.lblVPitch.Text = "ﾋﾟｯﾁ:";
            this.lblVPitch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            this.cboVDiameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVDiameter.FormattingEnabled = true;
            this.cboVDiameter.Items.AddRange(new object[] { "D10", "D10D13", "D13", "D13D16", "D16", "D16D19", "D19" });
            this.cboVDiameter.Location = new System.Drawing.Point(70, 30);
            this.cboVDiameter.Name = "cboVDiameter";
            this.cboVDiameter.Size = new System.Drawing.Size(60, 20);
            this.cboVDiameter.TabIndex = 0;
            this.lblVDiameter.Location = new System.Drawing.Point(10, 30);
            this.lblVDiameter.Name = "lblVDiameter";
            this.lblVDiameter.Size = new System.Drawing.Size(60, 20);
            this.lblVDiameter.TabIndex = 17;
            this.lblVDiameter.Text = "鉄筋径:";
            this.lblVDiameter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // Link buttons
            this.lnkCopyToVertical.AutoSize = true;
            this.lnkCopyToVertical.Location = new System.Drawing.Point(10, 475);
            this.lnkCopyToVertical.Name = "lnkCopyToVertical";
            this.lnkCopyToVertical.Size = new System.Drawing.Size(197, 12);
            this.lnkCopyToVertical.TabIndex = 6;
            this.lnkCopyToVertical.TabStop = true;
            this.lnkCopyToVertical.Text = "東西方向のﾊﾟﾗﾒｰﾀを南北方向にｺﾋﾟｰ";
            
            this.lnkCopyToHorizontal.AutoSize = true;
            this.lnkCopyToHorizontal.Location = new System.Drawing.Point(225, 475);
            this.lnkCopyToHorizontal.Name = "lnkCopyToHorizontal";
            this.lnkCopyToHorizontal.Size = new System.Drawing.Size(197, 12);
            this.lnkCopyToHorizontal.TabIndex = 7;
            this.lnkCopyToHorizontal.TabStop = true;
            this.lnkCopyToHorizontal.Text = "南北方向のﾊﾟﾗﾒｰﾀを東西方向にｺﾋﾟｰ";
            
            // Buttons
            this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnCancel.Location = new System.Drawing.Point(515, 465);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            
            this.btnUpdate.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnUpdate.Location = new System.Drawing.Point(450, 465);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(60, 25);
            this.btnUpdate.TabIndex = 8;
            this.btnUpdate.Text = "更新";
            this.btnUpdate.UseVisualStyleBackColor = true;
            
            // Form
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(584, 521);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.lnkCopyToHorizontal);
            this.Controls.Add(this.lnkCopyToVertical);
            this.Controls.Add(this.grpVertical);
            this.Controls.Add(this.grpHorizontal);
            this.Controls.Add(this.txtMinLength);
            this.Controls.Add(this.lblMinLength);
            this.Controls.Add(this.txtMaxLength);
            this.Controls.Add(this.lblMaxLength);
            this.Controls.Add(this.txtLevel);
            this.Controls.Add(this.lblLevel);
            this.Controls.Add(this.txtThickness);
            this.Controls.Add(this.lblThickness);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.sts);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.Name = "frmSlabArea";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSlabArea_FormClosed);
            this.Load += new System.EventHandler(this.frmSlabArea_Load);
            
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.sts.ResumeLayout(false);
            this.sts.PerformLayout();
            this.grpHorizontal.ResumeLayout(false);
            this.grpHorizontal.PerformLayout();
            this.grpHLowerAssign.ResumeLayout(false);
            this.grpHLowerAssign.PerformLayout();
            this.grpHLowerBar.ResumeLayout(false);
            this.grpHLowerBar.PerformLayout();
            this.grpVertical.ResumeLayout(false);
            this.grpVertical.PerformLayout();
            this.grpVLowerAssign.ResumeLayout(false);
            this.grpVLowerAssign.PerformLayout();
            this.grpVLowerBar.ResumeLayout(false);
            this.grpVLowerBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
