namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// The drawing panel. It holds the drawing objects in world coordinates (mm, Y up), paints
    /// them, lets the user draw, pick, measure, trim and stretch them according to Mode and
    /// SelectMode, and saves and loads them as XML (DrawingPanel.File.cs).
    /// A world point (x, y) is shown at screen point
    /// (Origin.X + OffsetX + (x + X) * s, Origin.Y - OffsetY - (y + Y) * s), where s is the
    /// base ratio times ZoomingRatio; the base ratio is 1 / (DrawingRatio * DrawingScale) on a
    /// print sheet (both set) and Ratio otherwise. Origin is the left/bottom margin corner.
    /// </summary>
    public partial class DrawingPanel : Panel, ISupportInitialize
    {
        public delegate void FinishMeasuringEventHandler(object sender, FinishMeasuringEventArgs e);
        public delegate void FinishTrimmingEventHandler(object sender, FinishTrimmingEventArgs e);
        public delegate void ObjectBeforeAddEventHandler(object sender, EventArgs e);
        public delegate void ObjectDrawnEventHandler(object sender, ObjectDrawnEventArgs e);
        public delegate void ObjectSelectedEventHandler(object sender, ObjectSelectedEventArgs e);
        public delegate void PanelFixedEventHandler(object sender, PanelFixedEventArgs e);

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

        #region メンバ変数
        private Point m_Origin;
        private float m_Ratio = 1f;
        private float m_ZoomingRatio = 1f;
        private float m_X;
        private float m_Y;
        private int m_XGrid;
        private int m_YGrid;
        private float m_XPitch;
        private float m_YPitch;
        private float m_XMax;
        private float m_YMax;
        private int m_LeftMargin;
        private int m_TopMargin;
        private int m_RightMargin;
        private int m_BottomMargin;
        private ModeEnum m_Mode = ModeEnum.None;
        // Zoom steps given to Zoom; they bound one area zoom.
        private float m_ZoomStepIn = 1.2f;
        private float m_ZoomStepOut = 0.833f;
        private bool m_Initializing;
        private Rectangle[] m_MarkerRect = new Rectangle[9];
        private readonly RubberBand m_RubberBand;
        private readonly Stack m_UndoStack = new Stack();
        private readonly Stack m_RedoStack = new Stack();
        // Vertices of a stretch: the object and the index of its vertex inside the window.
        private readonly List<KeyValuePair<ObjectBase, int>> m_StretchPoints = new List<KeyValuePair<ObjectBase, int>>();
        #endregion

        public DrawingPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            DoubleBuffered = true;
            m_RubberBand = new RubberBand(this);
            BaseLines = new Lines();
            Lines = new Lines();
            Points = new Points();
            Strings = new Strings();
            Rectangles = new Rectangles();
            Polygons = new Polygons();
            Polylines = new Polylines();
            Arcs = new Arcs();
            Dimensions = new Dimensions();
            Tables = new Tables();
            JobInfo = new HashtableEx();
            SelectedLines = new Lines();
            SelectedPoints = new Points();
            SelectedStrings = new Strings();
            SelectedRectangles = new Rectangles();
            SelectedPolygons = new Polygons();
            SelectedPolylines = new Polylines();
            SelectedArcs = new Arcs();
            SelectedDimensions = new Dimensions();
            StringBuffer = new Strings();
            Redraw = true;
            DrawingMode = DrawingModeEnum.Normal;
            TextRatio = 1f;
            ImageDensity = 1f;
            ImageVisible = true;
            SelectMode = SelectModeEnum.Normal;
            SnapMode = SnapModeEnum.Default;
            StretchPointSize = new SizeF(50f, 50f);
            TrimR = 500f;
            SnapDivision = 1;
            MaxUndo = 100;
            GridLineColor = Color.White;
            GridShadowColor = Color.DarkGray;
            GridLineWidth = 1f;
            MarkerColor = Color.Black;
            MarkerSize = new Size(10, 10);
            MarkerShape = PointShapeEnum.Rectangle;
            MarkerWidth = 1f;
            MarkerFill = true;
            UndoFileName = string.Empty;
            RedoFileName = string.Empty;
        }

        #region 図形データ
        public Lines BaseLines { get; set; }
        public Lines Lines { get; set; }
        public Points Points { get; set; }
        public Strings Strings { get; set; }
        public Rectangles Rectangles { get; set; }
        public Polygons Polygons { get; set; }
        public Polylines Polylines { get; set; }
        public Arcs Arcs { get; set; }
        public Dimensions Dimensions { get; set; }
        public Tables Tables { get; set; }
        /// <summary>Job data of the drawing, saved with it.</summary>
        public HashtableEx JobInfo { get; set; }
        /// <summary>Texts waiting to be placed by the next click (DrawHokyoArrow, StringBufferIn).</summary>
        public Strings StringBuffer { get; set; }

        public Lines SelectedLines { get; set; }
        public Points SelectedPoints { get; set; }
        public Strings SelectedStrings { get; set; }
        public Rectangles SelectedRectangles { get; set; }
        public Polygons SelectedPolygons { get; set; }
        public Polylines SelectedPolylines { get; set; }
        public Arcs SelectedArcs { get; set; }
        public Dimensions SelectedDimensions { get; set; }

        /// <summary>Layers drawn after the other objects of their kind, so they stay on top.</summary>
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

        /// <summary>Pen width (px) of lines on DeformLineLayers; 0 keeps their own width.</summary>
        public float DeformLine { get; set; }
        public string[] DeformLineLayers { get; set; }
        /// <summary>Screen size (px) of points on DeformPointLayers; 0 keeps their own size.</summary>
        public float DeformPoint { get; set; }
        public string[] DeformPointLayers { get; set; }

        /// <summary>Set by every change made through the panel; the callers clear it after saving.</summary>
        public bool Changed { get; set; }
        /// <summary>False suspends the painting of the objects.</summary>
        public bool Redraw { get; set; }
        /// <summary>Browse only views the drawing: the mouse zooms and pans but edits nothing.</summary>
        public DrawingModeEnum DrawingMode { get; set; }
        /// <summary>Name of the object kind the panel shows.</summary>
        public string Object { get; set; }
        public object TableTemp { get; set; }
        #endregion

        #region 表示
        /// <summary>Screen point of the world origin before the shift by X and Y.</summary>
        public Point Origin { get { return m_Origin; } set { m_Origin = value; Invalidate(); } }
        /// <summary>Pixels per world unit at ZoomingRatio 1.</summary>
        public float Ratio { get { return m_Ratio; } set { m_Ratio = value; Invalidate(); } }
        public float ZoomingRatio { get { return m_ZoomingRatio; } set { m_ZoomingRatio = value; Invalidate(); } }
        /// <summary>World shift of the drawing along X.</summary>
        public float X { get { return m_X; } set { m_X = value; Invalidate(); } }
        public float Y { get { return m_Y; } set { m_Y = value; Invalidate(); } }
        /// <summary>Paper units per pixel of the print sheet (0 outside a print sheet).</summary>
        public float DrawingRatio { get; set; }
        /// <summary>Scale denominator of a panel on a print sheet (10 for 1/10).</summary>
        public float DrawingScale { get; set; }
        /// <summary>Factor of the font size of texts (Font.Size * TextRatio * ZoomingRatio).</summary>
        public float TextRatio { get; set; }
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }

        public int XGrid { get { return m_XGrid; } set { m_XGrid = value; UpdateMax(); } }
        public int YGrid { get { return m_YGrid; } set { m_YGrid = value; UpdateMax(); } }
        public float XPitch { get { return m_XPitch; } set { m_XPitch = value; UpdateMax(); } }
        public float YPitch { get { return m_YPitch; } set { m_YPitch = value; UpdateMax(); } }
        /// <summary>World width fitted into the panel by UpdateRatio (XGrid * XPitch unless set).</summary>
        public float XMax { get { return m_XMax; } set { m_XMax = value; } }
        public float YMax { get { return m_YMax; } set { m_YMax = value; } }
        public int MinusXGrid { get; set; }
        public int MinusYGrid { get; set; }

        public int LeftMargin { get { return m_LeftMargin; } set { m_LeftMargin = value; UpdateOrigin(); } }
        public int TopMargin { get { return m_TopMargin; } set { m_TopMargin = value; } }
        public int RightMargin { get { return m_RightMargin; } set { m_RightMargin = value; } }
        public int BottomMargin { get { return m_BottomMargin; } set { m_BottomMargin = value; UpdateOrigin(); } }
        /// <summary>Margins as "left,top,right,bottom".</summary>
        public string MarginString { get { return m_LeftMargin + "," + m_TopMargin + "," + m_RightMargin + "," + m_BottomMargin; } }

        public bool GridLineVisible { get; set; }
        public Color GridLineColor { get; set; }
        public DashStyle GridLineStyle { get; set; }
        public float GridLineWidth { get; set; }
        public Color GridShadowColor { get; set; }
        /// <summary>Marks the grid crossings when the grid lines are hidden.</summary>
        public bool AddGridLine { get; set; }

        public float[] DotPattern { get; set; }
        public float[] DashPattern { get; set; }
        public float[] DashDotPattern { get; set; }
        public float[] DashDotDotPattern { get; set; }

        public Image ImageData { get; set; }
        /// <summary>World point of the left-top corner of the background image.</summary>
        public PointF ImageOrigin { get; set; }
        /// <summary>Screen size of the image at ZoomingRatio 1.</summary>
        public Size ImageSize { get; set; }
        /// <summary>Opacity of the image, 0 to 1.</summary>
        public float ImageDensity { get; set; }
        public bool ImageVisible { get; set; }
        /// <summary>Paints the image over the objects instead of under them.</summary>
        public bool IsImageLast { get; set; }

        /// <summary>Handles at the corners (0-3, clockwise from left-top), the sides (4-7) and the centre (8).</summary>
        public Rectangle[] MarkerRect { get { UpdateMarkerRect(); return m_MarkerRect; } set { if (value != null && value.Length == 9) m_MarkerRect = value; } }
        public Color MarkerColor { get; set; }
        public bool MarkerFill { get; set; }
        public PointShapeEnum MarkerShape { get; set; }
        public Size MarkerSize { get; set; }
        public DashStyle MarkerStyle { get; set; }
        public float MarkerWidth { get; set; }
        public bool ShowConerMarker { get; set; }
        public bool ShowMidMarker { get; set; }
        public bool ShowCenterMarker { get; set; }

        /// <summary>Area of the panel on the screen (px²); the print sheet brings small panels to the front.</summary>
        public float Area { get { return (float)Width * Height; } }
        /// <summary>Size before the last resize with the mouse.</summary>
        public Size PrevSize { get; private set; }
        public RubberBand RectRubberBand { get { return m_RubberBand; } }
        #endregion

        #region 操作設定
        public ModeEnum Mode
        {
            get { return m_Mode; }
            set
            {
                m_Mode = value;
                ClearPointBuffer();
            }
        }
        public SelectModeEnum SelectMode { get; set; }
        /// <summary>The next window drawn with the left button is zoomed to the panel.</summary>
        public bool AreaZoom { get; set; }
        public bool RightAngleOnly { get; set; }
        /// <summary>The right button ends polygon, polyline, area and single-selection input.</summary>
        public bool UseRightClick { get; set; }
        /// <summary>Polygons and polylines end by themselves at this many vertices (0: no limit).</summary>
        public int MaxVertex { get; set; }
        /// <summary>Radius of the arc made by R-trimming.</summary>
        public float TrimR { get; set; }
        /// <summary>Window of the last stretch (RectangleF, world).</summary>
        public object StretchRect { get; set; }
        /// <summary>World size of the marks on the stretch points.</summary>
        public SizeF StretchPointSize { get; set; }

        public SnapModeEnum SnapMode { get; set; }
        public bool IsSnapFree { get; set; }
        /// <summary>Shows the snap mark while the mouse moves, not only on clicks.</summary>
        public bool HighSpeedSnap { get; set; }
        public bool SnapPointObject { get; set; }
        public bool SnapLineEnd { get; set; }
        /// <summary>With SnapLineEnd, lines also snap at the points dividing them into this many parts (1: ends only).</summary>
        public int SnapDivision { get; set; }
        public bool SnapPolygonVertex { get; set; }
        public bool SnapCrossPoint { get; set; }
        public bool SnapPolygonSideCrossPoint { get; set; }
        public bool SnapRectangleVertex { get; set; }
        public bool SnapGuideRectangleVertex { get; set; }
        public bool SnapDimensionEnd { get; set; }

        /// <summary>Panel on a print sheet: dragged with the mouse, raising LocationFixed.</summary>
        public bool AllowMove { get; set; }
        /// <summary>Panel on a print sheet: resized at its corners, raising SizeFixed.</summary>
        public bool AllowResize { get; set; }
        /// <summary>Objects are dragged with the mouse when no command is active.</summary>
        public bool AllowObjectMove { get; set; }
        public bool IsMoving { get; set; }
        public bool IsResizing { get; set; }

        /// <summary>File the panel saves itself to before each change made with the mouse ("" for none).</summary>
        public string UndoFileName { get; set; }
        public string RedoFileName { get; set; }
        public int MaxUndo { get; set; }
        /// <summary>Suspends the undo snapshots.</summary>
        public bool AvoidUndo { get; set; }
        /// <summary>Snapshot files, the latest on top.</summary>
        public Stack UndoStack { get { return m_UndoStack; } }
        public Stack RedoStack { get { return m_RedoStack; } }

        public string LicenseKey { get; set; }
        public string SerialCode { get; set; }
        public string OfflineCode { get; set; }
        public bool CheckApplicationName { get; set; }
        #endregion

        #region 初期化
        public void BeginInit()
        {
            m_Initializing = true;
        }

        public void EndInit()
        {
            m_Initializing = false;
            UpdateOrigin();
        }

        /// <summary>Empties the drawing, its job data, the selection and the undo stacks and resets the view.</summary>
        public void New()
        {
            foreach (IList list in new IList[] { BaseLines, Lines, Points, Strings, Rectangles, Polygons, Polylines, Arcs, Dimensions, Tables, StringBuffer }) list.Clear();
            JobInfo.Clear();
            ClearSelectedObject();
            m_UndoStack.Clear();
            m_RedoStack.Clear();
            m_X = 0f;
            m_Y = 0f;
            m_ZoomingRatio = 1f;
            Changed = false;
            Invalidate();
        }

        /// <summary>A new panel with the same settings and view; flag also copies the objects and the job data.</summary>
        public DrawingPanel Clone(bool flag)
        {
            DrawingPanel dp = new DrawingPanel();
            dp.Name = Name;
            dp.Size = Size;
            dp.Location = Location;
            dp.BackColor = BackColor;
            dp.BorderStyle = BorderStyle;
            dp.m_LeftMargin = m_LeftMargin;
            dp.m_TopMargin = m_TopMargin;
            dp.m_RightMargin = m_RightMargin;
            dp.m_BottomMargin = m_BottomMargin;
            dp.m_Origin = m_Origin;
            dp.m_XGrid = m_XGrid;
            dp.m_YGrid = m_YGrid;
            dp.m_XPitch = m_XPitch;
            dp.m_YPitch = m_YPitch;
            dp.m_XMax = m_XMax;
            dp.m_YMax = m_YMax;
            dp.MinusXGrid = MinusXGrid;
            dp.MinusYGrid = MinusYGrid;
            dp.m_X = m_X;
            dp.m_Y = m_Y;
            dp.m_Ratio = m_Ratio;
            dp.m_ZoomingRatio = m_ZoomingRatio;
            dp.DrawingRatio = DrawingRatio;
            dp.DrawingScale = DrawingScale;
            dp.TextRatio = TextRatio;
            dp.OffsetX = OffsetX;
            dp.OffsetY = OffsetY;
            dp.GridLineVisible = GridLineVisible;
            dp.GridLineColor = GridLineColor;
            dp.GridLineStyle = GridLineStyle;
            dp.GridLineWidth = GridLineWidth;
            dp.GridShadowColor = GridShadowColor;
            dp.AddGridLine = AddGridLine;
            dp.DotPattern = DotPattern;
            dp.DashPattern = DashPattern;
            dp.DashDotPattern = DashDotPattern;
            dp.DashDotDotPattern = DashDotDotPattern;
            dp.ImageData = ImageData;
            dp.ImageOrigin = ImageOrigin;
            dp.ImageSize = ImageSize;
            dp.ImageDensity = ImageDensity;
            dp.ImageVisible = ImageVisible;
            dp.IsImageLast = IsImageLast;
            dp.m_Mode = m_Mode;
            dp.SelectMode = SelectMode;
            dp.SnapMode = SnapMode;
            dp.AllowMove = AllowMove;
            dp.AllowResize = AllowResize;
            dp.PrevSize = PrevSize;
            dp.Dimensions.Font = Dimensions.Font;
            dp.Dimensions.StartSize = Dimensions.StartSize;
            dp.Dimensions.EndSize = Dimensions.EndSize;
            dp.Strings.Font = Strings.Font;
            dp.BaseLines.Font = BaseLines.Font;
            dp.Tables.Font = Tables.Font;
            dp.Tables.HeaderFont = Tables.HeaderFont;
            if (flag)
            {
                foreach (LineObject o in BaseLines) dp.BaseLines.Add(o.Clone());
                foreach (LineObject o in Lines) dp.Lines.Add(o.Clone());
                foreach (PointObject o in Points) dp.Points.Add(o.Clone());
                foreach (StringObject o in Strings) dp.Strings.Add(o.Clone());
                foreach (RectangleObject o in Rectangles) dp.Rectangles.Add(o.Clone());
                foreach (PolygonObject o in Polygons) dp.Polygons.Add(o.Clone());
                foreach (PolylineObject o in Polylines) dp.Polylines.Add(o.Clone());
                foreach (ArcObject o in Arcs) dp.Arcs.Add(o.Clone());
                foreach (DimensionObject o in Dimensions) dp.Dimensions.Add(o.Clone());
                // A table keeps its cells to itself and is never changed through the panel, so the copy shares it.
                foreach (TableObject o in Tables) dp.Tables.Add(o);
                dp.JobInfo = JobInfo.Clone();
            }
            return dp;
        }
        #endregion

        #region 座標変換
        // Pixels per world unit as painted.
        private float Scale
        {
            get
            {
                float r = DrawingRatio > 0f && DrawingScale > 0f ? 1f / (DrawingRatio * DrawingScale) : m_Ratio;
                float s = r * m_ZoomingRatio;
                return s > 0f ? s : 1f;
            }
        }

        private PointF ToScreen(PointF p)
        {
            float s = Scale;
            return new PointF(m_Origin.X + OffsetX + (p.X + m_X) * s, m_Origin.Y - OffsetY - (p.Y + m_Y) * s);
        }

        private PointF ToWorld(PointF p)
        {
            float s = Scale;
            return new PointF((p.X - m_Origin.X - OffsetX) / s - m_X, (m_Origin.Y - OffsetY - p.Y) / s - m_Y);
        }

        /// <summary>Screen point of a world point.</summary>
        public Point ConvertToUcs(PointF point)
        {
            PointF p = ToScreen(point);
            return new Point((int)Math.Round(p.X), (int)Math.Round(p.Y));
        }

        /// <summary>Screen length (px) of a world length.</summary>
        public int ConvertToUcs(float value)
        {
            return (int)Math.Round(value * Scale);
        }

        /// <summary>World point of a screen point.</summary>
        public PointF ConvertToWcs(Point point)
        {
            return ToWorld(point);
        }

        public SizeF ConvertToWcs(Size size)
        {
            float s = Scale;
            return new SizeF(size.Width / s, size.Height / s);
        }

        /// <summary>World length of a screen length (px).</summary>
        public float ConvertToWcs(int value)
        {
            return value / Scale;
        }

        /// <summary>The world coordinates of a screen point as shown in the status bar.</summary>
        public string GetWcsPointString(Point point)
        {
            PointF p = ToWorld(point);
            return "X=" + p.X.ToString("0") + "  Y=" + p.Y.ToString("0");
        }

        /// <summary>
        /// Fits the drawing: Origin goes to the left/bottom margin corner and Ratio becomes
        /// 1 / (DrawingRatio * DrawingScale) on a print sheet, otherwise the largest ratio that
        /// shows XMax by YMax inside the margins.
        /// </summary>
        public void UpdateRatio()
        {
            UpdateOrigin();
            if (DrawingRatio > 0f && DrawingScale > 0f)
            {
                m_Ratio = 1f / (DrawingRatio * DrawingScale);
            }
            else if (m_XMax > 0f && m_YMax > 0f)
            {
                float w = Width - m_LeftMargin - m_RightMargin;
                float h = Height - m_TopMargin - m_BottomMargin;
                if (w > 0 && h > 0) m_Ratio = Math.Min(w / m_XMax, h / m_YMax);
            }
            Invalidate();
        }

        /// <summary>
        /// Sets ZoomingRatio to ratio keeping the world point under center in place; a ratio of 0
        /// shows the whole drawing (ZoomingRatio 1, no shift). x and y are the zoom-in and
        /// zoom-out steps of an area zoom that needs to be limited.
        /// </summary>
        public void Zoom(Point center, float ratio, float x, float y)
        {
            m_ZoomStepIn = x;
            m_ZoomStepOut = y;
            if (ratio <= 0f)
            {
                m_ZoomingRatio = 1f;
                m_X = 0f;
                m_Y = 0f;
                UpdateRatio();
                return;
            }
            PointF w = ToWorld(center);
            m_ZoomingRatio = ratio;
            float s = Scale;
            m_X = (center.X - m_Origin.X - OffsetX) / s - w.X;
            m_Y = (m_Origin.Y - OffsetY - center.Y) / s - w.Y;
            Invalidate();
        }

        /// <summary>Shifts the drawing by a world distance (positive: right and up).</summary>
        public void Shift(float dx, float dy)
        {
            m_X += dx;
            m_Y += dy;
            Invalidate();
        }

        // Zooms so that the world rectangle between a and b fills the panel.
        private void ZoomToArea(PointF a, PointF b)
        {
            float w = Math.Abs(b.X - a.X), h = Math.Abs(b.Y - a.Y);
            if (w <= 0f || h <= 0f) return;
            float baseRatio = Scale / m_ZoomingRatio;
            float s = Math.Min(Width / w, Height / h);
            float z = s / baseRatio;
            // The step limits keep one area zoom within the range a step zoom can reach.
            float max = (float)Math.Pow(m_ZoomStepIn > 1f ? m_ZoomStepIn : 1.2f, 16);
            float min = (float)Math.Pow(m_ZoomStepOut > 0f && m_ZoomStepOut < 1f ? m_ZoomStepOut : 0.833f, 12);
            z = Math.Max(min, Math.Min(max, z));
            PointF c = new PointF((a.X + b.X) / 2f, (a.Y + b.Y) / 2f);
            Zoom(new Point(Width / 2, Height / 2), z, m_ZoomStepIn, m_ZoomStepOut);
            PointF now = ToWorld(new PointF(Width / 2f, Height / 2f));
            Shift(now.X - c.X, now.Y - c.Y);
        }

        private void UpdateOrigin()
        {
            if (m_Initializing) return;
            m_Origin = new Point(m_LeftMargin, Height - m_BottomMargin);
        }

        private void UpdateMax()
        {
            if (m_XGrid > 0 && m_XPitch > 0f) m_XMax = m_XGrid * m_XPitch;
            if (m_YGrid > 0 && m_YPitch > 0f) m_YMax = m_YGrid * m_YPitch;
        }

        private void UpdateMarkerRect()
        {
            int w = Math.Max(1, MarkerSize.Width), h = Math.Max(1, MarkerSize.Height);
            int r = ClientSize.Width - w, b = ClientSize.Height - h, cx = (ClientSize.Width - w) / 2, cy = (ClientSize.Height - h) / 2;
            Point[] p = { new Point(0, 0), new Point(r, 0), new Point(r, b), new Point(0, b), new Point(cx, 0), new Point(r, cy), new Point(cx, b), new Point(0, cy), new Point(cx, cy) };
            for (int i = 0; i < 9; i++) m_MarkerRect[i] = new Rectangle(p[i], new Size(w, h));
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            if (m_Initializing) return;
            UpdateRatio();
        }
        #endregion

        #region 選択
        /// <summary>Empties every selection list and the stretch points.</summary>
        public void ClearSelectedObject()
        {
            foreach (IList list in SelectedLists()) list.Clear();
            m_StretchPoints.Clear();
            Invalidate();
        }

        /// <summary>Leaves line alone selected among the lines (null: none).</summary>
        public void ClearSelectedLines(LineObject line)
        {
            KeepSelected(SelectedLines, line);
        }

        public void ClearSelectedPoints(PointObject point)
        {
            KeepSelected(SelectedPoints, point);
        }

        public void ClearSelectedPolygons(PolygonObject polygon)
        {
            KeepSelected(SelectedPolygons, polygon);
        }

        public void ClearSelectedRectangles(RectangleObject rectangle)
        {
            KeepSelected(SelectedRectangles, rectangle);
        }

        private void KeepSelected(IList list, object item)
        {
            list.Clear();
            if (item != null) list.Add(item);
            Invalidate();
        }

        /// <summary>Turns off the highlight of every object.</summary>
        public void ClearHighLight()
        {
            foreach (ObjectBase o in AllObjects()) o.HighLight = false;
            Invalidate();
        }

        /// <summary>Drops the points clicked so far and the rubber band.</summary>
        public void ClearPointBuffer()
        {
            m_Buffer.Clear();
            m_PickedLines.Clear();
            m_SnapMark = null;
            m_Dragging = false;
            m_LeftDown = false;
            Invalidate();
        }

        public void ClearStretchPoints()
        {
            m_StretchPoints.Clear();
            StretchRect = null;
            Invalidate();
        }

        private IList[] SelectedLists()
        {
            return new IList[] { SelectedLines, SelectedPoints, SelectedStrings, SelectedRectangles, SelectedPolygons, SelectedPolylines, SelectedArcs, SelectedDimensions };
        }

        // Every object of the drawing with the collection that holds it.
        private IEnumerable<KeyValuePair<IList, ObjectBase>> AllObjectsWithList()
        {
            foreach (IList list in new IList[] { Points, Strings, Lines, BaseLines, Polylines, Arcs, Rectangles, Polygons, Dimensions, Tables })
            {
                for (int i = 0; i < list.Count; i++) yield return new KeyValuePair<IList, ObjectBase>(list, (ObjectBase)list[i]);
            }
        }

        private IEnumerable<ObjectBase> AllObjects()
        {
            foreach (KeyValuePair<IList, ObjectBase> kv in AllObjectsWithList()) yield return kv.Value;
        }

        // The selection list an object belongs in.
        private IList SelectionListOf(ObjectBase o)
        {
            if (o is LineObject) return SelectedLines;
            if (o is PointObject) return SelectedPoints;
            if (o is StringObject) return SelectedStrings;
            if (o is RectangleObject) return SelectedRectangles;
            if (o is PolygonObject) return SelectedPolygons;
            if (o is PolylineObject) return SelectedPolylines;
            if (o is ArcObject) return SelectedArcs;
            if (o is DimensionObject) return SelectedDimensions;
            return null;
        }

        private bool IsSelected(ObjectBase o)
        {
            IList list = SelectionListOf(o);
            return list != null && list.Contains(o);
        }

        private IEnumerable<ObjectBase> SelectedObjects()
        {
            List<ObjectBase> all = new List<ObjectBase>();
            foreach (IList list in SelectedLists())
            {
                foreach (object o in list) all.Add((ObjectBase)o);
            }
            return all;
        }
        #endregion

        #region 編集
        /// <summary>Moves every selected object by a world distance.</summary>
        public void MoveSelectedObjects(float dx, float dy)
        {
            foreach (ObjectBase o in SelectedObjects()) MoveObject(o, dx, dy);
            Changed = true;
            Invalidate();
        }

        /// <summary>Adds a copy of every selected object, shifted by a world distance, to its collection.</summary>
        public void CopySelectedObjects(float dx, float dy)
        {
            foreach (ObjectBase o in SelectedObjects())
            {
                ObjectBase c = CloneObject(o);
                MoveObject(c, dx, dy);
                IList owner = OwnerOf(o);
                if (owner != null) owner.Add(c);
            }
            Changed = true;
            Invalidate();
        }

        /// <summary>Removes every selected object from the drawing and empties the selection.</summary>
        public void RemoveSelectedObject()
        {
            foreach (ObjectBase o in SelectedObjects())
            {
                IList owner = OwnerOf(o);
                if (owner != null) owner.Remove(o);
            }
            ClearSelectedObject();
            Changed = true;
        }

        /// <summary>
        /// Moves the stretch points (the vertices found inside the last stretch window) by a
        /// world distance and returns the objects changed; flag also clears the stretch points.
        /// </summary>
        public ArrayList Stretch(float x, float y, bool flag)
        {
            ArrayList changed = new ArrayList();
            Dictionary<RectangleObject, bool[]> rects = new Dictionary<RectangleObject, bool[]>();
            foreach (KeyValuePair<ObjectBase, int> sp in m_StretchPoints)
            {
                ObjectBase o = sp.Key;
                int i = sp.Value;
                if (!changed.Contains(o)) changed.Add(o);
                if (o is LineObject)
                {
                    LineObject l = (LineObject)o;
                    if (i == 0) l.Start = Offset(l.Start, x, y); else l.End = Offset(l.End, x, y);
                }
                else if (o is PolygonObject) ((PolygonObject)o).Points[i] = Offset(((PolygonObject)o).Points[i], x, y);
                else if (o is PolylineObject) ((PolylineObject)o).Points[i] = Offset(((PolylineObject)o).Points[i], x, y);
                else if (o is DimensionObject)
                {
                    DimensionObject d = (DimensionObject)o;
                    if (i == 0) d.Point1 = Offset(d.Point1, x, y); else d.Point2 = Offset(d.Point2, x, y);
                }
                else if (o is RectangleObject)
                {
                    RectangleObject r = (RectangleObject)o;
                    if (!rects.ContainsKey(r)) rects[r] = new bool[4];
                    rects[r][i] = true;
                }
                else MoveObject(o, x, y);
            }
            foreach (KeyValuePair<RectangleObject, bool[]> kv in rects)
            {
                // A side moves when one of its corners lies inside the window (corners clockwise from left-top).
                RectangleObject r = kv.Key;
                bool[] c = kv.Value;
                float left = r.Left + (c[0] || c[3] ? x : 0f), right = r.Right + (c[1] || c[2] ? x : 0f);
                float top = r.Top + (c[0] || c[1] ? y : 0f), bottom = r.Bottom + (c[2] || c[3] ? y : 0f);
                r.Location = new PointF(Math.Min(left, right), Math.Max(top, bottom));
                r.Size = new SizeF(Math.Abs(right - left), Math.Abs(top - bottom));
            }
            if (flag) ClearStretchPoints();
            Changed = true;
            Invalidate();
            return changed;
        }

        // Collects the vertices inside a world window as stretch points and selects their objects.
        private int CollectStretchPoints(RectangleF window)
        {
            m_StretchPoints.Clear();
            ClearSelectedObject();
            foreach (ObjectBase o in AllObjects())
            {
                if (!o.Visible || !o.Enabled || o is TableObject) continue;
                PointF[] v = Vertices(o);
                bool any = false;
                for (int i = 0; i < v.Length; i++)
                {
                    if (!window.Contains(v[i])) continue;
                    m_StretchPoints.Add(new KeyValuePair<ObjectBase, int>(o, i));
                    any = true;
                    // Points, texts and arcs move whole; one stretch point stands for them.
                    if (o is PointObject || o is StringObject || o is ArcObject) break;
                }
                if (any && SelectionListOf(o) != null) SelectionListOf(o).Add(o);
            }
            StretchRect = window;
            Invalidate();
            return m_StretchPoints.Count;
        }

        private static PointF Offset(PointF p, float dx, float dy)
        {
            return new PointF(p.X + dx, p.Y + dy);
        }

        private static void MoveObject(ObjectBase o, float dx, float dy)
        {
            if (o is LineObject) { LineObject l = (LineObject)o; l.Start = Offset(l.Start, dx, dy); l.End = Offset(l.End, dx, dy); }
            else if (o is PointObject) ((PointObject)o).Move(dx, dy);
            else if (o is StringObject) ((StringObject)o).Move(dx, dy);
            else if (o is RectangleObject) ((RectangleObject)o).Location = Offset(((RectangleObject)o).Location, dx, dy);
            else if (o is PolygonObject) { PointF[] p = ((PolygonObject)o).Points; for (int i = 0; i < p.Length; i++) p[i] = Offset(p[i], dx, dy); }
            else if (o is PolylineObject) ((PolylineObject)o).Move(dx, dy);
            else if (o is ArcObject) ((ArcObject)o).Center = Offset(((ArcObject)o).Center, dx, dy);
            else if (o is DimensionObject) { DimensionObject d = (DimensionObject)o; d.Point1 = Offset(d.Point1, dx, dy); d.Point2 = Offset(d.Point2, dx, dy); }
            else if (o is TableObject) ((TableObject)o).Location = Offset(((TableObject)o).Location, dx, dy);
        }

        private static ObjectBase CloneObject(ObjectBase o)
        {
            if (o is LineObject) return ((LineObject)o).Clone();
            if (o is PointObject) return ((PointObject)o).Clone();
            if (o is StringObject) return ((StringObject)o).Clone();
            if (o is RectangleObject) return ((RectangleObject)o).Clone();
            if (o is PolygonObject) return ((PolygonObject)o).Clone();
            if (o is PolylineObject) return ((PolylineObject)o).Clone();
            if (o is ArcObject) return ((ArcObject)o).Clone();
            if (o is DimensionObject) return ((DimensionObject)o).Clone();
            return o;
        }

        // The vertices of an object, in the order Stretch indexes them.
        private static PointF[] Vertices(ObjectBase o)
        {
            if (o is LineObject) return new PointF[] { ((LineObject)o).Start, ((LineObject)o).End };
            if (o is PointObject) return new PointF[] { ((PointObject)o).Point };
            if (o is StringObject) return new PointF[] { ((StringObject)o).LeftTop };
            if (o is RectangleObject) { RectangleObject r = (RectangleObject)o; return new PointF[] { r.LeftTop, r.RightTop, r.RightBottom, r.LeftBottom }; }
            if (o is PolygonObject) return ((PolygonObject)o).Points;
            if (o is PolylineObject) return ((PolylineObject)o).Points;
            if (o is ArcObject) return new PointF[] { ((ArcObject)o).Center, ((ArcObject)o).Start, ((ArcObject)o).End };
            if (o is DimensionObject) return new PointF[] { ((DimensionObject)o).Point1, ((DimensionObject)o).Point2 };
            if (o is TableObject) { TableObject t = (TableObject)o; return new PointF[] { t.Location, new PointF(t.Location.X + t.TotalWidth, t.Location.Y - t.TotalHeight) }; }
            return new PointF[0];
        }

        // The collection holding an object (Lines before BaseLines).
        private IList OwnerOf(ObjectBase o)
        {
            foreach (KeyValuePair<IList, ObjectBase> kv in AllObjectsWithList())
            {
                if (ReferenceEquals(kv.Value, o)) return kv.Key;
            }
            return null;
        }

        // Saves the drawing to the next undo file before a change made with the mouse.
        private void SaveUndo()
        {
            if (AvoidUndo || string.IsNullOrEmpty(UndoFileName)) return;
            string file = UndoFileName + "." + m_UndoStack.Count.ToString();
            Save(file);
            m_UndoStack.Push(file);
            m_RedoStack.Clear();
            if (MaxUndo > 0 && m_UndoStack.Count > MaxUndo)
            {
                object[] files = m_UndoStack.ToArray();
                m_UndoStack.Clear();
                for (int i = MaxUndo - 1; i >= 0; i--) m_UndoStack.Push(files[i]);
            }
        }
        #endregion

        #region 幾何計算
        public static float GetDistanceFromPtoP(PointF p1, PointF p2)
        {
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public float GetDistanceFromPointToPoint(PointF p1, PointF p2)
        {
            return GetDistanceFromPtoP(p1, p2);
        }

        /// <summary>Distance from point to the endless line through line.</summary>
        public static float GetDistanceFromPtoL(PointF point, LineObject line)
        {
            float len = GetDistanceFromPtoP(line.Start, line.End);
            if (len == 0f) return GetDistanceFromPtoP(point, line.Start);
            double cross = (line.End.X - line.Start.X) * (point.Y - line.Start.Y) - (line.End.Y - line.Start.Y) * (point.X - line.Start.X);
            return (float)Math.Abs(cross / len);
        }

        /// <summary>point turned about center by angle degrees, counter-clockwise.</summary>
        public static PointF GetRotatedPoint(PointF point, PointF center, float angle)
        {
            double rad = angle * Math.PI / 180.0;
            double cos = Math.Cos(rad), sin = Math.Sin(rad);
            double dx = point.X - center.X, dy = point.Y - center.Y;
            return new PointF((float)(center.X + dx * cos - dy * sin), (float)(center.Y + dx * sin + dy * cos));
        }

        public static PointF[] GetRotatedPoint(PointF[] points, PointF center, float angle)
        {
            PointF[] result = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++) result[i] = GetRotatedPoint(points[i], center, angle);
            return result;
        }

        // The shared end of two lines and the unit vectors from it to their other ends.
        private static bool GetCorner(LineObject l1, LineObject l2, out PointF corner, out PointF u1, out PointF u2)
        {
            corner = PointF.Empty; u1 = PointF.Empty; u2 = PointF.Empty;
            PointF[] e1 = { l1.Start, l1.End }, e2 = { l2.Start, l2.End };
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (GetDistanceFromPtoP(e1[i], e2[j]) > ObjectBase.Tolerance) continue;
                    corner = e1[i];
                    u1 = Unit(corner, e1[1 - i]);
                    u2 = Unit(corner, e2[1 - j]);
                    return !u1.IsEmpty && !u2.IsEmpty;
                }
            }
            return false;
        }

        private static PointF Unit(PointF from, PointF to)
        {
            float len = GetDistanceFromPtoP(from, to);
            return len == 0f ? PointF.Empty : new PointF((to.X - from.X) / len, (to.Y - from.Y) / len);
        }

        /// <summary>
        /// Angle in degrees (0 to 180) between two lines: inside the corner when they share an
        /// end, otherwise between their directions from Start to End.
        /// </summary>
        public static float GetAngleOfLines(LineObject line1, LineObject line2)
        {
            PointF corner, u1, u2;
            if (!GetCorner(line1, line2, out corner, out u1, out u2))
            {
                u1 = Unit(line1.Start, line1.End);
                u2 = Unit(line2.Start, line2.End);
            }
            double dot = Math.Max(-1.0, Math.Min(1.0, u1.X * u2.X + u1.Y * u2.Y));
            return (float)(Math.Acos(dot) * 180.0 / Math.PI);
        }

        /// <summary>
        /// The bisector of the corner two lines make at their shared end, length long and
        /// starting at the corner; null when the lines share no end.
        /// </summary>
        public LineObject GetAngleBisector(LineObject line1, LineObject line2, float length)
        {
            PointF corner, u1, u2;
            if (!GetCorner(line1, line2, out corner, out u1, out u2)) return null;
            PointF d = new PointF(u1.X + u2.X, u1.Y + u2.Y);
            float len = GetDistanceFromPtoP(PointF.Empty, d);
            // Lines in one straight line: the bisector stands square to them.
            if (len < 1e-6f) d = new PointF(-u1.Y, u1.X);
            else d = new PointF(d.X / len, d.Y / len);
            return new LineObject(corner, new PointF(corner.X + d.X * length, corner.Y + d.Y * length), string.Empty, line1.Color, line1.Width, line1.Style, line1.Layer);
        }

        // Distance from p to the segment a-b.
        private static float DistanceToSegment(PointF p, PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, l2 = dx * dx + dy * dy;
            double t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / l2));
            return GetDistanceFromPtoP(p, new PointF((float)(a.X + t * dx), (float)(a.Y + t * dy)));
        }

        // Area of a closed outline by the shoelace formula.
        private static float GetArea(IList<PointF> p)
        {
            double a = 0;
            for (int i = 0; i < p.Count; i++)
            {
                PointF p1 = p[i], p2 = p[(i + 1) % p.Count];
                a += (double)p1.X * p2.Y - (double)p2.X * p1.Y;
            }
            return (float)Math.Abs(a / 2.0);
        }
        #endregion
    }
}
