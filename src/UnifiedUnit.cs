/*
 * Builds fabrication sheets for one reinforcing-bar unit code taken from one or more house plans.
 * The constructor loads each plan into a DrawingPanel and keeps the lines on the Beam, Base and
 * Integrated layers whose name prefix equals the unit code. It turns each distinct line name into
 * one shared UnitObject and records every occurrence per plan. At the same time it merges each
 * unit's parts into a cut table keyed by part kind, bar label and rounded length, with one
 * quantity column per plan when there are several plans. The caller then sets the write-only
 * layout properties and calls DrawProducts for a single sheet or DrawMultiProducts for a per-plan
 * sheet. Both methods write text, lines, rectangles and dimensions through the shared Drawing,
 * with every sheet coordinate multiplied by m_Scale.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

using Microsoft.VisualBasic;
using SYRALIO;

namespace RebarFactory
{
/// <summary>
/// Owns the DrawingPanels, the UnitObjects and the cut table it creates, and releases them in
/// Dispose. The Rbf and Drawing passed in belong to the caller. All data is gathered in the
/// constructor. The Draw methods only read it, apart from pushing the scale, origin and flags into
/// the units.
/// </summary>
public class UnifiedUnit : IDisposable
{
    /// <summary>
    /// Appended, with the method name, to the message of every ApplicationException this class
    /// rethrows, so a failure names the method it came from.
    /// </summary>
    private string m_ClassName = "UnifiedUnit";

    /// <summary>
    /// Supplies the company, staff, customer and job strings for the title blocks, and
    /// AppDataFolder for locating dp.xml.
    /// </summary>
    private Rbf m_Rbf = null;
    /// <summary>
    /// Output target for every AddText, AddLine, AddRectangle and AddDimension call. It is also
    /// handed to each UnitObject, so section and bending drawings go to the same sheet.
    /// </summary>
    private Drawing m_Drawing = null;
    /// <summary>
    /// One panel per input plan file, in the order given. Its Length is the plan count that
    /// DrawMultiQuantityTable and DrawMultiCutTable use for their per-plan columns.
    /// </summary>
    private DrawingPanel[] m_Dp = null;
    /// <summary>
    /// One row per unit in sorted order, plus a total row. It is filled only by CreateQuantityTable
    /// and exposed through QuantityTable.
    /// </summary>
    private DataTable m_QuantityTable = null;
    /// <summary>
    /// Cut list merged across all plans. F_Type 1 marks long parts and 2 marks stirrups and base
    /// bars. F_Quantity holds the grand sum, F_QuantityNN holds the per-plan sums (only with
    /// several plans), and F_Total holds the row total.
    /// </summary>
    private DataTable m_CutTable = null;
    /// <summary>
    /// For each plan index, the matched line names, one entry per occurrence, so duplicates are
    /// intentional. GetUnitCount and GetTotalCount count entries in these lists.
    /// </summary>
    private List<string>[] m_List = null;
    /// <summary>
    /// Distinct units across all plans, looked up by full line name through GetUnit. After sorting,
    /// element 0 is the unit whose section, bending drawing, notes and bar lengths appear on the
    /// sheets.
    /// </summary>
    private List<UnitObject> m_TotalList = null;
    /// <summary>
    /// Per-plan order number from the panel's JobInfo. An entry stays null when the key is absent,
    /// which is why readers use "?? string.Empty".
    /// </summary>
    private string[] m_OrderNumber = null;
    private string[] m_JobTitle = null;
    private string m_CustomerCompany = string.Empty;
    private string m_UnitCode = string.Empty;
    /// <summary>
    /// Becomes true as soon as any collected unit reports NoWeld. The single-sheet title block then
    /// prints the factory-tie note.
    /// </summary>
    private bool m_NoWeld = false;

    private string m_DrawingTitle = string.Empty;
    private string m_DrawingNumber = string.Empty;
    /// <summary>
    /// Chooses the job-title text in DrawInfo(PointF). DrawProducts clears it and DrawMultiProducts
    /// sets it before drawing.
    /// </summary>
    private bool m_IsMulti = false;
    /// <summary>
    /// Read only by DrawInfo(PointF) to pick offsets and text sizes for A1 to A4.
    /// </summary>
    private PaperEnum m_Paper = PaperEnum.A3;
    /// <summary>
    /// Multiplier applied to every sheet coordinate and text width. It is also pushed into each
    /// unit before drawing, and it is printed as "1/scale" in the multi title block.
    /// </summary>
    private float m_Scale = 1.0f;
    private PointF m_Origin = PointF.Empty;
    /// <summary>
    /// Text height and style used by the two multi-plan tables, which pass them straight to AddText
    /// instead of their own fixed sizes.
    /// </summary>
    private float m_TextHeight = 2.5f;
    private string m_TextStyle = "2.5x2.5";
    private bool m_DrawAngle = false;
    private bool m_DrawDiameter = false;

    /// <summary>
    /// Reads every plan, collects the units named unitCode plus a suffix, builds the cut table
    /// while collecting, fills the per-row totals, sorts the units and builds the quantity table.
    /// Any failure is rethrown as an ApplicationException whose message ends with the method name
    /// and the last part processed.
    /// </summary>
    public UnifiedUnit(Rbf rbf, Drawing drawing, string[] yscFiles, string unitCode)
    {
        // Holds plan job title, bar label and length of the last part row merged. It is appended
        // to the error message so a failure shows how far the merge got.
        string work = string.Empty;

        try
        {
            this.m_Rbf = rbf;
            this.m_Drawing = drawing;
            this.m_UnitCode = unitCode;
            this.m_TotalList = new List<UnitObject>();
            // All per-plan arrays are sized by the file count, and index i refers to the same plan
            // in each of them.
            this.m_List = new List<string>[yscFiles.Length];
            this.m_Dp = new DrawingPanel[yscFiles.Length];
            this.m_OrderNumber = new string[yscFiles.Length];
            this.m_JobTitle = new string[yscFiles.Length];
            
            // パスを取得
            string xmlPath = rbf.AppDataFolder + @"\zip\dp.xml";
            // Must run before the per-plan columns are added in the next step, because those
            // columns are appended to the table this creates.
            CreateCutTable();
            // A single plan's cut list is printed whole, so the per-house quantity columns are
            // added only for several plans.
            if (yscFiles.Length > 1)
                for (int i = 0; i < yscFiles.Length; i++)
                    this.m_CutTable.Columns.Add("F_Quantity" + i.ToString("00"), typeof(int));

            // Each pass fills the plan's panel, its job info and its occurrence list, and adds
            // that plan's parts into the shared cut table. A unit created while reading one plan
            // is reused for later plans.
            for (int i = 0; i < yscFiles.Length; i++)
            {
                // fdnファイル
                string footingFile = Rbf.GetFolderName(yscFiles[i]) + @"\" + unitCode + ".Footing.xml";
                // Created even if no lines match, so GetUnitCount can always index the list and
                // simply return zero.
                this.m_List[i] = new List<string>();

                // DrawingPanel 取得
                this.m_Dp[i] = new DrawingPanel();
                // Loads the plan file using the dp.xml path built from AppDataFolder. The panel
                // stays open until Dispose, since DrawMultiProducts reads m_Dp.Length later.
                this.m_Dp[i].LoadZip(yscFiles[i], xmlPath);
                // JobInfo keys are optional. A missing OrderNumber or JobTitle leaves the array
                // entry null rather than throwing.
                if (this.m_Dp[i].JobInfo.ContainsKey("OrderNumber"))
                    this.m_OrderNumber[i] = this.m_Dp[i].JobInfo["OrderNumber"].ToString();
                if (this.m_Dp[i].JobInfo.ContainsKey("JobTitle"))
                    this.m_JobTitle[i] = this.m_Dp[i].JobInfo["JobTitle"].ToString();
                // The customer company is taken from the first plan only, and later plans never
                // overwrite it.
                if (i == 0 && this.m_Dp[0].JobInfo.ContainsKey("CustomerCompany"))
                    this.m_CustomerCompany = this.m_Dp[0].JobInfo["CustomerCompany"].ToString();

                // 該当するユニットの仕分けを行う
                for (int j = 0; j < this.m_Dp[i].Lines.Count; j++)
                {
                    LineObject line = this.m_Dp[i].Lines[j];
                    // Only lines on the Beam, Base or Integrated layers can belong to a unit.
                    // Lines on any other layer are ignored.
                    if (line.Layer == LayerEnum.Beam.ToString() || line.Layer == LayerEnum.Base.ToString() || line.Layer == LayerEnum.Integrated.ToString())
                    {
                        // Names are expected as a prefix, a hyphen and a counter. Using the last
                        // hyphen keeps hyphens inside the prefix, so a name such as A-B-3 has the
                        // prefix A-B.
                        int index = line.Name.LastIndexOf("-"); // 'レイヤ名-丸数値'
                        // Lines without a hyphen, or whose prefix differs from unitCode, are
                        // skipped. The comparison is exact and case-sensitive.
                        if (index != -1 && line.Name.Substring(0, index) == unitCode) // ユニット名
                        {
                            // Looks the unit up by its full line name across all plans read so
                            // far. An existing unit therefore only gets its Count raised, and its
                            // parts come from whichever plan created it.
                            UnitObject unit = this.GetUnit(line.Name);
                            if (unit != null)
                            {
                                unit.Count += 1;
                            }
                            else
                            {
                                // A new unit is built only when this plan's footing XML exists
                                // beside the plan file. Otherwise unit stays null and the line is
                                // dropped: it is not counted, not listed and adds no cut rows.
                                if (File.Exists(footingFile))
                                {
                                    unit = new UnitObject(this.m_Rbf, this.m_Drawing, line, footingFile, null);
                                    unit.Count = 1;
                                    this.m_TotalList.Add(unit);
                                }
                            }

                            // The list entry and the cut rows are added together with every Count
                            // increment, so each occurrence adds exactly one list entry and one
                            // copy of the unit's parts.
                            if (unit != null)
                            {
                                // Once set, this flag is never cleared, so one unit with NoWeld is
                                // enough to print the note.
                                if (unit.NoWeld) this.m_NoWeld = true;
                                // 邸別ユニットのリストを作る
                                this.m_List[i].Add(line.Name);
                                // カットリストを作る
                                for (int k = 0; k < unit.PartsTable.Rows.Count; k++)
                                {
                                    // Rows named as stirrups or base bars become type 2 (short
                                    // parts). Every other part name becomes type 1 (long parts).
                                    // The cutting tables split and sort on this value.
                                    string type = unit.PartsTable.Rows[k]["F_Name"].ToString();
                                    int type2 = 1;
                                    if (type == "スターラップ" || type == "ベース筋") type2 = 2;
                                    string parts = unit.PartsTable.Rows[k]["F_Parts"].ToString();
                                    float length = Convert.ToSingle(unit.PartsTable.Rows[k]["F_Length"]);
                                    int quantity = Convert.ToInt32(unit.PartsTable.Rows[k]["F_Quantity"]);
                                    work = this.m_JobTitle[i] + @"/" + parts + @"(" + length.ToString() + @")";
                                    // The merge key is part kind, bar label and length rounded by
                                    // Rbf.RoundValue with zero digits. Single quotes in the label
                                    // are doubled because DataTable.Select expressions quote
                                    // strings with them.
                                    string filter = "F_Type = " + type2.ToString() + @" AND F_Parts = '" + parts.Replace("'", "''") + @"' AND F_Length = " + Rbf.RoundValue(length, 0).ToString();
                                    // At most one row should match, because rows are only ever
                                    // added when this search finds none.
                                    DataRow[] rows = this.m_CutTable.Select(filter, string.Empty, DataViewRowState.CurrentRows);
                                    // First occurrence of this key: the row starts with this
                                    // part's quantity in F_Quantity and in this plan's column. The
                                    // other plans' columns stay DBNull.
                                    if (rows.Length == 0)
                                    {
                                        DataRow r = this.m_CutTable.NewRow();
                                        r["F_Type"] = type2;             // 種別
                                        r["F_Parts"] = parts;            // 鉄筋径
                                        r["F_Length"] = Rbf.RoundValue(length, 0); // 長さ(mm)
                                        r["F_Quantity"] = quantity;      // 数量
                                        if (yscFiles.Length > 1) r["F_Quantity" + i.ToString("00")] = quantity;
                                        this.m_CutTable.Rows.Add(r);
                                    }
                                    else
                                    {
                                        // Later occurrences add to the grand sum. For example, a
                                        // unit with a part row of quantity 4 seen twice in plan 0
                                        // and once in plan 1 ends with F_Quantity 12, F_Quantity00
                                        // 8 and F_Quantity01 4.
                                        rows[0]["F_Quantity"] = Convert.ToInt32(rows[0]["F_Quantity"]) + quantity;
                                        if (yscFiles.Length > 1)
                                        {
                                            string houseColumn = "F_Quantity" + i.ToString("00");
                                            int houseQuantity = 0;
                                            // The plan column may still be DBNull if this key was
                                            // first created by another plan. IsNumeric returns
                                            // false for DBNull, so the sum starts from zero.
                                            if (Information.IsNumeric(rows[0][houseColumn])) houseQuantity = Convert.ToInt32(rows[0][houseColumn]);
                                            rows[0][houseColumn] = houseQuantity + quantity;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // テーブルの最終行に合計を入れる
            for (int i = 0; i < this.m_CutTable.Rows.Count; i++)
            {
                // F_Total is recomputed from the per-plan columns, or from F_Quantity when there
                // is only one plan. In the example above this gives 8 + 4 = 12, which matches
                // F_Quantity.
                int total = 0;
                DataRow r = this.m_CutTable.Rows[i];
                for (int j = 0; j < yscFiles.Length; j++)
                {
                    int quantity = 0;
                    // With one plan no F_QuantityNN columns exist, so F_Quantity is the only
                    // source.
                    string houseColumn = yscFiles.Length > 1 ? "F_Quantity" + j.ToString("00") : "F_Quantity";
                    if (Information.IsNumeric(r[houseColumn])) quantity = Convert.ToInt32(r[houseColumn]);
                    total += quantity;
                }
                r["F_Total"] = total;
            }

            // 並べ替え
            UnitSortComparer unitSortComparer = new UnitSortComparer(SortOrder.Descending);
            // Sorting must happen before CreateQuantityTable and before any Draw call. Row
            // numbers, table order and the choice of element 0 for the drawings all follow this
            // order.
            this.m_TotalList.Sort(unitSortComparer);

            // Builds the quantity table from the sorted list. It runs last so the counts are
            // final.
            this.CreateQuantityTable();
        }
        catch (Exception ex)
        {
            // The original exception type and stack are replaced. Only its message survives, with
            // the class and method name and the last part description appended.
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + ".UnifiedUnit)\n" + work);
        }
    }

    /// <summary>
    /// Disposes each loaded panel and each collected unit, then the cut table. Null checks let it
    /// run after a constructor that failed part way.
    /// </summary>
    public void Dispose()
    {
        if (this.m_Dp != null)
        {
            for (int i = 0; i < this.m_Dp.Length; i++)
            {
                if (this.m_Dp[i] != null) this.m_Dp[i].Dispose();
            }
        }

        if (this.m_TotalList != null)
        {
            for (int i = 0; i < this.m_TotalList.Count; i++)
            {
                if (this.m_TotalList[i] != null) this.m_TotalList[i].Dispose();
            }
        }
        // Clearing the lists means a Draw method called after Dispose fails on the null list
        // instead of drawing with disposed units.
        this.m_TotalList = null;

        this.m_List = null;
        if (m_CutTable != null) m_CutTable.Dispose();
    }

    /// <summary>
    /// Printed in both title blocks when it is not empty. The default is empty, so nothing is
    /// printed unless it is set before drawing.
    /// </summary>
    public string DrawingTitle
    {
        set
        {
            this.m_DrawingTitle = value;
        }
    }

    /// <summary>
    /// Drawn centred on a fixed point in both title blocks, using the Shift_JIS byte count to
    /// estimate its width.
    /// </summary>
    public string DrawingNumber
    {
        set
        {
            this.m_DrawingNumber = value;
        }
    }

    /// <summary>
    /// Selects the A1, A2, A3 or A4 layout branch in the multi-plan title block only. The
    /// single-sheet layout ignores it.
    /// </summary>
    public PaperEnum Paper
    {
        set
        {
            this.m_Paper = value;
        }
    }

    /// <summary>
    /// Must be set before DrawProducts or DrawMultiProducts, which copy it into every unit and
    /// multiply every coordinate by it.
    /// </summary>
    public float Scale
    {
        set
        {
            this.m_Scale = value;
        }
    }

    /// <summary>
    /// Copied into every unit at the start of each Draw call. The tables and title blocks drawn
    /// here do not use it.
    /// </summary>
    public PointF Origin
    {
        set
        {
            this.m_Origin = value;
        }
    }

    /// <summary>
    /// Used with TextHeight only by the multi-plan quantity and cut tables.
    /// </summary>
    public string TextStyle
    {
        set
        {
            m_TextStyle = value;
        }
    }

    public float TextHeight
    {
        set
        {
            m_TextHeight = value;
        }
    }

    /// <summary>
    /// Passed to the first unit just before its section is drawn, together with DrawDiameter.
    /// </summary>
    public bool DrawAngle
    {
        set
        {
            this.m_DrawAngle = value;
        }
    }

    public bool DrawDiameter
    {
        set
        {
            this.m_DrawDiameter = value;
        }
    }

    /// <summary>
    /// Built once in the constructor. It reflects the sorted unit order and ends with a total row
    /// when any units were found.
    /// </summary>
    public DataTable QuantityTable
    {
        get
        {
            return this.m_QuantityTable;
        }
    }

    /// <summary>
    /// The merged cut table, including the per-plan quantity columns when several plans were given.
    /// </summary>
    public DataTable CutTable
    {
        get
        {
            return this.m_CutTable;
        }
    }

    // 切り出しリストを作成します。
    private void CreateCutTable()
    {
        // Creates the five fixed columns: part kind, bar label, rounded length, summed quantity
        // and total. The constructor appends the per-plan columns afterwards.
        DataColumn column = null;

        try
        {
            // Replaces any existing table. It is called once, from the constructor, before any
            // rows exist.
            this.m_CutTable = new DataTable();

            column = new DataColumn("F_Type", typeof(int));
            column.Caption = "種別";
            this.m_CutTable.Columns.Add(column);

            column = new DataColumn("F_Parts", typeof(string)); // 部材
            column.Caption = "鉄筋径";
            this.m_CutTable.Columns.Add(column);

            column = new DataColumn("F_Length", typeof(float));
            column.Caption = "長さ(mm)";
            this.m_CutTable.Columns.Add(column);

            column = new DataColumn("F_Quantity", typeof(int)); // 数量
            column.Caption = "数量";
            this.m_CutTable.Columns.Add(column);
            
            column = new DataColumn("F_Total", typeof(int)); // 合計
            column.Caption = "小計";
            this.m_CutTable.Columns.Add(column);

        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".CreateCutTable)");
        }
        finally
        {
            if (column != null) column.Dispose();
        }
    }

    // 製品図を作成する
    public void DrawProducts()
    {
        try
        {
            // Draws the single-sheet product drawing: title block, legend, section, bending
            // drawing, quantity table and cutting table, in that order. Only element 0 of the
            // sorted units is drawn as a shape; the others appear only as table rows.
            this.m_IsMulti = false;
            // Scale and Origin are copied into every unit before anything is drawn, so the unit
            // drawings use the same values as the tables.
            for (int i = 0; i < this.m_TotalList.Count; i++)
            {
                UnitObject unit = this.m_TotalList[i];
                unit.Origin = this.m_Origin;
                unit.Scale = this.m_Scale;
            }

            this.DrawInfo();
            this.DrawLegend();
            this.DrawSection();
            this.DrawBeforeBending();
            this.DrawQuantityTable();
            this.DrawCuttingTable();
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message);
        }
    }

    public void DrawMultiProducts()
    {
        try
        {
            // Draws the multi-plan sheet. It uses no legend, the paper-dependent title block
            // anchored at the sheet origin, and the per-plan quantity and cut tables instead of
            // the single-plan ones.
            this.m_IsMulti = true;
            for (int i = 0; i < this.m_TotalList.Count; i++)
            {
                UnitObject unit = this.m_TotalList[i];
                unit.Origin = this.m_Origin;
                unit.Scale = this.m_Scale;
            }

            this.DrawInfo(new PointF(0.0f, 0.0f));
            this.DrawSection();
            this.DrawBeforeBending();
            this.DrawMultiQuantityTable();
            this.DrawMultiCutTable();
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message);
        }
    }

    // タイトル欄を作成する
    private void DrawInfo()
    {
        try
        {
            // The single-sheet title block uses fixed offsets for one frame layout times m_Scale.
            // Paper is not consulted here.
            string layerName = DxfLayerEnum.BORDER.ToString();
            string style = "3x3";
            float size = 3;

            PointF point;
            // 自社
            if (this.m_Rbf.CompanyName != string.Empty)
            {
                // Each item is placed only when its Rbf string is not empty. Company name uses
                // 3-unit text and the contact lines below use 2-unit text.
                point = new PointF(-135 * this.m_Scale, -84 * this.m_Scale); // 左下枠の左よりに配置をずらす
                this.m_Drawing.AddText(layerName, this.m_Rbf.CompanyName, size, point, style);
            }
            
            style = "2x2";
            size = 2;
            // Address, phone and URL are stacked 3 units apart at the same x, so an empty item
            // leaves a gap instead of moving the rest up.
            if (this.m_Rbf.CompanyAddress != string.Empty)
            {
                point = new PointF(-131 * this.m_Scale, -88 * this.m_Scale);
                m_Drawing.AddText(layerName, this.m_Rbf.CompanyAddress, size, point, style);
            }
            
            if (this.m_Rbf.CompanyPhone != string.Empty)
            {
                point = new PointF(-131 * this.m_Scale, -91 * this.m_Scale);
                m_Drawing.AddText(layerName, this.m_Rbf.CompanyPhone, size, point, style);
            }
            
            if (this.m_Rbf.CompanyUrl != string.Empty)
            {
                point = new PointF(-131 * this.m_Scale, -94 * this.m_Scale);
                m_Drawing.AddText(layerName, this.m_Rbf.CompanyUrl, size, point, style);
            }

            style = "2.5x2.5";
            size = 2.5f;

            // 図面作成日
            bool GetNowDate = true;
            // Today's date in "yyyy/MM/dd" form is always printed, since the flag below is fixed
            // to true.
            string writeDate = DateTime.Today.ToString("yyyy/MM/dd");
            if (GetNowDate)
            {
                int byteCount = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(writeDate); // バイト数
                // Width is estimated as half the text height per Shift_JIS byte, so full-width
                // characters count double. The date has 10 one-byte characters, so at size 2.5 and
                // scale 1 it is 12.5 wide and starts at -48 - 6.25 = -54.25, centred on -48.
                float textWidth = 0.5f * size * byteCount * this.m_Scale;
                PointF insertionPoint = new PointF(-48 * this.m_Scale - textWidth / 2, -86.5f * this.m_Scale);
                m_Drawing.AddText(layerName, writeDate, size, insertionPoint, style);
            };

            // 担当者(設計者)
            if (this.m_Rbf.Staff != string.Empty && this.m_Rbf.Staff.IndexOf("Admin") == -1)
            {
                // Staff names that contain "Admin" are skipped entirely. Other names are centred
                // on x -42.5 with the same byte-count width estimate.
                int byteCount = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(this.m_Rbf.Staff); // バイト数
                float textWidth = 0.5f * size * byteCount * this.m_Scale;
                PointF insertionPoint = new PointF(-42.5f * this.m_Scale - textWidth / 2, -94 * this.m_Scale);
                m_Drawing.AddText(layerName, this.m_Rbf.Staff, size, insertionPoint, style);
            }

            // 客先会社名
            if (this.m_Rbf.CustomerCompany != string.Empty)
            {
                // The customer line gets the " 様" honorific appended. The job title goes 4 units
                // below it at the same x.
                point = new PointF(-15 * this.m_Scale, -88 * this.m_Scale);
                m_Drawing.AddText(layerName, this.m_Rbf.CustomerCompany + " 様", size, point, style);
            }
            // 工事名
            if (this.m_Rbf.JobTitle != string.Empty)
            {
                point = new PointF(-15 * this.m_Scale, -92 * this.m_Scale);
                m_Drawing.AddText(layerName, this.m_Rbf.JobTitle, size, point, style);
            }
            // 名称
            if (this.m_DrawingTitle != string.Empty)
            {
                point = new PointF(55 * this.m_Scale, -90 * this.m_Scale);
                m_Drawing.AddText(layerName, this.m_DrawingTitle, size, point, style);
            }
            style = "3x3";
            size = 3;
            // 図面番号
            if (m_DrawingNumber != string.Empty) {
                // The drawing number uses 3-unit text centred on x 131. For example, a 6-byte
                // number at scale 1 is 9 wide and starts at 126.5.
                int byteCount = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(this.m_DrawingNumber); // バイト数
                float textWidth = 0.5f * size * byteCount * this.m_Scale;
                PointF insertionPoint = new PointF(131 * this.m_Scale - textWidth / 2, -90 * this.m_Scale);
                m_Drawing.AddText(layerName, this.m_DrawingNumber, size, insertionPoint, style);
            }

            style = "2.5x2.5";
            size = 2.5f;

            // The factory-tie note is added when any collected unit reported NoWeld. The bar notes
            // below are placed under it at 5-unit steps.
            if (this.m_NoWeld)
            {
                string text = "・「工」は工場結束を示す。";
                PointF location = new PointF(-130 * this.m_Scale, -65 * this.m_Scale);
                m_Drawing.AddText(layerName, text, size, location, style);
            };

            // スターラップの径がD10以外の場合の注記
            string stirrupNote = string.Empty;
            // Only the first unit's stirrups are checked. The first one with a Diameter other than
            // "D10" sets the note and ends the search, so at most one diameter is reported.
            if (m_TotalList.Count > 0)
            {
                UnitObject unit = m_TotalList[0];
                for (int i = 0; i < unit.Stirrup.Count; i++)
                {
                    LineObject line = unit.Stirrup[i];
                    if (line.Info.ContainsKey("Diameter"))
                    {
                        string diameter = line.Info["Diameter"].ToString();
                        // スターラップがD10以外の場合
                        if (diameter != "D10")
                        {
                            stirrupNote = "・ｽﾀｰﾗｯﾌﾟに" + diameter + "が使用されています。";
                            break;
                        }
                    }
                }
            }
            if (stirrupNote != string.Empty)
            {
                PointF location = new PointF(-130 * this.m_Scale, -70 * this.m_Scale);
                m_Drawing.AddText(layerName, stirrupNote, size, location, style);
            }

            // ベース筋の径がD10以外の場合の注記
            string baseBarNote = string.Empty;
            // The same check runs over the first unit's base bars. Its note goes 5 units below the
            // stirrup note's position whether or not a stirrup note was drawn.
            if (m_TotalList.Count > 0)
            {
                UnitObject unit = m_TotalList[0];
                for (int i = 0; i < unit.BaseBar.Count; i++)
                {
                    LineObject line = unit.BaseBar[i];
                    if (line.Info.ContainsKey("Diameter"))
                    {
                        string diameter = line.Info["Diameter"].ToString();
                        // ベース筋がD10以外の場合
                        if (diameter != "D10")
                        {
                            baseBarNote = "・ﾍﾞｰｽ筋に" + diameter + "が使用されています。";
                            break;
                        }
                    }
                }
            }
            if (baseBarNote != string.Empty)
            {
                PointF location = new PointF(-130 * this.m_Scale, -75 * this.m_Scale);
                m_Drawing.AddText(layerName, baseBarNote, size, location, style);
            }
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".DrawInfo)");
        }
    }

    // (複数邸) タイトル欄を作成する
    private void DrawInfo(PointF point)
    {
        try
        {
            // Returns without drawing anything when there is no Drawing, instead of failing on the
            // first AddText.
            if (this.m_Drawing == null) return;
            string layerName = DxfLayerEnum.BORDER.ToString();
            // Every position below is relative to point and scaled by m_Scale. For each item the
            // paper size picks a text style, a height and an offset. With a Paper value outside A1
            // to A4, the style, size and position left by the previous item are reused.
            string style = "5x5";
            int byteCount = 0;
            float size = 5, textWidth = 0;
            PointF insertionPoint = PointF.Empty;

            // 自社
            if (this.m_Rbf.CompanyName != string.Empty)
            {
                // The company block offsets shrink with the paper. For example, the name sits at
                // (-192, -256) on A1 and at (-96, -128) on A3, which is about half the A1 offset,
                // with text sizes from 5 down to 3.
                if (m_Paper == PaperEnum.A1)
                {
                    style = "5x5";
                    size = 5;
                    insertionPoint = new PointF(point.X - 192 * this.m_Scale, point.Y - 256 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A2)
                {
                    style = "4x4";
                    size = 4;
                    insertionPoint = new PointF(point.X - 135 * this.m_Scale, point.Y - 180 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A3)
                {
                    style = "3x3";
                    size = 3;
                    insertionPoint = new PointF(point.X - 96 * this.m_Scale, point.Y - 128 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A4)
                {
                    style = "3x3";
                    size = 3;
                    insertionPoint = new PointF(point.X - 140 * this.m_Scale, point.Y - 90 * this.m_Scale);
                }

                // Each of the company, address, phone and URL items is drawn only when its Rbf
                // string is not empty, and each item below sits 4 to 6 units lower than the one
                // before on A1.
                m_Drawing.AddText(layerName, this.m_Rbf.CompanyName, size, insertionPoint, style);
            }


            if (this.m_Rbf.CompanyAddress != string.Empty)
            {
                if (m_Paper == PaperEnum.A1)
                {
                    style = "4x4";
                    size = 4;
                    insertionPoint = new PointF(point.X - 188 * this.m_Scale, point.Y - 262 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A2)
                {
                    style = "3x3";
                    size = 3;
                    insertionPoint = new PointF(point.X - 133 * this.m_Scale, point.Y - 185 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A3)
                {
                    style = "2x2";
                    size = 2;
                    insertionPoint = new PointF(point.X - 94 * this.m_Scale, point.Y - 131 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A4)
                {
                    style = "2x2";
                    size = 2;
                    insertionPoint = new PointF(point.X - 138 * this.m_Scale, point.Y - 93 * this.m_Scale);
                }

                m_Drawing.AddText(layerName, this.m_Rbf.CompanyAddress, size, insertionPoint, style);
            }


            if (this.m_Rbf.CompanyPhone != string.Empty)
            {
                if (m_Paper == PaperEnum.A1)
                {
                    style = "4x4";
                    size = 4;
                    insertionPoint = new PointF(point.X - 188 * this.m_Scale, point.Y - 268 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A2)
                {
                    style = "3x3";
                    size = 3;
                    insertionPoint = new PointF(point.X - 133 * this.m_Scale, point.Y - 189 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A3)
                {
                    style = "2x2";
                    size = 2;
                    insertionPoint = new PointF(point.X - 94 * this.m_Scale, point.Y - 134 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A4)
                {
                    style = "2x2";
                    size = 2;
                    insertionPoint = new PointF(point.X - 138 * this.m_Scale, point.Y - 96 * this.m_Scale);
                }

                m_Drawing.AddText(layerName, this.m_Rbf.CompanyPhone, size, insertionPoint, style);
            }


            if (this.m_Rbf.CompanyUrl != string.Empty)
            {
                if (m_Paper == PaperEnum.A1)
                {
                    style = "4x4";
                    size = 4;
                    insertionPoint = new PointF(point.X - 188 * this.m_Scale, point.Y - 274 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A2)
                {
                    style = "3x3";
                    size = 3;
                    insertionPoint = new PointF(point.X - 133 * this.m_Scale, point.Y - 193 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A3)
                {
                    style = "2x2";
                    size = 2;
                    insertionPoint = new PointF(point.X - 94 * this.m_Scale, point.Y - 137 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A4)
                {
                    style = "2x2";
                    size = 2;
                    insertionPoint = new PointF(point.X - 138 * this.m_Scale, point.Y - 99 * this.m_Scale);
                }

                m_Drawing.AddText(layerName, this.m_Rbf.CompanyUrl, size, insertionPoint, style);
            }

            // 担当者
            if (this.m_Rbf.Staff != string.Empty)
            {
                // The byte count is taken once for the staff name. The branches then multiply it
                // by half their own text size to centre the name on a fixed x for each paper.
                byteCount = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(this.m_Rbf.Staff);
                if (m_Paper == PaperEnum.A1)
                {
                    style = "4x4";
                    size = 4;
                    textWidth = 0.5f * size * byteCount * this.m_Scale;
                    insertionPoint = new PointF(point.X + 33f * this.m_Scale - textWidth / 2, point.Y - 275.0f * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A2)
                {
                    style = "3.5x3.5";
                    size = 3.5f;
                    textWidth = 0.5f * size * byteCount * this.m_Scale;
                    insertionPoint = new PointF(point.X + 23.0f * this.m_Scale - textWidth / 2, point.Y - 194.5f * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A3)
                {
                    style = "2.5x2.5";
                    size = 2.5f;
                    textWidth = 0.5f * size * byteCount * this.m_Scale;
                    insertionPoint = new PointF(point.X + 16.5f * this.m_Scale - textWidth / 2, point.Y - 137.5f * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A4)
                {
                    style = "2.5x2.5";
                    size = 2.5f;
                    insertionPoint = new PointF(point.X - 45 * this.m_Scale - textWidth / 2, point.Y - 99 * this.m_Scale);
                }

                m_Drawing.AddText(layerName, this.m_Rbf.Staff, size, insertionPoint, style);
            }


            // The customer line gets the " 殿" honorific, with the branch name inserted before it
            // when one is set.
            if (this.m_Rbf.CustomerCompany != string.Empty)
            {
                if (m_Paper == PaperEnum.A1)
                {
                    style = "4x4";
                    size = 4;
                    insertionPoint = new PointF(point.X + 92 * this.m_Scale, point.Y - 262 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A2)
                {
                    style = "3.5x3.5";
                    size = 3.5f;
                    insertionPoint = new PointF(point.X + 65 * this.m_Scale, point.Y - 186 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A3)
                {
                    style = "3x3";
                    size = 3;
                    insertionPoint = new PointF(point.X + 46 * this.m_Scale, point.Y - 131 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A4)
                {
                    style = "3x3";
                    size = 3;
                    insertionPoint = new PointF(point.X - 11 * this.m_Scale, point.Y - 93 * this.m_Scale);
                }

                string cc = this.m_Rbf.CustomerCompany + " 殿";
                if (this.m_Rbf.CustomerBranch != string.Empty) cc = this.m_Rbf.CustomerCompany + " " + this.m_Rbf.CustomerBranch + " 殿";
                m_Drawing.AddText(layerName, cc, size, insertionPoint, style);
            }

            // 工事名
            bool drawJobTitle = true;
            // The job-title position is always set, because the flag is fixed to true. The text
            // chosen below is then drawn there with the style and size set here.
            if (drawJobTitle) {
                if (m_Paper == PaperEnum.A1)
                {
                    style = "4x4";
                    size = 4;
                    insertionPoint = new PointF(point.X + 92 * this.m_Scale, point.Y - 270 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A2)
                {
                    style = "3.5x3.5";
                    size = 3.5f;
                    insertionPoint = new PointF(point.X + 65 * this.m_Scale, point.Y - 194 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A3)
                {
                    style = "3x3";
                    size = 3;
                    insertionPoint = new PointF(point.X + 46 * this.m_Scale, point.Y - 135 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A4)
                {
                    style = "3x3";
                    size = 3;
                    insertionPoint = new PointF(point.X - 11 * this.m_Scale, point.Y - 97 * this.m_Scale);
                }
            };

            // DrawMultiProducts sets m_IsMulti before calling this method, so in that path the
            // fixed multi-plan label is printed. The other branch prefixes the job title with the
            // order number and two spaces when there is one.
            if (this.m_IsMulti)
            {
                m_Drawing.AddText(layerName, "複数邸リスト", size, insertionPoint, style);
            }
            else
            {
                if (this.m_Rbf.OrderNumber != string.Empty)
                    m_Drawing.AddText(layerName, this.m_Rbf.OrderNumber + @"  " + this.m_Rbf.JobTitle, size, insertionPoint, style);
                else
                    m_Drawing.AddText(layerName, this.m_Rbf.JobTitle, size, insertionPoint, style);
            }


            // The drawing title uses left-aligned positions per paper. The drawing number after it
            // is centred on a fixed x using the byte-count width.
            if (this.m_DrawingTitle != string.Empty)
            {
                if (m_Paper == PaperEnum.A1)
                {
                    style = "4x4";
                    size = 4;
                    insertionPoint = new PointF(point.X + 234 * this.m_Scale, point.Y - 267 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A2)
                {
                    style = "3.5x3.5";
                    size = 3.5f;
                    insertionPoint = new PointF(point.X + 165 * this.m_Scale, point.Y - 189 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A3)
                {
                    style = "3x3";
                    size = 3;
                    insertionPoint = new PointF(point.X + 117 * this.m_Scale, point.Y - 133.5f * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A4)
                {
                    style = "3x3";
                    size = 3;
                    insertionPoint = new PointF(point.X + 60 * this.m_Scale, point.Y - 94.50f * this.m_Scale);
                }

                m_Drawing.AddText(layerName, this.m_DrawingTitle, size, insertionPoint, style);
            }

                // 図面番号
                if (m_DrawingNumber != string.Empty)
                {
                    byteCount = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(this.m_DrawingNumber);
                    if (m_Paper == PaperEnum.A1)
                    {
                        style = "4x4";
                        size = 4;
                        textWidth = 0.5f * size * byteCount * this.m_Scale;
                        insertionPoint = new PointF(point.X + 385f * this.m_Scale - textWidth / 2, point.Y - 267 * this.m_Scale);
                    }
                    else if (m_Paper == PaperEnum.A2)
                    {
                        style = "3.5x3.5";
                        size = 3.5f;
                        textWidth = 0.5f * size * byteCount * this.m_Scale;
                        insertionPoint = new PointF(point.X + 272f * this.m_Scale - textWidth / 2, point.Y - 189 * this.m_Scale);
                    }
                    else if (m_Paper == PaperEnum.A3)
                    {
                        style = "3x3";
                        size = 3;
                        textWidth = 0.5f * size * byteCount * this.m_Scale;
                        insertionPoint = new PointF(point.X + 192.50f * this.m_Scale - textWidth / 2, point.Y - 133.5f * this.m_Scale);
                    }
                    else if (m_Paper == PaperEnum.A4)
                    {
                        style = "3x3";
                        size = 3;
                        insertionPoint = new PointF(point.X + 132f * this.m_Scale - textWidth / 2, point.Y - 94.50f * this.m_Scale);
                    }

                    m_Drawing.AddText(layerName, this.m_DrawingNumber, size, insertionPoint, style);
                }

            // スケール
            bool IsFixScale = true;
            if (IsFixScale)
            {
                // The scale is printed as "1/" followed by m_Scale. At scale 20 on A3 this gives
                // "1/20", 4 bytes at size 2.5, so the text is 0.5 * 2.5 * 4 * 20 = 100 wide and
                // starts at 33 * 20 - 50 = 610 from point.X.
                string str = "1/" + m_Scale.ToString();
                byteCount = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(str);
                if (m_Paper == PaperEnum.A1)
                {
                    style = "4x4";
                    size = 4;
                    textWidth = 0.5f * size * byteCount * this.m_Scale;
                    insertionPoint = new PointF(point.X + 66 * this.m_Scale - textWidth / 2, point.Y - 267 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A2)
                {
                    style = "3.5x3.5";
                    size = 3.5f;
                    textWidth = 0.5f * size * byteCount * this.m_Scale;
                    insertionPoint = new PointF(point.X + 46 * this.m_Scale - textWidth / 2, point.Y - 189 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A3)
                {
                    style = "2.5x2.5";
                    size = 2.5f;
                    textWidth = 0.5f * size * byteCount * this.m_Scale;
                    insertionPoint = new PointF(point.X + 33 * this.m_Scale - textWidth / 2, point.Y - 133.5f * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A4)
                {
                    style = "2.5x2.5";
                    size = 2.5f;
                    textWidth = 0.5f * size * byteCount * this.m_Scale;
                    insertionPoint = new PointF(point.X - 24 * this.m_Scale - textWidth / 2, point.Y - 94.50f * this.m_Scale);
                }

                m_Drawing.AddText(layerName, str, size, insertionPoint, style);
            }

            // 日付
            bool drawDate = true;
            if (drawDate)
            {
                // The date is printed on every multi-plan sheet because the flag is fixed to true,
                // and it is centred the same way as the scale text.
                string str = DateTime.Today.ToString("yyyy/MM/dd");
                byteCount = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(str);
                if (m_Paper == PaperEnum.A1)
                {
                    style = "4x4";
                    size = 4;
                    textWidth = 0.5f * size * byteCount * this.m_Scale;
                    insertionPoint = new PointF(point.X + 22 * this.m_Scale - textWidth / 2, point.Y - 260 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A2)
                {
                    style = "3.5x3.5";
                    size = 3.5f;
                    textWidth = 0.5f * size * byteCount * this.m_Scale;
                    insertionPoint = new PointF(point.X + 15 * this.m_Scale - textWidth / 2, point.Y - 184 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A3)
                {
                    style = "2.5x2.5";
                    size = 2.5f;
                    textWidth = 0.5f * size * byteCount * this.m_Scale;
                    insertionPoint = new PointF(point.X + 11f * this.m_Scale - textWidth / 2, point.Y - 130f * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A4)
                {
                    style = "2.5x2.5";
                    size = 2.5f;
                    textWidth = 0.5f * size * byteCount * this.m_Scale;
                    insertionPoint = new PointF(point.X - 46 * this.m_Scale - textWidth / 2, point.Y - 92 * this.m_Scale);
                }

                m_Drawing.AddText(layerName, str, size, insertionPoint, style);
            }
            // 注記
            bool IsFixText = true;
            if (IsFixText)
            {
                // Unlike every other item here, the note position ignores point. It is absolute,
                // scaled only by m_Scale, so moving point does not move the note.
                string text = "※鉄筋断面の×は工場結束を示す。";

                if (m_Paper == PaperEnum.A1)
                {
                    style = "4x4";
                    size = 4;
                    insertionPoint = new PointF(-396 * this.m_Scale, -244 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A2)
                {
                    style = "3.5x3.5";
                    size = 3.5f;
                    insertionPoint = new PointF(-284 * this.m_Scale, -166 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A3)
                {
                    style = "2.5x2.5";
                    size = 2.5f;
                    insertionPoint = new PointF(-198.0f * this.m_Scale, -122 * this.m_Scale);
                }
                else if (m_Paper == PaperEnum.A4)
                {
                    style = "2.5x2.5";
                    size = 2.5f;
                    insertionPoint = new PointF(-142 * this.m_Scale, -83 * this.m_Scale);
                }

                m_Drawing.AddText(layerName, text, size, insertionPoint, style);
            };
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".DrawInfo)");
        }
    }

    // 凡例を作成する
    private void DrawLegend()
    {
        try
        {
            // Draws a fixed legend: two horizontal bars, vertical bars spaced 10 units apart, and
            // the dimension letters naming each spacing. All bars are thin rectangles of thickness
            // 0.6 times the scale.
            string layerName = DxfLayerEnum.BAR.ToString();
            string penStyle = LineTypeEnum.Hidden.ToString();
            float height = 0.6f * this.m_Scale;
            // x1 and x2 are the bar ends, 90 units apart at scale 1. y1 is the base-bar row and y2
            // the stirrup row. The vertical bars run from 85 down to 62.6, so they pass both
            // horizontal rows.
            float x1 = -133 * this.m_Scale, x2 = -43 * this.m_Scale, y1 = 84 * this.m_Scale, y2 = 64 * this.m_Scale;
            float spaceX1 = -131 * this.m_Scale, spaceX2 = -45 * this.m_Scale - height, spaceY1 = 85 * this.m_Scale, spaceY2 = 62 * this.m_Scale + height;
            float spaceRemain = 10 * this.m_Scale;

            // ベース筋部分
            PointF location = new PointF(x1, y1);
            // Both horizontal bars share this size, 90 units long and one bar thickness high.
            SizeF size = new SizeF(x2 - x1, height);
            m_Drawing.AddRectangle(layerName, penStyle, location, size, RectangleDiagonalEnum.DiagonalNone);

            // スターラップ筋部分
            location = new PointF(x1, y2);
            m_Drawing.AddRectangle(layerName, penStyle, location, size, RectangleDiagonalEnum.DiagonalNone);

            // 左側縦部分
            location = new PointF(spaceX1, spaceY1);
            // Vertical bars are one thickness wide and span from spaceY1 down to spaceY2.
            size = new SizeF(height, spaceY1 - spaceY2);
            m_Drawing.AddRectangle(layerName, penStyle, location, size, RectangleDiagonalEnum.DiagonalNone);

            // 中間部分
            for (int i = 0; i < 9; i++)
            {
                // Nine bars start at the left position and step 10 units right. The first one
                // lands on the left bar already drawn, and the last sits at -51 when the scale is
                // 1.
                m_Drawing.AddRectangle(layerName, penStyle, location, size, RectangleDiagonalEnum.DiagonalNone);
                location = new PointF(location.X + spaceRemain, location.Y);
            }

            // 右側縦部分
            location = new PointF(spaceX2, spaceY1);
            // The right bar sits one thickness left of -45, so its right edge lines up at -45.
            m_Drawing.AddRectangle(layerName, penStyle, location, size, RectangleDiagonalEnum.DiagonalNone);

            // 寸法部分
            string dimLayer = DxfLayerEnum.DIMENSION.ToString();
            string style = "2.5x2.5";
            float textHeight = 2.5f;
            DimensionSideEnum side = DimensionSideEnum.Parallel;
            DimensionTextLocationEnum distance = DimensionTextLocationEnum.Above;

            // 左端
            float dimY = 65 * this.m_Scale;
            // The dimension chain measures to the bar centrelines, half a thickness in. At scale 1
            // the first segment "S" runs from -133 to -130.7.
            PointF dimStart = new PointF(x1, dimY);
            PointF dimEnd = new PointF(spaceX1 + height / 2, dimY);
            string dimText = "S";
            // Dimensions are drawn with offset 1 for the chain. The overall length below uses
            // offset 2, so it sits on a second row above the chain.
            m_Drawing.AddDimension(dimLayer, side, 1, dimStart, dimEnd, dimText, style, textHeight, distance);
            // 中間
            for (int i = 0; i < 8; i++)
            {
                // Each of the 8 pitch segments is 10 units long and starts where the previous one
                // ended. At scale 1 the chain reaches -50.7.
                dimStart = dimEnd;
                dimEnd = new PointF(dimStart.X + spaceRemain, dimStart.Y);
                // The first and last pitch are labelled "P" and the six between them carry the
                // ditto mark.
                if (i == 0 || i == 7)
                {
                    dimText = "P";
                }
                else
                {
                    dimText = "〃";
                }
                m_Drawing.AddDimension(dimLayer, side, 1, dimStart, dimEnd, dimText, style, textHeight, distance);
            }

            // 右端
            dimStart = dimEnd;
            // "R" runs from the last pitch to the right bar's centreline (-45.3 at scale 1). "E"
            // then runs to the bar end at x2 = -43.
            dimEnd = new PointF(spaceX2 + height / 2, dimStart.Y);
            dimText = "R";
            m_Drawing.AddDimension(dimLayer, side, 1, dimStart, dimEnd, dimText, style, textHeight, distance);

            // 左端から右端
            dimStart = dimEnd;
            dimEnd = new PointF(x2, dimStart.Y);
            dimText = "E";
            m_Drawing.AddDimension(dimLayer, side, 1, dimStart, dimEnd, dimText, style, textHeight, distance);
            // 上全体
            dimStart = new PointF(x1, dimY);
            dimEnd = new PointF(x2, dimY);
            dimText = "L";
            // The overall "L" spans x1 to x2, 90 units at scale 1, and equals the sum of S, the
            // pitches, R and E along the chain.
            m_Drawing.AddDimension(dimLayer, side, 2, dimStart, dimEnd, dimText, style, textHeight, distance);
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".DrawLegend)");
        }
    }

    // 断面図
    private void DrawSection()
    {
        try
        {
            // Only the first unit of the sorted list is drawn. It receives the angle and diameter
            // flags just before drawing, so later changes to those properties affect only later
            // calls.
            if (this.m_TotalList.Count > 0)
            {
                UnitObject unit = this.m_TotalList[0];
                unit.DrawAngle = this.m_DrawAngle;
                unit.DrawDiameter = this.m_DrawDiameter;
                unit.DrawSection();
            }
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".DrawSection)");
        }
    }

    // ユニット数量表を作る
    private void CreateQuantityTable()
    {
        // Defines ten columns for number, name, L, S, P, R, E, stirrup count, base-bar count and
        // quantity, then adds one row per sorted unit.
        DataColumn column = null;

        try
        {
            this.m_QuantityTable = new DataTable();
            column = new DataColumn("F_No", typeof(string)); // No
            column.Caption = "No";
            this.m_QuantityTable.Columns.Add(column);

            column = new DataColumn("F_Code", typeof(string)); // 製品名
            column.Caption = "製品名";
            this.m_QuantityTable.Columns.Add(column);

            column = new DataColumn("F_Length", typeof(float)); // L
            column.Caption = "L(mm)";
            this.m_QuantityTable.Columns.Add(column);

            column = new DataColumn("F_Start", typeof(float)); // s
            column.Caption = "S(mm)";
            this.m_QuantityTable.Columns.Add(column);

            column = new DataColumn("F_Pitch", typeof(float)); // p
            column.Caption = "P(mm)";
            this.m_QuantityTable.Columns.Add(column);

            column = new DataColumn("F_Remain", typeof(float)); // r
            column.Caption = "R(mm)";
            this.m_QuantityTable.Columns.Add(column);

            column = new DataColumn("F_End", typeof(float)); // e
            column.Caption = "E(mm)";
            this.m_QuantityTable.Columns.Add(column);

            column = new DataColumn("F_Stirrup", typeof(int)); // スターラップ数
            column.Caption = "STP数";
            this.m_QuantityTable.Columns.Add(column);

            column = new DataColumn("F_BaseBar", typeof(int));
            this.m_QuantityTable.Columns.Add(column);
            column.Caption = "ﾍﾞｰｽ数";      // ベース筋本数

            column = new DataColumn("F_Quantity", typeof(int)); // 数量
            column.Caption = "数量";
            this.m_QuantityTable.Columns.Add(column);

            // The total row gets only F_No and F_Quantity. Its other columns stay DBNull, which
            // readers of QuantityTable have to handle.
            int quantity = 0;
            for (int i = 0; i < this.m_TotalList.Count; i++)
            {
                UnitObject unit = this.m_TotalList[i];
                DataRow r = this.m_QuantityTable.NewRow();
                // Numbers start at 1 and follow the sorted order, so they match the row numbers
                // drawn by DrawQuantityTable.
                r["F_No"] = (i + 1).ToString();         // No
                r["F_Code"] = unit.Code;                // 製品名
                r["F_Length"] = unit.Length;            // L
                r["F_Start"] = unit.StartPosition;      // s
                r["F_Pitch"] = unit.Pitch;              // p
                r["F_Remain"] = unit.Remain;            // r
                r["F_End"] = unit.EndPosition;          // e
                r["F_Stirrup"] = unit.NofStirrups;      // スターラップ数
                r["F_BaseBar"] = unit.NofBaseBars;      // ベース筋本数
                r["F_Quantity"] = unit.Count;           // 数量
                this.m_QuantityTable.Rows.Add(r);

                quantity += unit.Count;
            }

            // No total row is added when no units were collected, so an empty result leaves the
            // table with columns only.
            if (quantity > 0)
            {
                DataRow r = this.m_QuantityTable.NewRow();
                r["F_No"] = "合計";                     // No
                r["F_Quantity"] = quantity;             // 数量
                this.m_QuantityTable.Rows.Add(r);
            }
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".CreateQuantityTable)");
        }
        finally
        {
            if (column != null) column.Dispose();
        }
    }

    // 数量表の書き込み処理
    private void DrawQuantityTable()
    {
        try
        {
            // The single-plan quantity table is drawn from the units directly, not from
            // m_QuantityTable. Its top rule is at y 90, its header row runs from 90 to 85, and
            // each data row is 5 units high.
            string layerName = DxfLayerEnum.BASE.ToString();
            string layerName2 = DxfLayerEnum.BASE.ToString();
            string penStyle = LineTypeEnum.Hidden.ToString();
            short penColor = 7;
            PointF startPoint, endPoint;

            // 上段の横線を引く
            startPoint = new PointF(00 * this.m_Scale, 90 * this.m_Scale);
            // The table spans x 0 to 138.5 at scale 1. The 00 prefix adds nothing, so the right
            // end is 138.5 times the scale.
            endPoint = new PointF(00 + 138.5f * this.m_Scale, 90 * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);
            startPoint = new PointF(00 * this.m_Scale, 85 * this.m_Scale);
            endPoint = new PointF(00 + 138.5f * this.m_Scale, 85 * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

            // 割り出しリスト
            string style2 = "2.5x2.5";
            float size2 = 2.5f;
            // The stirrup and base-bar lengths of the first unit go into the caption. A zero
            // length leaves that part out of the caption.
            float LengthRound = this.m_TotalList.Count > 0 ? this.m_TotalList[0].GetStirrupLength() : 0;
            float m_Length = this.m_TotalList.Count > 0 ? this.m_TotalList[0].GetBaseBarLength() : 0;
            string Diameter = string.Empty;
            // Diameters are taken from the first stirrup and the first base bar of the first unit,
            // and only when their Info holds a Diameter entry.
            if (this.m_TotalList.Count > 0 && this.m_TotalList[0].Stirrup.Count > 0)
            {
                if (this.m_TotalList[0].Stirrup[0].Info.Contains("Diameter"))
                    Diameter = this.m_TotalList[0].Stirrup[0].Info["Diameter"].ToString();
            }
            string m_Diameter = string.Empty;
            if (this.m_TotalList.Count > 0 && this.m_TotalList[0].BaseBar.Count > 0)
            {
                if (this.m_TotalList[0].BaseBar[0].Info.Contains("Diameter"))
                    m_Diameter = this.m_TotalList[0].BaseBar[0].Info["Diameter"].ToString();
            }

            // Four caption forms are possible: both lengths, only the stirrup length, only the
            // base-bar length, or the plain title. Each length is shown with its diameter in
            // parentheses when one was found, and rounded to whole millimetres by the "0" format.
            string tuDiameter = "ユニット数量表";
            if (LengthRound != 0 && m_Length != 0)
            {
                if (Diameter != string.Empty && m_Diameter != string.Empty)
                    tuDiameter = "ユニット数量表        ｽﾀｰﾗｯﾌﾟ長(" + Diameter + @") = " + LengthRound.ToString("0") + "  ﾍﾞｰｽ筋長(" + m_Diameter + @") = " + m_Length.ToString("0");
                else
                    tuDiameter = "ユニット数量表        ｽﾀｰﾗｯﾌﾟ長 = " + LengthRound.ToString("0") + "  ﾍﾞｰｽ筋長 = " + m_Length.ToString("0");
            }
            else if (LengthRound != 0)
            {
                if (Diameter != string.Empty)
                    tuDiameter = "ユニット数量表        ｽﾀｰﾗｯﾌﾟ長(" + Diameter + @") = " + LengthRound.ToString("0");
                else
                    tuDiameter = "ユニット数量表        ｽﾀｰﾗｯﾌﾟ長 = " + LengthRound.ToString("0");
            }
            else if (m_Length != 0)
            {
                if (m_Diameter != string.Empty)
                    tuDiameter = "ユニット数量表        ﾍﾞｰｽ筋長(" + m_Diameter + @") = " + m_Length.ToString("0");
                else
                    tuDiameter = "ユニット数量表        ﾍﾞｰｽ筋長 = " + m_Length.ToString("0");
            }

            // The caption sits just above the top rule, at y 91.
            PointF point = new PointF(0 * this.m_Scale, 91 * this.m_Scale);
            this.m_Drawing.AddText(layerName2, tuDiameter, size2, point, style2, 0.0f, penColor);

            // 見出し
            string txt = "No";
            // Each header is centred in its column by subtracting half its estimated width. For
            // example, "No" is 2 bytes, 2.5 wide at scale 1, so it starts at 5 - 1.25 = 3.75.
            float width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(5 * this.m_Scale - width / 2, 86 * this.m_Scale);
            this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

            txt = "製品名";
            width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(26.25f * this.m_Scale - width / 2, 86 * this.m_Scale);
            this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

            txt = "L";
            width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(48.5f * this.m_Scale - width / 2, 86 * this.m_Scale);
            this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

            txt = "S";
            width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(60.5f * this.m_Scale - width / 2, 86 * this.m_Scale);
            this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

            txt = "P";
            width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(72.5f * this.m_Scale - width / 2, 86 * this.m_Scale);
            this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

            txt = "R";
            width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(84.5f * this.m_Scale - width / 2, 86 * this.m_Scale);
            this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

            txt = "E";
            width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(96.5f * this.m_Scale - width / 2, 86 * this.m_Scale);
            this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

            txt = "STP数";
            width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(108.5f * this.m_Scale - width / 2, 86 * this.m_Scale);
            this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

            txt = "ﾍﾞｰｽ数";
            width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(120.5f * this.m_Scale - width / 2, 86 * this.m_Scale);
            this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

            txt = "数量";
            width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(132.5f * this.m_Scale - width / 2, 86 * this.m_Scale);
            this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

            // Height of the ruled area is the header plus 5 units per unit. With 3 units it is 20,
            // so the vertical rules run from 90 down to 70.
            float totalHeight = 5 + 5.0f * this.m_TotalList.Count;

            startPoint = new PointF(0.0f, 90.0f * this.m_Scale);
            endPoint = new PointF(0.0f, (90 - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

            startPoint = new PointF(10.0f * this.m_Scale, 90.0f * this.m_Scale);
            endPoint = new PointF(10.0f * this.m_Scale, (90.0f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

            startPoint = new PointF(42.5f * this.m_Scale, 90.0f * this.m_Scale);
            endPoint = new PointF(42.5f * this.m_Scale, (90.0f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

            startPoint = new PointF(54.5f * this.m_Scale, 90.0f * this.m_Scale);
            endPoint = new PointF(54.5f * this.m_Scale, (90.0f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

            startPoint = new PointF(66.5f * this.m_Scale, 90.0f * this.m_Scale);
            endPoint = new PointF(66.5f * this.m_Scale, (90.0f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

            startPoint = new PointF(78.5f * this.m_Scale, 90.0f * this.m_Scale);
            endPoint = new PointF(78.5f * this.m_Scale, (90.0f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

            startPoint = new PointF(90.5f * this.m_Scale, 90.0f * this.m_Scale);
            endPoint = new PointF(90.5f * this.m_Scale, (90.0f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

            startPoint = new PointF(102.5f * this.m_Scale, 90.0f * this.m_Scale);
            endPoint = new PointF(102.5f * this.m_Scale, (90.0f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

            // The last three rules (counts and quantity) extend 5 units further down to frame the
            // total row that is drawn under the final data row.
            startPoint = new PointF(114.5f * this.m_Scale, 90.0f * this.m_Scale);
            endPoint = new PointF(114.5f * this.m_Scale, (85.0f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

            startPoint = new PointF(126.5f * this.m_Scale, 90.0f * this.m_Scale);
            endPoint = new PointF(126.5f * this.m_Scale, (85.0f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

            startPoint = new PointF(138.5f * this.m_Scale, 90.0f * this.m_Scale);
            endPoint = new PointF(138.5f * this.m_Scale, (85.0f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

            // データ
            int quantity = 0;
            // Row i text sits at y 81 - 5i and its bottom rule at 80 - 5i. The first row therefore
            // sits just below the header rule at 85.
            float fz = 5.0f;
            for (int i = 0; i < this.m_TotalList.Count; i++)
            {
                UnitObject unit = this.m_TotalList[i];

                string m_No = (i + 1).ToString();
                string m_Code = unit.Code;
                string k_Length = unit.Length.ToString("0.0");
                string l_Start = unit.StartPosition.ToString("0.0");
                string m_Pitch = unit.Pitch.ToString("0.0");
                string r_Remain = unit.Remain.ToString("0.0");
                string e_End = unit.EndPosition.ToString("0.0");
                string d_Stirrup = unit.NofStirrups.ToString();
                string b_BaseBar = unit.NofBaseBars.ToString();
                string t_Totalweghit = unit.Weight.ToString("0.0");
                string q_Quantity = unit.Count.ToString();

                quantity += unit.Count;

                // 番号
                txt = m_No;
                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
                // Numbers are right-aligned on x 6.5 by subtracting the full estimated width,
                // while the product name is left-aligned at 11.5.
                point = new PointF(6.5f * this.m_Scale - width, (81.0f - fz * i) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

                // 製品名
                txt = m_Code;
                // Numeric columns use one decimal place and are right-aligned on a fixed x inside
                // each column. Values wider than their column are not shrunk.
                point = new PointF(11.5f * this.m_Scale, (81.0f - fz * i) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

                // L部分
                txt = k_Length;
                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
                point = new PointF(53 * this.m_Scale - width, (81.0f - fz * i) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

                // S部分
                txt = l_Start;
                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
                point = new PointF(63.5f * this.m_Scale - width, (81.0f - fz * i) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

                // P部分
                txt = m_Pitch;
                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
                point = new PointF(76.25f * this.m_Scale - width, (81.0f - fz * i) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

                // R部分
                txt = r_Remain;
                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
                point = new PointF(88.25f * this.m_Scale - width, (81.0f - fz * i) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

                // E部分
                txt = e_End;
                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
                point = new PointF(99.5f * this.m_Scale - width, (81.0f - fz * i) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

                // スターラップ部分
                if (d_Stirrup != "0")
                {
                    // Zero stirrup or base-bar counts leave the cell empty instead of printing 0.
                    txt = d_Stirrup;
                    width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
                    point = new PointF(110f * this.m_Scale - width, (81.0f - fz * i) * this.m_Scale);
                    this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);
                }

                // ベース筋部分
                if (b_BaseBar != "0")
                {
                    txt = b_BaseBar;
                    width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
                    point = new PointF(122.0f * this.m_Scale - width, (81.0f - fz * i) * this.m_Scale);
                    this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);
                }

                // 数量
                txt = q_Quantity;
                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
                point = new PointF(133.25f * this.m_Scale - width, (81.0f - fz * i) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

                // Each data row closes with a rule across the full width, so the last row's rule
                // is the table's bottom edge except for the total cell.
                startPoint = new PointF(0.0f, (80.0f - fz * i) * this.m_Scale);
                endPoint = new PointF(138.5f * this.m_Scale, (80.0f - fz * i) * this.m_Scale);
                this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

                // 下の表 
                if (i == this.m_TotalList.Count - 1)
                {
                    // After the final row, a short rule closes the total row under the last three
                    // columns. The total row holds the label and the sum of unit Counts, which
                    // equals the number of matched lines across all plans.
                    startPoint = new PointF(114.5f * this.m_Scale, (80.0f - fz * (i + 1)) * this.m_Scale);
                    endPoint = new PointF(138.5f * this.m_Scale, (80.0f - fz * (i + 1)) * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);
                    txt = "合計";
                    width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
                    point = new PointF(120.5f * this.m_Scale - width / 2, (81.0f - fz * (i + 1)) * this.m_Scale);
                    this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

                    txt = quantity.ToString();
                    width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
                    point = new PointF(133.25f * this.m_Scale - width, (81.0f - fz * (i + 1)) * this.m_Scale);
                    this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);
                }
            }
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".DrawQuantityTable)");
        }
    }

    // 切断リスト
    private void DrawCuttingTable()
    {
        try
        {
            // Lists the cut table in blocks 46.75 units apart. Long parts (type 1) come first, 15
            // rows per block, and short parts (type 2) follow in the next block. Rows are sorted
            // by length and then bar label, both descending.
            string layerName = DxfLayerEnum.INTEGRATED.ToString();
            string layerName2 = DxfLayerEnum.INTEGRATED.ToString();
            string penStyle = LineTypeEnum.Hidden.ToString();
            short penColor = 7;
            PointF startPoint, endPoint;

            string style2 = "2.5x2.5";
            float size2 = 2.5f;

            // 長部材
            string txt = "切断リスト(長部材)";
            PointF point = new PointF(0 * this.m_Scale, 3.5f * this.m_Scale);
            this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);

            string filter = "F_Type = 1";
            string sort = "F_Length DESC, F_Parts DESC";
            // Only current rows are read, and the sort is done by Select, not by the table's row
            // order.
            DataRow[] rows = this.m_CutTable.Select(filter, sort, DataViewRowState.CurrentRows);
            string work = string.Empty;
            float width = 0;
            int cd = 0;
            int page2 = 0;
            for (int i = 0; i < rows.Length; i++)
            {
                // page2 is the block index for row i. With 20 long rows, rows 0 to 14 go in block
                // 0 at x 0 and rows 15 to 19 in block 1 at x 46.75.
                page2 = i / 15;
                // cd is the row within the current block. Each time it returns to zero, a new
                // block frame and header are drawn.
                if (cd == 0)
                {
                    startPoint = new PointF((0 + 46.75f * page2) * this.m_Scale, 2.5f * this.m_Scale);
                    endPoint = new PointF((45 + 46.75f * page2) * this.m_Scale, 2.5f * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

                    startPoint = new PointF((0 + 46.75f * page2) * this.m_Scale, -2.5f * this.m_Scale);
                    endPoint = new PointF((45 + 46.75f * page2) * this.m_Scale, -2.5f * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

                    // The frame height covers the header and the rows left in this block, capped
                    // at 80, which is 15 rows. For 20 rows, block 0 gets min(105, 80) = 80 and
                    // block 1 gets 5 + 5 * 5 = 30.
                    float high = 5 + 5.0f * (rows.Length - 15 * page2);
                    if (high > 80) high = 80;
                    startPoint = new PointF((0 + 46.75f * page2) * this.m_Scale, 2.5f * this.m_Scale);
                    endPoint = new PointF((0 + 46.75f * page2) * this.m_Scale, (2.5f - high) * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);
                    startPoint = new PointF((15 + 46.75f * page2) * this.m_Scale, 2.5f * this.m_Scale);
                    endPoint = new PointF((15 + 46.75f * page2) * this.m_Scale, (2.5f - high) * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);
                    startPoint = new PointF((30 + 46.75f * page2) * this.m_Scale, 2.5f * this.m_Scale);
                    endPoint = new PointF((30 + 46.75f * page2) * this.m_Scale, (2.5f - high) * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);
                    startPoint = new PointF((45 + 46.75f * page2) * this.m_Scale, 2.5f * this.m_Scale);
                    endPoint = new PointF((45 + 46.75f * page2) * this.m_Scale, (2.5f - high) * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

                    // Header cells for part, length and quantity are centred on the three 15-unit
                    // columns of the block.
                    work = "部材";
                    width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(work);
                    point = new PointF((7.5f + 46.75f * page2) * this.m_Scale - width / 2, -1.5f * this.m_Scale);
                    this.m_Drawing.AddText(layerName2, work, size2, point, style2, 0.0f, penColor);
                    work = "長さ";
                    width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(work);
                    point = new PointF((22.50f + 46.75f * page2) * this.m_Scale - width / 2, -1.5f * this.m_Scale);
                    this.m_Drawing.AddText(layerName2, work, size2, point, style2, 0.0f, penColor);
                    work = "数量";
                    width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(work);
                    point = new PointF((37.5f + 46.75f * page2) * this.m_Scale - width / 2, -1.5f * this.m_Scale);
                    this.m_Drawing.AddText(layerName2, work, size2, point, style2, 0.0f, penColor);
                }

                // Length is the rounded value stored by the constructor, printed with one decimal,
                // so 1234 appears as 1234.0. Quantity is the summed F_Quantity across all plans.
                string parts = rows[i]["F_Parts"].ToString();
                string length = Convert.ToSingle(rows[i]["F_Length"]).ToString("0.0");
                string quantity = Convert.ToInt32(rows[i]["F_Quantity"]).ToString();

                // The bar label is centred in the first column. Length and quantity are
                // right-aligned on x 27 and 39 inside their columns.
                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(parts);
                point = new PointF((7.5f + 46.75f * page2) * this.m_Scale - width / 2, (-6.5f - 5 * cd) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, parts, size2, point, style2, 0.0f, penColor);
                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(length);
                point = new PointF((27 + 46.75f * page2) * this.m_Scale - width, (-6.5f - 5 * cd) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, length, size2, point, style2, 0.0f, penColor);
                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(quantity);
                point = new PointF((39 + 46.75f * page2) * this.m_Scale - width, (-6.5f - 5 * cd) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, quantity, size2, point, style2, 0.0f, penColor);

                // Each row ends with a rule 1 unit below its text baseline at -6.5 - 5cd. The
                // row's upper edge is the header rule at -2.5 or the previous row's rule.
                startPoint = new PointF((0 + 46.75f * page2) * this.m_Scale, (-7.50f - 5 * cd) * this.m_Scale);
                endPoint = new PointF((45 + 46.75f * page2) * this.m_Scale, (-7.50f - 5 * cd) * this.m_Scale);
                this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);
                cd++;
                // Resetting at 15 starts the next block at its top. page2 moves on by itself
                // because it is computed from i.
                if (cd % 15 == 0) cd = 0;
            }

            // 短部材
            cd = 0;
            // The short-part list starts one block to the right of the last long-part block. With
            // no long parts this is block 1, leaving block 0 empty.
            page2++;
            filter = "F_Type = 2";
            sort = "F_Length DESC, F_Parts DESC";
            rows = this.m_CutTable.Select(filter, sort, DataViewRowState.CurrentRows);
            // The short-part caption is drawn only when there are short rows. The loop below
            // simply does nothing when there are none.
            if (rows.Length != 0)
            {
                txt = "切断リスト(短部材)";
                point = new PointF((0 + 46.75f * page2) * this.m_Scale, 3.5f * this.m_Scale);
                this.m_Drawing.AddText(layerName2, txt, size2, point, style2, 0.0f, penColor);
            }
            for (int i = 0; i < rows.Length; i++)
            {
                if (cd == 0)
                {
                    startPoint = new PointF((0 + 46.75f * page2) * this.m_Scale, 2.5f * this.m_Scale);
                    endPoint = new PointF((45 + 46.75f * page2) * this.m_Scale, 2.5f * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

                    startPoint = new PointF((0 + 46.75f * page2) * this.m_Scale, -2.5f * this.m_Scale);
                    endPoint = new PointF((45 + 46.75f * page2) * this.m_Scale, -2.5f * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

                    // The short-part list is never split into blocks. cd keeps counting and the
                    // frame height grows with all its rows.
                    float high = 5 + 5.0f * rows.Length;
                    startPoint = new PointF((0 + 46.75f * page2) * this.m_Scale, 2.5f * this.m_Scale);
                    endPoint = new PointF((0 + 46.75f * page2) * this.m_Scale, (2.5f - high) * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);
                    startPoint = new PointF((15 + 46.75f * page2) * this.m_Scale, 2.5f * this.m_Scale);
                    endPoint = new PointF((15 + 46.75f * page2) * this.m_Scale, (2.5f - high) * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);
                    startPoint = new PointF((30 + 46.75f * page2) * this.m_Scale, 2.5f * this.m_Scale);
                    endPoint = new PointF((30 + 46.75f * page2) * this.m_Scale, (2.5f - high) * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);
                    startPoint = new PointF((45 + 46.75f * page2) * this.m_Scale, 2.5f * this.m_Scale);
                    endPoint = new PointF((45 + 46.75f * page2) * this.m_Scale, (2.5f - high) * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);

                    work = "部材";
                    width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(work);
                    point = new PointF((7.5f + 46.75f * page2) * this.m_Scale - width / 2, -1.5f * this.m_Scale);
                    this.m_Drawing.AddText(layerName2, work, size2, point, style2, 0.0f, penColor);
                    work = "長さ";
                    width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(work);
                    point = new PointF((22.50f + 46.75f * page2) * this.m_Scale - width / 2, -1.5f * this.m_Scale);
                    this.m_Drawing.AddText(layerName2, work, size2, point, style2, 0.0f, penColor);
                    work = "数量";
                    width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(work);
                    point = new PointF((37.5f + 46.75f * page2) * this.m_Scale - width / 2, -1.5f * this.m_Scale);
                    this.m_Drawing.AddText(layerName2, work, size2, point, style2, 0.0f, penColor);
                }

                string parts = rows[i]["F_Parts"].ToString();
                string length = Convert.ToSingle(rows[i]["F_Length"]).ToString("0.0");
                string quantity = Convert.ToInt32(rows[i]["F_Quantity"]).ToString();

                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(parts);
                point = new PointF((7.5f + 46.75f * page2) * this.m_Scale - width / 2, (-6.5f - 5 * cd) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, parts, size2, point, style2, 0.0f, penColor);
                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(length);
                point = new PointF((27 + 46.75f * page2) * this.m_Scale - width, (-6.5f - 5 * cd) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, length, size2, point, style2, 0.0f, penColor);
                width = 0.5f * size2 * this.m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(quantity);
                point = new PointF((39 + 46.75f * page2) * this.m_Scale - width, (-6.5f - 5 * cd) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, quantity, size2, point, style2, 0.0f, penColor);

                startPoint = new PointF((0 + 46.75f * page2) * this.m_Scale, (-7.50f - 5 * cd) * this.m_Scale);
                endPoint = new PointF((45 + 46.75f * page2) * this.m_Scale, (-7.50f - 5 * cd) * this.m_Scale);
                this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint, penColor);
                cd++;
            }
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".DrawCuttingTable)");
        }
    }

    // 曲げ前の図
    private void DrawBeforeBending()
    {
        try
        {
            // Only the first sorted unit's bending drawing is produced, matching the section drawn
            // by DrawSection.
            if (this.m_TotalList.Count > 0)
            {
                UnitObject unit = this.m_TotalList[0];
                unit.DrawBeforeBending();
            }
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".DrawSection)");
        }
    }

    // UV図
    private void DrawFrontView()
    {
        try
        {
            if (this.m_TotalList.Count > 0)
            {
                UnitObject unit = this.m_TotalList[0];
                // The view offset depends on the scale: 2500 by default, 2000 at exactly 15 and
                // 1500 at exactly 10. The comparison is exact float equality, so a scale such as
                // 15.5 gets 2500.
                float dx = 2500.0f;
                if (this.m_Scale == 15.0f) dx = 2000.0f;
                else if (this.m_Scale == 10.0f) dx = 1500.0f;
                unit.DrawFrontView(dx);
            }
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".DrawFrontView)");
        }

    }

    // 見上げ
    private void DrawTopView()
    {
        try
        {
            if (this.m_TotalList.Count > 0)
            {
                UnitObject unit = this.m_TotalList[0];
                // Uses the same offset choice as DrawFrontView, so both views move together when
                // the scale changes.
                float dx = 2500.0f;
                if (this.m_Scale == 15.0f) dx = 2000.0f;
                else if (this.m_Scale == 10.0f) dx = 1500.0f;
                unit.DrawTopView(dx);
            }
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".DrawTopView)");
        }
    }

    // 複数邸の数量表を作る
    private void DrawMultiQuantityTable()
    {
        try
        {
            // Lines go on the BORDER layer and text on the TEXT layer. Text uses the configured
            // height and style instead of the fixed sizes of the single-plan table.
            string layerName = DxfLayerEnum.BORDER.ToString();
            string layerName2 = DxfLayerEnum.TEXT.ToString();
            string penStyle = LineTypeEnum.Hidden.ToString();
            // One quantity column is drawn per loaded plan, each 15 units wide, starting at x -34.
            // A total column follows them, so with 3 plans the right edge is at -34 + 15 * 4 = 26.
            int count = this.m_Dp.Length;
            PointF startPoint, endPoint;

            // 調書の横線を引く
            startPoint = new PointF(-180 * this.m_Scale, 128.5f * this.m_Scale);
            // Top rule at 128.5 and header bottom at 116.5. The 12-unit header holds two text
            // lines for the plan columns.
            endPoint = new PointF((-34 + 15 * (count + 1)) * this.m_Scale, 128.5f * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);
            startPoint = new PointF(-180 * this.m_Scale, 116.5f * this.m_Scale);
            endPoint = new PointF((-34 + 15 * (count + 1)) * this.m_Scale, 116.5f * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            // This mid-header rule spans only the plan columns. It splits each plan header into
            // job title above and order number below, while the total header stays one cell.
            startPoint = new PointF(-34 * this.m_Scale, 122.5f * this.m_Scale);
            endPoint = new PointF((-34 + 15 * count) * this.m_Scale, 122.5f * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            // 数量表
            float height = this.m_TotalList.Count > 0 ? this.m_TotalList[0].GetStirrupLength() : 0;
            // The caption follows the same rule as the single-plan table, using the first unit's
            // bar lengths but without diameters.
            float height2 = this.m_TotalList.Count > 0 ? this.m_TotalList[0].GetBaseBarLength() : 0;
            string totalRound = "邸別ユニット数量表";
            if (height != 0 && height2 != 0) totalRound = "邸別ユニット数量表     ｽﾀｰﾗｯﾌﾟ長 = " + height.ToString("0") + "  ﾍﾞｰｽ筋長 = " + height2.ToString("0");
            else if (height != 0) totalRound = "邸別ユニット数量表     ｽﾀｰﾗｯﾌﾟ長 = " + height.ToString("0");
            else if (height2 != 0) totalRound = "邸別ユニット数量表     ﾍﾞｰｽ筋長 = " + height2.ToString("0");
            PointF point = new PointF(-178 * this.m_Scale, 130 * this.m_Scale);
            m_Drawing.AddText(layerName2, totalRound, this.m_TextHeight, point, this.m_TextStyle, 0f);

            // Widths here use text height times scale, because m_TextHeight is in unscaled units
            // and is passed to AddText unchanged.
            float size = m_TextHeight * m_Scale;
            string txt = "名  称";
            float width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(-160 * this.m_Scale - width / 2, 121 * this.m_Scale);
            m_Drawing.AddText(layerName2, txt, this.m_TextHeight, point, this.m_TextStyle, 0f);
            txt = "L(mm)";
            width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(-132.5f * this.m_Scale - width / 2, 121 * this.m_Scale);
            m_Drawing.AddText(layerName2, txt, this.m_TextHeight, point, this.m_TextStyle, 0f);
            txt = "s(mm)";
            width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(-117.5f * this.m_Scale - width / 2, 121 * this.m_Scale);
            m_Drawing.AddText(layerName2, txt, this.m_TextHeight, point, this.m_TextStyle, 0f);
            txt = "p(mm)";
            width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(-102.5f * this.m_Scale - width / 2, 121 * this.m_Scale);
            m_Drawing.AddText(layerName2, txt, this.m_TextHeight, point, this.m_TextStyle, 0f);
            txt = "r(mm)";
            width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(-87.5f * this.m_Scale - width / 2, 121 * this.m_Scale);
            m_Drawing.AddText(layerName2, txt, this.m_TextHeight, point, this.m_TextStyle, 0f);
            txt = "e(mm)";
            width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(-72.5f * this.m_Scale - width / 2, 121 * this.m_Scale);
            m_Drawing.AddText(layerName2, txt, this.m_TextHeight, point, this.m_TextStyle, 0f);
            txt = "ｽﾀｰﾗｯﾌﾟ";
            width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            // The stirrup and base-bar headers take two lines each, at y 123 and 119, inside the
            // 12-unit header.
            point = new PointF(-57.5f * this.m_Scale - width / 2, 123 * this.m_Scale);
            m_Drawing.AddText(layerName2, txt, this.m_TextHeight, point, this.m_TextStyle, 0f);
            txt = "本  数";
            width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(-57.5f * this.m_Scale - width / 2, 119 * this.m_Scale);
            m_Drawing.AddText(layerName2, txt, this.m_TextHeight, point, this.m_TextStyle, 0f);
            txt = "ﾍﾞｰｽ筋";
            width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(-42.5f * this.m_Scale - width / 2, 123 * this.m_Scale);
            m_Drawing.AddText(layerName2, txt, this.m_TextHeight, point, this.m_TextStyle, 0f);
            txt = "本  数";
            width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(-42.5f * this.m_Scale - width / 2, 119 * this.m_Scale);
            m_Drawing.AddText(layerName2, txt, this.m_TextHeight, point, this.m_TextStyle, 0f);

            // Plan j's header is centred at -26.5 + 15j, the middle of its 15-unit column.
            for (int i = 0; i < count; i++)
            {
                string jobTitle = this.m_JobTitle[i] ?? string.Empty;
                // Job titles longer than four characters are cut to their first four, so they fit
                // the narrow column. Order numbers are printed whole.
                if (jobTitle.Length > 4) jobTitle = jobTitle.Substring(0, 4);
                width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(jobTitle);
                point = new PointF((-26.5f + 15 * i) * this.m_Scale - width / 2, 124 * this.m_Scale);
                m_Drawing.AddText(layerName2, jobTitle, this.m_TextHeight, point, this.m_TextStyle, 0f);
                width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(this.m_OrderNumber[i] ?? string.Empty);
                point = new PointF((-26.5f + 15 * i) * this.m_Scale - width / 2, 118 * this.m_Scale);
                m_Drawing.AddText(layerName2, this.m_OrderNumber[i] ?? string.Empty, this.m_TextHeight, point, this.m_TextStyle, 0f);
            }

            // The total header is centred in the column after the last plan, at -26.5 + 15 *
            // count.
            width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount("合  計");
            point = new PointF((-26.5f + 15 * count) * this.m_Scale - width / 2, 121 * this.m_Scale);
            m_Drawing.AddText(layerName2, "合  計", this.m_TextHeight, point, this.m_TextStyle, 0f);

            // Header plus 6 units per unit row. With 2 units the vertical rules run from 128.5
            // down to 104.5.
            float totalHeight = 12 + 6.0f * this.m_TotalList.Count;

            startPoint = new PointF(-180 * this.m_Scale, 128.5f * this.m_Scale);
            endPoint = new PointF(-180 * this.m_Scale, (128.5f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            startPoint = new PointF(-140 * this.m_Scale, 128.5f * this.m_Scale);
            endPoint = new PointF(-140 * this.m_Scale, (128.5f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            startPoint = new PointF(-125 * this.m_Scale, 128.5f * this.m_Scale);
            endPoint = new PointF(-125 * this.m_Scale, (128.5f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            startPoint = new PointF(-110 * this.m_Scale, 128.5f * this.m_Scale);
            endPoint = new PointF(-110 * this.m_Scale, (128.5f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            startPoint = new PointF(-95 * this.m_Scale, 128.5f * this.m_Scale);
            endPoint = new PointF(-95 * this.m_Scale, (128.5f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            startPoint = new PointF(-80 * this.m_Scale, 128.5f * this.m_Scale);
            endPoint = new PointF(-80 * this.m_Scale, (128.5f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            startPoint = new PointF(-65 * this.m_Scale, 128.5f * this.m_Scale);
            endPoint = new PointF(-65 * this.m_Scale, (128.5f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            startPoint = new PointF(-50 * this.m_Scale, 128.5f * this.m_Scale);
            endPoint = new PointF(-50 * this.m_Scale, (128.5f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            startPoint = new PointF(-35 * this.m_Scale, 128.5f * this.m_Scale);
            endPoint = new PointF(-35 * this.m_Scale, (128.5f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            // A second rule 1 unit right of -35 forms a double line between the unit data columns
            // and the per-plan columns.
            startPoint = new PointF(-34 * this.m_Scale, 128.5f * this.m_Scale);
            endPoint = new PointF(-34 * this.m_Scale, (128.5f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            // The rule at -19 + 15i closes plan column i on the right, and the rule drawn after
            // the loop closes the total column.
            for (int i = 0; i < count; i++)
            {
                startPoint = new PointF((-19 + 15 * i) * this.m_Scale, 128.5f * this.m_Scale);
                endPoint = new PointF((-19 + 15 * i) * this.m_Scale, (128.5f - totalHeight) * this.m_Scale);
                this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);
            }

            startPoint = new PointF((-19 + 15 * count) * this.m_Scale, 128.5f * this.m_Scale);
            endPoint = new PointF((-19 + 15 * count) * this.m_Scale, (128.5f - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            // データ
            for (int i = 0; i < this.m_TotalList.Count; i++)
            {
                UnitObject unit = this.m_TotalList[i];

                string m_Code = unit.Code;
                float k_Length = unit.Length;
                float l_Start = unit.StartPosition;
                float m_Pitch = unit.Pitch;
                float r_Remain = unit.Remain;
                float e_End = unit.EndPosition;
                int d_Stirrup = unit.NofStirrups;
                int b_Basebar = unit.NofBaseBars;
                // Sums the occurrences over all plans. Each occurrence adds one list entry and one
                // Count step, so this equals the unit's Count.
                int totalweghit = GetTotalCount(m_Code);

                // 製品名
                width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(m_Code);
                // Rows are 6 units apart. Text sits at y 112 - 6i and the row rule at 110.5 - 6i,
                // which puts the first row just below the header edge at 116.5.
                point = new PointF(-178 * this.m_Scale, (112 - 6.0f * i) * this.m_Scale);
                m_Drawing.AddText(layerName2, m_Code, this.m_TextHeight, point, this.m_TextStyle, 0f);
                width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(k_Length.ToString("0.0"));
                // Numbers are right-aligned 3 units inside the right edge of each column. For
                // example, L ends at -128 within the -140 to -125 column.
                point = new PointF(-128 * this.m_Scale - width, (112 - 6.0f * i) * this.m_Scale);
                m_Drawing.AddText(layerName2, k_Length.ToString("0.0"), this.m_TextHeight, point, this.m_TextStyle, 0f);
                width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(l_Start.ToString("0.0"));
                point = new PointF(-113 * this.m_Scale - width, (112 - 6.0f * i) * this.m_Scale);
                m_Drawing.AddText(layerName2, l_Start.ToString("0.0"), this.m_TextHeight, point, this.m_TextStyle, 0f);
                width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(m_Pitch.ToString("0.0"));
                point = new PointF(-98 * this.m_Scale - width, (112 - 6.0f * i) * this.m_Scale);
                m_Drawing.AddText(layerName2, m_Pitch.ToString("0.0"), this.m_TextHeight, point, this.m_TextStyle, 0f);
                width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(r_Remain.ToString("0.0"));
                point = new PointF(-83 * this.m_Scale - width, (112 - 6.0f * i) * this.m_Scale);
                m_Drawing.AddText(layerName2, r_Remain.ToString("0.0"), this.m_TextHeight, point, this.m_TextStyle, 0f);
                width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(e_End.ToString("0.0"));
                point = new PointF(-68 * this.m_Scale - width, (112 - 6.0f * i) * this.m_Scale);
                m_Drawing.AddText(layerName2, e_End.ToString("0.0"), this.m_TextHeight, point, this.m_TextStyle, 0f);
                width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(d_Stirrup.ToString("0"));
                point = new PointF(-53 * this.m_Scale - width, (112 - 6.0f * i) * this.m_Scale);
                m_Drawing.AddText(layerName2, d_Stirrup.ToString("0"), this.m_TextHeight, point, this.m_TextStyle, 0f);
                width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(b_Basebar.ToString("0"));
                point = new PointF(-38 * this.m_Scale - width, (112 - 6.0f * i) * this.m_Scale);
                m_Drawing.AddText(layerName2, b_Basebar.ToString("0"), this.m_TextHeight, point, this.m_TextStyle, 0f);

                for (int j = 0; j < count; j++)
                {
                    // Counts this unit's occurrences in plan j. A plan where the unit never
                    // appears shows 0 instead of an empty cell.
                    int c = GetUnitCount(j, m_Code);
                    width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(c.ToString("0"));
                    point = new PointF((-24 + 15 * j) * this.m_Scale - width, (112 - 6.0f * i) * this.m_Scale);
                    m_Drawing.AddText(layerName2, c.ToString("0"), this.m_TextHeight, point, this.m_TextStyle, 0f);
                }

                width = 0.5f * size * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(totalweghit.ToString("0"));
                point = new PointF((-24 + 15 * count) * this.m_Scale - width, (112 - 6.0f * i) * this.m_Scale);
                m_Drawing.AddText(layerName2, totalweghit.ToString("0"), this.m_TextHeight, point, this.m_TextStyle, 0f);

                // Each row rule runs across the full width, including the total column.
                startPoint = new PointF(-180 * this.m_Scale, (110.5f - 6.0f * i) * this.m_Scale);
                endPoint = new PointF((-34 + 15 * (count + 1)) * this.m_Scale, (110.5f - 6.0f * i) * this.m_Scale);
                this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);
            }
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".DrawMultiQuantityTable)");
        }
    }

    // 切断リスト
    private void DrawMultiCutTable()
    {
        try
        {
            // The per-plan cut table is drawn below the quantity table and lists every cut row
            // with its per-plan quantities and total. Its columns line up with the right-hand part
            // of the quantity table above.
            string layerName = DxfLayerEnum.BORDER.ToString();
            string layerName2 = DxfLayerEnum.TEXT.ToString();
            string penStyle = LineTypeEnum.Hidden.ToString();
            // The plan count comes from the loaded panels, and the unit count fixes how far down
            // this table starts.
            int count = this.m_Dp.Length;
            int totalCount = this.m_TotalList.Count;
            // The quantity table ends at 116.5 - 6n. This table starts 10 units lower, so with 4
            // units the quantity table ends at 92.5 and this one starts at 82.5.
            float MarginTop = 116.5f - 6.0f * totalCount - 10.0f;
            PointF startPoint, endPoint;

            // 調書の横線を引く
            startPoint = new PointF(-65 * this.m_Scale, MarginTop * this.m_Scale);
            // The table begins at x -65, so the part and length columns sit under the quantity
            // table's stirrup and base-bar columns.
            endPoint = new PointF((-34 + 15 * (count + 1)) * this.m_Scale, MarginTop * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);
            startPoint = new PointF(-65 * this.m_Scale, (MarginTop - 12) * this.m_Scale);
            endPoint = new PointF((-34 + 15 * (count + 1)) * this.m_Scale, (MarginTop - 12) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);
            // As in the quantity table, the mid-header rule splits only the plan columns into
            // title and order-number halves.
            startPoint = new PointF(-34 * this.m_Scale, (MarginTop - 6) * this.m_Scale);
            endPoint = new PointF((-34 + 15 * count) * this.m_Scale, (MarginTop - 6) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            // 切断リスト
            PointF point = new PointF(-63 * this.m_Scale, (MarginTop + 1.5f) * this.m_Scale);
            this.m_Drawing.AddText(layerName2, "邸別切断リスト", m_TextHeight, point, m_TextStyle, 0f);

            // Text width uses text height times scale, matching the quantity table's width
            // estimate.
            float size2 = m_TextHeight * m_Scale;
            string txt = "部材";
            float width = 0.5f * size2 * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(-57.5f * this.m_Scale - width / 2, (MarginTop - 7.5f) * this.m_Scale);
            m_Drawing.AddText(layerName2, txt, this.m_TextHeight, point, this.m_TextStyle, 0f);
            txt = "長さ(mm)";
            width = 0.5f * size2 * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(txt);
            point = new PointF(-42.5f * this.m_Scale - width / 2, (MarginTop - 7.5f) * this.m_Scale);
            m_Drawing.AddText(layerName2, txt, this.m_TextHeight, point, this.m_TextStyle, 0f);

            for (int i = 0; i < count; i++)
            {
                string jobTitle = this.m_JobTitle[i] ?? string.Empty;
                if (jobTitle.Length > 4) jobTitle = jobTitle.Substring(0, 4);
                width = 0.5f * size2 * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(jobTitle);
                // Written as a negated difference, but the x is the same -26.5 + 15i centre as in
                // the quantity table, so the plan columns line up.
                point = new PointF(-(26.5f - 15 * i) * this.m_Scale - width / 2, (MarginTop - 4.5f) * this.m_Scale);
                m_Drawing.AddText(layerName2, jobTitle, this.m_TextHeight, point, this.m_TextStyle, 0f);
                width = 0.5f * size2 * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(this.m_OrderNumber[i] ?? string.Empty);
                point = new PointF(-(26.5f - 15 * i) * this.m_Scale - width / 2, (MarginTop - 10.5f) * this.m_Scale);
                m_Drawing.AddText(layerName2, this.m_OrderNumber[i] ?? string.Empty, this.m_TextHeight, point, this.m_TextStyle, 0f);
            }

            width = 0.5f * size2 * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount("合  計");
            point = new PointF(-(26.5f - 15 * count) * this.m_Scale - width / 2, (MarginTop - 7.5f) * this.m_Scale);
            m_Drawing.AddText(layerName2, "合  計", this.m_TextHeight, point, this.m_TextStyle, 0f);

            // Header plus 6 units per cut row, plus 1 unit for the extra gap added when the rows
            // switch from long to short parts.
            float totalHeight = 12 + 6.0f * this.m_CutTable.Rows.Count + 1.0f;

            startPoint = new PointF(-65 * this.m_Scale, MarginTop * this.m_Scale);
            endPoint = new PointF(-65 * this.m_Scale, (MarginTop - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);
            startPoint = new PointF(-50 * this.m_Scale, MarginTop * this.m_Scale);
            endPoint = new PointF(-50 * this.m_Scale, (MarginTop - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);
            startPoint = new PointF(-35 * this.m_Scale, MarginTop * this.m_Scale);
            endPoint = new PointF(-35 * this.m_Scale, (MarginTop - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);
            startPoint = new PointF(-34 * this.m_Scale, MarginTop * this.m_Scale);
            endPoint = new PointF(-34 * this.m_Scale, (MarginTop - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            for (int i = 0; i < count; i++)
            {
                startPoint = new PointF((-19 + 15 * i) * this.m_Scale, MarginTop * this.m_Scale);
                endPoint = new PointF((-19 + 15 * i) * this.m_Scale, (MarginTop - totalHeight) * this.m_Scale);
                this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);
            }

            startPoint = new PointF((-19 + 15 * count) * this.m_Scale, MarginTop * this.m_Scale);
            endPoint = new PointF((-19 + 15 * count) * this.m_Scale, (MarginTop - totalHeight) * this.m_Scale);
            this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);

            // Starting with type 1 means no separator is drawn before the first long-part row. If
            // the table holds only short parts, a separator appears right under the header.
            int type = 1;
            string filter = string.Empty;
            string sort = "F_Type, F_Length DESC, F_Parts DESC";
            // An empty filter selects every row. Sorting by F_Type first puts all long parts
            // before all short parts, each group by length and then bar label, both descending.
            DataRow[] rows = this.m_CutTable.Select(filter, sort, DataViewRowState.CurrentRows);
            for (int i = 0; i < rows.Length; i++)
            {
                // 種別が変わったら区切り線を引く
                if (type != Convert.ToInt32(rows[i]["F_Type"]))
                {
                    // The separator sits 1 unit below the previous row's rule, at MarginTop - 18 -
                    // 6(i - 1) - 1. Together with that rule it forms a double line between long
                    // and short parts.
                    startPoint = new PointF(-65 * this.m_Scale, (MarginTop - 18 - 6 * (i - 1) - 1) * this.m_Scale);
                    endPoint = new PointF((-34 + 15 * (count + 1)) * this.m_Scale, (MarginTop - 18 - 6 * (i - 1) - 1) * this.m_Scale);
                    this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);
                    // Lowering MarginTop by 1 moves every later row down so they clear the
                    // separator. The extra 1 unit in totalHeight keeps the vertical rules long
                    // enough.
                    MarginTop -= 1.0f;
                }
                // Remembers the current kind, so the separator appears only at the first row of a
                // new kind.
                type = Convert.ToInt32(rows[i]["F_Type"]);

                string parts = rows[i]["F_Parts"].ToString();
                float length = Convert.ToSingle(rows[i]["F_Length"]);
                width = 0.5f * size2 * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(parts);
                // Row i text sits at MarginTop - 16.55 - 6i and its rule at MarginTop - 18 - 6i,
                // so the first row fills the space from the header edge at -12 down to -18.
                point = new PointF(-60 * this.m_Scale, (MarginTop - 16.55f - 6 * i) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, parts, m_TextHeight, point, m_TextStyle, 0f);
                width = 0.5f * size2 * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(length.ToString("0.0"));
                // The rounded length is printed with one decimal and right-aligned 3 units inside
                // the length column.
                point = new PointF(-38 * this.m_Scale - width, (MarginTop - 16.55f - 6 * i) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, length.ToString("0.0"), m_TextHeight, point, m_TextStyle, 0f);

                for (int j = 0; j < count; j++)
                {
                    // Plan j's quantity comes from column F_QuantityNN with a two-digit index, for
                    // example F_Quantity00 for the first plan.
                    string propertyName = "F_Quantity" + j.ToString("00");
                    int quatity = 0;
                    // A DBNull cell, meaning the part never occurred in that plan, is shown as 0.
                    if (Information.IsNumeric(rows[i][propertyName])) quatity = Convert.ToInt32(rows[i][propertyName]);
                    width = 0.5f * size2 * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(quatity.ToString("0"));
                    point = new PointF((-24 + 15 * j) * this.m_Scale - width, (MarginTop - 16.55f - 6 * i) * this.m_Scale);
                    this.m_Drawing.AddText(layerName2, quatity.ToString("0"), m_TextHeight, point, m_TextStyle, 0f);
                }

                // F_Total was filled in the constructor for every row, so it can be converted
                // without a DBNull check.
                int totalquatity = Convert.ToInt32(rows[i]["F_Total"]);
                width = 0.5f * size2 * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(totalquatity.ToString("0"));
                point = new PointF((-24 + 15 * count) * this.m_Scale - width, (MarginTop - 16.55f - 6 * i) * this.m_Scale);
                this.m_Drawing.AddText(layerName2, totalquatity.ToString("0"), m_TextHeight, point, m_TextStyle, 0f);

                // Each row ends with a full-width rule, including the total column.
                startPoint = new PointF(-65 * this.m_Scale, (MarginTop - 18 - 6 * i) * this.m_Scale);
                endPoint = new PointF((-34 + 15 * (count + 1)) * this.m_Scale, (MarginTop - 18 - 6 * i) * this.m_Scale);
                this.m_Drawing.AddLine(layerName, penStyle, startPoint, endPoint);
            }
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(" + this.m_ClassName + @".DrawMultiCutTable)");
        }
    }

    // 指定された製品名のユニットへの参照値を返します。
    private UnitObject GetUnit(string unitName)
    {
        // Linear search comparing each unit's Code with the full line name, suffix included,
        // exactly and case-sensitively. The first match is returned and null means no unit has
        // that name yet.
        for (int i = 0; i < this.m_TotalList.Count; i++)
        {
            if (this.m_TotalList[i].Code == unitName)
                return this.m_TotalList[i];
        }

        return null;
    }

    // 指定されたインデックス位置にある邸の中から、指定された製品名の合計数を返します。
    private int GetUnitCount(int index, string unitName)
    {
        // Counts exact matches in the list for one plan, where each entry stands for one matched
        // line. An index outside the plan range throws.
        return this.m_List[index].FindAll(delegate (string x) { return x == unitName; }).Count;
    }

    // 全ての邸の中から、指定された製品名の合計数を返します。
    private int GetTotalCount(string unitName)
    {
        // Adds up the matches over all plans. Because each list entry is added together with one
        // Count increment, the result equals that unit's Count.
        int count = 0;

        for (int i = 0; i < this.m_List.Length; i++)
        {
            count += this.m_List[i].FindAll(delegate (string x) { return x == unitName; }).Count;
        }

        return count;
    }

    // 邸別ユニットのリストを作る
    static public List<string> GetList(string[] scadFiles, string unitCode)
    {
        // One panel is reused for all files and disposed in finally, so it is released even when
        // loading fails.
        DrawingPanel dp = null;

        try
        {
            List<string> list = new List<string>();
            // Lists unit names across plan files without building units, cut lists or drawings.
            // Files that do not exist are skipped silently.
            dp = new DrawingPanel();
            for (int f = 0; f < scadFiles.Length; f++) // 邸数分
            {
                if (File.Exists(scadFiles[f]))
                {
                    // Files are read with Load and not LoadZip, and the two flags are passed as
                    // false.
                    dp.Load(scadFiles[f], false, false); // まずDrawingPanelにファイルの内容を読み込みます。

                    for (int i = 0; i < dp.Lines.Count; i++)
                    {
                        LineObject line = dp.Lines[i];
                        // The same layer filter as the constructor is used, so this list matches
                        // the lines the constructor would consider.
                        if (line.Layer == LayerEnum.Beam.ToString() || line.Layer == LayerEnum.Base.ToString() || line.Layer == LayerEnum.Integrated.ToString())
                        {
                            string name = string.Empty;
                            // Names without a hyphen are skipped. The prefix is everything before
                            // the last hyphen.
                            int index = line.Name.LastIndexOf("-"); // 'レイヤ名-丸数値
                            if (index != -1)
                            {
                                name = line.Name.Substring(0, index);
                                // With a unit code, the result is the distinct full names with
                                // that prefix, in first-seen order. For example, lines F1-1, F1-2
                                // and F2-1 give F1-1 and F1-2 for the code F1.
                                if (unitCode != string.Empty)
                                {
                                    if (unitCode == name)
                                    {
                                        if (!list.Contains(line.Name)) list.Add(line.Name);
                                    }
                                }
                                else
                                {
                                    // With an empty unit code, the result is the distinct prefixes
                                    // instead. The same example gives F1 and F2.
                                    if (!list.Contains(name)) list.Add(name);
                                }
                            }
                        }
                    }
                }
            }

            // Returns an empty list when no file exists or no line matches. Only a load failure
            // throws.
            return list;
        }
        catch (Exception ex)
        {
            throw new ApplicationException(ex.Message + @"(UnifiedUnit.GetList)");
        }
        finally
        {
            // Disposing here covers both the normal return and the rethrow path.
            if (dp != null) dp.Dispose();
        }
    }
}
}
