/*
 * Models the rebar of one footing-beam unit read from a section file. Each constructor stores its
 * inputs, copies spacing and clearance values from the unit's Info dictionary, creates the empty
 * bar collections and tables, then calls Load or LoadUnitParts. Load reads the file into a
 * DrawingPanel and sorts its points into four bar collections and its lines into stirrup and
 * base-bar lists by layer. It then takes a bounding box and, only when a unit line is present,
 * derives the cut length and the stirrup and base-bar counts before filling the parts and cut
 * tables. The collections must exist before Load runs.
 */
using SYRALIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;

namespace RebarFactory
{
    public partial class UnitObject : IDisposable
    {
        #region 

        /// <summary>
        /// Class name appended to exception messages so the failing method can be told apart, as in
        /// "(UnitObject.Load)".
        /// </summary>
        private string m_ClassName = "UnitObject";
        private Rbf m_Rbf = null;
        private Drawing m_Drawing = null;
        /// <summary>
        /// Panel that Load fills from the section file; every constructor with parameters creates
        /// it, and Dispose releases it.
        /// </summary>
        private DrawingPanel m_Dp = null;
        private DataTable m_PartsTable = null;
        private DataTable m_CutTable = null;
        /// <summary>
        /// Unit line that supplies the length and the Info keys read by the constructors and Load;
        /// when it is null, Load stops after the bounding box and computes no counts, weight or
        /// tables.
        /// </summary>
        private LineObject m_LObject = null;
        /// <summary>
        /// Set only by the stand-alone constructor, which also sets m_IsStandAlone.
        /// </summary>
        private PointObject m_PObject = null;
        private string m_FootingFile = string.Empty;
        private string m_DrawingTitle = string.Empty;
        private string m_DrawingNumber = string.Empty;
        private float m_Scale = 1.0f;
        private PointF m_Origin = PointF.Empty;
        private float m_TextHeight = 2.5f;
        private string m_TextStyle = "2.5x2.5";
        /// <summary>
        /// Used as the Drawing's DimensionOffset by the constructors that receive a Drawing; field
        /// initializers run before constructor bodies, so that offset is 5.
        /// </summary>
        private float m_DimPitch = 5.0f;
        private bool m_DrawAngle = false;
        private bool m_DrawDiameter = false;
        private int m_Count = 0;
        private bool m_IsStandAlone = false;

        private string m_Type = string.Empty;
        private string m_Code = string.Empty;
        private float m_FootingTopLevel = 0.0f;
        private float m_LeftClearance = 0.0f;
        private float m_RightClearance = 0.0f;
        private float m_Pitch = 0.0f;
        /// <summary>
        /// Distance from the start of the cut length to the first stirrup, and from the far end to
        /// the last one when Load adds an end stirrup.
        /// </summary>
        private float m_StartPosition = 0.0f;
        /// <summary>
        /// Threshold on the leftover gap at the far end: in the non-symmetric case, a gap larger
        /// than this adds one stirrup.
        /// </summary>
        private float m_MaxRemain = 0.0f;
        private float m_ExtLeft = 0.0f;
        private float m_ExtRight = 0.0f;
        /// <summary>
        /// Set only from the presence of the IsSymmetry key in the unit's Info, not from its value,
        /// so a key holding false still yields true; IsOutside works the same way.
        /// </summary>
        private bool m_IsSymmetry = false;
        private bool m_IsOutside = false;
        private ColorEnum m_Color = ColorEnum.CYAN;
        /// <summary>
        /// Gap left at the far end after the stirrups are placed; computed in Load.
        /// </summary>
        private float m_Remain = 0.0f;
        /// <summary>
        /// Stays 0 unless Load adds an end stirrup, in which case it equals m_StartPosition.
        /// </summary>
        private float m_EndPosition = 0.0f;

        private string m_PartsType = string.Empty;//梁タイプ
        private string m_Contractor = string.Empty;//建て方業者
        private string m_FootingType = string.Empty;//基礎梁の位置（左外など）
        private string m_Location = string.Empty;//地域
        private string m_Shape = string.Empty;//断面形状
        private string m_PriceType = string.Empty;
        private float m_BeamWidth = 0.0f;
        private float m_BeamHeight = 0.0f;
        private float m_BaseWidth = 0.0f;
        private bool m_IsDouble = false;
        private bool m_IsDual = false;
        private bool m_IsEccentric = false;//偏心梁
        /// <summary>
        /// Load sets this true when any section point carries a Binding key and never resets it.
        /// </summary>
        private bool m_NoWeld = false;//溶接なし
        private float m_SectionArea = 0.0f;
        private Lines m_Stirrup = null;
        private Lines m_BaseBar = null;
        private BarCollection m_UpperMainBars = null;
        private BarCollection m_LowerMainBars = null;
        private BarCollection m_MidBars = null;
        private BarCollection m_TransmitBars = null;
        private SizeF m_Size = SizeF.Empty;
        /// <summary>
        /// Bounding box of the stirrup and base-bar lines; Load starts every bound at 0, so the
        /// origin always lies inside it.
        /// </summary>
        private float m_Xmin = 0.0f;
        private float m_Xmax = 0.0f;
        private float m_Ymin = 0.0f;
        private float m_Ymax = 0.0f;
        /// <summary>
        /// Cut length: the unit length, or its Length Info value, minus both clearances.
        /// </summary>
        private float m_Length = 0.0f;
        private float m_Weight = 0.0f;
        /// <summary>
        /// Stirrup and base-bar counts, both derived from pitch spacing in Load; when vent holes
        /// are given, the stirrup count is replaced by the count GetStirrups returns.
        /// </summary>
        private int m_NofStirrups = 0;
        private int m_NofBaseBars = 0;
        private List<PointObject> m_Bars = null;
        private List<LineObject> m_LinearBars = null;
        /// <summary>
        /// Optional lines passed to two constructors; when non-null, Load takes the stirrup count
        /// from GetStirrups.
        /// </summary>
        private Lines m_VentHoles = null;
        /// <summary>
        /// Load sets this to two 'A' entries just before SetPartsTable.
        /// </summary>
        private char[] m_BaseBarType = null;

        #endregion

        /// <summary>
        /// デフォルトコンストラクター
        /// </summary> 
        public UnitObject() { }

        /// <summary>
        /// 一式単位毎の加工形状を作成
        /// </summary>
        /// <param name="rbf"></param>
        /// <param name="unit"></param>
        /// <param name="footingFile"></param>
        public UnitObject(Rbf rbf, LineObject unit, string footingFile)
        {
            // Needs a unit line and a footing file. Unlike the other unit constructors, this one
            // also copies the unit's Tag into m_Type, and it leaves m_Drawing null. Collections
            // and tables are created before Load, which fills them, and SetBeforeBending runs last
            // on the loaded data.
            m_Dp = new DrawingPanel();
            m_Rbf = rbf;
            m_LObject = unit;
            m_FootingFile = footingFile;

            m_Type = m_LObject.Tag;
            m_Code = m_LObject.Name;
            // Each value is read only when its key exists, so absent keys keep the field default
            // of 0; LeftClearance and RightClearance are read again at the end of Load, after the
            // file's values.
            if (m_LObject.Info.ContainsKey("FootingTopLevel")) m_FootingTopLevel = Convert.ToSingle(m_LObject.Info["FootingTopLevel"]);
            if (m_LObject.Info.ContainsKey("LeftClearance")) m_LeftClearance = Convert.ToSingle(m_LObject.Info["LeftClearance"]);
            if (m_LObject.Info.ContainsKey("RightClearance")) m_RightClearance = Convert.ToSingle(m_LObject.Info["RightClearance"]);
            if (m_LObject.Info.ContainsKey("Pitch")) m_Pitch = Convert.ToSingle(m_LObject.Info["Pitch"]);
            if (m_LObject.Info.ContainsKey("StartPosition")) m_StartPosition = Convert.ToSingle(m_LObject.Info["StartPosition"]);
            if (m_LObject.Info.ContainsKey("MaxRemain")) m_MaxRemain = Convert.ToSingle(m_LObject.Info["MaxRemain"]);
            if (m_LObject.Info.ContainsKey("ExtLeft")) m_ExtLeft = Convert.ToSingle(m_LObject.Info["ExtLeft"]);
            if (m_LObject.Info.ContainsKey("ExtRight")) m_ExtRight = Convert.ToSingle(m_LObject.Info["ExtRight"]);
            m_IsSymmetry = m_LObject.Info.ContainsKey("IsSymmetry");
            m_IsOutside = m_LObject.Info.ContainsKey("IsOutside");
            m_UpperMainBars = new BarCollection();
            m_LowerMainBars = new BarCollection();
            m_MidBars = new BarCollection();
            m_TransmitBars = new BarCollection();
            m_Stirrup = new Lines();
            m_BaseBar = new Lines();
            m_LinearBars = new List<LineObject>();
            m_Bars = new List<PointObject>();
            // The tables must exist before Load, because Load calls SetPartsTable and SetCutTable
            // once a unit line is present.
            CreatePartsTable();
            CreateCutTable();
            Load();
            SetBeforeBending();
        }

        /// <summary>
        /// 一式単位毎の加工形状を作成
        /// </summary>
        /// <param name="rbf"></param>
        /// <param name="drawing"></param>
        /// <param name="unit"></param>
        /// <param name="footingFile"></param>
        /// <param name="ventHoles"></param>
        public UnitObject(Rbf rbf, Drawing drawing, LineObject unit, string footingFile, Lines ventHoles = null)
        {
            // Same sequence as the unit constructor above, plus a Drawing and optional vent holes;
            // m_Type is not set here and keeps its empty default.
            m_Dp = new DrawingPanel();
            m_Rbf = rbf;
            m_Drawing = drawing;
            m_Drawing.DimensionOffset = m_DimPitch;
            m_LObject = unit;
            m_FootingFile = footingFile;
            m_VentHoles = ventHoles;

            m_Code = m_LObject.Name;
            if (m_LObject.Info.ContainsKey("FootingTopLevel")) m_FootingTopLevel = Convert.ToSingle(m_LObject.Info["FootingTopLevel"]);
            if (m_LObject.Info.ContainsKey("LeftClearance")) m_LeftClearance = Convert.ToSingle(m_LObject.Info["LeftClearance"]);
            if (m_LObject.Info.ContainsKey("RightClearance")) m_RightClearance = Convert.ToSingle(m_LObject.Info["RightClearance"]);
            if (m_LObject.Info.ContainsKey("Pitch")) m_Pitch = Convert.ToSingle(m_LObject.Info["Pitch"]);
            if (m_LObject.Info.ContainsKey("StartPosition")) m_StartPosition = Convert.ToSingle(m_LObject.Info["StartPosition"]);
            if (m_LObject.Info.ContainsKey("MaxRemain")) m_MaxRemain = Convert.ToSingle(m_LObject.Info["MaxRemain"]);
            if (m_LObject.Info.ContainsKey("ExtLeft")) m_ExtLeft = Convert.ToSingle(m_LObject.Info["ExtLeft"]);
            if (m_LObject.Info.ContainsKey("ExtRight")) m_ExtRight = Convert.ToSingle(m_LObject.Info["ExtRight"]);
            m_IsSymmetry = m_LObject.Info.ContainsKey("IsSymmetry");
            m_IsOutside = m_LObject.Info.ContainsKey("IsOutside");
            m_UpperMainBars = new BarCollection();
            m_LowerMainBars = new BarCollection();
            m_MidBars = new BarCollection();
            m_TransmitBars = new BarCollection();
            m_Stirrup = new Lines();
            m_BaseBar = new Lines();
            m_LinearBars = new List<LineObject>();
            m_Bars = new List<PointObject>();
            CreatePartsTable();
            CreateCutTable();
            Load();
            SetBeforeBending();
        }

        /// <summary>
        /// 建て方図面用部材
        /// </summary>
        /// <param name="rbf"></param>
        /// <param name="drawing"></param>
        /// <param name="code"></param>
        /// <param name="count"></param>
        public UnitObject(Rbf rbf, Drawing drawing, string code, int count)
        {
            // Builds only an identity for erection drawings: nothing is loaded and no collections
            // or tables are created, so the bar collections stay null and GetBar returns an empty
            // list for every type.
            m_Dp = new DrawingPanel();
            m_Rbf = rbf;
            m_Drawing = drawing;
            m_Drawing.DimensionOffset = m_DimPitch;

            m_Code = code;
            m_Count = count;
        }

        /// <summary>
        /// FootのJoint用専用コンストラクター
        /// </summary>
        /// <param name="rbf"></param>
        /// <param name="unit"></param>
        /// <param name="footingFile"></param>
        /// <param name="ventHoles"></param>
        /// <param name="forJoint"></param>
        public UnitObject(Rbf rbf, LineObject unit, string footingFile, bool forJoint, Lines ventHoles = null)
        {
            // Creates collections and tables as the unit constructors do, but never calls
            // SetBeforeBending.
            m_Dp = new DrawingPanel();
            m_Rbf = rbf;
            m_LObject = unit;
            m_FootingFile = footingFile;
            m_VentHoles = ventHoles;
            m_Code = m_LObject.Name;
            if (m_LObject.Info.ContainsKey("FootingTopLevel")) m_FootingTopLevel = Convert.ToSingle(m_LObject.Info["FootingTopLevel"]);
            if (m_LObject.Info.ContainsKey("LeftClearance")) m_LeftClearance = Convert.ToSingle(m_LObject.Info["LeftClearance"]);
            if (m_LObject.Info.ContainsKey("RightClearance")) m_RightClearance = Convert.ToSingle(m_LObject.Info["RightClearance"]);
            if (m_LObject.Info.ContainsKey("Pitch")) m_Pitch = Convert.ToSingle(m_LObject.Info["Pitch"]);
            if (m_LObject.Info.ContainsKey("StartPosition")) m_StartPosition = Convert.ToSingle(m_LObject.Info["StartPosition"]);
            if (m_LObject.Info.ContainsKey("MaxRemain")) m_MaxRemain = Convert.ToSingle(m_LObject.Info["MaxRemain"]);
            if (m_LObject.Info.ContainsKey("ExtLeft")) m_ExtLeft = Convert.ToSingle(m_LObject.Info["ExtLeft"]);
            if (m_LObject.Info.ContainsKey("ExtRight")) m_ExtRight = Convert.ToSingle(m_LObject.Info["ExtRight"]);
            m_IsSymmetry = m_LObject.Info.ContainsKey("IsSymmetry");
            m_IsOutside = m_LObject.Info.ContainsKey("IsOutside");
            m_UpperMainBars = new BarCollection();
            m_LowerMainBars = new BarCollection();
            m_MidBars = new BarCollection();
            m_TransmitBars = new BarCollection();
            m_Stirrup = new Lines();
            m_BaseBar = new Lines();
            m_LinearBars = new List<LineObject>();
            m_Bars = new List<PointObject>();
            CreatePartsTable();
            CreateCutTable();
            // With forJoint set, the footing file is always loaded; otherwise a Dxf entry in the
            // unit's Info switches to LoadUnitParts with that entry's string instead of the
            // footing file.
            if (forJoint)
            {
                Load();
            }
            else
            {
                if (!unit.Info.ContainsKey("Dxf"))
                    Load();
                else
                    LoadUnitParts(unit.Info["Dxf"].ToString());
            }
        }

        /// <summary>
        /// 単体部材専用コンストラクター
        /// </summary>
        /// <param name="rbf"></param>
        /// <param name="unit"></param>
        public UnitObject(Rbf rbf, PointObject unit)
        {
            // Stand-alone part from a point object: it reads Info["Dxf"] without a ContainsKey
            // check and creates no bar collections before LoadUnitParts, unlike the unit
            // constructors.
            m_Dp = new DrawingPanel();
            m_Rbf = rbf;
            m_PObject = unit;
            m_Code = m_PObject.Name;
            // The only place this flag becomes true.
            m_IsStandAlone = true;
            CreatePartsTable();
            CreateCutTable();
            LoadUnitParts(unit.Info["Dxf"].ToString());
        }

        /// <summary>
        /// 標準部材専用コンストラクター
        /// </summary>
        /// <param name="rbf"></param>
        /// <param name="footingFile"></param>
        public UnitObject(Rbf rbf, Drawing drawing, string footingFile)
        {
            // Standard part without a unit line: no tables are created and m_LObject stays null,
            // so Load reads the section, sorts the bars and sets the bounding box, but skips
            // length, counts, weight and tables.
            m_Dp = new DrawingPanel();
            m_Rbf = rbf;
            m_Drawing = drawing;
            m_FootingFile = footingFile;
            m_UpperMainBars = new BarCollection();
            m_LowerMainBars = new BarCollection();
            m_MidBars = new BarCollection();
            m_TransmitBars = new BarCollection();
            m_Stirrup = new Lines();
            m_BaseBar = new Lines();
            m_LinearBars = new List<LineObject>();
            m_Bars = new List<PointObject>();
            Load();
        }

        public void Dispose()
        {
            // The null checks let an object from the parameterless constructor be disposed, since
            // that constructor creates nothing; only the panel and the tables are released, and
            // the Drawing, unit line and vent holes passed in are not disposed here.
            if (m_Dp != null) m_Dp.Dispose();
            if (m_PartsTable != null) m_PartsTable.Dispose();
            if (m_CutTable != null) m_CutTable.Dispose();
        }

        #region gettre セッター

        /// <summary>
        /// LObject and Unit return the same field.
        /// </summary>
        public LineObject LObject => m_LObject;
        public PointObject PObject => m_PObject;
        public Drawing Drawing { get => m_Drawing; set => m_Drawing = value; }
        public DataTable PartsTable => m_PartsTable;
        public DataTable CutTable => m_CutTable;
        public LineObject Unit => m_LObject;
        /// <summary>
        /// Write-only drawing settings; each setter only stores its value in the matching field.
        /// </summary>
        public string DrawingTitle { set { m_DrawingTitle = value; } }
        public string DrawingNumber { set { m_DrawingNumber = value; } }
        public float Scale { set { m_Scale = value; } }
        public PointF Origin { set { m_Origin = value; } }
        public string TextStyle { set { m_TextStyle = value; } }
        public float TextHeight { set { m_TextHeight = value; } }
        public bool DrawAngle { set { m_DrawAngle = value; } }
        public bool DrawDiameter { set { m_DrawDiameter = value; } }
        public int Count { get => m_Count; set => m_Count = value; }
        public bool IsStandAlone => m_IsStandAlone;
        public string Type { get => m_Type; set => m_Type = value; }
        public string Code { get => m_Code; set => m_Code = value; }
        public float FootingTopLevel { get => m_FootingTopLevel; set => m_FootingTopLevel = value; }
        public float LeftClearance { get => m_LeftClearance; set => m_LeftClearance = value; }
        public float RightClearance { get => m_RightClearance; set => m_RightClearance = value; }
        public float Pitch { get => m_Pitch; set => m_Pitch = value; }
        public float StartPosition { get => m_StartPosition; set => m_StartPosition = value; }
        public float EndPosition => m_EndPosition;
        public float Remain => m_Remain;
        public float MaxRemain { get => m_MaxRemain; set => m_MaxRemain = value; }
        public float ExtLeft { get => m_ExtLeft; set => m_ExtLeft = value; }
        public float ExtRight { get => m_ExtRight; set => m_ExtRight = value; }
        public bool IsSymmetry { get => m_IsSymmetry; set => m_IsSymmetry = value; }
        public bool IsOutside { get => m_IsOutside; set => m_IsOutside = value; }
        public ColorEnum Color { get => m_Color; set => m_Color = value; }
        public string PartsType { get => m_PartsType; set => m_PartsType = value; }
        /// <summary>
        /// Customer reads and writes the value that Load takes from the JobInfo key Contractor.
        /// </summary>
        public string Customer { get => m_Contractor; set => m_Contractor = value; }
        public string FootingType { get => m_FootingType; set => m_FootingType = value; }
        public string Location { get => m_Location; set => m_Location = value; }
        public string PriceType { get => m_PriceType; set => m_PriceType = value; }
        public float BeamHeight { get => m_BeamHeight; set => m_BeamHeight = value; }
        public float BaseWidth { get => m_BaseWidth; set => m_BaseWidth = value; }
        public bool IsDouble { get => m_IsDouble; set => m_IsDouble = value; }
        public bool IsDual { get => m_IsDual; set => m_IsDual = value; }
        public bool IsEccentric { get => m_IsEccentric; set => m_IsEccentric = value; }
        public float SectionArea { get => m_SectionArea; set => m_SectionArea = value; }
        public BarCollection UpperMainBars { get => m_UpperMainBars; set => m_UpperMainBars = value; }
        public BarCollection LowerMainBars { get => m_LowerMainBars; set => m_LowerMainBars = value; }
        public BarCollection MidBars { get => m_MidBars; set => m_MidBars = value; }
        public BarCollection TransmitBars { get => m_TransmitBars; set => m_TransmitBars = value; }
        public Lines Stirrup { get => m_Stirrup; set => m_Stirrup = value; }
        public Lines BaseBar { get => m_BaseBar; set => m_BaseBar = value; }
        public List<PointObject> Bars => m_Bars;
        public float Length => m_Length;
        public float Weight => m_Weight;
        public SizeF Size => m_Size;
        public float Xmin => m_Xmin;
        public float Xmax => m_Xmax;
        public float Ymin => m_Ymin;
        public float Ymax => m_Ymax;
        public int NofStirrups => m_NofStirrups;
        public int NofBaseBars => m_NofBaseBars;
        public bool NoWeld => m_NoWeld;
        
        /// <summary>
        /// 鉄筋種別を指定して該当する鉄筋リストを返す
        /// </summary>
        /// <param name="type">鉄筋種別</param>
        /// <returns></returns>
        public List<Bar> GetBar(string type)
        {
            // Maps a bar-type label to one of four collections; the outer and inner variants share
            // the upper, lower or transmit collection. Any other label, or a label whose
            // collection is null, yields a new empty list and never null.
            BarCollection barCollection = null;
            if (type == "主筋(上)" || type == "主筋_外(上)" || type == "主筋_内(上)")
                barCollection = m_UpperMainBars;
            else if (type == "主筋(下)" || type == "主筋_外(下)" || type == "主筋_内(下)")
                barCollection = m_LowerMainBars;
            else if (type == "腹筋")
                barCollection = m_MidBars;
            else if (type == "ベース補助筋_外" || type == "ベース補助筋_内")
                barCollection = m_TransmitBars;
            if (barCollection != null)
                return barCollection.ToList();
            else
                return new List<Bar>();
        }

        #endregion

        /// <summary>
        /// 基礎梁ファイルをロード
        /// </summary>
        public void Load()
        {
            // Any failure inside, including the ApplicationExceptions thrown below, is rethrown as
            // an ApplicationException whose message ends with the class and method tag.
            try
            {
                // A missing section file stops the load before the panel is touched.
                if (!File.Exists(m_FootingFile))
                {
                    throw new ApplicationException(
                        @"下記の基礎断面ﾌｧｲﾙが見つかりません。(" + m_ClassName + ".Load)" + "\n" +
                        @" " + m_FootingFile);
                }
                m_Dp.Load(m_FootingFile, false, false);
                // Section-wide values come from the file's JobInfo; absent keys leave the current
                // values, so values set by the constructor survive unless the file overrides them.
                if (m_Dp.JobInfo.ContainsKey("PartsType")) m_PartsType = m_Dp.JobInfo["PartsType"].ToString();
                if (m_Dp.JobInfo.ContainsKey("Contractor")) m_Contractor = m_Dp.JobInfo["Contractor"].ToString();
                if (m_Dp.JobInfo.ContainsKey("FootingType")) m_FootingType = m_Dp.JobInfo["FootingType"].ToString();
                if (m_Dp.JobInfo.ContainsKey("Location")) m_Location = m_Dp.JobInfo["Location"].ToString();
                if (m_Dp.JobInfo.ContainsKey("Shape")) m_Shape = m_Dp.JobInfo["Shape"].ToString();
                if (m_Dp.JobInfo.ContainsKey("LeftClearance")) m_LeftClearance = Convert.ToSingle(m_Dp.JobInfo["LeftClearance"]);
                if (m_Dp.JobInfo.ContainsKey("RightClearance")) m_RightClearance = Convert.ToSingle(m_Dp.JobInfo["RightClearance"]);
                if (m_Dp.JobInfo.ContainsKey("PriceType")) m_PriceType = m_Dp.JobInfo["PriceType"].ToString();
                if (m_Dp.JobInfo.ContainsKey("IsDouble")) m_IsDouble = Convert.ToBoolean(m_Dp.JobInfo["IsDouble"]);
                if (m_Dp.JobInfo.ContainsKey("IsDual")) m_IsDual = Convert.ToBoolean(m_Dp.JobInfo["IsDual"]);
                if (m_Dp.JobInfo.ContainsKey("IsEccentric")) m_IsEccentric = Convert.ToBoolean(m_Dp.JobInfo["IsEccentric"]);
                // Beam and base widths fall back to Rbf.WidthBeam and Rbf.WidthBase when the file
                // gives none, while the other sizes keep their current values.
                if (m_Dp.JobInfo.ContainsKey("BeamWidth"))
                    m_BeamWidth = Convert.ToSingle(m_Dp.JobInfo["BeamWidth"]);
                else
                    m_BeamWidth = Rbf.WidthBeam;
                if (m_Dp.JobInfo.ContainsKey("BeamHeight")) m_BeamHeight = Convert.ToSingle(m_Dp.JobInfo["BeamHeight"]);
                if (m_Dp.JobInfo.ContainsKey("BaseWidth"))
                    m_BaseWidth = Convert.ToSingle(m_Dp.JobInfo["BaseWidth"]);
                else
                    m_BaseWidth = Rbf.WidthBase;
                if (m_Dp.JobInfo.ContainsKey("SectionArea")) m_SectionArea = Convert.ToSingle(m_Dp.JobInfo["SectionArea"]);
                // Every point becomes a Bar and goes into the collection that matches its layer;
                // points on other layers are dropped but are still checked for Binding.
                for (int i = 0; i < m_Dp.Points.Count; i++)
                {
                    PointObject p0 = m_Dp.Points[i];
                    Bar b = new Bar(p0);
                    if (b.Layer == LayerEnum.UpperMainBar.ToString())
                        m_UpperMainBars.Add(b);
                    else if (b.Layer == LayerEnum.LowerMainBar.ToString())
                        m_LowerMainBars.Add(b);
                    else if (b.Layer == LayerEnum.MidBar.ToString())
                        m_MidBars.Add(b);
                    else if (b.Layer == LayerEnum.TransmitBar.ToString())
                        m_TransmitBars.Add(b);
                    if (p0.Info.ContainsKey("Binding")) m_NoWeld = true;
                }
                // Only Stirrup and BaseBar lines are kept; lines on other layers are ignored.
                for (int i = 0; i < m_Dp.Lines.Count; i++)
                {
                    LineObject L0 = m_Dp.Lines[i];
                    if (L0.Layer == LayerEnum.Stirrup.ToString())
                        m_Stirrup.Add(L0);
                    else if (L0.Layer == LayerEnum.BaseBar.ToString())
                        m_BaseBar.Add(L0);
                }
                // Fallback for sections drawn as polylines: only when no line landed in either
                // list are the segments of the first polyline taken, each given that polyline's
                // layer and a clone of its Info. A first polyline on any other layer adds nothing.
                if (m_Stirrup.Count == 0 && m_BaseBar.Count == 0)
                {
                    if (m_Dp.Polylines.Count > 0)
                    {
                        for (int i = 0; i < m_Dp.Polylines[0].Lines.Length; i++)
                        {
                            LineObject L0 = m_Dp.Polylines[0].Lines[i];
                            L0.Layer = m_Dp.Polylines[0].Layer;
                            L0.Info = m_Dp.Polylines[0].Info.Clone();
                            if (m_Dp.Polylines[0].Layer == LayerEnum.Stirrup.ToString())
                                m_Stirrup.Add(L0);
                            else if (m_Dp.Polylines[0].Layer == LayerEnum.BaseBar.ToString())
                                m_BaseBar.Add(L0);
                        }
                    }
                }
                // The bounds start at 0 rather than at the first coordinate, so the box always
                // contains the origin: a lone stirrup from (10, 20) to (300, 500) gives Xmin 0,
                // Xmax 300, Ymin 0, Ymax 500 and a Size of 300 by 500.
                m_Xmin = 0.0f;
                m_Xmax = 0.0f;
                m_Ymin = 0.0f;
                m_Ymax = 0.0f;
                for (int i = 0; i < m_Stirrup.Count; i++)
                {
                    LineObject L = m_Stirrup[i];
                    if (L.Sx < m_Xmin) m_Xmin = L.Sx;
                    if (L.Sx > m_Xmax) m_Xmax = L.Sx;
                    if (L.Sy < m_Ymin) m_Ymin = L.Sy;
                    if (L.Sy > m_Ymax) m_Ymax = L.Sy;
                    if (L.Ex < m_Xmin) m_Xmin = L.Ex;
                    if (L.Ex > m_Xmax) m_Xmax = L.Ex;
                    if (L.Ey < m_Ymin) m_Ymin = L.Ey;
                    if (L.Ey > m_Ymax) m_Ymax = L.Ey;
                }
                for (int i = 0; i < m_BaseBar.Count; i++)
                {
                    LineObject L = m_BaseBar[i];
                    if (L.Sx < m_Xmin) m_Xmin = L.Sx;
                    if (L.Sx > m_Xmax) m_Xmax = L.Sx;
                    if (L.Sy < m_Ymin) m_Ymin = L.Sy;
                    if (L.Sy > m_Ymax) m_Ymax = L.Sy;
                    if (L.Ex < m_Xmin) m_Xmin = L.Ex;
                    if (L.Ex > m_Xmax) m_Xmax = L.Ex;
                    if (L.Ey < m_Ymin) m_Ymin = L.Ey;
                    if (L.Ey > m_Ymax) m_Ymax = L.Ey;
                }
                m_Size = new SizeF(m_Xmax - m_Xmin, m_Ymax - m_Ymin);
                // Everything below needs the unit line; without it, Length, the counts, Weight and
                // the tables keep their earlier values.
                if (m_LObject != null)
                {
                    // Clearances from the unit's Info are read again here, so they win over the
                    // JobInfo values just read from the file.
                    if (m_LObject.Info.ContainsKey("LeftClearance")) m_LeftClearance = Convert.ToSingle(m_LObject.Info["LeftClearance"]);
                    if (m_LObject.Info.ContainsKey("RightClearance")) m_RightClearance = Convert.ToSingle(m_LObject.Info["RightClearance"]);
                    // Example: a unit of length 3200 with clearances of 100 and 100 gives a cut
                    // length of 3000; a Length key in Info replaces the geometric length before
                    // the same subtraction.
                    m_Length = m_LObject.GetLength() - m_LeftClearance - m_RightClearance;
                    if (m_LObject.Info.ContainsKey("Length"))
                    {
                        float length = Convert.ToSingle(m_LObject.Info["Length"]);
                        m_Length = length - m_LeftClearance - m_RightClearance;
                    }
                    //スターラップ、ベース筋の本数を求める
                    if (m_Pitch == 0.0f && (m_Stirrup.Count + m_BaseBar.Count) > 0)
                    {
                        // A zero pitch is rejected only when the section has stirrups or base
                        // bars; the count below divides by the pitch.
                        throw new ApplicationException(
                            @"ピッチが設定されていません。(" + m_ClassName + ".Load)" + "\n" +
                            @" " + m_Code);
                    }
                    // Stirrups fit one pitch apart between the two start offsets, plus one for the
                    // first: length 3000, start 50 and pitch 200 give (3000 - 100) / 200 = 14.5,
                    // truncated to 14, plus 1 = 15. The gap from the last stirrup to the far end
                    // is then 3000 - 50 - 14 * 200 = 150.
                    m_NofStirrups = (int)((m_Length - (m_StartPosition * 2)) / m_Pitch) + 1;
                    m_Remain = m_Length - m_StartPosition - (m_NofStirrups - 1) * m_Pitch;
                    // Symmetric units always add an end stirrup at the start offset and split the
                    // leftover: with the numbers above, that gives 16 stirrups, a gap of 150 - 50
                    // = 100, then (200 + 100) / 2 = 150, and an EndPosition of 50.
                    if (m_IsSymmetry)
                    {
                        m_NofStirrups++;
                        m_Remain -= m_StartPosition;
                        m_Remain = (m_Pitch + m_Remain) / 2;
                        m_EndPosition = m_StartPosition;
                    }
                    else
                    {
                        // Otherwise, an end stirrup is added only when the gap exceeds MaxRemain:
                        // with MaxRemain 100, the gap of 150 gives 16 stirrups, an EndPosition of
                        // 50 and a Remain of 100; with MaxRemain 200, the count stays at 15 and
                        // EndPosition keeps its earlier value.
                        if (m_Remain > m_MaxRemain)
                        {
                            m_NofStirrups++;
                            m_EndPosition = m_StartPosition;
                            m_Remain -= m_EndPosition;
                        }
                    }
                    // Base bars take the stirrup count from before the vent-hole step, so the
                    // vent-hole result below changes only the stirrup count.
                    m_NofBaseBars = m_NofStirrups;
                    if (m_VentHoles != null)
                    {
                        List<LineObject> holes = GetStirrups();
                        m_NofStirrups = holes.Count;
                    }
                    // Presence is checked on the panel's own lines and polylines by layer, so a
                    // layer absent from the file forces its count to 0 whatever the pitch
                    // arithmetic gave.
                    Lines lines = m_Dp.Lines.SearchByLayer(LayerEnum.Stirrup.ToString());
                    Polylines polylines = m_Dp.Polylines.SearchByLayer(LayerEnum.Stirrup.ToString());
                    Lines lineBaseBar = m_Dp.Lines.SearchByLayer(LayerEnum.BaseBar.ToString());
                    Polylines polylinesBaseBar = m_Dp.Polylines.SearchByLayer(LayerEnum.BaseBar.ToString());
                    bool hasStirrup = (lines.Count + polylines.Count) > 0;
                    bool hasBaseBar = (lineBaseBar.Count + polylinesBaseBar.Count) > 0;
                    if (!hasStirrup) m_NofStirrups = 0;
                    if (!hasBaseBar) m_NofBaseBars = 0;
                    // The base-bar type is fixed first; the parts table is then filled and its
                    // return value stored as Weight, and the cut table follows.
                    m_BaseBarType = new char[] { 'A', 'A' };
                    m_Weight = SetPartsTable();
                    SetCutTable();
                }
            }
            catch (Exception e)
            {
                throw new ApplicationException(
                        e.Message + "(" + m_ClassName + ".Load)");
            }
        }
    }
}
