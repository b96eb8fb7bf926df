/*
 * Checks DrawingPanel with xUnit facts. They save every object collection, JobInfo and X to a
 * temporary XML file and load them back, and they check the screen/world conversion under zoom and
 * shift. The other facts drive the panel with synthetic mouse events through the MousePanel
 * subclass, then check the events it raises and the objects it draws, picks, measures and
 * stretches. Each fact builds its own panel, so no state passes between facts.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using SYRALIO;
using Xunit;

namespace RebarFactory.Tests
{
    /// <summary>
    /// DrawingPanel: the XML round trip, the screen/world conversion, drawing and picking with
    /// the mouse and the measurements.
    /// </summary>
    public class DrawingPanelTests
    {
        // Reaches the protected mouse handlers.
        private class MousePanel : DrawingPanel
        {
            /// <summary>
            /// Raises a down and then an up at one point with a click count of 1. OnMouseClick is
            /// never called, so only the down and up handlers see this click.
            /// </summary>
            public void ClickAt(Point p, MouseButtons button = MouseButtons.Left)
            {
                OnMouseDown(new MouseEventArgs(button, 1, p.X, p.Y, 0));
                OnMouseUp(new MouseEventArgs(button, 1, p.X, p.Y, 0));
            }

            /// <summary>
            /// The single move goes straight to the end point with the left button reported as held
            /// (click count 0), before the release at that point.
            /// </summary>
            public void InvokeDrag(Point from, Point to)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            }

            /// <summary>
            /// Follows the second press of a WinForms double-click: a down with click count 2, then
            /// the double-click event, then the up.
            /// </summary>
            public void DoubleClickAt(Point p)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0));
                OnMouseDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            }
        }

        // A 400 x 300 panel showing 0..4000 by 0..3000 with 50 px margins left and bottom.
        private static MousePanel NewPanel()
        {
            MousePanel dp = new MousePanel();
            dp.LeftMargin = 50;
            dp.BottomMargin = 50;
            dp.XGrid = 8;
            dp.XPitch = 500;
            dp.YGrid = 6;
            dp.YPitch = 500;
            // The size is the 400 x 300 plot plus the two 50 px margins. Grid times pitch gives 8
            // x 500 = 4000 wide and 6 x 500 = 3000 high, about 10 world units per pixel.
            // UpdateRatio runs after all of these are set.
            dp.Size = new Size(450, 350);
            dp.UpdateRatio();
            return dp;
        }

        [Fact]
        public void SaveThenLoadGivesBackEveryObjectKind()
        {
            DrawingPanel dp = new DrawingPanel();
            LineObject line = new LineObject(new PointF(0, 0), new PointF(1000, 0), "B1", Color.Blue, 2f, DashStyle.Dash, "Beam");
            line.Info.Set("Pitch", 200f);
            line.Info.Set("IsSymmetry", true);
            dp.Lines.Add(line);
            dp.BaseLines.Add(new LineObject(new PointF(0, -500), new PointF(0, 5000), "X1", Color.SkyBlue, 0.5f, DashStyle.DashDot, "BaseLine"));
            dp.Points.Add(new PointObject(new PointF(10, 20), "P", PointShapeEnum.Ring, new SizeF(200, 200), Color.LightPink, 2f, DashStyle.Solid, "BeamJoint"));
            StringObject so = new StringObject("Ｇ１", new PointF(5, 6), 90f, new Font("Arial", 9f, FontStyle.Bold), Color.Black, "TextBeam");
            so.Tag = "Title";
            dp.Strings.Add(so);
            RectangleObject ro = new RectangleObject(new PointF(0, 3000), new SizeF(2000, 1000), "S1", Color.Chocolate, 1f, DashStyle.Solid, "SlabArea");
            ro.Info.Set("HAssign", "MaxLength");
            dp.Rectangles.Add(ro);
            dp.Polygons.Add(new PolygonObject(new PointF[] { new PointF(0, 0), new PointF(100, 0), new PointF(0, 100) }, "", Color.Black, 1f, DashStyle.Dot, "Outline"));
            dp.Polylines.Add(new PolylineObject(new PointF[] { new PointF(0, 0), new PointF(50, 50), new PointF(100, 0) }, "", Color.Green, 3f, DashStyle.Solid, "Stirrup"));
            dp.Arcs.Add(new ArcObject(new PointF(1, 2), 30f, 0f, 90f, "", Color.Blue, 1f, DashStyle.Solid, "Stirrup"));
            dp.Dimensions.Add(new DimensionObject(new PointF(0, 0), new PointF(0, 600), "600", DimLayoutEnum.Left, DimTextLocationEnum.Inside, 5f, 10f) { Layer = "Dimension" });
            DataTable dt = new DataTable();
            dt.Columns.Add("F_Parts", typeof(string));
            dt.Columns.Add("F_Quantity", typeof(int));
            dt.Rows.Add("D13", 12);
            dp.Tables.Add(new TableObject(dt, new PointF(0, 0), 1) { Layer = "Table" });
            dp.JobInfo.Set("PartsType", "立上り");
            dp.JobInfo.Set("DrawingAreaX", 800);
            dp.X = 150f;
            // A GUID in the name keeps concurrent runs apart, and the finally block deletes the
            // file even when an assertion fails.
            string file = Path.Combine(Path.GetTempPath(), "dp_" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                dp.Save(file);
                DrawingPanel back = new DrawingPanel();
                back.Load(file, false, false);

                LineObject l = back.Lines[0];
                Assert.Equal(new PointF(1000, 0), l.End);
                Assert.Equal("Beam", l.Layer);
                Assert.Equal("B1", l.Name);
                Assert.Equal(DashStyle.Dash, l.Style);
                // Pitch and IsSymmetry were stored as a float and a bool, so these checks cover
                // typed Info values and not only strings.
                Assert.Equal(200f, l.Info["Pitch"]);
                Assert.Equal(true, l.Info["IsSymmetry"]);
                Assert.Equal("BaseLine", back.BaseLines[0].Layer);
                Assert.Equal(PointShapeEnum.Ring, back.Points[0].Shape);
                Assert.Equal("BeamJoint", back.Points[0].Layer);
                Assert.Equal("Ｇ１", back.Strings[0].Text);
                Assert.Equal("Title", back.Strings[0].Tag);
                Assert.Equal(90f, back.Strings[0].Angle);
                Assert.Equal(FontStyle.Bold, back.Strings[0].Font.Style);
                Assert.Equal("SlabArea", back.Rectangles[0].Layer);
                Assert.Equal("MaxLength", back.Rectangles[0].Info["HAssign"]);
                Assert.Equal(new SizeF(2000, 1000), back.Rectangles[0].Size);
                Assert.Equal(3, back.Polygons[0].Points.Length);
                Assert.Equal(new PointF(50, 50), back.Polylines[0].Points[1]);
                Assert.Equal(30f, back.Arcs[0].Radius);
                DimensionObject dim = (DimensionObject)back.Dimensions[0];
                Assert.Equal("Dimension", dim.Layer);
                Assert.Equal(DimLayoutEnum.Left, dim.Layout);
                Assert.Equal(600f, dim.Value);
                // Row 0 of the table text holds the column names, so the data row "D13" is read at
                // row 1 and "F_Quantity" at row 0, column 1.
                Assert.Equal("D13", back.Tables[0].GetText(1, 0));
                Assert.Equal("F_Quantity", back.Tables[0].GetText(0, 1));
                Assert.Equal("立上り", back.JobInfo["PartsType"]);
                Assert.Equal(800, back.JobInfo["DrawingAreaX"]);
                Assert.Equal(150f, back.X);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ConvertToWcsAndUcsInvertEachOtherUnderZoomAndShift()
        {
            MousePanel dp = NewPanel();
            // World (0, 0) lands at x 50, the left margin, and y 300, the panel height 350 less
            // the bottom margin 50. Screen y grows downward while world y grows upward.
            Assert.Equal(new Point(50, 300), dp.ConvertToUcs(PointF.Empty));
            dp.Zoom(new Point(200, 100), 2.5f, 1.2f, 0.833f);
            dp.Shift(-300f, 120f);
            PointF w = new PointF(1234f, 2345f);
            Point s = dp.ConvertToUcs(w);
            PointF back = dp.ConvertToWcs(s);
            // ConvertToUcs rounds to whole pixels, so the round trip may be off by up to one
            // pixel, measured here in world units by ConvertToWcs(1).
            Assert.True(Math.Abs(back.X - w.X) <= dp.ConvertToWcs(1) && Math.Abs(back.Y - w.Y) <= dp.ConvertToWcs(1));
            // Going from screen to world and back gives the exact pixel again.
            Assert.Equal(new Point(250, 80), dp.ConvertToUcs(dp.ConvertToWcs(new Point(250, 80))));
        }

        [Fact]
        public void LineDrawnInDrawLineModeLandsInLines()
        {
            MousePanel dp = NewPanel();
            dp.Lines.Layer = "Outline";
            dp.Lines.Color = Color.Black;
            dp.Mode = ModeEnum.DrawLine;
            int before = 0, drawn = -1;
            // Two clicks make one line, so the before-add event fires once and the new line is at
            // index 0, with the layer set on the collection above.
            dp.LinesBeforeAdd += (s, e) => before++;
            dp.LineDrawn += (s, e) => drawn = e.Index;
            dp.ClickAt(dp.ConvertToUcs(new PointF(0, 0)));
            dp.ClickAt(dp.ConvertToUcs(new PointF(2000, 0)));
            Assert.Equal(1, before);
            Assert.Equal(0, drawn);
            Assert.Single(dp.Lines);
            Assert.Equal("Outline", dp.Lines[0].Layer);
            // The comparison is to 0 decimals. The clicked points pass through whole pixels of
            // about 10 world units each.
            Assert.Equal(2000f, dp.Lines[0].GetLength(), 0);
        }

        [Fact]
        public void ClickInSelectModeRaisesTheSelectedEventOfThePickedKind()
        {
            MousePanel dp = NewPanel();
            dp.Lines.Add(new LineObject(new PointF(0, 1000), new PointF(3000, 1000)));
            dp.Points.Add(new PointObject(new PointF(2000, 2000), "", PointShapeEnum.Circle, new SizeF(100, 100), Color.Red, 1f));
            dp.Mode = ModeEnum.FindLineForEdit;
            int line = -1, point = -1;
            dp.LineSelected += (s, e) => line = e.Index;
            dp.PointSelected += (s, e) => point = e.Index;
            // The click is 10 units above the line, about one pixel at this scale.
            dp.ClickAt(dp.ConvertToUcs(new PointF(1500, 1010)));
            Assert.Equal(0, line);
            Assert.Contains(dp.Lines[0], dp.SelectedLines);
            // A disabled point isn't picked, so PointSelected stays silent and point remains -1.
            dp.Points[0].Enabled = false;
            dp.ClickAt(dp.ConvertToUcs(new PointF(2000, 2000)));
            Assert.Equal(-1, point);
            dp.Points[0].Enabled = true;
            dp.ClickAt(dp.ConvertToUcs(new PointF(2000, 2000)));
            Assert.Equal(0, point);
        }

        [Fact]
        public void MeasuresDistanceBetweenPointsAndParallelLinesAndArea()
        {
            MousePanel dp = NewPanel();
            float result = float.NaN;
            dp.FinishMeasuring += (s, e) => result = e.Result;
            dp.Mode = ModeEnum.DistanceFromPtoP;
            dp.ClickAt(dp.ConvertToUcs(new PointF(0, 0)));
            dp.ClickAt(dp.ConvertToUcs(new PointF(3000, 0)));
            // Two clicks 3000 apart give 3000 to 0 decimals.
            Assert.Equal(3000f, result, 0);

            dp.Lines.Add(new LineObject(new PointF(0, 500), new PointF(3000, 500)));
            dp.Lines.Add(new LineObject(new PointF(0, 2500), new PointF(3000, 2500)));
            dp.Lines.Add(new LineObject(new PointF(3500, 0), new PointF(3500, 3000)));
            dp.Mode = ModeEnum.DistanceFromLtoL;
            // Clicks on the lines at y 500 and y 2500 measure the 2000 gap between them.
            dp.ClickAt(dp.ConvertToUcs(new PointF(1000, 500)));
            dp.ClickAt(dp.ConvertToUcs(new PointF(1000, 2500)));
            Assert.Equal(2000f, result, 0);
            // The horizontal line at y 500 and the vertical one at x 3500 aren't parallel, so the
            // result is -1.
            dp.ClickAt(dp.ConvertToUcs(new PointF(1000, 500)));
            dp.ClickAt(dp.ConvertToUcs(new PointF(3500, 1500)));
            Assert.Equal(-1f, result);

            dp.Mode = ModeEnum.Area;
            dp.IsSnapFree = true;
            dp.ClickAt(dp.ConvertToUcs(new PointF(0, 0)));
            dp.ClickAt(dp.ConvertToUcs(new PointF(2000, 0)));
            dp.ClickAt(dp.ConvertToUcs(new PointF(2000, 1000)));
            // The double-click adds the fourth corner and ends the measurement, giving the 2000 x
            // 1000 rectangle an area of 2,000,000.
            dp.DoubleClickAt(dp.ConvertToUcs(new PointF(0, 1000)));
            Assert.Equal(2000000f, result, 0);
        }

        [Fact]
        public void StretchWindowMovesOnlyTheVerticesInsideIt()
        {
            MousePanel dp = NewPanel();
            dp.Lines.Add(new LineObject(new PointF(0, 1000), new PointF(2000, 1000)));
            dp.Rectangles.Add(new RectangleObject(new PointF(1000, 2500), new SizeF(1000, 1000)));
            dp.Points.Add(new PointObject(new PointF(500, 500), "", PointShapeEnum.Circle, new SizeF(100, 100), Color.Red, 1f));
            dp.Mode = ModeEnum.StretchShape;
            int selected = 0;
            dp.ObjectSelected += (s, e) => selected = e.Index;
            // A window round the right end of the line and the right side of the rectangle.
            Point a = dp.ConvertToUcs(new PointF(1800, 3000)), b = dp.ConvertToUcs(new PointF(2200, 800));
            // The window spans x 1800..2200 and y 800..3000. It holds the line's end (2000, 1000)
            // but not its start (0, 1000), and the point at (500, 500) lies outside it.
            dp.InvokeDrag(a, b);
            Assert.Equal(2, selected);
            // A 500 shift in x moves only the caught vertices: the line's end goes to 2500, and
            // the rectangle keeps Left 1000 while its width grows from 1000 to 1500.
            ArrayList changed = dp.Stretch(500f, 0f, true);
            Assert.Equal(2, changed.Count);
            Assert.Equal(new PointF(0, 1000), dp.Lines[0].Start);
            Assert.Equal(new PointF(2500, 1000), dp.Lines[0].End);
            Assert.Equal(1000f, dp.Rectangles[0].Left);
            Assert.Equal(1500f, dp.Rectangles[0].Size.Width);
            Assert.Equal(new PointF(500, 500), dp.Points[0].Point);
        }
    }
}
