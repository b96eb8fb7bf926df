using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RebarFactory;
using SYRALIO;
using Xunit;

namespace RebarFactory.Tests
{
    /// <summary>
    /// frmPrint (出図 &gt; 割付図 / 製品図) opened as frmDesigner opens it, on a small saved job: one
    /// beam unit "A-1" of type "A" (0,0)–(0,3000) with its section file A.Footing.xml, one joint
    /// point "1" on BeamJoint, one slab area with bars both ways and four grid lines.
    /// </summary>
    public class FrmPrintTests
    {
        private const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;

        private static T Get<T>(object o, string field) { return (T)typeof(frmPrint).GetField(field, Priv).GetValue(o); }

        private static object Call(frmPrint f, string method, params object[] args) { return typeof(frmPrint).GetMethod(method, Priv).Invoke(f, args); }

        private static LineObject Line(float x1, float y1, float x2, float y2, string layer, string name = "")
        {
            return new LineObject(new PointF(x1, y1), new PointF(x2, y2), name, Color.Black, 1f, DashStyle.Solid, layer);
        }

        /// <summary>Writes the job (section file and job.rbf) and opens frmPrint as mnuConstructionDrawing/ProductsDrawing do.</summary>
        private static frmPrint Open(bool isProducts)
        {
            string folder = Path.Combine(Path.GetTempPath(), "frmPrint_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);

            DrawingPanel sec = new DrawingPanel();
            sec.JobInfo.Set("PartsType", "立上り");
            foreach (var (y, layer) in new[] { (-50f, "UpperMainBar"), (-550f, "LowerMainBar") })
            {
                PointObject bar = new PointObject(new PointF(0f, y), "", PointShapeEnum.Circle, new SizeF(13f, 13f), Color.Black, 1f, DashStyle.Solid, layer);
                bar.Info["Diameter"] = "D13";
                sec.Points.Add(bar);
            }
            // The stirrup steps up by a diagonal to its right end at 250; a base bar lies below it.
            foreach (LineObject lo in new[] { Line(0, -30, 0, -580, "Stirrup"), Line(0, -580, 150, -580, "Stirrup"), Line(200, -500, 250, -500, "Stirrup"),
                Line(150, -580, 200, -500, "Stirrup"), Line(0, -600, 150, -600, "BaseBar") })
            { lo.Info["Diameter"] = "D10"; sec.Lines.Add(lo); }
            sec.Save(Rbf.GetFootingFile(folder, "A"));

            DrawingPanel dp = new DrawingPanel();
            dp.BaseLines.Add(Line(0, -500, 0, 3500, "BaseLine", "X1"));
            dp.BaseLines.Add(Line(2000, -500, 2000, 3500, "BaseLine", "X2"));
            dp.BaseLines.Add(Line(-500, 0, 2500, 0, "BaseLine", "Y1"));
            dp.BaseLines.Add(Line(-500, 3000, 2500, 3000, "BaseLine", "Y2"));
            LineObject unit = Line(0, 0, 0, 3000, "Beam", "A-1");
            unit.Tag = "A";
            foreach (var (key, value) in new[] { ("FootingTopLevel", "400"), ("LeftClearance", "0"), ("RightClearance", "0"), ("Pitch", "200"), ("StartPosition", "50"), ("MaxRemain", "100") })
                unit.Info[key] = value;
            dp.Lines.Add(unit);
            PointObject joint = new PointObject(new PointF(0f, 1500f), "1", PointShapeEnum.Circle, new SizeF(50f, 50f), Color.Red, 1f, DashStyle.Solid, "BeamJoint");
            joint.Info["JointParts"] = "D13-1000,2";
            dp.Points.Add(joint);
            // Both directions: an upper mat of two rows (D10D13; left end L曲げ) over a lower one bent at its right end only.
            RectangleObject slab = new RectangleObject(new PointF(100f, 2900f), new SizeF(1000f, 1000f), "S1", Color.Black, 1f, DashStyle.Solid, "SlabArea");
            foreach (var (d, dir) in new[] { ("H", "Horizontal"), ("V", "Vertical") })
                foreach (var (key, value) in new[] { (dir + "Bars", "10I-970,5"), (dir + "BarList", "10I-970$13I-970%13L-150x970"), (dir + "BarSum", "10I-970×5$13I-970×5%13L-150x970×5"),
                    (d + "Pitch", "200"), (d + "LeftShape", "L曲げ"), (d + "LowerPitch", "250"), (d + "LowerLeftShape", "ｽﾄﾚｰﾄ"), (d + "LowerRightShape", "L曲げ") })
                    slab.Info[key] = value;
            dp.Rectangles.Add(slab);
            string plan = Path.Combine(folder, "job.rbf");
            dp.SaveZip(plan);

            // The shipped files the program copies from its start-up folder on first use (the test
            // host's start-up folder is not the program's), then what frmDesigner reads at start-up.
            Rbf rbf = new Rbf();
            Directory.CreateDirectory(rbf.AppDataFolder);
            foreach (string f in new[] { "Frame.xml", "BaseInfo.xml", "Palette.xml", "Parameter.xml" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(rbf.AppDataFolder, f), true);
            rbf.CopyBaseInfo();
            rbf.ReadPalette();
            rbf.ReadParameter();
            rbf.CurrentJobFolder = folder;

            // A message box from frmPrint's catch blocks would block the test; close it and fail instead.
            string message = null;
            var guard = new System.Windows.Forms.Timer { Interval = 200 };
            guard.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name.Contains("MessageBox"))
                    {
                        message = f.GetType().GetField("msgbox_text", Priv)?.GetValue(f) as string ?? f.Text;
                        f.Close();
                        return;
                    }
            };
            guard.Start();
            frmPrint form = new frmPrint(rbf, dp, plan, isProducts, false);
            form.Show();
            Application.DoEvents();
            guard.Stop();
            Assert.Null(message);
            return form;
        }

        private static TabControl Tab(frmPrint f) { return (TabControl)f.Controls["tab"]; }

        private static List<DrawingPanel> Panels(TabPage tp) { return tp.Controls.OfType<DrawingPanel>().ToList(); }

        private static string Kind(DrawingPanel dp) { return dp.JobInfo.ContainsKey("ObjectKind") ? dp.JobInfo["ObjectKind"].ToString() : ""; }

        private static string Title(DrawingPanel dp) { return dp.JobInfo.ContainsKey("Title") ? dp.JobInfo["Title"].ToString() : ""; }

        /// <summary>Answers the next frmText / frmValue dialog with the given text and OK.</summary>
        private static System.Windows.Forms.Timer Answer(string text)
        {
            var t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is frmText || f is frmValue)
                    {
                        t.Stop();
                        TextBox box = f.Controls.OfType<TextBox>().First(b => b.Name == "txtText" || b.Name == "txtValue");
                        box.Text = text;
                        f.Controls.OfType<Button>().First(b => b.Name == "btnOk").PerformClick();
                        return;
                    }
            };
            t.Start();
            return t;
        }

        [Fact]
        public void LayoutDrawingBuildsOneSheetPerPartWithItsPanels()
        {
            using (frmPrint form = Open(false))
            {
                TabControl tab = Tab(form);
                Assert.Equal(new[] { "ユニット(立上り)", "継手筋(立上り)", "スラブ(横筋)", "スラブ(縦筋)" }, tab.TabPages.Cast<TabPage>().Select(p => p.Text));

                // Drawing area unset → A3 plan scale 1/40.
                DrawingPanel plan = Panels(tab.TabPages[0]).Single(p => Kind(p) == "割付図");
                Assert.Equal("ユニット(立上り)割付図  S=1/40", Title(plan));
                Assert.Single(plan.Polygons);
                Assert.Contains(plan.Strings.Cast<StringObject>(), s => s.Text == "A-1");
                Assert.Contains(Panels(tab.TabPages[0]), p => Kind(p) == "断面図" && Title(p) == "A");

                // The joint sheet: grey units, the joint mark with its number, and the parts table of point 1.
                List<DrawingPanel> joint = Panels(tab.TabPages[1]);
                Assert.Single(joint.Single(p => Kind(p) == "割付図").Points);
                Assert.Contains(joint, p => Kind(p) == "数量表" && Title(p) == "1 × 1箇所");
                Assert.Contains(Panels(tab.TabPages[2]), p => Kind(p) == "数量表" && Title(p) == "H1 数量表(予備を含む)");

                // Slab rows both ways: the upper mat's two rows 上 at its pitch, the lower row 下 at the lower pitch,
                // and the lower bar's one bend at its far end (HLowerRightShape), where the bar before it ends.
                foreach (TabPage tp in tab.TabPages.Cast<TabPage>().Skip(2))
                {
                    DrawingPanel slabs = Panels(tp).Single(p => Kind(p) == "割付図");
                    Assert.Equal(new[] { "上：10I-970×5 @200", "上：13I-970×5 @200", "下：13L-150x970×5 @250" }, slabs.Strings.Cast<StringObject>().Select(s => s.Text).Where(t => t.Contains("：")));
                    List<LineObject> bars = slabs.Lines.Cast<LineObject>().ToList();
                    Assert.Equal(bars[bars.Count - 2].End, bars.Last().Start);
                }

                // Title block read from Frame.xml for A3.
                Assert.NotEmpty(Get<List<LineObject>>(form, "m_FrameLine"));
                Assert.Contains(Get<List<StringObject>>(form, "m_FrameText"), s => s.Text == "1/40");
            }
        }

        [Fact]
        public void ProductDrawingBuildsASheetPerUnitType()
        {
            using (frmPrint form = Open(true))
            {
                TabControl tab = Tab(form);
                Assert.Equal("A", Assert.Single(tab.TabPages.Cast<TabPage>()).Text);
                var kinds = Panels(tab.TabPages[0]).Select(Kind).ToList();
                foreach (string k in new[] { "凡例", "断面図", "展開図", "数量表", "切断リスト" }) Assert.Contains(k, kinds);
                // The job's path has the separators of this system; the unit's section is found beside it.
                foreach (string k in new[] { "数量表", "切断リスト" })
                    Assert.True(Panels(tab.TabPages[0]).Single(p => Kind(p) == k).Tables.Cast<TableObject>().Single().NofRow > 1);
                Assert.Contains(Get<List<StringObject>>(form, "m_FrameText"), s => s.Text == "1/10");

                // The section's dimensions measure what they read, and the bottom chain reaches the stirrup's right end.
                var dims = Panels(tab.TabPages[0]).Single(p => Kind(p) == "断面図").Dimensions.Cast<DimensionObject>().ToList();
                Assert.All(dims, d => Assert.Equal(d.Text, d.Value.ToString()));
                Assert.Contains(dims, d => d.Layout == DimLayoutEnum.HorizontalMirror && d.Point2.X == 250f);

                // The unit's DXF product drawing, on the job and unit type AddUnitList reads: the ﾍﾞｰｽ数 16 stands
                // in its own column (lines at 114.5 and 126.5), the STP数 16 in the one before it.
                Drawing dxf = new Drawing();
                new UnifiedUnit(Get<Rbf>(form, "m_Rbf"), dxf, new[] { Get<string>(form, "m_PlanFileName") }, "A").DrawProducts();
                var row = dxf.Entities.Where(t => t.Text == "16" && t.Points[0].Y == 81f).Select(t => t.Points[0].X).OrderBy(x => x).ToList();
                Assert.Equal(2, row.Count);
                Assert.InRange(row[0], 102.5f, 114.5f);
                Assert.InRange(row[1], 114.5f, 126.5f);
            }
        }

        [Fact]
        public void SavedLayoutOpensWithTheSamePagesAndPanels()
        {
            using (frmPrint form = Open(false))
            {
                TabControl tab = Tab(form);
                var before = tab.TabPages.Cast<TabPage>().Select(p => p.Text + ":" + string.Join("|",
                    Panels(p).Select(d => Kind(d) + "@" + d.JobInfo["Location"]).OrderBy(x => x))).ToList();
                string file = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".rbp");

                Call(form, "SaveData", file);
                Call(form, "OpenLayout", file);

                var after = tab.TabPages.Cast<TabPage>().Select(p => p.Text + ":" + string.Join("|",
                    Panels(p).Select(d => Kind(d) + "@" + d.JobInfo["Location"]).OrderBy(x => x))).ToList();
                Assert.Equal(before, after);
                Assert.Equal(4, Get<List<Layout>>(form, "m_Layouts").Count);
                Assert.EndsWith(Path.GetFileNameWithoutExtension(file), form.Text);
            }
        }

        [Fact] // No printer here: the page handler draws on an A3 bitmap at 96 dpi.
        public void PrintingDrawsTheSheetOnThePage()
        {
            using (frmPrint form = Open(false))
            using (Bitmap page = new Bitmap(1587, 1123))
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                Rectangle bounds = new Rectangle(0, 0, 1654, 1169); // A3 landscape in 1/100 inch
                var e = new PrintPageEventArgs(g, bounds, bounds, new PageSettings());
                Call(form, "pd_PrintPage", Get<PrintDocument>(form, "pd"), e);

                Assert.False(e.HasMorePages);
                // The frame's outer line at 10 mm and the title strip line at 270 mm (3.78 px/mm).
                Assert.Contains(Enumerable.Range(34, 8), y => page.GetPixel(800, y).GetBrightness() < 0.5f);
                Assert.Contains(Enumerable.Range(1016, 8), y => page.GetPixel(800, y).GetBrightness() < 0.5f);
                int dark = 0;
                for (int x = 45; x < 1180; x += 3)
                    for (int y = 45; y < 1010; y += 3)
                        if (page.GetPixel(x, y).GetBrightness() < 0.5f) dark++;
                Assert.True(dark > 100, "dark pixels inside the frame: " + dark);
            }
        }

        [Fact]
        public void EditTextModeChangesThePickedString()
        {
            using (frmPrint form = Open(false))
            {
                DrawingPanel plan = Panels(Tab(form).TabPages[0]).Single(p => Kind(p) == "割付図");
                int i = plan.Strings.FindIndex(s => s.Text == "A-1");
                typeof(frmPrint).GetField("m_ContextPanel", Priv).SetValue(form, plan);
                Call(form, "ctmEditText_Click", form, EventArgs.Empty);
                Assert.Equal(ModeEnum.EDIT_TEXT, plan.Mode);

                using (Answer("A-1改"))
                    Call(form, "dp_StringSelected", plan, new ObjectSelectedEventArgs(i));
                Assert.Equal("A-1改", plan.Strings[i].Text);
            }
        }

        [Fact] // The panel menu's 寸法線>追加, two clicks on the panel, the value from the dialog
        public void AddDimensionTakesTwoClicksAndTheEnteredText()
        {
            using (frmPrint form = Open(false))
            {
                DrawingPanel plan = Panels(Tab(form).TabPages[0]).Single(p => Kind(p) == "割付図");
                int n = plan.Dimensions.Count;
                typeof(frmPrint).GetField("m_ContextPanel", Priv).SetValue(form, plan);
                Call(form, "ctmAddDimension_Click", form, EventArgs.Empty);

                // Two clicks in the empty top-left corner of the plan, 100 px apart.
                MethodInfo down = typeof(Control).GetMethod("OnMouseDown", Priv);
                MethodInfo up = typeof(Control).GetMethod("OnMouseUp", Priv);
                foreach (Point px in new[] { new Point(20, 20), new Point(120, 24) })
                {
                    var e = new MouseEventArgs(MouseButtons.Left, 1, px.X, px.Y, 0);
                    using (px.X == 120 ? Answer("寸法A") : null)
                    {
                        down.Invoke(plan, new object[] { e });
                        up.Invoke(plan, new object[] { e });
                    }
                }

                Assert.Equal(n + 1, plan.Dimensions.Count);
                Assert.Equal("寸法A", ((DimensionObject)plan.Dimensions[n]).Text);
            }
        }

        [Fact] // the panel menu's scale changes the panel's drawing scale and its title
        public void ScaleChangeRetitlesThePanel()
        {
            using (frmPrint form = Open(false))
            {
                DrawingPanel plan = Panels(Tab(form).TabPages[0]).Single(p => Kind(p) == "割付図");
                typeof(frmPrint).GetField("m_ContextPanel", Priv).SetValue(form, plan);
                ToolStripComboBox tcb = Get<ToolStripComboBox>(form, "tcbScale");
                tcb.SelectedItem = "1/100";

                Assert.Equal(100f, plan.DrawingScale);
                Assert.Equal("ユニット(立上り)割付図  S=1/100", Title(plan));
                Assert.Contains(plan.Strings.Cast<StringObject>(), s => s.Tag == "Title" && s.Text.EndsWith("S=1/100"));
            }
        }
    }
}
