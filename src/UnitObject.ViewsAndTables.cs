/*
 * Draws one rebar unit into the shared m_Drawing: a plan view, the straight bars before bending
 * with their cross-sections and dimension chains, a boxed mark-and-count note, and the parts and
 * cut tables. It also builds the two DataTables those tables read. DrawTopView draws main and
 * transmit bars as rectangles, then steps stirrup circles and base-bar rectangles along the length
 * using one pitch rule, and labels bars through the DrawDiameterIn* helpers. DrawPartsTable and
 * DrawCutTable read m_PartsTable and m_CutTable, whose columns come from CreatePartsTable and
 * CreateCutTable; GetPartsOrder supplies the F_Order key the parts table sorts by. Each public
 * method rethrows a failure as an ApplicationException whose message has m_ClassName and a method
 * name appended.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Drawing;

using SYRALIO;
using RebarFactory;

namespace RebarFactory
{
    public partial class UnitObject : IDisposable
    {
        #region メソッド

        //リブ鉄筋の平面図を描画
        public void DrawTopView(float length)
        {
            // Any failure is rethrown as an ApplicationException with "(" + m_ClassName +
            // ".DrawTopView)" appended to the message. Callers only see the message text.
            try
            {
                // stirrup is read again in the base-bar block to shift base bars beside the
                // stirrup circles, so it must be filled before that block runs.
                float[] stirrup, baseBar;
                //描画の基準点座標
                PointF basePoint = GetBasePoint("TopView", 500, 300);
                // Every entity in this view shares layer "BAR", colour 1 and a continuous line
                // type, and no coordinate here is multiplied by m_Scale.
                string layer = "BAR";
                int c = 1;
                // diam is fixed at true, so every drawn bar gets a diameter label.
                bool diam = true;
                string lt = LineTypeEnum.Continuous.ToString();
                // interval is the distance from each end to the first and last station. rebarPitch
                // is the normal spacing. stirrupPitch is the smallest leftover gap that still
                // earns an extra end station.
                float interval = 30;
                float rebarPitch = 250;
                float stirrupPitch = 200;

                //主筋・ベース補助筋の図をDXFファイルに出力する
                for (int i = 0; i < m_Dp.Points.Count; i++)
                {
                    // Only lower main bars and transmit bars appear in this plan. The bar's X
                    // coordinate becomes the plan's vertical position, and a rectangle 2r high is
                    // drawn around it.
                    if (m_Dp.Points[i].Layer == LayerEnum.LowerMainBar.ToString() ||
                        m_Dp.Points[i].Layer == LayerEnum.TransmitBar.ToString())
                    {
                        PointObject bar = m_Dp.Points[i];
                        float r = GetRadius(bar);
                        float extLeft = 0;
                        float extRight = 0;
                        // Transmit bars run past both ends by m_ExtLeft and m_ExtRight; lower main
                        // bars span exactly 0 to length. Example: with length 3000 and both
                        // extensions 100, a transmit bar runs from −100 to 3100 relative to
                        // basePoint.X.
                        if (bar.Layer == LayerEnum.TransmitBar.ToString())
                        {
                            extLeft = m_ExtLeft;
                            extRight = m_ExtRight;
                        }
                        //上辺
                        PointF top1 = new PointF(basePoint.X - extLeft, basePoint.Y + bar.X + r);
                        PointF top2 = new PointF(basePoint.X + length + extRight, basePoint.Y + bar.X + r);
                        m_Drawing.AddLine(layer, lt, c, top1, top2);
                        //下辺
                        top1 = new PointF(basePoint.X - extLeft, basePoint.Y + bar.X - r);
                        top2 = new PointF(basePoint.X + length + extRight, basePoint.Y + bar.X - r);
                        m_Drawing.AddLine(layer, lt, c, top1, top2);
                        //左辺
                        top1 = new PointF(basePoint.X - extLeft, basePoint.Y + bar.X + r);
                        top2 = new PointF(basePoint.X - extLeft, basePoint.Y + bar.X - r);
                        m_Drawing.AddLine(layer, lt, c, top1, top2);
                        //右辺
                        top1 = new PointF(basePoint.X + length + extRight, basePoint.Y + bar.X + r);
                        top2 = new PointF(basePoint.X + length + extRight, basePoint.Y + bar.X - r);
                        m_Drawing.AddLine(layer, lt, c, top1, top2);

                        //径を表示する
                        if (diam) { DrawDiameterInTopView(bar, basePoint, length); }
                    }
                }

                //スターラップの図をDXFファイルに出力する
                stirrup = GetStirrupInfo();
                // stirrup[0] is the circle radius. A zero radius means there are no stirrups, so
                // the whole block is skipped.
                if (!(stirrup[0] == 0))
                {
                    // Each station draws one circle per entry from index 3 onward, at Y =
                    // basePoint.Y − stirrup[j]. Indexes 1 and 2 are not read here.
                    float radius = stirrup[0];
                    float x1 = interval, x2;
                    bool isLast = false;
                    int count = 0;
                    // Non-symmetric trace with length 1000: x1 goes 30, 280, 530, 780. Next x2 =
                    // 1030 passes 970, and the remaining 220 exceeds 200, so a last station is
                    // placed at 970. If 200 or less remained, x1 would jump past 970 and the loop
                    // would stop with no end station.
                    while (x1 <= length - interval)
                    {
                        count++;
                        for (int j = 3; j < stirrup.Length; j++)
                        {
                            PointF center = new PointF(basePoint.X + x1, basePoint.Y - stirrup[j]);
                            m_Drawing.AddCircle(layer, lt, c, center, radius);
                        }
                        //端部のスターラップを描きこんだら終了する
                        if (isLast) { break; }
                        //通常ピッチ毎に繰り返す
                        x2 = x1 + rebarPitch;
                        //端部のピッチが通常ピッチ以下の場合、中間位置に配置
                        if (x2 > length - interval && length - x1 > stirrupPitch)
                        {
                            // isLast makes the loop break right after drawing this end station,
                            // because x1 now equals the loop limit and would not stop it.
                            isLast = true;
                            x1 = length - interval;
                        }
                        else
                        {
                            //対称配置の場合の1本目の間隔
                            if (m_IsSymmetry && count == 1)
                            {
                                // On a symmetric run the first gap is set so the leftover splits
                                // evenly at both ends. Example: length 1000 gives (940 % 250) / 2
                                // = 95; that is below 125, so the gap becomes 220. Stations fall
                                // at 30, 250, 500, 750 and then the end station at 970, giving
                                // gaps 220, 250, 250, 250, 220. A zero remainder gives one full
                                // pitch. The end-station test above runs before this branch.
                                float amari = ((length - interval * 2) % rebarPitch) / 2;
                                if (amari == 0) amari = rebarPitch;
                                else if (amari < rebarPitch / 2 || amari > stirrupPitch) amari = amari + rebarPitch / 2;   // -> 中間基準
                                x1 = x1 + amari;
                            }
                            else
                            {
                                x1 = x2;
                            }
                        }
                    }
                }

                //ベース筋の図をDXFファイルに出力する
                baseBar = GetBaseBarInfo();
                // baseBar[0] is used as a half-width. Each station is a rectangle spanning x1 ±
                // width horizontally and basePoint.Y − yTop to basePoint.Y − yBottom vertically. A
                // zero half-width skips the block.
                if (!(baseBar[0] == 0))
                {
                    float width = baseBar[0];
                    float yTop = baseBar[1];
                    float yBottom = baseBar[2];
                    float x1 = interval, x2;
                    bool isLast = false;
                    int count = 0;
                    float offset = 0f;
                    // When stirrups exist, each base bar is shifted right by the stirrup radius
                    // plus the half-width, so the rectangle's left edge touches the circle's right
                    // edge. Example: a circle at 30 with radius 10 and a half-width 8 gives a
                    // centre at 48 and a left edge at 40.
                    if (!(stirrup[0] == 0)) offset = stirrup[0] + baseBar[0];
                    x1 = x1 + offset;
                    // Every position test subtracts offset, so stations follow the same spacing
                    // rule as the stirrups and are only shifted sideways.
                    while (x1 - offset <= length - interval)
                    {
                        count++;
                        PointF topA = new PointF(basePoint.X + x1 - width, basePoint.Y - yTop);
                        PointF topB = new PointF(basePoint.X + x1 - width, basePoint.Y - yBottom);
                        m_Drawing.AddLine(layer, lt, c, topA, topB);
                        topA = new PointF(basePoint.X + x1 + width, basePoint.Y - yTop);
                        topB = new PointF(basePoint.X + x1 + width, basePoint.Y - yBottom);
                        m_Drawing.AddLine(layer, lt, c, topA, topB);
                        topA = new PointF(basePoint.X + x1 - width, basePoint.Y - yTop);
                        topB = new PointF(basePoint.X + x1 + width, basePoint.Y - yTop);
                        m_Drawing.AddLine(layer, lt, c, topA, topB);
                        topA = new PointF(basePoint.X + x1 - width, basePoint.Y - yBottom);
                        topB = new PointF(basePoint.X + x1 + width, basePoint.Y - yBottom);
                        m_Drawing.AddLine(layer, lt, c, topA, topB);
                        //端部のベース筋を描きこんだら終了する
                        if (isLast) { break; }
                        x2 = x1 + rebarPitch;
                        // An extra end base bar is added only when the second character of
                        // m_BaseBarType is 'A'. Otherwise the run ends at the last full-pitch
                        // station.
                        if (x2 - offset > length - interval && length - x1 + offset > stirrupPitch && m_BaseBarType[1] == 'A')
                        {
                            isLast = true;
                            x1 = length - interval + offset;
                        }
                        else
                        {
                            if (m_IsSymmetry && count == 1)
                            {
                                // This uses the same symmetric first-gap rule as the stirrup loop,
                                // so both runs start on matching stations.
                                float amari = ((length - interval * 2) % rebarPitch) / 2;
                                if (amari == 0) amari = rebarPitch;
                                else if (amari > stirrupPitch || amari < rebarPitch / 2) amari += rebarPitch / 2;
                                x1 = x1 + amari;
                            }
                            else
                            {
                                x1 = x2;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The wrapped message names DrawTopView for anything thrown in the three drawing
                // blocks above.
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawTopView)");
            }
        }

        /// <summary>
        /// Draws with a default base point of (−20, −75) times m_Scale, passing layers "BAR" and
        /// "HEAVY" and colours 1 and 7 to the overload. A failure there gets a second tag appended
        /// by this catch.
        /// </summary>
        public void DrawBeforeBending()
        {
            try
            {
                //描画の基準点座標
                PointF basePoint = new PointF(-20f * m_Scale, -75f * m_Scale);
                DrawBeforeBending(basePoint, "BAR", "HEAVY", 1, 7);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawSection)");
            }
        }
        /// <summary>
        /// Draws the straight bars of the shape before bending, labels their diameter once, draws
        /// each section bar, and then adds two dimension chains. At least two linear bars are
        /// required.
        /// </summary>
        public void DrawBeforeBending(PointF basePoint, string sectionLayer, string elevationLayer, int sectionColor, int heavyColor)
        {
            try
            {
                // With zero or one linear bar nothing is drawn and no error is raised.
                if (m_LinearBars.Count < 2) return;
                // Both lists hold Y values. xStationList collects the bar ends (Sy, Ey) for the
                // length chain, and yStationList collects section positions. Both chains are
                // measured along Y at basePoint.X.
                List<float> xStationList = new List<float>();
                List<float> yStationList = new List<float>();

                string lt = LineTypeEnum.Continuous.ToString();
                //直線部材の側面図をDXFファイルに出力する
                for (int i = 0; i < m_LinearBars.Count; i++)
                {
                    PointF point = new PointF(basePoint.X + m_LinearBars[i].Sx, basePoint.Y + m_LinearBars[i].Sy);
                    PointF point2 = new PointF(basePoint.X + m_LinearBars[i].Ex, basePoint.Y + m_LinearBars[i].Ey);
                    m_Drawing.AddLine(elevationLayer, lt, heavyColor, point, point2);
                    // Only distinct values are kept, tested by exact float equality, so nearly
                    // equal ends still become separate stations.
                    if (!xStationList.Contains(m_LinearBars[i].Sy))
                        xStationList.Add(m_LinearBars[i].Sy);
                    if (!xStationList.Contains(m_LinearBars[i].Ey))
                        xStationList.Add(m_LinearBars[i].Ey);
                }
                //側面図の径を記入する
                PointF point1 = m_LinearBars[0].Top;
                PointF point3 = m_LinearBars[m_LinearBars.Count - 1].Bottom;
                LineObject bar = new LineObject(point1, point3);
                bar.Layer = m_LinearBars[0].Layer;
                bar.Info = m_LinearBars[0].Info.Clone();
                DrawDiameterInSection(bar, basePoint);
                //断面図寸法線データ作成
                yStationList.Add(point1.Y);
                yStationList.Add(point3.Y);
                for (int i = 0; i < m_Bars.Count; i++)
                {
                    if (!yStationList.Contains(m_Bars[i].Y))
                        yStationList.Add(m_Bars[i].Y);
                    //断面図をDXFファイルに出力する
                    DrawBarSection(m_Bars[i], basePoint, 1f);
                }
                //寸法を記入する
                xStationList.Sort();
                yStationList.Sort();
                string layer = DxfLayerEnum.DIMENSION.ToString();
                //延長方向寸法
                if (xStationList.Count > 1)
                {
                    DimensionSideEnum side = DimensionSideEnum.Above;
                    DimensionTextLocationEnum textLocation = DimensionTextLocationEnum.UpperRight;
                    PointF startPoint = new PointF(basePoint.X, basePoint.Y + xStationList[0]);
                    PointF endPoint = new PointF(basePoint.X, basePoint.Y + xStationList[xStationList.Count - 1]);
                    string text = (xStationList[xStationList.Count - 1] - xStationList[0]).ToString("0");
                    m_Drawing.AddDimension(layer, side, 2, startPoint, endPoint, text, m_TextStyle, m_TextHeight, textLocation);
                    for (int i = 0; i < xStationList.Count - 1; i++)
                    {
                        startPoint = new PointF(basePoint.X, basePoint.Y + xStationList[i]);
                        endPoint = new PointF(basePoint.X, basePoint.Y + xStationList[i + 1]);
                        text = (xStationList[i + 1] - xStationList[i]).ToString("0");
                        m_Drawing.AddDimension(layer, side, 1, startPoint, endPoint, text, m_TextStyle, m_TextHeight, textLocation);
                    }
                }
                //断面図寸法
                if (yStationList.Count > 1)
                {
                    DimensionSideEnum side = DimensionSideEnum.Below;
                    DimensionTextLocationEnum textLocation = DimensionTextLocationEnum.UpperRight;

                    for (int i = 0; i < yStationList.Count - 1; i++)
                    {
                        PointF startPoint = new PointF(basePoint.X, basePoint.Y + yStationList[i]);
                        PointF endPoint = new PointF(basePoint.X, basePoint.Y + yStationList[i + 1]);
                        string text = (yStationList[i + 1] - yStationList[i]).ToString("0");
                        // textLocation is chosen again for every span: under 60 it is Left,
                        // otherwise UpperRight. Example: a 45 span gets Left, a 120 span gets
                        // UpperRight.
                        if (yStationList[i + 1] - yStationList[i] < 60) textLocation = DimensionTextLocationEnum.Left;
                        else textLocation = DimensionTextLocationEnum.UpperRight;
                        m_Drawing.AddDimension(layer, side, 1, startPoint, endPoint, text, m_TextStyle, m_TextHeight, textLocation);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from the helpers called above also surface under this tag.
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawBeforeBending)");
            }
        }

        //ユニット図の左下の説明文を記入する
        public void DrawUnitCount(PointF point)
        {
            // All positions are offsets from point, in sheet units times m_Scale. The three lines
            // form a base line from −200 to −120 at 131.5, with dividers at −150 and −120 rising
            // to 138.5. The mark text sits in the left cell and the count in the right cell.
            try
            {
                string layer = DxfLayerEnum.BORDER.ToString();
                string layer2 = DxfLayerEnum.TEXT.ToString();
                string lt = LineTypeEnum.Continuous.ToString();

                PointF point1 = new PointF(point.X - 200f * m_Scale, point.Y + 131.5f * m_Scale);
                PointF point2 = new PointF(point.X - 120f * m_Scale, point.Y + 131.5f * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                point1 = new PointF(point.X - 150f * m_Scale, point.Y + 138.5f * m_Scale);
                point2 = new PointF(point.X - 150f * m_Scale, point.Y + 131.5f * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                point1 = new PointF(point.X - 120f * m_Scale, point.Y + 138.5f * m_Scale);
                point2 = new PointF(point.X - 120f * m_Scale, point.Y + 131.5f * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);

                PointF start = new PointF(point.X - 198f * m_Scale, point.Y + 133f * m_Scale);
                string text = "符号：" + m_Code;
                m_Drawing.AddText(layer2, text, m_TextHeight, start, m_TextStyle, 0);
                start = new PointF(point.X - 148f * m_Scale, point.Y + 133f * m_Scale);
                text = "台数：" + m_Count.ToString();
                m_Drawing.AddText(layer2, text, m_TextHeight, start, m_TextStyle, 0);
                start = new PointF(point.X - 198f * m_Scale, point.Y + 125f * m_Scale);
                // The note says cut-list quantities cover all units; DrawCutTable multiplies each
                // quantity by m_Count to match it.
                text = "※部材切断リストの数量はユニット台数分の部材数量を示す。";
                m_Drawing.AddText(layer2, text, m_TextHeight, start, m_TextStyle, 0);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawUnitCount)");
            }
        }

        //部材リストを記入する
        public void DrawPartsTable()
        {
            // The table sits at a fixed sheet position: x 90 to 195 times m_Scale, top at 128.5,
            // with each row 6 units high running downward.
            try
            {
                string layer = DxfLayerEnum.BORDER.ToString();
                string layer2 = DxfLayerEnum.TEXT.ToString();
                string lt = LineTypeEnum.Continuous.ToString();

                PointF point1 = new PointF(90f * m_Scale, 128.5f * m_Scale);
                PointF point2 = new PointF(195f * m_Scale, 128.5f * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                point1 = new PointF(90f * m_Scale, 122.5f * m_Scale);
                point2 = new PointF(195f * m_Scale, 122.5f * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);

                PointF start = new PointF(92f * m_Scale, 130f * m_Scale);
                m_Drawing.AddText(layer2, "ユニット部材リスト", m_TextHeight, start, m_TextStyle, 0);

                // Header text is centred by estimating its width as half the text height per
                // Shift_JIS byte, so a full-width character counts as one full height. Example:
                // "部材" is 4 bytes, giving a width of 2 × hankaku, so it starts at 127.5·m_Scale −
                // hankaku, centred in the 120–135 column. hankaku already includes m_Scale.
                float hankaku = m_TextHeight * m_Scale;
                float moji_length = 0.5f * hankaku * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount("名  称");
                start = new PointF(105f * m_Scale - moji_length / 2, 124f * m_Scale);
                m_Drawing.AddText(layer2, "名  称", m_TextHeight, start, m_TextStyle, 0);
                moji_length = 0.5f * hankaku * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount("部材");
                start = new PointF(127.5f * m_Scale - moji_length / 2, 124f * m_Scale);
                m_Drawing.AddText(layer2, "部材", m_TextHeight, start, m_TextStyle, 0);
                moji_length = 0.5f * hankaku * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount("長さ(mm)");
                start = new PointF(142.5f * m_Scale - moji_length / 2, 124f * m_Scale);
                m_Drawing.AddText(layer2, "長さ(mm)", m_TextHeight, start, m_TextStyle, 0);
                moji_length = 0.5f * hankaku * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount("重量(kg)");
                start = new PointF(157.5f * m_Scale - moji_length / 2, 124f * m_Scale);
                m_Drawing.AddText(layer2, "重量(kg)", m_TextHeight, start, m_TextStyle, 0);

                moji_length = 0.5f * hankaku * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount("数量");
                start = new PointF(172.5f * m_Scale - moji_length / 2, 124f * m_Scale);
                m_Drawing.AddText(layer2, "数量", m_TextHeight, start, m_TextStyle, 0);
                moji_length = 0.5f * hankaku * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount("小計(kg)");
                start = new PointF(187.5f * m_Scale - moji_length / 2, 124f * m_Scale);
                m_Drawing.AddText(layer2, "小計(kg)", m_TextHeight, start, m_TextStyle, 0);

                // The height covers the header plus one row per data row. Example: 3 rows give 24,
                // so the first four vertical lines run down to 104.5.
                float rowHeight = 6 * (m_PartsTable.Rows.Count + 1);

                point1 = new PointF(90f * m_Scale, 128.5f * m_Scale);
                point2 = new PointF(90f * m_Scale, (128.5f - rowHeight) * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                point1 = new PointF(120f * m_Scale, 128.5f * m_Scale);
                point2 = new PointF(120f * m_Scale, (128.5f - rowHeight) * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                point1 = new PointF(135f * m_Scale, 128.5f * m_Scale);
                point2 = new PointF(135f * m_Scale, (128.5f - rowHeight) * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                point1 = new PointF(150f * m_Scale, 128.5f * m_Scale);
                point2 = new PointF(150f * m_Scale, (128.5f - rowHeight) * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                // The last three vertical lines reach 6 units lower to enclose the total row. With
                // 3 rows they run down to 98.5.
                point1 = new PointF(165f * m_Scale, 128.5f * m_Scale);
                point2 = new PointF(165f * m_Scale, (128.5f - rowHeight - 6) * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                point1 = new PointF(180f * m_Scale, 128.5f * m_Scale);
                point2 = new PointF(180f * m_Scale, (128.5f - rowHeight - 6) * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                point1 = new PointF(195f * m_Scale, 128.5f * m_Scale);
                point2 = new PointF(195f * m_Scale, (128.5f - rowHeight - 6) * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);

                // Rows are sorted by the F_Order text from GetPartsOrder. Its two-digit,
                // zero-padded keys sort the same as numbers.
                DataRow[] rows = m_PartsTable.Select(string.Empty, "F_Order", DataViewRowState.CurrentRows);
                for (int i = 0; i < rows.Length; i++)
                {
                    DataRow row = rows[i];
                    // Row i has its bottom line at 122.5 − 6(i+1) and its text baseline at 124 −
                    // 6(i+1), which is 1.5 above that line.
                    point1 = new PointF(90f * m_Scale, (122.5f - 6 * (i + 1)) * m_Scale);
                    point2 = new PointF(195f * m_Scale, (122.5f - 6 * (i + 1)) * m_Scale);
                    m_Drawing.AddLine(layer, lt, point1, point2);

                    float length = Convert.ToSingle(row["F_Length"]);
                    float weight = Convert.ToSingle(row["F_Weight"]);
                    int number = Convert.ToInt32(row["F_Quantity"]);
                    float total = Convert.ToSingle(row["F_SubTotal"]);

                    // Left padding lines numbers up on the right. "850.0" becomes " 850.0" and
                    // "50.0" becomes "  50.0"; "1250.0" and anything longer are left as they are.
                    string len_s = length.ToString("0.0");
                    if (len_s.Length == 4) len_s = "  " + len_s;
                    else if (len_s.Length == 5) len_s = " " + len_s;
                    // A 5-character weight such as "1.234" becomes " 1.234" so it lines up with
                    // "12.345". Quantity and subtotal are padded the same way.
                    string wei_s = weight.ToString("0.000");
                    if (wei_s.Length == 5) wei_s = " " + wei_s;
                    string num_s = number.ToString();
                    if (num_s.Length == 1) num_s = " " + num_s;
                    string tot_s = total.ToString("0.000");
                    if (tot_s.Length == 5) tot_s = " " + tot_s;

                    start = new PointF(92f * m_Scale, (124 - 6 * (i + 1)) * m_Scale);
                    m_Drawing.AddText(layer2, row["F_Name"].ToString(), m_TextHeight, start, m_TextStyle, 0);
                    start = new PointF(125f * m_Scale, (124 - 6 * (i + 1)) * m_Scale);
                    m_Drawing.AddText(layer2, row["F_Parts"].ToString(), m_TextHeight, start, m_TextStyle, 0);
                    start = new PointF(139f * m_Scale, (124 - 6 * (i + 1)) * m_Scale);
                    m_Drawing.AddText(layer2, len_s, m_TextHeight, start, m_TextStyle, 0);
                    start = new PointF(154f * m_Scale, (124 - 6 * (i + 1)) * m_Scale);
                    m_Drawing.AddText(layer2, wei_s, m_TextHeight, start, m_TextStyle, 0);
                    start = new PointF(171f * m_Scale, (124 - 6 * (i + 1)) * m_Scale);
                    m_Drawing.AddText(layer2, num_s, m_TextHeight, start, m_TextStyle, 0);
                    start = new PointF(184f * m_Scale, (124 - 6 * (i + 1)) * m_Scale);
                    m_Drawing.AddText(layer2, tot_s, m_TextHeight, start, m_TextStyle, 0);
                }

                // The total row's bottom line spans only the last three columns. Its label is
                // centred in the quantity column, and m_Weight, which is not summed from the rows
                // here, goes in the subtotal column.
                point1 = new PointF(165f * m_Scale, (128.5f - rowHeight - 6) * m_Scale);
                point2 = new PointF(195f * m_Scale, (128.5f - rowHeight - 6) * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                moji_length = 0.5f * hankaku * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount("合計(kg)");
                start = new PointF(172.5f * m_Scale - moji_length / 2, (124 - rowHeight) * m_Scale);
                m_Drawing.AddText(layer2, "合計(kg)", m_TextHeight, start, m_TextStyle, 0);

                string wgt_t = m_Weight.ToString("0.000");
                if (wgt_t.Length == 5) wgt_t = " " + wgt_t;
                start = new PointF(184f * m_Scale, (124 - rowHeight) * m_Scale);
                m_Drawing.AddText(layer2, wgt_t, m_TextHeight, start, m_TextStyle, 0);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawPartsTable)");
            }
        }

        //切断リストを記入する
        public void DrawCutTable()
        {
            // Uses the same layout scheme as the parts table at x 35 to 80, with three 15-unit
            // columns centred at 42.5, 57.5 and 72.5, and no total row.
            try
            {
                string layer = DxfLayerEnum.BORDER.ToString();
                string layer2 = DxfLayerEnum.TEXT.ToString();
                string lt = LineTypeEnum.Continuous.ToString();

                PointF point1 = new PointF(35f * m_Scale, 128.5f * m_Scale);
                PointF point2 = new PointF(80f * m_Scale, 128.5f * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                point1 = new PointF(35f * m_Scale, 122.5f * m_Scale);
                point2 = new PointF(80f * m_Scale, 122.5f * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                PointF start = new PointF(37f * m_Scale, 130f * m_Scale);
                m_Drawing.AddText(layer2, "部材切断リスト", m_TextHeight, start, m_TextStyle, 0);

                float hankaku = m_TextHeight * m_Scale;
                float moji_length = 0.5f * hankaku * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount("部材");
                start = new PointF(42.5f * m_Scale - moji_length / 2, 124f * m_Scale);
                m_Drawing.AddText(layer2, "部材", m_TextHeight, start, m_TextStyle, 0);
                moji_length = 0.5f * hankaku * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount("長さ(mm)");
                start = new PointF(57.5f * m_Scale - moji_length / 2, 124f * m_Scale);
                m_Drawing.AddText(layer2, "長さ(mm)", m_TextHeight, start, m_TextStyle, 0);
                moji_length = 0.5f * hankaku * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount("数量");
                start = new PointF(72.5f * m_Scale - moji_length / 2, 124f * m_Scale);
                m_Drawing.AddText(layer2, "数量", m_TextHeight, start, m_TextStyle, 0);

                float rowHeight = 6 * (m_CutTable.Rows.Count + 1);
                point1 = new PointF(35f * m_Scale, 128.5f * m_Scale);
                point2 = new PointF(35f * m_Scale, (128.5f - rowHeight) * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                point1 = new PointF(50f * m_Scale, 128.5f * m_Scale);
                point2 = new PointF(50f * m_Scale, (128.5f - rowHeight) * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                point1 = new PointF(65f * m_Scale, 128.5f * m_Scale);
                point2 = new PointF(65f * m_Scale, (128.5f - rowHeight) * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);
                point1 = new PointF(80f * m_Scale, 128.5f * m_Scale);
                point2 = new PointF(80f * m_Scale, (128.5f - rowHeight) * m_Scale);
                m_Drawing.AddLine(layer, lt, point1, point2);

                // Rows are sorted by part name, then longest length first within each part.
                DataRow[] rows = m_CutTable.Select(string.Empty, "F_Parts, F_Length DESC", DataViewRowState.CurrentRows);
                for (int i = 0; i < rows.Length; i++)
                {
                    DataRow row = rows[i];

                    point1 = new PointF(35f * m_Scale, (122.5f - 6 * (i + 1)) * m_Scale);
                    point2 = new PointF(80f * m_Scale, (122.5f - 6 * (i + 1)) * m_Scale);
                    m_Drawing.AddLine(layer, lt, point1, point2);

                    float length = Convert.ToSingle(row["F_Length"]);
                    // The per-unit quantity is multiplied by the unit count. Example: 4 per unit
                    // with m_Count 3 prints "12"; only one-digit results get a leading space.
                    int number = Convert.ToInt32(row["F_Quantity"]) * m_Count;

                    string len_s = length.ToString("0.0");
                    if (len_s.Length == 4) len_s = "  " + len_s;
                    else if (len_s.Length == 5) len_s = " " + len_s;
                    string num_s = number.ToString();
                    if (num_s.Length == 1) num_s = " " + num_s;

                    start = new PointF(40f * m_Scale, (124 - 6 * (i + 1)) * m_Scale);
                    m_Drawing.AddText(layer2, row["F_Parts"].ToString(), m_TextHeight, start, m_TextStyle, 0);
                    start = new PointF(54f * m_Scale, (124 - 6 * (i + 1)) * m_Scale);
                    m_Drawing.AddText(layer2, len_s, m_TextHeight, start, m_TextStyle, 0);
                    start = new PointF(71f * m_Scale, (124 - 6 * (i + 1)) * m_Scale);
                    m_Drawing.AddText(layer2, num_s, m_TextHeight, start, m_TextStyle, 0);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawCutTable)");
            }
        }

        //部材データテーブルを作成する
        private void CreatePartsTable()
        {
            DataColumn dc = null;
            try
            {
                // Each call replaces m_PartsTable with a new empty table, dropping any earlier
                // rows. The column names and types must match what DrawPartsTable converts:
                // F_Order holds GetPartsOrder keys as text.
                m_PartsTable = new DataTable();
                dc = new DataColumn("F_Name", System.Type.GetType("System.String"));
                m_PartsTable.Columns.Add(dc);
                dc = new DataColumn("F_Parts", System.Type.GetType("System.String"));
                m_PartsTable.Columns.Add(dc);
                dc = new DataColumn("F_Length", System.Type.GetType("System.Single"));
                m_PartsTable.Columns.Add(dc);
                dc = new DataColumn("F_Weight", System.Type.GetType("System.Single"));
                m_PartsTable.Columns.Add(dc);
                dc = new DataColumn("F_Quantity", System.Type.GetType("System.Int32"));
                m_PartsTable.Columns.Add(dc);
                dc = new DataColumn("F_SubTotal", System.Type.GetType("System.Single"));
                m_PartsTable.Columns.Add(dc);
                dc = new DataColumn("F_Order", System.Type.GetType("System.String"));
                m_PartsTable.Columns.Add(dc);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".CreatePartsTable)");
            }
            finally
            {
                if (dc != null) dc.Dispose();
            }
        }

        //切断データテーブルを作成する
        private void CreateCutTable()
        {
            DataColumn dc = null;
            try
            {
                // Each call replaces m_CutTable with a new empty table whose three columns are the
                // ones DrawCutTable reads.
                m_CutTable = new DataTable();
                dc = new DataColumn("F_Parts", System.Type.GetType("System.String"));
                m_CutTable.Columns.Add(dc);
                dc = new DataColumn("F_Length", System.Type.GetType("System.Single"));
                m_CutTable.Columns.Add(dc);
                dc = new DataColumn("F_Quantity", System.Type.GetType("System.Int32"));
                m_CutTable.Columns.Add(dc);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".CreateCutTable)");
            }
            finally
            {
                if (dc != null) dc.Dispose();
            }
        }

        //部材表を出力する順番を返す
        private string GetPartsOrder(string layer)
        {
            // A layer matches either its enum name or its Japanese label. "11" to "13" cover
            // labels with no enum case, and any unknown layer gets "99" so it sorts last.
            if (layer == LayerEnum.UpperMainBar.ToString() || layer == "主筋(上)") return "01";
            else if (layer == LayerEnum.LowerMainBar.ToString() || layer == "主筋(下)") return "02";
            else if (layer == LayerEnum.MidBar.ToString() || layer == "腹筋") return "03";
            else if (layer == LayerEnum.Stirrup.ToString() || layer == "ｽﾀｰﾗｯﾌﾟ") return "04";
            else if (layer == LayerEnum.TransmitBar.ToString() || layer == "ﾍﾞｰｽ補助筋") return "05";
            else if (layer == LayerEnum.BaseBar.ToString() || layer == "ﾍﾞｰｽ筋") return "06";
            else if (layer == "主筋") return "11";
            else if (layer == "ﾌｰﾌﾟ筋") return "12";
            else if (layer == "巾止め筋") return "13";
            else return "99";
        }

        //部材ごとに径を表示する（主筋、腹筋）(PointObject版)
        private void DrawDiameterInSection(PointObject bar, PointF basePoint)
        {
            try
            {
                // A bar without a "Diameter" entry gets no label.
                if (!bar.Info.ContainsKey("Diameter")) return;
                // The ratio of the drawing scale to m_Scale converts bar coordinates before they
                // are added to basePoint. The label sits 15 units to the right of the bar.
                float scale = m_Drawing.Scale / m_Scale;
                string diameter = bar.Info["Diameter"].ToString();
                float offset = 15f;
                string layer = DxfLayerEnum.TEXT.ToString();
                PointF point3 = new PointF(basePoint.X + bar.X * scale + offset * scale, basePoint.Y + bar.Y * scale);
                // Upper and lower main bars get their label raised 40 further units, on top of the
                // 15-unit right offset.
                if (bar.Layer == LayerEnum.UpperMainBar.ToString() || bar.Layer == LayerEnum.LowerMainBar.ToString())
                    point3 = new PointF(basePoint.X + bar.X * scale + offset * scale, basePoint.Y + bar.Y * scale + 40 * scale);
                m_Drawing.AddText(layer, diameter, m_TextHeight, point3, m_TextStyle, 0f);
            }
            catch (Exception ex)
            {
                // Only the message is kept, and no method tag is added here.
                throw new ApplicationException(ex.Message);
            }
        }
        //部材ごとに径を表示する（主筋、腹筋）(LineObject版)
        private void DrawDiameterInSection(LineObject bar, PointF basePoint)
        {
            try
            {
                if (!bar.Info.ContainsKey("Diameter")) return;
                float scale = m_Drawing.Scale / m_Scale;
                string diameter = bar.Info["Diameter"].ToString();
                // The text width is estimated the same way as the table headers, as half the
                // height per Shift_JIS byte, and is used below for vertical placement.
                float height = m_TextHeight * m_Scale;
                float length = 0.5f * height * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(diameter);
                float offset = 15f;
                string layer = DxfLayerEnum.TEXT.ToString();
                // A horizontal bar gets its label below the left end, lowered by one text height
                // plus the offset. A vertical bar gets text rotated 90°, placed offset to the left
                // and started length below Top.Y, so the rotated text ends at the bar's top.
                if (bar.IsHorizontal)
                {
                    PointF pt = new PointF(basePoint.X + bar.Left.X * scale, basePoint.Y + bar.Left.Y * scale - (height * scale) - (offset * scale));
                    m_Drawing.AddText(layer, diameter, m_TextHeight, pt, m_TextStyle, 0);
                }
                else
                {
                    PointF pt = new PointF(basePoint.X + bar.Bottom.X * scale - offset * scale, basePoint.Y + (bar.Top.Y - length) * scale);
                    m_Drawing.AddText(layer, diameter, m_TextHeight, pt, m_TextStyle, 90);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        //部材ごとに径を表示する（立面図用）
        private void DrawDiameterInFrontView(PointObject bar, PointF basePoint, float length)
        {
            try
            {
                if (!bar.Info.ContainsKey("Diameter")) return;
                string diameter = bar.Info["Diameter"].ToString();
                // When a "Binding" entry is present, "InSite" appends the site-binding text and
                // any other value appends the factory-binding text. With no entry, no suffix is
                // added.
                if (bar.Info.ContainsKey("Binding"))
                {
                    string binding = bar.Info["Binding"].ToString();
                    if (binding == "InSite") diameter += "(現場結束)";
                    else diameter += "(工場結束)";
                }
                float height = m_TextHeight * m_Scale;
                float length_t = 0.5f * height * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(diameter);
                float offset = 30f;
                string layer = DxfLayerEnum.TEXT.ToString();
                // The label sits 30 units past the right end at basePoint.X + length. It is
                // lowered by half the text height so it centres on bar.Y, and no scale ratio is
                // applied, unlike the section labels.
                PointF point3 = new PointF(basePoint.X + length + offset, basePoint.Y + bar.Y - height / 2);
                m_Drawing.AddText(layer, diameter, m_TextHeight, point3, m_TextStyle, 0f);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        //部材ごとに径を表示する（平面図用）
        private void DrawDiameterInTopView(PointObject bar, PointF basePoint, float length)
        {
            try
            {
                if (!bar.Info.ContainsKey("Diameter")) return;
                string diameter = bar.Info["Diameter"].ToString();
                float height = m_TextHeight * m_Scale;
                float length_t = 0.5f * height * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(diameter);
                float offset = 30f;
                string layer = DxfLayerEnum.TEXT.ToString();
                // bar.X is used as the vertical position to match the rectangles DrawTopView
                // centres at basePoint.Y + bar.X. This puts each label level with its bar, 30
                // units past length.
                PointF point3 = new PointF(basePoint.X + length + offset, basePoint.Y + bar.X - height / 2);
                m_Drawing.AddText(layer, diameter, m_TextHeight, point3, m_TextStyle, 0f);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        #endregion
    }
}
