/*
 * Checks the rules behind the Rbf and UnitObject API: footing file names, bar weights and shapes,
 * customer lookups, the config round trip and the lengths and counts a unit builds from a shipped
 * template. Three tests touch real files. The database test writes its own temporary copy of
 * Customer.xml and deletes it afterwards. The config test saves the user's Config.xml first and
 * restores it afterwards. The unit test points BaseInfoFileName at the shipped copy and sets it
 * back.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using RebarFactory;
using SYRALIO;
using Xunit;

namespace RebarFactory.Tests
{
    /// <summary>
    /// Rules the model rests on: footing file names, bar weights and shapes, the customer database,
    /// the config file and the lengths a unit computes from a shipped section template.
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// Tests load Customer.xml, BaseInfo.xml and the L template through this, so those files
        /// must be copied next to the test assembly.
        /// </summary>
        private static string Shipped(string name)
        {
            // The test runner shadow-copies the assembly, so the output folder is the domain's base.
            return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, name);
        }

        /// <summary>
        /// "A-12_H" loses both "_H" and "-12", while "F-1_2" keeps "-1" and loses only "_2". Names
        /// with no such tail, like "B-X" and "STA", come back whole.
        /// </summary>
        [Theory]
        [InlineData("A-12_H", "A")]
        [InlineData("A-12_H2", "A")]
        [InlineData("B-X", "B-X")]
        [InlineData("F-1_2", "F-1")]
        [InlineData("C_2", "C")]
        [InlineData("STA", "STA")]
        public void GetFootingFile_DropsMarkAndNumericTail(string name, string expected)
        {
            // The folder and the reduced name are joined with a backslash and given the
            // ".Footing.xml" suffix, so "job" and "C_2" give job\C.Footing.xml.
            Assert.Equal(@"job\" + expected + ".Footing.xml", Rbf.GetFootingFile("job", name));
        }

        /// <summary>
        /// Only the per-code totals have to match when the final flag changes, not how the entries
        /// are split or ordered inside the string.
        /// </summary>
        [Fact]
        public void GetSlabBars_SumCountsAsManyBarsAsTheList()
        {
            // Four bars across with equal ends: one diameter, and two alternating ones.
            foreach (string diameter in new[] { "D13", "D10D13" })
                Assert.Equal(Totals(Rbf.GetSlabBars("13L1000", "13S2000", "13L1000", diameter, 7, 3, 1, false)),
                             Totals(Rbf.GetSlabBars("13L1000", "13S2000", "13L1000", diameter, 7, 3, 1, true)));
        }

        /// <summary>
        /// The input is parsed as "code,count" entries separated by '|'. For example,
        /// "D13,2|D13,2|" gives "D13=4".
        /// </summary>
        private static string Totals(string bars)
        {
            // GroupBy keeps codes in the order they first appear, so two equal results also need
            // their codes first listed in the same order.
            return string.Join(" ", bars.Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries)
                .GroupBy(b => b.Split(',')[0]).Select(g => g.Key + "=" + g.Sum(b => int.Parse(b.Split(',')[1]))));
        }

        [Fact]
        public void BarWeightAndShape_KnowOnlyTheirOwnCodes()
        {
            // The lookup is case sensitive. An unknown code yields 0 instead of throwing.
            Assert.Equal(0.995f, Rbf.GetBarWeight("D13"));
            Assert.Equal(0f, Rbf.GetBarWeight("d13"));
            Assert.Equal(PointShapeEnum.CircleQuarter, Rbf.GetBarShape("〇＋／"));
            // U+25CB is not the ideographic zero U+3007 the table uses, so it falls to the default.
            Assert.Equal(PointShapeEnum.Rectangle, Rbf.GetBarShape("○", PointShapeEnum.Rectangle));
            // Turning a shape into its string and back must give the same characters.
            Assert.Equal("◎＋×", Rbf.GetBarShapeString(Rbf.GetBarShape("◎＋×")));
        }

        [Fact]
        public void CustomerDatabase_FiltersByKanaRowAndShowFlag()
        {
            // A GUID in the name keeps concurrent runs from sharing a file.
            string db = Path.Combine(Path.GetTempPath(), "rbf_db_" + System.Guid.NewGuid().ToString("N") + ".xml");
            using (DataSet ds = new DataSet())
            {
                // Reading the shipped file first supplies the table schema, so the positional
                // Rows.Add values must follow its column order.
                ds.ReadXml(Shipped("Customer.xml"));
                ds.Tables["M01_Customer"].Rows.Add("002", "加藤鉄筋", "カトウテッキン", true);
                ds.Tables["M01_Customer"].Rows.Add("001", "安藤建設", "アンドウケンセツ", true);
                ds.Tables["M01_Customer"].Rows.Add("003", "後藤工業", "ゴトウコウギョウ", false);
                ds.Tables["M02_Branch"].Rows.Add("20", "大阪支店", "002");
                ds.Tables["M02_Branch"].Rows.Add("10", "本店", "002");
                ds.Tables["M03_Contractor"].Rows.Add("001", "佐藤組", "サトウグミ", true);
                // The line break in this name is expected to be gone from the returned list.
                ds.Tables["M03_Contractor"].Rows.Add("002", "鈴木\r\n工務店", "スズキコウムテン", false);
                ds.Tables["M03_Contractor"].Rows.Add("003", "田中建設", "タナカケンセツ", true);
                // Writing the schema keeps column types, such as the boolean show flag, when Rbf
                // reads the file back.
                ds.WriteXml(db, XmlWriteMode.WriteSchema);
            }
            try
            {
                Rbf rbf = new Rbf();
                rbf.Db = db;
                // The カ row takes the voiced ゴ too, and a kana filter ignores the show flag.
                Assert.Equal(new[] { "加藤鉄筋", "後藤工業" }, rbf.GetCustomerList("カ行"));
                Assert.Equal(new[] { "安藤建設", "加藤鉄筋", "後藤工業" }, rbf.GetCustomerList("全て"));
                // SetCustomerList honours the show flag, unlike GetCustomerList("全て") above, which
                // still returned 後藤工業.
                rbf.SetCustomerList();
                Assert.Equal(new[] { "安藤建設", "加藤鉄筋" }, rbf.CustomerList);
                Assert.Equal(new[] { "佐藤組", "鈴木工務店" }, rbf.GetContractorList("サ行"));
                Assert.Equal(new[] { "本店", "大阪支店" }, rbf.GetBranchList("加藤鉄筋"));
                // A database path that doesn't exist gives an empty list rather than an exception.
                rbf.Db = db + ".missing";
                Assert.Empty(rbf.GetContractorList("全て"));
            }
            finally
            {
                File.Delete(db);
            }
        }

        [Fact]
        public void WriteConfig_ThenReadConfig_RestoresSettings()
        {
            Rbf rbf = new Rbf();
            // Config.xml lives in the user's real AppDataFolder, so its bytes are saved here and
            // written back in the finally block.
            string file = rbf.AppDataFolder + @"\Config.xml";
            byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
            // GetTempFileName creates the file, so this recent entry exists, while the ".gone" one
            // never does.
            string recent = Path.GetTempFileName();
            try
            {
                Directory.CreateDirectory(rbf.AppDataFolder);
                rbf.CompanyName = "山田鉄筋";
                rbf.UserName = "山田";
                rbf.Db = @"C:\Rbf\Customer.xml";
                rbf.RecentFiles.Add(recent);
                rbf.RecentFiles.Add(recent + ".gone");
                // Changing one slot in each per-unit array checks that the round trip keeps each
                // value at its index.
                rbf.UnitLayout[5] = false;
                rbf.UnitStart[1] = "北から割付";
                rbf.UnitLengthMax[2] = 4550f;
                rbf.WriteConfig();

                // A second instance reads the settings back, so the assertions depend on the file
                // rather than on rbf's fields.
                Rbf read = new Rbf();
                read.ReadConfig();
                Assert.Equal("山田鉄筋", read.CompanyName);
                Assert.Equal("山田", read.UserName);
                Assert.Equal(@"C:\Rbf\Customer.xml", read.Db);
                // A recent file that no longer exists is dropped on reading.
                Assert.Equal(new[] { recent }, read.RecentFiles);
                Assert.False(read.UnitLayout[5]);
                Assert.Equal("北から割付", read.UnitStart[1]);
                Assert.Equal(4550f, read.UnitLengthMax[2]);
            }
            finally
            {
                if (saved != null) File.WriteAllBytes(file, saved);
                else File.Delete(file);
                File.Delete(recent);
            }
        }

        [Fact]
        public void UnitObject_LoadsLTemplate_AndCountsStirrupsAndCutLengths()
        {
            Rbf rbf = new Rbf();
            string baseInfo = rbf.BaseInfoFileName;
            // The shipped BaseInfo fixes the bend allowance the stirrup length depends on, and the
            // finally block restores the previous name.
            rbf.BaseInfoFileName = Shipped("BaseInfo.xml");
            try
            {
                LineObject unit = new LineObject(new PointF(0, 0), new PointF(3000, 0));
                unit.Layer = LayerEnum.Beam.ToString();
                unit.Name = "L-1";
                unit.Info.Set("Pitch", "200");
                unit.Info.Set("StartPosition", "50");
                unit.Info.Set("MaxRemain", "100");
                unit.Info.Set("LeftClearance", "50");
                unit.Info.Set("RightClearance", "50");
                using (UnitObject uo = new UnitObject(rbf, unit, Shipped(@"Template\L.Footing.xml")))
                {
                    // 3000 - 50 - 50 = 2900; (2900 - 100) / 200 + 1 = 15 stirrups, 50 left over.
                    Assert.Equal("一体型", uo.PartsType);
                    Assert.Equal(2900f, uo.Length);
                    Assert.Equal(15, uo.NofStirrups);
                    Assert.Equal(50f, uo.Remain);
                    Assert.Equal(0, uo.NofBaseBars);
                    // The L stirrup is 650 + 180 drawn, less the 19 bend allowance of D10 in BaseInfo.
                    DataRow[] stirrup = uo.PartsTable.Select("F_Name = 'スターラップ'");
                    Assert.Equal(811f, System.Convert.ToSingle(stirrup[0]["F_Length"]));
                    Assert.Equal(15, System.Convert.ToInt32(stirrup[0]["F_Quantity"]));
                    DataRow[] upper = uo.PartsTable.Select("F_Name = '主筋（上）'");
                    Assert.Equal("D13", upper[0]["F_Parts"]);
                    // The upper main bar runs the full 2900 between the clearances, with no bend
                    // allowance taken off.
                    Assert.Equal(2900f, System.Convert.ToSingle(upper[0]["F_Length"]));
                }
            }
            finally
            {
                rbf.BaseInfoFileName = baseInfo;
            }
        }
    }
}
