/*
 * Each test drives one of frmConfig, frmTable, frmCustomer and frmLicenseKey the way a user would.
 * It looks up the form's controls by name, fills them, presses btnOk, and then reads back through
 * Rbf what the form wrote. Every test works in its own temporary folder. Config_Ok_WritesConfigXml
 * also writes Config.xml under Rbf.AppDataFolder and puts back or deletes the previous file
 * afterwards. The AppData collection, together with the assembly-wide setting, keeps these tests
 * from running alongside others that use the same settings folder.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RebarFactory;
using Xunit;

namespace RebarFactory.Tests
{
    /// <summary>
    /// The settings dialogs of the File and Help menus, driven as a user would: fill the fields,
    /// press OK, then read back through Rbf what the program reads.
    /// </summary>
    [Collection("AppData")]
    public class SettingsDialogsTests
    {
        private static string Shipped(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        private static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rbf_dlg_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static T Find<T>(Form f, string name) where T : Control
        {
            // Searches nested containers too. The [0] index throws when no control has the name,
            // and the cast throws when the control is of another type.
            return (T)f.Controls.Find(name, true)[0];
        }

        private static void Ok(Form f)
        {
            // PerformClick runs the button's own Click handler, so validation and saving go
            // through the same path as a user's press.
            Find<Button>(f, "btnOk").PerformClick();
        }

        /// <summary>Fills frmConfig with valid settings; the table folder already holds a setting file.</summary>
        private static frmConfig Config(Rbf rbf, string root)
        {
            // All three folders exist and the table folder holds a setting file, so a test only
            // fails the fields it breaks on purpose.
            foreach (string sub in new[] { "job", "template", "table" }) Directory.CreateDirectory(Path.Combine(root, sub));
            File.Copy(Shipped("Default.Setting.xml"), Path.Combine(root, "table", "Default.Setting.xml"));
            frmConfig f = new frmConfig(rbf);
            f.Show();
            Find<TextBox>(f, "txtCompanyName").Text = "山田鉄筋";
            // Full-width digits and dash, which the save test expects back as half-width.
            Find<TextBox>(f, "txtCompanyPhone").Text = "０６－１２３４";
            Find<TextBox>(f, "txtCompanyUrl").Text = "https://yamada.example.jp";
            Find<TextBox>(f, "txtUserName").Text = "山田";
            Find<TextBox>(f, "txtJobFolder").Text = Path.Combine(root, "job");
            Find<TextBox>(f, "txtTemplateFolder").Text = Path.Combine(root, "template");
            Find<TextBox>(f, "txtTableFolder").Text = Path.Combine(root, "table");
            Find<TextBox>(f, "txtDb").Text = Path.Combine(root, "Customer.xml");
            return f;
        }

        [Fact]
        public void Config_RefusesEmptyUserBadUrlAndMissingFolder_WithoutWriting()
        {
            Rbf rbf = new Rbf();
            string root = TempFolder();
            frmConfig f = Config(rbf, root);
            // A name of only whitespace, a URL without a scheme and a table folder that was never
            // created are each meant to be refused.
            Find<TextBox>(f, "txtUserName").Text = " ";
            Find<TextBox>(f, "txtCompanyUrl").Text = "yamada.example.jp";
            Find<TextBox>(f, "txtTableFolder").Text = Path.Combine(root, "gone");
            Ok(f);

            // The form's ErrorProvider is a private field, so it is read by reflection from this
            // instance.
            ErrorProvider err = (ErrorProvider)typeof(frmConfig).GetField("err", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
            // Cancel stays true and the form stays shown, so OK did not close it.
            Assert.True(f.Cancel);
            Assert.True(f.Visible);
            Assert.NotEqual("", err.GetError(Find<TextBox>(f, "txtUserName")));
            Assert.NotEqual("", err.GetError(Find<TextBox>(f, "txtCompanyUrl")));
            Assert.NotEqual("", err.GetError(Find<TextBox>(f, "txtTableFolder")));
            // The job folder is still valid and carries no error, which shows that errors are set
            // per field.
            Assert.Equal("", err.GetError(Find<TextBox>(f, "txtJobFolder")));
            // Nothing reaches Rbf until every field is valid.
            Assert.Equal("", rbf.UserName);
            f.Close();
            Directory.Delete(root, true);
        }

        [Fact]
        public void Config_Ok_WritesConfigXml()
        {
            Rbf rbf = new Rbf();
            string file = rbf.AppDataFolder + @"\Config.xml";
            // The user's Config.xml, if any, is kept in memory so the finally block can restore it
            // byte for byte.
            byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
            string root = TempFolder();
            try
            {
                Directory.CreateDirectory(rbf.AppDataFolder);
                frmConfig f = Config(rbf, root);
                Ok(f);
                Assert.False(f.Cancel);

                // A second Rbf reads from disk, so the values must really have been written and
                // not only held by the first Rbf.
                Rbf read = new Rbf();
                read.ReadConfig();
                Assert.Equal("山田鉄筋", read.CompanyName);
                // The phone number is stored in half-width characters.
                Assert.Equal("06-1234", read.CompanyPhone);
                Assert.Equal("山田", read.UserName);
                Assert.Equal(Path.Combine(root, "table"), read.TableFolder);
                Assert.Equal(Path.Combine(root, "Customer.xml"), read.Db);
            }
            finally
            {
                if (saved != null) File.WriteAllBytes(file, saved);
                else File.Delete(file);
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void SlabTable_EditedAndSaved_IsReadBackWithItsSchema()
        {
            string table = TempFolder();
            string setting = Path.Combine(table, "Default.Setting.xml");
            File.Copy(Shipped("Default.Setting.xml"), setting);
            Rbf rbf = new Rbf();
            rbf.TableFolder = table;
            rbf.SettingFile = "Default";
            // The number of block parts is taken before the edit, so the same count afterwards
            // shows that the other tables survived the save.
            int blockParts = rbf.GetBlockPartsList(setting).Count;

            frmTable f = new frmTable(rbf, TableTypeEnum.Slab);
            f.Show();
            // The grid is bound to a DataView, so the edit goes into the data directly and EndEdit
            // commits it before OK.
            DataView dv = (DataView)Find<DataGridView>(f, "dgv").DataSource;
            dv[0]["F_Bar1"] = "@150";
            dv[0].EndEdit();
            Ok(f);

            Assert.False(f.Cancel);
            DataTable slab = rbf.GetSlabTable(setting);
            Assert.Equal("@150", slab.Rows[0]["F_Bar1"]);
            // The inline schema is written back, so the span stays a number, and the other tables
            // of the setting file are kept.
            Assert.Equal(typeof(float), slab.Columns["F_Span"].DataType);
            Assert.Equal(blockParts, rbf.GetBlockPartsList(setting).Count);
            Directory.Delete(table, true);
        }

        [Fact]
        public void Customer_Added_IsListedUnderItsKanaRow()
        {
            string folder = TempFolder();
            Rbf rbf = new Rbf();
            rbf.Db = Path.Combine(folder, "Customer.xml");
            File.Copy(Shipped("Customer.xml"), rbf.Db);

            frmCustomer f = new frmCustomer(rbf);
            f.Show();
            // The new row goes into the table the grid shows (Mono's grid cannot take an AddNew
            // from outside while its own new row is pending).
            DataTable customers = ((DataView)Find<DataGridView>(f, "dgvCustomer").DataSource).Table;
            DataRow row = customers.NewRow();
            // A full-width code, which the final lookup expects back as half-width "001".
            row["F_Code"] = "００１";
            row["F_Name"] = "加藤鉄筋";
            // Half-width kana is widened on saving, so the カ row finds it.
            row["F_Kana"] = "ｶﾄｳﾃｯｷﾝ";
            customers.Rows.Add(row);
            Ok(f);

            Assert.False(f.Cancel);
            // The customer is listed under カ行 and under no other row such as ア行.
            Assert.Equal(new[] { "加藤鉄筋" }, rbf.GetCustomerList("カ行"));
            Assert.Empty(rbf.GetCustomerList("ア行"));
            // A new customer is shown in the job-information lists by default.
            Assert.Equal(new[] { "加藤鉄筋" }, rbf.CustomerList);
            Assert.Equal("001", rbf.GetCustomerCode("加藤鉄筋"));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LicenseKey_IsRefusedByTheStandIn_AndNothingChanges()
        {
            // The static expiration date is recorded before the dialog runs, so both the form's
            // value and the static can be compared with it afterwards.
            DateTime expiration = Rbf.ExpirationDate;
            frmLicenseKey f = new frmLicenseKey();
            f.Launched = true;
            f.SerialCode = "RBFSTD-0001";
            f.Show();
            Find<TextBox>(f, "txtLicenseKey").Text = "ABCD-EFGH-IJKL";
            Ok(f);

            // A refused key leaves Cancel set, keeps both expiration dates and Launched unchanged,
            // and shows the failure message in lblResult.
            Assert.True(f.Cancel);
            Assert.Equal(expiration, f.ExpirationDate);
            Assert.Equal(expiration, Rbf.ExpirationDate);
            Assert.True(f.Launched);
            Assert.Contains("ﾗｲｾﾝｽｷｰは登録されませんでした", Find<Label>(f, "lblResult").Text);
            f.Close();
        }
    }
}
