/*
 * Edits the job record. The constructor seeds the drawing area, grid, footing type, top level and
 * setting file from Rbf, and the caller sets the other properties before showing the form. Load
 * copies the fields into the controls, fills the setting-file, customer, contractor, branch and
 * footing lists, and only then attaches the event handlers. OK validates the job title, copies the
 * controls back into the fields, works out which footing files to collect into the job folder, and
 * clears Cancel.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// 物件情報画面。物件の情報、顧客・支店・元請（顧客データベースから選択）、描画エリアとグリッド、
    /// 基礎種別と基礎天端、設定ファイル、使用する基礎断面を設定する。値は呼び出し側が読み書きする。
    /// </summary>
    public class frmInfo : System.Windows.Forms.Form
    {
        /// <summary>
        /// The first entry is the filter Load passes for the initial customer and contractor lists;
        /// the kana combos then pass their selected entry to Rbf.
        /// </summary>
        private static readonly string[] KanaRows = { "全て", "ア行", "カ行", "サ行", "タ行", "ナ行", "ハ行", "マ行", "ヤ行", "ラ行", "ワ行" };
        /// <summary>
        /// The constructor falls back to the first entry when Rbf's footing type is not in this
        /// list.
        /// </summary>
        private static readonly string[] FootingTypes = { "布基礎", "べた基礎", "独立基礎" };

        private System.Windows.Forms.DateTimePicker dtpOrderDate;
        private System.Windows.Forms.TextBox txtOrderNumber;
        private System.Windows.Forms.TextBox txtCompany;
        private System.Windows.Forms.TextBox txtStaff;
        private System.Windows.Forms.TextBox txtJobTitle;
        private System.Windows.Forms.ComboBox cboCustomerKana;
        private System.Windows.Forms.ComboBox cboCustomer;
        private System.Windows.Forms.ComboBox cboBranch;
        private System.Windows.Forms.ComboBox cboContractorKana;
        private System.Windows.Forms.ComboBox cboContractor;
        private System.Windows.Forms.TextBox txtBuilderCompany;
        private System.Windows.Forms.TextBox txtDeliveryPoint;
        private System.Windows.Forms.DateTimePicker dtpDeliveryDate;
        private System.Windows.Forms.TextBox txtMemo;
        private System.Windows.Forms.NumericUpDown nudAreaX;
        private System.Windows.Forms.Label lblAreaBy;
        private System.Windows.Forms.NumericUpDown nudAreaY;
        private System.Windows.Forms.NumericUpDown nudGridPitch;
        private System.Windows.Forms.ComboBox cboFootingType;
        private System.Windows.Forms.NumericUpDown nudFootingTopLevel;
        private System.Windows.Forms.ComboBox cboSettingFile;
        private System.Windows.Forms.CheckedListBox clbFooting;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ErrorProvider err;
        private Rbf m_Rbf = null;
        private DateTime m_OrderDate = DateTime.Today;
        private string m_OrderNumber = string.Empty;
        private string m_Company = string.Empty;
        private string m_Staff = string.Empty;
        private string m_JobTitle = string.Empty;
        private string m_CustomerCompany = string.Empty;
        private string m_CustomerBranch = string.Empty;
        private string m_ContractorCompany = string.Empty;
        private string m_BuilderCompany = string.Empty;
        private string m_DeliveryPoint = string.Empty;
        private DateTime m_DeliveryDate = DateTime.Today;
        private string m_Memo = string.Empty;
        private SizeF m_DrawingArea = SizeF.Empty;
        /// <summary>
        /// The baseline that DrawingAreaChanged compares against; it changes only in the
        /// constructor and the DrawingArea setter.
        /// </summary>
        private SizeF m_InitialDrawingArea = SizeF.Empty;
        private float m_GridPitch = 0f;
        private string m_FootingType = string.Empty;
        private float m_FootingTopLevel = 0f;
        private string m_SettingFile = string.Empty;
        /// <summary>
        /// Holds rooted paths or bare file names. After OK, a name that came only from the footing
        /// folder is stored as a bare name, which the FootingFiles getter resolves against the job
        /// folder.
        /// </summary>
        private string[] m_FootingFiles = new string[0];
        private string m_FootingList = string.Empty;
        /// <summary>
        /// Stays null until OK succeeds.
        /// </summary>
        private Hashtable m_CollectedFooting = null;
        // 基礎断面フォルダにある基礎断面の名前とファイル。
        private Dictionary<string, string> m_Sources = new Dictionary<string, string>();
        /// <summary>
        /// Cleared only as the last step of a successful OK, so closing by any other route leaves
        /// it true.
        /// </summary>
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 描画エリアは物件情報に無ければ図面の範囲、グリッド・基礎種別・基礎天端・設定ファイルは
        /// 現在の値で始まる。
        /// </summary>
        public frmInfo(Rbf rbf, DrawingPanel dp)
        {
            InitializeComponent();
            m_Rbf = rbf;
            // SizeF.IsEmpty is true only when both sides are zero; in that case the area starts as
            // (dp.XMax, dp.YMax).
            m_DrawingArea = rbf.DrawingArea.IsEmpty ? new SizeF(dp.XMax, dp.YMax) : rbf.DrawingArea;
            // Starting equal keeps DrawingAreaChanged false until OK stores a different area.
            m_InitialDrawingArea = m_DrawingArea;
            m_GridPitch = rbf.GridPitch;
            m_FootingType = Array.IndexOf(FootingTypes, rbf.FootingType) != -1 ? rbf.FootingType : FootingTypes[0];
            m_FootingTopLevel = rbf.FootingTopLevel;
            m_SettingFile = rbf.SettingFile;
        }

        /// <summary>
        /// These only store values. Controls read them once in Load and write them back in OK, so
        /// setting them after Load does not change what is shown.
        /// </summary>
        public DateTime OrderDate { get { return m_OrderDate; } set { m_OrderDate = value; } }
        public string OrderNumber { get { return m_OrderNumber; } set { m_OrderNumber = value; } }
        public string Company { get { return m_Company; } set { m_Company = value; } }
        public string Staff { get { return m_Staff; } set { m_Staff = value; } }
        public string JobTitle { get { return m_JobTitle; } set { m_JobTitle = value; } }
        public string CustomerCompany { get { return m_CustomerCompany; } set { m_CustomerCompany = value; } }
        public string CustomerBranch { get { return m_CustomerBranch; } set { m_CustomerBranch = value; } }
        public string ContractorCompany { get { return m_ContractorCompany; } set { m_ContractorCompany = value; } }
        public string BuilderCompany { get { return m_BuilderCompany; } set { m_BuilderCompany = value; } }
        public string DeliveryPoint { get { return m_DeliveryPoint; } set { m_DeliveryPoint = value; } }
        public DateTime DeliveryDate { get { return m_DeliveryDate; } set { m_DeliveryDate = value; } }
        public string Memo { get { return m_Memo; } set { m_Memo = value; } }
        public float GridPitch { get { return m_GridPitch; } set { m_GridPitch = value; } }
        public string FootingType { get { return m_FootingType; } set { m_FootingType = value; } }
        public float FootingTopLevel { get { return m_FootingTopLevel; } set { m_FootingTopLevel = value; } }
        public string SettingFile { get { return m_SettingFile; } set { m_SettingFile = value; } }

        /// <summary>
        /// 描画エリア。設定した値が、変わったかどうか（DrawingAreaChanged）の基準になる。
        /// </summary>
        public SizeF DrawingArea
        {
            get { return m_DrawingArea; }
            set
            {
                m_DrawingArea = value;
                // Resetting the baseline here makes a value set by the caller before showing the
                // form the reference for DrawingAreaChanged.
                m_InitialDrawingArea = value;
            }
        }

        /// <summary>OK で描画エリアが変わった時 true。</summary>
        public bool DrawingAreaChanged
        {
            // Example: a baseline of 9100x9100 with 10010 entered on OK gives true. Cancel leaves
            // m_DrawingArea untouched, so the result stays false.
            get { return m_DrawingArea != m_InitialDrawingArea; }
        }

        /// <summary>
        /// 物件フォルダの基礎断面ファイル（フルパス）。OK 後は使用する基礎断面の物件フォルダでのパス。
        /// </summary>
        public string[] FootingFiles
        {
            // Resolved on every read, against the job folder current at that moment. Example:
            // "A.Footing.xml" becomes Path.Combine(CurrentJobFolder, "A.Footing.xml"), while a
            // rooted path is returned unchanged.
            get { return Array.ConvertAll(m_FootingFiles, f => Path.IsPathRooted(f) ? f : Path.Combine(m_Rbf.CurrentJobFolder, f)); }
            set { m_FootingFiles = value ?? new string[0]; }
        }

        /// <summary>使用する基礎断面の名前のカンマ区切り。</summary>
        public string FootingList
        {
            get { return m_FootingList; }
            set { m_FootingList = value ?? string.Empty; }
        }

        /// <summary>
        /// OK 後、物件フォルダに集める基礎断面。キーは基礎断面フォルダのファイル、値は物件フォルダでの
        /// ファイル名。
        /// </summary>
        public Hashtable CollectedFooting
        {
            get { return m_CollectedFooting; }
        }

        /// <summary>
        /// Stays true unless OK is pressed.
        /// </summary>
        public bool Cancel
        {
            get { return m_Cancel; }
        }

        /// <summary>
        /// Handlers are attached in finally, after all filling. Setting SelectedIndex and Text here
        /// therefore triggers no list reloads, and the handlers are still attached if filling
        /// throws part way.
        /// </summary>
        private void frmInfo_Load(object sender, EventArgs e)
        {
            try
            {
                Text = Application.ProductName + "：物件情報";
                dtpOrderDate.Value = m_OrderDate;
                txtOrderNumber.Text = m_OrderNumber;
                txtCompany.Text = m_Company;
                txtStaff.Text = m_Staff;
                txtJobTitle.Text = m_JobTitle;
                txtBuilderCompany.Text = m_BuilderCompany;
                txtDeliveryPoint.Text = m_DeliveryPoint;
                dtpDeliveryDate.Value = m_DeliveryDate;
                txtMemo.Text = m_Memo;
                // The stored floats are clamped into each control's range; for example, a grid
                // pitch of 0 shows as the minimum of 1.
                SetValue(nudAreaX, m_DrawingArea.Width);
                SetValue(nudAreaY, m_DrawingArea.Height);
                SetValue(nudGridPitch, m_GridPitch);
                SetValue(nudFootingTopLevel, m_FootingTopLevel);

                cboFootingType.Items.AddRange(FootingTypes);
                // The constructor keeps the type within FootingTypes, but the FootingType setter
                // can bring in any string, which is added here so that it can still be selected.
                if (cboFootingType.Items.Contains(m_FootingType) == false) cboFootingType.Items.Add(m_FootingType);
                cboFootingType.SelectedItem = m_FootingType;

                // 設定ファイルはテーブルフォルダの *.Setting.xml から選ぶ。
                if (Directory.Exists(m_Rbf.TableFolder))
                {
                    string[] files = Directory.GetFiles(m_Rbf.TableFolder, "*.Setting.xml");
                    Array.Sort(files);
                    foreach (string file in files) cboSettingFile.Items.Add(Rbf.GetFileNameWithoutExt(file));
                }
                // Keeps the current setting selectable even when its file is not in the table
                // folder. With no current setting, the first entry is chosen if there is one. With
                // nothing selected, OK stores Convert.ToString(null), an empty string.
                if (m_SettingFile != string.Empty && cboSettingFile.Items.Contains(m_SettingFile) == false)
                    cboSettingFile.Items.Add(m_SettingFile);
                if (m_SettingFile != string.Empty) cboSettingFile.SelectedItem = m_SettingFile;
                else if (cboSettingFile.Items.Count > 0) cboSettingFile.SelectedIndex = 0;

                cboCustomerKana.Items.AddRange(KanaRows);
                cboContractorKana.Items.AddRange(KanaRows);
                // Handlers are not attached yet, so these selections load no lists; the lists are
                // filled explicitly below.
                cboCustomerKana.SelectedIndex = 0;
                cboContractorKana.SelectedIndex = 0;
                cboCustomer.Text = m_CustomerCompany;
                cboContractor.Text = m_ContractorCompany;
                cboBranch.Text = m_CustomerBranch;

                // 物件フォルダにある基礎断面が、始めに使用する基礎断面。
                List<string> used = new List<string>();
                // Empty pieces are skipped, so an empty list or "A,,B" yields nothing or A and B.
                foreach (string name in m_FootingList.Split(','))
                {
                    if (name != string.Empty) used.Add(name);
                }
                // FillFooting reads cboContractor.Text and cboFootingType.SelectedItem, so it must
                // run after both are set above.
                this.FillFooting(used);

                // 候補は顧客データベースから。
                this.FillList(cboCustomer, m_Rbf.GetCustomerList(KanaRows[0]));
                this.FillList(cboContractor, m_Rbf.GetContractorList(KanaRows[0]));
                // Branches come from the stored customer name, not from the combo text.
                this.FillList(cboBranch, m_Rbf.GetBranchList(m_CustomerCompany));
            }
            catch (Exception ex)
            {
                // An exception skips the rest of the filling, and the form still opens with
                // whatever was filled.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                this.AddHandler();
            }
        }

        /// <summary>
        /// Casts to decimal, then clamps into Minimum and Maximum, because setting Value outside
        /// that range throws.
        /// </summary>
        private static void SetValue(NumericUpDown nud, float value)
        {
            decimal v = (decimal)value;
            if (v < nud.Minimum) v = nud.Minimum;
            if (v > nud.Maximum) v = nud.Maximum;
            nud.Value = v;
        }

        /// <summary>コンボの候補を入れ替える。入力中の文字は残す。</summary>
        private void FillList(ComboBox cbo, List<string> list)
        {
            // The text is saved and restored so that a typed or loaded name survives the
            // replacement of the items.
            string text = cbo.Text;
            cbo.Items.Clear();
            cbo.Items.AddRange(list.ToArray());
            cbo.Text = text;
        }

        /// <summary>
        /// 使用する基礎断面の候補を、物件フォルダの基礎断面と、元請・基礎種別の基礎断面フォルダの
        /// 基礎断面から作る。checkedNames の名前にチェックを付ける。
        /// </summary>
        private void FillFooting(List<string> checkedNames)
        {
            // Job-folder files go in first, then names from the footing folder; a duplicate name
            // is skipped, so the job-folder entry keeps its place. m_Sources still maps every
            // folder name. Example: the job folder has A and the footing folder has A and B: the
            // list shows A, B and m_Sources holds A and B.
            clbFooting.Items.Clear();
            m_Sources.Clear();
            foreach (string file in m_FootingFiles)
            {
                string name = Rbf.GetFileNameWithoutExt(file);
                if (clbFooting.Items.Contains(name) == false) clbFooting.Items.Add(name, checkedNames.Contains(name));
            }
            // A null SelectedItem becomes an empty string here, as does a contractor combo holding
            // only spaces.
            string folder = m_Rbf.GetFootingFolder(cboContractor.Text.Trim(), Convert.ToString(cboFootingType.SelectedItem));
            foreach (string name in m_Rbf.GetTemplateList(folder))
            {
                // The source path is built by plain concatenation with a backslash and the
                // ".Footing.xml" suffix.
                m_Sources[name] = folder + @"\" + name + ".Footing.xml";
                if (clbFooting.Items.Contains(name) == false) clbFooting.Items.Add(name, checkedNames.Contains(name));
            }
        }

        /// <summary>
        /// Names come back in list order, which OK keeps in FootingList.
        /// </summary>
        private List<string> CheckedFooting()
        {
            List<string> names = new List<string>();
            foreach (object item in clbFooting.CheckedItems) names.Add(item.ToString());
            return names;
        }

        private void cboCustomerKana_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.FillList(cboCustomer, m_Rbf.GetCustomerList(cboCustomerKana.SelectedItem.ToString()));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void cboContractorKana_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.FillList(cboContractor, m_Rbf.GetContractorList(cboContractorKana.SelectedItem.ToString()));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Runs on both SelectedIndexChanged and Leave, so a customer name typed rather than picked
        /// also refreshes the branch list.
        /// </summary>
        private void cboCustomer_Changed(object sender, EventArgs e)
        {
            try
            {
                // 支店は選んだ顧客のもの。
                this.FillList(cboBranch, m_Rbf.GetBranchList(cboCustomer.Text.Trim()));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The list is rebuilt with checks kept by name. A checked name missing from both the job
        /// files and the new footing folder disappears, and OK will not see it.
        /// </summary>
        private void Footing_Changed(object sender, EventArgs e)
        {
            try
            {
                // 元請か基礎種別が変わると基礎断面フォルダが変わる。
                this.FillFooting(this.CheckedFooting());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Validation comes first; on an error only the ErrorProvider mark is set, nothing is
        /// stored, and the form stays open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                err.Clear();
                string title = txtJobTitle.Text.Trim();
                // 物件名は保存するファイルの名前にもなる。
                string msg = Rbf.IsValidString(title);
                // An empty title replaces whatever IsValidString returned; an empty msg means the
                // title is accepted.
                if (title == string.Empty) msg = "物件名を入力して下さい。";
                if (msg != string.Empty)
                {
                    err.SetError(txtJobTitle, msg);
                    return;
                }

                // The order date keeps only its date, while the delivery date keeps the time its
                // picker shows as HH:mm.
                m_OrderDate = dtpOrderDate.Value.Date;
                m_OrderNumber = txtOrderNumber.Text.Trim();
                m_Company = txtCompany.Text.Trim();
                m_Staff = txtStaff.Text.Trim();
                m_JobTitle = title;
                m_CustomerCompany = cboCustomer.Text.Trim();
                m_CustomerBranch = cboBranch.Text.Trim();
                m_ContractorCompany = cboContractor.Text.Trim();
                m_BuilderCompany = txtBuilderCompany.Text.Trim();
                m_DeliveryPoint = txtDeliveryPoint.Text.Trim();
                m_DeliveryDate = dtpDeliveryDate.Value;
                // Unlike the other text fields, the memo is stored untrimmed.
                m_Memo = txtMemo.Text;
                m_DrawingArea = new SizeF((float)nudAreaX.Value, (float)nudAreaY.Value);
                m_GridPitch = (float)nudGridPitch.Value;
                m_FootingType = Convert.ToString(cboFootingType.SelectedItem);
                m_FootingTopLevel = (float)nudFootingTopLevel.Value;
                m_SettingFile = Convert.ToString(cboSettingFile.SelectedItem);

                // 使用する基礎断面：基礎断面フォルダにあるものは物件フォルダに集め（新しい時だけ写される）、
                // FootingFiles は物件フォルダでのパス（新しいものは読まれた時の物件フォルダで）。物件フォルダにだけあるものはそのまま残す。
                List<string> names = this.CheckedFooting();
                List<string> files = new List<string>();
                m_CollectedFooting = new Hashtable();
                // Example: A and B are checked. A is in m_FootingFiles as C:\job\A.Footing.xml and
                // in m_Sources; B is only in m_Sources. CollectedFooting maps both sources to
                // A.Footing.xml and B.Footing.xml, and m_FootingFiles becomes C:\job\A.Footing.xml
                // and B.Footing.xml.
                foreach (string name in names)
                {
                    string source;
                    // A source file that does not exist is not collected, but its name is still
                    // listed in the files below.
                    if (m_Sources.TryGetValue(name, out source) && File.Exists(source))
                        m_CollectedFooting[source] = name + ".Footing.xml";
                    // Array.Find returns null when no job file has this name, which selects the
                    // bare file name.
                    string file = Array.Find(m_FootingFiles, f => Rbf.GetFileNameWithoutExt(f) == name);
                    files.Add(file ?? name + ".Footing.xml");
                }
                m_FootingFiles = files.ToArray();
                m_FootingList = string.Join(",", names.ToArray());

                // Reached only after every field is stored. An exception above shows a warning,
                // keeps the form open and leaves Cancel true.
                m_Cancel = false;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Called once, from Load's finally; a second call would attach every handler twice. OK and
        /// Cancel are also wired here, so they respond only after Load.
        /// </summary>
        private void AddHandler()
        {
            cboCustomerKana.SelectedIndexChanged += new System.EventHandler(this.cboCustomerKana_SelectedIndexChanged);
            cboContractorKana.SelectedIndexChanged += new System.EventHandler(this.cboContractorKana_SelectedIndexChanged);
            cboCustomer.SelectedIndexChanged += new System.EventHandler(this.cboCustomer_Changed);
            cboCustomer.Leave += new System.EventHandler(this.cboCustomer_Changed);
            cboContractor.SelectedIndexChanged += new System.EventHandler(this.Footing_Changed);
            cboContractor.Leave += new System.EventHandler(this.Footing_Changed);
            cboFootingType.SelectedIndexChanged += new System.EventHandler(this.Footing_Changed);
            btnOk.Click += new System.EventHandler(this.btnOk_Click);
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>見出しを付けて欄を置く。</summary>
        private void AddRow(string caption, Control ctl, int x, int y, int width)
        {
            Label lbl = new Label();
            lbl.AutoSize = true;
            lbl.Location = new Point(x, y + 3);
            lbl.Text = caption;
            ctl.Location = new Point(x + 80, y);
            ctl.Size = new Size(width, ctl is ComboBox ? 20 : 19);
            this.Controls.Add(lbl);
            this.Controls.Add(ctl);
        }

        /// <summary>
        /// Most fields are placed and added through AddRow. cboCustomer, cboContractor and nudAreaY
        /// sit beside another field and are added separately. Only Load is wired here; the other
        /// handlers wait for AddHandler. The top-level range is -100000 to 100000, the sign set by
        /// the last element of its decimal array.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dtpOrderDate = new System.Windows.Forms.DateTimePicker();
            this.txtOrderNumber = new System.Windows.Forms.TextBox();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.txtStaff = new System.Windows.Forms.TextBox();
            this.txtJobTitle = new System.Windows.Forms.TextBox();
            this.cboCustomerKana = new System.Windows.Forms.ComboBox();
            this.cboCustomer = new System.Windows.Forms.ComboBox();
            this.cboBranch = new System.Windows.Forms.ComboBox();
            this.cboContractorKana = new System.Windows.Forms.ComboBox();
            this.cboContractor = new System.Windows.Forms.ComboBox();
            this.txtBuilderCompany = new System.Windows.Forms.TextBox();
            this.txtDeliveryPoint = new System.Windows.Forms.TextBox();
            this.dtpDeliveryDate = new System.Windows.Forms.DateTimePicker();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.nudAreaX = new System.Windows.Forms.NumericUpDown();
            this.lblAreaBy = new System.Windows.Forms.Label();
            this.nudAreaY = new System.Windows.Forms.NumericUpDown();
            this.nudGridPitch = new System.Windows.Forms.NumericUpDown();
            this.cboFootingType = new System.Windows.Forms.ComboBox();
            this.nudFootingTopLevel = new System.Windows.Forms.NumericUpDown();
            this.cboSettingFile = new System.Windows.Forms.ComboBox();
            this.clbFooting = new System.Windows.Forms.CheckedListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.nudAreaX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAreaY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGridPitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFootingTopLevel)).BeginInit();
            this.SuspendLayout();

            this.dtpOrderDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpOrderDate.Name = "dtpOrderDate";
            this.txtOrderNumber.Name = "txtOrderNumber";
            this.txtCompany.Name = "txtCompany";
            this.txtStaff.Name = "txtStaff";
            this.txtJobTitle.Name = "txtJobTitle";
            this.cboCustomerKana.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCustomerKana.Name = "cboCustomerKana";
            this.cboCustomer.Name = "cboCustomer";
            this.cboBranch.Name = "cboBranch";
            this.cboContractorKana.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboContractorKana.Name = "cboContractorKana";
            this.cboContractor.Name = "cboContractor";
            this.txtBuilderCompany.Name = "txtBuilderCompany";
            this.txtDeliveryPoint.Name = "txtDeliveryPoint";
            this.dtpDeliveryDate.CustomFormat = "yyyy/MM/dd HH:mm";
            this.dtpDeliveryDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDeliveryDate.Name = "dtpDeliveryDate";
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.nudAreaX.Increment = new decimal(new int[] { 455, 0, 0, 0 });
            this.nudAreaX.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.nudAreaX.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudAreaX.Name = "nudAreaX";
            this.lblAreaBy.AutoSize = true;
            this.lblAreaBy.Location = new System.Drawing.Point(516, 13);
            this.lblAreaBy.Name = "lblAreaBy";
            this.lblAreaBy.Text = "×";
            this.nudAreaY.Increment = new decimal(new int[] { 455, 0, 0, 0 });
            this.nudAreaY.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.nudAreaY.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudAreaY.Name = "nudAreaY";
            this.nudGridPitch.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nudGridPitch.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudGridPitch.Name = "nudGridPitch";
            this.cboFootingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFootingType.Name = "cboFootingType";
            this.nudFootingTopLevel.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nudFootingTopLevel.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.nudFootingTopLevel.Name = "nudFootingTopLevel";
            this.cboSettingFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSettingFile.Name = "cboSettingFile";
            this.clbFooting.CheckOnClick = true;
            this.clbFooting.IntegralHeight = false;
            this.clbFooting.Name = "clbFooting";
            this.btnOk.Location = new System.Drawing.Point(555, 335);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point(620, 335);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.err.ContainerControl = this;

            this.AddRow("受注日", this.dtpOrderDate, 10, 10, 110);
            this.AddRow("受注番号", this.txtOrderNumber, 10, 35, 200);
            this.AddRow("作成会社", this.txtCompany, 10, 60, 200);
            this.AddRow("担当者", this.txtStaff, 10, 85, 200);
            this.AddRow("物件名", this.txtJobTitle, 10, 110, 200);
            this.AddRow("顧客", this.cboCustomerKana, 10, 135, 60);
            this.cboCustomer.Location = new System.Drawing.Point(155, 135);
            this.cboCustomer.Size = new System.Drawing.Size(135, 20);
            this.AddRow("支店", this.cboBranch, 10, 160, 200);
            this.AddRow("元請", this.cboContractorKana, 10, 185, 60);
            this.cboContractor.Location = new System.Drawing.Point(155, 185);
            this.cboContractor.Size = new System.Drawing.Size(135, 20);
            this.AddRow("施工業者", this.txtBuilderCompany, 10, 210, 200);
            this.AddRow("納入場所", this.txtDeliveryPoint, 10, 235, 200);
            this.AddRow("納入日", this.dtpDeliveryDate, 10, 260, 140);
            this.AddRow("備考", this.txtMemo, 10, 285, 200);
            this.txtMemo.Height = 45;
            this.AddRow("描画ｴﾘｱ", this.nudAreaX, 350, 10, 80);
            this.nudAreaY.Location = new System.Drawing.Point(534, 10);
            this.nudAreaY.Size = new System.Drawing.Size(80, 19);
            this.AddRow("基本ｸﾞﾘｯﾄﾞ", this.nudGridPitch, 350, 35, 80);
            this.AddRow("基礎種別", this.cboFootingType, 350, 60, 110);
            this.AddRow("基礎天端", this.nudFootingTopLevel, 350, 85, 80);
            this.AddRow("設定ﾌｧｲﾙ", this.cboSettingFile, 350, 110, 200);
            this.AddRow("基礎断面", this.clbFooting, 350, 135, 250);
            this.clbFooting.Height = 190;

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(690, 370);
            this.Controls.Add(this.cboCustomer);
            this.Controls.Add(this.cboContractor);
            this.Controls.Add(this.lblAreaBy);
            this.Controls.Add(this.nudAreaY);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudAreaX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAreaY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGridPitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFootingTopLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
