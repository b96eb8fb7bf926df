/*
 * Draws the slab bar rows of a slab area into a drawing panel, builds a parts table grouped by
 * numbered points, and adds the bar-diameter legend, legend, section and unfolded-bar panels to
 * the form's tab pages. The two slab methods parse a bar-list string from the area's Info
 * hashtable into rows of segments. They lay each row out between margins inside the area, stagger
 * overlapping segments, add end legs or hooks by shape code, and add a label per row. Each panel
 * method creates a panel with GetDefaultPanel, lets a UnitObject draw into it, and adds it to both
 * the tab page's controls and the matching Layout's Panels, so the two stay in step. Every method
 * wraps any exception in an ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Collections;
using SYRALIO;
using Microsoft.VisualBasic;

namespace RebarFactory
{
    public partial class frmPrint : System.Windows.Forms.Form
    {
        /// <summary>
        /// Adds one horizontal polyline per bar row of slabArea to dp, plus one text label per row.
        /// Info must hold "HorizontalBarList" and "HorizontalBarSum". Groups are separated by '%'
        /// and rows by '$', and the sum string must have the same group and row layout as the list,
        /// since both are indexed with the same j and i. Line and arc objects are only added to
        /// dp.Lines, dp.Arcs and dp.Strings; nothing is painted here.
        /// </summary>
        private void AddHorizontalSlabBars(DrawingPanel dp, RectangleObject slabArea)
        {
            Graphics g = null;

            try
            {
                // barList and barSum are parallel: entry k of barSum is the label text for row k
                // of barList, across all groups in order.
                List<string> barList = new List<string>();
                List<string> barSum = new List<string>();

                // downH is the vertical step used both to stagger alternate segments and to place
                // the label. rightW is the margin kept clear at each end of the row, in world
                // units.
                float downH = 75;
                float rightW = 100;
                // Rows are placed half the area's height above its bottom edge. For areas shorter
                // than 2000 they sit a fixed 150 above it instead, e.g. height 1800 gives offset
                // 150, not 900.
                float offset = slabArea.Size.Height / 2;
                if (slabArea.Size.Height < 2000) offset = 150;
                // Row spacing scales with m_Scale, so rows keep the same on-screen gap at any
                // drawing scale.
                float pitch = 10f * m_Scale;

                // Info is cast to Hashtable directly; a missing key makes the indexer return null
                // and ToString throws, which the catch rewraps.
                string[] horsList = ((Hashtable)slabArea.Info)["HorizontalBarList"].ToString().Split('%');
                string[] horsSum = ((Hashtable)slabArea.Info)["HorizontalBarSum"].ToString().Split('%');
                int cnt = -1;
                for (int j = 0; j < horsList.Length; j++)
                {
                    string[] wk = horsList[j].Split('$');
                    string[] wkSum = horsSum[j].Split('$');
                    // cnt is set only when there are at least two groups, and it takes the row
                    // count of the first (upper) group. It stays -1 otherwise, and then labels get
                    // no 上/下 prefix.
                    if (j == 1) cnt = barList.Count;
                    for (int i = 0; i < wk.Length; i++)
                    {
                        barList.Add(wk[i]);
                        barSum.Add(wkSum[i]);
                    }
                }

                // The first row is drawn highest and later rows step down by pitch. With 3 rows,
                // pitch 20 and offset 150, y runs bottom+190, bottom+170, bottom+150, so the last
                // row always lands at bottom+offset.
                float y = slabArea.LeftBottom.Y + offset + (barList.Count - 1) * pitch;
                PointF sP = new PointF(slabArea.LeftBottom.X + rightW, y);
                PointF eP = PointF.Empty;

                // Each iteration moves y down one pitch and resets sP to the left margin of the
                // new row; sP is also reassigned inside the row as segments advance.
                for (int cy = 0; cy < barList.Count; y -= pitch, sP = new PointF(slabArea.LeftBottom.X + rightW, y), cy++)
                {
                    // A row is a '|'-separated list of segments; each segment carries a shape code
                    // and 'x'-separated lengths after its first '-'.
                    string[] line = barList[cy].Split('|');  // A1[SL-50×150×50|SL-300×150|SL-50×150×50]A1
                    float hSum = 0;
                    int hSums = (int)line.Length;
                    for (int n = 0; n < line.Length; n++)
                    {
                        // The character at index 2 of a segment is used as its shape code ("I",
                        // "[", "L" or "F"), so every segment must be at least three characters
                        // long.
                        string wk = line[n].Substring(2, 1);
                        int wk1 = line[n].IndexOf("-");
                        // Segments with no '-' carry no lengths and add nothing to the total.
                        if (wk1 == -1) continue;
                        string[] wkL = line[n].Substring(wk1 + 1).Split('x');  // SL-50×150×50
                        // For shape "I" the first number is the straight length; for bent shapes
                        // the first number is a leg and the second is the straight length.
                        if (wk == "I") hSum = hSum + Convert.ToSingle(wkL[0]);
                        else hSum = hSum + Convert.ToSingle(wkL[1]);
                    }

                    float left1 = 0;
                    // left1 is the overlap per joint that makes the segments fit between the
                    // margins. For three segments totalling 9000 on a bottom side of 8200, the
                    // usable span is 8000, so the excess 1000 is split over 2 joints: 500 each,
                    // truncated to a whole number. A single segment gets 0.
                    if (hSums > 1) left1 = (int)((hSum - (slabArea.BottomSide.GetLength() - 2 * rightW)) / (hSums - 1));

                    // Shape and pitch come from the area's upper-mat keys for rows before cnt and
                    // from its lower-mat keys (HLower...) for the rest, as frm3D reads them; the
                    // palette is the same for every row.
                    string h = cnt != -1 && cy >= cnt ? "HLower" : "H";
                    // Shape and pitch keys are optional; when absent they stay empty and the label
                    // gets no "@pitch" suffix.
                    string leftShape = String.Empty;
                    if (((Hashtable)slabArea.Info).ContainsKey(h + "LeftShape"))
                        leftShape = ((Hashtable)slabArea.Info)[h + "LeftShape"].ToString();
                    string rightShape = String.Empty;
                    if (((Hashtable)slabArea.Info).ContainsKey(h + "RightShape"))
                        rightShape = ((Hashtable)slabArea.Info)[h + "RightShape"].ToString();
                    string pitchs = String.Empty;
                    if (((Hashtable)slabArea.Info).ContainsKey(h + "Pitch"))
                        pitchs = "@" + ((Hashtable)slabArea.Info)[h + "Pitch"].ToString();

                    Color color = Color.Black;
                    DashStyle lType = DashStyle.Solid;
                    float width = 1;
                    // The palette entry is looked up by its object name; without one the bars fall
                    // back to black, solid, width 1.
                    Palette plt = m_Rbf.Palettes.Find(pl => pl.Object == "スラブ筋(横)");
                    if (plt != null) { color = plt.Color; lType = plt.Style; width = plt.DisplayWidth; }
                    string layer = LayerEnum.SlabBarH.ToString();

                    for (int j = 0; j < line.Length; j++)
                    {
                        string wk = line[j].Substring(2, 1);
                        int wk1 = line[j].IndexOf("-");
                        string[] wkL = line[j].Substring(wk1 + 1).Split('x');  // SL-50×150×50
                        float ll = Convert.ToSingle(wkL[0]);
                        if (wk != "I") ll = Convert.ToSingle(wkL[1]);
                        // Each segment runs right from sP by its straight length.
                        eP = new PointF(sP.X + ll, sP.Y);
                        // The last segment ignores its own length and is stretched or shortened to
                        // end exactly rightW inside the area's right edge, absorbing any rounding
                        // in left1.
                        if (j == line.Length - 1) eP = new PointF(slabArea.RightBottom.X - rightW, sP.Y);
                        LineObject lo = new LineObject(sP, eP, "", color, width, lType, layer);
                        dp.Lines.Add(lo);
                        // A "[" segment gets a leg at each end, pointing in +Y: the first number
                        // at the start, the third number at the end.
                        if (wk == "[")
                        {
                            PointF t1 = new PointF(sP.X, sP.Y + Convert.ToSingle(wkL[0]));
                            lo = new LineObject(sP, t1, "", color, width, lType, layer);
                            dp.Lines.Add(lo);
                            PointF t2 = new PointF(eP.X, eP.Y + Convert.ToSingle(wkL[2]));
                            lo = new LineObject(eP, t2, "", color, width, lType, layer);
                            dp.Lines.Add(lo);
                        }
                        else if (wk == "L")
                        {
                            // With either shape key set, a leg is drawn only where that side is
                            // "L曲げ", and only on the first or last segment. With neither set, the
                            // first segment gets its leg at the start and any other "L" segment
                            // gets it at its end.
                            if ((leftShape != String.Empty || rightShape != String.Empty))
                            {
                                if (leftShape == "L曲げ" && j == 0)
                                {
                                    PointF t1 = new PointF(sP.X, sP.Y + Convert.ToSingle(wkL[0]));
                                    lo = new LineObject(sP, t1, "", color, width, lType, layer);
                                    dp.Lines.Add(lo);
                                }
                                if (rightShape == "L曲げ" && j == line.Length - 1)
                                {
                                    PointF t1 = new PointF(eP.X, eP.Y + Convert.ToSingle(wkL[0]));
                                    lo = new LineObject(eP, t1, "", color, width, lType, layer);
                                    dp.Lines.Add(lo);
                                }
                            }
                            else
                            {
                                if (j == 0)
                                {
                                    PointF t1 = new PointF(sP.X, sP.Y + Convert.ToSingle(wkL[0]));
                                    lo = new LineObject(sP, t1, "", color, width, lType, layer);
                                    dp.Lines.Add(lo);
                                }
                                else
                                {
                                    PointF t1 = new PointF(eP.X, eP.Y + Convert.ToSingle(wkL[0]));
                                    lo = new LineObject(eP, t1, "", color, width, lType, layer);
                                    dp.Lines.Add(lo);
                                }
                            }
                        }
                        else if (wk == "F")
                        {
                            // Hooks are arcs of radius 75 centred 75 above the bar end, so the arc
                            // touches the bar at that end.
                            float R = 75;
                            if ((leftShape != String.Empty || rightShape != String.Empty))
                            {
                                if (leftShape == "ﾌｯｸ" && j == 0)
                                {
                                    PointF cP = new PointF(sP.X, sP.Y + R);
                                    // The left hook is drawn with angles 90 to 270 and the right
                                    // hook with 270 to 90, mirroring each other about the bar end.
                                    ArcObject ao = new ArcObject(cP, R, 90f, 270f, "", color, width, lType, layer);
                                    dp.Arcs.Add(ao);
                                }
                                if (rightShape == "ﾌｯｸ" && j == line.Length - 1)
                                {
                                    PointF cP = new PointF(eP.X, eP.Y + R);
                                    ArcObject ao = new ArcObject(cP, R, 270f, 90f, "", color, width, lType, layer);
                                    dp.Arcs.Add(ao);
                                }
                            }
                            else
                            {
                                if (j == 0)
                                {
                                    PointF cP = new PointF(sP.X, sP.Y + R);
                                    ArcObject ao = new ArcObject(cP, R, 90f, 270f, "", color, width, lType, layer);
                                    dp.Arcs.Add(ao);
                                }
                                else
                                {
                                    PointF cP = new PointF(eP.X, eP.Y + R);
                                    ArcObject ao = new ArcObject(cP, R, 270f, 90f, "", color, width, lType, layer);
                                    dp.Arcs.Add(ao);
                                }
                            }
                        }

                        // After an even-indexed segment the next one starts downH higher; after an
                        // odd one it returns to row height. Either way it starts left1 back from
                        // the previous end, so neighbouring segments overlap side by side instead
                        // of on top of each other.
                        if (line.Length > 1)
                        {
                            if (j % 2 == 0) sP = new PointF(eP.X - left1, y + downH);
                            else sP = new PointF(eP.X - left1, y);
                        }
                    }

                    // A Graphics is needed only to measure the label; the previous row's one is
                    // disposed before a new one is made, and the last is disposed in finally.
                    if (g != null) g.Dispose();
                    g = dp.CreateGraphics();
                    // Rows before cnt are the upper mat (上) and the rest the lower mat (下); with a
                    // single group, cnt is -1 and no prefix is added.
                    string text = barSum[cy] + " " + pitchs;
                    if (cnt != -1)
                    {
                        if (cy < cnt)
                            text = "上：" + text;
                        else
                            text = "下：" + text;
                    }

                    // MeasureString gives pixels; the size is truncated to whole pixels and
                    // converted to world units so it can be centred in drawing coordinates.
                    SizeF sz = g.MeasureString(text, m_DrawingFont);
                    Size szz = new Size((int)sz.Width, (int)sz.Height);
                    sz = dp.ConvertToWcs(szz);

                    // The label is centred on the area's horizontal centre and placed 1.5 downH
                    // plus one scaled font height above the row, clear of the staggered segments.
                    PointF sP1 = new PointF(slabArea.Cx - sz.Width / 2, y + 1.5f * downH + m_Scale * m_DrawingFont.Size);
                    StringObject so = new StringObject(text, sP1, 0, m_DrawingFont, Color.Black);
                    dp.Strings.Add(so);
                }
            }
            catch (Exception ex)
            {
                // The form name and method name are appended to the message so the failing step
                // can be found; only the message text of the original exception is kept.
                throw new ApplicationException(ex.Message + "(" + this.Name + ".AddHorizontalSlabBars)");
            }
            finally
            {
                // Disposes the last row's Graphics on success or failure.
                if (g != null) g.Dispose();
            }
        }

        /// <summary>
        /// Vertical counterpart of AddHorizontalSlabBars: it reads "VerticalBarList" and
        /// "VerticalBarSum" and applies the same segment format and shape codes. Bars run upward
        /// from rightW above the bottom edge to rightW below the top edge, legs and hooks point in
        /// -X, and labels are rotated -90.
        /// </summary>
        private void AddVerticalSlabBars(DrawingPanel dp, RectangleObject slabArea)
        {
            Graphics g = null;

            try
            {
                List<string> barList = new List<string>();
                List<string> barSum = new List<string>();

                float downH = 75;
                float rightW = 100;
                // Same rule as the horizontal case, measured on the area's width: half the width
                // from the right edge, or 150 when narrower than 2000.
                float offset = slabArea.Size.Width / 2;
                if (slabArea.Size.Width < 2000) offset = 150;
                float pitch = 10f * m_Scale;

                string[] horsList = ((Hashtable)slabArea.Info)["VerticalBarList"].ToString().Split('%');
                string[] horsSum = ((Hashtable)slabArea.Info)["VerticalBarSum"].ToString().Split('%');
                int cnt = -1;
                for (int j = 0; j < horsList.Length; j++)
                {
                    string[] wk = horsList[j].Split('$');
                    string[] wkSum = horsSum[j].Split('$');
                    // As in the horizontal case, cnt is the row count of the first '%' group, or
                    // -1 when there is only one group.
                    if (j == 1) cnt = barList.Count;
                    for (int i = 0; i < wk.Length; i++)
                    {
                        barList.Add(wk[i]);
                        barSum.Add(wkSum[i]);
                    }
                }

                // The first column is drawn furthest left and later columns step right by pitch,
                // so the last column always sits offset in from the right edge.
                float x = slabArea.RightBottom.X - offset - (barList.Count - 1) * pitch;
                PointF sP = new PointF(x, slabArea.RightBottom.Y + rightW);
                PointF eP = PointF.Empty;

                // Each iteration moves x right one pitch and resets sP to the bottom margin of the
                // new column.
                for (int cx = 0; cx < barList.Count; x += pitch, sP = new PointF(x, slabArea.RightBottom.Y + rightW), cx++)
                {
                    string[] line = barList[cx].Split('|');  // A1[SL-50×150×50|SL-300×150|SL-50×150×50]A1
                    float vSum = 0;
                    int vSums = (int)line.Length;
                    for (int n = 0; n < line.Length; n++)
                    {
                        string wk = line[n].Substring(2, 1);
                        int wk1 = line[n].IndexOf("-");
                        if (wk1 == -1) continue;
                        string[] wkL = line[n].Substring(wk1 + 1).Split('x');  // SL-50×150×50
                        if (wk == "I") vSum = vSum + Convert.ToSingle(wkL[0]);
                        else vSum = vSum + Convert.ToSingle(wkL[1]);
                    }

                    float left1 = 0;
                    // Same overlap calculation as the horizontal case, using the right side's
                    // length as the span.
                    if (vSums > 1) left1 = (int)((vSum - (slabArea.RightSide.GetLength() - 2 * rightW)) / (vSums - 1));

                    // Columns before cnt use the "V" keys and the rest the "VLower" keys, matching
                    // the 上/下 prefix given to the label below.
                    string v = cnt != -1 && cx >= cnt ? "VLower" : "V";
                    string leftShape = String.Empty;
                    if (((Hashtable)slabArea.Info).ContainsKey(v + "LeftShape"))
                        leftShape = ((Hashtable)slabArea.Info)[v + "LeftShape"].ToString();
                    string rightShape = String.Empty;
                    if (((Hashtable)slabArea.Info).ContainsKey(v + "RightShape"))
                        rightShape = ((Hashtable)slabArea.Info)[v + "RightShape"].ToString();
                    string pitchs = String.Empty;
                    if (((Hashtable)slabArea.Info).ContainsKey(v + "Pitch"))
                        pitchs = "@" + ((Hashtable)slabArea.Info)[v + "Pitch"].ToString();

                    Color color = Color.Black;
                    DashStyle lType = DashStyle.Solid;
                    float width = 1;
                    Palette plt = m_Rbf.Palettes.Find(pl => pl.Object == "スラブ筋(縦)");
                    if (plt != null) { color = plt.Color; lType = plt.Style; width = plt.DisplayWidth; }
                    string layer = LayerEnum.SlabBarV.ToString();

                    for (int j = 0; j < line.Length; j++)
                    {
                        string wk = line[j].Substring(2, 1);
                        int wk1 = line[j].IndexOf("-");
                        string[] wkL = line[j].Substring(wk1 + 1).Split('x');  // SL-50×150×50
                        float ll = Convert.ToSingle(wkL[0]);
                        if (wk != "I") ll = Convert.ToSingle(wkL[1]);
                        // Each segment runs upward from sP by its straight length.
                        eP = new PointF(sP.X, sP.Y + ll);
                        // The last segment is stretched or shortened to end exactly rightW below
                        // the area's top edge.
                        if (j == line.Length - 1) eP = new PointF(sP.X, slabArea.RightTop.Y - rightW);
                        LineObject lo = new LineObject(sP, eP, "", color, width, lType, layer);
                        dp.Lines.Add(lo);
                        if (wk == "[")
                        {
                            // Legs point in -X, the vertical-case counterpart of the +Y legs of
                            // horizontal bars.
                            PointF t1 = new PointF(sP.X - Convert.ToSingle(wkL[0]), sP.Y);
                            lo = new LineObject(sP, t1, "", color, width, lType, layer);
                            dp.Lines.Add(lo);
                            PointF t2 = new PointF(eP.X - Convert.ToSingle(wkL[2]), eP.Y);
                            lo = new LineObject(eP, t2, "", color, width, lType, layer);
                            dp.Lines.Add(lo);
                        }
                        else if (wk == "L")
                        {
                            if ((leftShape != String.Empty || rightShape != String.Empty))
                            {
                                if (leftShape == "L曲げ" && j == 0)
                                {
                                    PointF t1 = new PointF(sP.X - Convert.ToSingle(wkL[0]), sP.Y);
                                    lo = new LineObject(sP, t1, "", color, width, lType, layer);
                                    dp.Lines.Add(lo);
                                }
                                if (rightShape == "L曲げ" && j == line.Length - 1)
                                {
                                    PointF t1 = new PointF(eP.X - Convert.ToSingle(wkL[0]), eP.Y);
                                    lo = new LineObject(eP, t1, "", color, width, lType, layer);
                                    dp.Lines.Add(lo);
                                }
                            }
                            else
                            {
                                if (j == 0)
                                {
                                    PointF t1 = new PointF(sP.X - Convert.ToSingle(wkL[0]), sP.Y);
                                    lo = new LineObject(sP, t1, "", color, width, lType, layer);
                                    dp.Lines.Add(lo);
                                }
                                else
                                {
                                    PointF t1 = new PointF(eP.X - Convert.ToSingle(wkL[0]), eP.Y);
                                    lo = new LineObject(eP, t1, "", color, width, lType, layer);
                                    dp.Lines.Add(lo);
                                }
                            }
                        }
                        else if (wk == "F")
                        {
                            float R = 75;
                            if ((leftShape != String.Empty || rightShape != String.Empty))
                            {
                                if (leftShape == "ﾌｯｸ" && j == 0)
                                {
                                    // Hook centres lie R to the left of the bar end; the start
                                    // hook is drawn with angles 180 to 0 and the end hook with 0
                                    // to 180.
                                    PointF cP = new PointF(sP.X - R, sP.Y);
                                    ArcObject ao = new ArcObject(cP, R, 180f, 0f, "", color, width, lType, layer);
                                    dp.Arcs.Add(ao);
                                }
                                if (rightShape == "ﾌｯｸ" && j == line.Length - 1)
                                {
                                    PointF cP = new PointF(eP.X - R, eP.Y);
                                    ArcObject ao = new ArcObject(cP, R, 0f, 180f, "", color, width, lType, layer);
                                    dp.Arcs.Add(ao);
                                }
                            }
                            else
                            {
                                if (j == 0)
                                {
                                    PointF cP = new PointF(sP.X - R, sP.Y);
                                    ArcObject ao = new ArcObject(cP, R, 180f, 0f, "", color, width, lType, layer);
                                    dp.Arcs.Add(ao);
                                }
                                else
                                {
                                    PointF cP = new PointF(eP.X - R, eP.Y);
                                    ArcObject ao = new ArcObject(cP, R, 0f, 180f, "", color, width, lType, layer);
                                    dp.Arcs.Add(ao);
                                }
                            }
                        }
                        if (line.Length > 1)
                        {
                            // Alternate segments are shifted downH to the left and start left1
                            // below the previous end, so overlapping segments sit side by side.
                            if (j % 2 == 0) sP = new PointF(x - downH, eP.Y - left1);
                            else sP = new PointF(x, eP.Y - left1);
                        }
                    }

                    if (g != null) g.Dispose();
                    g = dp.CreateGraphics();
                    string text = barSum[cx] + " " + pitchs;
                    if (cnt != -1)
                    {
                        if (cx < cnt)
                            text = "上：" + text;
                        else
                            text = "下：" + text;
                    }

                    SizeF sz = g.MeasureString(text, m_DrawingFont);
                    Size szz = new Size((int)sz.Width, (int)sz.Height);
                    sz = dp.ConvertToWcs(szz);

                    // The label sits left of the column by 1.5 downH plus one scaled font height
                    // and is centred on the area's vertical centre, using the measured width
                    // because the text is rotated.
                    PointF sP1 = new PointF(x - 1.5f * downH - m_Scale * m_DrawingFont.Size, slabArea.Cy - sz.Width / 2);
                    StringObject so = new StringObject(text, sP1, -90, m_DrawingFont, Color.Black);
                    dp.Strings.Add(so);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + this.Name + ".AddVerticalSlabBars)");
            }
            finally
            {
                if (g != null) g.Dispose();
            }
        }

        /// <summary>
        /// Builds a table of parts for numbered points on the joint layer (isJoint) or on the hokyo
        /// and other layers, of beams (isBeam) or bases. Each point number yields one row per
        /// "part,quantity" entry of its parts string, with F_NofPoints counting the points that
        /// share that number. Rows come out in ascending point-number order.
        /// </summary>
        private DataTable GetPartsTable(bool isJoint, bool isBeam)
        {
            DataColumn dataColumn = null;

            try
            {
                // F_Quantity is a string column, so quantities are copied as written, not parsed.
                DataTable dataTable = new DataTable();
                dataColumn = new DataColumn("F_Type", typeof(string));
                dataTable.Columns.Add(dataColumn);
                dataColumn = new DataColumn("F_Name", typeof(string));
                dataTable.Columns.Add(dataColumn);
                dataColumn = new DataColumn("F_NofPoints", typeof(int));
                dataTable.Columns.Add(dataColumn);
                dataColumn = new DataColumn("F_Parts", typeof(string));
                dataTable.Columns.Add(dataColumn);
                dataColumn = new DataColumn("F_Quantity", typeof(string));
                dataTable.Columns.Add(dataColumn);
                dataColumn = new DataColumn("F_Order", typeof(int));
                dataTable.Columns.Add(dataColumn);

                List<int> ints = new List<int>();

                string[] lays = null;
                // Only points on these layers are counted; every other point in m_Dp is ignored.
                if (isJoint)
                {
                    if (isBeam) lays = new string[1] { LayerEnum.BeamJoint.ToString() };
                    else lays = new string[1] { LayerEnum.BaseJoint.ToString() };
                }
                else
                {
                    if (isBeam) lays = new string[2] { LayerEnum.BeamHokyo.ToString(), LayerEnum.BeamOther.ToString() };
                    else lays = new string[2] { LayerEnum.BaseHokyo.ToString(), LayerEnum.BaseOther.ToString() };
                }

                // Collects each distinct numeric point name once; names that are not numeric are
                // never counted.
                for (int i = 0; i < m_Dp.Points.Count; i++)
                {
                    PointObject po = m_Dp.Points[i];
                    if (lays.Contains(po.Layer))
                    {
                        int n = -1;
                        if (Information.IsNumeric(po.Name))
                        {
                            n = Convert.ToInt32(po.Name);
                            if (!ints.Contains(n)) ints.Add(n);
                        }
                    }
                }

                // Sorting here is what gives the table its ascending point-number order.
                ints.Sort();
                for (int j = 0; j < ints.Count; j++)
                {
                    for (int i = 0; i < m_Dp.Points.Count; i++)
                    {
                        PointObject po = m_Dp.Points[i];
                        // The name is compared as the canonical decimal string, so a point named
                        // "07" is collected as 7 above but not matched here.
                        if (lays.Contains(po.Layer) && po.Name == ints[j].ToString())
                        {
                            string s = "";
                            string kind = "Default";
                            // The layer name decides both the type label and which Info key holds
                            // the parts; joint points use "JointParts", and hokyo and other points
                            // both get the label その他.
                            if (po.Layer.IndexOf("Joint") != -1)
                            {
                                s = "継手筋";
                                kind = "JointParts";
                            }
                            else if (po.Layer.IndexOf("Hokyo") != -1)
                            {
                                s = "その他";
                                kind = "HokyoParts";
                            }
                            else if (po.Layer.IndexOf("Other") != -1)
                            {
                                s = "その他";
                                kind = "OtherParts";
                            }

                            // Points without the parts key add nothing and are not counted in
                            // F_NofPoints.
                            if (((Hashtable)po.Info).ContainsKey(kind))
                            {
                                string[] parts = ((Hashtable)po.Info)[kind].ToString().Split('|');
                                string expression = "F_Name = '" + ints[j].ToString() + "'";
                                // Finds rows already created for this point number.
                                DataRow[] rows = dataTable.Select(expression, "", DataViewRowState.CurrentRows);
                                // The first point with a given number defines its parts rows;
                                // later points with the same number do not add or compare parts.
                                if (rows.Length == 0)
                                {
                                    for (int k = 0; k < parts.Length; k++)
                                    {
                                        string[] wk1 = parts[k].Split(',');
                                        // Entries that do not split into exactly two comma fields
                                        // are skipped. If a point yields no valid entry, the next
                                        // point with the same number tries again.
                                        if (wk1.Length == 2)
                                        {
                                            DataRow dataRow = dataTable.NewRow();
                                            dataRow["F_Type"] = s;
                                            dataRow["F_Name"] = ints[j].ToString();
                                            dataRow["F_NofPoints"] = 1;
                                            dataRow["F_Parts"] = wk1[0];
                                            dataRow["F_Quantity"] = wk1[1];
                                            // F_Order keeps each part's position in the source
                                            // string, counting skipped entries, so order survives
                                            // any later sort by name.
                                            dataRow["F_Order"] = k;
                                            dataTable.Rows.Add(dataRow);
                                        }
                                    }
                                }
                                else
                                {
                                    // Every existing row for this number is incremented, so all
                                    // part rows of one number share the same point count.
                                    for (int k = 0; k < rows.Length; k++)
                                    {
                                        DataRow dataRow = rows[k];
                                        dataRow["F_NofPoints"] = Convert.ToInt32((dataRow["F_NofPoints"])) + 1;
                                    }
                                }
                            }
                        }
                    }
                }

                return dataTable;
            }
            catch (Exception e)
            {
                // Rewrapped with the message only.
                throw new ApplicationException(e.Message);
            }
            finally
            {
                if (dataColumn != null) dataColumn.Dispose();
            }
        }

        /// <summary>
        /// Adds a one-row legend panel to tp showing the point symbol used for each bar diameter.
        /// The panel is added to both tp and the Layout whose Name matches tp.Name, which must
        /// exist.
        /// </summary>
        private void AddBarLegend(TabPage tp)
        {
            try
            {
                Layout lt = m_Layouts.Find(lt => lt.Name == tp.Name);

                // Panel position in panel units; tabs whose text contains ユニット get a different
                // position.
                PointF sP = new PointF(12, 120);
                if (tp.Text.IndexOf("ユニット") != -1) sP = new PointF(312, 260);
                SizeF sz = new SizeF(95, 10);
                DrawingPanel dp = GetDefaultPanel(sP, sz, 1);
                dp.JobInfo.Set("ObjectKind", "凡例");
                dp.JobInfo.Set("ObjectScale", "1/1");

                // The six diameters are drawn left to right in this order.
                string[] dias = { "D10", "D13", "D16", "D19", "D22", "D25" };
                PointF p = new PointF(5, 6);
                SizeF s = new SizeF(3, 3);
                Color color = Color.Red;
                DashStyle lType = DashStyle.Solid;
                string layer = LayerEnum.BarLegend.ToString();
                for (int i = 0; i < dias.Length; i++)
                {
                    // The symbol comes from m_Rbf.GetBarShape, so the legend matches whatever
                    // shape is used for that diameter elsewhere.
                    PointShapeEnum pe = m_Rbf.GetBarShape(dias[i]);
                    PointObject po = new PointObject(p, "", pe, s, color, 1, lType, layer);
                    dp.Points.Add(po);
                    // Each label starts 2 right of and 1 below its symbol.
                    PointF p1 = new PointF(p.X + 2, p.Y + 1);
                    StringObject so = new StringObject("…" + dias[i], p1, 0, m_DrawingFont, Color.Black);
                    dp.Strings.Add(so);
                    // Entries are 15 apart, so six of them span 90 of the 95-wide panel.
                    p = new PointF(p.X + 15, p.Y);
                }

                // Resizing is turned off so the legend keeps its fixed layout.
                dp.AllowResize = false;
                tp.Controls.Add(dp);
                lt.Panels.Add(dp);
            }
            catch (Exception e)
            {
                // The appended name reads AddLegend, not AddBarLegend.
                throw new ApplicationException(e.Message + "(" + this.Name + ".AddLegend)");
            }
        }

        /// <summary>
        /// Adds a legend panel at scale 1/20 to every tab page, drawn by a new UnitObject and
        /// registered with both the tab and its Layout.
        /// </summary>
        private void AddLegend()
        {
            try
            {
                float scale = 20f;

                for (int i = 0; i < tab.TabPages.Count; i++)
                {
                    TabPage tp = tab.TabPages[i];
                    // Each tab page needs a Layout with the same Name; otherwise lt is null and
                    // the Panels.Add below throws, which the catch rewraps.
                    Layout lt = m_Layouts.Find(lt => lt.Name == tp.Name);

                    PointF sP = new PointF(12, 12);
                    SizeF sz = new SizeF(100, 50);
                    DrawingPanel dp = GetDefaultPanel(sP, sz, scale);
                    dp.JobInfo.Set("ObjectKind", "凡例");
                    dp.JobInfo.Set("ObjectScale", "1/" + scale);

                    string title = "凡例";
                    dp.JobInfo.Set("Title", title);
                    UnitObject uo = new UnitObject();
                    // The legend is drawn at the world origin first; X and Y are then set to 100
                    // and 400 on the panel.
                    uo.DrawLegend(dp, PointF.Empty);
                    dp.X = 100;
                    dp.Y = 400;
                    dp.AllowResize = false;
                    // SetTitle runs after drawing and after the Title entry is set in JobInfo.
                    SetTitle(dp);

                    tp.Controls.Add(dp);
                    lt.Panels.Add(dp);
                }
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message + "(" + this.Name + ".AddLegend)");
            }
        }

        /// <summary>
        /// Adds a section panel at scale 1/10 to every tab page, drawn by the UnitObject whose Type
        /// equals the tab's text.
        /// </summary>
        private void AddSection()
        {
            try
            {
                float scale = 10f;

                for (int i = 0; i < tab.TabPages.Count; i++)
                {
                    TabPage tp = tab.TabPages[i];
                    Layout lt = m_Layouts.Find(lt => lt.Name == tp.Name);

                    PointF sP = new PointF(12, 130);
                    SizeF sz = new SizeF(100, 100);
                    DrawingPanel dp = GetDefaultPanel(sP, sz, scale);
                    // Each tab's text must match a unit's Type; otherwise uo is null and
                    // DrawSection throws.
                    UnitObject uo = m_UnitList.Find(u => u.Type == tp.Text);

                    // X and Y are set to world positions converted from half the panel width and
                    // 90% of its height, so the section sits near the bottom centre.
                    dp.X = dp.ConvertToWcs((int)(0.5f * dp.Size.Width));
                    dp.Y = dp.ConvertToWcs((int)(0.9f * dp.Size.Height));
                    // Grid pitch is 100 in both directions, with grid counts of 5 in X and 1 in Y.
                    dp.XPitch = 100;
                    dp.YPitch = 100;
                    dp.XGrid = 5;
                    dp.YGrid = 1;
                    dp.JobInfo.Set("ObjectKind", "断面図");
                    dp.JobInfo.Set("ObjectScale", "1/" + scale);

                    string title = "断面図 S=1/" + scale;
                    dp.JobInfo.Set("Title", title);
                    // DrawSection fills the panel before SetTitle reads the Title set above.
                    uo.DrawSection(dp, true);
                    SetTitle(dp);

                    tp.Controls.Add(dp);
                    lt.Panels.Add(dp);
                }
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message + "(" + this.Name + ".AddSection)");
            }
        }

        /// <summary>
        /// Adds an unfolded-bar panel at scale 1/10 to each tab whose unit has more than one
        /// stirrup or more than one base bar; other tabs get no panel.
        /// </summary>
        private void AddBeforeBend()
        {
            try
            {
                float scale = 10f;

                for (int i = 0; i < tab.TabPages.Count; i++)
                {
                    TabPage tp = tab.TabPages[i];
                    Layout lt = m_Layouts.Find(lt => lt.Name == tp.Name);

                    PointF sP = new PointF(120, 130);
                    SizeF sz = new SizeF(50, 130);
                    DrawingPanel dp = GetDefaultPanel(sP, sz, scale);
                    UnitObject uo = m_UnitList.Find(u => u.Type == tp.Text);

                    // uo must be found for every tab, even those that end up without a panel,
                    // since Count is read before any drawing.
                    if (uo.Stirrup.Count > 1 || uo.BaseBar.Count > 1)
                    {
                        dp.X = dp.ConvertToWcs((int)(0.5f * dp.Size.Width));
                        // X and Y are set from half the panel width and 10% of its height, near
                        // the top centre, unlike the section panel.
                        dp.Y = dp.ConvertToWcs((int)(0.1f * dp.Size.Height));
                        dp.XPitch = 100;
                        dp.YPitch = 100;
                        dp.XGrid = 5;
                        dp.YGrid = 1;
                        dp.JobInfo.Set("ObjectKind", "展開図");
                        dp.JobInfo.Set("ObjectScale", "1/" + scale);

                        string title = "展開図 S=1/" + scale;
                        dp.JobInfo.Set("Title", title);
                        // DrawBeforeBend fills the panel before its title is set and before it is
                        // added to the tab and Layout.
                        uo.DrawBeforeBend(dp);
                        SetTitle(dp);

                        tp.Controls.Add(dp);
                        lt.Panels.Add(dp);
                    }
                }
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message + "(" + this.Name + ".AddBeforeBend)");
            }
        }
    }
}
