/*
 * Edits the program settings held by an Rbf object. Load copies each Rbf value into its text box.
 * The browse buttons fill the folder and database boxes through shared dialogs. OK runs Check,
 * writes the trimmed values back into Rbf, calls WriteConfig and then gives the table folder a
 * default setting file if it has none. The button handlers are attached at the end of Load, not in
 * InitializeComponent, and callers read Cancel after the dialog closes to learn whether the
 * settings were saved.
 */
namespace RebarFactory
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// 初期設定画面。会社情報、作図者、各フォルダ、顧客データベースを設定し、OK で Config.xml に書き込む。
    /// </summary>
    public class frmConfig : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox grpCompany;
        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.TextBox txtCompanyName;
        private System.Windows.Forms.Label lblCompanyAddress;
        private System.Windows.Forms.TextBox txtCompanyAddress;
        private System.Windows.Forms.Label lblCompanyPhone;
        private System.Windows.Forms.TextBox txtCompanyPhone;
        private System.Windows.Forms.Label lblCompanyUrl;
        private System.Windows.Forms.TextBox txtCompanyUrl;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.GroupBox grpFolder;
        private System.Windows.Forms.Label lblJobFolder;
        private System.Windows.Forms.TextBox txtJobFolder;
        private System.Windows.Forms.Button btnJobFolder;
        private System.Windows.Forms.Label lblTemplateFolder;
        private System.Windows.Forms.TextBox txtTemplateFolder;
        private System.Windows.Forms.Button btnTemplateFolder;
        private System.Windows.Forms.Label lblTableFolder;
        private System.Windows.Forms.TextBox txtTableFolder;
        private System.Windows.Forms.Button btnTableFolder;
        private System.Windows.Forms.Label lblDb;
        private System.Windows.Forms.TextBox txtDb;
        private System.Windows.Forms.Button btnDb;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.FolderBrowserDialog fbd;
        private System.Windows.Forms.OpenFileDialog ofd;
        private System.Windows.Forms.ErrorProvider err;
        /// <summary>
        /// Settings object supplied by the caller; OK assigns into it before WriteConfig, so its
        /// values have already changed if WriteConfig or the later copy throws.
        /// </summary>
        private Rbf m_Rbf = null;
        private bool m_Cancel = true;
        private System.ComponentModel.IContainer components = null;

        public frmConfig(Rbf rbf)
        {
            InitializeComponent();
            m_Rbf = rbf;
        }

        /// <summary>
        /// Stays true unless OK is pressed and the settings were written.
        /// </summary>
        public bool Cancel
        {
            get { return m_Cancel; }
        }

        private void frmConfig_Load(object sender, EventArgs e)
        {
            try
            {
                Text = Application.ProductName + "：初期設定";
                txtCompanyName.Text = m_Rbf.CompanyName;
                txtCompanyAddress.Text = m_Rbf.CompanyAddress;
                txtCompanyPhone.Text = m_Rbf.CompanyPhone;
                txtCompanyUrl.Text = m_Rbf.CompanyUrl;
                txtUserName.Text = m_Rbf.UserName;
                txtJobFolder.Text = m_Rbf.JobFolder;
                txtTemplateFolder.Text = m_Rbf.TemplateFolder;
                txtTableFolder.Text = m_Rbf.TableFolder;
                txtDb.Text = m_Rbf.Db;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Runs in finally so the buttons are wired even when reading a value from m_Rbf
                // threw and some boxes stayed empty.
                this.AddHandler();
            }
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            // Any sender other than the template or table button, including the job folder button,
            // edits the job folder box.
            TextBox txt = txtJobFolder;
            if (sender == btnTemplateFolder) txt = txtTemplateFolder;
            else if (sender == btnTableFolder) txt = txtTableFolder;
            // The dialog starts at the box's path only when that folder exists; otherwise it keeps
            // the SelectedPath left from its last use.
            if (Directory.Exists(txt.Text)) fbd.SelectedPath = txt.Text;
            if (fbd.ShowDialog() == DialogResult.OK) txt.Text = fbd.SelectedPath;
        }

        private void btnDb_Click(object sender, EventArgs e)
        {
            // A file that does not exist yet may be named; the customer dialog creates it.
            ofd.CheckFileExists = false;
            ofd.Filter = "ﾃﾞｰﾀﾍﾞｰｽ (*.xml)|*.xml|全てのﾌｧｲﾙ (*.*)|*.*";
            // Only an existing file resets the start folder and name; a typed path to a file not
            // yet created leaves the dialog where it was last.
            if (File.Exists(txtDb.Text))
            {
                ofd.InitialDirectory = Path.GetDirectoryName(txtDb.Text);
                ofd.FileName = Path.GetFileName(txtDb.Text);
            }
            if (ofd.ShowDialog() == DialogResult.OK) txtDb.Text = ofd.FileName;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Check flags every bad field before returning false, so nothing is written and
                // the form stays open for correction.
                if (this.Check() == false) return;

                m_Rbf.CompanyName = txtCompanyName.Text.Trim();
                m_Rbf.CompanyAddress = txtCompanyAddress.Text.Trim();
                // The phone is stored after the same ConvertToNarrow call that Check validated, so
                // the saved text is the text that passed.
                m_Rbf.CompanyPhone = Rbf.ConvertToNarrow(txtCompanyPhone.Text.Trim());
                m_Rbf.CompanyUrl = txtCompanyUrl.Text.Trim();
                m_Rbf.UserName = txtUserName.Text.Trim();
                m_Rbf.JobFolder = txtJobFolder.Text.Trim();
                m_Rbf.TemplateFolder = txtTemplateFolder.Text.Trim();
                m_Rbf.TableFolder = txtTableFolder.Text.Trim();
                m_Rbf.Db = txtDb.Text.Trim();
                m_Rbf.WriteConfig();

                // 設定ファイルの無いテーブルフォルダには既定の設定ファイルを置く（物件情報で選択する）。
                if (Directory.GetFiles(m_Rbf.TableFolder, "*.Setting.xml").Length == 0)
                {
                    // Default.Setting.xml itself matches the *.Setting.xml pattern, so this branch
                    // runs only when that target is absent, and File.Copy without overwrite does
                    // not collide with it. If the copy throws, the config is already written but
                    // Cancel stays true and the form stays open.
                    m_Rbf.CopyDefaultSetting();
                    File.Copy(m_Rbf.DefaultSettingFileName, Path.Combine(m_Rbf.TableFolder, "Default.Setting.xml"));
                }

                // Cancel turns false only here, after the write and any copy have succeeded.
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
        /// 入力を検査し、不備のある欄にエラーを表示する。不備が無ければ true。
        /// </summary>
        private bool Check()
        {
            // Clears marks from the previous attempt; every test below runs even after an earlier
            // failure, so all bad fields are shown at once.
            err.Clear();
            bool ok = true;
            if (txtCompanyName.Text.Trim() == string.Empty)
            {
                err.SetError(txtCompanyName, "会社名を入力して下さい。");
                ok = false;
            }
            string phone = Rbf.ConvertToNarrow(txtCompanyPhone.Text.Trim());
            // An empty phone or URL passes; only non-empty text is tested.
            if (phone != string.Empty && Rbf.IsAllHankaku(phone) == false)
            {
                err.SetError(txtCompanyPhone, "電話番号は半角で入力して下さい。");
                ok = false;
            }
            string url = txtCompanyUrl.Text.Trim();
            if (url != string.Empty && Rbf.IsValidUrl(url) == false)
            {
                err.SetError(txtCompanyUrl, "URLが正しくありません。");
                ok = false;
            }
            if (txtUserName.Text.Trim() == string.Empty)
            {
                err.SetError(txtUserName, "作図者を入力して下さい。");
                ok = false;
            }
            // All three folders are required and must already exist; the trimmed text is tested,
            // matching what btnOk_Click stores.
            TextBox[] folders = { txtJobFolder, txtTemplateFolder, txtTableFolder };
            foreach (TextBox txt in folders)
            {
                if (Directory.Exists(txt.Text.Trim()) == false)
                {
                    err.SetError(txt, "ﾌｫﾙﾀﾞが見つかりません。");
                    ok = false;
                }
            }
            string db = txtDb.Text.Trim();
            // An empty path passes. Otherwise the path is made absolute against the current
            // directory, and its parent folder must exist while the file may be missing. For a
            // root such as C:\ GetDirectoryName returns null, Directory.Exists(null) is false, and
            // the field is flagged.
            if (db != string.Empty && Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(db))) == false)
            {
                err.SetError(txtDb, "ﾃﾞｰﾀﾍﾞｰｽのﾌｫﾙﾀﾞが見つかりません。");
                ok = false;
            }
            return ok;
        }

        private void AddHandler()
        {
            btnJobFolder.Click += new System.EventHandler(this.btnFolder_Click);
            btnTemplateFolder.Click += new System.EventHandler(this.btnFolder_Click);
            btnTableFolder.Click += new System.EventHandler(this.btnFolder_Click);
            btnDb.Click += new System.EventHandler(this.btnDb_Click);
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

        /// <summary>
        /// Lays out a label, text box and optional browse button with the box top at y. Without a
        /// button the box is 310 wide and ends at 420 inside the 460-wide group. With one it is 280
        /// wide and ends at 390, and the button sits at 408. The label is 3 pixels lower and the
        /// button 1 pixel higher than the box.
        /// </summary>
        private static void SetRow(System.Windows.Forms.Control parent, System.Windows.Forms.Label lbl, string caption,
            System.Windows.Forms.TextBox txt, string name, System.Windows.Forms.Button btn, int y)
        {
            lbl.AutoSize = true;
            lbl.Location = new System.Drawing.Point(10, y + 3);
            lbl.Text = caption;
            txt.Location = new System.Drawing.Point(110, y);
            txt.Name = name;
            txt.Size = new System.Drawing.Size(btn == null ? 310 : 280, 19);
            parent.Controls.Add(lbl);
            parent.Controls.Add(txt);
            if (btn != null)
            {
                btn.Location = new System.Drawing.Point(408, y - 1);
                // The button name is the text box name with its first three characters replaced by
                // btn, for example txtJobFolder gives btnJobFolder; the name needs at least three
                // characters.
                btn.Name = "btn" + name.Substring(3);
                btn.Size = new System.Drawing.Size(45, 21);
                btn.Text = "参照";
                btn.UseVisualStyleBackColor = true;
                parent.Controls.Add(btn);
            }
        }

        /// <summary>
        /// Rows sit 25 pixels apart from y 20 in each group. Only Load is wired here; the button
        /// clicks are attached in AddHandler. AcceptButton and CancelButton make Enter and Esc
        /// click OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpCompany = new System.Windows.Forms.GroupBox();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.lblCompanyAddress = new System.Windows.Forms.Label();
            this.txtCompanyAddress = new System.Windows.Forms.TextBox();
            this.lblCompanyPhone = new System.Windows.Forms.Label();
            this.txtCompanyPhone = new System.Windows.Forms.TextBox();
            this.lblCompanyUrl = new System.Windows.Forms.Label();
            this.txtCompanyUrl = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.grpFolder = new System.Windows.Forms.GroupBox();
            this.lblJobFolder = new System.Windows.Forms.Label();
            this.txtJobFolder = new System.Windows.Forms.TextBox();
            this.btnJobFolder = new System.Windows.Forms.Button();
            this.lblTemplateFolder = new System.Windows.Forms.Label();
            this.txtTemplateFolder = new System.Windows.Forms.TextBox();
            this.btnTemplateFolder = new System.Windows.Forms.Button();
            this.lblTableFolder = new System.Windows.Forms.Label();
            this.txtTableFolder = new System.Windows.Forms.TextBox();
            this.btnTableFolder = new System.Windows.Forms.Button();
            this.lblDb = new System.Windows.Forms.Label();
            this.txtDb = new System.Windows.Forms.TextBox();
            this.btnDb = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.fbd = new System.Windows.Forms.FolderBrowserDialog();
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.grpCompany.SuspendLayout();
            this.grpFolder.SuspendLayout();
            this.SuspendLayout();

            this.grpCompany.Location = new System.Drawing.Point(10, 5);
            this.grpCompany.Name = "grpCompany";
            this.grpCompany.Size = new System.Drawing.Size(460, 150);
            this.grpCompany.Text = "会社情報";
            SetRow(this.grpCompany, this.lblCompanyName, "会社名", this.txtCompanyName, "txtCompanyName", null, 20);
            SetRow(this.grpCompany, this.lblCompanyAddress, "住所", this.txtCompanyAddress, "txtCompanyAddress", null, 45);
            SetRow(this.grpCompany, this.lblCompanyPhone, "電話番号", this.txtCompanyPhone, "txtCompanyPhone", null, 70);
            SetRow(this.grpCompany, this.lblCompanyUrl, "URL", this.txtCompanyUrl, "txtCompanyUrl", null, 95);
            SetRow(this.grpCompany, this.lblUserName, "作図者", this.txtUserName, "txtUserName", null, 120);

            this.grpFolder.Location = new System.Drawing.Point(10, 160);
            this.grpFolder.Name = "grpFolder";
            this.grpFolder.Size = new System.Drawing.Size(460, 125);
            this.grpFolder.Text = "フォルダ・データベース";
            SetRow(this.grpFolder, this.lblJobFolder, "物件ﾌｫﾙﾀﾞ", this.txtJobFolder, "txtJobFolder", this.btnJobFolder, 20);
            SetRow(this.grpFolder, this.lblTemplateFolder, "ﾃﾝﾌﾟﾚｰﾄﾌｫﾙﾀﾞ", this.txtTemplateFolder, "txtTemplateFolder", this.btnTemplateFolder, 45);
            SetRow(this.grpFolder, this.lblTableFolder, "ﾃｰﾌﾞﾙﾌｫﾙﾀﾞ", this.txtTableFolder, "txtTableFolder", this.btnTableFolder, 70);
            SetRow(this.grpFolder, this.lblDb, "顧客ﾃﾞｰﾀﾍﾞｰｽ", this.txtDb, "txtDb", this.btnDb, 95);

            this.btnOk.Location = new System.Drawing.Point(345, 295);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(60, 25);
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point(410, 295);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.err.ContainerControl = this;

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(480, 330);
            this.Controls.Add(this.grpCompany);
            this.Controls.Add(this.grpFolder);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfig";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmConfig_Load);
            this.grpCompany.ResumeLayout(false);
            this.grpCompany.PerformLayout();
            this.grpFolder.ResumeLayout(false);
            this.grpFolder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
