namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class DrawingPanel : Panel, ISupportInitialize
    {
        public delegate void FinishMeasuringEventHandler(object sender, FinishMeasuringEventArgs e);
        public delegate void FinishTrimmingEventHandler(object sender, FinishTrimmingEventArgs e);
        public delegate void ObjectBeforeAddEventHandler(object sender, EventArgs e);
        public delegate void ObjectDrawnEventHandler(object sender, ObjectDrawnEventArgs e);
        public delegate void ObjectSelectedEventHandler(object sender, ObjectSelectedEventArgs e);
        public delegate void PanelFixedEventHandler(object sender, PanelFixedEventArgs e);
        public DrawingPanel() { }
        public event ObjectSelectedEventHandler BaseLineSelected;
        public event ObjectDrawnEventHandler DimensionDrawn;
        public event ObjectSelectedEventHandler DimensionSelected;
        public event FinishMeasuringEventHandler FinishMeasuring;
        public event FinishTrimmingEventHandler FinishTrimming;
        public event ObjectDrawnEventHandler LineDrawn;
        public event ObjectBeforeAddEventHandler LinesBeforeAdd;
        public event ObjectSelectedEventHandler LineSelected;
        public event PanelFixedEventHandler LocationFixed;
        public event ObjectSelectedEventHandler ObjectSelected;
        public event ObjectDrawnEventHandler PointDrawn;
        public event ObjectBeforeAddEventHandler PointsBeforeAdd;
        public event ObjectSelectedEventHandler PointSelected;
        public event ObjectDrawnEventHandler PolygonDrawn;
        public event ObjectBeforeAddEventHandler PolygonsBeforeAdd;
        public event ObjectSelectedEventHandler PolygonSelected;
        public event ObjectDrawnEventHandler PolylineDrawn;
        public event ObjectSelectedEventHandler PolylineSelected;
        public event ObjectDrawnEventHandler RectangleDrawn;
        public event ObjectBeforeAddEventHandler RectanglesBeforeAdd;
        public event ObjectSelectedEventHandler RectangleSelected;
        public event PanelFixedEventHandler SizeFixed;
        public event ObjectBeforeAddEventHandler StringsBeforeAdd;
        public event ObjectSelectedEventHandler StringSelected;
        public bool AddGridLine { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowObjectMove { get; set; }
        public bool AllowResize { get; set; }
        public Arcs Arcs { get; set; }
        public float Area { get; set; }
        public bool AreaZoom { get; set; }
        public bool AvoidUndo { get; set; }
        public Lines BaseLines { get; set; }
        public int BottomMargin { get; set; }
        public bool Changed { get; set; }
        public bool CheckApplicationName { get; set; }
        public float[] DashDotDotPattern { get; set; }
        public float[] DashDotPattern { get; set; }
        public float[] DashPattern { get; set; }
        public float DeformLine { get; set; }
        public string[] DeformLineLayers { get; set; }
        public float DeformPoint { get; set; }
        public string[] DeformPointLayers { get; set; }
        public Dimensions Dimensions { get; set; }
        public float[] DotPattern { get; set; }
        public DrawingModeEnum DrawingMode { get; set; }
        public float DrawingRatio { get; set; }
        public float DrawingScale { get; set; }
        public Color GridLineColor { get; set; }
        public DashStyle GridLineStyle { get; set; }
        public bool GridLineVisible { get; set; }
        public float GridLineWidth { get; set; }
        public Color GridShadowColor { get; set; }
        public bool HighSpeedSnap { get; set; }
        public Image ImageData { get; set; }
        public float ImageDensity { get; set; }
        public PointF ImageOrigin { get; set; }
        public Size ImageSize { get; set; }
        public bool ImageVisible { get; set; }
        public bool IsImageLast { get; set; }
        public bool IsMoving { get; set; }
        public bool IsResizing { get; set; }
        public bool IsSnapFree { get; set; }
        public HashtableEx JobInfo { get; set; }
        public string[] LastDrawArcLayers { get; set; }
        public string[] LastDrawBaseLineLayers { get; set; }
        public string[] LastDrawCircleLayers { get; set; }
        public string[] LastDrawDimensionLayers { get; set; }
        public string[] LastDrawLineLayers { get; set; }
        public string[] LastDrawPointLayers { get; set; }
        public string[] LastDrawPolygonLayers { get; set; }
        public string[] LastDrawPolylineLayers { get; set; }
        public string[] LastDrawRectangleLayers { get; set; }
        public string[] LastDrawStringLayers { get; set; }
        public string[] LastDrawTableLayers { get; set; }
        public int LeftMargin { get; set; }
        public string LicenseKey { get; set; }
        public Lines Lines { get; set; }
        public string MarginString { get; set; }
        public Color MarkerColor { get; set; }
        public bool MarkerFill { get; set; }
        public Rectangle[] MarkerRect { get; set; }
        public PointShapeEnum MarkerShape { get; set; }
        public Size MarkerSize { get; set; }
        public DashStyle MarkerStyle { get; set; }
        public float MarkerWidth { get; set; }
        public int MaxUndo { get; set; }
        public int MaxVertex { get; set; }
        public int MinusXGrid { get; set; }
        public int MinusYGrid { get; set; }
        public ModeEnum Mode { get; set; }
        public string Object { get; set; }
        public string OfflineCode { get; set; }
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public Point Origin { get; set; }
        public Points Points { get; set; }
        public Polygons Polygons { get; set; }
        public Polylines Polylines { get; set; }
        public Size PrevSize { get; set; }
        public float Ratio { get; set; }
        public Rectangles Rectangles { get; set; }
        public RubberBand RectRubberBand { get; set; }
        public string RedoFileName { get; set; }
        public Stack RedoStack { get; set; }
        public bool Redraw { get; set; }
        public bool RightAngleOnly { get; set; }
        public int RightMargin { get; set; }
        public Arcs SelectedArcs { get; set; }
        public Dimensions SelectedDimensions { get; set; }
        public Lines SelectedLines { get; set; }
        public Points SelectedPoints { get; set; }
        public Polygons SelectedPolygons { get; set; }
        public Polylines SelectedPolylines { get; set; }
        public Rectangles SelectedRectangles { get; set; }
        public Strings SelectedStrings { get; set; }
        public SelectModeEnum SelectMode { get; set; }
        public string SerialCode { get; set; }
        public bool ShowCenterMarker { get; set; }
        public bool ShowConerMarker { get; set; }
        public bool ShowMidMarker { get; set; }
        public bool SnapCrossPoint { get; set; }
        public bool SnapDimensionEnd { get; set; }
        public bool SnapGuideRectangleVertex { get; set; }
        public bool SnapLineEnd { get; set; }
        public SnapModeEnum SnapMode { get; set; }
        public bool SnapPointObject { get; set; }
        public bool SnapPolygonSideCrossPoint { get; set; }
        public bool SnapPolygonVertex { get; set; }
        public bool SnapRectangleVertex { get; set; }
        public SizeF StretchPointSize { get; set; }
        public object StretchRect { get; set; }
        public Strings StringBuffer { get; set; }
        public Strings Strings { get; set; }
        public Tables Tables { get; set; }
        public object TableTemp { get; set; }
        public float TextRatio { get; set; }
        public int TopMargin { get; set; }
        public float TrimR { get; set; }
        public string UndoFileName { get; set; }
        public Stack UndoStack { get; set; }
        public bool UseRightClick { get; set; }
        public float X { get; set; }
        public int XGrid { get; set; }
        public float XMax { get; set; }
        public float XPitch { get; set; }
        public float Y { get; set; }
        public int YGrid { get; set; }
        public float YMax { get; set; }
        public float YPitch { get; set; }
        public float ZoomingRatio { get; set; }
        public void BeginInit() { }
        public void ClearHighLight() { throw new NotImplementedException(); }
        public void ClearPointBuffer() { throw new NotImplementedException(); }
        public void ClearSelectedLines(LineObject line) { throw new NotImplementedException(); }
        public void ClearSelectedObject() { throw new NotImplementedException(); }
        public void ClearSelectedPoints(PointObject point) { throw new NotImplementedException(); }
        public void ClearSelectedPolygons(PolygonObject polygon) { throw new NotImplementedException(); }
        public void ClearSelectedRectangles(RectangleObject rectangle) { throw new NotImplementedException(); }
        public void ClearStretchPoints() { throw new NotImplementedException(); }
        public DrawingPanel Clone(bool flag) { throw new NotImplementedException(); }
        public Point ConvertToUcs(PointF point) { throw new NotImplementedException(); }
        public int ConvertToUcs(float value) { throw new NotImplementedException(); }
        public PointF ConvertToWcs(Point point) { throw new NotImplementedException(); }
        public SizeF ConvertToWcs(Size size) { throw new NotImplementedException(); }
        public float ConvertToWcs(int value) { throw new NotImplementedException(); }
        public void CopySelectedObjects(float dx, float dy) { throw new NotImplementedException(); }
        public void EndInit() { }
        public LineObject GetAngleBisector(LineObject line1, LineObject line2, float length) { throw new NotImplementedException(); }
        public static float GetAngleOfLines(LineObject line1, LineObject line2) { throw new NotImplementedException(); }
        public float GetDistanceFromPointToPoint(PointF p1, PointF p2) { throw new NotImplementedException(); }
        public static float GetDistanceFromPtoL(PointF point, LineObject line) { throw new NotImplementedException(); }
        public static float GetDistanceFromPtoP(PointF p1, PointF p2) { throw new NotImplementedException(); }
        public Image GetImage() { throw new NotImplementedException(); }
        public static PointF GetRotatedPoint(PointF point, PointF center, float angle) { throw new NotImplementedException(); }
        public static PointF[] GetRotatedPoint(PointF[] points, PointF center, float angle) { throw new NotImplementedException(); }
        public string GetWcsPointString(Point point) { throw new NotImplementedException(); }
        public void Load(string fileName, bool flag1, bool flag2) { throw new NotImplementedException(); }
        public void LoadZip(string zipFile, string entryName) { throw new NotImplementedException(); }
        public void MoveSelectedObjects(float dx, float dy) { throw new NotImplementedException(); }
        public void New() { throw new NotImplementedException(); }
        public void RemoveSelectedObject() { throw new NotImplementedException(); }
        public void Save(string fileName) { throw new NotImplementedException(); }
        public void SaveZip(string fileName) { throw new NotImplementedException(); }
        public void Shift(float dx, float dy) { throw new NotImplementedException(); }
        public ArrayList Stretch(float x, float y, bool flag) { throw new NotImplementedException(); }
        public void UpdateRatio() { throw new NotImplementedException(); }
        public void Zoom(Point center, float ratio, float x, float y) { throw new NotImplementedException(); }
    }
}
