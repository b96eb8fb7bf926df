/*
 * Saves the drawing as a zip archive and builds a drawing from a sectioned Shift-JIS CSV file,
 * using the shared drawing `dp`, the job settings object `m_Rbf` and the undo manager `m_Urm`.
 * SaveData first calls DeleteTempData to strip the beam/base/integrated strings, then writes
 * dp.xml, the image info file and the image file into a temporary archive and moves it over the
 * target. LoadCsvData reads the CSV one line at a time into local lists and a local Rbf, and
 * copies them into `dp` and `m_Rbf` only after the whole file has been read. The recent-file menu
 * helper and the two tools (part-list comparison and point restyling for a layer) work directly on
 * the form's menu items and `dp`.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Media;
using System.Linq;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using OpenTK.Mathematics;
using OpenTK;
using OpenTK.Windowing.Common;
using SYRALIO;


namespace RebarFactory
{
    public partial class frmDesigner : System.Windows.Forms.Form
    {
        #region ***** file *****

        // 名前を付けて保存
        private void SaveData(string fileName)
        {
            // Every failure in the save is rethrown as an ApplicationException with only the
            // original message, so callers see one exception type whatever went wrong.
            try
            {
                // テンポラリデータ消去
                DeleteTempData();
                
                // ファイルを保存するとき表示を整形に戻す
                if (m_Rbf.ImageFile != string.Empty)
                    this.WindowState = FormWindowState.Maximized;

                // テンポラリフォルダ設定
                string tmpFolder = m_Rbf.AppDataFolder + @"\zip";
                // The temporary files go in a "zip" subfolder of the application data folder,
                // which is created on first use.
                if (!Directory.Exists(tmpFolder))
                    Directory.CreateDirectory(tmpFolder);

                // ファイル設定
                string dpFile = tmpFolder + @"\dp.xml";
                // The archive is built under a temporary name and renamed only at the end, so a
                // failure part-way leaves any existing file at fileName in place.
                string tmpFile = tmpFolder + @"\tmp.zip";

                // データ保存
                dp.Save(dpFile);

                // ZIP圧縮
                using (ZipArchive archive = ZipFile.Open(tmpFile,  ZipArchiveMode.Update, Encoding.GetEncoding("shift_jis")))
                {
                    // The drawing data always goes in at the archive root under the fixed name
                    // dp.xml.
                    archive.CreateEntryFromFile(dpFile, "dp.xml");

                    // イメージ情報
                    if (m_Rbf.ImageFile != null && dp.ImageData != null)
                    {
                        // WriteImageInfo writes the image metadata to m_Rbf.ImageInfoFileName on
                        // disk, and the next line copies that file into the archive.
                        m_Rbf.WriteImageInfo();
                        // The image metadata is stored under the fixed entry name imageInfo.xml
                        // whatever the on-disk file is called.
                        archive.CreateEntryFromFile(m_Rbf.ImageInfoFileName, "imageInfo.xml");

                        // 図面ファイル
                        if (File.Exists(m_Rbf.ImageFile))
                            archive.CreateEntryFromFile(m_Rbf.ImageFile, Path.GetFileName(m_Rbf.ImageFile));
                    }
                }

                // テンポラリファイル削除
                if (File.Exists(dpFile)) File.Delete(dpFile);
                // The image info file is deleted whether or not this save wrote it; both deletes
                // run after the using block has closed the archive, so the files are no longer in
                // use.
                if (File.Exists(m_Rbf.ImageInfoFileName)) File.Delete(m_Rbf.ImageInfoFileName);

                // ディレクトリに保存
                if (File.Exists(tmpFile))
                {
                    // File.Move throws when the destination exists, so an earlier file with the
                    // same name is deleted first.
                    if (File.Exists(fileName)) File.Delete(fileName);
                    // If tmp.zip was never produced, the target file is left as it was and no
                    // error is raised.
                    File.Move(tmpFile, fileName);
                }

                // Undo and redo history are cleared after a save, so earlier edits cannot be
                // undone once the file is written.
                m_Urm.ClearUndoStack();
                m_Urm.ClearRedoStack();
                // The saved drawing counts as unchanged, so 出図 and the close prompt accept it.
                dp.Changed = false;
            }
            catch (Exception ex)
            {
                // The inner exception and stack trace are dropped; only the message text reaches
                // the caller.
                throw new ApplicationException(ex.Message);
            }
        }
        // CSV読込
        private void LoadCsvData(string fileName)
        {
            // StreamReader.Null marks that no file has been opened yet, so the finally block
            // closes the reader only if the constructor succeeded.
            StreamReader sr = StreamReader.Null;
            try
            {
                // The CSV is decoded as Shift-JIS; the section names and keys compared below are
                // Japanese text and only match if decoding is correct.
                sr = new StreamReader(fileName, Encoding.GetEncoding("shift-jis"));
                // Only the grid lines are cleared here; beams and slabs are appended to dp.Lines
                // and dp.Polygons without clearing them. The clear happens before parsing, so if
                // the file fails to parse, dp.BaseLines stays empty and nothing collected is
                // added.
                dp.BaseLines.Clear();

                // i is the 1-based line counter; it only decides which line is the header.
                int i = 0;
                string unitType = string.Empty;
                string section = string.Empty;
                string dataFolder = string.Empty;
                // Job details are gathered in a fresh Rbf and copied to m_Rbf after the loop;
                // fields the CSV does not supply take whatever a new Rbf holds.
                Rbf rbf = new Rbf();
                List<LineObject> lines = new List<LineObject>();
                List<LineObject> unitLines = new List<LineObject>();
                List<PolygonObject> slabs = new List<PolygonObject>();
                // Holds the outline; each line in the 外形線 section replaces it, so only the last
                // outline line survives.
                PolygonObject polygon = null;

                // 1行ずつ
                while (sr.Peek() != -1)
                {
                    i++;
                    // Lines are trimmed before testing, so a line of only spaces counts as empty
                    // and ends the read.
                    string line = sr.ReadLine().Trim();

                    // ヘッダ
                    if (i == 1)
                        unitType = line;

                    // セクション名
                    else if (line.Length > 1 && line.Substring(0, 1) == ":")
                        section = line.Substring(1);

                    // 終了
                    else if (line == string.Empty)
                        break;

                    // データフォルダ
                    else if (section == "データフォルダ")
                    {
                        // Each line in this section overwrites the folder. The folder is created
                        // if missing and applied to m_Rbf.CurrentJobFolder at once, unlike the job
                        // info, which waits until after the loop.
                        dataFolder = line;
                        if (dataFolder != string.Empty && !Directory.Exists(dataFolder))
                            Directory.CreateDirectory(dataFolder);
                        m_Rbf.CurrentJobFolder = dataFolder;
                    }
                    else if (section == "物件情報")
                    {
                        // Lines have the form key,value, e.g. "物件名,ABC"; a line without a comma
                        // makes parts[1] throw, and the exception is wrapped and rethrown below.
                        string[] parts = line.Split(',');

                        if (parts[0] == "日付")
                        {
                            // The date is parsed only if IsDate accepts it, so an unreadable date
                            // leaves OrderDate at its default instead of failing the import.
                            if (Microsoft.VisualBasic.Information.IsDate(parts[1]))
                            {
                                rbf.OrderDate = Convert.ToDateTime(parts[1]);
                            }
                        }
                        else if (parts[0] == "物件名")
                        {
                            rbf.JobTitle = parts[1];
                        }
                        else if (parts[0] == "顧客会社名")
                        {
                            rbf.CustomerCompany = parts[1];
                        }
                        else if (parts[0] == "顧客支店名")
                        {
                            rbf.CustomerBranch = parts[1];
                        }
                        else if (parts[0] == "元請会社名")
                        {
                            rbf.ContractorCompany = parts[1];
                        }
                        else if (parts[0] == "施工業者名")
                        {
                            rbf.BuilderCompany = parts[1];
                        }
                        else if (parts[0] == "納入場所")
                        {
                            rbf.DeliveryPoint = parts[1];
                        }
                        else if (parts[0] == "納入日")
                        {
                            if (Microsoft.VisualBasic.Information.IsDate(parts[1]))
                            {
                                // As with the order date, an invalid delivery date is ignored
                                // rather than rejected.
                                rbf.DeliveryDate = Convert.ToDateTime(parts[1]);
                            }
                        }
                        else if (parts[0] == "描画エリア")
                        {
                            // The area is written as widthxheight, e.g. "1000x800" gives width
                            // 1000 and height 800; any other shape leaves DrawingArea unchanged.
                            string[] size = parts[1].Split('x');
                            if (size.Length == 2)
                            {
                                float width = Convert.ToSingle(size[0]);
                                float height = Convert.ToSingle(size[1]);
                                rbf.DrawingArea = new SizeF(width, height);
                            }
                        }
                        else if (parts[0] == "基本グリッド")
                        {
                            // Convert.ToSingle parses with the current culture, so the decimal
                            // separator in the file must match the machine's settings.
                            rbf.GridPitch = Convert.ToSingle(parts[1]);
                        }
                        else if (parts[0] == "基礎種別")
                        {
                            rbf.FootingType = parts[1];
                        }
                        else if (parts[0] == "基礎天端")
                        {
                            rbf.FootingTopLevel = Convert.ToSingle(parts[1]);
                        }
                        else if (parts[0] == "設定ファイル")
                        {
                            rbf.SettingFile = parts[1];
                        }
                    }
                    // 通り芯
                    else if (section == "通り芯")
                    {
                        // Grid lines have the form axis,name,coordinate, e.g. "X,X1,3600"; any
                        // other field count, non-numeric coordinate or axis other than X or Y
                        // aborts the whole import with an error.
                        string[] parts = line.Split(',');

                        if (parts.Length == 3)
                        {
                            // The margins and sheet size are converted to world coordinates so
                            // each grid line spans the full sheet, starting slightly outside the
                            // origin.
                            float xl = dp.ConvertToWcs(dp.LeftMargin);
                            float yb = dp.ConvertToWcs(dp.BottomMargin);
                            float xr = dp.ConvertToWcs(dp.Width);
                            float yt = dp.ConvertToWcs(dp.Height);
                            Color color = Rbf.ColorBaseLine;
                            float width = 0.5f;
                            DashStyle style = DashStyle.DashDot;
                            string layer = LayerEnum.BaseLine.ToString();

                            if (Microsoft.VisualBasic.Information.IsNumeric(parts[2]))
                            {
                                float coord = Convert.ToSingle(parts[2]);
                                if (parts[0] == "X")
                                {
                                    // An X grid line is vertical at x = coord; it runs from 0.4 of
                                    // the bottom margin below zero up to the sheet top, e.g. yb =
                                    // 1000 starts it at y = -400.
                                    PointF p1 =
                                        new PointF(coord, -0.4f * yb);
                                    PointF p2 =
                                        new PointF(coord, yt);
                                    LineObject line2 =
                                        new LineObject(p1, p2, parts[1], color, width, style, layer);
                                    lines.Add(line2);
                                }
                                else if (parts[0] == "Y")
                                {
                                    // A Y grid line is horizontal at y = coord, from 0.4 of the
                                    // left margin left of zero out to the sheet's right edge.
                                    PointF p1 =
                                        new PointF(-0.4f * xl, coord);
                                    PointF p2 =
                                        new PointF(xr, coord);
                                    LineObject line2 =
                                        new LineObject(p1, p2, parts[1], color, width, style, layer);
                                    lines.Add(line2);
                                }
                                else
                                {
                                    throw new ApplicationException("通り芯ﾃﾞｰﾀの型が異なります。");
                                }
                            }
                            else
                            {
                                throw new ApplicationException("通り芯ﾃﾞｰﾀの型が異なります。");
                            }
                        }
                        else
                        {
                            throw new ApplicationException("通り芯ﾃﾞｰﾀの型が異なります。");
                        }
                    }
                    // 外形線
                    else if (section == "外形線")
                    {
                        // The outline is a flat list of x,y pairs, e.g. "0,0,1000,0,1000,500"
                        // gives three points; an odd number of values makes parts[k + 1] go out of
                        // range and fail the import.
                        string[] parts = line.Split(',');
                        PointF[] points =
                            new PointF[parts.Length / 2];

                        for (int k = 0; k < parts.Length; k += 2)
                        {
                            float x = Convert.ToSingle(parts[k]);
                            float y = Convert.ToSingle(parts[k + 1]);
                            points[k / 2] = new PointF(x, y);
                        }
                        Color color = System.Drawing.Color.Black;
                        float width = 1f;
                        DashStyle style = DashStyle.Dot;
                        string layer = LayerEnum.Outline.ToString();
                        polygon = new PolygonObject(points, "", color, width, style, layer);
                    }
                    // 基礎梁
                    else if (section == "基礎梁")
                    {
                        string[] parts = line.Split(',');

                        // Beam lines have seven fields: index,type,name,x1,y1,x2,y2; lines with
                        // any other count are skipped without an error.
                        if (parts.Length == 7)
                        {
                            int index = Convert.ToInt32(parts[0]);
                            string type = parts[1];
                            string name = parts[2];
                            float x1 = Convert.ToSingle(parts[3]);
                            float y1 = Convert.ToSingle(parts[4]);
                            float x2 = Convert.ToSingle(parts[5]);
                            float y2 = Convert.ToSingle(parts[6]);
                            PointF p1 = new PointF(x1, y1);
                            PointF p2 = new PointF(x2, y2);
                            LineObject pline = new LineObject(p1, p2);

                            // レイヤ・線幅
                            string layer = LayerEnum.BeamType.ToString();
                            float width = Rbf.WidthBeam;
                            // The type text picks the layer and thickness: ベース and 一体型 have their
                            // own layers, and every other value falls back to the beam layer and
                            // width.
                            if (type == "ベース")
                            {
                                layer = LayerEnum.BaseType.ToString();
                                width = Rbf.WidthBase;
                            }
                            else if (type == "一体型")
                            {
                                layer = LayerEnum.IntegratedType.ToString();
                                width = Rbf.WidthIntegrated;
                            }

                            pline.Name = name;
                            pline.Tag = name;
                            // Width is the drawn stroke and is fixed at 1; the type-specific width
                            // goes into Thickness instead.
                            pline.Width = 1;
                            pline.Style = DashStyle.Solid;
                            pline.Layer = layer;
                            pline.Thickness = width;
                            // The index is stored as an int here, while slabs store theirs as a
                            // string; the detail lookups compare through ToString, so both match.
                            pline.Info.Set("Index", index);
                            unitLines.Add(pline);

                            // 基礎データをデータフォルダへコピー
                            string footingFolder = this.m_Rbf.GetFootingFolder(rbf.ContractorCompany, rbf.FootingType);
                            if (Directory.Exists(dataFolder) && Directory.Exists(footingFolder))
                            {
                                // The per-beam footing file is looked up by the beam name, e.g.
                                // name "FG1" copies FG1.Footing.xml, overwriting any copy already
                                // in the data folder; a missing source is skipped.
                                string srcFile = footingFolder + "\\" + name + ".Footing.xml";
                                string destFile = dataFolder + "\\" + name + ".Footing.xml";
                                if (File.Exists(srcFile))
                                    File.Copy(srcFile, destFile, true);
                            }
                        }
                    }
                    // スラブ
                    else if (section == "スラブ" || section == "スラブ(横)" || section == "スラブ(縦)")
                    {
                        string[] parts = line.Split(',');

                        // Slab lines have thirteen fields: index, thickness, level, max length,
                        // min length, then four corner x,y pairs; other counts are skipped.
                        if (parts.Length == 13)
                        {
                            string index = parts[0];
                            float thick = Convert.ToSingle(parts[1]);
                            float level = Convert.ToSingle(parts[2]);
                            float maxLength = Convert.ToSingle(parts[3]);
                            float minLength = Convert.ToSingle(parts[4]);
                            PointF[] points =
                                new PointF[4];

                            for (int k = 0; k < points.Length; k++)
                            {
                                // Corner k reads fields 2k+5 and 2k+6, so corner 0 uses fields 5
                                // and 6 and corner 3 uses fields 11 and 12.
                                float x = Convert.ToSingle(parts[2 * k + 5]);
                                float y = Convert.ToSingle(parts[2 * k + 6]);
                                points[k] = new PointF(x, y);
                            }

                            // 種別・レイヤ・色
                            SlabTypeEnum type = SlabTypeEnum.Both;
                            string layer = LayerEnum.SlabArea.ToString();
                            Color color = Rbf.ColorSlab;
                            // The section suffix picks the direction: (横) gives horizontal, (縦)
                            // vertical, and plain スラブ gives Both with the general slab layer and
                            // colour.
                            if (section.IndexOf("(横)") != -1)
                            {
                                type = SlabTypeEnum.Horizontal;
                                layer = LayerEnum.HSlabArea.ToString();
                                color = Rbf.ColorHSlab;
                            }
                            else if (section.IndexOf("(縦)") != -1)
                            {
                                type = SlabTypeEnum.Vertical;
                                layer = LayerEnum.VSlabArea.ToString();
                                color = Rbf.ColorVSlab;
                            }

                            PolygonObject pslab =
                                new PolygonObject(points, "", color,
                                    Rbf.WidthSlab, Rbf.StyleSlab, layer);
                            // The slab type name is kept in Tag and the numeric values in Info,
                            // where the detail sections below look them up by Index.
                            pslab.Tag = type.ToString();
                            pslab.Info.Set("Index", index);
                            pslab.Info.Set("Thickness", thick);
                            pslab.Info.Set("Level", level);
                            pslab.Info.Set("MaxLength", maxLength);
                            pslab.Info.Set("MinLength", minLength);
                            slabs.Add(pslab);
                        }
                    }
                    // 基礎梁詳細
                    else if (section == "基礎梁詳細")
                    {
                        string[] parts = line.Split(',');

                        // Beam details need nine fields and are matched to an earlier beam by
                        // index, so a detail line that comes before its beam, or names an unknown
                        // index, is dropped.
                        if (parts.Length == 9)
                        {
                            string index = parts[0];
                            float footingTopLevel = Convert.ToSingle(parts[1]);
                            float leftClearance = Convert.ToSingle(parts[2]);
                            float rightClearance = Convert.ToSingle(parts[3]);
                            float pitch = Convert.ToSingle(parts[4]);
                            float startPosition = Convert.ToSingle(parts[5]);
                            float maxRemain = Convert.ToSingle(parts[6]);
                            // Convert.ToBoolean accepts only true or false text (any case);
                            // anything else aborts the import.
                            bool isSymmetry = Convert.ToBoolean(parts[7]);
                            bool isOutside = Convert.ToBoolean(parts[8]);
                            LineObject pline = unitLines.Find(u=>u.Info["Index"].ToString() == index);
                            if (pline != null)
                            {
                                pline.Info.Set("FootingTopLevel", footingTopLevel);
                                pline.Info.Set("LeftClearance", leftClearance);
                                pline.Info.Set("RightClearance", rightClearance);
                                pline.Info.Set("Pitch", pitch);
                                pline.Info.Set("StartPosition", startPosition);
                                pline.Info.Set("MaxRemain", maxRemain);
                                // The two flags are stored only when true, so a missing key means
                                // false to later readers.
                                if (isSymmetry)
                                    pline.Info.Set("IsSymmetry", isSymmetry);
                                if (isOutside)
                                    pline.Info.Set("IsOutside", isOutside);
                            }
                        }
                    }
                    // スラブ詳細
                    else if (section == "スラブ詳細")
                    {
                        string[] parts = line.Split(',');

                        // The eleven-field form sets bar details: index, assign, diameter, then
                        // pitch, start, end, left and right shapes, left and right lengths and
                        // joint length.
                        if (parts.Length == 11)
                        {
                            string index = parts[0];
                            string assign = parts[1];
                            string dia = parts[2];

                            float pitch = 0f;
                            float start = 0f;
                            float end = 0f;
                            string leftShape = string.Empty;
                            string rightShape = string.Empty;
                            float leftLength = 0f;
                            float rightLength = 0f;
                            float jointLength = 0f;

                            string lowerDia = string.Empty;
                            float lowerPitch = 0f;
                            float lowerStart = 0f;
                            string lowerLeftShape = string.Empty;
                            string lowerRightShape = string.Empty;
                            float lowerLeftLength = 0f;
                            float lowerRightLength = 0f;
                            float lowerJointLength = 0f;

                            // 最大長 fills the upper-bar values; 下端筋 fills the lower-bar values
                            // unless the diameter is 無し, and the lower set reads no end value from
                            // field 5.
                            if (assign == "最大長")
                            {
                                pitch = Convert.ToSingle(parts[3]);
                                start = Convert.ToSingle(parts[4]);
                                end = Convert.ToSingle(parts[5]);
                                leftShape = parts[6];
                                rightShape = parts[7];
                                leftLength = Convert.ToSingle(parts[8]);
                                rightLength = Convert.ToSingle(parts[9]);
                                jointLength = Convert.ToSingle(parts[10]);
                            }
                            else if (assign == "下端筋" && dia != "無し")
                            {
                                lowerDia = parts[2];
                                lowerPitch = Convert.ToSingle(parts[3]);
                                lowerStart = Convert.ToSingle(parts[4]);
                                lowerLeftShape = parts[6];
                                lowerRightShape = parts[7];
                                lowerLeftLength = Convert.ToSingle(parts[8]);
                                lowerRightLength = Convert.ToSingle(parts[9]);
                                lowerJointLength = Convert.ToSingle(parts[10]);
                            }

                            // The slab is found by index among the slabs read so far, so this
                            // section must follow the slab it refers to.
                            PolygonObject pslab = slabs.Find(p => p.Info["Index"].ToString() == index);
                            if (pslab != null)
                            {
                                // Horizontal slabs and two-way slabs take the H keys; a two-way
                                // slab receives both the H and the V sets from the same line.
                                if (pslab.Layer == LayerEnum.HSlabArea.ToString() ||
                                    pslab.Layer == LayerEnum.SlabArea.ToString())
                                {
                                    // Any assign value other than 下端筋 writes the upper set and
                                    // marks it MaxLength; if the value was not 最大長, the numbers
                                    // written are the zero and empty defaults above.
                                    if (assign != "下端筋")
                                    {
                                        pslab.Info.Set("HAssign", "MaxLength");
                                        pslab.Info.Set("HDiameter", dia);
                                        pslab.Info.Set("HPitch", pitch);
                                        pslab.Info.Set("HStart", start);
                                        pslab.Info.Set("HEnd", end);
                                        pslab.Info.Set("HLeftShape", leftShape);
                                        pslab.Info.Set("HRightShape", rightShape);
                                        pslab.Info.Set("HLeftLength", leftLength);
                                        pslab.Info.Set("HRightLength", rightLength);
                                        pslab.Info.Set("HJointLength", jointLength);
                                    }

                                    // lowerDia is non-empty only for a 下端筋 line with a real
                                    // diameter, so other lines never touch the lower-bar keys.
                                    if (lowerDia != string.Empty)
                                    {
                                        pslab.Info.Set("HLowerDiameter", lowerDia);
                                        pslab.Info.Set("HLowerPitch", lowerPitch);
                                        pslab.Info.Set("HLowerStart", lowerStart);
                                        pslab.Info.Set("HLowerLeftShape", lowerLeftShape);
                                        pslab.Info.Set("HLowerRightShape", lowerRightShape);
                                        pslab.Info.Set("HLowerLeftLength", lowerLeftLength);
                                        pslab.Info.Set("HLowerRightLength", lowerRightLength);
                                        pslab.Info.Set("HLowerJointLength", lowerJointLength);
                                    }
                                }

                                // Vertical slabs and two-way slabs take the V keys, mirroring the
                                // H block above.
                                if (pslab.Layer == LayerEnum.VSlabArea.ToString() ||
                                    pslab.Layer == LayerEnum.SlabArea.ToString())
                                {
                                    if (assign != "下端筋")
                                    {
                                        pslab.Info.Set("VAssign", "MaxLength");
                                        pslab.Info.Set("VDiameter", dia);
                                        pslab.Info.Set("VPitch", pitch);
                                        pslab.Info.Set("VStart", start);
                                        pslab.Info.Set("VEnd", end);
                                        pslab.Info.Set("VLeftShape", leftShape);
                                        pslab.Info.Set("VRightShape", rightShape);
                                        pslab.Info.Set("VLeftLength", leftLength);
                                        pslab.Info.Set("VRightLength", rightLength);
                                        pslab.Info.Set("VJointLength", jointLength);
                                    }

                                    if (lowerDia != string.Empty)
                                    {
                                        pslab.Info.Set("VLowerDiameter", lowerDia);
                                        pslab.Info.Set("VLowerPitch", lowerPitch);
                                        pslab.Info.Set("VLowerStart", lowerStart);
                                        pslab.Info.Set("VLowerLeftShape", lowerLeftShape);
                                        pslab.Info.Set("VLowerRightShape", lowerRightShape);
                                        pslab.Info.Set("VLowerLeftLength", lowerLeftLength);
                                        pslab.Info.Set("VLowerRightLength", lowerRightLength);
                                        pslab.Info.Set("VLowerJointLength", lowerJointLength);
                                    }
                                }
                            }
                        }
                        else if (parts.Length == 3)
                        {
                            string index = parts[0];
                            int spare = Convert.ToInt32(parts[1]);
                            bool chidori = Convert.ToBoolean(parts[2]);
                            PolygonObject pslab = slabs.Find(p => p.Info["Index"].ToString() == index);
                            if (pslab != null)
                            {
                                if (pslab.Layer == LayerEnum.HSlabArea.ToString() ||
                                    pslab.Layer == LayerEnum.SlabArea.ToString())
                                {
                                    pslab.Info.Set("HSpare", spare);
                                    // When chidori is true, the Chidori key is written with the
                                    // spare count as its value; when false, the key is not written
                                    // at all.
                                    if (chidori)
                                        pslab.Info.Set("HChidori", spare);
                                }

                                if (pslab.Layer == LayerEnum.VSlabArea.ToString() ||
                                    pslab.Layer == LayerEnum.SlabArea.ToString())
                                {
                                    pslab.Info.Set("VSpare", spare);
                                    if (chidori)
                                        pslab.Info.Set("VChidori", spare);
                                }
                            }
                        }
                        else if (parts.Length == 8)
                        {
                            string index = parts[0];
                            string assign = parts[1];
                            string table = parts[2];
                            string dia = parts[3];
                            float pitch = Convert.ToSingle(parts[4]);
                            float start = Convert.ToSingle(parts[5]);
                            float end = Convert.ToSingle(parts[6]);
                            int spare = Convert.ToInt32(parts[7]);

                            PolygonObject pslab = slabs.Find(p => p.Info["Index"].ToString() == index);
                            if (pslab != null)
                            {
                                if (pslab.Layer == LayerEnum.HSlabArea.ToString() ||
                                    pslab.Layer == LayerEnum.SlabArea.ToString())
                                {
                                    pslab.Info.Set("HAssign", "Table");
                                    pslab.Info.Set("HTable", table);
                                    pslab.Info.Set("HDiameter", dia);
                                    pslab.Info.Set("HPitch", pitch);
                                    pslab.Info.Set("HStart", start);
                                    pslab.Info.Set("HEnd", end);
                                    pslab.Info.Set("HSpare", spare);
                                }

                                if (pslab.Layer == LayerEnum.VSlabArea.ToString() ||
                                    pslab.Layer == LayerEnum.SlabArea.ToString())
                                {
                                    pslab.Info.Set("VAssign", "Table");
                                    pslab.Info.Set("VTable", table);
                                    pslab.Info.Set("VDiameter", dia);
                                    pslab.Info.Set("VPitch", pitch);
                                    pslab.Info.Set("VStart", start);
                                    pslab.Info.Set("VEnd", end);
                                    pslab.Info.Set("VSpare", spare);
                                }
                            }
                        }
                    }
                }

                // 物件情報
                m_Rbf.OrderDate = rbf.OrderDate;
                // Each job value is set on m_Rbf and also written into dp.JobInfo under a fixed
                // key, so the values are stored with the drawing when it is saved.
                dp.JobInfo.Set("OrderDate", m_Rbf.OrderDate);
                m_Rbf.JobTitle = rbf.JobTitle;
                dp.JobInfo.Set("JobTitle", m_Rbf.JobTitle);
                m_Rbf.CustomerCompany = rbf.CustomerCompany;
                dp.JobInfo.Set("CustomerCompany", m_Rbf.CustomerCompany);
                m_Rbf.CustomerBranch = rbf.CustomerBranch;
                dp.JobInfo.Set("CustomerBranch", m_Rbf.CustomerBranch);
                m_Rbf.ContractorCompany = rbf.ContractorCompany;
                dp.JobInfo.Set("ContractorCompany", m_Rbf.ContractorCompany);
                m_Rbf.BuilderCompany = rbf.BuilderCompany;
                dp.JobInfo.Set("BuilderCompany", m_Rbf.BuilderCompany);
                m_Rbf.DeliveryPoint = rbf.DeliveryPoint;
                dp.JobInfo.Set("DeliveryPoint", m_Rbf.DeliveryPoint);
                m_Rbf.DeliveryDate = rbf.DeliveryDate;
                dp.JobInfo.Set("DeliveryDate", m_Rbf.DeliveryDate);
                m_Rbf.DrawingArea = rbf.DrawingArea;
                // The drawing area is split into separate X and Y entries because JobInfo stores
                // scalar values.
                dp.JobInfo.Set("DrawingAreaX", m_Rbf.DrawingArea.Width);
                dp.JobInfo.Set("DrawingAreaY", m_Rbf.DrawingArea.Height);
                m_Rbf.GridPitch = rbf.GridPitch;
                dp.JobInfo.Set("GridPitch", m_Rbf.GridPitch);
                m_Rbf.FootingType = rbf.FootingType;
                dp.JobInfo.Set("FootingType", m_Rbf.FootingType);
                m_Rbf.FootingTopLevel = rbf.FootingTopLevel;
                dp.JobInfo.Set("FootingTopLevel", m_Rbf.FootingTopLevel);
                m_Rbf.SettingFile = rbf.SettingFile;
                dp.JobInfo.Set("SettingFile", m_Rbf.SettingFile);

                // 通り芯
                for (int k=0; k<lines.Count; k++)
                {
                    LineObject line = lines[k];
                    // Grid lines are added in file order after the whole file has been read, so a
                    // parse error earlier leaves dp.BaseLines empty.
                    dp.BaseLines.Add(line);
                }

                // 外形線
                if (polygon != null)
                    dp.Polygons.Add(polygon);

                // 基礎梁
                string defaultColors = "Yellow,White,LightGray";
                for (int k=0; k<unitLines.Count; k++)
                {
                    LineObject line = unitLines[k];
                    line.Color = m_Rbf.GetUnitColor(dp, line, defaultColors);
                    dp.Lines.Add(line);
                }

                // スラブ
                for (int k=0; k<slabs.Count; k++)
                {
                    PolygonObject slab = slabs[k];
                    dp.Polygons.Add(slab);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (sr != StreamReader.Null)
                    sr.Close();

                // Layer visibility is refreshed in finally, so it runs after a failed import as
                // well as a successful one.
                this.SetLayerStatus();
            }
        }

        // 一時データ(帳票・ベース・一体)削除
        private void DeleteTempData()
        {
            // 一時データ
            string[] tmpLayers =
            {
                LayerEnum.BeamType.ToString(),
                LayerEnum.BaseType.ToString(),
                LayerEnum.IntegratedType.ToString(),
                LayerEnum.Beam.ToString(),
                LayerEnum.Base.ToString(),
                LayerEnum.Integrated.ToString(),
            };

            // 一時データ削除
            for (int k = dp.Strings.Count - 1; k >= 0; k--)
            {
                // The loop runs from the end of the list so removing an item does not shift the
                // items still to be checked.
                if (tmpLayers.Contains(dp.Strings[k].Layer))
                    dp.Strings.Remove(dp.Strings[k]);
            }
        }

        // 履歴メニュー更新
        private void UpdateRecentFileMenu()
        {
            try
            {
                // The most recent file is at the end of the list, so item 0 shows the last entry,
                // item 1 the one before, and so on, up to three entries.
                List<string> mru = m_Rbf.RecentFiles;
                if (mru.Count > 0)
                {
                    // The separator appears as soon as there is one entry; the code here only
                    // makes items visible and never hides them.
                    this.mnuSep1.Visible = true;
                    this.mnuRecentFile0.Visible = true;
                    this.mnuRecentFile0.Text = Rbf.GetFileNameWithoutExt(mru[mru.Count - 1]);
                    // The full path goes in Tag while the menu text shows only the name without
                    // extension, so the click handler can reopen the file from Tag.
                    this.mnuRecentFile0.Tag = mru[mru.Count - 1];
                }
                if (mru.Count > 1)
                {
                    this.mnuRecentFile1.Visible = true;
                    this.mnuRecentFile1.Text = Rbf.GetFileNameWithoutExt(mru[mru.Count - 2]);
                    this.mnuRecentFile1.Tag = mru[mru.Count - 2];
                }
                if (mru.Count > 2)
                {
                    this.mnuRecentFile2.Visible = true;
                    this.mnuRecentFile2.Text = Rbf.GetFileNameWithoutExt(mru[mru.Count - 3]);
                    this.mnuRecentFile2.Tag = mru[mru.Count - 3];
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        #endregion

        #region ***** Tools *****

        // ジョイント品番比較
        public bool IsSameParts(PointObject p1, PointObject p2)
        {
            // Compares two points' part lists as pipe-separated sets with duplicates counted,
            // ignoring order and surrounding spaces, e.g. "A|B" and "B | A" match but "A|A|B" and
            // "A|B|B" do not.
            try
            {
                // JointParts is checked first; when both points have it, HokyoParts and OtherParts
                // are never compared, and a key present on only one point moves on to the next
                // key.
                if (p1.Info.ContainsKey("JointParts") && p2.Info.ContainsKey("JointParts"))
                {
                    string[] parts1 = p1.Info["JointParts"].ToString().Split('|');
                    string[] parts2 = p2.Info["JointParts"].ToString().Split('|');
                    // Lists of different length cannot match, so this exits before any sorting.
                    if (parts1.Length != parts2.Length)
                        return false;

                    List<string> parts = new List<string>();
                    List<string> selected = new List<string>();
                    for (int k=0; k<parts1.Length; k++)
                    {
                        parts.Add(parts1[k].Trim());
                    }
                    for (int k = 0; k < parts2.Length; k++)
                    {
                        selected.Add(parts2[k].Trim());
                    }
                    // Sorting both lists puts equal items at the same positions, so an
                    // element-by-element check decides equality regardless of original order.
                    parts.Sort();
                    selected.Sort();
                    if (parts.Count == selected.Count)
                    {
                        for (int k = 0; k < parts.Count; k++)
                        {
                            if (parts[k] != selected[k])
                                return false;
                        }
                        return true;
                    }
                }
                else if (p1.Info.ContainsKey("HokyoParts") && p2.Info.ContainsKey("HokyoParts"))
                {
                    // Same comparison as above, applied to the HokyoParts lists.
                    string[] parts1 = p1.Info["HokyoParts"].ToString().Split('|');
                    string[] parts2 = p2.Info["HokyoParts"].ToString().Split('|');
                    if (parts1.Length != parts2.Length)
                        return false;

                    List<string> parts = new List<string>();
                    List<string> selected = new List<string>();
                    for (int k = 0; k < parts1.Length; k++)
                    {
                        parts.Add(parts1[k].Trim());
                    }
                    for (int k = 0; k < parts2.Length; k++)
                    {
                        selected.Add(parts2[k].Trim());
                    }
                    parts.Sort();
                    selected.Sort();
                    if (parts.Count == selected.Count)
                    {
                        for (int k = 0; k < parts.Count; k++)
                        {
                            if (parts[k] != selected[k])
                                return false;
                        }
                        return true;
                    }
                }
                else if (p1.Info.ContainsKey("OtherParts") && p2.Info.ContainsKey("OtherParts"))
                {
                    // Same comparison as above, applied to the OtherParts lists.
                    string[] parts1 = p1.Info["OtherParts"].ToString().Split('|');
                    string[] parts2 = p2.Info["OtherParts"].ToString().Split('|');
                    if (parts1.Length != parts2.Length)
                        return false;

                    List<string> parts = new List<string>();
                    List<string> selected = new List<string>();
                    for (int k = 0; k < parts1.Length; k++)
                    {
                        parts.Add(parts1[k].Trim());
                    }
                    for (int k = 0; k < parts2.Length; k++)
                    {
                        selected.Add(parts2[k].Trim());
                    }
                    parts.Sort();
                    selected.Sort();
                    if (parts.Count == selected.Count)
                    {
                        for (int k = 0; k < parts.Count; k++)
                        {
                            if (parts[k] != selected[k])
                                return false;
                        }
                        return true;
                    }
                }
                // Points that share none of the three keys are treated as different.
                return false;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        // 杭配筋のデフォルトをセット
        public void SetJointDefault(string layer)
        {
            try
            {
                // Joint colour, style and width are the defaults; a layer name containing Hokyo or
                // Other swaps only the colour, with Hokyo checked first.
                Color color = Rbf.ColorJoint;
                DashStyle style = Rbf.StyleJoint;
                float width = Rbf.WidthJoint;
                if (layer.IndexOf("Hokyo") != -1)
                    color = Rbf.ColorHokyo;
                else if (layer.IndexOf("Other") != -1)
                    color = Rbf.ColorOther;

                for (int k = 0; k < dp.Points.Count; k++)
                {
                    if (dp.Points[k].Layer == layer)
                    {
                        // Only the presence of IsSpecial and UserChanged matters, not their
                        // values; IsSpecial points turn red.
                        if (dp.Points[k].Info.ContainsKey("IsSpecial"))
                            dp.Points[k].Color = Color.Red;
                        else
                            dp.Points[k].Color = color;
                        // UserChanged is applied after IsSpecial, so a point with both keys ends
                        // up lime rather than red.
                        if (dp.Points[k].Info.ContainsKey("UserChanged"))
                            dp.Points[k].Color = Color.Lime;
                        // Style and width are reset on every point of the layer whatever colour it
                        // gets.
                        dp.Points[k].Style = style;
                        dp.Points[k].Width = width;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }

        }
        #endregion
    }
}
