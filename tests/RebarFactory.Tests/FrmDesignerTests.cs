/*
 * Drives the main designer window end to end, as a user would, through reflection and simulated
 * input. Each test first lays down fresh files: FirstStart for a first start, or Settings for a
 * user who has already done the initial settings. Open then shows the window, and Job gives it job
 * information. While a test's steps run, one Answers object polls on the UI thread's message loop,
 * answering modal dialogs and recording message texts for the assertions. Answers must exist, and
 * its On handlers must be registered, before the step that opens a dialog; otherwise that dialog's
 * nested modal loop blocks the test.
 */
using System;
using System.Collections.Generic;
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
    /// The main window as Program.Main builds it (new frmDesigner(new Rbf()), shown), one test
    /// per job, driven through its menus, buttons and drawing panel. The modal dialogs a job
    /// opens (message boxes, file dialogs, frmConfig, frmLayoutUnit, ...) are answered by a timer.
    /// </summary>
    [Collection("AppData")]
    public class FrmDesignerTests
    {
        /// <summary>
        /// Controls, dialogs' controls and the window's handlers are private instance members, so
        /// every lookup in these tests uses these flags.
        /// </summary>
        private const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// The per-user folder holding Config.xml, BaseInfo.xml and the Undo folder; FirstStart
        /// deletes and recreates it, which is why the class shares the "AppData" collection and
        /// does not run in parallel with the other tests that touch it.
        /// </summary>
        private static string AppData
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Rbf"); }
        }

        /// <summary>
        /// Files are taken from the test host's base directory, so the shipped Config.xml,
        /// BaseInfo.xml, Template folder and the rest must be copied to the test output.
        /// </summary>
        private static string Shipped(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        /// <summary>
        /// Reads a private field by name and casts it; a wrong name makes GetField return null and
        /// the GetValue call throw, and a wrong type throws on the cast (m_ZoomRatio is unboxed
        /// this way as a float).
        /// </summary>
        private static T Ctl<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, Priv).GetValue(form);
        }

        /// <summary>
        /// Runs a private method of the window and rethrows the inner exception, so a failing
        /// handler surfaces as its own exception rather than as TargetInvocationException;
        /// GetMethod by name alone throws if the method is overloaded.
        /// </summary>
        private static object Call(frmDesigner f, string method, params object[] args)
        {
            try { return typeof(frmDesigner).GetMethod(method, Priv).Invoke(f, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        /// <summary>
        /// Searches all nested containers of the dialog and clicks the first match; a missing name
        /// throws on the [0] index.
        /// </summary>
        private static void Click(Form f, string button)
        {
            ((Button)f.Controls.Find(button, true)[0]).PerformClick();
        }

        /// <summary>
        /// Sets Text directly, which raises TextChanged but no key events, so only validation tied
        /// to text or to the OK click runs.
        /// </summary>
        private static void Type(Form f, string textBox, string text)
        {
            f.Controls.Find(textBox, true)[0].Text = text;
        }

        /// <summary>
        /// Answers the dialogs the window opens while a step runs; on disposing it closes the
        /// windows opened since it was made (the main window's close prompt answered with OK).
        /// </summary>
        private sealed class Answers : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks through the message loop of the UI thread, including the
            /// nested loop of ShowDialog or MessageBox, which is how a dialog opened synchronously
            /// by PerformClick still gets answered.
            /// </summary>
            private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer { Interval = 100 };
            /// <summary>
            /// Forms already open when the Answers object is made are neither answered nor closed;
            /// the designer window is opened afterwards in every test, so Dispose closes it.
            /// </summary>
            private readonly HashSet<Form> m_Before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            /// <summary>
            /// One answer per dialog type; a later On for the same type replaces the earlier one,
            /// as DrawUnit and DrawSlab do on every call.
            /// </summary>
            private readonly Dictionary<Type, Action<Form>> m_Forms = new Dictionary<Type, Action<Form>>();
            /// <summary>
            /// Counts answers per dialog instance, so one that keeps reappearing is eventually
            /// closed.
            /// </summary>
            private readonly Dictionary<Form, int> m_Tries = new Dictionary<Form, int>();
            /// <summary>Texts of the message boxes and frmMessage windows, in order.</summary>
            public readonly List<string> Messages = new List<string>();
            /// <summary>The answer to a frmMessage that asks whether to go on.</summary>
            public bool GoOn = true;
            /// <summary>
            /// The file dialog to fill and the path to type into it; set both just before the menu
            /// item that shows the dialog. File is cleared after one use, so a second dialog needs
            /// them set again.
            /// </summary>
            public FileDialog File = null;
            public string FileName = null;

            /// <summary>
            /// The timer starts at once. An exception from an answer is stored as a message instead
            /// of escaping into the message loop, so a test's Assert.Empty on Messages reports it.
            /// </summary>
            public Answers()
            {
                m_Timer.Tick += (s, e) =>
                {
                    try { Answer(); }
                    catch (Exception ex) { Messages.Add(ex.ToString()); }
                };
                m_Timer.Start();
            }

            /// <summary>
            /// Wraps the typed answer so it can be stored by the dialog's runtime type and called
            /// with a plain Form.
            /// </summary>
            public void On<T>(Action<T> answer) where T : Form
            {
                m_Forms[typeof(T)] = f => answer((T)f);
            }

            /// <summary>
            /// Acts on at most one window per tick: each branch returns after handling one. A chain
            /// of dialogs is therefore worked through over successive ticks, and the file dialog is
            /// reached only when no other window needed an answer.
            /// </summary>
            private void Answer()
            {
                // A message box is answered before the dialog it stands over.
                foreach (Form f in Application.OpenForms.Cast<Form>().OrderBy(f => f.GetType().Name.Contains("MessageBox") ? 0 : 1).ToList())
                {
                    // Hidden forms and forms that were open before this object are left alone.
                    if (!f.Visible || m_Before.Contains(f)) continue;
                    // Message boxes are recognised by type name and their text read from the
                    // private field msgbox_text; if that field is missing, the resulting exception
                    // is caught by the tick handler and recorded as a message, so the test still
                    // fails visibly.
                    if (f.GetType().Name.Contains("MessageBox"))
                    {
                        Messages.Add(f.GetType().GetField("msgbox_text", Priv).GetValue(f) as string);
                        // Mono's OK button has no DialogResult of its own.
                        Button ok = f.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.OK || b.Text == "OK");
                        // Without an OK button the box is closed instead; either way the blocked
                        // step resumes.
                        if (ok != null) ok.PerformClick(); else f.Close();
                        return;
                    }
                    // A frmMessage is recorded as its prompt label and message text joined by a
                    // newline, which is what the Warning test's StartsWith checks against.
                    if (f is frmMessage)
                    {
                        frmMessage m = (frmMessage)f;
                        Messages.Add(Ctl<Label>(m, "lblPrompt").Text + "\n" + Ctl<TextBox>(m, "txtMessage").Text);
                        // GoOn chooses OK or Cancel; a form still visible after the click is
                        // closed, so it never holds the test.
                        Click(f, GoOn ? "btnOk" : "btnCancel");
                        if (f.Visible) f.Close();
                        return;
                    }
                    Action<Form> answer;
                    // Only modal forms get answers, so modeless windows such as the frmSummary
                    // that EstimateSlabBars inspects stay open for the test.
                    if (f.Modal && m_Forms.TryGetValue(f.GetType(), out answer))
                    {
                        // A dialog that does not close after a few answers is closed, so the test fails instead of hanging.
                        int n;
                        // On a first sighting n stays 0. Answers are given while n is 0, 1 and 2;
                        // the fourth tick that finds the dialog closes it.
                        m_Tries.TryGetValue(f, out n);
                        m_Tries[f] = n + 1;
                        if (n < 3) answer(f); else f.Close();
                        return;
                    }
                }
                // Reaches into FileDialog's private save or open button and file name box, and
                // waits until the dialog's own form is visible before acting.
                if (File != null)
                {
                    Button open = (Button)typeof(FileDialog).GetField("openSaveButton", Priv).GetValue(File);
                    ComboBox name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Priv).GetValue(File);
                    if (open == null || open.FindForm() == null || !open.FindForm().Visible) return;
                    name.Text = FileName;
                    // File is cleared before the click, because the click can run the rest of the
                    // save or open, with its own nested loops, inside this tick; clearing it stops
                    // a second tick from typing into the same dialog again.
                    File = null;
                    open.PerformClick();
                }
            }

            /// <summary>
            /// Forms are closed while the timer still runs, so the prompt the designer shows on
            /// closing is answered. Stopping the timer first would leave that prompt blocking.
            /// </summary>
            public void Dispose()
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !m_Before.Contains(f)).ToList())
                    if (!f.IsDisposed) f.Close();
                m_Timer.Stop();
                m_Timer.Dispose();
            }
        }

        /// <summary>
        /// The files of a first start: %APPDATA%\Rbf with the shipped Config.xml (no user yet),
        /// BaseInfo.xml, Default.Setting.xml, Palette.xml and Parameter.xml, and new job, template
        /// and table folders holding the shipped sections, FootingFolder.xml and setting file; the
        /// root of the folders is returned. The program copies these from its own folder, which
        /// in a test run is the test host's, so they are put in place here.
        /// </summary>
        private static string FirstStart()
        {
            // Removing the whole folder takes away any user from an earlier test, so the designer
            // starts as on a first start.
            if (Directory.Exists(AppData)) Directory.Delete(AppData, true);
            Directory.CreateDirectory(AppData);
            // Rbf keeps this path in a static field, which other tests move elsewhere.
            new Rbf().BaseInfoFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Rbf\BaseInfo.xml";
            // Exactly the five files the program would otherwise copy from its own folder.
            foreach (string name in new[] { "Config.xml", "BaseInfo.xml", "Default.Setting.xml", "Palette.xml", "Parameter.xml" })
                File.Copy(Shipped(name), Path.Combine(AppData, name));
            // A random temp root per call keeps the job, template and table folders of different
            // tests apart.
            string root = Path.Combine(Path.GetTempPath(), "rbf_designer_" + Path.GetRandomFileName());
            foreach (string sub in new[] { "job", "template", "table" }) Directory.CreateDirectory(Path.Combine(root, sub));
            // Only the shipped section files (*.Footing.xml) go into the template folder.
            foreach (string file in Directory.GetFiles(Shipped("Template"), "*.Footing.xml"))
                File.Copy(file, Path.Combine(root, "template", Path.GetFileName(file)));
            // The table folder gets the section folder list and Default.Setting.xml, the setting
            // file that Job names and that Check looks for.
            File.Copy(Shipped("FootingFolder.xml"), Path.Combine(root, "table", "FootingFolder.xml"));
            File.Copy(Shipped("Default.Setting.xml"), Path.Combine(root, "table", "Default.Setting.xml"));
            return root;
        }

        /// <summary>The settings of a user who has done the initial settings (frmConfig).</summary>
        private static string Settings()
        {
            // Starts from the shipped config read back by ReadConfig, then fills in user and
            // folders and writes it. With these settings in place, the window opens without asking
            // for frmConfig.
            string root = FirstStart();
            Rbf rbf = new Rbf();
            rbf.ReadConfig();
            rbf.CompanyName = "山田鉄筋";
            rbf.UserName = "山田";
            rbf.JobFolder = Path.Combine(root, "job");
            rbf.TemplateFolder = Path.Combine(root, "template");
            rbf.TableFolder = Path.Combine(root, "table");
            rbf.WriteConfig();
            return root;
        }

        private static frmDesigner Open()
        {
            // DoEvents lets the Load handling run; any dialog it opens is answered only if an
            // Answers object already exists.
            frmDesigner f = new frmDesigner(new Rbf());
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// The job information 物件情報 gives: the job folder with one section F1 (一体型, the
        /// shipped L section) and the table folder's setting file.
        /// </summary>
        private static void Job(frmDesigner f, string root)
        {
            // F1 is the only section copied into the job folder, so it is the name a drawn unit
            // receives in UnitMode; true overwrites a copy left by an earlier Job call.
            string job = Path.Combine(root, "job");
            File.Copy(Shipped(Path.Combine("Template", "L.Footing.xml")), Path.Combine(job, "F1.Footing.xml"), true);
            // The job values are written both to the window's Rbf and to the panel's JobInfo;
            // Check reads the setting file name from JobInfo, as the Check test shows by changing
            // only JobInfo.
            Rbf rbf = Ctl<Rbf>(f, "m_Rbf");
            rbf.CurrentJobFolder = job;
            rbf.SettingFile = "Default";
            DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
            dp.JobInfo.Set("JobTitle", "山田邸");
            dp.JobInfo.Set("SettingFile", "Default");
        }

        private static void ClickAt(DrawingPanel dp, float x, float y)
        {
            // Converts drawing coordinates to panel pixels and raises the protected mouse-down and
            // mouse-up handlers. Invoking the Control method through reflection dispatches
            // virtually, so the panel's own overrides and the window's handlers run.
            Point p = dp.ConvertToUcs(new PointF(x, y));
            typeof(Control).GetMethod("OnMouseDown", Priv).Invoke(dp, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
            typeof(Control).GetMethod("OnMouseUp", Priv).Invoke(dp, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        /// <summary>
        /// A unit line drawn on tab 外形 in the mode of the given menu item (一体型, 立上り,
        /// ベース): added to the panel's lines as the panel adds a drawn line, then handed to
        /// the window's LineDrawn handler, whose section dialog is answered with OK.
        /// </summary>
        private static LineObject DrawUnit(frmDesigner f, Answers a, string mode, PointF start, PointF end)
        {
            // The mode menu item is clicked first, because the new line takes the colour, width,
            // style and layer that the mode sets on the panel's line collection.
            Ctl<ToolStripMenuItem>(f, mode).PerformClick();
            DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
            // Registered before the handler runs, since the handler opens the section dialog
            // synchronously.
            a.On<frmSelectFooting>(d => Click(d, "btnUpdate"));
            LineObject lo = new LineObject(start, end, string.Empty, dp.Lines.Color, dp.Lines.Width, dp.Lines.Style, dp.Lines.Layer);
            dp.Lines.Add(lo);
            // The handler is given the line's index and reads the line back from the panel, so the
            // line must be added before the call.
            Call(f, "dp_LineDrawn", dp, new ObjectDrawnEventArgs(dp.Lines.IndexOf(lo)));
            return lo;
        }

        /// <summary>A slab area drawn on tab 外形, its frmSlabArea answered with the defaults or as given.</summary>
        private static RectangleObject DrawSlab(frmDesigner f, Answers a, Action<frmSlabArea> answer = null)
        {
            // Every call draws the same 5460 by 3640 rectangle at (0, 3640). Tests that draw
            // several slabs compare each one's own Info values, not positions.
            Ctl<ToolStripMenuItem>(f, "ctmSlabArea").PerformClick();
            DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
            // By default the dialog is accepted with its default values through btnUpdate.
            a.On<frmSlabArea>(answer ?? (d => Click(d, "btnUpdate")));
            RectangleObject ro = new RectangleObject(new PointF(0, 3640), new SizeF(5460, 3640), string.Empty,
                dp.Rectangles.Color, dp.Rectangles.Width, dp.Rectangles.Style, dp.Rectangles.Layer);
            dp.Rectangles.Add(ro);
            Call(f, "dp_RectangleDrawn", dp, new ObjectDrawnEventArgs(dp.Rectangles.IndexOf(ro)));
            return ro;
        }

        /// <summary>
        /// Only FirstStart is run, so no user is configured: the designer shows one message box,
        /// then frmConfig, whose answer must be written to Config.xml. Opening creates the Undo
        /// folder and the two first grid lines, and the data counts as unchanged.
        /// </summary>
        [Fact]
        public void StartUp_NoUserYet_AsksForTheSettingsThenDrawsTheGrid()
        {
            string root = FirstStart();
            using (Answers a = new Answers())
            {
                a.On<frmConfig>(d =>
                {
                    Type(d, "txtCompanyName", "山田鉄筋");
                    Type(d, "txtUserName", "山田");
                    Type(d, "txtJobFolder", Path.Combine(root, "job"));
                    Type(d, "txtTemplateFolder", Path.Combine(root, "template"));
                    Type(d, "txtTableFolder", Path.Combine(root, "table"));
                    Click(d, "btnOk");
                });
                frmDesigner f = Open();
                Assert.Equal(new[] { "初期設定を行って下さい。" }, a.Messages);

                Rbf read = new Rbf();
                read.ReadConfig();
                Assert.Equal("山田", read.UserName);
                Assert.Equal(Path.Combine(root, "table"), read.TableFolder);
                Assert.True(Directory.Exists(Path.Combine(AppData, "Undo")));
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                Assert.Equal(new[] { "X1", "Y1" }, dp.BaseLines.Cast<LineObject>().Select(l => l.Name));
                Assert.False(dp.Changed);
                Assert.NotNull(f.Urm);
            }
        }

        /// <summary>
        /// PageUp is handled (returns true) and takes the zoom ratio to 1.2, while a key the view
        /// does not use returns false and goes on to the form's controls.
        /// </summary>
        [Fact]
        public void ZoomKeys_PageUpZoomsIn_OtherKeysGoOnToTheControls()
        {
            Settings();
            using (Answers a = new Answers())
            {
                frmDesigner f = Open();
                MethodInfo key = typeof(frmDesigner).GetMethod("ProcessCmdKey", Priv);
                Assert.True((bool)key.Invoke(f, new object[] { new Message(), Keys.PageUp }));
                Assert.Equal(1.2f, Ctl<float>(f, "m_ZoomRatio"), 3);
                Assert.False((bool)key.Invoke(f, new object[] { new Message(), Keys.A }));
            }
        }

        /// <summary>
        /// Changed is set so that mnuNew shows the discard prompt; the timer answers it with OK,
        /// and the asserts check the state New leaves.
        /// </summary>
        [Fact]
        public void New_AfterTheDiscardPrompt_LeavesOnlyTheFirstGridLines()
        {
            string root = Settings();
            using (Answers a = new Answers())
            {
                frmDesigner f = Open();
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                dp.Lines.Add(new LineObject(new PointF(0, 0), new PointF(910, 0)));
                dp.Changed = true;
                Ctl<ToolStripMenuItem>(f, "mnuNew").PerformClick();

                Assert.Equal(new[] { "ﾃﾞｰﾀは変更されています。破棄してよろしいですか？" }, a.Messages);
                Assert.Empty(dp.Lines);
                Assert.Equal(new[] { "X1", "Y1" }, dp.BaseLines.Cast<LineObject>().Select(l => l.Name));
                Assert.False(dp.Changed);
                Assert.EndsWith("：新規", f.Text);
            }
        }

        /// <summary>
        /// The save dialog is answered with the path through Answers.File; because the saved data
        /// is then unchanged, the later mnuNew shows no prompt, which keeps Messages empty through
        /// the open.
        /// </summary>
        [Fact]
        public void SaveAs_ThenOpen_GivesBackTheDrawingAndTheJob()
        {
            string root = Settings();
            string file = Path.Combine(root, "job", "山田邸.rbf");
            using (Answers a = new Answers())
            {
                frmDesigner f = Open();
                Job(f, root);
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                dp.JobInfo.Set("CustomerCompany", "加藤建設");
                dp.Lines.Add(new LineObject(new PointF(0, 0), new PointF(9100, 0), "F1", Color.Black, 1f,
                    System.Drawing.Drawing2D.DashStyle.Solid, LayerEnum.IntegratedType.ToString()));
                dp.Changed = true;

                a.File = Ctl<SaveFileDialog>(f, "sfd");
                a.FileName = file;
                Ctl<ToolStripMenuItem>(f, "mnuSave").PerformClick();
                Assert.Empty(a.Messages);
                Assert.True(File.Exists(file));
                Assert.EndsWith("：山田邸", f.Text);
                // Saved data counts as unchanged: the close prompt and 出図 look at this flag.
                Assert.False(dp.Changed);

                // New empties CustomerCompany, so the value checked after opening can only have
                // come from the saved file.
                Ctl<ToolStripMenuItem>(f, "mnuNew").PerformClick();
                Rbf rbf = Ctl<Rbf>(f, "m_Rbf");
                Assert.Equal("", rbf.CustomerCompany);
                // File was cleared when the save dialog was used, so the open dialog has to be set
                // again.
                a.File = Ctl<OpenFileDialog>(f, "ofd");
                a.FileName = file;
                Ctl<ToolStripMenuItem>(f, "mnuOpen").PerformClick();

                Assert.Empty(a.Messages);
                LineObject unit = dp.Lines.Cast<LineObject>().Single();
                Assert.Equal("F1", unit.Name);
                Assert.Equal(9100f, unit.GetLength());
                Assert.Equal("Default", rbf.SettingFile);
                Assert.Equal("山田邸", rbf.JobTitle);
                // Every job value comes back, as the drawings print the customer.
                Assert.Equal("加藤建設", rbf.CustomerCompany);
                Assert.Equal(Path.Combine(root, "job"), rbf.CurrentJobFolder);
                Assert.Equal(file, rbf.RecentFiles.Last());
                Assert.EndsWith("：山田邸", f.Text);
                Assert.False(dp.Changed);
            }
        }

        /// <summary>
        /// X names at pitch 1820 give lines at 0, 1820 and 3640, and the Y pitch 910 puts Y2, the
        /// fifth line, at 910. The replacement is recorded for undo, so the undo button becomes
        /// enabled.
        /// </summary>
        [Fact]
        public void GenerateBaseLines_ReplacesTheGridLines_AndCanBeUndone()
        {
            Settings();
            using (Answers a = new Answers())
            {
                a.On<frmGenerateBaseLines>(d =>
                {
                    Type(d, "txtXPitch", "1820");
                    Type(d, "txtXNames", "X1,X2,X3");
                    Type(d, "txtYPitch", "910");
                    Type(d, "txtYNames", "Y1,Y2");
                    Click(d, "btnOk");
                });
                frmDesigner f = Open();
                Ctl<ToolStripMenuItem>(f, "mnuGenerateBaseLines").PerformClick();

                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                List<LineObject> lines = dp.BaseLines.Cast<LineObject>().ToList();
                Assert.Equal(new[] { "X1", "X2", "X3", "Y1", "Y2" }, lines.Select(l => l.Name));
                Assert.Equal(new[] { 0f, 1820f, 3640f }, lines.Take(3).Select(l => l.Sx));
                Assert.True(lines.Take(3).All(l => l.IsVertical));
                Assert.Equal(910f, lines[4].Sy);
                Assert.True(Ctl<ToolStripButton>(f, "tbtUndo").Enabled);
            }
        }

        /// <summary>
        /// Unit radio, integrated mode and Add put the panel in line-drawing mode; two clicks from
        /// (0, 1820) to (5460, 1820) make one line, and the accepted section dialog names and tags
        /// it F1.
        /// </summary>
        [Fact]
        public void UnitMode_TwoClicksOnThePanel_DrawAUnitLineWithItsSection()
        {
            string root = Settings();
            using (Answers a = new Answers())
            {
                a.On<frmSelectFooting>(d => Click(d, "btnUpdate"));
                frmDesigner f = Open();
                Job(f, root);
                Ctl<RadioButton>(f, "rdoUnit").PerformClick();
                Ctl<ToolStripMenuItem>(f, "ctmIntegrated").PerformClick();
                Ctl<Button>(f, "btnAdd").PerformClick();
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                ClickAt(dp, 0, 1820);
                ClickAt(dp, 5460, 1820);

                Assert.Empty(a.Messages);
                Assert.Empty(dp.Rectangles);
                LineObject unit = dp.Lines.Cast<LineObject>().Single();
                Assert.Equal(LayerEnum.IntegratedType.ToString(), unit.Layer);
                Assert.Equal("F1", unit.Name);
                Assert.Equal("F1", unit.Tag);
                Assert.True(unit.Info.ContainsKey("LeftClearance"));
            }
        }

        /// <summary>
        /// A 10920 line is split by frmLayoutUnit into several integrated units whose lengths add
        /// up to 10920 (compared to 0 decimal places), each tagged F1 and named F1- plus its
        /// rounded length.
        /// </summary>
        [Fact]
        public void AssignUnits_SplitsTheDrawnLineIntoUnitsOfItsSection()
        {
            string root = Settings();
            using (Answers a = new Answers())
            {
                a.On<frmLayoutUnit>(d => Click(d, "btnOk"));
                frmDesigner f = Open();
                Job(f, root);
                DrawUnit(f, a, "ctmIntegrated", new PointF(0, 0), new PointF(10920, 0));
                Ctl<ToolStripMenuItem>(f, "mnuAssignUnit").PerformClick();

                Assert.Empty(a.Messages);
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                List<LineObject> units = dp.Lines.Cast<LineObject>().Where(l => l.Layer == LayerEnum.Integrated.ToString()).ToList();
                Assert.True(units.Count > 1);
                Assert.Equal(10920f, units.Sum(u => u.GetLength()), 0);
                Assert.All(units, u => Assert.Equal("F1", u.Tag));
                Assert.All(units, u => Assert.Equal("F1-" + u.GetLength().ToString("0"), u.Name));
            }
        }

        /// <summary>
        /// Unchecking and then checking is needed because setting Checked to the value it already
        /// has raises no CheckedChanged, so the code-drawing handler would not run.
        /// </summary>
        [Fact]
        public void ShowCode_WritesEachUnitsCodeUpright()
        {
            string root = Settings();
            using (Answers a = new Answers())
            {
                a.On<frmLayoutUnit>(d => Click(d, "btnOk"));
                frmDesigner f = Open();
                Job(f, root);
                DrawUnit(f, a, "ctmIntegrated", new PointF(0, 0), new PointF(10920, 0));
                Ctl<ToolStripMenuItem>(f, "mnuAssignUnit").PerformClick();
                CheckBox code = Ctl<CheckBox>(f, "chkCode");
                code.Checked = false;
                code.Checked = true;

                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                List<StringObject> codes = dp.Strings.Cast<StringObject>().Where(s => s.Tag != null && s.Tag.StartsWith("Unit:")).ToList();
                Assert.NotEmpty(codes);
                Assert.All(codes, s => Assert.Equal(0f, s.Angle));
            }
        }

        /// <summary>
        /// All three slabs are assigned by one mnuAssignSlab. In the expected strings, the
        /// two-diameter vertical run of equalEnds has counts 15 and 14, together the same 29 as the
        /// single-diameter rows of the first slab.
        /// </summary>
        [Fact]
        public void AssignSlabBars_FillsTheSlabAreaWithBars()
        {
            string root = Settings();
            using (Answers a = new Answers())
            {
                a.On<frmLayoutSlabBar>(d => Click(d, "btnOk"));
                frmDesigner f = Open();
                Job(f, root);
                RectangleObject slab = DrawSlab(f, a);
                Assert.Equal(SlabTypeEnum.Both.ToString(), slab.Tag);
                // Staggered joints whose first and last runs differ by less than the joint offset:
                // the first bar is shortened and a full middle bar joins the two.
                RectangleObject staggered = DrawSlab(f, a, d =>
                {
                    Type(d, "txtMaxLength", "3200");
                    ((CheckBox)d.Controls.Find("chkHChidori", true)[0]).Checked = true;
                    Click(d, "btnUpdate");
                });
                // Equal first and last bars with middle bars between: one diameter across, two down.
                RectangleObject equalEnds = DrawSlab(f, a, d =>
                {
                    Type(d, "txtMaxLength", "1280");
                    ((CheckBox)d.Controls.Find("chkHChidori", true)[0]).Checked = false;
                    ((ComboBox)d.Controls.Find("cboVDiameter", true)[0]).Text = "D10D13";
                    Click(d, "btnUpdate");
                });
                Ctl<ToolStripMenuItem>(f, "mnuAssignSlab").PerformClick();

                Assert.Empty(a.Messages);
                Assert.NotEqual("", slab.Info["HorizontalBars"].ToString());
                // 28 rows and the spare, counted once.
                Assert.Equal("10L-150x2350,29|10L-150x2350,29", slab.Info["VerticalBars"].ToString());
                Assert.Equal("10L-150x2600|10I-3250|10L-150x1100", staggered.Info["HorizontalBarList"].ToString());
                Assert.Equal("10L-150x1350,20|" + string.Concat(Enumerable.Repeat("10I-1500,20|", 4)) + "10L-150x1350,20", equalEnds.Info["HorizontalBars"].ToString());
                Assert.Equal("13L-150x1350,15|13I-1500,15|13I-1500,15|13L-150x1350,15|10L-150x1350,14|10I-1500,14|10I-1500,14|10L-150x1350,14", equalEnds.Info["VerticalBars"].ToString());
            }
        }

        /// <summary>
        /// The summary opens as a modeless form owned by the window; it is found through
        /// OwnedForms, and its grid's last row is the total row.
        /// </summary>
        [Fact]
        public void EstimateSlabBars_ListsTheAssignedBars()
        {
            string root = Settings();
            using (Answers a = new Answers())
            {
                a.On<frmLayoutSlabBar>(d => Click(d, "btnOk"));
                frmDesigner f = Open();
                Job(f, root);
                DrawSlab(f, a);
                Ctl<ToolStripMenuItem>(f, "mnuAssignSlab").PerformClick();
                Ctl<ToolStripMenuItem>(f, "mnuSumSlab").PerformClick();

                Assert.Empty(a.Messages);
                frmSummary summary = f.OwnedForms.OfType<frmSummary>().Single();
                DataTable table = (DataTable)Ctl<DataGridView>(summary, "dgv").DataSource;
                DataRow total = table.Rows.Cast<DataRow>().Last();
                Assert.Equal("合計", total["F_Kind"]);
                Assert.True(table.Rows.Count > 1);
                Assert.True(Convert.ToSingle(total["F_SubTotal"]) > 0f);
            }
        }

        /// <summary>
        /// Check returns one line per problem, each ending in CRLF, and an empty string when all is
        /// in place. The steps go through missing job info, a missing setting file, and a setting
        /// file found in the job folder instead of the table folder; deleting BaseInfo.xml in
        /// AppData gives the last error.
        /// </summary>
        [Fact]
        public void Check_NeedsTheJobSettingFile_AndStopsSaving()
        {
            string root = Settings();
            using (Answers a = new Answers())
            {
                frmDesigner f = Open();
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                Assert.Equal("・物件情報が設定されていません。\r\n", Call(f, "Check"));

                Job(f, root);
                Assert.Equal("", Call(f, "Check"));
                dp.JobInfo.Set("SettingFile", "Other");
                Assert.Equal("・設定ﾌｧｲﾙ「Other.Setting.xml」が見つかりません。\r\n", Call(f, "Check"));
                // A copy in the job folder is enough.
                File.Copy(Path.Combine(root, "table", "Default.Setting.xml"), Path.Combine(root, "job", "Other.Setting.xml"));
                Assert.Equal("", Call(f, "Check"));
                File.Delete(Path.Combine(AppData, "BaseInfo.xml"));
                Assert.Equal("・基本情報ﾌｧｲﾙ「BaseInfo.xml」が見つかりません。\r\n", Call(f, "Check"));

                // 名前を付けて保存 shows the errors and asks for no file.
                Ctl<ToolStripMenuItem>(f, "mnuSave").PerformClick();
                // Pumps messages and waits so that the timer gets ticks after the menu click; the
                // single message then recorded is the error box, a header line followed by Check's
                // text.
                Application.DoEvents();
                System.Threading.Thread.Sleep(300);
                Application.DoEvents();
                Assert.Equal(new[] { "入力に不備があります。\n・基本情報ﾌｧｲﾙ「BaseInfo.xml」が見つかりません。\r\n" }, a.Messages);
                Assert.Empty(Directory.GetFiles(Path.Combine(root, "job"), "*.rbf"));
            }
        }

        /// <summary>
        /// Warning returns "" for one properly drawn unit. After three more lines it lists the one
        /// unit with no name once, and the section file F2.Footing.xml once, although two pieces
        /// refer to it.
        /// </summary>
        [Fact]
        public void Warning_NamesUnitsWithoutSectionFile_AndCancelStopsTheAssignment()
        {
            string root = Settings();
            using (Answers a = new Answers())
            {
                bool asked = false;
                a.On<frmLayoutUnit>(d => { asked = true; Click(d, "btnCancel"); });
                frmDesigner f = Open();
                Job(f, root);
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                DrawUnit(f, a, "ctmIntegrated", new PointF(0, 0), new PointF(5460, 0));
                Assert.Equal("", Call(f, "Warning"));

                // Assigned pieces "F2-3640" read the section file F2.Footing.xml; one line has no section.
                string layer = LayerEnum.Integrated.ToString();
                dp.Lines.Add(new LineObject(new PointF(0, 910), new PointF(3640, 910), "F2-3640", Color.Black, 1f, System.Drawing.Drawing2D.DashStyle.Solid, layer));
                dp.Lines.Add(new LineObject(new PointF(3640, 910), new PointF(5460, 910), "F2-1820", Color.Black, 1f, System.Drawing.Drawing2D.DashStyle.Solid, layer));
                dp.Lines.Add(new LineObject(new PointF(0, 1820), new PointF(5460, 1820), "", Color.Black, 1f, System.Drawing.Drawing2D.DashStyle.Solid, layer));
                Assert.Equal("・型式が設定されていないﾕﾆｯﾄが1本あります。\r\n・基礎断面ﾌｧｲﾙが見つかりません：F2.Footing.xml\r\n", Call(f, "Warning"));

                // Cancelling the frmMessage must stop the assignment before frmLayoutUnit opens,
                // leaving the four lines as they were; GoOn is restored for anything the test
                // still shows.
                a.GoOn = false;
                Ctl<ToolStripMenuItem>(f, "mnuAssignUnit").PerformClick();
                Assert.Single(a.Messages);
                Assert.StartsWith("下記項目を確認の上、続行する場合はOKﾎﾞﾀﾝをｸﾘｯｸして下さい。", a.Messages[0]);
                Assert.False(asked);
                Assert.Equal(4, dp.Lines.Count);
                a.GoOn = true;
            }
        }
            /// <summary>
            /// Sends a full click and then a double-click event with a click count of 2 at the same
            /// pixel, the order in which real input arrives.
            /// </summary>
            private static void DoubleClickAt(DrawingPanel dp, float x, float y)
        {
            Point p = dp.ConvertToUcs(new PointF(x, y));
            ClickAt(dp, x, y);
            typeof(Control).GetMethod("OnMouseDoubleClick", Priv).Invoke(dp, new object[] { new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0) });
        }

        /// <summary>
        /// Three clicks and a closing double-click give a four-point polygon; the frmLocation
        /// answer stores Location "Outside", and no lines are added on the way.
        /// </summary>
        [Fact]
        public void OutlinePolygonMenu_ClicksAndADoubleClick_DrawAPolygonWithItsLocation()
        {
            string root = Settings();
            using (Answers a = new Answers())
            {
                bool asked = false;
                a.On<frmLocation>(d => { asked = true; Click(d, "btnUpdate"); });
                frmDesigner f = Open();
                Job(f, root);
                Ctl<RadioButton>(f, "rdoOutline").PerformClick();
                Ctl<ToolStripMenuItem>(f, "ctmPolygon").PerformClick();
                Ctl<Button>(f, "btnAdd").PerformClick();
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                ClickAt(dp, 0, 0);
                ClickAt(dp, 5460, 0);
                ClickAt(dp, 5460, 3640);
                DoubleClickAt(dp, 0, 3640);

                Assert.Empty(a.Messages);
                Assert.True(asked);
                Assert.Empty(dp.Lines);
                PolygonObject outline = dp.Polygons.Cast<PolygonObject>().Single();
                Assert.Equal(4, outline.Points.Length);
                Assert.Equal("Outside", outline.Info["Location"].ToString());
            }
        }

        /// <summary>
        /// The text is picked at a point 4 pixels inside its top-left corner, converted back to
        /// drawing coordinates. Positions are compared in panel pixels, so rounding between pixels
        /// and drawing units does not make the comparison fail.
        /// </summary>
        [Fact]
        public void TextMoveAndCopy_PickThenClick_AndUndoTakesTheCopyBack()
        {
            string root = Settings();
            using (Answers a = new Answers())
            {
                a.On<frmText>(d => { Type(d, "txtText", "A-1"); Click(d, "btnOk"); });
                frmDesigner f = Open();
                Job(f, root);
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                Ctl<RadioButton>(f, "rdoText").PerformClick();
                Ctl<Button>(f, "btnAdd").PerformClick();
                ClickAt(dp, 0, 0);
                StringObject text = dp.Strings.Cast<StringObject>().Single();
                Point at = dp.ConvertToUcs(text.LeftTop);
                PointF inside = dp.ConvertToWcs(new Point(at.X + 4, at.Y + 4));

                Ctl<Button>(f, "btnMove").PerformClick();
                ClickAt(dp, inside.X, inside.Y);
                ClickAt(dp, 1820, 910);
                Assert.Same(text, dp.Strings.Cast<StringObject>().Single());
                Assert.Equal(dp.ConvertToUcs(new PointF(1820, 910)), dp.ConvertToUcs(text.LeftTop));

                // The pick point is taken again from the moved text, since the earlier one no
                // longer lies on it.
                at = dp.ConvertToUcs(text.LeftTop);
                inside = dp.ConvertToWcs(new Point(at.X + 4, at.Y + 4));
                Ctl<Button>(f, "btnCopy").PerformClick();
                ClickAt(dp, inside.X, inside.Y);
                ClickAt(dp, 3640, 910);
                Assert.Equal(2, dp.Strings.Count);
                Assert.Equal("A-1", dp.Strings[1].Text);
                Assert.Equal(dp.ConvertToUcs(new PointF(3640, 910)), dp.ConvertToUcs(dp.Strings[1].LeftTop));

                // Undo takes back only the copy, leaving the moved original alone at (1820, 910).
                Ctl<ToolStripMenuItem>(f, "mnuUndo").PerformClick();
                Assert.Empty(a.Messages);
                Assert.Equal(dp.ConvertToUcs(new PointF(1820, 910)), dp.ConvertToUcs(dp.Strings.Cast<StringObject>().Single().LeftTop));
            }
        }

        /// <summary>
        /// BeamOther and BaseOther are the composite-part layers of the two tabs and are removed;
        /// the BeamJoint point stays. The one recorded message is the box the command shows.
        /// </summary>
        [Fact]
        public void DeleteAllCompositeParts_TakesThoseOfBothTabs()
        {
            Settings();
            using (Answers a = new Answers())
            {
                frmDesigner f = Open();
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                foreach (LayerEnum layer in new[] { LayerEnum.BeamOther, LayerEnum.BaseOther, LayerEnum.BeamJoint })
                    dp.Points.Add(new PointObject(new PointF(910, 0), "1", PointShapeEnum.Circle, new SizeF(50, 50), Color.Red, 1f, System.Drawing.Drawing2D.DashStyle.Solid, layer.ToString()));
                Ctl<ToolStripMenuItem>(f, "mnuDeleteBlockParts").PerformClick();

                Assert.Single(a.Messages);
                Assert.Equal(LayerEnum.BeamJoint.ToString(), dp.Points.Cast<PointObject>().Single().Layer);
            }
        }

        /// <summary>
        /// On the first pass the error marker is null: the answer empties the thickness and posts
        /// the click, then returns. The next pass reads the ErrorProvider text for the thickness
        /// box and cancels, which must also remove the rectangle DrawSlab added.
        /// </summary>
        [Fact]
        public void SlabDialog_EmptyThickness_IsMarked_AndCancelLeavesNoSlab()
        {
            string root = Settings();
            using (Answers a = new Answers())
            {
                string error = null;
                frmDesigner f = Open();
                Job(f, root);
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                DrawSlab(f, a, d =>
                {
                    // OK is clicked outside the timer's tick, so that a message box it shows is answered.
                    if (error == null)
                    {
                        error = "";
                        Type(d, "txtThickness", "");
                        d.BeginInvoke((Action)(() => Click(d, "btnUpdate")));
                        return;
                    }
                    error = Ctl<ErrorProvider>(d, "err").GetError(d.Controls.Find("txtThickness", true)[0]);
                    Click(d, "btnCancel");
                });

                Assert.Empty(a.Messages);
                Assert.Equal("0より大きい数値を入力して下さい。", error);
                Assert.Empty(dp.Rectangles);
            }
        }

        /// <summary>
        /// Default.Setting.xml is copied into the job folder so that the slab table named Default
        /// can be read during assignment.
        /// </summary>
        [Fact]
        public void AssignSlabBars_ByTheSlabTable_ThenByMaximumLength()
        {
            string root = Settings();
            using (Answers a = new Answers())
            {
                a.On<frmLayoutSlabBar>(d => Click(d, "btnOk"));
                frmDesigner f = Open();
                Job(f, root);
                File.Copy(Path.Combine(root, "table", "Default.Setting.xml"), Path.Combine(root, "job", "Default.Setting.xml"));
                RectangleObject byTable = DrawSlab(f, a, d =>
                {
                    foreach (string x in new[] { "H", "V" })
                    {
                        ((RadioButton)d.Controls.Find("rdo" + x + "SlabTable", true)[0]).Checked = true;
                        Type(d, "txt" + x + "SlabTable", "Default");
                    }
                    Click(d, "btnUpdate");
                });
                // A lower diameter left unset is stored as the same string the dialog shows by
                // default.
                Assert.Equal("Table", byTable.Info["HAssign"]);
                Assert.Equal("Table", byTable.Info["VAssign"]);
                Assert.Equal("無し", byTable.Info["HLowerDiameter"]);
                // Lower layers: one diameter at its own pitch across, two diameters down.
                RectangleObject lower = DrawSlab(f, a, d =>
                {
                    ((ComboBox)d.Controls.Find("cboHLowerDiameter", true)[0]).Text = "D13";
                    ((ComboBox)d.Controls.Find("cboVLowerDiameter", true)[0]).Text = "D10D13";
                    foreach (var (box, text) in new[] { ("HLowerPitch", "400"), ("HLowerStart", "100"), ("VLowerPitch", "200"), ("VLowerStart", "100") })
                        Type(d, "txt" + box, text);
                    Click(d, "btnUpdate");
                });
                RectangleObject byLength = DrawSlab(f, a);
                Ctl<ToolStripMenuItem>(f, "mnuAssignSlab").PerformClick();

                Assert.Empty(a.Messages);
                foreach (RectangleObject slab in new[] { byTable, byLength })
                {
                    Assert.NotEqual("", slab.Info["HorizontalBars"].ToString());
                    Assert.NotEqual("", slab.Info["VerticalBars"].ToString());
                }
                // In the expected strings, the part after % holds the lower bars: D13 at pitch 400
                // with 11 rows against 20 upper rows at 200, and the D10D13 vertical run split 15
                // and 14, which together make 29.
                Assert.Equal("10I-5900,20%13I-6000,11", lower.Info["HorizontalBars"].ToString());
                Assert.Equal("10I-4050,29%13I-4200,15$10I-4200,14", lower.Info["VerticalBars"].ToString());
            }
        }

        /// <summary>
        /// FootingFolder.xml is rewritten so that the contractor 標準 points at a folder holding F1
        /// and F2; on a new job, frmInfo with every section checked, then the save dialog, must
        /// leave both section files in the job folder.
        /// </summary>
        [Fact]
        public void JobInfo_FirstTimeOnANewJob_KeepsTheChosenSections()
        {
            string root = Settings();
            string sections = Path.Combine(root, "sections");
            Directory.CreateDirectory(sections);
            foreach (string name in new[] { "F1", "F2" })
                File.Copy(Shipped(Path.Combine("Template", "L.Footing.xml")), Path.Combine(sections, name + ".Footing.xml"));
            File.WriteAllText(Path.Combine(root, "table", "FootingFolder.xml"),
                "<Rbf><FootingFolder><F_Contractor>標準</F_Contractor><F_Nuno>" + sections + "</F_Nuno><F_Parts /></FootingFolder></Rbf>");
            string folder = Path.Combine(root, "job", "山田邸");
            Directory.CreateDirectory(folder);
            using (Answers a = new Answers())
            {
                a.On<frmInfo>(d =>
                {
                    Type(d, "txtJobTitle", "山田邸");
                    d.Controls.Find("cboContractor", true)[0].Text = "標準";
                    ComboBox type = (ComboBox)d.Controls.Find("cboFootingType", true)[0];
                    // The selection is cleared first because setting the item already selected
                    // raises no change event, and the section list is filled from that event.
                    type.SelectedIndex = -1;
                    type.SelectedItem = "布基礎";
                    CheckedListBox list = (CheckedListBox)d.Controls.Find("clbFooting", true)[0];
                    for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, true);
                    Click(d, "btnOk");
                });
                frmDesigner f = Open();
                a.File = Ctl<SaveFileDialog>(f, "sfd");
                a.FileName = Path.Combine(folder, "山田邸.rbf");
                Ctl<ToolStripMenuItem>(f, "mnuInfo").PerformClick();

                Assert.Empty(a.Messages);
                Assert.Equal(new[] { "F1.Footing.xml", "F2.Footing.xml" }, Directory.GetFiles(folder, "*.Footing.xml").Select(Path.GetFileName).OrderBy(n => n));
            }
        }

        /// <summary>
        /// The image file is 40 by 30 pixels, while its size in the drawing is 9100 by 6825. After
        /// saving, New drops the image; opening the file must load both the bitmap and the drawing
        /// size again.
        /// </summary>
        [Fact]
        public void SaveAs_ThenOpen_GivesBackTheBackgroundImage()
        {
            string root = Settings();
            string image = Path.Combine(root, "plan.bmp");
            using (Bitmap bmp = new Bitmap(40, 30)) bmp.Save(image, System.Drawing.Imaging.ImageFormat.Bmp);
            string file = Path.Combine(root, "job", "山田邸.rbf");
            using (Answers a = new Answers())
            {
                frmDesigner f = Open();
                Job(f, root);
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                Rbf rbf = Ctl<Rbf>(f, "m_Rbf");
                // What 挿入 and the two base-point clicks leave.
                rbf.ImageFile = image;
                rbf.ImageOrigin = new PointF(0, 0);
                rbf.ImageSize = new Size(9100, 6825);
                dp.ImageData = Image.FromFile(image);
                a.File = Ctl<SaveFileDialog>(f, "sfd");
                a.FileName = file;
                Ctl<ToolStripMenuItem>(f, "mnuSave").PerformClick();
                Ctl<ToolStripMenuItem>(f, "mnuNew").PerformClick();
                Assert.Null(dp.ImageData);

                a.File = Ctl<OpenFileDialog>(f, "ofd");
                a.FileName = file;
                Ctl<ToolStripMenuItem>(f, "mnuOpen").PerformClick();

                Assert.Empty(a.Messages);
                Assert.Equal(new Size(40, 30), dp.ImageData.Size);
                Assert.Equal(new Size(9100, 6825), dp.ImageSize);
            }
        }

        /// <summary>
        /// Adds a red circle point of size 50 on the given layer and returns it, so the test can
        /// check its Visible or Locked state.
        /// </summary>
        private static PointObject AddPoint(DrawingPanel dp, LayerEnum layer, float x, float y, string name)
        {
            PointObject pt = new PointObject(new PointF(x, y), name, PointShapeEnum.Circle, new SizeF(50, 50), Color.Red, 1f, System.Drawing.Drawing2D.DashStyle.Solid, layer.ToString());
            dp.Points.Add(pt);
            return pt;
        }

        /// <summary>
        /// The Hokyo layer starts shown; the menu item unchecks the check box and hides the point,
        /// and checking the box checks the menu again and shows the point.
        /// </summary>
        [Fact]
        public void HokyoLayer_MenuAndCheckBoxFollowEachOther_AndHideThePoints()
        {
            Settings();
            using (Answers a = new Answers())
            {
                frmDesigner f = Open();
                PointObject pt = AddPoint(Ctl<DrawingPanel>(f, "dp"), LayerEnum.BeamHokyo, 910, 0, "1");
                ToolStripMenuItem menu = Ctl<ToolStripMenuItem>(f, "mnuShowHokyo");
                CheckBox box = Ctl<CheckBox>(f, "chkHokyo");
                menu.PerformClick();
                Assert.False(box.Checked);
                Assert.False(pt.Visible);
                box.Checked = true;
                Assert.True(menu.Checked);
                Assert.True(pt.Visible);
            }
        }

        /// <summary>
        /// frmLock is accepted with OK; lock and release must each take the composite points of
        /// both tabs, BeamOther and BaseOther.
        /// </summary>
        [Fact]
        public void LockAndRelease_TakeTheCompositePartsOfBothTabs()
        {
            Settings();
            using (Answers a = new Answers())
            {
                a.On<frmLock>(d => Click(d, "btnOk"));
                frmDesigner f = Open();
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                AddPoint(dp, LayerEnum.BeamOther, 910, 0, "1");
                AddPoint(dp, LayerEnum.BaseOther, 910, 0, "1");
                Ctl<ToolStripMenuItem>(f, "mnuSetLock").PerformClick();
                Assert.All(dp.Points.Cast<PointObject>(), p => Assert.True(p.Locked));
                Ctl<ToolStripMenuItem>(f, "mnuReleaseLock").PerformClick();
                Assert.All(dp.Points.Cast<PointObject>(), p => Assert.False(p.Locked));
                Assert.Empty(a.Messages);
            }
        }

        /// <summary>
        /// DrawPointNumber writes the joint point's number, and toggling chkCode writes the
        /// standalone unit's code. Dragging from (700, -200) to (1200, 1200) encloses both points
        /// at x 910, and a move of 910 in X must rewrite both texts with tags carrying x 1820.
        /// </summary>
        [Fact]
        public void AreaMove_WritesTheMovedPointsNumberAndUnitCodeAgain()
        {
            Settings();
            using (Answers a = new Answers())
            {
                a.On<frmDistance>(d => { Type(d, "txtX", "910"); Type(d, "txtY", "0"); Click(d, "btnOk"); });
                frmDesigner f = Open();
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                Call(f, "DrawPointNumber", AddPoint(dp, LayerEnum.BeamJoint, 910, 0, "1"));
                AddPoint(dp, LayerEnum.StandAlone, 910, 910, "S1");
                CheckBox code = Ctl<CheckBox>(f, "chkCode");
                code.Checked = false;
                code.Checked = true;
                Ctl<ToolStripMenuItem>(f, "mnuAreaMove").PerformClick();
                Point from = dp.ConvertToUcs(new PointF(700, -200)), to = dp.ConvertToUcs(new PointF(1200, 1200));
                typeof(Control).GetMethod("OnMouseDown", Priv).Invoke(dp, new object[] { new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0) });
                foreach (string m in new[] { "OnMouseMove", "OnMouseUp" })
                    typeof(Control).GetMethod(m, Priv).Invoke(dp, new object[] { new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0) });

                Assert.Empty(a.Messages);
                Assert.Equal(new[] { "1:Point:BeamJoint:1820,0", "S1:Unit:1820,910" },
                    dp.Strings.Cast<StringObject>().Select(s => s.Text + ":" + s.Tag).OrderBy(t => t));
            }
        }

        /// <summary>
        /// Tab index 1 with the joint radio and Add arms point drawing. Without job information the
        /// click is refused with one message box; no point is added and no undo state is recorded.
        /// </summary>
        [Fact]
        public void PointWithoutJobInfo_IsRefused_AndLeavesNoUndo()
        {
            Settings();
            using (Answers a = new Answers())
            {
                frmDesigner f = Open();
                DrawingPanel dp = Ctl<DrawingPanel>(f, "dp");
                Ctl<TabControl>(f, "tab").SelectedIndex = 1;
                Ctl<RadioButton>(f, "rdoJoint").PerformClick();
                Ctl<Button>(f, "btnAdd").PerformClick();
                ClickAt(dp, 910, 0);

                Assert.Equal(new[] { "物件情報の設定が行われていません。" }, a.Messages);
                Assert.Empty(dp.Points);
                Assert.False(Ctl<ToolStripButton>(f, "tbtUndo").Enabled);
            }
        }
}
}
