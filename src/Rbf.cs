/*
 * Holds the application's settings and job data as one object, and offers static helpers for paper
 * sizes, bar diameters, bend sizes and an online update check. Instance fields start with
 * defaults, and most are exposed through matching get/set properties; static members return fixed
 * drawing colours, line styles, widths and dash patterns. The constructor fills the shared paper
 * list that GetPaperSize searches, so at least one instance must exist before a paper size is
 * looked up. GetBarBendR calls GetBarDiameter to turn a bar name such as "D13" into a number
 * before it applies its bend formulas. ExistNewVersion stands alone: it reads a web page and
 * compares a date found there with the write time of the running assembly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using Microsoft.VisualBasic;
using Drawing2D = System.Drawing.Drawing2D;

namespace RebarFactory
{
    public partial class Rbf : System.IDisposable
    {
        /// <summary>
        /// Filling the paper list is the only work done here. C# runs the field initializers below
        /// before the constructor body, so every default value already exists when SetPaper is
        /// called.
        /// </summary>
        public Rbf()
        {
            this.SetPaper();
        }

        //アプリケーションデータディレクトリを取得
        private string m_ClassName = "Rbf";
        /// <summary>
        /// Each path is built from the roaming ApplicationData folder when the object is created,
        /// so the XML files and the undo and redo folders all sit under one Rbf subfolder. The
        /// parameter file path is that folder joined with "Parameter.xml", built separately rather
        /// than from m_AppDataFolder.
        /// </summary>
        private string m_AppDataFolder =
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Rbf";
        private string m_ParameterFileName =
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Rbf\\Parameter.xml";

        //パレットファイル名を取得
        private string m_PaletteFileName =
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Rbf\\Palette.xml";

        //画像ファイル情報ファイル名を取得
        private string m_ImageInfoFileName =
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Rbf\\ImageInfo.xml";

        /// <summary>
        /// The undo and redo folders are settable through their properties. After an assignment,
        /// UndoFolder and RedoFolder return the new value instead of these defaults, and the other
        /// paths do not change.
        /// </summary>
        private string m_UndoFolder =
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Rbf\\Undo";
        private string m_RedoFolder =
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Rbf\\Redo";

        private string m_CurrentJobFolder = string.Empty;  //現在使用中の作業フォルダ
        private string m_RecentOutputFolder = string.Empty;  //最新出力フォルダ
        /// <summary>
        /// Starts empty. RecentFiles hands out this same list object, so callers that add or remove
        /// entries change the stored list directly.
        /// </summary>
        private List<string> m_RecentFiles = new List<string>();  //最近使用した保存ファイル
        private string m_CompanyName = string.Empty;
        private string m_CompanyAddress = string.Empty;
        private string m_CompanyUrl = string.Empty;
        private string m_UserName = string.Empty;
        /// <summary>
        /// Like the other company and job text fields, this starts as an empty string rather than
        /// null, so callers can concatenate or compare it without a null check until a setter
        /// stores null.
        /// </summary>
        private string m_Db = string.Empty;
        private string m_JobFolder = string.Empty;
        private string m_TemplateFolder = string.Empty;
        private string m_TableFolder = string.Empty;
        private string m_FootingFolder = string.Empty;
        /// <summary>
        /// Both the order date and the delivery date default to the local date on which this object
        /// was created, with the time part at midnight, because DateTime.Today is read once in the
        /// initializer.
        /// </summary>
        private DateTime m_OrderDate = DateTime.Today;
        private string m_OrderNumber = string.Empty;
        private string m_Company = string.Empty;
        private string m_Staff = string.Empty;
        private string m_JobTitle = string.Empty;
        private string m_CustomerCompany = string.Empty;
        private string m_CustomerBranch = string.Empty;
        private string m_ContractorCompany = string.Empty;
        private string m_BuilderCompany = string.Empty;
        private string m_DeliveryPoint = string.Empty;
        private DateTime m_DeliveryDate = DateTime.Today;
        private string m_Memo = string.Empty;
        /// <summary>
        /// SizeF.Empty means width and height are both zero until a drawing area is assigned
        /// through DrawingArea.
        /// </summary>
        private SizeF m_DrawingArea = SizeF.Empty;
        /// <summary>
        /// This is the default value behind GridPitch. 455 is half of the 910 used further down as
        /// the default for MinCrank and every UnitCrossClearance entry.
        /// </summary>
        private float m_GridPitch = 455f;
        /// <summary>
        /// The footing type is kept as plain text, starting as "Nuno". Nothing in this class checks
        /// it against a fixed set of values.
        /// </summary>
        private string m_FootingType = "Nuno";
        private float m_FootingTopLevel = 0f;
        /// <summary>
        /// The setting-file path starts empty; SettingFile stores whatever string is assigned
        /// without checking that the file exists.
        /// </summary>
        private string m_SettingFile = string.Empty;
        /// <summary>
        /// These three lists start empty and are handed out by reference through their properties,
        /// so entries added by a caller are stored here at once.
        /// </summary>
        private List<string> m_CustomerList = new List<string>();
        private List<string> m_ContractorList = new List<string>();
        private List<string> m_BlockPartsList = new List<string>();
        /// <summary>
        /// Bar sizes are stored as names such as "D13". GetBarDiameter turns a name like this into
        /// a number and returns 0 for a name that has no numeric tail.
        /// </summary>
        private string m_DefaultUpperMainBar = "D13";
        private string m_DefaultLowerMainBar = "D13";
        private string m_DefaultMidBar = "D10";
        private string m_DefaultStirrup = "D10";
        private string m_DefaultBaseBar = "D10";
        private string m_DefaultTransmitBar = "D10";
        /// <summary>
        /// The six wall-layout arrays (UnitLayout, UnitStart, UnitMethod, UnitLengthMin,
        /// UnitLengthMax and UnitCrossClearance) each hold six entries by default, and the same
        /// index refers to the same entry in every one. An array assigned through a property is
        /// stored without any length check.
        /// </summary>
        private bool[] m_UnitLayout =
           {
            true, true, true, true, true, true
        };
        /// <summary>
        /// The start directions alternate by index. Even entries hold "西から割付" and odd entries hold
        /// "南から割付", while every entry of the method array that follows starts as "交差部基点割付".
        /// </summary>
        private string[] m_UnitStart =
           {
            "西から割付", "南から割付",
            "西から割付", "南から割付",
            "西から割付", "南から割付"
        };
        private string[] m_UnitMethod =
           {
            "交差部基点割付", "交差部基点割付",
            "交差部基点割付", "交差部基点割付",
            "交差部基点割付", "交差部基点割付"
        };
        /// <summary>
        /// Every entry defaults to a minimum of 1365 and a maximum of 3640. Nothing here checks
        /// that minimum ≤ maximum when either array is replaced.
        /// </summary>
        private float[] m_UnitLengthMin =
           {
            1365f, 1365f,
            1365f, 1365f,
            1365f, 1365f
        };
        private float[] m_UnitLengthMax =
           {
            3640f, 3640f,
            3640f, 3640f,
            3640f, 3640f
        };
        private float[] m_UnitCrossClearance =
           {
            910f, 910f,
            910f, 910f,
            910f, 910f
        };   //交差部クリアランス
        private float m_MaxDistanceUsingSJ = 50f;   //SJとHAに切り替えるクランク間隔
        /// <summary>
        /// Starts at 910, the same value as each UnitCrossClearance entry, but the two settings are
        /// stored and changed independently.
        /// </summary>
        private float m_MinCrank = 910f;
        /// <summary>
        /// Slab thickness, level and the ideal maximum and minimum bar lengths are single values.
        /// Every slab array after them holds two entries by default.
        /// </summary>
        private float m_SlabThickness = 150f;
        private float m_SlabLevel = 100f;
        private float m_SlabMaxLength = 6000f;
        private float m_SlabMinLength = 1250f;
        /// <summary>
        /// Each slab array below holds two entries, and index 0 and index 1 of each array go
        /// together. The lower-diameter default "無し" has no digits, so GetBarDiameter returns 0 for
        /// it.
        /// </summary>
        private string[] m_SlabDiameter =
           {
            "D10", "D10"
        };
        private string[] m_SlabLowerDiameter =
           {
            "無し", "無し"
        };
        /// <summary>
        /// The upper and lower pitches, the start positions and the remainders all default to 200,
        /// 100 and 100 for both entries, and the upper and lower arrays are separate objects that
        /// can differ.
        /// </summary>
        private float[] m_SlabPitch =
           {
            200f, 200f
        };
        private float[] m_SlabLowerPitch =
           {
            200f, 200f
        };
        private float[] m_SlabStart =
           {
            100f, 100f
        };
        private float[] m_SlabLowerStart =
           {
            100f, 100f
        };
        private float[] m_SlabRemain =
           {
            100f, 100f
        };
        /// <summary>
        /// Unlike the float sizes around it, the adjustment value is an int, and it defaults to 1
        /// for both entries.
        /// </summary>
        private int[] m_SlabSpare =
           {
            1, 1
        };
        private bool[] m_SlabChidori =
           {
            false, false
        };
        /// <summary>
        /// The assignment method is kept as the text "MaxLength". No other values are listed or
        /// limited here.
        /// </summary>
        private string[] m_SlabAssign =
           {
            "MaxLength", "MaxLength"
        };
        /// <summary>
        /// The left and right end shapes, for both upper and lower bars, default to "L曲げ" with a
        /// leg length of 150. The joint lengths default to 400, and each upper array is set
        /// independently of its lower twin.
        /// </summary>
        private string[] m_SlabLeftShape =
           {
            "L曲げ", "L曲げ"
        };
        private string[] m_SlabLowerLeftShape =
           {
            "L曲げ", "L曲げ"
        };
        private string[] m_SlabRightShape =
           {
            "L曲げ", "L曲げ"
        };
        private string[] m_SlabLowerRightShape =
           {
            "L曲げ", "L曲げ"
        };
        private float[] m_SlabLeftLength =
           {
            150f, 150f
        };
        private float[] m_SlabLowerLeftLength =
           {
            150f, 150f
        };
        private float[] m_SlabRightLength =
           {
            150f, 150f
        };
        private float[] m_SlabLowerRightLength =
           {
            150f, 150f
        };
        private float[] m_SlabJointLength =
           {
            400f, 400f
        };
        private float[] m_SlabLowerJointLength =
           {
            400f, 400f
        };

        /// <summary>
        /// Point shapes for each bar size are instance settings, while the matching colours
        /// ColorD10 to ColorD25 further down are fixed statics. This class therefore lets the shape
        /// of a bar size change but not its colour.
        /// </summary>
        private SYRALIO.PointShapeEnum m_ShapeD10 = SYRALIO.PointShapeEnum.ShapeTriangle;   //D10の形
        private SYRALIO.PointShapeEnum m_ShapeD13 = SYRALIO.PointShapeEnum.ShapeCircle;   //D13の形
        private SYRALIO.PointShapeEnum m_ShapeD16 = SYRALIO.PointShapeEnum.ShapeTriangleFill;   //D16の形
        private SYRALIO.PointShapeEnum m_ShapeD19 = SYRALIO.PointShapeEnum.ShapeRectangleFill;   //D19の形
        private SYRALIO.PointShapeEnum m_ShapeD22 = SYRALIO.PointShapeEnum.ShapeCircleFill;   //D22の形
        private SYRALIO.PointShapeEnum m_ShapeD25 = SYRALIO.PointShapeEnum.ShapeDiamondFill;   //D25の形

        /// <summary>
        /// The background-image fields start empty: no file name, a zero origin and size, and a
        /// density of 1. They stay that way until the properties are set.
        /// </summary>
        private string m_ImageFile = string.Empty;
        private PointF m_ImageOrigin = PointF.Empty;
        private Size m_ImageSize = Size.Empty;
        private float m_ImageDensity = 1f;

        /// <summary>
        /// The initial-view values start at a ratio of 1 with zero sizes and origins. The
        /// millimetre values and the pixel values are stored separately, and nothing here converts
        /// one into the other.
        /// </summary>
        private float m_InitialDpRatio = 1f;
        private SizeF m_InitialDpSize = SizeF.Empty;
        private PointF m_InitialOrigin = PointF.Empty;
        private Point m_InitialOriginPx = Point.Empty;
        private Size m_InitialSizePx = Size.Empty;
        /// <summary>
        /// Palettes exposes this list through a getter only, so the list object itself cannot be
        /// replaced from outside. Callers can still add to it or clear it.
        /// </summary>
        private List<SYRALIO.Palette> m_Palettes = new List<SYRALIO.Palette>();
        private bool m_ShowUnitNumber = true;   //ユニット番号を表示するか否か

        #region "IDisposable Support"
        public void Dispose()
        {
        }
        #endregion

        /// <summary>
        /// ProductsCode returns a fixed constant, so the Edition getter below always takes its
        /// first branch.
        /// </summary>
        public static  String ProductsCode
        {
            get { return "RBFSTD"; }
        }
        public static int Shift
        {
            get { return 22; }
        }

        /// <summary>
        /// These properties are static, so the setup, licence and expiry values are shared by every
        /// Rbf instance and can be read or set without creating one.
        /// </summary>
        public static  string SetupDate
        {
            get { return m_SetupDate; }
            set { m_SetupDate = value; }
        }
        public static  string SetupPath
        {
            get { return m_SetupPath; }
            set { m_SetupPath = value; }
        }
        public static  string Edition
        {
            // Maps the product code to an edition name, and any code not listed gives "Sample".
            // Because ProductsCode always returns "RBFSTD", this getter always returns "Standard".
            get {
                if (ProductsCode == "RBFSTD")
                    return "Standard";
                else if (ProductsCode == "RBFPRM")
                    return "Premium";
                else if (ProductsCode == "RBFTRY")
                    return "Trial";
                else
                    return "Sample";
            }
        }
        public static  string SerialCode
        {
            get { return m_SerialCode; }
            set { m_SerialCode = value; }
        }
        public static  string LicenseKey
        {
            get { return m_LicenseKey; }
            set { m_LicenseKey = value; }
        }
        public static  DateTime ExpirationDate
        {
            get { return m_ExpirationDate; }
            set { m_ExpirationDate = value; }
        }
        public static  string OfflineCode
        {
            get { return m_OfflineCode; }
            set { m_OfflineCode = value; }
        }

        //不正が行われていると思われていればTrue
        public static  bool IsFraud
        {
            // This property has no setter, so the flag can change only through its backing field
            // inside the class.
            get { return m_IsFraud; }
        }

        //アプリケーションデータフォルダを取得
        public string AppDataFolder
        {
            // Read-only, unlike most of the file-name properties that follow. Each of the other
            // paths was built from ApplicationData on its own, so this value and those paths are
            // not linked.
            get { return m_AppDataFolder; }
        }

        //基本情報ファイル名を取得
        public string BaseInfoFileName
        {
            get { return m_BaseInfoFileName; }
            set { m_BaseInfoFileName = value; }
        }

        //既定のパラメータファイル名を取得
        public string DefaultSettingFileName
        {
            get { return m_DefaultSettingFileName; }
            set { m_DefaultSettingFileName = value; }
        }

        //マニュアルファイル名を取得
        public string ManualFileName
        {
            get { return m_ManualFileName; }
            set { m_ManualFileName = value; }
        }

        //パラメタファイル名を取得
        public string ParameterFileName
        {
            // Assigning a new parameter path changes only this value. The palette path and the
            // image-info path stay under the original folder.
            get { return m_ParameterFileName; }
            set { m_ParameterFileName = value; }
        }

        //アンドゥフォルダを取得
        public string UndoFolder
        {
            get { return m_UndoFolder; }
            set { m_UndoFolder = value; }
        }

        //リドゥフォルダを取得
        public string RedoFolder
        {
            get { return m_RedoFolder; }
            set { m_RedoFolder = value; }
        }

        //画像ファイル情報ファイル名を取得
        public string ImageInfoFileName
        {
            // Getter only, so the image-info path always stays at the location built from
            // ApplicationData when the object was created.
            get { return m_ImageInfoFileName; }
        }


        //サポートのメールアドレスを取得
        public static  string MailAddress
        {
            get { return "license@rebar-support.example"; }
        }

        /// <summary>
        /// グリッド線用の点々線
        /// </summary>
        public static float[] DotPattern
        {
            // Returns a fresh array on every call, so a caller may change the elements without
            // altering the pattern that other callers get. The values alternate dash and gap
            // lengths, here 3 on and 3 off.
            get { return new float[] {
        3,
        3
    };
            }
        }


        /// <summary>
        /// グリッド線用の破線
        /// </summary>
        public static float[] DashPattern
        {
            // Gives a long dash of 8 followed by a gap of 2, and also returns a new array on every
            // call.
            get { return new float[] {
        8,
        2
    };
            }
        }


        /// <summary>
        /// グリッド線用の一点鎖線
        /// </summary>
        public static float[] DashDotPattern
        {
            // Four values give a dash of 15, a gap of 2, a short dash of 3 and another gap of 2.
            // This repeats as a long-short chain.
            get { return new float[] {
        15,
        2,
        3,
        2
    };
            }
        }


        /// <summary>
        /// 主筋本数を取得
        /// </summary>
        public static float Dmain
        {
            // Dmain, Dsub and Dstp are fixed static values with no setter, unlike the instance
            // defaults such as DefaultUpperMainBar that can be changed per object.
            get { return 25f; }
        }


        //サブ筋本数を取得
        public static float Dsub
        {
            get { return 20f; }
        }


        /// <summary>
        /// スターラップの間隔を取得
        /// </summary>
        public static float Dstp
        {
            get { return 5f; }
        }


        /// <summary>
        /// 基準線の色を取得
        /// </summary>
        public static Color ColorBaseLine
        {
            // Every colour getter returns a fixed named colour. ColorUnitType and ColorOther share
            // Green, and ColorHokyo and ColorSlab share Chocolate, so the two items in each pair
            // cannot be told apart by colour alone.
            get { return Color.SkyBlue; }
        }


        /// <summary>
        /// D10の色を取得
        /// </summary>
        public static Color ColorD10
        {
            // The colour for each bar size is a static constant, while the matching point shape
            // (ShapeD10 and the others) is an instance setting. A bar size is therefore drawn with
            // a fixed colour and a shape that can be changed.
            get { return Color.Navy; }
        }


        /// <summary>
        /// D13の色を取得
        /// </summary>
        public static Color ColorD13
        {
            get { return Color.Lime; }
        }


        /// <summary>
        /// D16の色を取得
        /// </summary>
        public static Color ColorD16
        {
            get { return Color.Aqua; }
        }


        /// <summary>
        /// D19の色を取得
        /// </summary>
        public static Color ColorD19
        {
            get { return Color.Brown; }
        }


        /// <summary>
        /// D22の色を取得
        /// </summary>
        public static Color ColorD22
        {
            get { return Color.Magenta; }
        }


        /// <summary>
        /// D25の色を取得
        /// </summary>
        public static Color ColorD25
        {
            get { return Color.Red; }
        }


        /// <summary>
        /// 配筋要素2の色を取得
        /// </summary>
        public static Color ColorUnitType
        {
            get { return Color.Green; }
        }


        /// <summary>
        /// 継ぎ手位置線の色
        /// </summary>
        public static Color ColorJoint
        {
            get { return Color.LightPink; }
        }


        /// <summary>
        /// 補強筋の色を取得
        /// </summary>
        public static Color ColorHokyo
        {
            get { return Color.Chocolate; }
        }


        /// <summary>
        /// ACバング・隙間・型枠の色
        /// </summary>
        public static Color ColorOther
        {
            get { return Color.Green; }
        }


        /// <summary>
        /// スラブの色
        /// </summary>
        public static Color ColorSlab
        {
            get { return Color.Chocolate; }
        }


        /// <summary>
        /// スラブの色（主筋）
        /// </summary>
        public static Color ColorHSlab
        {
            get { return Color.Orange; }
        }


        /// <summary>
        /// スラブの色（配力筋）
        /// </summary>
        public static Color ColorVSlab
        {
            get { return Color.LimeGreen; }
        }


        /// <summary>
        /// 継ぎ手位置線のスタイル
        /// </summary>
        public static Drawing2D.DashStyle StyleJoint
        {
            // Joint lines and the other lines use solid strokes, while slab lines use
            // DashStyle.Dot. None of these styles can be changed at run time.
            get { return Drawing2D.DashStyle.Solid; }
        }


        /// <summary>
        /// ACバング・隙間・型枠のスタイル
        /// </summary>
        public static Drawing2D.DashStyle StyleOther
        {
            get { return Drawing2D.DashStyle.Solid; }
        }


        /// <summary>
        /// スラブのスタイル
        /// </summary>
        public static Drawing2D.DashStyle StyleSlab
        {
            get { return Drawing2D.DashStyle.Dot; }
        }


        /// <summary>
        /// 継ぎ手位置線の線幅
        /// </summary>
        public static float WidthJoint
        {
            // Joint, other and slab lines all have width 2, and their comments give no unit. The
            // beam, footing and integrated widths below are marked in millimetres and are 100 to
            // 350, so these two groups of widths are on different scales.
            get { return 2; }
        }


        /// <summary>
        /// ACバング・隙間・型枠の線幅
        /// </summary>
        public static float WidthOther
        {
            get { return 2; }
        }


        /// <summary>
        /// スラブの線幅
        /// </summary>
        public static float WidthSlab
        {
            get { return 2; }
        }


        /// <summary>
        /// 梁型枠の線幅（mm)
        /// </summary>
        public static float WidthBeam
        {
            get { return 100; }
        }


        /// <summary>
        /// 基礎型枠の線幅（mm)
        /// </summary>
        public static float WidthBase
        {
            get { return 350; }
        }


        /// <summary>
        /// 一体打ち型枠の線幅（mm)
        /// </summary>
        public static float WidthIntegrated
        {
            get { return 200; }
        }


        /// <summary>
        /// 壁スラブ筋の位置オフセット[mm]
        /// </summary>
        public static float SlabJointOffset
        {
            // A fixed offset of 500 that is separate from the per-entry SlabJointLength settings,
            // which default to 400 and can be changed.
            get { return 500; }
        }


        /// <summary>
        /// 特殊な継ぎ手（SJ以外）の一覧
        /// </summary>
        public static string[] SpecialJointType
        {
            // Returns a new array on every call. "SJ" is not in the list, so a membership check
            // against this array treats SJ as an ordinary joint and each listed name as special.
            get { return new string[] { "HA", "Z", "U", "OA" }; }
        }


        /// <summary>
        /// 現在使用中の作業フォルダを取得または設定
        /// </summary>
        public string CurrentJobFolder
        {
            get { return m_CurrentJobFolder; }
            set { m_CurrentJobFolder = value; }
        }


        /// <summary>
        /// リバファク図面ファイル名を取得または設定
        /// </summary>
        public static string RbfFileName
        {
            // RbfFileName and CsvFileName are static, unlike the job and folder properties around
            // them, so every instance sees the same drawing and CSV file names.
            get { return m_RbfFileName; }
            set { m_RbfFileName = value; }
        }


        /// <summary>
        /// 製作指示書ファイル名を取得または設定
        /// </summary>
        public static string CsvFileName
        {
            get { return m_CsvFileName; }
            set { m_CsvFileName = value; }
        }


        /// <summary>
        /// 最新出力フォルダを取得または設定
        /// </summary>
        public string RecentOutputFolder
        {
            get { return m_RecentOutputFolder; }
            set { m_RecentOutputFolder = value; }
        }


        /// <summary>
        /// 最近使用した保存ファイルを取得または設定
        /// </summary>
        public List<string> RecentFiles
        {
            get { return m_RecentFiles; }
            // The setter stores the caller's list object itself, so changes the caller later makes
            // to that list show up here as well.
            set { m_RecentFiles = value; }
        }


        /// <summary>
        /// 事務所情報－事務所名を取得または設定
        /// </summary>
        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }


        /// <summary>
        /// 事務所情報－住所を取得または設定
        /// </summary>
        public string CompanyAddress
        {
            get { return m_CompanyAddress; }
            set { m_CompanyAddress = value; }
        }


        /// <summary>
        /// 事務所情報－連絡先を取得または設定
        /// </summary>
        public string CompanyPhone
        {
            get { return m_CompanyPhone; }
            set { m_CompanyPhone = value; }
        }


        /// <summary>
        /// 事務所情報－ＵＲＬを取得または設定
        /// </summary>
        public string CompanyUrl
        {
            get { return m_CompanyUrl; }
            set { m_CompanyUrl = value; }
        }


        /// <summary>
        /// 事務所情報－作図者を取得または設定
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }


        /// <summary>
        /// 事務所情報－ＤＢ名を取得または設定
        /// </summary>
        public string Db
        {
            get { return m_Db; }
            set { m_Db = value; }
        }


        /// <summary>
        /// 仕事管理フォルダを取得または設定
        /// </summary>
        public string JobFolder
        {
            get { return m_JobFolder; }
            set { m_JobFolder = value; }
        }


        /// <summary>
        /// 帳票テンプレートフォルダを取得または設定
        /// </summary>
        public string TemplateFolder
        {
            get { return m_TemplateFolder; }
            set { m_TemplateFolder = value; }
        }


        /// <summary>
        /// テーブルフォルダを取得または設定
        /// </summary>
        public string TableFolder
        {
            get { return m_TableFolder; }
            set { m_TableFolder = value; }
        }


        /// <summary>
        /// 基礎腹筋ファイルフォルダを取得または設定
        /// </summary>
        public string FootingFolder
        {
            get { return m_FootingFolder; }
            set { m_FootingFolder = value; }
        }


        /// <summary>
        /// 基礎腹筋フォルダファイル
        /// </summary>
        public string FootingFolderFile
        {
            // The path is built on each read from TableFolder, not from FootingFolder. While
            // TableFolder is empty, the result is "\FootingFolder.xml".
            get { return m_TableFolder + "\\" + "FootingFolder.xml"; }
        }


        /// <summary>
        /// 注文日を取得または設定
        /// </summary>
        public DateTime OrderDate
        {
            get { return m_OrderDate; }
            set { m_OrderDate = value; }
        }


        /// <summary>
        /// 注文番号を取得または設定
        /// </summary>
        public string OrderNumber
        {
            get { return m_OrderNumber; }
            set { m_OrderNumber = value; }
        }


        /// <summary>
        /// 注文会社を取得または設定
        /// </summary>
        public string Company
        {
            get { return m_Company; }
            set { m_Company = value; }
        }


        /// <summary>
        /// 注文担当者を取得または設定
        /// </summary>
        public string Staff
        {
            get { return m_Staff; }
            set { m_Staff = value; }
        }


        /// <summary>
        /// 現場名称を取得または設定
        /// </summary>
        public string JobTitle
        {
            get { return m_JobTitle; }
            set { m_JobTitle = value; }
        }


        /// <summary>
        /// 発注元工事会社名を取得または設定
        /// </summary>
        public string CustomerCompany
        {
            get { return m_CustomerCompany; }
            set { m_CustomerCompany = value; }
        }


        /// <summary>
        /// 発注元工事会社支店・営業所を取得または設定
        /// </summary>
        public string CustomerBranch
        {
            get { return m_CustomerBranch; }
            set { m_CustomerBranch = value; }
        }


        /// <summary>
        /// 元請工事会社名を取得または設定
        /// </summary>
        public string ContractorCompany
        {
            get { return m_ContractorCompany; }
            set { m_ContractorCompany = value; }
        }


        /// <summary>
        /// ゼネコン工事会社を取得または設定
        /// </summary>
        public string BuilderCompany
        {
            get { return m_BuilderCompany; }
            set { m_BuilderCompany = value; }
        }


        /// <summary>
        /// 現場納入先名を取得または設定
        /// </summary>
        public string DeliveryPoint
        {
            get { return m_DeliveryPoint; }
            set { m_DeliveryPoint = value; }
        }


        /// <summary>
        /// 納品日を取得または設定
        /// </summary>
        public DateTime DeliveryDate
        {
            get { return m_DeliveryDate; }
            set { m_DeliveryDate = value; }
        }


        /// <summary>
        /// 備考を取得または設定
        /// </summary>
        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }


        /// <summary>
        /// 図面領域を取得または設定
        /// </summary>
        public SizeF DrawingArea
        {
            // The drawing area is stored as given; no check ties it to the paper sizes that
            // SetPaper registers.
            get { return m_DrawingArea; }
            set { m_DrawingArea = value; }
        }


        /// <summary>
        /// 通りごとの標準クリア[mm]を取得または設定
        /// </summary>
        public float GridPitch
        {
            get { return m_GridPitch; }
            set { m_GridPitch = value; }
        }


        /// <summary>
        /// 基礎の種類を取得または設定
        /// </summary>
        public string FootingType
        {
            get { return m_FootingType; }
            set { m_FootingType = value; }
        }


        /// <summary>
        /// 入力基準天端を取得または設定
        /// </summary>
        public float FootingTopLevel
        {
            // Starts at 0, so until it is set every level entered is measured from a zero top.
            get { return m_FootingTopLevel; }
            set { m_FootingTopLevel = value; }
        }


        /// <summary>
        /// 設定ダイアログで入力した設定値です
        /// </summary>
        public string SettingFile
        {
            get { return m_SettingFile; }
            set { m_SettingFile = value; }
        }


        /// <summary>
        /// 工事会社リストを取得または設定
        /// </summary>
        public List<string> CustomerList
        {
            get { return m_CustomerList; }
            set { m_CustomerList = value; }
        }

        /// <summary>
        /// 元請工事会社リストを取得または設定
        /// </summary>
        public List<string> ContractorList
        {
            get { return m_ContractorList; }
            set { m_ContractorList = value; }
        }


        /// <summary>
        /// 製作会社リストを取得または設定
        /// </summary>
        public List<string> BlockPartsList
        {
            get { return m_BlockPartsList; }
            set { m_BlockPartsList = value; }
        }


        /// <summary>
        /// デフォルトの上端主筋径を取得または設定
        /// </summary>
        public string DefaultUpperMainBar
        {
            get { return m_DefaultUpperMainBar; }
            set { m_DefaultUpperMainBar = value; }
        }


        /// <summary>
        /// デフォルトの下端主筋径を取得または設定
        /// </summary>
        public string DefaultLowerMainBar
        {
            get { return m_DefaultLowerMainBar; }
            set { m_DefaultLowerMainBar = value; }
        }


        /// <summary>
        /// デフォルトの中間筋径を取得または設定
        /// </summary>
        public string DefaultMidBar
        {
            get { return m_DefaultMidBar; }
            set { m_DefaultMidBar = value; }
        }


        /// <summary>
        /// デフォルトスタラップ径を取得または設定
        /// </summary>
        public string DefaultStirrup
        {
            get { return m_DefaultStirrup; }
            set { m_DefaultStirrup = value; }
        }


        /// <summary>
        /// デフォルトの差し筋径を取得または設定
        /// </summary>
        public string DefaultBaseBar
        {
            get { return m_DefaultBaseBar; }
            set { m_DefaultBaseBar = value; }
        }


        /// <summary>
        /// デフォルトの腹筋径を取得または設定
        /// </summary>
        public string DefaultTransmitBar
        {
            get { return m_DefaultTransmitBar; }
            set { m_DefaultTransmitBar = value; }
        }


        /// <summary>
        /// 壁配筋割付の壁黒帯をONにするかどうかを取得または設定
        /// </summary>
        public bool[] UnitLayout
        {
            // The wall-layout properties return the stored arrays themselves. Writing an element,
            // for example UnitLayout[2] = false, changes the setting without the setter being
            // called.
            get { return m_UnitLayout; }
            set { m_UnitLayout = value; }
        }


        /// <summary>
        /// 壁配筋割付の割り付け始点を取得または設定
        /// </summary>
        public string[] UnitStart
        {
            get { return m_UnitStart; }
            set { m_UnitStart = value; }
        }


        /// <summary>
        /// 壁配筋割付の割り付け基準を取得または設定
        /// </summary>
        public string[] UnitMethod
        {
            get { return m_UnitMethod; }
            set { m_UnitMethod = value; }
        }


        /// <summary>
        /// 壁配筋割付の標準ピッチを取得または設定
        /// </summary>
        public float[] UnitLengthMin
        {
            get { return m_UnitLengthMin; }
            set { m_UnitLengthMin = value; }
        }


        /// <summary>
        /// 壁配筋割付の最大ピッチを取得または設定
        /// </summary>
        public float[] UnitLengthMax
        {
            get { return m_UnitLengthMax; }
            set { m_UnitLengthMax = value; }
        }

        /// <summary>
        /// Exposes the cross-clearance array by reference, like the other unit arrays. All six
        /// entries default to 910.
        /// </summary>
        public float[] UnitCrossClearance
        {
            get { return m_UnitCrossClearance; }
            set { m_UnitCrossClearance = value; }
        }


        /// <summary>
        /// SJとHAに切り替えるクランク間隔を取得または設定
        /// </summary>
        public float MaxDistanceUsingSJ
        {
            // Defaults to 50. It is kept apart from MinCrank, which defaults to 910, and nothing
            // here relates the two values.
            get { return m_MaxDistanceUsingSJ; }
            set { m_MaxDistanceUsingSJ = value; }
        }


        /// <summary>
        /// 最短のクランク長を取得または設定
        /// </summary>
        public float MinCrank
        {
            get { return m_MinCrank; }
            set { m_MinCrank = value; }
        }


        /// <summary>
        /// スラブ厚さを取得または設定
        /// </summary>
        public float SlabThickness
        {
            get { return m_SlabThickness; }
            set { m_SlabThickness = value; }
        }


        /// <summary>
        /// スラブのかぶりを取得または設定
        /// </summary>
        public float SlabLevel
        {
            get { return m_SlabLevel; }
            set { m_SlabLevel = value; }
        }


        /// <summary>
        /// スラブ筋の理想最大長を取得または設定
        /// </summary>
        public float SlabMaxLength
        {
            get { return m_SlabMaxLength; }
            set { m_SlabMaxLength = value; }
        }


        /// <summary>
        /// スラブ筋の理想最小長を取得または設定
        /// </summary>
        public float SlabMinLength
        {
            get { return m_SlabMinLength; }
            set { m_SlabMinLength = value; }
        }


        /// <summary>
        /// スラブ配筋上端径を取得または設定
        /// </summary>
        public string[] SlabDiameter
        {
            // Slab arrays are returned by reference, like the wall arrays, and are expected to
            // hold two entries. If a replacement array has fewer than two entries, any reader
            // using index 1 gets an out-of-range exception.
            get { return m_SlabDiameter; }
            set { m_SlabDiameter = value; }
        }


        /// <summary>
        /// スラブ筋の配筋下端径を取得または設定
        /// </summary>
        public string[] SlabLowerDiameter
        {
            get { return m_SlabLowerDiameter; }
            set { m_SlabLowerDiameter = value; }
        }


        /// <summary>
        /// スラブ筋の配筋上端スラブ筋配置ピッチを取得または設定
        /// </summary>
        public float[] SlabPitch
        {
            get { return m_SlabPitch; }
            set { m_SlabPitch = value; }
        }


        /// <summary>
        /// スラブ筋の配筋下端スラブ筋配置スラブ筋ピッチを取得または設定
        /// </summary>
        public float[] SlabLowerPitch
        {
            get { return m_SlabLowerPitch; }
            set { m_SlabLowerPitch = value; }
        }


        /// <summary>
        /// スラブ筋の配筋上端スラブ配力筋配置開始位置を取得または設定
        /// </summary>
        public float[] SlabStart
        {
            get { return m_SlabStart; }
            set { m_SlabStart = value; }
        }


        /// <summary>
        /// スラブ筋の配筋下端スラブ配力筋配置開始位置を取得または設定
        /// </summary>
        public float[] SlabLowerStart
        {
            get { return m_SlabLowerStart; }
            set { m_SlabLowerStart = value; }
        }


        /// <summary>
        /// スラブ筋の配筋スラブ配力筋配置余りを取得または設定
        /// </summary>
        public float[] SlabRemain
        {
            get { return m_SlabRemain; }
            set { m_SlabRemain = value; }
        }


        /// <summary>
        /// スラブ配筋割付のスラブ調整値を取得または設定
        /// </summary>
        public int[] SlabSpare
        {
            // The property returns the int array by reference, so incrementing an element, for
            // example SlabSpare[0]++, changes the stored value.
            get { return m_SlabSpare; }
            set { m_SlabSpare = value; }
        }


        /// <summary>
        /// スラブ配筋割付のスラブ配力筋千鳥を取得または設定
        /// </summary>
        public bool[] SlabChidori
        {
            get { return m_SlabChidori; }
            set { m_SlabChidori = value; }
        }


        /// <summary>
        /// スラブ配筋割付の割付方法を取得または設定
        /// </summary>
        public string[] SlabAssign
        {
            get { return m_SlabAssign; }
            set { m_SlabAssign = value; }
        }


        /// <summary>
        /// スラブ筋の配筋上端左端部を取得または設定
        /// </summary>
        public string[] SlabLeftShape
        {
            get { return m_SlabLeftShape; }
            set { m_SlabLeftShape = value; }
        }


        /// <summary>
        /// スラブ筋の配筋下端左端部を取得または設定
        /// </summary>
        public string[] SlabLowerLeftShape
        {
            get { return m_SlabLowerLeftShape; }
            set { m_SlabLowerLeftShape = value; }
        }


        /// <summary>
        /// スラブ筋の配筋上端右端部を取得または設定
        /// </summary>
        public string[] SlabRightShape
        {
            get { return m_SlabRightShape; }
            set { m_SlabRightShape = value; }
        }


        /// <summary>
        /// スラブ筋の配筋下端右端部を取得または設定
        /// </summary>
        public string[] SlabLowerRightShape
        {
            get { return m_SlabLowerRightShape; }
            set { m_SlabLowerRightShape = value; }
        }


        /// <summary>
        /// スラブ筋の配筋上端左端部の出寸法を取得または設定
        /// </summary>
        public float[] SlabLeftLength
        {
            get { return m_SlabLeftLength; }
            set { m_SlabLeftLength = value; }
        }


        /// <summary>
        /// スラブ筋の配筋下端左端部の出寸法を取得または設定
        /// </summary>
        public float[] SlabLowerLeftLength
        {
            get { return m_SlabLowerLeftLength; }
            set { m_SlabLowerLeftLength = value; }
        }


        /// <summary>
        /// スラブ筋の配筋上端右端部の出寸法を取得または設定
        /// </summary>
        public float[] SlabRightLength
        {
            get { return m_SlabRightLength; }
            set { m_SlabRightLength = value; }
        }


        /// <summary>
        /// スラブ筋の配筋下端右端部の出寸法を取得または設定
        /// </summary>
        public float[] SlabLowerRightLength
        {
            get { return m_SlabLowerRightLength; }
            set { m_SlabLowerRightLength = value; }
        }


        /// <summary>
        /// 壁スラブ筋のつなぎ長さ[mm]を取得または設定
        /// </summary>
        public float[] SlabJointLength
        {
            get { return m_SlabJointLength; }
            set { m_SlabJointLength = value; }
        }


        /// <summary>
        /// 床下端スラブ筋のつなぎ長さ[mm]を取得または設定
        /// </summary>
        public float[] SlabLowerJointLength
        {
            get { return m_SlabLowerJointLength; }
            set { m_SlabLowerJointLength = value; }
        }


        /// <summary>
        /// D10の形を取得または設定
        /// </summary>
        public SYRALIO.PointShapeEnum ShapeD10
        {
            // Shape setters accept any PointShapeEnum value, and several bar sizes may end up with
            // the same shape, because nothing here checks the shapes against each other.
            get { return m_ShapeD10; }
            set { m_ShapeD10 = value; }
        }


        /// <summary>
        /// D13の形を取得または設定
        /// </summary>
        public SYRALIO.PointShapeEnum ShapeD13
        {
            get { return m_ShapeD13; }
            set { m_ShapeD13 = value; }
        }


        /// <summary>
        /// D16の形を取得または設定
        /// </summary>
        public SYRALIO.PointShapeEnum ShapeD16
        {
            get { return m_ShapeD16; }
            set { m_ShapeD16 = value; }
        }


        /// <summary>
        /// D19の形を取得または設定
        /// </summary>
        public SYRALIO.PointShapeEnum ShapeD19
        {
            get { return m_ShapeD19; }
            set { m_ShapeD19 = value; }
        }


        /// <summary>
        /// D22の形を取得または設定
        /// </summary>
        public SYRALIO.PointShapeEnum ShapeD22
        {
            get { return m_ShapeD22; }
            set { m_ShapeD22 = value; }
        }


        /// <summary>
        /// D25の形を取得または設定
        /// </summary>
        public SYRALIO.PointShapeEnum ShapeD25
        {
            get { return m_ShapeD25; }
            set { m_ShapeD25 = value; }
        }


        /// <summary>
        /// 下絵画像ファイル名を取得または設定
        /// </summary>
        public string ImageFile
        {
            get { return m_ImageFile; }
            set { m_ImageFile = value; }
        }


        /// <summary>
        /// 下絵画像の左下座標を取得または設定
        /// </summary>
        public PointF ImageOrigin
        {
            // The origin and size are stored without reference to ImageFile, so they keep their
            // old values if the file name changes.
            get { return m_ImageOrigin; }
            set { m_ImageOrigin = value; }
        }


        /// <summary>
        /// 下絵画像のサイズを取得または設定
        /// </summary>
        public Size ImageSize
        {
            get { return m_ImageSize; }
            set { m_ImageSize = value; }
        }


        /// <summary>
        /// 下絵画像の濃淡を取得または設定
        /// </summary>
        public float ImageDensity
        {
            // Defaults to 1. Any float is accepted, because nothing here clamps the value to a
            // range.
            get { return m_ImageDensity; }
            set { m_ImageDensity = value; }
        }


        /// <summary>
        /// 初期画面のディスプレイ倍率[mm]を取得または設定
        /// </summary>
        public float InitialDpRatio
        {
            // The ratio and the millimetre size and origin pair with the pixel origin and size
            // below. Each one is set on its own, so keeping them consistent is up to the caller.
            get { return m_InitialDpRatio; }
            set { m_InitialDpRatio = value; }
        }


        /// <summary>
        /// 初期画面のディスプレイサイズ[mm]を取得または設定
        /// </summary>
        public SizeF InitialDpSize
        {
            get { return m_InitialDpSize; }
            set { m_InitialDpSize = value; }
        }


        /// <summary>
        /// 初期画面の原点座標[mm]を取得または設定
        /// </summary>
        public PointF InitialOrigin
        {
            get { return m_InitialOrigin; }
            set { m_InitialOrigin = value; }
        }


        /// <summary>
        /// 初期画面の原点座標[px]を取得または設定
        /// </summary>
        public Point InitialOriginPx
        {
            get { return m_InitialOriginPx; }
            set { m_InitialOriginPx = value; }
        }


        /// <summary>
        /// 初期画面の画面描画サイズ[px]を取得または設定
        /// </summary>
        public Size InitialSizePx
        {
            get { return m_InitialSizePx; }
            set { m_InitialSizePx = value; }
        }


        /// <summary>
        /// パレットカラー群を取得
        /// </summary>
        public List<SYRALIO.Palette> Palettes
        {
            // Getter only. Callers change the palettes by editing this list, not by assigning a
            // new one.
            get { return m_Palettes; }
        }

        /// <summary>
        /// ユニット番号を表示するか否かを取得または設定
        /// </summary>
        public bool ShowUnitNumber
        {
            // Defaults to true, so unit numbers are shown until this is set to false.
            get { return m_ShowUnitNumber; }
            set { m_ShowUnitNumber = value; }
        }


        //用紙リストの設定
        private void SetPaper()
        {
            // Sizes are width by height in millimetres with the long side first, so every paper is
            // landscape. The A sizes match ISO A0 to A4 and the B sizes match the JIS B series;
            // for example, A3 is 420 by 297.
            SYRALIO.Paper ppA0 = new SYRALIO.Paper("A0", new SizeF(1189, 841));
            // m_PaperList is read by the static GetPaperSize, so it is shared by all instances,
            // and every constructor call appends these eleven entries again. Lookups return the
            // first match, so the sizes they return do not change.
            m_PaperList.Add(ppA0);
            SYRALIO.Paper ppA1 = new SYRALIO.Paper("A1", new SizeF(841, 594));
            m_PaperList.Add(ppA1);
            SYRALIO.Paper ppA2 = new SYRALIO.Paper("A2", new SizeF(594, 420));
            m_PaperList.Add(ppA2);
            SYRALIO.Paper ppA3 = new SYRALIO.Paper("A3", new SizeF(420, 297));
            m_PaperList.Add(ppA3);
            SYRALIO.Paper ppA4 = new SYRALIO.Paper("A4", new SizeF(297, 210));
            m_PaperList.Add(ppA4);
            SYRALIO.Paper ppB0 = new SYRALIO.Paper("B0", new SizeF(1456, 1030));
            m_PaperList.Add(ppB0);
            SYRALIO.Paper ppB1 = new SYRALIO.Paper("B1", new SizeF(1030, 728));
            m_PaperList.Add(ppB1);
            SYRALIO.Paper ppB2 = new SYRALIO.Paper("B2", new SizeF(728, 515));
            m_PaperList.Add(ppB2);
            SYRALIO.Paper ppB3 = new SYRALIO.Paper("B3", new SizeF(515, 364));
            m_PaperList.Add(ppB3);
            SYRALIO.Paper ppB4 = new SYRALIO.Paper("B4", new SizeF(364, 257));
            m_PaperList.Add(ppB4);
            SYRALIO.Paper ppB5 = new SYRALIO.Paper("B5", new SizeF(257, 182));
            m_PaperList.Add(ppB5);
        }

        /// <summary>
        /// 新しいバージョンがあるかどうか
        /// </summary>
        public static bool ExistNewVersion()
        {
            // Both handles start as null so the finally block can tell which of them were opened
            // before a failure or an early return.
            Stream oStrm = null;
            StreamReader oSreader = null;
            try
            {
                //ネットワークが使えない場合はチェックしない
                if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                    return false;
                // The last write time of the running assembly file is used as the date to compare
                // against. It is read in UTC and then moved forward by nine hours before the
                // comparison.
                DateTime dtmFile = System.IO.File.GetLastWriteTimeUtc(System.Reflection.Assembly.GetExecutingAssembly().Location);
                dtmFile += new TimeSpan(9, 0, 0);

                //Webページのソースから最新版の日付を読み取る
                String url = "https://www.rebar-support.example/";

                // The page is read line by line as UTF-8. Any network or HTTP error throws, and
                // the catch turns that into a result of false.
                WebClient webClient = new WebClient();
                oStrm = webClient.OpenRead(url);
                oSreader = new StreamReader(oStrm, System.Text.Encoding.UTF8);

                while (oSreader.Peek() != -1)
                {
                    string sLine = oSreader.ReadLine().Trim();
                    // 13 is the length of the marker "RebarFactory_", so Ipos + 13 points just
                    // past it. The six characters that follow are read as a two-digit year, month
                    // and day.
                    int Ipos = sLine.IndexOf("RebarFactory_");
                    if (Ipos != -1)
                    {
                        // A line whose marker is followed by fewer than six characters is skipped,
                        // and the search goes on to the next line.
                        if (sLine.Substring(Ipos + 13).Length >= 6)
                        {
                            string sVerDate = sLine.Substring(Ipos + 13, 6);
                            // The year is rebuilt by putting "20" in front of the first two
                            // digits. If a character is not a digit, or the month or day is
                            // impossible, an exception is thrown and the catch returns false.
                            int iYear = System.Convert.ToInt32("20" + sVerDate.Substring(0, 2));
                            int iMonth = System.Convert.ToInt32(sVerDate.Substring(2, 2));
                            int iDate = System.Convert.ToInt32(sVerDate.Substring(4, 2));
                            DateTime webDate = new DateTime(iYear, iMonth, iDate);
                            // webDate has a time of midnight, while dtmFile usually has a time of
                            // day. A web date on the same calendar day as the shifted file time
                            // therefore counts as not newer, and only a later day returns true.
                            if (webDate > dtmFile)
                            {
                                return true;
                            }
                            else
                            {
                                // The first dated marker decides the result. An older or equal
                                // date stops the loop instead of looking for later markers on the
                                // page.
                                break;
                            }
                        }
                    }
                }
                // Reached when no line holds a usable marker, or after the break for an older
                // date.
                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                // The finally block runs on every path, including the early returns of true and
                // false, and closes whichever handles were opened.
                if ((oStrm != null))
                {
                    oStrm.Close();
                }
                if ((oSreader != null))
                {
                    oSreader.Close();
                }
            }
        }


        /// <summary>
        /// 用紙サイズを取得
        /// </summary>
        public static SizeF GetPaperSize(string paper)
        {
            // Matches the name exactly, and the match is case-sensitive; for example, "A3" gives
            // 420 by 297. The list is filled by the constructor, so an Rbf must have been created
            // before this is called.
            SYRALIO.Paper found = m_PaperList.Find(pp => pp.Name == paper);
            return found.Size;
        }

        /// <summary>
        /// バーの径[mm]を取得
        /// </summary>
        public static float GetBarDiameter(string bar, bool isOuter, bool isNominal = false)
        {
            // An empty name gives 0 at once, before any parsing.
            if (bar == string.Empty)
                return 0f;
            // A six-character name with "D" at positions 0 and 3, such as "D10D13", is cut to its
            // last three characters, "D13", so only the second size counts.
            if ((bar.Length == 6 && bar.Substring(0, 1) == "D" && bar.Substring(3, 1) == "D"))
                bar = bar.Substring(3);
            // isOuter takes precedence. When it is true, isNominal is never read and the
            // outer-diameter table is used.
            if (!isOuter)
            {
                if (!isNominal)
                {
                    // Scans suffixes from the left and returns the first one IsNumeric accepts.
                    // For "D13", "D13" fails and "13" gives 13, so the result is the size number
                    // in the name. Text with no numeric tail, such as "無し", gives 0.
                    for (int i = 0; i < bar.Length; i++)
                    {
                        if (Information.IsNumeric(bar.Substring(i)))
                            return Convert.ToSingle(bar.Substring(i));
                    }
                    return 0f;
                }
                else
                {
                    // A plain number is taken as the diameter itself; for example, "12.5" gives
                    // 12.5.
                    if (Information.IsNumeric(bar))
                    {
                        return Convert.ToSingle(bar);
                    }
                    else
                    {
                        // Known names map to fixed nominal diameters; for example, "D13" gives
                        // 12.7 rather than 13. Names not in the list fall back to the same suffix
                        // scan as the branch above.
                        if (bar == "D10")
                            return 9.53f;
                        else if (bar == "D13")
                            return 12.7f;
                        else if (bar == "D16")
                            return 15.9f;
                        else if (bar == "D19")
                            return 19.1f;
                        else if (bar == "D22")
                            return 22.2f;
                        else if (bar == "D25")
                            return 25.4f;
                        else if (bar == "D29")
                            return 28.6f;
                        else if (bar == "D32")
                            return 31.8f;
                        else if (bar == "D35")
                            return 34.9f;
                        else if (bar == "D38")
                            return 38.1f;
                        else if (bar == "D41")
                            return 41.3f;
                        else if (bar == "D51")
                            return 50.8f;
                        else
                        {
                            for (int i = 0; i < bar.Length; i++)
                            {
                                if (Information.IsNumeric(bar.Substring(i)))
                                    return Convert.ToSingle(bar.Substring(i));
                            }
                            return 0f;
                        }
                    }
                }
            }
            else
            {
                // Outer values are larger than both the name number and the nominal value; for
                // example, "D13" gives 14, against 13 and 12.7. Numeric strings and unlisted names
                // are handled as in the other branches.
                if (Information.IsNumeric(bar))
                {
                    return Convert.ToSingle(bar);
                }
                else
                {
                    if (bar == "D10")
                        return 11f;
                    else if (bar == "D13")
                        return 14f;
                    else if (bar == "D16")
                        return 18f;
                    else if (bar == "D19")
                        return 21f;
                    else if (bar == "D22")
                        return 25f;
                    else if (bar == "D25")
                        return 28f;
                    else if (bar == "D29")
                        return 33f;
                    else if (bar == "D32")
                        return 36f;
                    else if (bar == "D35")
                        return 40f;
                    else if (bar == "D38")
                        return 43f;
                    else if (bar == "D41")
                        return 46f;
                    else if (bar == "D51")
                        return 58f;
                    else
                    {
                        for (int i = 0; i < bar.Length; i++)
                        {
                            if (Information.IsNumeric(bar.Substring(i)))
                                return Convert.ToSingle(bar.Substring(i));
                        }
                        return 0f;
                    }
                }
            }
        }


        /// <summary>
        /// 折り曲げ径を取得
        /// </summary>
        public static float GetBarBendR(string bar, string strength)
        {
            // An empty bar gives 0. Otherwise the diameter is the name number from GetBarDiameter
            // with isOuter and isNominal both false, so "D19" gives 19.
            if (bar == string.Empty) return 0f;
            float BarDia = GetBarDiameter(bar, false);
            // An empty strength is replaced by a grade chosen from that number: up to 16 gives
            // SD295, above 16 up to 25 gives SD345, and above 25 gives SD390. A strength passed by
            // the caller is used as it is.
            if (strength == string.Empty)
            {
                //D16以下はSD295
                if (BarDia <= 16)
                    strength = "SD295";
                //D19〜D25はSD345
                else if (BarDia <= 25)
                    strength = "SD345";
                //D29以上はSD390
                else
                    strength = "SD390";
            }
            if (strength == "SD390")
            {
                // This always works out to 3 times the diameter; for example, D29 gives 87.
                return 5 * BarDia / 2 + BarDia / 2;     //5×D/2＋D/2
            }
            else if (strength == "SD490")
            {
                // SD490 uses 3D for diameters up to 25. Above 25 it uses 6×D/2 + D/2, which is
                // 3.5D; for example, D32 gives 112.
                if (BarDia <= 25)
                {
                    return 5 * BarDia / 2 + BarDia / 2;     //5×D/2＋D/2
                }
                else
                {
                    return 6 * BarDia / 2 + BarDia / 2;     //6×D/2＋D/2
                }
            }
            else
            {
                // Every other grade text, including SD295, SD345 and any unrecognised value, lands
                // here: up to 16 gives 2D, and above 16 gives 2.5D. With an empty strength, D13
                // goes through SD295 to 26, and D19 goes through SD345 to 47.5.
                if (BarDia <= 16)
                {
                    return 3 * BarDia / 2 + BarDia / 2;     //3×D/2＋D/2
                }
                else
                {
                    return 4 * BarDia / 2 + BarDia / 2;     //4×D/2＋D/2
                }
            }
        }
    }
}
