/*
 * Provides lookup and loading helpers for the partial Rbf class, mostly keyed on the diameter
 * names D10 to D25: fixed weights and colors, per-instance marker shapes, and two-way conversion
 * between marker symbols and PointShapeEnum. GetBarShape(Lines) turns a set of straight segments
 * into a one-letter code. It counts the segments, groups them by orientation and checks that their
 * endpoints join in a fixed order. The table readers parse a whole XML file into a fresh DataSet
 * on every call, then either return one named table or report whether it has rows;
 * m_BaseInfoFileName supplies the unit, parts and cut-length tables, while the others take a path.
 * The remaining methods shorten dimension strings and read customer and contractor names from the
 * database file at m_Db, either into the shared m_CustomerList and m_ContractorList or into a new
 * list, and every file or database method rethrows any failure as ApplicationException.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using SYRALIO;

namespace RebarFactory
{
    public partial class Rbf : IDisposable
    {
        /// <summary>
        /// Matching is exact and case-sensitive on six keys, and each returns its fixed float. Any
        /// other text gives 0 rather than an error, including null, "d10" or "D10 " with a trailing
        /// space, so a caller that multiplies by a length silently gets 0.
        /// </summary>
        public static float GetBarWeight(string diameter)
        {
            if (diameter == "D10") return 0.56f;
            else if (diameter == "D13") return 0.995f;
            else if (diameter == "D16") return 1.56f;
            else if (diameter == "D19") return 2.25f;
            else if (diameter == "D22") return 3.04f;
            else if (diameter == "D25") return 3.98f;
            else return 0;
        }

        /// <summary>
        /// Compares the whole string exactly, so the symbols must use the same fullwidth plus and
        /// slash characters as the literals below; empty, null or unknown text yields defaultShape.
        /// For the six listed shapes this is the inverse of GetBarShapeString. From instance code,
        /// a call with one string argument binds to the instance GetBarShape(string bar) overload
        /// instead, because C# prefers the candidate that needs no default argument.
        /// </summary>
        public static PointShapeEnum GetBarShape(string display, PointShapeEnum defaultShape = PointShapeEnum.LowerAndUpper)
        {
            if (display == "×")
            {
                return PointShapeEnum.Cross;
            }
            else if (display == "〇")
            {
                return PointShapeEnum.Circle;
            }
            else if (display == "〇＋／")
            {
                return PointShapeEnum.CircleQuarter;
            }
            else if (display == "〇＋×")
            {
                return PointShapeEnum.CircleCross;
            }
            else if (display == "◎")
            {
                return PointShapeEnum.DoubleCircleFilled;
            }
            else if (display == "◎＋×")
            {
                return PointShapeEnum.DoubleCircleQuarter;
            }
            else
            {
                return defaultShape;
            }
        }

        /// <summary>
        /// Shapes outside the six handled here, including the LowerAndUpper default of the parser
        /// overload, become an empty string. So LowerAndUpper survives a round trip through the
        /// symbol parser only when that parser's defaultShape is LowerAndUpper.
        /// </summary>
        public static string GetBarShapeString(PointShapeEnum shape)
        {
            if (shape == PointShapeEnum.Cross)
            {
                return "×";
            }
            else if (shape == PointShapeEnum.Circle)
            {
                return "〇";
            }
            else if (shape == PointShapeEnum.CircleQuarter)
            {
                return "〇＋／";
            }
            else if (shape == PointShapeEnum.CircleCross)
            {
                return "〇＋×";
            }
            else if (shape == PointShapeEnum.DoubleCircleFilled)
            {
                return "◎";
            }
            else if (shape == PointShapeEnum.DoubleCircleQuarter)
            {
                return "◎＋×";
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// The segment count picks the branch, and the endpoint equalities inside it decide the
        /// letter. Any set that matches no test falls through to an empty string, as does any count
        /// above five. The Find calls return the first match or null, so when two segments share an
        /// orientation only the first is examined in the branches that use Find.
        /// </summary>
        public static string GetBarShape(Lines lines)
        {
            // Returns before ToList is called, so an empty collection never reaches the count
            // branches.
            if (lines.Count == 0)
            {
                return String.Empty;
            }
            List<LineObject> llist = lines.ToList();
            if (llist.Count == 1)
            {
                // A single segment is "I" when vertical and "Y" when horizontal; a sloped single
                // segment matches neither and ends with an empty string.
                if (llist[0].IsVertical)
                {
                    return "I";
                }
                else if (llist[0].IsHorizontal)
                {
                    return "Y";
                }
            }
            else if (llist.Count == 2)
            {
                // Each lookup may be null, which is why every test below checks for null before
                // comparing endpoints.
                LineObject vl = llist.Find(l => l.IsVertical);
                LineObject hl = llist.Find(l => l.IsHorizontal);
                LineObject up = llist.Find(l => l.IsUpward);
                LineObject down = llist.Find(l => l.IsDownward);
                // "L" needs the vertical segment's Bottom to equal the horizontal segment's Left,
                // meaning the two share that endpoint. The tests run in order, so a pair that
                // could satisfy two of them gets the first letter.
                if (vl is not null && hl is not null && vl.Bottom == hl.Left)
                {
                    return "L";
                }
                else if (vl is not null && up is not null && vl.Bottom == up.Left)
                {
                    // "R" is a vertical segment whose Bottom joins the Left end of a rising
                    // segment.
                    return "R";
                }
                else if (up is not null && down is not null && down.Right == up.Left)
                {
                    // "V" is a falling segment whose Right end meets the Left end of a rising one.
                    return "V";
                }
            }
            else if (llist.Count == 3)
            {
                LineObject vl = llist.Find(l => l.IsVertical);
                LineObject hl = llist.Find(l => l.IsHorizontal);
                LineObject up = llist.Find(l => l.IsUpward);
                LineObject down = llist.Find(l => l.IsDownward);
                // With a vertical, a horizontal and a rising segment, "J" is the chain vertical →
                // horizontal → rising and "S" is vertical → rising → horizontal. If neither chain
                // holds, the method returns empty without trying "U".
                if (vl is not null && hl is not null && up is not null)
                {
                    if (vl.Bottom == hl.Left && hl.Right == up.Left)
                    {
                        return "J";
                    }
                    else if (vl.Bottom == up.Left && up.Right == hl.Left)
                    {
                        return "S";
                    }
                }
                else if (down is not null && hl is not null && up is not null)
                {
                    if (down.Right == hl.Left && hl.Right == up.Left)
                    {
                        // "U" is the chain falling → horizontal → rising, joined Right-to-Left at
                        // each step.
                        return "U";
                    }
                }
            }
            else if (llist.Count == 4)
            {
                // vlist and slist keep every match, unlike Find, because the four-segment shapes
                // need two of an orientation.
                List<LineObject> vlist = llist.FindAll(l => l.IsVertical);
                List<LineObject> slist = llist.FindAll(l => l.IsHorizontal);
                LineObject up = llist.Find(l => l.IsUpward);
                LineObject down = llist.Find(l => l.IsDownward);

                if (vlist.Count == 2 && slist.Count == 2)
                {
                    // The horizontal with the smaller Sy is taken as lower. ReferenceEquals picks
                    // the other object even when both segments have equal coordinates, so lower
                    // and upper are never the same instance.
                    var lower = slist.OrderBy((l) => l.Sy).FirstOrDefault();
                    var upper = slist.Find((l) => !ReferenceEquals(l, lower));
                    var left = vlist.OrderBy((l) => l.Sx).FirstOrDefault();
                    var right = vlist.Find((l) => !ReferenceEquals(l, left));
                    // "H" here is a closed frame: each end of lower meets the Bottom of the left
                    // and right verticals, and each end of upper meets their Tops. All four
                    // corners must match.
                    if (lower.Left == left.Bottom && lower.Right == right.Bottom && upper.Left == left.Top && upper.Right == right.Top)
                    {
                        return "H";
                    }
                }
                else if (vlist.Count == 1 && slist.Count == 2 && up is not null)
                {
                    // "K" chains the single vertical's Bottom to lower's Left, then lower → rising
                    // → upper. This branch runs only when the first four-segment condition is
                    // false.
                    var lower = slist.OrderBy((l) => l.Sy).FirstOrDefault();
                    var upper = slist.Find((l) => !ReferenceEquals(l, lower));
                    if (vlist[0].Bottom == lower.Left && lower.Right == up.Left && up.Right == upper.Left)
                    {
                        return "K";
                    }
                }
                else if (slist.Count == 2 && down is not null && up is not null)
                {
                    // The two horizontals are ordered by the X of their Left endpoint. "X" needs
                    // the chain left → falling → rising → right. This test runs only when both
                    // earlier four-segment conditions are false.
                    var left = slist.OrderBy(l => l.Left.X).FirstOrDefault();
                    var right = slist.Find(l => !ReferenceEquals(l, left));
                    if (left.Right == down.Left && down.Right == up.Left && up.Right == right.Left)
                    {
                        return "X";
                    }
                }
            }
            else if (llist.Count == 5)
            {
                // Five segments allow two patterns, chosen by how many horizontals are present.
                List<LineObject> slist = llist.FindAll(l => l.IsHorizontal);
                List<LineObject> vlist = llist.FindAll(l => l.IsVertical);
                LineObject up = llist.Find(l => l.IsUpward);
                LineObject down = llist.Find(l => l.IsDownward);

                // Any five-segment set with exactly two horizontals and at least three verticals
                // is reported as "H"; no endpoints are compared in this case.
                if (slist.Count == 2 && vlist.Count > 2)
                {
                    return "H";

                }
                else if (slist.Count == 3 && up is not null && down is not null)
                {
                    // The three horizontals are sorted with LineSortComparer set to CompareY
                    // false. The "W" test then needs the order to follow the chain r0 → falling →
                    // r1 → rising → r2, so a change to that comparer changes which sets match.
                    var SL = new LineSortComparer();
                    SL.CompareY = false;
                    slist.Sort(SL);
                    LineObject r0 = slist[0];
                    LineObject r1 = slist[1];
                    LineObject r2 = slist[2];
                    if (r0.Right == down.Left && down.Right == r1.Left && r1.Right == up.Left && up.Right == r2.Left)
                    {
                        return "W";
                    }
                }
            }
            // Shared exit for every unmatched case, so callers test for an empty string rather
            // than null.
            return string.Empty;
        }

        public static Color GetBarColor(string diameter)
        {
            // Colors come from the static ColorD10 to ColorD25 members; any other diameter,
            // including null, is drawn in Color.Black.
            if (diameter == "D10") return ColorD10;
            else if (diameter == "D13") return ColorD13;
            else if (diameter == "D16") return ColorD16;
            else if (diameter == "D19") return ColorD19;
            else if (diameter == "D22") return ColorD22;
            else if (diameter == "D25") return ColorD25;
            else return Color.Black;
        }

        public PointShapeEnum GetBarShape(string bar)
        {
            // Reads the per-instance m_ShapeD10 to m_ShapeD25 values. Unlike the weight and color
            // lookups, any unknown or null name falls through to m_ShapeD25 instead of a neutral
            // default.
            if (bar == "D10") return m_ShapeD10;
            else if (bar == "D13") return m_ShapeD13;
            else if (bar == "D16") return m_ShapeD16;
            else if (bar == "D19") return m_ShapeD19;
            else if (bar == "D22") return m_ShapeD22;
            else return m_ShapeD25;
        }

        /// <summary>
        /// 単価情報テーブル取得
        /// </summary>
        public DataTable GetUnitInfoTable()
        {
            // Parses the entire file named by m_BaseInfoFileName into a new DataSet on every call;
            // nothing is cached. The same file also feeds the PartsInfo and CutLength readers, so
            // fetching all three parses it three times. Returns null when the file has no UnitInfo
            // table.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                // The explicit existence check turns a missing file into FileNotFoundException
                // before any stream is opened; the catch below still rewraps it.
                if (!File.Exists(m_BaseInfoFileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", m_BaseInfoFileName);
                }
                fs = new FileStream(m_BaseInfoFileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                // With no resolver, the reader does not fetch external DTDs or entities that the
                // document refers to.
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                // When the document carries no schema, ReadXml infers tables from its element
                // structure, so the table name tested below must match the element names in the
                // file.
                dataset.ReadXml(xmlreader);
                // Closing here releases the file before the table is returned. The finally block
                // closes the reader again only if it is still open, which covers the paths where
                // ReadXml or the constructor threw.
                xmlreader.Close();
                fs.Close();
                if (dataset.Tables.Contains("UnitInfo"))
                {
                    return dataset.Tables["UnitInfo"];
                }
                return null;
            }
            catch (Exception ex)
            {
                // Only the message survives: the original exception type, inner exception and
                // stack are dropped. A missing file and malformed XML therefore both reach the
                // caller as ApplicationException.
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// 部品情報テーブル取得
        /// </summary>
        public DataTable GetPartsInfoTable()
        {
            // Same parse-and-pick pattern as the unit-info reader, over the same base info file,
            // but returns the PartsInfo table or null.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                if (!File.Exists(m_BaseInfoFileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", m_BaseInfoFileName);
                }
                fs = new FileStream(m_BaseInfoFileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                // A PartsInfo table with no rows is still returned; only a file without that table
                // yields null. ExistPartsInfoTable is the check that distinguishes an empty table.
                if (dataset.Tables.Contains("PartsInfo"))
                {
                    return dataset.Tables["PartsInfo"];
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// カットオフ値テーブル取得
        /// </summary>
        public DataTable GetCutLengthTable()
        {
            // Returns the CutLength table from the base info file, or null, parsing the file
            // afresh each time.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                if (!File.Exists(m_BaseInfoFileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", m_BaseInfoFileName);
                }
                fs = new FileStream(m_BaseInfoFileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                if (dataset.Tables.Contains("CutLength"))
                {
                    return dataset.Tables["CutLength"];
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// 継手テーブル取得
        /// </summary>
        public DataTable[] GetJointTable(string fileName)
        {
            // Unlike the base-info readers, the path comes from the caller, and the result is an
            // array holding the Joint and JointLength tables.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                // The two-slot array is created before the file is read, so both slots stay null
                // unless both tables are found. Callers must test the elements, because the array
                // itself is never null on a normal return.
                DataTable[] dataTable = new DataTable[2];
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", fileName);
                }
                fs = new FileStream(fileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                // Both tables are required together; a file with only one of them yields two null
                // slots rather than a partial result.
                if (dataset.Tables.Contains("Joint") && dataset.Tables.Contains("JointLength"))
                {
                    dataTable[0] = dataset.Tables["Joint"];
                    dataTable[1] = dataset.Tables["JointLength"];
                }
                return dataTable;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// スラブテーブル取得
        /// </summary>
        public DataTable GetSlabTable(string fileName)
        {
            // Reads the caller's file and returns its Slab table, or null when the file has none.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", fileName);
                }
                fs = new FileStream(fileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                if (dataset.Tables.Contains("Slab"))
                {
                    return dataset.Tables["Slab"];
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// ブロック部品テーブル取得
        /// </summary>
        public DataTable GetBlockPartsTable(string fileName)
        {
            // Reads the caller's file and returns its BlockParts table, or null when the file has
            // none.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", fileName);
                }
                fs = new FileStream(fileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                if (dataset.Tables.Contains("BlockParts"))
                {
                    return dataset.Tables["BlockParts"];
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// 配筋部部品テーブル取得
        /// </summary>
        public DataTable GetBarPartsTable(string fileName)
        {
            // Reads the caller's file and returns its BarParts table, or null when the file has
            // none.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", m_BaseInfoFileName);
                }
                fs = new FileStream(fileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                if (dataset.Tables.Contains("BarParts"))
                {
                    return dataset.Tables["BarParts"];
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// 単価情報テーブルの存在確認
        /// </summary>
        public bool ExistUnitInfoTable()
        {
            // Answers by parsing the whole file again. It is true only when UnitInfo exists with
            // at least one row. A missing file throws (wrapped) rather than returning false, so
            // callers cannot use this to probe for the file.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                if (!File.Exists(m_BaseInfoFileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", m_BaseInfoFileName);
                }
                fs = new FileStream(m_BaseInfoFileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                if (dataset.Tables.Contains("UnitInfo"))
                {
                    // An UnitInfo table that is present but has zero rows counts as absent.
                    if (dataset.Tables["UnitInfo"].Rows.Count > 0) return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// 部品情報テーブルの存在確認
        /// </summary>
        public bool ExistPartsInfoTable()
        {
            // Same check as ExistUnitInfoTable, applied to PartsInfo in the base info file: true
            // only with at least one row.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                if (!File.Exists(m_BaseInfoFileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", m_BaseInfoFileName);
                }
                fs = new FileStream(m_BaseInfoFileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                if (dataset.Tables.Contains("PartsInfo"))
                {
                    if (dataset.Tables["PartsInfo"].Rows.Count > 0) return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// カットオフ値テーブルの存在確認
        /// </summary>
        public bool ExistCutLengthTable()
        {
            // True only when the base info file holds a CutLength table with at least one row; a
            // missing file throws.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                if (!File.Exists(m_BaseInfoFileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", m_BaseInfoFileName);
                }
                fs = new FileStream(m_BaseInfoFileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                if (dataset.Tables.Contains("CutLength"))
                {
                    if (dataset.Tables["CutLength"].Rows.Count > 0) return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// 継手テーブルの存在確認
        /// </summary>
        public bool ExistJointTable(string fileName)
        {
            // Both Joint and JointLength must exist, matching what GetJointTable needs before it
            // fills its array.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", fileName);
                }
                fs = new FileStream(fileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                if (dataset.Tables.Contains("Joint") && dataset.Tables.Contains("JointLength"))
                {
                    // Each of the two tables needs at least one row; an empty JointLength alone
                    // makes the result false.
                    if (dataset.Tables["Joint"].Rows.Count > 0 && dataset.Tables["JointLength"].Rows.Count > 0) return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// スラブテーブルの存在確認
        /// </summary>
        public bool ExistSlabTable(string fileName)
        {
            // True only when the caller's file holds a Slab table with rows; a missing file throws
            // instead of returning false.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", fileName);
                }
                fs = new FileStream(fileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                if (dataset.Tables.Contains("Slab"))
                {
                    if (dataset.Tables["Slab"].Rows.Count > 0) return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// ブロック部品テーブルの存在確認
        /// </summary>
        public bool ExistBlockPartsTable(string fileName)
        {
            // True only when the caller's file holds a BlockParts table with rows.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", fileName);
                }
                fs = new FileStream(fileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                if (dataset.Tables.Contains("BlockParts"))
                {
                    if (dataset.Tables["BlockParts"].Rows.Count > 0) return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// 配筋部部品テーブルの存在確認
        /// </summary>
        public bool ExistBarPartsTable(string fileName)
        {
            // True only when the caller's file holds a BarParts table with rows; a missing file
            // throws wrapped as ApplicationException.
            DataSet dataset = null;
            FileStream fs = null;
            XmlTextReader xmlreader = null;
            try
            {
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。", fileName);
                }
                fs = new FileStream(fileName, FileMode.Open);
                xmlreader = new XmlTextReader(fs);
                xmlreader.XmlResolver = null;
                dataset = new DataSet("Rbf");
                dataset.ReadXml(xmlreader);
                xmlreader.Close();
                fs.Close();
                if (dataset.Tables.Contains("BarParts"))
                {
                    if (dataset.Tables["BarParts"].Rows.Count > 0) return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dataset != null) dataset.Dispose();
                if (xmlreader != null && xmlreader.ReadState != ReadState.Closed) xmlreader.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// 図の寸法短縮処理
        /// </summary>
        /// <param name="length">長さ</param>
        public static string GetShorteningLength(string length)
        {
            // Non-numeric text skips the conversion entirely and is returned unchanged.
            if (Information.IsNumeric(length))
            {
                float len = System.Convert.ToSingle(length);
                // Float remainder tests for exact multiples of either divisor. For example, 1200
                // gives remainders 290 and 200, so "1200" is returned as is.
                if (len % 455 == 0 || len % 500 == 0)
                {
                    // "0000" pads to at least four digits and the first two characters are kept.
                    // For example, 1000 → "1000" → "10"; 455 → "0455" → "04"; 13500 → "13500" →
                    // "13"; 0 → "0000" → "00".
                    return len.ToString("0000").Substring(0, 2);
                }
            }
            return length;
        }

        /// <summary>
        /// 得意先リストを作成
        /// </summary>
        public void SetCustomerList()
        {
            // Rebuilds the shared m_CustomerList from the M01_Customer table in the database file
            // at m_Db.
            DataBase db = null;
            DataTable dt = null;
            try
            {
                // When the database file is missing this returns without clearing, so
                // m_CustomerList keeps whatever it held before.
                if (!File.Exists(m_Db)) return;
                db = new DataBase(m_Db);
                db.Connect();
                // These filter and order strings are passed unchanged to DataBase.GetTable.
                string filter = "F_Show = TRUE";
                string order = "F_Code";
                dt = db.GetTable("M01_Customer", filter, order);
                // Clearing happens only after the query has returned, so a query that throws
                // leaves the previous list untouched.
                m_CustomerList.Clear();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // Carriage returns and line feeds are stripped, so a stored name "A\r\nB" is
                    // added as "AB".
                    string line = dr["F_Name"].ToString().Replace("\r", "").Replace("\n", "");
                    m_CustomerList.Add(line);
                }
            }
            catch (Exception ex)
            {
                // Unlike the sibling methods, this wrapper appends the class and method name to
                // the message.
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".SetCustomerList)");
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (db != null) db.Dispose();
            }
        }

        /// <summary>
        /// 業者リストを作成
        /// </summary>
        public void SetContractorList()
        {
            // Rebuilds m_ContractorList from M03_Contractor in the same way customers are loaded.
            // A missing database file leaves the list as it was, and only the message survives a
            // failure.
            DataBase db = null;
            DataTable dt = null;
            try
            {
                if (!File.Exists(m_Db)) return;
                db = new DataBase(m_Db);
                db.Connect();
                string filter = "F_Show = TRUE";
                string order = "F_Code";
                dt = db.GetTable("M03_Contractor", filter, order);
                // Cleared after GetTable succeeds, so the list is replaced whole or not at all.
                m_ContractorList.Clear();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    string line = dr["F_Name"].ToString().Replace("\r", "").Replace("\n", "");
                    m_ContractorList.Add(line);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (db != null) db.Dispose();
            }
        }

        /// <summary>
        /// 得意先コードの取得
        /// </summary>
        public string GetCustomerCode(string customer)
        {
            // Looks up the code for a customer by exact name. An empty string means either no
            // match or no database file, so callers cannot tell these apart.
            DataBase db = null;
            DataTable dt = null;
            try
            {
                if (!File.Exists(m_Db)) return string.Empty;
                db = new DataBase(m_Db);
                db.Connect();
                // Null becomes an empty name, and each single quote is doubled so it stays inside
                // the literal; for example a'b gives F_Name = 'a''b'.
                string filter = "F_Name = '" + (customer ?? string.Empty).Replace("'", "''") + "'";
                string order = string.Empty;
                dt = db.GetTable("M01_Customer", filter, order);
                // When several rows share the name, the code of the first row returned is used.
                if (dt.Rows.Count > 0) return dt.Rows[0]["F_Code"].ToString();
                return string.Empty;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (db != null) db.Dispose();
            }
        }

        /// <summary>
        /// 得意先リストを作成
        /// </summary>
        public List<string> GetCustomerList(string filter)
        {
            // Builds and returns a new list and leaves m_CustomerList untouched. With no database
            // file it returns an empty list rather than throwing.
            DataBase db = null;
            DataTable dt = null;
            try
            {
                List<string> customerList = new List<string>();
                if (File.Exists(m_Db))
                {
                    // "全て" clears the filter, and each kana row label becomes OR-ed LIKE tests on
                    // the first character of F_Kana. Voiced forms are added for the カ, サ, タ and ハ
                    // rows only. Any other text, such as a hand-written expression, is passed
                    // through unchanged as the filter.
                    if (filter == "全て") filter = string.Empty;
                    else if (filter == "ア行") filter = "F_Kana LIKE 'ア%' OR F_Kana LIKE 'イ%' OR F_Kana LIKE 'ウ%' OR F_Kana LIKE 'エ%' OR F_Kana LIKE 'オ%'";
                    else if (filter == "カ行") filter = "F_Kana LIKE 'カ%' OR F_Kana LIKE 'キ%' OR F_Kana LIKE 'ク%' OR F_Kana LIKE 'ケ%' OR F_Kana LIKE 'コ%' OR F_Kana LIKE 'ガ%' OR F_Kana LIKE 'ギ%' OR F_Kana LIKE 'グ%' OR F_Kana LIKE 'ゲ%' OR F_Kana LIKE 'ゴ%'";
                    else if (filter == "サ行") filter = "F_Kana LIKE 'サ%' OR F_Kana LIKE 'シ%' OR F_Kana LIKE 'ス%' OR F_Kana LIKE 'セ%' OR F_Kana LIKE 'ソ%' OR F_Kana LIKE 'ザ%' OR F_Kana LIKE 'ジ%' OR F_Kana LIKE 'ズ%' OR F_Kana LIKE 'ゼ%' OR F_Kana LIKE 'ゾ%'";
                    else if (filter == "タ行") filter = "F_Kana LIKE 'タ%' OR F_Kana LIKE 'チ%' OR F_Kana LIKE 'ツ%' OR F_Kana LIKE 'テ%' OR F_Kana LIKE 'ト%' OR F_Kana LIKE 'ダ%' OR F_Kana LIKE 'ヂ%' OR F_Kana LIKE 'ヅ%' OR F_Kana LIKE 'デ%' OR F_Kana LIKE 'ド%'";
                    else if (filter == "ナ行") filter = "F_Kana LIKE 'ナ%' OR F_Kana LIKE 'ニ%' OR F_Kana LIKE 'ヌ%' OR F_Kana LIKE 'ネ%' OR F_Kana LIKE 'ノ%'";
                    else if (filter == "ハ行") filter = "F_Kana LIKE 'ハ%' OR F_Kana LIKE 'ヒ%' OR F_Kana LIKE 'フ%' OR F_Kana LIKE 'ヘ%' OR F_Kana LIKE 'ホ%' OR F_Kana LIKE 'バ%' OR F_Kana LIKE 'ビ%' OR F_Kana LIKE 'ブ%' OR F_Kana LIKE 'ベ%' OR F_Kana LIKE 'ボ%'";
                    else if (filter == "マ行") filter = "F_Kana LIKE 'マ%' OR F_Kana LIKE 'ミ%' OR F_Kana LIKE 'ム%' OR F_Kana LIKE 'メ%' OR F_Kana LIKE 'モ%'";
                    else if (filter == "ヤ行") filter = "F_Kana LIKE 'ヤ%' OR F_Kana LIKE 'ユ%' OR F_Kana LIKE 'ヨ%'";
                    else if (filter == "ラ行") filter = "F_Kana LIKE 'ラ%' OR F_Kana LIKE 'リ%' OR F_Kana LIKE 'ル%' OR F_Kana LIKE 'レ%' OR F_Kana LIKE 'ロ%'";
                    else if (filter == "ワ行") filter = "F_Kana LIKE 'ワ%' OR F_Kana LIKE 'ヲ%' OR F_Kana LIKE 'ン%'";
                    // The connection is opened only after the label has been translated, and only
                    // when the database file exists.
                    db = new DataBase(m_Db);
                    db.Connect();
                    string order = "F_Code";
                    dt = db.GetTable("M01_Customer", filter, order);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow dr = dt.Rows[i];
                        // Names are flattened to a single line the same way as in SetCustomerList,
                        // so both lists hold comparable strings.
                        string line = dr["F_Name"].ToString().Replace("\r", "").Replace("\n", "");
                        customerList.Add(line);
                    }
                }
                return customerList;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (db != null) db.Dispose();
            }
        }

    }
}
