namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// 継手筋の割付 (割付>継手筋). Where units of one group meet, a joint point is placed on that
    /// group's joint layer: riser and integrated units (Beam, Integrated) on BeamJoint with the main
    /// and web bars, base and integrated units (Base, Integrated) on BaseJoint with the base
    /// auxiliary bars. Rbf.GetUnitJointType names the meeting; the setting file's Joint table gives
    /// the mark for each meeting and bar (F_Joint, F_Bar, F_Mark, F_Order) and its JointLength
    /// table the lap (F_Length) and anchor (F_Anchor) lengths per diameter.
    /// A point carries JointParts "code,qty|…", JointDetail "code,qty,bar|…", JointType and
    /// Symbol (read by the estimate, the drawings and frm3D), and IsSpecial when a special joint
    /// (HA, OA, Z, U) is used. Codes are two diameter digits, the mark, '-' and the lengths:
    /// 13S-1040 (lap both sides), 13C-520x520 (corner), 13C-520x455 (stem anchored in a T),
    /// 13HA-520x120x520 / 13OA-520x120x520 (cranked over a level step of 120).
    /// </summary>
    public partial class Joint : IDisposable
    {
        private string m_ClassName = "Joint";
        private Rbf m_Rbf = null;
        private DrawingPanel m_Dp = null;
        private DataTable m_JointTable = null;
        private DataTable m_LengthTable = null;
        private Dictionary<LineObject, UnitObject> m_Units = new Dictionary<LineObject, UnitObject>();
        private float m_MaxDistanceUsingSJ = 0f;
        private bool m_UpperMainBar = false;
        private bool m_LowerMainBar = false;
        private bool m_MidBar = false;
        private bool m_TransmitBar = false;

        /// <summary>Directions in which a unit leaves a joint point.</summary>
        private enum Way { Up, Down, Left, Right }

        public Joint(Rbf rbf, DrawingPanel dp)
        {
            m_Rbf = rbf;
            m_Dp = dp;
            m_MaxDistanceUsingSJ = rbf.MaxDistanceUsingSJ;
        }

        /// <summary>主筋(上) に継手筋を割り付ける</summary>
        public bool UpperMainBar { get { return m_UpperMainBar; } set { m_UpperMainBar = value; } }
        /// <summary>主筋(下) に継手筋を割り付ける</summary>
        public bool LowerMainBar { get { return m_LowerMainBar; } set { m_LowerMainBar = value; } }
        /// <summary>腹筋 に継手筋を割り付ける</summary>
        public bool MidBar { get { return m_MidBar; } set { m_MidBar = value; } }
        /// <summary>ベース補助筋 に継手筋を割り付ける</summary>
        public bool TransmitBar { get { return m_TransmitBar; } set { m_TransmitBar = value; } }
        /// <summary>SJとHAに切り替えるクランク間隔: a level step above this turns S into HA and a corner C into OA.</summary>
        public float MaxDistanceUsingSJ { get { return m_MaxDistanceUsingSJ; } set { m_MaxDistanceUsingSJ = value; } }

        /// <summary>
        /// Places the joint points of both groups. A position that already holds a point on the
        /// joint layer (a locked one the caller kept) is left as it is.
        /// </summary>
        public void Assign(frmWaiting waiting)
        {
            try
            {
                ReadTables();
                string[] beamLayers = { LayerEnum.Beam.ToString(), LayerEnum.Integrated.ToString() };
                string[] baseLayers = { LayerEnum.Base.ToString(), LayerEnum.Integrated.ToString() };
                List<string> beamKinds = new List<string>();
                if (m_UpperMainBar) beamKinds.Add("UpperMainBar");
                if (m_LowerMainBar) beamKinds.Add("LowerMainBar");
                if (m_MidBar) beamKinds.Add("MidBar");
                List<string> baseKinds = new List<string>();
                if (m_TransmitBar) baseKinds.Add("TransmitBar");

                List<LineObject> beamUnits = m_Rbf.GetUnits(m_Dp, beamLayers);
                List<LineObject> baseUnits = m_Rbf.GetUnits(m_Dp, baseLayers);
                waiting.ShowCancelButton = false;
                waiting.PgbMin = 0;
                waiting.PgbMax = beamUnits.Count + baseUnits.Count;
                waiting.PgbValue = 0;
                waiting.Show();
                waiting.Refresh();

                int count = 0;
                AssignGroup(beamUnits, beamLayers, LayerEnum.BeamJoint.ToString(), beamKinds, waiting, ref count);
                AssignGroup(baseUnits, baseLayers, LayerEnum.BaseJoint.ToString(), baseKinds, waiting, ref count);
                waiting.Close();
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".Assign)");
            }
        }

        public void Dispose()
        {
            foreach (UnitObject uo in m_Units.Values)
            {
                if (uo != null) uo.Dispose();
            }
            m_Units.Clear();
            if (m_JointTable != null) m_JointTable.Dispose();
            if (m_LengthTable != null) m_LengthTable.Dispose();
        }

        /// <summary>
        /// The Joint and JointLength tables of the job's setting file, or of the table folder's
        /// copy when the job folder has none.
        /// </summary>
        private void ReadTables()
        {
            string file = m_Rbf.CurrentJobFolder + @"\" + m_Rbf.SettingFile + ".Setting.xml";
            if (!File.Exists(file)) file = m_Rbf.TableFolder + @"\" + m_Rbf.SettingFile + ".Setting.xml";
            DataTable[] tables = m_Rbf.GetJointTable(file);
            if (tables[0] == null || tables[1] == null)
                throw new ApplicationException("設定ﾌｧｲﾙにJoint, JointLengthﾃｰﾌﾞﾙがありません。\n" + file);
            m_JointTable = tables[0];
            m_LengthTable = tables[1];
        }

        private void AssignGroup(List<LineObject> units, string[] layers, string jointLayer, List<string> kinds, frmWaiting waiting, ref int count)
        {
            List<PointF> done = new List<PointF>();
            for (int i = 0; i < units.Count; i++)
            {
                waiting.PgbValue = count++;
                LineObject unit = units[i];
                if (kinds.Count == 0 || !(unit.IsHorizontal || unit.IsVertical)) continue;
                PointF[] ends = unit.IsHorizontal ? new PointF[] { unit.Left, unit.Right } : new PointF[] { unit.Bottom, unit.Top };
                foreach (PointF end in ends)
                {
                    if (done.Exists(p => ObjectBase.Distance(p, end) < ObjectBase.Tolerance)) continue;
                    done.Add(end);
                    if (m_Dp.Points.Search(new string[] { jointLayer }, end) != null) continue;
                    AssignPoint(unit, end, layers, jointLayer, kinds);
                }
            }
        }

        /// <summary>
        /// One meeting point: the units ending there and the one passing through decide the
        /// entries; nothing is placed at a free end or when no entry results.
        /// </summary>
        private void AssignPoint(LineObject unit, PointF point, string[] layers, string jointLayer, List<string> kinds)
        {
            UnitJointEnum type = m_Rbf.GetUnitJointType(m_Dp, unit, point, layers);
            if (type == UnitJointEnum.End || type == UnitJointEnum.None) return;

            Dictionary<Way, LineObject> ends = new Dictionary<Way, LineObject>();
            Lines lines = m_Dp.Lines.SearchByEnds(layers, point);
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i].IsHorizontal || lines[i].IsVertical) ends[GetWay(lines[i], point)] = lines[i];
            }

            List<string[]> entries = new List<string[]>();
            string jointType = type.ToString();
            string symbol = string.Empty;
            switch (type)
            {
                case UnitJointEnum.Straight:
                case UnitJointEnum.PenetratingCross:
                    {
                        bool horizontal = unit.IsHorizontal;
                        AddPair(entries, type, ends, horizontal, kinds);
                        symbol = horizontal ? SymbolEnum.S1.ToString() : SymbolEnum.S2.ToString();
                        break;
                    }
                case UnitJointEnum.Cross:
                    AddPair(entries, type, ends, true, kinds);
                    AddPair(entries, type, ends, false, kinds);
                    symbol = SymbolEnum.S1.ToString();
                    break;
                case UnitJointEnum.Corner:
                    {
                        bool up = ends.ContainsKey(Way.Up);
                        bool right = ends.ContainsKey(Way.Right);
                        LineObject h = right ? ends[Way.Right] : ends[Way.Left];
                        LineObject v = up ? ends[Way.Up] : ends[Way.Down];
                        foreach (string kind in kinds) AddEntry(entries, type, kind, h, v, false, true, 1);
                        symbol = (right ? (up ? SymbolEnum.C1 : SymbolEnum.C2) : (up ? SymbolEnum.C3 : SymbolEnum.C4)).ToString();
                        break;
                    }
                case UnitJointEnum.T:
                    {
                        Way stem = GetWay(unit, point);
                        LineObject through = m_Dp.Lines.SearchByPoint(layers, point, false).Find(l => l.IsHorizontal != unit.IsHorizontal);
                        if (through == null) return;
                        foreach (string kind in kinds) AddEntry(entries, type, kind, unit, through, true, false, 2);
                        symbol = (stem == Way.Up ? SymbolEnum.T1 : stem == Way.Down ? SymbolEnum.T2 : stem == Way.Left ? SymbolEnum.T3 : SymbolEnum.T4).ToString();
                        jointType = (stem == Way.Up ? JointShapeEnum.TBottom : stem == Way.Down ? JointShapeEnum.TTop : stem == Way.Left ? JointShapeEnum.TRight : JointShapeEnum.TLeft).ToString();
                        break;
                    }
                case UnitJointEnum.Three:
                    {
                        // The two opposite units run through and are lapped as at a straight
                        // joint; the third, the stem, is anchored into them.
                        bool horizontal = ends.ContainsKey(Way.Left) && ends.ContainsKey(Way.Right);
                        Way stem = horizontal ? (ends.ContainsKey(Way.Up) ? Way.Up : Way.Down) : (ends.ContainsKey(Way.Right) ? Way.Right : Way.Left);
                        AddPair(entries, UnitJointEnum.Straight, ends, horizontal, kinds);
                        LineObject through = horizontal ? ends[Way.Left] : ends[Way.Up];
                        foreach (string kind in kinds) AddEntry(entries, type, kind, ends[stem], through, true, false, 1);
                        symbol = (stem == Way.Up ? SymbolEnum.C5 : stem == Way.Right ? SymbolEnum.C6 : stem == Way.Left ? SymbolEnum.C7 : SymbolEnum.C8).ToString();
                        jointType = (stem == Way.Up ? JointShapeEnum.ThreeBottom : stem == Way.Down ? JointShapeEnum.ThreeTop : stem == Way.Left ? JointShapeEnum.ThreeRight : JointShapeEnum.ThreeLeft).ToString();
                        break;
                    }
            }
            if (entries.Count == 0) return;

            // JointParts sums the quantities of equal codes, in the order they first appear.
            List<string> codes = new List<string>();
            Dictionary<string, int> sums = new Dictionary<string, int>();
            StringBuilder detail = new StringBuilder();
            foreach (string[] entry in entries)
            {
                if (!sums.ContainsKey(entry[0])) { codes.Add(entry[0]); sums[entry[0]] = 0; }
                sums[entry[0]] += Convert.ToInt32(entry[1]);
                if (detail.Length > 0) detail.Append("|");
                detail.Append(entry[0] + "," + entry[1] + "," + entry[2]);
            }
            StringBuilder parts = new StringBuilder();
            foreach (string code in codes)
            {
                if (parts.Length > 0) parts.Append("|");
                parts.Append(code + "," + sums[code].ToString());
            }

            PointObject po = new PointObject(point, string.Empty, PointShapeEnum.Ring, new SizeF(200f, 200f), Rbf.ColorJoint, Rbf.WidthJoint, Rbf.StyleJoint, jointLayer);
            po.Info.Set("JointParts", parts.ToString());
            po.Info.Set("JointDetail", detail.ToString());
            po.Info.Set("JointType", jointType);
            po.Info.Set("Symbol", symbol);
            if (m_Rbf.IsSpecialJoint(parts.ToString()))
            {
                po.Info.Set("IsSpecial", true);
                po.Color = Color.Red;
            }
            m_Dp.Points.Add(po);
        }

        /// <summary>Lap entries for the two opposite units of one axis, when both end here.</summary>
        private void AddPair(List<string[]> entries, UnitJointEnum type, Dictionary<Way, LineObject> ends, bool horizontal, List<string> kinds)
        {
            Way a = horizontal ? Way.Left : Way.Down;
            Way b = horizontal ? Way.Right : Way.Up;
            if (!ends.ContainsKey(a) || !ends.ContainsKey(b)) return;
            foreach (string kind in kinds) AddEntry(entries, type, kind, ends[a], ends[b], false, false, 1);
        }

        /// <summary>
        /// One entry per bar name of the kind: the table's mark for (type, kind), the larger
        /// diameter of the two units, as many as the unit with fewer bars has (times factor).
        /// anchor gives the second leg of a C the anchor length; corner lets a level step turn C
        /// into OA, as it turns S into HA anywhere.
        /// </summary>
        private void AddEntry(List<string[]> entries, UnitJointEnum type, string kind, LineObject unit1, LineObject unit2, bool anchor, bool corner, int factor)
        {
            string mark = GetMark(type, kind);
            if (mark == string.Empty) return;
            UnitObject uo1 = GetUnit(unit1);
            UnitObject uo2 = GetUnit(unit2);
            if (uo1 == null || uo2 == null) return;

            foreach (KeyValuePair<string, List<Bar>[]> group in GetBars(kind, uo1, uo2))
            {
                List<Bar> bars1 = group.Value[0];
                List<Bar> bars2 = group.Value[1];
                int n = Math.Min(bars1.Count, bars2.Count) * factor;
                if (n == 0) continue;

                float gap = 0f;
                if (kind == "UpperMainBar")
                    gap = Math.Abs(uo1.FootingTopLevel + MaxY(bars1) - uo2.FootingTopLevel - MaxY(bars2));
                else if (kind == "LowerMainBar")
                    gap = Math.Abs(uo1.FootingTopLevel + MinY(bars1) - uo2.FootingTopLevel - MinY(bars2));
                string m = mark;
                if (gap > m_MaxDistanceUsingSJ)
                {
                    if (m == JointEnum.S.ToString()) m = JointEnum.HA.ToString();
                    else if (m == JointEnum.C.ToString() && corner) m = JointEnum.OA.ToString();
                }

                string code = GetCode(m, GetDiameter(bars1, bars2), gap, anchor);
                if (code == null) continue;
                string name = group.Key;
                if (anchor && name.StartsWith("主筋(")) name = name.Replace("主筋(", "主筋_外(");
                entries.Add(new string[] { code, n.ToString(), name });
            }
        }

        /// <summary>The bar names of a kind with the bars each unit has under that name.</summary>
        private static Dictionary<string, List<Bar>[]> GetBars(string kind, UnitObject uo1, UnitObject uo2)
        {
            Dictionary<string, List<Bar>[]> bars = new Dictionary<string, List<Bar>[]>();
            if (kind == "TransmitBar")
            {
                // Bars left of the base centre (negative X) are the outer ones.
                bars["ベース補助筋_外"] = new List<Bar>[] { uo1.TransmitBars.FindAll(b => b.X < 0f), uo2.TransmitBars.FindAll(b => b.X < 0f) };
                bars["ベース補助筋_内"] = new List<Bar>[] { uo1.TransmitBars.FindAll(b => b.X >= 0f), uo2.TransmitBars.FindAll(b => b.X >= 0f) };
            }
            else if (kind == "UpperMainBar") bars["主筋(上)"] = new List<Bar>[] { uo1.UpperMainBars, uo2.UpperMainBars };
            else if (kind == "LowerMainBar") bars["主筋(下)"] = new List<Bar>[] { uo1.LowerMainBars, uo2.LowerMainBars };
            else if (kind == "MidBar") bars["腹筋"] = new List<Bar>[] { uo1.MidBars, uo2.MidBars };
            return bars;
        }

        /// <summary>F_Mark of the first row (by F_Order) for the joint type and bar; empty when none.</summary>
        private string GetMark(UnitJointEnum type, string kind)
        {
            string filter = "F_Joint = '" + type.ToString() + "' AND F_Bar = '" + kind + "'";
            DataRow[] rows = m_JointTable.Select(filter, "F_Order", DataViewRowState.CurrentRows);
            if (rows.Length == 0) return string.Empty;
            return rows[0]["F_Mark"].ToString();
        }

        /// <summary>
        /// The joint bar code for a mark. U and Z are the crank replacements chosen in
        /// frmCrankJoint and get no code here.
        /// </summary>
        private string GetCode(string mark, string diameter, float gap, bool anchor)
        {
            DataRow[] rows = m_LengthTable.Select("F_Diameter = '" + diameter + "'", string.Empty, DataViewRowState.CurrentRows);
            if (rows.Length == 0)
                throw new ApplicationException("継手長さﾃｰﾌﾞﾙに" + diameter + "が登録されていません。");
            string lap = Convert.ToSingle(rows[0]["F_Length"]).ToString("0");
            string anc = Convert.ToSingle(rows[0]["F_Anchor"]).ToString("0");
            string d = diameter.Replace("D", string.Empty);
            if (mark == JointEnum.S.ToString())
                return d + mark + "-" + (2f * Convert.ToSingle(rows[0]["F_Length"])).ToString("0");
            if (mark == JointEnum.C.ToString())
                return d + mark + "-" + lap + "x" + (anchor ? anc : lap);
            if (mark == JointEnum.H.ToString() || mark == JointEnum.HA.ToString() || mark == JointEnum.O.ToString() || mark == JointEnum.OA.ToString())
                return d + mark + "-" + lap + "x" + gap.ToString("0") + "x" + lap;
            return null;
        }

        /// <summary>The larger diameter among the bars, e.g. "D16" of D13 and D16.</summary>
        private static string GetDiameter(List<Bar> bars1, List<Bar> bars2)
        {
            string diameter = string.Empty;
            float max = 0f;
            foreach (Bar bar in bars1.Concat(bars2))
            {
                float value;
                if (float.TryParse(bar.Diameter.Replace("D", string.Empty), out value) && value > max)
                {
                    max = value;
                    diameter = bar.Diameter;
                }
            }
            return diameter;
        }

        private static float MaxY(List<Bar> bars) { return bars.Max(b => b.Y); }

        private static float MinY(List<Bar> bars) { return bars.Min(b => b.Y); }

        private static Way GetWay(LineObject line, PointF point)
        {
            if (line.IsHorizontal) return ObjectBase.Distance(line.Left, point) < ObjectBase.Tolerance ? Way.Right : Way.Left;
            return ObjectBase.Distance(line.Bottom, point) < ObjectBase.Tolerance ? Way.Up : Way.Down;
        }

        /// <summary>
        /// The unit's section read once (Rbf.GetFootingFile in the job folder); null when the
        /// unit has no name or its section file is missing (frmDesigner.Warning lets the user go
        /// on in that case).
        /// </summary>
        private UnitObject GetUnit(LineObject unit)
        {
            if (m_Units.ContainsKey(unit)) return m_Units[unit];
            UnitObject uo = null;
            if (!string.IsNullOrEmpty(unit.Name))
            {
                string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, unit.Name);
                if (File.Exists(file)) uo = new UnitObject(m_Rbf, unit, file, true, null);
            }
            m_Units[unit] = uo;
            return uo;
        }
    }
}
