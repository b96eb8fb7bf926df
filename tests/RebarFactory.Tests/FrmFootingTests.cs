/*
 * Tests that open frmFooting with a fresh Rbf and drive it like a user would: private controls are
 * reached by reflection, grid cells are typed into, and mouse clicks are sent to the drawing panel
 * through its protected handlers. The Answers timer runs while a menu click or panel click is
 * blocked in a modal dialog, so it must be created before the step that opens the dialog. It
 * records every message box text and fills frmBar, frmDrawingArea and the file dialogs from its
 * public fields. Each test covers one path: save and reopen, drawing area, a polyline bar, the
 * save checks, duplicate bars, and undo after a trim.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RebarFactory;
using SYRALIO;
using Xunit;

namespace RebarFactory.Tests
{
    /// <summary>
    /// frmFooting (基礎断面 &gt; 断面作成) opened as frmDesigner opens it, driven through its menus,
    /// layer buttons, property grid and drawing panel. The modal dialogs it opens (frmBar,
    /// frmDrawingArea, the file dialogs and message boxes) are answered by a timer.
    /// </summary>
    [Collection("AppData")]
    public class FrmFootingTests
    {
        /// <summary>
        /// Reaches private instance members: frmFooting's designer fields, the message box's text
        /// field and FileDialog's inner controls.
        /// </summary>
        private const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Reads a private frmFooting field by name; a wrong name makes GetField return null and
        /// GetValue then throws, and a wrong T fails the cast.
        /// </summary>
        private static T Ctl<T>(frmFooting f, string name) { return (T)typeof(frmFooting).GetField(name, Priv).GetValue(f); }

        private static ToolStripMenuItem Menu(frmFooting f, string name) { return Ctl<ToolStripMenuItem>(f, name); }

        /// <summary>Answers the dialogs frmFooting opens while a step runs.</summary>
        private sealed class Answers : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread through any running message loop,
            /// including a modal dialog's, so it can answer dialogs that a synchronous PerformClick
            /// is waiting on.
            /// </summary>
            private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer { Interval = 100 };
            /// <summary>
            /// Text of each message box answered, in order; tests assert it is empty, holds one
            /// entry, or holds exact texts.
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            public string Diameter = "D13";
            /// <summary>
            /// Null leaves frmBar's length box as the form filled it.
            /// </summary>
            public string Length = null;
            public SizeF Area = SizeF.Empty;
            public float DeltaX = 0;
            /// <summary>
            /// Set just before the menu click that opens the dialog; FileName is the full path
            /// typed into it.
            /// </summary>
            public FileDialog File = null;
            public string FileName = null;

            public Answers()
            {
                // Answering starts as soon as the object exists, which is why each using block
                // wraps the clicks it must cover.
                m_Timer.Tick += (s, e) => Answer();
                m_Timer.Start();
            }

            private void Answer()
            {
                // ToList copies OpenForms because pressing OK closes a form and would change the
                // collection during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Visible) continue;
                    // At most one dialog is answered per tick; the return leaves any further one
                    // to the next tick.
                    if (f.GetType().Name.Contains("MessageBox"))
                    {
                        Messages.Add(f.GetType().GetField("msgbox_text", Priv).GetValue(f) as string);
                        // A box without an OK button is closed instead, so its text is still
                        // recorded.
                        Button ok = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                        if (ok != null) ok.PerformClick(); else f.Close();
                        return;
                    }
                    if (f is frmBar)
                    {
                        // Single expects exactly one ComboBox and one txtLength among the form's
                        // direct children and throws otherwise.
                        f.Controls.OfType<ComboBox>().Single().Text = Diameter;
                        if (Length != null) f.Controls.OfType<TextBox>().Single(t => t.Name == "txtLength").Text = Length;
                        f.Controls.OfType<Button>().Single(b => b.Name == "btnOk").PerformClick();
                        return;
                    }
                    if (f is frmDrawingArea)
                    {
                        // Floats print without decimals when whole, so 6000 becomes "6000", the
                        // text the drawing-area test reads back.
                        f.Controls["txtWidth"].Text = Area.Width.ToString();
                        f.Controls["txtHeight"].Text = Area.Height.ToString();
                        f.Controls["txtDeltaX"].Text = DeltaX.ToString();
                        ((Button)f.Controls["btnOk"]).PerformClick();
                        return;
                    }
                }
                // Reached only when no visible form above matched; the file dialog's button and
                // name box are read from private fields.
                if (File != null)
                {
                    Button open = (Button)typeof(FileDialog).GetField("openSaveButton", Priv).GetValue(File);
                    ComboBox name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Priv).GetValue(File);
                    // Until the button sits on a visible form the dialog is not up yet, and the
                    // next tick tries again.
                    if (open == null || open.FindForm() == null || !open.FindForm().Visible) return;
                    name.Text = FileName;
                    // Cleared before the click so the path is typed only once and later ticks
                    // leave the closed dialog alone.
                    File = null;
                    open.PerformClick();
                }
            }

            public void Dispose()
            {
                // Stopped before disposal so no tick fires after the using block; later steps need
                // a new Answers.
                m_Timer.Stop();
                m_Timer.Dispose();
            }
        }

        /// <summary>
        /// Shows the form inside its own Answers, so a message box raised while it loads is closed
        /// and recorded; DoEvents lets Load finish before the assert.
        /// </summary>
        private static frmFooting Open()
        {
            frmFooting form = new frmFooting(new Rbf());
            using (Answers a = new Answers())
            {
                form.Show();
                Application.DoEvents();
                Assert.Empty(a.Messages);
            }
            return form;
        }

        /// <summary>Types a value into the grid row of the item, as a user edits the cell.</summary>
        private static void SetItem(frmFooting f, string name, string value)
        {
            // fg is the property grid bound to rows with F_Name and F_Value columns; rows are
            // found by the bound data, not by cell text.
            FlexGridEx fg = Ctl<FlexGridEx>(f, "fg");
            // Single fails if the item name is missing or appears twice.
            DataGridViewRow row = fg.Rows.Cast<DataGridViewRow>().Single(r => ((DataRowView)r.DataBoundItem)["F_Name"].ToString() == name);
            fg.CurrentCell = row.Cells["F_Value"];
            // Fails when the cell cannot enter edit mode.
            Assert.True(fg.BeginEdit(true));
            ComboBox list = fg.EditingControl as ComboBox;
            // List cells take the value by selecting the matching entry, text cells through their
            // editing control.
            if (list != null) list.SelectedItem = value;
            else fg.EditingControl.Text = value;
            // Committing the edit writes to the bound row, so frmFooting reacts as it would to a
            // user's change.
            fg.EndEdit();
        }

        private static string Item(frmFooting f, string name)
        {
            FlexGridEx fg = Ctl<FlexGridEx>(f, "fg");
            return fg.Rows.Cast<DataGridViewRow>().Select(r => (DataRowView)r.DataBoundItem).Single(r => r["F_Name"].ToString() == name)["F_Value"].ToString();
        }

        private static string Error(frmFooting f, string name)
        {
            FlexGridEx fg = Ctl<FlexGridEx>(f, "fg");
            // The error the save check puts on the row's F_Value column; an empty string means
            // none.
            return fg.Rows.Cast<DataGridViewRow>().Select(r => (DataRowView)r.DataBoundItem).Single(r => r["F_Name"].ToString() == name).Row.GetColumnError("F_Value");
        }

        /// <summary>A left click on the panel at a world point.</summary>
        private static void Click(DrawingPanel dp, float x, float y, bool twice = false)
        {
            // ConvertToUcs turns a world point in mm into a panel pixel; the result is a Point, so
            // clicks land on whole pixels.
            Point p = dp.ConvertToUcs(new PointF(x, y));
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, twice ? 2 : 1, p.X, p.Y, 0);
            // Down then up makes one click; with twice, Clicks is 2 and the double-click handler
            // also runs, which ends a polyline.
            typeof(Control).GetMethod("OnMouseDown", Priv).Invoke(dp, new object[] { e });
            typeof(Control).GetMethod("OnMouseUp", Priv).Invoke(dp, new object[] { e });
            if (twice) typeof(Control).GetMethod("OnMouseDoubleClick", Priv).Invoke(dp, new object[] { e });
            // Lets messages queued by the click run before the next step.
            Application.DoEvents();
        }

        /// <summary>
        /// Every item the save check needs for a 立上り part; later steps change ﾋﾟｯﾁ from 200 to 150
        /// and check that the new value was saved.
        /// </summary>
        private static void FillRequiredItems(frmFooting f)
        {
            SetItem(f, "部材区分", "立上り");
            SetItem(f, "基礎種別", "布基礎");
            SetItem(f, "位置", "外周");
            SetItem(f, "部材ｺｰﾄﾞ", "T-1");
            SetItem(f, "立上り高", "600");
            SetItem(f, "ｸﾘｱﾗﾝｽ", "40");
            SetItem(f, "ﾋﾟｯﾁ", "200");
            SetItem(f, "ｽﾀｰﾄ", "50");
            SetItem(f, "最大空寸", "100");
        }

        [Fact]
        public void NewSectionIsSavedAsFootingFileAndOpenedAgain()
        {
            // A random folder per run, so a file from an earlier run cannot already exist.
            string folder = Path.Combine(Path.GetTempPath(), "frmFooting_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "T-1.Footing.xml");

            using (frmFooting form = Open())
            {
                DrawingPanel dp = Ctl<DrawingPanel>(form, "dp");
                // A new section with the default 800 × 800 area and its two axes.
                Assert.EndsWith("：新規", form.Text);
                Assert.Equal("800", dp.JobInfo["DrawingAreaX"].ToString());
                Assert.Equal(2, dp.BaseLines.Count);

                FillRequiredItems(form);
                // The frmBar that opens when the bar is placed is answered with D16, which the
                // saved point then carries.
                using (Answers a = new Answers { Diameter = "D16" })
                {
                    // 主筋 > 上端筋, then 追加 is the current command; a click places the bar.
                    Ctl<RadioButton>(form, "rdoMainBar").PerformClick();
                    Menu(form, "ctmUpperMainBar").PerformClick();
                    Assert.Equal("主筋(上)", Ctl<RadioButton>(form, "rdoMainBar").Text);
                    Click(dp, 0, -50);

                    // 名前を付けて保存 > 物件フォルダ.
                    a.File = Ctl<SaveFileDialog>(form, "sfd");
                    a.FileName = file;
                    Menu(form, "mnuSaveJobFolder").PerformClick();
                    Assert.Empty(a.Messages);
                }
                Assert.True(File.Exists(file));
                Assert.EndsWith("：T-1", form.Text);

                // 上書き after a change, confirmed.
                SetItem(form, "ﾋﾟｯﾁ", "150");
                SetItem(form, "外周定着", "Yes");
                // Overwriting shows exactly one message box, which the timer records and answers.
                using (Answers a = new Answers())
                {
                    Menu(form, "mnuOverWrite").PerformClick();
                    Assert.Single(a.Messages);
                }
                // A separate panel reads the written file, so the check does not rely on the
                // form's state in memory.
                DrawingPanel saved = new DrawingPanel();
                saved.Load(file, false, false);
                Assert.Equal("150", saved.JobInfo["Pitch"].ToString());
                Assert.True(saved.JobInfo.ContainsKey("IsOutside"));
                Assert.Equal("立上り", saved.JobInfo["PartsType"].ToString());
                // A 立上り part writes no BaseWidth key.
                Assert.False(saved.JobInfo.ContainsKey("BaseWidth"));
                Assert.Equal("D16", Assert.Single(saved.Points).Info["Diameter"].ToString());

                // 新規 again, then 開く > 物件フォルダ brings the bar and the items back.
                using (Answers a = new Answers())
                {
                    Menu(form, "mnuNew").PerformClick();
                    Assert.Empty(dp.Points);
                    a.File = Ctl<OpenFileDialog>(form, "ofd");
                    a.FileName = file;
                    Menu(form, "mnuOpenJobFolder").PerformClick();
                }
                PointObject bar = Assert.Single(dp.Points);
                Assert.Equal("UpperMainBar", bar.Layer);
                Assert.Equal("D16", bar.Name);
                Assert.Equal("150", Item(form, "ﾋﾟｯﾁ"));
                Assert.Equal("Yes", Item(form, "外周定着"));
                Assert.Equal("外周", Item(form, "位置"));
                Assert.EndsWith("：T-1", form.Text);
                // A file just opened counts as unchanged.
                Assert.False(dp.Changed);
            }
        }

        [Fact]
        public void DrawingAreaSetsTheGridTheOffsetAndTheJobInfo()
        {
            using (frmFooting form = Open())
            using (Answers a = new Answers { Area = new SizeF(6000, 3000), DeltaX = 500 })
            {
                DrawingPanel dp = Ctl<DrawingPanel>(form, "dp");
                Menu(form, "mnuDrawingArea").PerformClick();

                Assert.Empty(a.Messages);
                // The larger side, halved, over the 50 mm pitch, plus two.
                Assert.Equal(62, dp.XGrid);
                Assert.Equal(500f, dp.X);
                Assert.Equal("6000", dp.JobInfo["DrawingAreaX"].ToString());
                Assert.Equal("3000", dp.JobInfo["DrawingAreaY"].ToString());
                Assert.Equal("500", dp.JobInfo["DpX"].ToString());
                Assert.Equal(2, dp.BaseLines.Count);
            }
        }

        [Fact]
        public void DrawnPolylineBarGetsItsDiameterLengthAndLabels()
        {
            using (frmFooting form = Open())
            using (Answers a = new Answers { Diameter = "D13", Length = "900" })
            {
                DrawingPanel dp = Ctl<DrawingPanel>(form, "dp");
                // ﾍﾞｰｽ筋 > ポリライン (after the warning), then three vertices ended by a double click.
                Ctl<RadioButton>(form, "rdoBaseBar").PerformClick();
                Menu(form, "ctmPolyline").PerformClick();
                Click(dp, -200, -560);
                Click(dp, 200, -560);
                // The double click on the third vertex ends the polyline; frmBar then gets D13 and
                // length 900.
                Click(dp, 200, -400, true);

                Assert.Single(a.Messages);
                PolylineObject bar = Assert.Single(dp.Polylines);
                Assert.Equal("BaseBar", bar.Layer);
                Assert.Equal("D13", bar.Info["Diameter"].ToString());
                Assert.Equal("900", bar.Info["Length"].ToString());
                // The bar's drawn width is its 13 mm diameter converted to pixels.
                Assert.Equal((float)dp.ConvertToUcs(13f), bar.Width);
                Assert.Contains(dp.Strings.Cast<StringObject>(), s => s.Text == "D13" && s.Layer == "BaseBar");
                // One length label per segment (the clicks land on whole pixels).
                Assert.Equal(bar.Lines.Select(l => Math.Round(l.GetLength()).ToString()), dp.Strings.Cast<StringObject>().Where(s => s.Tag == "BaseBar|Length").Select(s => s.Text));
            }
        }

        [Fact] // Check(): required items, numbers, the zero pitch and the part type rules
        public void SavingMarksMissingAndInvalidItems()
        {
            using (frmFooting form = Open())
            {
                // 一体型 needs both heights and a base width; the pitch is set to 0 and the clearance
                // to -1 to fail the number rules.
                SetItem(form, "部材区分", "一体型");
                SetItem(form, "ﾋﾟｯﾁ", "0");
                SetItem(form, "ｸﾘｱﾗﾝｽ", "-1");
                using (Answers a = new Answers())
                {
                    Menu(form, "mnuOverWrite").PerformClick();
                    Assert.Equal(new[] { "設定に不備があります。" }, a.Messages);
                }
                // The part type itself passes, and 元請名 is not a required item.
                Assert.Equal(string.Empty, Error(form, "部材区分"));
                Assert.Equal("選択して下さい。", Error(form, "基礎種別"));
                Assert.Equal("選択して下さい。", Error(form, "位置"));
                Assert.Equal(string.Empty, Error(form, "元請名"));
                // 一体型 needs both heights; the pitch must be above zero, the others zero or more.
                Assert.Equal("0以上の数値を入力して下さい。", Error(form, "立上り高"));
                Assert.Equal("0以上の数値を入力して下さい。", Error(form, "ﾍﾞｰｽ幅"));
                Assert.Equal("0より大きい数値を入力して下さい。", Error(form, "ﾋﾟｯﾁ"));
                Assert.Equal("0以上の数値を入力して下さい。", Error(form, "ｸﾘｱﾗﾝｽ"));

                // A riser has no base width to check.
                SetItem(form, "部材区分", "立上り");
                // The save fails again on the other items; only whether ﾍﾞｰｽ幅 is checked changes.
                using (Answers a = new Answers())
                    Menu(form, "mnuOverWrite").PerformClick();
                Assert.Equal(string.Empty, Error(form, "ﾍﾞｰｽ幅"));
            }
        }

        [Fact] // Check(): bars closer than 10 mm, or lines sharing a stretch, are duplicates
        public void SavingMarksDuplicatedMainBars()
        {
            using (frmFooting form = Open())
            {
                DrawingPanel dp = Ctl<DrawingPanel>(form, "dp");
                FillRequiredItems(form);
                using (Answers a = new Answers())
                {
                    Ctl<RadioButton>(form, "rdoMainBar").PerformClick();
                    Menu(form, "ctmLowerMainBar").PerformClick();
                    // Bars at x = 0, 100 and 108: 100 mm apart is fine, but 108 is 8 mm from 100,
                    // under 10 mm, so only the third is a duplicate.
                    Click(dp, 0, -550);
                    Click(dp, 100, -550);
                    Click(dp, 108, -550);
                    // Two base bars sharing a stretch.
                    Ctl<RadioButton>(form, "rdoBaseBar").PerformClick();
                    Menu(form, "ctmLinear").PerformClick();
                    // Base bars from -200 to 200 and from 0 to 300 share the stretch from 0 to
                    // 200.
                    Click(dp, -200, -560); Click(dp, 200, -560);
                    Click(dp, 0, -560); Click(dp, 300, -560);
                    Menu(form, "mnuOverWrite").PerformClick();
                    Assert.Equal(new[] { "設定に不備があります。" }, a.Messages);
                }
                Assert.Equal(3, dp.Points.Count);
                // Only the bar placed later of the close pair is highlighted.
                Assert.Equal(new[] { false, false, true }, dp.Points.Cast<PointObject>().Select(p => p.HighLight));
                Assert.Equal("主筋(下端筋)が重複しています。", Ctl<ErrorProvider>(form, "err").GetError(Ctl<RadioButton>(form, "rdoMainBar")));
                Assert.Equal("ﾍﾞｰｽ筋が重複しています。", Ctl<ErrorProvider>(form, "err").GetError(Ctl<RadioButton>(form, "rdoBaseBar")));
            }
        }
            /// <summary>
            /// Three outline lines: one off to the left, a horizontal through the origin and a
            /// vertical through the origin.
            /// </summary>
            [Fact] // Edit > L trim: the trim is one undo step, the line drawn before it stays
        public void UndoAfterTrimKeepsTheLineDrawnBefore()
        {
            using (frmFooting form = Open())
            using (Answers a = new Answers())
            {
                DrawingPanel dp = Ctl<DrawingPanel>(form, "dp");
                Ctl<RadioButton>(form, "rdoOutline").PerformClick();
                Menu(form, "ctmLine").PerformClick();
                Click(dp, -300, 300); Click(dp, -300, 100);
                Click(dp, -200, 0); Click(dp, 200, 0);
                Click(dp, 0, -200); Click(dp, 0, 200);
                // Six endpoints from the three lines, the snapshot the undo must restore.
                PointF[] drawn = dp.Lines.Cast<LineObject>().SelectMany(l => new[] { l.Start, l.End }).ToArray();
                Assert.Equal(6, drawn.Length);

                Menu(form, "mnuLTrim").PerformClick();
                // The two picks, on the horizontal at (100, 0) and on the vertical at (0, 100),
                // select the pair to trim at their crossing.
                Click(dp, 100, 0);
                Click(dp, 0, 100);
                Assert.NotEqual(drawn, dp.Lines.Cast<LineObject>().SelectMany(l => new[] { l.Start, l.End }).ToArray());
                // One undo brings back all six endpoints: the trim was recorded as one step, and
                // the line drawn first is unchanged.
                Menu(form, "mnuUndo").PerformClick();

                Assert.Empty(a.Messages);
                Assert.Equal(drawn, dp.Lines.Cast<LineObject>().SelectMany(l => new[] { l.Start, l.End }).ToArray());
            }
        }
}
}
