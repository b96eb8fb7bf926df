/*
 * These tests check the geometry and collection rules of the SYRALIO drawing objects that the
 * assign code works with. Shapes are built by hand with Y pointing up. Lines made with L go on the
 * Beam layer unless another layer is passed, and the searches pick lines by that layer filter. The
 * undo tests cover two kinds of snapshot: cloned collections held in memory, and panel files moved
 * between an undo folder and a redo folder.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RebarFactory;
using SYRALIO;
using Xunit;

namespace RebarFactory.Tests
{
    /// <summary>
    /// Rules the assign jobs rest on: line ends and directions (Y up), containment and crossing,
    /// the Lines/Points searches, polygon sides, sorting, undo/redo order and the Info bag.
    /// </summary>
    public class SyralioObjectsTests
    {
        /// <summary>
        /// The layer filter shared by the searches, so lines on other layers such as Base are
        /// skipped.
        /// </summary>
        private static readonly string[] Beam = { "Beam" };

        private static LineObject L(float x1, float y1, float x2, float y2, string layer = "Beam")
        {
            return new LineObject(new PointF(x1, y1), new PointF(x2, y2), "", Color.Black, 1f, System.Drawing.Drawing2D.DashStyle.Solid, layer);
        }

        [Fact]
        public void Ends_FollowYUpWhateverTheDrawingDirection()
        {
            // Drawn from top to bottom, yet Top is still the end with the greater Y.
            LineObject v = L(0, 1000, 0, 0);
            Assert.Equal(new PointF(0, 1000), v.Top);
            Assert.Equal(new PointF(0, 0), v.Bottom);
            // For a vertical line, Left is its lower end.
            Assert.Equal(v.Bottom, v.Left);
            // A vertical line drawn a hair off plumb still has its lower end as Left.
            Assert.Equal(new PointF(0.005f, 0), L(0, 1000, 0.005f, 0).Left);
            LineObject h = L(500, 0, 0, 0);
            Assert.Equal(new PointF(0, 0), h.Left);
            // h runs from (500,0) to (0,0), so its right end is its Start, and setting Right moves
            // Start to (800,0).
            h.Right = new PointF(800, 0);
            Assert.Equal(new PointF(800, 0), h.Start);
            Assert.True(L(0, 0, 100, 100).IsUpward);
            Assert.True(L(0, 100, 100, 0).IsDownward);
            // A vertical line is not upward, and a horizontal line is not downward.
            Assert.False(v.IsUpward || h.IsDownward);
            Assert.Equal(270f, v.GetAngle(v.Top), 3);
            // h now runs from (800,0) to (0,0). true extends past the end at (0,0) by 100, giving
            // -100. false moves the start at (800,0) outward by -200, which is 200 inward, giving
            // 600.
            Assert.Equal(new PointF(-100, 0), h.GetExtendedPoint(true, 100));
            Assert.Equal(new PointF(600, 0), h.GetExtendedPoint(false, -200));
        }

        [Fact]
        public void BarShape_ReadsEndsAndDirections()
        {
            // A vertical leg drawn downward into a horizontal one drawn right to left is still an L.
            Assert.Equal("L", Rbf.GetBarShape(new Lines { L(0, 500, 0, 0), L(800, 0, 0, 0) }));
            Assert.Equal("V", Rbf.GetBarShape(new Lines { L(0, 100, 100, 0), L(200, 100, 100, 0) }));
            Assert.Equal("U", Rbf.GetBarShape(new Lines { L(0, 100, 100, 0), L(100, 0, 300, 0), L(300, 0, 400, 100) }));
        }

        [Fact]
        public void Contains_StrictExcludesEnds_LimitlessTakesTheWholeLine()
        {
            LineObject h = L(0, 0, 1000, 0);
            Assert.True(h.Contains(new PointF(500, 0)));
            // With false the ends are excluded, so the start point (0,0) is not contained.
            Assert.False(h.Contains(new PointF(0, 0), false));
            Assert.False(h.Contains(new PointF(1500, 0), false));
            // limitless tests against the infinite line through the segment, so (1500,0) beyond
            // the end counts, while a point 1 off the line still does not.
            Assert.True(h.Contains(new PointF(1500, 0), limitless: true));
            Assert.False(h.Contains(new PointF(500, 1), limitless: true));
        }

        [Fact]
        public void EndSearches_SeeEachLineFromOneDirectionOnly()
        {
            // A T at (1000,0): A ends there from the left, B starts there, C rises from it.
            Lines lines = new Lines { L(0, 0, 1000, 0), L(2000, 0, 1000, 0), L(1000, 0, 1000, 1000), L(1000, -500, 1000, 0, "Base") };
            PointF p = new PointF(1000, 0);
            Assert.Equal(0, lines.SearchIndexByRight(Beam, p));
            Assert.Equal(1, lines.SearchIndexByLeft(Beam, p));
            Assert.Equal(2, lines.SearchIndexByBottom(Beam, p));
            // The only line whose top is at p is on the Base layer, so the Beam filter finds none
            // and returns -1.
            Assert.Equal(-1, lines.SearchIndexByTop(Beam, p));
            Assert.Equal(3, lines.SearchIndexByTop(new[] { "Base" }, p));
            Assert.Null(lines.SearchByTop(Beam, new PointF(0, 0)));
            Assert.Equal(2, lines.SearchByEnds(Beam, p, lines[0]).Count);
            Assert.Equal(3, lines.SearchByPoint(Beam, p, true).Count);
            // With false, ends do not count, and no Beam line passes through p in its interior.
            Assert.Empty(lines.SearchByPoint(Beam, p, false));
            Assert.Same(lines[0], lines.SearchByPoint(Beam, new PointF(300, 0), false)[0]);
        }

        [Fact]
        public void CrossSearches_TouchingCountsOnlyWithIncludeEnds()
        {
            LineObject unit = L(0, 0, 3000, 0);
            LineObject through = L(1000, -500, 1000, 500);
            LineObject tee = L(2000, 0, 2000, 800);
            Lines lines = new Lines { unit, through, tee, L(0, 100, 3000, 100), L(4000, -500, 4000, 500) };
            // By default, touching at an end counts, so the tee is included. The parallel line and
            // the line beyond x = 3000 are not.
            Assert.Equal(new[] { through, tee }, lines.SearchCrossLines(Beam, unit));
            Assert.Equal(new[] { through }, lines.SearchCrossLines(Beam, unit, false));
            Assert.Same(tee, lines.SearchCrossLine(Beam, unit, new PointF(2000, 0), true));
            Assert.Equal(-1, lines.SearchCrossLineIndex(Beam, unit, new PointF(2000, 0), false));
            Assert.Equal(1, lines.SearchCrossLineIndex(Beam, unit, new PointF(1000, 0), false));
            // The crossing at (4000,0) lies beyond the unit's end at 3000, so with false it is
            // NaN, while the default call returns the point on the extended line.
            Assert.True(float.IsNaN(unit.GetCrossPoint(lines[4], false).X));
            Assert.Equal(new PointF(4000, 0), unit.GetCrossPoint(lines[4]));
            // Parallel lines never meet, so X is NaN.
            Assert.True(float.IsNaN(unit.GetCrossPoint(lines[3]).X));
        }

        [Fact]
        public void IsDuplicate_NeedsASharedStretch()
        {
            LineObject side = L(0, 0, 1000, 0);
            // The two lines share the stretch from 200 to 600, which counts even though one of
            // them is drawn in reverse.
            Assert.True(L(600, 0, 200, 0).IsDuplicate(side));
            // Touching at the single point x = 1000 is not a shared stretch.
            Assert.False(L(1000, 0, 2000, 0).IsDuplicate(side));
            Assert.False(L(0, 1, 1000, 1).IsDuplicate(side));
        }

        [Fact]
        public void Polygon_SidesFaceOutwardWhicheverWayItRuns()
        {
            PointF[] ccw = { new PointF(0, 0), new PointF(1000, 0), new PointF(1000, 500), new PointF(0, 500) };
            // The same rectangle, but with its corners in reverse order.
            PointF[] cw = { ccw[3], ccw[2], ccw[1], ccw[0] };
            foreach (PolygonObject p in new[] { new PolygonObject(ccw), new PolygonObject(cw) })
            {
                // Sides are named by their position, so both windings give the same answers.
                Assert.Equal(PolygonLocationEnum.Left, p.GetLocation(L(0, 100, 0, 400)));
                Assert.Equal(PolygonLocationEnum.Top, p.GetLocation(L(0, 500, 1000, 500)));
                // The bottom side lies on y = 0 and the right side starts at x = 1000.
                Assert.Equal(0f, p.BottomSide.Sy);
                Assert.Equal(1000f, p.RightSide.Sx);
            }
            PolygonObject square = new PolygonObject(ccw);
            Assert.Equal(PolygonLocationEnum.OnPolygonCoundary, square.GetDuplicatedLocation(L(200, 0, 800, 0)));
            // This line runs from the bottom side to the top side through the inside, so it is
            // inside the polygon rather than on its boundary.
            Assert.Equal(PolygonLocationEnum.InPolygon, square.GetDuplicatedLocation(L(200, 0, 200, 500)));
        }

        [Fact]
        public void PolygonContainsLine_RejectsALineLeavingAConcaveCorner()
        {
            // An L shape without its upper right quarter.
            PolygonObject l = new PolygonObject(new[] { new PointF(0, 0), new PointF(1000, 0), new PointF(1000, 500),
                new PointF(500, 500), new PointF(500, 1000), new PointF(0, 1000) });
            Assert.True(l.Contains(L(0, 0, 1000, 0)));
            Assert.True(l.Contains(L(100, 100, 400, 900)));
            // Both ends lie inside the L, but the midpoint (650,650) falls in the missing upper
            // right quarter.
            Assert.False(l.Contains(L(400, 900, 900, 400)));
        }

        [Fact]
        public void LineSort_DefaultOrdersEachDirectionAlongItsAxis()
        {
            LineObject h1 = L(0, 500, 900, 500), h2 = L(300, 0, 900, 0), v1 = L(800, 0, 800, 900), v2 = L(100, 0, 100, 900);
            List<LineObject> list = new List<LineObject> { v1, h1, v2, h2 };
            list.Sort(new LineSortComparer());
            // By default, horizontal lines come first, ordered by Y (0, then 500), and then
            // vertical lines, ordered by X (100, then 800).
            Assert.Equal(new[] { h2, h1, v2, v1 }, list);
            list.Sort(new LineSortComparer { CompareY = false, SortOrder = SortOrder.Descending });
            // With CompareY false and descending order, all four lines are ordered by their left
            // X: 800, 300, 100, 0.
            Assert.Equal(new[] { v1, h2, v2, h1 }, list);
        }

        [Fact]
        public void UndoRedo_RestoresCollectionCopiesInStackOrder()
        {
            Points points = new Points { new PointObject(new PointF(0, 0), "1", PointShapeEnum.Circle, new SizeF(10, 10), Color.Red, 1f) };
            UndoRedoManager urm = new UndoRedoManager("undo", "redo");
            int undoEvents = 0, redoEvents = 0;
            urm.UndoStackChanged += (s, e) => undoEvents++;
            urm.RedoStackChanged += (s, e) => redoEvents++;

            // Each snapshot is a clone, so later moves and adds on points do not alter what was
            // pushed.
            urm.PushUndo(new UndoRedo("dp", points.Clone()), null);
            points.Move(points[0], 100, 0);
            urm.PushUndo(new UndoRedo("dp", points.Clone()), null);
            points.Add(points[0].Clone());
            Assert.Equal(2, undoEvents);

            // The latest snapshot (X = 100) replaces the contents, which drops the point added
            // after it.
            Assert.Equal("Points", urm.Undo(null));
            Assert.Single(points);
            Assert.Equal(100f, points[0].X);
            Assert.True(urm.AfterUndo && urm.CanRedo);
            urm.Undo(null);
            Assert.Equal(0f, points[0].X);
            // Both snapshots have been used, so there is nothing left to undo.
            Assert.False(urm.CanUndo);

            urm.Redo(null);
            Assert.Equal(100f, points[0].X);
            Assert.True(urm.AfterRedo && !urm.AfterUndo && urm.CanUndo && urm.CanRedo);
            urm.Redo(null);
            Assert.Equal(2, points.Count);
            // Two undos and two redos each changed the redo stack once, giving 4 events.
            Assert.Equal(4, redoEvents);

            // An edit after a redo drops the undo history once; the flags are then reset.
            urm.ClearUndoStack();
            Assert.False(urm.CanUndo || urm.AfterRedo);
            // PopUndo takes back the snapshot just pushed without applying it, so the points stay
            // as they are.
            urm.PushUndo(new UndoRedo("dp", points.Clone()));
            urm.PopUndo();
            Assert.False(urm.CanUndo);
            Assert.Equal(2, points.Count);
        }

        [Fact]
        public void UndoRedo_FileSnapshotsMoveBetweenTheFolders()
        {
            // A GUID name keeps the two snapshot folders apart from those of any other run.
            string root = Path.Combine(Path.GetTempPath(), "rbf_urm_" + System.Guid.NewGuid().ToString("N"));
            string undo = Directory.CreateDirectory(Path.Combine(root, "Undo")).FullName;
            string redo = Directory.CreateDirectory(Path.Combine(root, "Redo")).FullName;
            try
            {
                UndoRedoManager urm = new UndoRedoManager(undo, redo);
                using (DrawingPanel dp = new DrawingPanel())
                {
                    dp.Lines.Add(L(0, 0, 1000, 0));
                    // The panel's state is written as one file in the undo folder, tagged
                    // "FileName".
                    urm.PushUndo(new UndoRedo(dp.Name, "FileName"), dp);
                    dp.Lines.Add(L(0, 0, 0, 1000));
                    Assert.Single(Directory.GetFiles(undo));

                    // Undo returns the tag, restores the one-line panel, and moves the file from
                    // the undo folder to the redo folder.
                    Assert.Equal("FileName", urm.Undo(dp));
                    Assert.Single(dp.Lines);
                    Assert.Empty(Directory.GetFiles(undo));
                    Assert.Single(Directory.GetFiles(redo));

                    Assert.Equal("FileName", urm.Redo(dp));
                    Assert.Equal(2, dp.Lines.Count);
                    Assert.Empty(Directory.GetFiles(redo));
                    // Clearing the undo stack also deletes its files from the undo folder.
                    urm.ClearUndoStack();
                    Assert.Empty(Directory.GetFiles(undo));
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void Info_SetOverwritesAndCloneIsIndependent()
        {
            LineObject line = L(0, 0, 1, 0);
            line.Info.Set("Pitch", "200");
            // Set replaces the value for an existing key instead of adding a second entry.
            line.Info.Set("Pitch", "150");
            Assert.Single(line.Info.Keys);
            // The clone's Info is independent, so setting and removing on the copy leaves the
            // original's 150 in place.
            LineObject copy = line.Clone();
            copy.Info.Set("Pitch", "300");
            copy.Info.Remove("Pitch");
            Assert.Equal("150", line.Info["Pitch"]);
            Assert.NotSame(line.Info, line.Info.Clone());
            Assert.Equal("150", line.Info.Clone()["Pitch"]);
        }
    }
}
