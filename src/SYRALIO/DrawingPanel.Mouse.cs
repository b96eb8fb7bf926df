/*
 * Turns mouse events into drawing, measuring, selecting, trimming and panel moves. Each event
 * reads Kind, which maps the current mode to one input kind; for some modes the SelectMode or the
 * layer stamps of the collections also decide. Presses add snapped world points to m_Buffer.
 * FinishInput turns the buffer into a line, rectangle, dimension, polygon, polyline or measurement
 * once enough points are in, or when a double click, right click or MaxVertex ends the input.
 * Releases handle the press-drag-release form of two-point input, window selection and single
 * picks through HitTest, while Snap, PickLine with Trim and the panel drag helpers share the pick
 * tolerances and drag state fields with the handlers.
 */
namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Mouse input of the drawing panel. What a click does depends on Mode:
    /// DrawLine, DrawRect, DrawPolyLine (polygon), EditPolyLine (polyline) and DrawShapeKind
    /// (point) draw an object with the pen of its collection and raise *BeforeAdd and *Drawn;
    /// DrawHokyoArrow and StringBufferIn place StringBuffer, FindHokyoArrowForMove/Copy place
    /// the text picked before; the measuring modes raise
    /// FinishMeasuring; Move/Copy/Delete with SelectMode Multi, Single or Rectangle and the
    /// stretch modes gather a selection and raise ObjectSelected; every other command mode picks
    /// one object and raises its *Selected event. Polygons, polylines and areas end with a
    /// double click (or the right button with UseRightClick). None, Neutral, Normal, Default and
    /// Editing draw nothing: there the panel itself is moved and resized (AllowMove,
    /// AllowResize). The middle button pans.
    /// </summary>
    public partial class DrawingPanel
    {
        /// <summary>
        /// What the mouse is gathering input for, derived afresh from the mode on every event by
        /// Kind; Idle means the panel itself, or an object, is dragged.
        /// </summary>
        private enum InputKind { Idle, Line, Rect, Polygon, Polyline, Point, Text, Dimension, PtoP, LtoL, LineAngle, AngleMeasure, Area, LTrim, RTrim, Stretch, Group, Pick }

        // Pick tolerance and snap distance in pixels.
        private const int PickPixels = 6;
        private const int SnapPixels = 8;

        /// <summary>
        /// Snapped world points of the shape being drawn; each press adds one, and FinishInput
        /// empties it before making the object.
        /// </summary>
        private readonly List<PointF> m_Buffer = new List<PointF>();
        // Lines picked for measuring or trimming, with the world point of each click.
        private readonly List<KeyValuePair<LineObject, PointF>> m_PickedLines = new List<KeyValuePair<LineObject, PointF>>();
        /// <summary>
        /// True from a left press until its release.
        /// </summary>
        private bool m_LeftDown;
        /// <summary>
        /// Set once the left button has moved more than 3 pixels from m_DownPx, which turns a click
        /// into a drag (window selection, area zoom, or the second point of a two-point input).
        /// </summary>
        private bool m_Dragging;
        /// <summary>
        /// Set by a middle press; while it is set, every move pans the view.
        /// </summary>
        private bool m_Panning;
        // The release of the second click of a double click repeats nothing.
        private bool m_SkipUp;
        /// <summary>
        /// Screen point of the last press; one corner of a drag window.
        /// </summary>
        private Point m_DownPx;
        /// <summary>
        /// Last screen point seen; panning measures each step from it.
        /// </summary>
        private Point m_NowPx;
        /// <summary>
        /// World position of the mouse, snapped only while a drawing kind is active.
        /// </summary>
        private PointF m_Cursor;
        /// <summary>
        /// The candidate Snap chose, or null when none was in reach or the input has ended.
        /// </summary>
        private PointF? m_SnapMark;
        // Panel drag on a print sheet: 0 none, 1 move, 2 resize; the corner dragged and where it started.
        private int m_PanelDrag;
        /// <summary>
        /// Index of the marker rectangle being dragged, or -1 while the panel is moved.
        /// </summary>
        private int m_DragCorner;
        /// <summary>
        /// Press point in the parent's coordinates.
        /// </summary>
        private Point m_DragParent;
        /// <summary>
        /// Panel bounds at the press.
        /// </summary>
        private Rectangle m_DragBounds;
        /// <summary>
        /// An object drag with AllowObjectMove is running; m_ObjectDragWorld holds the world point
        /// of the previous step, so each move shifts the selection by that step only.
        /// </summary>
        private bool m_ObjectDrag;
        private PointF m_ObjectDragWorld;

        private InputKind Kind
        {
            get
            {
                ModeEnum m = m_Mode;
                if (IsMode(m, ModeEnum.None, ModeEnum.Neutral, ModeEnum.Normal, ModeEnum.Default, ModeEnum.Editing)) return InputKind.Idle;
                if (m == ModeEnum.DrawLine) return InputKind.Line;
                // frmDesigner draws unit and outline lines in DrawRect mode and slab areas in
                // EditPolyLine mode; the collection whose Layer the form set last tells which.
                if (m == ModeEnum.DrawRect) return Lines.LayerStamp > Rectangles.LayerStamp ? InputKind.Line : InputKind.Rect;
                if (m == ModeEnum.DrawPolyLine) return InputKind.Polygon;
                // The reverse comparison: when Rectangles carry the newest layer, EditPolyLine
                // draws rectangles, otherwise polylines. Example: a Rectangles.LayerStamp of 7
                // over a Lines.LayerStamp of 4 gives Rect.
                if (m == ModeEnum.EditPolyLine) return Rectangles.LayerStamp > Lines.LayerStamp ? InputKind.Rect : InputKind.Polyline;
                if (m == ModeEnum.DrawShapeKind) return InputKind.Point;
                if (IsMode(m, ModeEnum.DrawHokyoArrow, ModeEnum.StringBufferIn)) return InputKind.Text;
                if (IsMode(m, ModeEnum.DistanceFromPtoP, ModeEnum.PTDIST, ModeEnum.TowPoint)) return InputKind.PtoP;
                if (IsMode(m, ModeEnum.DistanceFromLtoL, ModeEnum.LINEDIST, ModeEnum.TwoLineDist)) return InputKind.LtoL;
                if (IsMode(m, ModeEnum.Angle, ModeEnum.LINEANG, ModeEnum.TwoLineAngle)) return InputKind.LineAngle;
                if (m == ModeEnum.AngleMeasure) return InputKind.AngleMeasure;
                if (IsMode(m, ModeEnum.Area, ModeEnum.AREA)) return InputKind.Area;
                if (IsMode(m, ModeEnum.StretchShape, ModeEnum.Stretch, ModeEnum.STRETCH)) return InputKind.Stretch;
                if (m == ModeEnum.ADD_DIMENSION) return InputKind.Dimension;
                if (m == ModeEnum.LTrim) return InputKind.LTrim;
                if (m == ModeEnum.RTrim) return InputKind.RTrim;
                // Move, Copy and Delete gather a group only with the Multi, Single or Rectangle
                // select modes; with any other SelectMode they fall through to a single pick.
                if (IsMode(m, ModeEnum.Move, ModeEnum.MOVE, ModeEnum.Copy, ModeEnum.COPY, ModeEnum.Delete, ModeEnum.DELETE, ModeEnum.Remove, ModeEnum.REMOVE)
                    && (SelectMode == SelectModeEnum.Multi || SelectMode == SelectModeEnum.Single || SelectMode == SelectModeEnum.Rectangle)) return InputKind.Group;
                // Every remaining mode picks one object under the mouse on release.
                return InputKind.Pick;
            }
        }

        private static bool IsMode(ModeEnum mode, params ModeEnum[] modes)
        {
            // True when mode equals any of the listed modes; an empty list gives false.
            return Array.IndexOf(modes, mode) >= 0;
        }

        #region マウスイベント
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Both points are reset so that a new drag and a new panning step start here.
            m_DownPx = e.Location;
            m_NowPx = e.Location;
            // A middle press only starts panning; no other input is touched.
            if (e.Button == MouseButtons.Middle) { m_Panning = true; return; }
            if (e.Button == MouseButtons.Right)
            {
                // The right button ends the input only with UseRightClick; otherwise it is
                // ignored.
                if (UseRightClick) FinishInput();
                return;
            }
            if (e.Button != MouseButtons.Left) return;
            m_LeftDown = true;
            m_Dragging = false;
            // Area zoom and browse mode take no input on press; OnMouseUp handles the zoom window.
            if (AreaZoom || DrawingMode == DrawingModeEnum.Browse) return;
            InputKind k = Kind;
            if (k == InputKind.Idle)
            {
                BeginPanelDrag(e.Location);
                return;
            }
            // One snapped world point serves every kind below; with RightAngleOnly it is squared
            // to the previous buffered point.
            PointF p = InputPoint(e.Location);
            switch (k)
            {
                case InputKind.Line:
                case InputKind.Rect:
                case InputKind.Dimension:
                case InputKind.PtoP:
                    m_Buffer.Add(p);
                    // Two-point kinds finish on the second click; when the first press is dragged
                    // instead, OnMouseUp adds the second point on release.
                    if (m_Buffer.Count >= 2) FinishInput();
                    break;
                case InputKind.Polygon:
                case InputKind.Polyline:
                case InputKind.Area:
                    // A point equal to the last one is dropped, so the repeated press of a double
                    // click at the same spot adds no zero-length side.
                    if (m_Buffer.Count == 0 || GetDistanceFromPtoP(p, m_Buffer[m_Buffer.Count - 1]) > 0f) m_Buffer.Add(p);
                    // With MaxVertex set, the shape ends itself: MaxVertex 4 finishes on the
                    // fourth distinct point. A value of 0 or less leaves the end to the double or
                    // right click.
                    if (MaxVertex > 0 && m_Buffer.Count >= MaxVertex) FinishInput();
                    break;
                case InputKind.Point:
                    AddPoint(p);
                    break;
                case InputKind.Text:
                    PlaceStrings(p);
                    break;
                case InputKind.LtoL:
                case InputKind.LineAngle:
                case InputKind.AngleMeasure:
                case InputKind.LTrim:
                case InputKind.RTrim:
                    // Measuring may pick any straight segment; trimming picks plain lines only.
                    PickLine(e.Location, k == InputKind.LTrim || k == InputKind.RTrim);
                    break;
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_Panning)
            {
                float s = Scale;
                // The view follows the mouse. The pixel step is turned into world units by
                // dividing by Scale, and y is negated because screen y grows downward while world
                // y grows upward. Example: 30 pixels right at Scale 2 shifts by 15 world units.
                Shift((e.X - m_NowPx.X) / s, -(e.Y - m_NowPx.Y) / s);
                m_NowPx = e.Location;
                return;
            }
            if (m_PanelDrag != 0)
            {
                // While the panel is dragged m_NowPx is left alone; DragPanel works from the
                // parent position stored at the press.
                DragPanel(e.Location);
                return;
            }
            m_NowPx = e.Location;
            // More than 3 pixels on either axis turns the press into a drag; the flag stays set
            // until release.
            if (m_LeftDown && !m_Dragging && (Math.Abs(e.X - m_DownPx.X) > 3 || Math.Abs(e.Y - m_DownPx.Y) > 3)) m_Dragging = true;
            if (m_ObjectDrag)
            {
                PointF w = ToWorld(e.Location);
                // Each move shifts the selection by the world distance since the previous move,
                // not since the press.
                MoveSelectedObjects(w.X - m_ObjectDragWorld.X, w.Y - m_ObjectDragWorld.Y);
                m_ObjectDragWorld = w;
                return;
            }
            InputKind k = Kind;
            bool drawing = k == InputKind.Line || k == InputKind.Rect || k == InputKind.Polygon || k == InputKind.Polyline || k == InputKind.Dimension
                || k == InputKind.PtoP || k == InputKind.Area || k == InputKind.Point || k == InputKind.Text;
            // Snapping runs only while drawing, and only when HighSpeedSnap is on or a shape is
            // under way; other moves take the raw world point, which keeps Snap's search off idle
            // moves.
            if (drawing && (HighSpeedSnap || m_Buffer.Count > 0)) m_Cursor = InputPoint(e.Location);
            else m_Cursor = ToWorld(e.Location);
            // Repaints only when something follows the mouse: a shape in progress, a drag, or live
            // snapping.
            if (m_Buffer.Count > 0 || m_Dragging || (drawing && HighSpeedSnap)) Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Middle) { m_Panning = false; return; }
            if (e.Button != MouseButtons.Left) return;
            // The drag flag is read before it is reset, because the cases below branch on it.
            bool drag = m_Dragging;
            m_LeftDown = false;
            m_Dragging = false;
            // Panel and object drags end here and skip the rest, so their release never picks or
            // draws; m_SkipUp is also cleared so that a later release is not swallowed.
            if (m_PanelDrag != 0) { m_SkipUp = false; EndPanelDrag(); return; }
            if (m_ObjectDrag) { m_ObjectDrag = false; return; }
            // The release that follows a double click is swallowed, so it neither adds a point nor
            // picks again after FinishInput.
            if (m_SkipUp)
            {
                m_SkipUp = false;
                return;
            }
            if (AreaZoom)
            {
                // Only a dragged window zooms and leaves zoom mode; a plain click keeps AreaZoom
                // on for another try.
                if (drag)
                {
                    ZoomToArea(ToWorld(m_DownPx), ToWorld(e.Location));
                    AreaZoom = false;
                }
                Invalidate();
                return;
            }
            if (DrawingMode == DrawingModeEnum.Browse) return;
            InputKind k = Kind;
            // The world window spanned by this press and release, used by the window selections
            // below.
            RectangleF window = WorldWindow(m_DownPx, e.Location);
            switch (k)
            {
                case InputKind.Line:
                case InputKind.Rect:
                case InputKind.Dimension:
                case InputKind.PtoP:
                    // This is the press-drag-release form of two-point input: the press gave the
                    // first point and the release gives the second.
                    if (drag && m_Buffer.Count == 1)
                    {
                        m_Buffer.Add(InputPoint(e.Location));
                        FinishInput();
                    }
                    break;
                case InputKind.Stretch:
                    // Stretch takes a dragged window only; a plain click selects nothing.
                    if (drag && CollectStretchPoints(window) > 0) RaiseObjectSelected();
                    break;
                case InputKind.Group:
                    if (drag)
                    {
                        if (SelectWindow(window) > 0) RaiseObjectSelected();
                    }
                    else ClickGroup(e.Location);
                    break;
                case InputKind.Pick:
                    // Moving or copying one text: the click after the pick puts it there.
                    if (IsMode(m_Mode, ModeEnum.FindHokyoArrowForMove, ModeEnum.FindHokyoArrowForCopy) && StringBuffer.Count > 0)
                    {
                        PlaceStrings(InputPoint(e.Location));
                        break;
                    }
                    // These select modes leave a pick mode inert, apart from the text placement
                    // above.
                    if (SelectMode == SelectModeEnum.None || SelectMode == SelectModeEnum.Unset) break;
                    if (drag)
                    {
                        // Normal and Master select modes accept only single picks, so their drag
                        // windows are ignored.
                        if (SelectMode != SelectModeEnum.Normal && SelectMode != SelectModeEnum.Master && SelectWindow(window) > 0) RaiseObjectSelected();
                    }
                    else
                    {
                        IList owner;
                        ObjectBase o = HitTest(e.Location, out owner);
                        // A click beside every object does nothing.
                        if (o != null) RaiseSelected(o, owner);
                    }
                    break;
            }
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button != MouseButtons.Left) return;
            // The second press of the double click has already gone through OnMouseDown; its
            // release is skipped in OnMouseUp.
            m_SkipUp = true;
            InputKind k = Kind;
            // Only multi-point kinds and group selection end on a double click; for two-point
            // kinds the double click is just two ordinary clicks.
            if (k == InputKind.Polygon || k == InputKind.Polyline || k == InputKind.Area || k == InputKind.Group) FinishInput();
        }
        #endregion

        #region 入力の確定
        // Ends the input gathered in the buffer (or the single selection) and makes its object.
        private void FinishInput()
        {
            // The points are copied and the buffer is cleared first, so the next click starts a
            // new shape even when the points below are rejected.
            List<PointF> b = new List<PointF>(m_Buffer);
            m_Buffer.Clear();
            m_SnapMark = null;
            // Kind is read again from the current mode; a kind with no case here simply discards
            // the points.
            switch (Kind)
            {
                case InputKind.Line:
                    // Fewer than two points, as after a right click with one point, or a
                    // zero-length line makes nothing.
                    if (b.Count < 2 || GetDistanceFromPtoP(b[0], b[1]) <= 0f) break;
                    // Grid and sub lines (frmDesigner's DrawLine) go into BaseLines.
                    if (m_Mode == ModeEnum.DrawLine && BaseLines.LayerStamp > Lines.LayerStamp) AddBaseLine(b[0], b[1]);
                    else AddLine(b[0], b[1]);
                    break;
                case InputKind.Rect:
                    // A rectangle needs both a width and a height; two points on one horizontal or
                    // vertical make nothing.
                    if (b.Count >= 2 && b[0].X != b[1].X && b[0].Y != b[1].Y) AddRectangle(b[0], b[1]);
                    break;
                case InputKind.Dimension:
                    if (b.Count >= 2 && GetDistanceFromPtoP(b[0], b[1]) > 0f) AddDimension(b[0], b[1]);
                    break;
                case InputKind.PtoP:
                    // The measured result is the straight distance between the two points.
                    if (b.Count >= 2) RaiseMeasuring(GetDistanceFromPtoP(b[0], b[1]));
                    break;
                case InputKind.Polygon:
                    if (b.Count >= 3) AddPolygon(b.ToArray());
                    break;
                case InputKind.Polyline:
                    if (b.Count >= 2) AddPolyline(b.ToArray());
                    break;
                case InputKind.Area:
                    // The result is GetArea of the clicked outline; fewer than three points
                    // measure nothing.
                    if (b.Count >= 3) RaiseMeasuring(GetArea(b));
                    break;
                case InputKind.Group:
                    // Single select mode reports its toggled selection on a double click, and only
                    // when it holds something.
                    if (SelectMode == SelectModeEnum.Single && SelectedObjectCount() > 0) RaiseObjectSelected();
                    break;
            }
            Invalidate();
        }

        private Color PenColor(Color c)
        {
            // An unset collection color draws in black.
            return c.IsEmpty ? Color.Black : c;
        }

        private static float PenWidth(float w)
        {
            // A zero or negative width falls back to 1, so a width of 0 becomes 1.
            return w > 0f ? w : 1f;
        }

        private void AddLine(PointF p1, PointF p2)
        {
            // The new line takes color, width, style and layer from the Lines collection, then its
            // end shapes.
            LineObject lo = new LineObject(p1, p2, string.Empty, PenColor(Lines.Color), PenWidth(Lines.Width), Lines.Style, Lines.Layer);
            lo.LeftTopShape = Lines.StartShape;
            lo.RightBottomShape = Lines.EndShape;
            // Undo is saved before anything changes, the BeforeAdd event runs before the object
            // joins its collection, and the Drawn event gets the index found after adding; the
            // rectangle, polygon, polyline and point methods keep the same order.
            SaveUndo();
            if (LinesBeforeAdd != null) LinesBeforeAdd(this, EventArgs.Empty);
            Lines.Add(lo);
            Changed = true;
            if (LineDrawn != null) LineDrawn(this, new ObjectDrawnEventArgs { Index = Lines.IndexOf(lo) });
        }

        private void AddBaseLine(PointF p1, PointF p2)
        {
            SaveUndo();
            // Base lines raise no events; only the undo step and the Changed flag are kept.
            BaseLines.Add(new LineObject(p1, p2, string.Empty, PenColor(BaseLines.Color), PenWidth(BaseLines.Width), BaseLines.Style, BaseLines.Layer));
            Changed = true;
        }

        private void AddRectangle(PointF p1, PointF p2)
        {
            // World y grows upward, so the left-top corner takes the smaller X and the larger Y.
            // Example: points (0,0) and (10,5) give left-top (0,5) and size 10 by 5.
            PointF lt = new PointF(Math.Min(p1.X, p2.X), Math.Max(p1.Y, p2.Y));
            SizeF size = new SizeF(Math.Abs(p2.X - p1.X), Math.Abs(p2.Y - p1.Y));
            RectangleObject ro = new RectangleObject(lt, size, string.Empty, PenColor(Rectangles.Color), PenWidth(Rectangles.Width), Rectangles.Style, Rectangles.Layer);
            // The cross-line settings also come from the collection, with the same color and width
            // fallbacks as the pen.
            ro.ShowCrossLine = Rectangles.ShowCrossLine;
            ro.CrossColor = PenColor(Rectangles.CrossColor);
            ro.CrossWidth = PenWidth(Rectangles.CrossWidth);
            ro.CrossStyle = Rectangles.CrossStyle;
            SaveUndo();
            if (RectanglesBeforeAdd != null) RectanglesBeforeAdd(this, EventArgs.Empty);
            Rectangles.Add(ro);
            Changed = true;
            if (RectangleDrawn != null) RectangleDrawn(this, new ObjectDrawnEventArgs { Index = Rectangles.IndexOf(ro) });
        }

        private void AddPolygon(PointF[] points)
        {
            PolygonObject po = new PolygonObject(points, string.Empty, PenColor(Polygons.Color), PenWidth(Polygons.Width), Polygons.Style, Polygons.Layer);
            SaveUndo();
            if (PolygonsBeforeAdd != null) PolygonsBeforeAdd(this, EventArgs.Empty);
            Polygons.Add(po);
            Changed = true;
            if (PolygonDrawn != null) PolygonDrawn(this, new ObjectDrawnEventArgs { Index = Polygons.IndexOf(po) });
        }

        // A polyline takes the pen of the line collection.
        private void AddPolyline(PointF[] points)
        {
            // LinesBeforeAdd, not a polyline event, precedes the add, matching the source of the
            // pen.
            PolylineObject po = new PolylineObject(points, string.Empty, PenColor(Lines.Color), PenWidth(Lines.Width), Lines.Style, Lines.Layer);
            SaveUndo();
            if (LinesBeforeAdd != null) LinesBeforeAdd(this, EventArgs.Empty);
            Polylines.Add(po);
            Changed = true;
            if (PolylineDrawn != null) PolylineDrawn(this, new ObjectDrawnEventArgs { Index = Polylines.IndexOf(po) });
        }

        private void AddPoint(PointF p)
        {
            // Shape and size of the point symbol come from the Points collection.
            PointObject po = new PointObject(p, string.Empty, Points.Shape, Points.Size, PenColor(Points.Color), PenWidth(Points.Width), Points.Style, Points.Layer);
            SaveUndo();
            if (PointsBeforeAdd != null) PointsBeforeAdd(this, EventArgs.Empty);
            Points.Add(po);
            Changed = true;
            if (PointDrawn != null) PointDrawn(this, new ObjectDrawnEventArgs { Index = Points.IndexOf(po) });
        }

        private void AddDimension(PointF p1, PointF p2)
        {
            // The layout follows the larger extent: a drag 40 wide and 10 high gives Horizontal,
            // and a tie also gives Horizontal.
            DimLayoutEnum layout = Math.Abs(p2.X - p1.X) >= Math.Abs(p2.Y - p1.Y) ? DimLayoutEnum.Horizontal : DimLayoutEnum.Vertical;
            DimensionObject dim = new DimensionObject(p1, p2, string.Empty, layout, DimTextLocationEnum.AutoPosition, Dimensions.StartSize.Width, Dimensions.EndSize.Width);
            // The text is the value rounded to a whole number by the "0" format, so 1234.6 becomes
            // 1235.
            dim.Text = dim.Value.ToString("0");
            dim.Font = Dimensions.Font;
            // Dimensions raise no BeforeAdd event before they are added.
            SaveUndo();
            Dimensions.Add(dim);
            Changed = true;
            if (DimensionDrawn != null) DimensionDrawn(this, new ObjectDrawnEventArgs { Index = Dimensions.IndexOf(dim) });
        }

        // Places the texts of StringBuffer with the first one at p, keeping their relative places.
        // DrawHokyoArrow and FindHokyoArrowForCopy place them once; StringBufferIn keeps them for
        // further copies; FindHokyoArrowForMove moves the texts themselves.
        private void PlaceStrings(PointF p)
        {
            // With nothing queued the click does nothing and saves no undo.
            if (StringBuffer.Count == 0) return;
            SaveUndo();
            if (StringsBeforeAdd != null) StringsBeforeAdd(this, EventArgs.Empty);
            PointF first = StringBuffer[0].LeftTop;
            foreach (StringObject s in StringBuffer)
            {
                // Each text keeps its offset from the first one. Example: texts at (10,20) and
                // (15,18) placed at (100,100) land at (100,100) and (105,98).
                PointF at = new PointF(p.X + s.LeftTop.X - first.X, p.Y + s.LeftTop.Y - first.Y);
                // Moving changes the queued objects in place; they are not added again.
                if (m_Mode == ModeEnum.FindHokyoArrowForMove) { s.LeftTop = at; continue; }
                // Every other mode adds a clone, so the queued texts stay untouched for further
                // copies.
                StringObject c = s.Clone();
                c.LeftTop = at;
                // A non-empty layer on the Strings collection overrides the copied layer, and a
                // missing font is filled from the collection.
                if (!string.IsNullOrEmpty(Strings.Layer)) c.Layer = Strings.Layer;
                if (c.Font == null) c.Font = Strings.Font;
                Strings.Add(c);
            }
            // Only StringBufferIn keeps the queue for more placements; the other modes place once.
            if (m_Mode != ModeEnum.StringBufferIn) StringBuffer.Clear();
            Changed = true;
        }

        private void RaiseMeasuring(float result)
        {
            // Measurements are only reported through the event; nothing is stored.
            if (FinishMeasuring != null) FinishMeasuring(this, new FinishMeasuringEventArgs { Result = result });
        }

        private void RaiseObjectSelected()
        {
            // Index carries the number of selected objects, not a position in any list.
            if (ObjectSelected != null) ObjectSelected(this, new ObjectSelectedEventArgs { Index = SelectedObjectCount() });
            Invalidate();
        }

        private int SelectedObjectCount()
        {
            int n = 0;
            // The total counts every object in every selection list.
            foreach (IList list in SelectedLists()) n += list.Count;
            return n;
        }

        // Selects a picked object and raises the *Selected event of its collection; a cancelled
        // event takes it out of the selection again.
        private void RaiseSelected(ObjectBase o, IList owner)
        {
            // A kind without a selection list is still reported but never held as selected, and an
            // object already selected is not added twice.
            IList selection = SelectionListOf(o);
            if (selection != null && !selection.Contains(o)) selection.Add(o);
            Invalidate();
            ObjectSelectedEventHandler handler = null;
            // The owner list is matched by reference to choose the event of its collection.
            if (owner == BaseLines) handler = BaseLineSelected;
            else if (owner == Lines) handler = LineSelected;
            else if (owner == Points) handler = PointSelected;
            else if (owner == Strings) handler = StringSelected;
            else if (owner == Rectangles) handler = RectangleSelected;
            else if (owner == Polygons) handler = PolygonSelected;
            else if (owner == Polylines) handler = PolylineSelected;
            else if (owner == Dimensions) handler = DimensionSelected;
            // An owner not matched above falls back to ObjectSelected with the selection count.
            if (handler == null)
            {
                RaiseObjectSelected();
                return;
            }
            ObjectSelectedEventArgs e = new ObjectSelectedEventArgs { Index = owner.IndexOf(o) };
            handler(this, e);
            // A handler that sets Cancel undoes the selection made above.
            if (e.Cancel && selection != null) selection.Remove(o);
            // The window's move handler queues the picked text itself; a copy is queued here.
            if (!e.Cancel && m_Mode == ModeEnum.FindHokyoArrowForCopy && o is StringObject) StringBuffer.Add((StringObject)o);
        }

        // A click in Move/Copy/Delete: Single toggles the object (a click beside every object
        // ends the selection), Multi and Rectangle take it and end at once.
        private void ClickGroup(Point px)
        {
            IList owner;
            ObjectBase o = HitTest(px, out owner);
            if (SelectMode == SelectModeEnum.Single)
            {
                // In Single mode a click that hits nothing ends the selection through FinishInput,
                // which reports it only if anything is held.
                if (o == null) { FinishInput(); return; }
                IList selection = SelectionListOf(o);
                if (selection == null) return;
                // A second click on the same object deselects it; nothing is reported until the
                // selection ends.
                if (selection.Contains(o)) selection.Remove(o); else selection.Add(o);
                return;
            }
            if (o == null) return;
            // Multi and Rectangle modes report at once, even when the object was already selected.
            if (SelectionListOf(o) != null && !IsSelected(o)) SelectionListOf(o).Add(o);
            RaiseObjectSelected();
        }

        // Selects the visible, enabled objects lying wholly inside a world window.
        private int SelectWindow(RectangleF window)
        {
            int n = 0;
            foreach (ObjectBase o in AllObjects())
            {
                if (!o.Visible || !o.Enabled || SelectionListOf(o) == null) continue;
                bool inside = true;
                // Every vertex must lie in the window, so one outside vertex leaves the object
                // out; an object with no vertices counts as inside.
                foreach (PointF v in Vertices(o)) inside &= window.Contains(v);
                if (!inside) continue;
                if (!IsSelected(o)) SelectionListOf(o).Add(o);
                // Objects selected before still count, so the result is the number of objects in
                // the window, not the number newly added.
                n++;
            }
            return n;
        }

        private RectangleF WorldWindow(Point a, Point b)
        {
            PointF p = ToWorld(a), q = ToWorld(b);
            // The corners are reordered because y flips between screen and world; FromLTRB then
            // gets a positive width and height.
            return RectangleF.FromLTRB(Math.Min(p.X, q.X), Math.Min(p.Y, q.Y), Math.Max(p.X, q.X), Math.Max(p.Y, q.Y));
        }
        #endregion

        #region 図形の検索
        // The kind of object the mode name asks for, preferred when several objects lie under the mouse.
        private bool IsPreferred(ObjectBase o)
        {
            // The mode name is searched for keywords in a fixed order, and POLYLINE is tested
            // before POLYGON and LINE because many names contain LINE. Example: EditPolyLine gives
            // EDITPOLYLINE, which prefers polylines and polygons; DrawLine prefers lines; a name
            // with none of the words prefers nothing.
            string m = m_Mode.ToString().ToUpperInvariant();
            if (m.Contains("POINT") || m.Contains("SHAPEKIND")) return o is PointObject;
            if (m.Contains("POLYLINE")) return o is PolylineObject || o is PolygonObject;
            if (m.Contains("POLYGON")) return o is PolygonObject;
            if (m.Contains("RECT")) return o is RectangleObject;
            if (m.Contains("DIMENSION")) return o is DimensionObject;
            if (m.Contains("TEXT") || m.Contains("STRING") || m.Contains("HOKYOARROW") || m.Contains("CHARACTER")) return o is StringObject;
            if (m.Contains("LINE")) return o is LineObject;
            return false;
        }

        // The visible, enabled object nearest to a screen point within the pick tolerance; the
        // kind the mode asks for wins over the others, a boundary over an inside.
        private ObjectBase HitTest(Point px, out IList owner)
        {
            owner = null;
            PointF w = ToWorld(px);
            // This is the pick tolerance in world units: 6 pixels at Scale 2 is 3 units.
            float tol = PickPixels / Scale;
            ObjectBase best = null;
            float bestScore = float.MaxValue;
            foreach (KeyValuePair<IList, ObjectBase> kv in AllObjectsWithList())
            {
                ObjectBase o = kv.Value;
                if (!o.Visible || !o.Enabled) continue;
                float d = HitDistance(o, w, tol);
                // Anything farther than the tolerance, including objects reporting float.MaxValue,
                // is skipped.
                if (d > tol) continue;
                float score = d + (IsPreferred(o) ? 0f : 2f * tol);
                // Only a strictly smaller score replaces the best, so on equal scores the object
                // met first is kept.
                if (score < bestScore)
                {
                    bestScore = score;
                    best = o;
                    owner = kv.Key;
                }
            }
            return best;
        }

        // World distance from w to an object as seen by the mouse; tol for a point inside a closed shape.
        private float HitDistance(ObjectBase o, PointF w, float tol)
        {
            // A line is picked by its distance to the segment.
            if (o is LineObject) return DistanceToSegment(w, ((LineObject)o).Start, ((LineObject)o).End);
            if (o is PointObject)
            {
                PointObject p = (PointObject)o;
                // A point symbol is measured from its outer edge, half of its larger side from the
                // center; inside the symbol the distance is 0.
                float r = Math.Max(p.Size.Width, p.Size.Height) / 2f;
                return Math.Max(0f, GetDistanceFromPtoP(w, p.Point) - r);
            }
            // Texts have no distance: the screen point is either inside the text (0) or the text
            // is not picked at all.
            if (o is StringObject) return StringContains((StringObject)o, ToScreen(w)) ? 0f : float.MaxValue;
            if (o is PolylineObject) return DistanceToOutline(w, ((PolylineObject)o).Points, false);
            if (o is PolygonObject)
            {
                PolygonObject p = (PolygonObject)o;
                float d = DistanceToOutline(w, p.Points, true);
                // Near the outline the real distance counts. Strictly inside a polygon with
                // positive GetArea the result is tol, so the outline of another shape within reach
                // wins over this inside.
                return d <= tol ? d : (GetArea(p.Points) > 0f && InPolygon(w, p.Points) ? tol : d);
            }
            if (o is RectangleObject)
            {
                RectangleObject r = (RectangleObject)o;
                PointF[] c = { r.LeftTop, r.RightTop, r.RightBottom, r.LeftBottom };
                float d = DistanceToOutline(w, c, true);
                // The inside is tested strictly within the edges, and Bottom lies below Top in
                // world y.
                return d <= tol ? d : (w.X > r.Left && w.X < r.Right && w.Y > r.Bottom && w.Y < r.Top ? tol : d);
            }
            if (o is ArcObject)
            {
                ArcObject a = (ArcObject)o;
                // Angles are in degrees, and rel is the angle from StartAngle wrapped into 0 to
                // 360. Example: StartAngle 350 and a mouse at 10 degrees give rel 20, which is on
                // the arc when SweepAngle is at least 20.
                double ang = Math.Atan2(w.Y - a.Cy, w.X - a.Cx) * 180.0 / Math.PI;
                double rel = ((ang - a.StartAngle) % 360.0 + 360.0) % 360.0;
                // Within the arc's span the distance is to the circle; outside the span it is to
                // the nearer end point.
                if (rel <= a.SweepAngle) return Math.Abs(GetDistanceFromPtoP(w, a.Center) - a.Radius);
                return Math.Min(GetDistanceFromPtoP(w, a.Start), GetDistanceFromPtoP(w, a.End));
            }
            if (o is DimensionObject)
            {
                PointF a, b;
                PointF[] ext;
                float angle;
                DimensionGeometry((DimensionObject)o, out a, out b, out ext, out angle);
                // Only the dimension line between a and b is picked.
                return DistanceToSegment(w, a, b);
            }
            if (o is TableObject)
            {
                TableObject t = (TableObject)o;
                // A table is hit anywhere in its box, which extends down and right from Location.
                RectangleF r = RectangleF.FromLTRB(t.Location.X, t.Location.Y - t.TotalHeight, t.Location.X + t.TotalWidth, t.Location.Y);
                return r.Contains(w) ? 0f : float.MaxValue;
            }
            return float.MaxValue;
        }

        private static float DistanceToOutline(PointF w, PointF[] p, bool closed)
        {
            float d = float.MaxValue;
            // A closed outline adds the side from the last point back to the first through the
            // modulo; an empty array returns float.MaxValue.
            int n = closed ? p.Length : p.Length - 1;
            for (int i = 0; i < n; i++) d = Math.Min(d, DistanceToSegment(w, p[i], p[(i + 1) % p.Length]));
            return d;
        }

        private static bool InPolygon(PointF w, PointF[] p)
        {
            bool inside = false;
            for (int i = 0, j = p.Length - 1; i < p.Length; j = i++)
            {
                // This is an even-odd crossing test: each side straddling the mouse's y whose
                // crossing lies to the right flips the result. The straddle check also keeps the
                // division's denominator non-zero.
                if ((p[i].Y > w.Y) != (p[j].Y > w.Y) && w.X < (p[j].X - p[i].X) * (w.Y - p[i].Y) / (p[j].Y - p[i].Y) + p[i].X) inside = !inside;
            }
            return inside;
        }

        // The straight segments the mouse can pick for measuring: lines, base lines and the sides
        // of polylines, polygons and rectangles; trimming takes lines only.
        private IEnumerable<LineObject> Segments(bool linesOnly)
        {
            // Trimming stops after the Lines collection.
            foreach (LineObject l in Lines) if (l.Visible) yield return l;
            if (linesOnly) yield break;
            foreach (LineObject l in BaseLines) if (l.Visible) yield return l;
            foreach (PolylineObject p in Polylines) if (p.Visible) foreach (LineObject l in p.Lines) yield return l;
            foreach (PolygonObject p in Polygons) if (p.Visible) foreach (LineObject l in p.Side) yield return l;
            foreach (RectangleObject r in Rectangles)
            {
                if (!r.Visible) continue;
                // Rectangles supply no sides of their own here; their sides are read from
                // ToPolygonObject.
                PolygonObject p = r.ToPolygonObject();
                foreach (LineObject l in p.Side) yield return l;
            }
        }

        private void PickLine(Point px, bool linesOnly)
        {
            PointF w = ToWorld(px);
            float tol = PickPixels / Scale;
            LineObject best = null;
            // Starting at the tolerance means only a segment within reach can be picked; on an
            // equal distance the later segment wins.
            float bestD = tol;
            foreach (LineObject l in Segments(linesOnly))
            {
                float d = DistanceToSegment(w, l.Start, l.End);
                if (d <= bestD) { bestD = d; best = l; }
            }
            // A miss keeps any line picked before, so a pair can still be made across a miss.
            if (best == null) return;
            m_PickedLines.Add(new KeyValuePair<LineObject, PointF>(best, w));
            InputKind k = Kind;
            if (k == InputKind.AngleMeasure)
            {
                // Angle measuring needs only one line; the angle is taken at the end nearer the
                // click.
                PointF end = GetDistanceFromPtoP(w, best.Start) <= GetDistanceFromPtoP(w, best.End) ? best.Start : best.End;
                m_PickedLines.Clear();
                RaiseMeasuring(best.GetAngle(end));
                return;
            }
            // The other kinds wait for a second line; the pair is used and cleared on that pick.
            if (m_PickedLines.Count < 2) return;
            LineObject l1 = m_PickedLines[0].Key, l2 = m_PickedLines[1].Key;
            PointF c1 = m_PickedLines[0].Value, c2 = m_PickedLines[1].Value;
            m_PickedLines.Clear();
            if (k == InputKind.LtoL)
            {
                PointF u1 = Unit(l1.Start, l1.End), u2 = Unit(l2.Start, l2.End);
                // The cross product of the unit directions is the sine of their angle. Below 1e-4
                // (about 0.006 degrees) the lines count as parallel and the distance from the
                // second line's start to the first line is reported; non-parallel lines report -1.
                bool parallel = Math.Abs(u1.X * u2.Y - u1.Y * u2.X) < 1e-4f;
                RaiseMeasuring(parallel ? GetDistanceFromPtoL(l2.Start, l1) : -1f);
            }
            else if (k == InputKind.LineAngle)
            {
                PointF u1 = Unit(l1.Start, l1.End), u2 = Unit(l2.Start, l2.End);
                // The absolute dot product gives the acute angle, 0 to 90 degrees, and capping it
                // at 1 keeps Acos valid against rounding. Example: directions (1,0) and (0.6,0.8)
                // give 0.6 and about 53.13 degrees.
                double dot = Math.Min(1.0, Math.Abs(u1.X * u2.X + u1.Y * u2.Y));
                RaiseMeasuring((float)(Math.Acos(dot) * 180.0 / Math.PI));
            }
            else if (!ReferenceEquals(l1, l2)) Trim(l1, c1, l2, c2, k == InputKind.RTrim);
        }
        #endregion

        #region トリム
        // Cuts or extends two lines to their crossing, keeping the side of each line that was
        // clicked; the R trim then rounds the corner with an arc of radius TrimR.
        private void Trim(LineObject l1, PointF c1, LineObject l2, PointF c2, bool round)
        {
            // A NaN crossing, meaning none was found, leaves both lines unchanged.
            PointF x = l1.GetCrossPoint(l2, true);
            if (float.IsNaN(x.X)) return;
            PointF k1 = KeptEnd(l1, x, c1), k2 = KeptEnd(l2, x, c2);
            // These are the directions from the crossing toward each kept end; an empty direction
            // stops the trim.
            PointF u1 = Unit(x, k1), u2 = Unit(x, k2);
            if (u1.IsEmpty || u2.IsEmpty) return;
            PointF t1 = x, t2 = x;
            ArcObject arc = null;
            if (round && TrimR > 0f)
            {
                double cos = Math.Max(-1.0, Math.Min(1.0, u1.X * u2.X + u1.Y * u2.Y));
                // half is half the corner angle between the kept sides. The fillet touches each
                // side t = R / tan(half) from the corner, and its center lies R / sin(half) along
                // the bisector. Example: a right angle with TrimR 10 gives half 45 degrees, t 10
                // and a center about 14.14 from the corner.
                double half = Math.Acos(cos) / 2.0;
                // No fillet fits when the sides nearly coincide (half near 0) or lie in a straight
                // line (half near 90 degrees); the whole trim is then dropped.
                if (half < 1e-6 || Math.PI / 2 - half < 1e-6) return;
                float t = (float)(TrimR / Math.Tan(half));
                // The tangent points must fall inside both kept sides, otherwise nothing changes.
                if (t >= GetDistanceFromPtoP(x, k1) || t >= GetDistanceFromPtoP(x, k2)) return;
                t1 = new PointF(x.X + u1.X * t, x.Y + u1.Y * t);
                t2 = new PointF(x.X + u2.X * t, x.Y + u2.Y * t);
                PointF bis = Unit(PointF.Empty, new PointF(u1.X + u2.X, u1.Y + u2.Y));
                float cd = (float)(TrimR / Math.Sin(half));
                PointF c = new PointF(x.X + bis.X * cd, x.Y + bis.Y * cd);
                float a1 = (float)(Math.Atan2(t1.Y - c.Y, t1.X - c.X) * 180.0 / Math.PI);
                float a2 = (float)(Math.Atan2(t2.Y - c.Y, t2.X - c.X) * 180.0 / Math.PI);
                // The arc runs counter-clockwise through the short way between the tangent points.
                float sweep = ((a2 - a1) % 360f + 360f) % 360f;
                // Example: a1 350 and a2 80 give a sweep of 90 and stay as they are; a1 80 and a2
                // 350 give 270, so the ends are swapped.
                if (sweep > 180f) { float a = a1; a1 = a2; a2 = a; }
                // Both angles are put into 0 to 360, and the arc takes the pen and layer of the
                // first line.
                arc = new ArcObject(c, TrimR, (a1 + 360f) % 360f, (a2 + 360f) % 360f, string.Empty, l1.Color, l1.Width, l1.Style, l1.Layer);
            }
            // Everything is computed before undo is saved, so a refused trim leaves no undo step.
            SaveUndo();
            if (LinesBeforeAdd != null) LinesBeforeAdd(this, EventArgs.Empty);
            // Each line keeps its clicked end and has its other end moved to the crossing, or to
            // its tangent point when rounding.
            SetFarEnd(l1, k1, t1);
            SetFarEnd(l2, k2, t2);
            if (arc != null) Arcs.Add(arc);
            Changed = true;
            // Only the first line is passed in the event.
            if (FinishTrimming != null) FinishTrimming(this, new FinishTrimmingEventArgs { Line1 = l1 });
            Invalidate();
        }

        // The end of a line on the clicked side of the crossing.
        private static PointF KeptEnd(LineObject l, PointF x, PointF click)
        {
            // Both ends are projected on the direction from the crossing to the click, and the
            // larger projection is on the clicked side. Example: crossing (0,0), click (5,0) and
            // ends (-10,0) and (20,0) give -50 and 100, keeping (20,0). On a tie Start is kept.
            PointF d = new PointF(click.X - x.X, click.Y - x.Y);
            float s = (l.Start.X - x.X) * d.X + (l.Start.Y - x.Y) * d.Y;
            float e = (l.End.X - x.X) * d.X + (l.End.Y - x.Y) * d.Y;
            return s >= e ? l.Start : l.End;
        }

        private static void SetFarEnd(LineObject l, PointF kept, PointF p)
        {
            // The end equal to the kept one stays, and the other end gets p.
            if (l.Start.Equals(kept)) l.End = p; else l.Start = p;
        }
        #endregion

        #region スナップ
        // The world point of a click: snapped, then held square to the last point with RightAngleOnly.
        private PointF InputPoint(Point px)
        {
            PointF p = Snap(ToWorld(px));
            if (RightAngleOnly && m_Buffer.Count > 0)
            {
                PointF last = m_Buffer[m_Buffer.Count - 1];
                // The longer axis of the step wins. Example: last point (0,0) and a click at
                // (10,3) give (10,0); a tie gives a horizontal step.
                if (Math.Abs(p.X - last.X) >= Math.Abs(p.Y - last.Y)) p.Y = last.Y; else p.X = last.X;
            }
            return p;
        }

        // The nearest snap candidate within the snap distance, or w itself.
        private PointF Snap(PointF w)
        {
            // The mark is cleared first, so it is only set for a candidate actually used.
            m_SnapMark = null;
            if (IsSnapFree || SnapMode == SnapModeEnum.None) return w;
            // 8 pixels at Scale 2 reach 4 world units.
            float tol = SnapPixels / Scale;
            if (SnapMode == SnapModeEnum.Grid && m_XPitch > 0f && m_YPitch > 0f)
            {
                // Grid snap rounds each axis to its pitch and ignores every other candidate.
                // Example: pitch 10 and a point (23,-17) give (20,-20).
                PointF g = new PointF((float)Math.Round(w.X / m_XPitch) * m_XPitch, (float)Math.Round(w.Y / m_YPitch) * m_YPitch);
                m_SnapMark = g;
                return g;
            }
            // Candidates are gathered from each enabled snap kind; hidden objects give none.
            List<PointF> c = new List<PointF>();
            if (SnapPointObject) foreach (PointObject p in Points) if (p.Visible) c.Add(p.Point);
            if (SnapLineEnd)
            {
                List<LineObject> ends = new List<LineObject>(Lines);
                ends.AddRange(BaseLines);
                foreach (LineObject l in ends)
                {
                    if (!l.Visible) continue;
                    // SnapDivision n adds the points that divide the line into n equal parts.
                    int n = Math.Max(1, SnapDivision);
                    // Example: SnapDivision 4 on a line from (0,0) to (8,0) adds (0,0), (2,0),
                    // (4,0), (6,0) and (8,0); 0 or less counts as 1, which gives just the two
                    // ends.
                    for (int i = 0; i <= n; i++) c.Add(new PointF(l.Start.X + (l.End.X - l.Start.X) * i / n, l.Start.Y + (l.End.Y - l.Start.Y) * i / n));
                }
                // Polyline vertices count as line ends.
                foreach (PolylineObject p in Polylines) if (p.Visible) c.AddRange(p.Points);
            }
            if (SnapPolygonVertex) foreach (PolygonObject p in Polygons) if (p.Visible) c.AddRange(p.Points);
            if (SnapRectangleVertex) foreach (RectangleObject r in Rectangles) if (r.Visible) c.AddRange(new PointF[] { r.LeftTop, r.RightTop, r.RightBottom, r.LeftBottom });
            if (SnapDimensionEnd) foreach (DimensionObject d in Dimensions) if (d.Visible) { c.Add(d.Point1); c.Add(d.Point2); }
            if (SnapGuideRectangleVertex)
            {
                // The guide rectangle spans MinusXGrid pitches left of 0 to m_XGrid pitches right,
                // and likewise in y. Example: pitch 10, MinusXGrid 2 and m_XGrid 5 give x from -20
                // to 50.
                float l = -MinusXGrid * m_XPitch, b = -MinusYGrid * m_YPitch, r = m_XGrid * m_XPitch, t = m_YGrid * m_YPitch;
                c.AddRange(new PointF[] { new PointF(l, t), new PointF(r, t), new PointF(r, b), new PointF(l, b) });
            }
            if (SnapCrossPoint || SnapPolygonSideCrossPoint)
            {
                // Only segments passing near the mouse can cross near it.
                List<LineObject> near = new List<LineObject>(), sides = new List<LineObject>();
                List<LineObject> lines = new List<LineObject>(Lines);
                lines.AddRange(BaseLines);
                foreach (PolylineObject p in Polylines) if (p.Visible) lines.AddRange(p.Lines);
                foreach (LineObject l in lines) if (l.Visible && DistanceToSegment(w, l.Start, l.End) <= tol) near.Add(l);
                List<PolygonObject> shapes = new List<PolygonObject>(Polygons);
                foreach (RectangleObject r in Rectangles) if (r.Visible) shapes.Add(r.ToPolygonObject());
                foreach (PolygonObject p in shapes)
                {
                    if (!p.Visible) continue;
                    foreach (LineObject l in p.Side) if (DistanceToSegment(w, l.Start, l.End) <= tol) sides.Add(l);
                }
                // These are crossings among the lines near the mouse; the side option adds polygon
                // and rectangle sides, crossed with near lines and with each other.
                if (SnapCrossPoint) AddCrossings(near, near, c);
                if (SnapPolygonSideCrossPoint) { AddCrossings(sides, near, c); AddCrossings(sides, sides, c); }
            }
            // The nearest candidate within tol wins, and equal distances go to the later
            // candidate; without any candidate the raw point is returned.
            float best = tol;
            PointF result = w;
            foreach (PointF p in c)
            {
                float d = GetDistanceFromPtoP(w, p);
                if (d <= best) { best = d; result = p; m_SnapMark = p; }
            }
            return result;
        }

        private static void AddCrossings(List<LineObject> a, List<LineObject> b, List<PointF> c)
        {
            foreach (LineObject l1 in a)
            {
                foreach (LineObject l2 in b)
                {
                    // A segment is not crossed with itself, and a NaN crossing (none found) adds
                    // no point.
                    if (ReferenceEquals(l1, l2)) continue;
                    PointF x = l1.GetCrossPoint(l2, false);
                    if (!float.IsNaN(x.X)) c.Add(x);
                }
            }
        }
        #endregion

        #region パネルの移動
        // Starts dragging the panel (a corner handle resizes it) or, with AllowObjectMove, the object under the mouse.
        private void BeginPanelDrag(Point px)
        {
            // With AllowObjectMove, an object under the mouse is dragged instead of the panel.
            if (AllowObjectMove)
            {
                IList owner;
                ObjectBase o = HitTest(px, out owner);
                if (o != null && SelectionListOf(o) != null)
                {
                    // Pressing an unselected object replaces the selection with it; pressing a
                    // selected one drags the whole selection.
                    if (!IsSelected(o)) { ClearSelectedObject(); SelectionListOf(o).Add(o); }
                    // Undo is saved once for the whole drag.
                    SaveUndo();
                    m_ObjectDrag = true;
                    m_ObjectDragWorld = ToWorld(px);
                    return;
                }
            }
            // With neither option set, the press does nothing.
            if (!AllowMove && !AllowResize) return;
            m_DragCorner = -1;
            if (AllowResize)
            {
                UpdateMarkerRect();
                for (int i = 0; i < 4; i++)
                {
                    // Each corner handle is widened by 2 pixels each way; when handles overlap,
                    // the higher index wins.
                    Rectangle r = m_MarkerRect[i];
                    r.Inflate(2, 2);
                    if (r.Contains(px)) m_DragCorner = i;
                }
            }
            // Outside the handles the panel moves only with AllowMove.
            if (m_DragCorner < 0 && !AllowMove) return;
            m_PanelDrag = m_DragCorner < 0 ? 1 : 2;
            // The press is kept in parent coordinates, because the panel moves under the mouse and
            // its own coordinates would drift with every step.
            m_DragParent = new Point(Left + px.X, Top + px.Y);
            m_DragBounds = Bounds;
            // PrevSize records the size before any resize.
            PrevSize = Size;
            Invalidate();
        }

        private void DragPanel(Point px)
        {
            // The mouse is taken back to parent coordinates, and the offset from the press is
            // applied to the bounds at the press.
            Point now = new Point(Left + px.X, Top + px.Y);
            int dx = now.X - m_DragParent.X, dy = now.Y - m_DragParent.Y;
            Rectangle b = m_DragBounds;
            if (m_PanelDrag == 1)
            {
                IsMoving = true;
                Location = new Point(b.X + dx, b.Y + dy);
                return;
            }
            IsResizing = true;
            int l = b.Left, t = b.Top, r = b.Right, bt = b.Bottom;
            // Corners 0 and 3 move the left edge and 1 and 2 the right; corners 0 and 1 move the
            // top and 2 and 3 the bottom. The panel keeps at least 20 pixels each way: dragging
            // corner 0 right by 500 on a 300-wide panel stops the left edge 20 short of the right.
            if (m_DragCorner == 0 || m_DragCorner == 3) l = Math.Min(r - 20, l + dx); else r = Math.Max(l + 20, r + dx);
            if (m_DragCorner == 0 || m_DragCorner == 1) t = Math.Min(bt - 20, t + dy); else bt = Math.Max(t + 20, bt + dy);
            Bounds = Rectangle.FromLTRB(l, t, r, bt);
        }

        private void EndPanelDrag()
        {
            // Moved and resized are judged against the bounds at the press, so a drag back to the
            // start raises neither event.
            bool moved = Location != m_DragBounds.Location, resized = Size != m_DragBounds.Size;
            m_PanelDrag = 0;
            IsMoving = false;
            IsResizing = false;
            if (moved && LocationFixed != null) LocationFixed(this, new PanelFixedEventArgs());
            if (resized && SizeFixed != null) SizeFixed(this, new PanelFixedEventArgs());
            Invalidate();
        }
        #endregion
    }
}
