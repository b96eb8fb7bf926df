/*
 * Tests that drive the edit dialogs without a user. Each test creates a form, sets its properties,
 * shows it modeless and writes values straight into private controls, which it finds by
 * reflection. It then presses a button with PerformClick and checks the properties the dialog
 * exposes. Tests whose button opens a modal dialog or a message box start a WinForms timer first,
 * because that timer still ticks inside the modal loop and can close the inner form. The summary
 * test writes small XML files to a temp folder and checks the totals table the form binds to its
 * grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RebarFactory;
using SYRALIO;
using Xunit;

namespace RebarFactory.Tests
{
    /// <summary>
    /// The rules of the small edit dialogs: what OK reads back from the controls, and that
    /// anything but OK leaves Cancel true. Each dialog is shown modeless and its buttons are
    /// pressed with PerformClick.
    /// </summary>
    public class EditDialogsTests
    {
        /// <summary>
        /// Reads a private instance field from the form's runtime type by name. A misspelled name
        /// makes GetField return null, and the test then fails with a NullReferenceException
        /// instead of an assertion.
        /// </summary>
        private static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// PerformClick raises Click only when the button can be selected, so every caller shows
        /// the form before clicking.
        /// </summary>
        private static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        private static void Type(Form form, string textBox, string text)
        {
            Get<TextBox>(form, textBox).Text = text;
        }

        [Fact]
        public void Message_CancelStaysTrueUnlessOkPressed()
        {
            // The first block presses Cancel with the cancel button made visible; the second
            // presses OK on a fresh form.
            using (frmMessage f = new frmMessage())
            {
                f.ShowCancelButton = true;
                f.Show();
                Click(f, "btnCancel");
                Assert.True(f.Cancel);
            }
            using (frmMessage f = new frmMessage())
            {
                f.Show();
                Click(f, "btnOk");
                Assert.False(f.Cancel);
            }
        }

        [Fact]
        public void Distance_OkReadsTheBoxes_DisabledBoxKeepsItsValue()
        {
            // With XEnabled false, X is expected to stay at its default of 0 after OK, while Y
            // takes the typed -910.5 and not the 455 set before Show.
            using (frmDistance f = new frmDistance())
            {
                f.XEnabled = false;
                f.Y = 455f;
                f.Show();
                Type(f, "txtY", "-910.5");
                Click(f, "btnOk");
                Assert.False(f.Cancel);
                Assert.Equal(0f, f.X);
                Assert.Equal(-910.5f, f.Y);
            }
            using (frmDistance f = new frmDistance())
            {
                // X is set to 100, then 300 is typed and Cancel pressed, so X must still read 100.
                f.X = 100f;
                f.Show();
                Type(f, "txtX", "300");
                Click(f, "btnCancel");
                Assert.True(f.Cancel);
                Assert.Equal(100f, f.X);
            }
        }

        [Fact]
        public void Text_OkReadsTextAndAngle_ConstructorValueIsTheAngle()
        {
            // The constructor argument 30 is expected to come back as DrawingAngle before anything
            // is typed.
            using (frmText f = new frmText(30f))
            {
                Assert.Equal(30f, f.DrawingAngle);
                f.DrawingText = "X1";
                f.Show();
                Type(f, "txtText", "通り芯");
                Type(f, "txtAngle", "90");
                Click(f, "btnOk");
                Assert.Equal("通り芯", f.DrawingText);
                Assert.Equal(90f, f.DrawingAngle);
                Assert.NotNull(f.DrawingFont);
            }
        }

        [Fact]
        public void BaseLine_MovesACopyAlongItsAxis()
        {
            // A vertical line at x = 1000. Typing position 1910 should move both ends to x = 1910
            // and leave Sy at -400.
            LineObject vertical = new LineObject(new PointF(1000f, -400f), new PointF(1000f, 9000f));
            vertical.Name = "X1";
            using (frmBaseLine f = new frmBaseLine())
            {
                f.BaseLine = vertical;
                f.Show();
                Type(f, "txtName", "X2");
                Type(f, "txtPosition", "1910");
                Click(f, "btnOk");
                LineObject moved = f.BaseLine;
                Assert.Equal("X2", moved.Name);
                Assert.Equal(1910f, moved.Sx);
                Assert.Equal(1910f, moved.Ex);
                Assert.Equal(-400f, moved.Sy);
                // The line passed in keeps x = 1000 and the name X1, so the BaseLine the dialog
                // returns is a separate object.
                Assert.Equal(1000f, vertical.Sx);
                Assert.Equal("X1", vertical.Name);
            }
        }

        [Fact]
        public void Bar_OkReadsDiameterAndLength()
        {
            using (frmBar f = new frmBar())
            {
                f.Diameter = "D16";
                f.Show();
                // Setting SelectedItem changes D16 to D13 through the combo box, and Diameter must
                // follow the combo after OK.
                Get<ComboBox>(f, "cboDiameter").SelectedItem = "D13";
                Type(f, "txtLength", "1250");
                Click(f, "btnOk");
                Assert.Equal("D13", f.Diameter);
                Assert.Equal(1250f, f.Length);
            }
        }

        [Fact]
        public void DrawingArea_OpensWithTheEditorDefault_OkReadsTheBoxes()
        {
            using (frmDrawingArea f = new frmDrawingArea())
            {
                f.Show();
                // The width box is expected to hold 800 as soon as the form is shown. Only the
                // height and DeltaX are typed, so Area becomes 800 x 600.
                Assert.Equal("800", Get<TextBox>(f, "txtWidth").Text);
                Type(f, "txtHeight", "600");
                Type(f, "txtDeltaX", "-150");
                Click(f, "btnOk");
                Assert.Equal(new SizeF(800f, 600f), f.Area);
                Assert.Equal(-150f, f.DeltaX);
            }
        }

        [Fact]
        public void Value_CancelKeepsTheOldValue()
        {
            using (frmValue f = new frmValue())
            {
                // 1820 is typed, but after Cancel Value must still be the 910 set before Show.
                f.Value = "910";
                f.Show();
                Type(f, "txtValue", "1820");
                Click(f, "btnCancel");
                Assert.True(f.Cancel);
                Assert.Equal("910", f.Value);
            }
        }

        [Fact]
        public void Lock_ReadsCheckedObjectsAndTheLockTypes()
        {
            // The form is built with true. The test then unchecks two of its listed objects by
            // text, so IndexOf depends on the items' exact strings.
            using (frmLock f = new frmLock(true))
            {
                f.Show();
                CheckedListBox clb = Get<CheckedListBox>(f, "clbObject");
                clb.SetItemChecked(clb.Items.IndexOf("補強筋"), false);
                clb.SetItemChecked(clb.Items.IndexOf("複合部材"), false);
                Get<RadioButton>(f, "rdoUnitOutside").Checked = true;
                Get<RadioButton>(f, "rdoJointInside").Checked = true;
                Click(f, "btnOk");
                // The three objects left checked must come back in list order, and the two radio
                // buttons set the two lock-type strings.
                Assert.Equal(new[] { "ユニット", "継手筋", "スラブ筋" }, f.ObjectList);
                Assert.Equal("外周", f.UnitLockType);
                Assert.Equal("内部", f.JointLockType);
            }
        }

        [Fact]
        public void LayoutUnit_OpensWithRbfValues_OkStoresThemBack()
        {
            Rbf rbf = new Rbf();
            // Index 3 of UnitMethod and UnitLengthMax is expected to surface as BaseVAssign and
            // BaseVMax. Index 3 of the cboMethod array must also show it when the form opens.
            rbf.UnitMethod[3] = "均等割付";
            rbf.UnitLengthMax[3] = 2730f;
            using (frmLayoutUnit f = new frmLayoutUnit(rbf))
            {
                f.Show();
                Assert.Equal("均等割付", Get<ComboBox[]>(f, "cboMethod")[3].Text);
                // Per the assertions below, the horizontal-direction combo feeds BeamHDirection
                // and UnitStart[4], chkLayout[4] feeds LayoutIntegratedHorizontal and
                // UnitLayout[4], and txtMin[0] feeds BeamHMin and UnitLengthMin[0].
                Get<ComboBox>(f, "cboHDirection").SelectedItem = "東から割付";
                Get<CheckBox[]>(f, "chkLayout")[4].Checked = false;
                Get<TextBox[]>(f, "txtMin")[0].Text = "910";
                Click(f, "btnOk");
                Assert.Equal("東から割付", f.BeamHDirection);
                Assert.Equal("南から割付", f.BeamVDirection);
                Assert.Equal("均等割付", f.BaseVAssign);
                Assert.Equal(2730f, f.BaseVMax);
                Assert.Equal(910f, f.BeamHMin);
                Assert.False(f.LayoutIntegratedHorizontal);
                Assert.True(f.LayoutIntegratedVertical);
            }
            // These checks run after the form is disposed, on the Rbf passed to the constructor,
            // so OK must have written the values back into it.
            Assert.Equal("東から割付", rbf.UnitStart[4]);
            Assert.Equal(910f, rbf.UnitLengthMin[0]);
            Assert.False(rbf.UnitLayout[4]);
        }

        [Fact]
        public void SlabArea_EachCopyLinkNamesItsOwnDirections_AndAnAreaWithNoAssignmentUpdates()
        {
            // A slab area whose Tag is SlabTypeEnum.Both and whose Info holds no HAssign or
            // VAssign entry.
            RectangleObject slab = new RectangleObject(new PointF(0f, 1000f), new SizeF(1000f, 1000f), "", Color.Green, 1f, System.Drawing.Drawing2D.DashStyle.Solid, "SlabArea");
            slab.Tag = SlabTypeEnum.Both.ToString();
            var prompts = new System.Collections.Generic.List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            using (frmSlabArea f = new frmSlabArea(new Rbf(), null, new DrawingPanel()))
            {
                // The prompt is read and cancelled.
                timer.Tick += (s, e) =>
                {
                    // Every 100 ms the tick finds open forms whose type name contains MessageBox,
                    // records their private msgbox_text field and closes them. Closing a prompt
                    // this way counts as a cancel, so neither copy is carried out.
                    foreach (Form m in Application.OpenForms.Cast<Form>().Where(m => m.GetType().Name.Contains("MessageBox")).ToList())
                    { prompts.Add((string)m.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m)); m.Close(); }
                };
                timer.Start();
                f.Object = slab;
                f.Show();
                // The protected Control.OnClick is invoked by reflection on each link, which
                // raises the link's Click event. Vertical goes first, so the prompts arrive in
                // that order.
                foreach (string link in new[] { "lnkCopyToVertical", "lnkCopyToHorizontal" })
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<LinkLabel>(f, link), new object[] { EventArgs.Empty });
                // The area has no HAssign/VAssign: the default assignment and its end shapes are loaded.
                Click(f, "btnUpdate");
            }
            // After the update the slab's Info holds the default VAssign and the default left-end
            // shape for the horizontal bars.
            Assert.Equal("MaxLength", slab.Info["VAssign"]);
            Assert.Equal("L曲げ", slab.Info["HLeftShape"]);
            // One prompt per link, in click order, with the two directions swapped between them.
            Assert.Equal(new[] { "東西方向割付ﾊﾟﾗﾒｰﾀを南北方向にｺﾋﾟｰします。\nよろしいですか？", "南北方向割付ﾊﾟﾗﾒｰﾀを東西方向にｺﾋﾟｰします。\nよろしいですか？" }, prompts);
        }

        [Fact]
        public void LayoutJoint_OkReadsBarsAndDistances()
        {
            using (frmLayoutJoint f = new frmLayoutJoint())
            {
                // MaxDistanceUsingSJ is set but never typed over, so it must come back unchanged
                // as 50. MinCrank is typed over with 1365.
                f.MaxDistanceUsingSJ = 50f;
                f.MinCrank = 910f;
                f.Show();
                Get<CheckBox>(f, "chkMidBar").Checked = false;
                Type(f, "txtMinCrank", "1365");
                Click(f, "btnOk");
                // The three bar check boxes left alone are expected to read true; only chkMidBar
                // is cleared.
                Assert.True(f.UpperMainBar && f.LowerMainBar && f.TransmitBar);
                Assert.False(f.MidBar);
                Assert.Equal(50f, f.MaxDistanceUsingSJ);
                Assert.Equal(1365f, f.MinCrank);
            }
        }

        [Fact]
        public void CrankJoint_ReplacingOneEndThroughSelectJoint()
        {
            using (frmCrankJoint f = new frmCrankJoint(500f))
            {
                // Joint strings hold parts separated by '|', and each part is a code and a count
                // separated by a comma. The left end has two parts and the right end has one.
                f.LeftJoint = "13C-200x300,2|10S-500,1";
                f.RightJoint = "13C-200x300,2";
                f.Show();
                // frmSelectJoint opens modal; a timer presses its OK once it is shown (Z-bar, picture 1).
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                // The handler returns until frmSelectJoint is open. It then stops the timer before
                // clicking, so that OK is pressed only once.
                timer.Tick += (s, e) =>
                {
                    frmSelectJoint sj = Application.OpenForms.OfType<frmSelectJoint>().FirstOrDefault();
                    if (sj == null) return;
                    timer.Stop();
                    Click(sj, "btnOk");
                };
                timer.Start();
                // This Click blocks until frmSelectJoint closes, because the dialog opens modally;
                // the timer's tick is what ends it.
                Click(f, "btnLeftReplace");
                timer.Dispose();
                Click(f, "btnOk");
                Assert.False(f.Cancel);
                // Only the 13C part of the left string is replaced. Its count and the 10S part
                // stay, and the right string is unchanged.
                Assert.Equal("13Z-300x513x300,2|10S-500,1", f.LeftJoint);
                Assert.Equal("13C-200x300,2", f.RightJoint);
                Assert.Equal(JointSymbolEnum.Z1, f.LeftCrankType);
                // The end that was not replaced takes the other end's shape.
                Assert.Equal(JointSymbolEnum.Z1, f.RightCrankType);
                // ReplacedList maps the old part code to the code chosen in frmSelectJoint.
                Assert.Equal("13Z-300x513x300", f.ReplacedList["13C-200x300"]);
            }
        }

        [Fact]
        public void GenerateBaseLines_NamesFillTheDrawingArea_OkSplitsThem()
        {
            Rbf rbf = new Rbf();
            rbf.GridPitch = 910f;
            // Height 1820 at pitch 910 gives 2 intervals, hence the three names Y0, Y1 and Y2 the
            // dialog is expected to fill in.
            rbf.DrawingArea = new SizeF(3640f, 1820f);
            using (frmGenerateBaseLines f = new frmGenerateBaseLines(rbf))
            {
                f.Show();
                Assert.Equal("Y0,Y1,Y2", Get<TextBox>(f, "txtYNames").Text);
                Type(f, "txtXPitch", "1820");
                Type(f, "txtXNames", "A,B,C");
                Click(f, "btnOk");
                Assert.Equal(1820f, f.XPitch);
                // YPitch was not typed, so it keeps the grid pitch of 910, while XPitch takes the
                // typed 1820.
                Assert.Equal(910f, f.YPitch);
                Assert.Equal(new[] { "A", "B", "C" }, f.XNameArray);
                Assert.Equal(new[] { "Y0", "Y1", "Y2" }, f.YNameArray);
            }
        }

        [Fact]
        public void Image_TwoClicksGiveTheBasePoints_AThirdStartsAgain()
        {
            // A GUID in the name keeps runs from clashing in the shared temp folder. The finally
            // block deletes the file.
            string file = Path.Combine(Path.GetTempPath(), "d6_image_" + Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap bmp = new Bitmap(1280, 960)) bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            try
            {
                using (frmImage f = new frmImage(file))
                {
                    f.Show();
                    MethodInfo click = typeof(frmImage).GetMethod("pic_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
                    Action<int, int> at = (x, y) => click.Invoke(f, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                    // For a 1280 x 960 image the dialog is expected to report a display ratio of
                    // 0.5.
                    Assert.Equal(0.5f, f.Ratio);
                    at(10, 400);
                    // One click gives only one base point, so OK stays disabled.
                    Assert.False(Get<Button>(f, "btnOk").Enabled);
                    at(600, 20);
                    // The third click starts again. The third and fourth clicks become P1 and P2,
                    // and the first pair is dropped.
                    at(20, 410);
                    at(610, 30);
                    Click(f, "btnOk");
                    Assert.False(f.Cancel);
                    Assert.Equal(new Point(20, 410), f.P1);
                    Assert.Equal(new Point(610, 30), f.P2);
                    Assert.Equal(1280, f.Image.Width);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
        /// <summary>
        /// A small drawing: two placed units of one code read from a UnitParts file, two joint
        /// points and one slab area. The overall estimate sums each kind and then the kinds.
        /// </summary>
        [Fact]
        public void Summary_TotalsOfASmallDrawing()
        {
            // A fresh folder per run holds the UnitParts and BaseInfo XML files that the summary
            // reads.
            string folder = Path.Combine(Path.GetTempPath(), "d6_summary_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string baseInfo = null;
            try
            {
                DataSet parts = new DataSet("Rbf");
                DataTable dt = parts.Tables.Add("UnitParts");
                // Every column is added untyped and so holds strings, and all values are written
                // as text.
                foreach (string c in new[] { "F_Name", "F_Parts", "F_Length", "F_Quantity" }) dt.Columns.Add(c);
                dt.Rows.Add("主筋（上）", "D13", "3000", "2");
                dt.Rows.Add("スターラップ", "D10", "1000", "10");
                parts.WriteXml(Path.Combine(folder, "P1.UnitParts.xml"));
                DataSet info = new DataSet("Rbf");
                DataTable cut = info.Tables.Add("CutLength");
                cut.Columns.Add("F_Bar");
                cut.Columns.Add("F_Length");
                // The cut-length list for D10 includes 4000, the length of the 10I-4000 slab bar
                // below.
                cut.Rows.Add("D10", "3500,4000");
                info.WriteXml(Path.Combine(folder, "BaseInfo.xml"));

                Rbf rbf = new Rbf();
                rbf.CurrentJobFolder = folder;
                // The old path is saved before it is overwritten, so the finally block can put it
                // back.
                baseInfo = rbf.BaseInfoFileName;
                rbf.BaseInfoFileName = Path.Combine(folder, "BaseInfo.xml");
                DrawingPanel dp = new DrawingPanel();
                // Two beam lines share the code F1-1, and their Dxf entry P1 points to
                // P1.UnitParts.xml, so the unit count is 2.
                for (int i = 0; i < 2; i++)
                {
                    LineObject unit = new LineObject(new PointF(0f, 1000f * i), new PointF(3000f, 1000f * i), "F1-1", Color.Blue, 1f, System.Drawing.Drawing2D.DashStyle.Solid, "Beam");
                    unit.Info.Set("Dxf", "P1");
                    dp.Lines.Add(unit);
                }
                PointObject p1 = new PointObject(new PointF(0f, 0f), "1", PointShapeEnum.Circle, new SizeF(100f, 100f), Color.Red, 1f, System.Drawing.Drawing2D.DashStyle.Solid, "BeamJoint");
                p1.Info.Set("JointParts", "13C-600x400,2");
                PointObject p2 = new PointObject(new PointF(3000f, 0f), "2", PointShapeEnum.Circle, new SizeF(100f, 100f), Color.Red, 1f, System.Drawing.Drawing2D.DashStyle.Solid, "BeamJoint");
                // Joint parts from both points are merged by code: 13C-600x400 appears with counts
                // 2 and 1, giving 3, and 10S-500 gives 3.
                p2.Info.Set("JointParts", "13C-600x400,1|10S-500,3");
                dp.Points.Add(p1);
                dp.Points.Add(p2);
                RectangleObject slab = new RectangleObject(new PointF(0f, 0f), new SizeF(3000f, 1000f), "S1", Color.Green, 1f, System.Drawing.Drawing2D.DashStyle.Solid, "SlabArea");
                // The trailing '|' leaves an empty part after 10I-4000,5, and only the one bar
                // line is expected in the table.
                slab.Info.Set("HorizontalBars", "10I-4000,5|");
                dp.Rectangles.Add(slab);

                using (frmSummary f = new frmSummary(rbf, dp, EstimateEnum.All, Path.Combine(folder, "job.rbf")))
                {
                    DataTable t = (DataTable)Get<DataGridView>(f, "dgv").DataSource;
                    Func<string, DataRow> row = name => t.Rows.Cast<DataRow>().First(r => r["F_Name"].ToString() == name);
                    // 2 x (2 x 0.995 x 3.0 + 10 x 0.56 x 1.0) = 23.14 kg for the two units.
                    Assert.Equal(2, row("F1-1")["F_Quantity"]);
                    Assert.Equal(23.14f, (float)row("F1-1")["F_SubTotal"], 3);
                    Assert.Equal(3, row("13C-600x400")["F_Quantity"]);
                    Assert.Equal("D13", row("13C-600x400")["F_Diameter"]);
                    // The length 1000 is 600 + 400, the two legs in the code.
                    Assert.Equal(1000f, row("13C-600x400")["F_Length"]);
                    // 10I-4000 matches a listed D10 cut length and is marked 定尺, while 10S-500
                    // gets an empty string.
                    Assert.Equal("定尺", row("10I-4000")["F_Raw"]);
                    Assert.Equal(string.Empty, row("10S-500")["F_Raw"]);
                    // One subtotal row per kind present: units, joints and slab bars.
                    DataRow[] subTotals = t.Select("F_Kind = '小計'");
                    Assert.Equal(3, subTotals.Length);
                    DataRow total = t.Rows[t.Rows.Count - 1];
                    Assert.Equal("合計", total["F_Kind"]);
                    // 23.14 + 3 x 0.995 + 3 x 0.28 + 5 x 2.24
                    Assert.Equal(2 + 6 + 5, total["F_Quantity"]);
                    Assert.Equal(38.165f, (float)total["F_SubTotal"], 3);
                }
                using (frmSummary f = new frmSummary(rbf, dp, EstimateEnum.UnitParts, string.Empty))
                {
                    DataTable t = (DataTable)Get<DataGridView>(f, "dgv").DataSource;
                    // With EstimateEnum.UnitParts the rows are the parts of the units, each count
                    // multiplied by the 2 placed units: 2 x 2 = 4 and 10 x 2 = 20.
                    Assert.Equal(4, t.Select("F_Name = '主筋（上）'")[0]["F_Quantity"]);
                    Assert.Equal(20, t.Select("F_Name = 'スターラップ'")[0]["F_Quantity"]);
                    Assert.Equal(23.14f, (float)t.Rows[t.Rows.Count - 1]["F_SubTotal"], 3);
                }
            }
            finally
            {
                // The path is a static of Rbf: later tests must find the settings copy again.
                if (baseInfo != null) new Rbf().BaseInfoFileName = baseInfo;
                // The recursive delete also removes the XML files written above.
                Directory.Delete(folder, true);
            }
        }
    }
}
