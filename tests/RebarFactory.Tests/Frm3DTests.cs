using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using OpenTK.Mathematics;
using RebarFactory;
using SYRALIO;
using Xunit;

namespace RebarFactory.Tests
{
    /// <summary>
    /// frm3D (出図 &gt; 3D) on a small job: one beam unit "A" (0,0)–(0,3000) with its section file
    /// A.Footing.xml (one bar of each kind, a J stirrup, a straight base bar), one slab
    /// area and four grid lines. GL is the OpenTK stand-in, so the tests read what frm3D built and
    /// which buffers a paint hands to GL.DrawArrays.
    /// </summary>
    [Collection("AppData")] // sets the shared Rbf.BaseInfoFileName while the form loads
    public class Frm3DTests
    {
        private const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;

        private static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, Priv).GetValue(o); }

        private static LineObject Line(float x1, float y1, float x2, float y2, string layer, string name = "")
        {
            return new LineObject(new PointF(x1, y1), new PointF(x2, y2), name, Color.Black, 1f, DashStyle.Solid, layer);
        }

        /// <summary>Writes the job (section file in a temp job folder) and opens frm3D as mnu3D_Click does.</summary>
        private static frm3D Open()
        {
            string folder = Path.Combine(Path.GetTempPath(), "frm3D_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);

            DrawingPanel sec = new DrawingPanel();
            foreach (var (x, y, layer) in new[] { (0f, -50f, "UpperMainBar"), (0f, -550f, "LowerMainBar"), (0f, -300f, "MidBar"), (150f, -650f, "TransmitBar") })
            {
                PointObject bar = new PointObject(new PointF(x, y), "", PointShapeEnum.Circle, new SizeF(13f, 13f), Color.Black, 1f, DashStyle.Solid, layer);
                bar.Info["Diameter"] = "D13";
                sec.Points.Add(bar);
            }
            foreach (LineObject lo in new[] { Line(0, -30, 0, -580, "Stirrup"), Line(0, -580, 150, -580, "Stirrup"), Line(150, -580, 250, -480, "Stirrup") })
            { lo.Info["Diameter"] = "D10"; sec.Lines.Add(lo); }
            LineObject baseBar = Line(-200, -560, 200, -560, "BaseBar");
            baseBar.Info["Diameter"] = "D13";
            sec.Lines.Add(baseBar);
            sec.Save(Rbf.GetFootingFile(folder, "A"));

            DrawingPanel dp = new DrawingPanel();
            dp.BaseLines.Add(Line(0, -500, 0, 3500, "BaseLine", "X1"));
            dp.BaseLines.Add(Line(2000, -500, 2000, 3500, "BaseLine", "X2"));
            dp.BaseLines.Add(Line(-500, 0, 2500, 0, "BaseLine", "Y1"));
            dp.BaseLines.Add(Line(-500, 3000, 2500, 3000, "BaseLine", "Y2"));
            LineObject unit = Line(0, 0, 0, 3000, "Beam", "A");
            foreach (var (key, value) in new[] { ("FootingTopLevel", "400"), ("LeftClearance", "0"), ("RightClearance", "0"), ("Pitch", "200"), ("StartPosition", "50"), ("MaxRemain", "100") })
                unit.Info[key] = value;
            dp.Lines.Add(unit);
            RectangleObject slab = new RectangleObject(new PointF(100f, 2900f), new SizeF(1000f, 1000f), "S1", Color.Black, 1f, DashStyle.Solid, "SlabArea");
            foreach (var (key, value) in new[] { ("HorizontalBarList", "A-970"), ("HDiameter", "D10"), ("HAssign", "MaxLength"), ("HStart", "100"), ("HPitch", "200"),
                ("VerticalBarList", "A-970"), ("VDiameter", "D10"), ("VAssign", "MaxLength"), ("VStart", "100"), ("VPitch", "200"), ("Level", "0"), ("Thickness", "150") })
                slab.Info[key] = value;
            // One-piece bars, 左 ｽﾄﾚｰﾄ and 右 L曲げ each way.
            foreach (string d in new[] { "H", "V" })
                foreach (var (key, value) in new[] { ("LeftShape", "ｽﾄﾚｰﾄ"), ("RightShape", "L曲げ"), ("LeftLength", "0"), ("RightLength", "100"), ("JointLength", "0") })
                    slab.Info[d + key] = value;
            dp.Rectangles.Add(slab);

            Rbf rbf = new Rbf();
            rbf.CurrentJobFolder = folder;
            // The unit's parts table reads the bend allowances from the settings copy of BaseInfo.xml; use the shipped one.
            string baseInfo = rbf.BaseInfoFileName;
            rbf.BaseInfoFileName = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "BaseInfo.xml");

            // A message box from frm3D's catch blocks would block the test; close it and fail instead.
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
            frm3D form = new frm3D(rbf, dp);
            form.Show();
            Application.DoEvents();
            guard.Stop();
            rbf.BaseInfoFileName = baseInfo;
            Assert.True(message == null, message);
            return form;
        }

        private static Control Ctl(frm3D form, string name) { return form.Controls[name]; }

        private static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).Length < 0.01f, $"({actual.X}, {actual.Y}, {actual.Z})"); }

        [Fact]
        public void OpeningBuildsTheBuffersOfEveryBarKindFromTheJob()
        {
            using (frm3D form = Open())
            {
                var beam = Get<List<BufferGLX>>(form, "m_BeamBar");
                // One main bar each: body quads + end-cap triangles; a pipe body is 24 quads of 4 vertices × 6 floats.
                Assert.Equal(2, beam.Count(b => b.Name == "UpperMainBar"));
                Assert.Equal(2, beam.Count(b => b.Name == "LowerMainBar"));
                Assert.Equal(2, beam.Count(b => b.Name == "MidBar"));
                Assert.Equal(2, beam.Count(b => b.Name == "TransmitBar"));
                Assert.Equal(24 * 4 * 6, beam.First(b => b.Name == "UpperMainBar").NofVertices);
                // Stirrups and base bars at 50, 250, … 2850 and the extra one at 2950 (remain 150 > MaxRemain 100).
                Assert.Equal(2 * 16, beam.Count(b => b.Name == "Stirrup"));
                Assert.Equal(2 * 16, beam.Count(b => b.Name == "BaseBar"));
                Assert.All(beam, b => Assert.True(b.NofVertices > 0 && b.PickId > 0));
                // Slab: five rows each way (100, 300, … 900 in a 1000 square), body + caps per row.
                var slab = Get<List<BufferGLX>>(form, "m_SlabBar");
                Assert.Equal(10, slab.Count(b => b.Name == "HSlabBar"));
                Assert.Equal(10, slab.Count(b => b.Name == "VSlabBar"));
                // Each one-piece body keeps its right-end L: straight run + bend + leg.
                Assert.All(slab.Where(b => b.PrimitiveType == PrimitiveType.Quads), b => Assert.Equal(2 * 24 * 4 * 6 + 24 * 24 * 4 * 6, b.NofVertices));
                // Four grid lines, each with its line, two bubbles and two labels.
                var grid = Get<List<BufferGLX>>(form, "m_BaseLine");
                Assert.Equal(4 * 5, grid.Count);
                Assert.Equal(8, grid.Count(b => b.IsTextured));
                Assert.Empty(Get<List<BufferGLX>>(form, "m_JointBar"));
            }
        }

        [Fact]
        public void UncheckingABarTypeLeavesItsBuffersOutOfThePaint()
        {
            using (frm3D form = Open())
            {
                var beam = Get<List<BufferGLX>>(form, "m_BeamBar");
                var stirrups = beam.Where(b => b.Name == "Stirrup").Select(b => b.Number).ToList();
                var mainBars = beam.Where(b => b.Name == "UpperMainBar").Select(b => b.Number).ToList();

                ((CheckBox)Ctl(form, "chkStirrup")).Checked = false;
                Application.DoEvents();
                Assert.DoesNotContain(GL.DrawnBuffers, n => stirrups.Contains(n));
                Assert.Contains(GL.DrawnBuffers, n => mainBars.Contains(n));

                ((CheckBox)Ctl(form, "chkStirrup")).Checked = true;
                Application.DoEvents();
                Assert.Contains(GL.DrawnBuffers, n => stirrups.Contains(n));
            }
        }

        [Fact]
        public void HomeArrowAndWheelMoveTheCamera()
        {
            using (frm3D form = Open())
            {
                MethodInfo key = typeof(frm3D).GetMethod("ProcessCmdKey", Priv);
                key.Invoke(form, new object[] { new Message(), Keys.Home });
                Near(new Vector3(1000f, 2000f, 0f), Get<Vector3>(form, "m_Target"));
                Near(new Vector3(1000f, -2000f, 1000f), Get<Vector3>(form, "m_Eye"));

                // Up moves eye and target 200 along the view flattened onto the ground (+Y here).
                key.Invoke(form, new object[] { new Message(), Keys.Up });
                Near(new Vector3(1000f, 2200f, 0f), Get<Vector3>(form, "m_Target"));
                // A key the view does not use goes on to the form's controls.
                Assert.False((bool)key.Invoke(form, new object[] { new Message(), Keys.Tab }));

                // One wheel notch forward brings the eye to 0.9 of the distance (4123 → 3711).
                Control glc = Ctl(form, "glc");
                typeof(Control).GetMethod("OnMouseWheel", Priv).Invoke(glc, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120) });
                Vector3 eye = Get<Vector3>(form, "m_Eye");
                Assert.Equal(0.9f * (float)Math.Sqrt(4000.0 * 4000.0 + 1000.0 * 1000.0), (eye - new Vector3(1000f, 2200f, 0f)).Length, 1);
                Assert.Equal(1000f, eye.X, 2);
            }
        }

        [Fact]
        public void BirdsEyeLooksDownOnThePlanCentre()
        {
            using (frm3D form = Open())
            {
                ((Button)Ctl(form, "btnBirdsEye")).PerformClick();
                // Centre of the outer grid lines X1/X2 (0, 2000) and Y1/Y2 (0, 3000).
                Near(new Vector3(1000f, 1500f, 0f), Get<Vector3>(form, "m_Target"));
                Near(new Vector3(1000f, 1450f, 20000f), Get<Vector3>(form, "m_Eye"));
            }
        }

        /// <summary>Centre of the ring of vertices at quad corner `corner` of `quads` consecutive quads from `start` (6 floats a vertex).</summary>
        private static Vector3 Ring(List<float> v, int start, int quads, int corner)
        {
            Vector3 c = Vector3.Zero;
            for (int q = 0; q < quads; q++)
            {
                int i = start + (q * 4 + corner) * 6;
                c = c + new Vector3(v[i], v[i + 1], v[i + 2]) * (1f / quads);
            }
            return c;
        }

        /// <summary>
        /// Every bend (TaurusGLX) of a bar must start and end on the end of one of its straight legs
        /// (PipeGLX): checks the arc angles and the rx/ry turning of the bend plane that
        /// JointBarGLX and SlabBarGLX rely on, including an arc given as 270°→90°.
        /// </summary>
        [Fact]
        public void BendsMeetTheirStraightLegs()
        {
            const int pipe = 24 * 4 * 6, bend = 24 * 24 * 4 * 6;
            var o1 = new JointBarGLX("O1", "D16", new[] { new Point3D(600, 0, 500), new Point3D(300, 0, 500), new Point3D(300, 0, 0), new Point3D(300, 400, 0) }, false);
            var hook = new SlabBarGLX(new Point3D(0, 0, 0), new Point3D(1000, 0, 0), "D13", "ｽﾄﾚｰﾄ", "ﾌｯｸ", 0, 0);
            foreach (var (v, pipes, bends) in new[] { (o1.GetVertices(new List<float>(), true), 3, 2), (hook.GetVertices(new List<float>(), true), 2, 1) })
            {
                Assert.Equal(pipes * pipe + bends * bend, v.Count);
                var legEnds = Enumerable.Range(0, pipes).SelectMany(p => new[] { Ring(v, p * pipe, 24, 0), Ring(v, p * pipe, 24, 2) }).ToList();
                for (int b = 0; b < bends; b++)
                {
                    int start = pipes * pipe + b * bend;
                    foreach (Vector3 end in new[] { Ring(v, start, 24, 0), Ring(v, start + bend - 24 * 4 * 6, 24, 3) })
                        Assert.Contains(legEnds, p => (p - end).Length < 0.05f);
                }
            }
        }

        /// <summary>
        /// frm3D gives each quad and cap triangle of PipeGLX.GetVertices the normal (v1 − v0) × (v2 − v0),
        /// so every face must be wound to point out of the bar.
        /// </summary>
        [Fact]
        public void PipeFacesAreWoundOutward()
        {
            Vector3 a = new Vector3(100f, 200f, 300f), b = new Vector3(700f, -100f, 500f);
            PipeGLX p = new PipeGLX(new Point3D(a.X, a.Y, a.Z), new Point3D(b.X, b.Y, b.Z), 16f, Color.Red, true, true);
            Vector3 mid = (a + b) * 0.5f;
            foreach (var (v, n) in new[] { (p.GetVertices().ToList(), 4), (p.GetEndVertices().ToList(), 3) })
            {
                Assert.NotEmpty(v);
                for (int i = 0; i < v.Count; i += n * 3)
                {
                    Vector3 v0 = new Vector3(v[i], v[i + 1], v[i + 2]), v1 = new Vector3(v[i + 3], v[i + 4], v[i + 5]), v2 = new Vector3(v[i + 6], v[i + 7], v[i + 8]);
                    Vector3 normal = Vector3.Cross(v1 - v0, v2 - v0), away = (v0 + v1 + v2) * (1f / 3f) - mid;
                    Assert.True(normal.X * away.X + normal.Y * away.Y + normal.Z * away.Z > 0f);
                }
            }
        }
    }
}
