/*
 * Draws a bar unit's front view and top view into m_Drawing as lines, circles and dimensions. The
 * main bars in m_Dp.Points become thin rectangles, at their section height in the front view or at
 * their section X in the top view. Stirrups and base bars are stepped along the length by the same
 * spacing loop: start offset, pitch, a snap to the far end when the leftover would exceed the
 * maximum remainder, and an optional symmetric first step. The placed overloads take these
 * settings from fields, while DrawFrontView(float) uses fixed constants and letter labels. The
 * arrays from GetStirrupInfo and GetBaseBarInfo are read as radius, top height, bottom height,
 * then cross-section positions from index 3 on.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using SYRALIO;

namespace RebarFactory
{
    public partial class UnitObject : IDisposable
    {
        /// <summary>
        /// 正面図を描画する
        /// </summary>
        /// <param name="basePoint">描画基点</param>
        /// <param name="layer">レイヤー名</param>
        /// <param name="color">色</param>
        /// <param name="drawDimension">寸法表示　true:表示する、false:表示しない</param>
        /// <param name="drawDiameter">鉄筋径表示　true:表示する、false:表示しない</param>
        public void DrawFrontView(PointF basePoint, string layer, int color, bool drawDimension, bool drawDiameter)
        {
            // Any failure in the steps below is rethrown as an ApplicationException that carries
            // only the message, with the class and method name appended.
            try
            {
                // Starts as Continuous, but each qualifying bar overwrites it. The stirrups and
                // base bars drawn later reuse whatever value the last bar left here.
                string valType = LineTypeEnum.Continuous.ToString();
                List<LineObject> lines = new List<LineObject>();    // 主筋の線リスト
                // This list is only filled when the bar is divided. It holds every segment's start
                // and end X, and after sorting these values form the lower chain of dimensions.
                List<float> dimensions = new List<float>() { };     // DL用寸法値のリスト

                // With no vent-hole data the bar is one unbroken segment from 0 to m_Length, so
                // dimensions stays empty and no lower dimension chain is drawn.
                if (m_VentHoles == null)
                {
                    LineObject line;
                    line = new LineObject(new PointF(0, 0), new PointF(m_Length, 0));
                    lines.Add(line);
                }
                else
                {
                    // Any non-null m_VentHoles, even an empty one, takes this path. Segment X
                    // values are relative to basePoint, like every other X in this method.
                    lines = GetDividedBarLines();                   // それ以外は、分割された線を取得する

                    // DL用寸法値のリストを作成する
                    for (int i = 0; i < lines.Count; i++)
                    {
                        // Both ends of every segment are added. Where one segment ends exactly
                        // where the next begins, the two equal values later give a zero-length
                        // dimension.
                        dimensions.Add(lines[i].Sx);
                        dimensions.Add(lines[i].Ex);
                    }
                }

                // Each point is one bar in the cross-section. Its Y is the bar centre height,
                // which this method uses directly as the vertical offset from basePoint.
                for (int i = 0; i < m_Dp.Points.Count; i++)
                {
                    // Transmit-layer bars are left out of the front view unless m_PartsType equals
                    // the literal "ベース". Every other layer is always drawn.
                    if (m_Dp.Points[i].Layer != LayerEnum.TransmitBar.ToString()|| m_PartsType=="ベース")
                    {
                        PointObject point = m_Dp.Points[i];
                        // The bar is drawn as a rectangle of height 2r centred on point.Y, not as
                        // a single line.
                        float r = GetRadius(point);
                        string valText = string.Empty;
                        if (point.Info.ContainsKey("Binding")) valText = point.Info["Binding"].ToString();
                        // The line type follows the point's "Binding" entry: "InSite" gives
                        // Dashed, "InFactory" gives Dotted, and anything else, including a missing
                        // key, gives Continuous.
                        if (valText == "InSite") valType = LineTypeEnum.Dashed.ToString();
                        else if (valText == "InFactory") valType = LineTypeEnum.Dotted.ToString();
                        else valType = LineTypeEnum.Continuous.ToString();

                        // Lower main bars are always drawn over the full length 0..m_Length, even
                        // when vent holes split the other bars into segments.
                        if (point.Layer == LayerEnum.LowerMainBar.ToString())
                        {
                            // These four lines are the top edge, the bottom edge, then the two
                            // vertical end caps at X 0 and X m_Length, which close the rectangle.
                            PointF spt = new PointF(basePoint.X, basePoint.Y + point.Y + r);
                            PointF ept = new PointF(basePoint.X + m_Length, basePoint.Y + point.Y + r);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X, basePoint.Y + point.Y - r);
                            ept = new PointF(basePoint.X + m_Length, basePoint.Y + point.Y - r);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X, basePoint.Y + point.Y + r);
                            ept = new PointF(basePoint.X, basePoint.Y + point.Y - r);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + m_Length, basePoint.Y + point.Y + r);
                            ept = new PointF(basePoint.X + m_Length, basePoint.Y + point.Y - r);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);
                        }
                        else
                        {
                            // 正面図に線を追加する
                            for (int j = 0; j < lines.Count; j++)
                            {
                                // A bar with vent holes gets one closed rectangle per segment,
                                // from line.Sx to line.Ex. The gaps between segments are left
                                // undrawn.
                                LineObject line = lines[j];
                                PointF spt = new PointF(basePoint.X + line.Sx, basePoint.Y + point.Y + r);
                                PointF ept = new PointF(basePoint.X + line.Ex, basePoint.Y + point.Y + r);
                                m_Drawing.AddLine(layer, valType, color, spt, ept);

                                spt = new PointF(basePoint.X + line.Sx, basePoint.Y + point.Y - r);
                                ept = new PointF(basePoint.X + line.Ex, basePoint.Y + point.Y - r);
                                m_Drawing.AddLine(layer, valType, color, spt, ept);

                                spt = new PointF(basePoint.X + line.Sx, basePoint.Y + point.Y + r);
                                ept = new PointF(basePoint.X + line.Sx, basePoint.Y + point.Y - r);
                                m_Drawing.AddLine(layer, valType, color, spt, ept);

                                spt = new PointF(basePoint.X + line.Ex, basePoint.Y + point.Y + r);
                                ept = new PointF(basePoint.X + line.Ex, basePoint.Y + point.Y - r);
                                m_Drawing.AddLine(layer, valType, color, spt, ept);
                            }
                        }


                        // DrawDiameterInFrontView is called once per drawn bar. It receives the
                        // full m_Length, even when the bar itself was drawn in segments.
                        if (drawDiameter)
                        {
                            // 鉄筋径を表示する
                            DrawDiameterInFrontView(point, basePoint, m_Length);
                        }
                    }
                }

                // Needs both the flag and segment ends, so an undivided bar gets no lower chain
                // even when drawDimension is true.
                if (drawDimension && dimensions.Count > 0)
                {
                    // 寸法を表示する
                    string valLayer = DxfLayerEnum.DIMENSION.ToString();
                    DimensionSideEnum valSide = DimensionSideEnum.Down;
                    DimensionTextLocationEnum valLocation = DimensionTextLocationEnum.Middle;

                    // After sorting, each adjacent pair becomes one dimension. For example,
                    // segments 0–1200 and 1500–3000 give 0, 1200, 1500, 3000, which yields
                    // dimensions 1200, 300 and 1500. The text uses the default float format, not
                    // "0.#".
                    dimensions.Sort();
                    for (int i = 0; i < dimensions.Count - 1; i++)
                    {
                        PointF spt = new PointF(basePoint.X + dimensions[i], basePoint.Y);
                        PointF ept = new PointF(basePoint.X + dimensions[i + 1], basePoint.Y);
                        // The text is the plain float difference, so fractional values can show
                        // many digits here, unlike the "0.#" format used for the stirrup chain.
                        string valText = (dimensions[i + 1] - dimensions[i]).ToString();
                        m_Drawing.AddDimension(valLayer, valSide, 1, spt, ept, valText, m_TextStyle, m_TextHeight, valLocation);
                    }
                }

                // スターラップ情報を取得する
                float[] stirrupInfo = GetStirrupInfo();
                // スターラップ情報が存在すれば先へ
                if (stirrupInfo[0] != 0)
                {
                    // スターラップを描画する寸法値を追加する
                    List<float> stirrupSizes = new List<float>();
                    // The chain starts at 0 and is closed with m_Length after the loop, so the
                    // first and last intervals measure the end distances to the outer stirrups.
                    stirrupSizes.Add(0);

                    float r = stirrupInfo[0];       // 半径
                    float t = stirrupInfo[1];       // 上線の高さ
                    float b = stirrupInfo[2];       // 下線の高さ

                    // Stirrups start m_StartPosition in from the left end. The loop below walks x
                    // toward m_Length - m_StartPosition.
                    float x = m_StartPosition;      // x:距離　距離に従いスターラップを作図する
                    bool isEnd = false;             // 終端フラグ
                    int co = 0;

                    // Worked example, without symmetry: m_Length 3000, m_StartPosition 30, m_Pitch
                    // 250, m_MaxRemain 200. x runs 30, 280, … 2780. At 2780 the next step would
                    // reach 3030, past 2970, and 3000-2780=220>200, so x snaps to 2970, that
                    // stirrup is drawn, and the loop breaks.
                    while (x <= m_Length - m_StartPosition)
                    {
                        co++;
                        // A stirrup is drawn only when x lies inside a segment shrunk by
                        // m_StartPosition at both ends. Positions in vent-hole gaps are skipped
                        // but still advance x. If no segment matches, nothing is drawn or recorded
                        // for that x.
                        LineObject line = lines.Find(l => l.Left.X + m_StartPosition <= x && x <= l.Right.X - m_StartPosition);
                        if (line != null)
                        {
                            // スターラップを描画する寸法値リストに追加する
                            stirrupSizes.Add(x);

                            // Each stirrup is a rectangle 2r wide centred on x, running from
                            // height t to height b. The four lines are the left side, the right
                            // side, the top and the bottom.
                            PointF spt = new PointF(basePoint.X + x - r, basePoint.Y + t);
                            PointF ept = new PointF(basePoint.X + x - r, basePoint.Y + b);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + x + r, basePoint.Y + t);
                            ept = new PointF(basePoint.X + x + r, basePoint.Y + b);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + x - r, basePoint.Y + t);
                            ept = new PointF(basePoint.X + x + r, basePoint.Y + t);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + x - r, basePoint.Y + b);
                            ept = new PointF(basePoint.X + x + r, basePoint.Y + b);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                        }

                        // isEnd is set only by the snap branch. The snapped end position is drawn
                        // on the next pass, and then the loop stops here.
                        if (isEnd) { break; }
                        // Snap to the far end only if the next pitch would overshoot and the
                        // uncovered remainder is larger than m_MaxRemain. Otherwise x just steps
                        // on, and the loop ends by its own condition. For example, with m_Length
                        // 2900 the last stirrup stays at 2780, because the remainder of 120 is at
                        // most 200.
                        if (x + m_Pitch > m_Length - m_StartPosition && m_Length - x > m_MaxRemain)
                        {
                            isEnd = true; x = m_Length - m_StartPosition;
                        }
                        else
                        {
                            // On the first step only, symmetric mode uses half the leftover of the
                            // inner length divided by the pitch. For example, (3000-60)%250=190
                            // gives 95. Since 95 is less than 125, half a pitch is added to make
                            // 220, so x goes from 30 to 250. A zero leftover steps a full pitch.
                            // Later steps always use m_Pitch.
                            if (m_IsSymmetry && co == 1) { float p = (m_Length - 2 * m_StartPosition) % m_Pitch / 2; if (p == 0) p = m_Pitch; else if (p > m_MaxRemain || p < m_Pitch / 2) p += m_Pitch / 2; x += p; }
                            else { x += m_Pitch; }
                        }                         // 成り行きで入る
                    }
                    // スターラップに描かれている寸法値を収集する　近い値があれば加えない
                    if (lines.Count > 1)
                    {
                        // Only the first two segments are checked. If no stirrup sits at or within
                        // 100 to the left of the first segment's right end, an extra stirrup is
                        // added m_StartPosition in from that end.
                        if (stirrupSizes.Where(px => px < lines[0].Right.X && lines[0].Right.X - px <= 100).Count() == 0)
                        {
                            // This extra stirrup is drawn with the same rectangle shape and added
                            // to stirrupSizes, so it appears in the dimension chain.
                            float sizeLeft = lines[0].Right.X - m_StartPosition;
                            stirrupSizes.Add(sizeLeft);

                            PointF spt = new PointF(basePoint.X + sizeLeft - r, basePoint.Y + t);
                            PointF ept = new PointF(basePoint.X + sizeLeft - r, basePoint.Y + b);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + sizeLeft + r, basePoint.Y + t);
                            ept = new PointF(basePoint.X + sizeLeft + r, basePoint.Y + b);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + sizeLeft - r, basePoint.Y + t);
                            ept = new PointF(basePoint.X + sizeLeft + r, basePoint.Y + t);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + sizeLeft - r, basePoint.Y + b);
                            ept = new PointF(basePoint.X + sizeLeft + r, basePoint.Y + b);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);
                        }
                        // This mirrors the check above for the second segment's left end. It looks
                        // for any stirrup at or within 100 to the right of lines[1].Left.X.
                        if (stirrupSizes.Where(px => px > lines[1].Left.X && px - lines[1].Left.X <= 100).Count() == 0)
                        {
                            // The stirrup is placed m_StartPosition to the right of the second
                            // segment's start, matching the inset used by the Find above.
                            float sizeRight = lines[1].Left.X + m_StartPosition;
                            stirrupSizes.Add(sizeRight);

                            PointF spt = new PointF(basePoint.X + sizeRight - r, basePoint.Y + t);
                            PointF ept = new PointF(basePoint.X + sizeRight - r, basePoint.Y + b);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + sizeRight + r, basePoint.Y + t);
                            ept = new PointF(basePoint.X + sizeRight + r, basePoint.Y + b);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + sizeRight - r, basePoint.Y + t);
                            ept = new PointF(basePoint.X + sizeRight + r, basePoint.Y + t);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + sizeRight - r, basePoint.Y + b);
                            ept = new PointF(basePoint.X + sizeRight + r, basePoint.Y + b);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);
                        }
                    }
                    // Closing the chain at m_Length makes the last interval the distance from the
                    // final stirrup to the bar's end.
                    stirrupSizes.Add(m_Length);

                    // 寸法を挿入する
                    if (drawDimension)
                    {
                        string valLayer = DxfLayerEnum.DIMENSION.ToString();
                        // Only the Y of the first returned point is used. It sets the height of
                        // the stirrup dimension line above basePoint.
                        PointF[] pts = GetDiagonalPosition();
                        PointF dpt = pts[0];

                        // More than two entries means at least one stirrup was recorded between
                        // the 0 and m_Length ends. Otherwise no stirrup dimensions are drawn.
                        if (stirrupSizes.Count > 2)
                        {
                            // 最大寸法を追加する
                            DimensionSideEnum side = DimensionSideEnum.Up;
                            DimensionTextLocationEnum location = DimensionTextLocationEnum.Middle;
                            PointF spt = PointF.Empty;
                            PointF ept = PointF.Empty;
                            string text = string.Empty;

                            //  線を引く
                            stirrupSizes.Sort();
                            // Sorting is needed because the extra gap stirrups were appended out
                            // of order. Each adjacent pair then becomes one interval dimension,
                            // formatted with at most one decimal.
                            for (int i = 0; i < stirrupSizes.Count - 1; i++)
                            {
                                spt = new PointF(basePoint.X + stirrupSizes[i], basePoint.Y + dpt.Y);
                                ept = new PointF(basePoint.X + stirrupSizes[i + 1], basePoint.Y + dpt.Y);
                                text = (stirrupSizes[i + 1] - stirrupSizes[i]).ToString("0.#");
                                m_Drawing.AddDimension(valLayer, side, 1, spt, ept, text, m_TextStyle, m_TextHeight, location);
                            }
                            spt = new PointF(basePoint.X + stirrupSizes[0], basePoint.Y + dpt.Y);
                            ept = new PointF(basePoint.X + stirrupSizes[stirrupSizes.Count - 1], basePoint.Y + dpt.Y);
                            text = m_Length.ToString("0.#");
                            // The overall 0..m_Length dimension is added after the chain. Its
                            // third argument is 2, where each interval dimension uses 1.
                            m_Drawing.AddDimension(valLayer, side, 2, spt, ept, text, m_TextStyle, m_TextHeight, location);
                        }
                    }
                }

                // Indices 1 and 2 of this array are read but not used in the front view. Only the
                // radius and the heights from index 3 on drive the circles.
                float[] baseBarInfo = GetBaseBarInfo();
                // ベース筋情報が存在すれば先へ
                if (baseBarInfo[0] != 0)
                {
                    float r = baseBarInfo[0];       // 半径
                    float t = baseBarInfo[1];       // 上線の高さ
                    float b = baseBarInfo[2];       // 下線の高さ

                    float x = m_StartPosition;      // x:距離　距離に従いベース筋を作図する
                    bool isEnd = false;             // 終端フラグ
                    int co = 0;

                    // When stirrups exist, base bars are shifted right by both radii so each
                    // circle sits just beside its stirrup. All end and step tests subtract this
                    // offset, so the spacing matches the stirrup loop.
                    float xOffset = 0;
                    if (stirrupInfo[0] != 0) xOffset = stirrupInfo[0] + baseBarInfo[0];
                    x += xOffset;
                    // Unlike the stirrup loop, vent-hole segments are not checked here, so
                    // base-bar circles are drawn across the whole length.
                    while (x - xOffset <= m_Length - m_StartPosition)
                    {
                        co++;
                        // Every position from index 3 on gets one circle of radius r at the same
                        // x. Each step therefore draws one column of base-bar circles.
                        for (int i = 3; i < baseBarInfo.Length; i++)
                        {
                            PointF cpt = new PointF(basePoint.X + x, basePoint.Y + baseBarInfo[i]);
                            m_Drawing.AddCircle(layer, valType, color, cpt, r);
                        }

                        if (isEnd) { break; }
                        // The snap to the far end also requires the second character of
                        // m_BaseBarType to be 'A'. For any other type the circles stop at the last
                        // full pitch. A value shorter than two characters throws, and the catch
                        // below wraps the error.
                        if (x - xOffset + m_Pitch > m_Length - m_StartPosition && m_Length - x + xOffset > m_MaxRemain && m_BaseBarType[1] == 'A')
                        {
                            isEnd = true;
                            x = m_Length - m_StartPosition + xOffset;
                        }
                        else
                        {
                            // This is the same symmetric first-step rule as the stirrup loop, so
                            // base bars and stirrups stay aligned step for step.
                            if (m_IsSymmetry && co == 1) { float p = (m_Length - 2 * m_StartPosition) % m_Pitch / 2; if (p == 0) p = m_Pitch; else if (p > m_MaxRemain || p < m_Pitch / 2) p += m_Pitch / 2; x += p; }
                            else { x += m_Pitch; }
                        }                         // 成り行きで入る
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept, tagged with the class and method name, so callers can
                // see which drawing routine failed.
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawFrontView)");
            }
        }

        /// <summary>
        /// 正面図を描画する
        /// </summary>
        /// <param name="length">長さ</param>
        public void DrawFrontView(float length)
        {
            try
            {
                // This overload takes no base point, layer or flags. It fixes the layer to "BAR",
                // the colour to 1, and turns both dimensions and diameters on.
                PointF basePoint = GetBasePoint("FrontView", 500, 300);

                // レイヤー
                string layer = "BAR";

                // 色（内部色）
                int color = 1;

                // 寸法を表示する
                bool addDimension = true;

                // 鉄筋径を表示する
                bool drawDiameter = true;

                // ラインタイプ
                string valType = LineTypeEnum.Continuous.ToString();

                // 配筋情報
                float p = 30;       // 始端位置
                // These three constants replace m_StartPosition, m_Pitch and m_MaxRemain in this
                // overload. Note that r here is a maximum remainder, not a radius.
                float h = 250;      // ピッチ
                float r = 200;      // 最大残長

                // Unlike the placed overload, every qualifying bar, whatever its layer, is drawn
                // as one rectangle over 0..length. Vent holes are not considered here.
                for (int i = 0; i < m_Dp.Points.Count; i++)
                {
                    if (m_Dp.Points[i].Layer != LayerEnum.TransmitBar.ToString() || m_PartsType == "ベース")
                    {
                        PointObject point = m_Dp.Points[i];
                        float rs = GetRadius(point);
                        string valText = string.Empty;
                        if (point.Info.ContainsKey("Binding")) valText = point.Info["Binding"].ToString();
                        if (valText == "InSite") valType = LineTypeEnum.Dashed.ToString();
                        else if (valText == "InFactory") valType = LineTypeEnum.Dotted.ToString();
                        else valType = LineTypeEnum.Continuous.ToString();

                        // The edges are drawn at point.Y ± rs, and the end caps at X 0 and X
                        // length.
                        PointF spt = new PointF(basePoint.X, basePoint.Y + point.Y + rs);
                        PointF ept = new PointF(basePoint.X + length, basePoint.Y + point.Y + rs);
                        m_Drawing.AddLine(layer, valType, color, spt, ept);

                        spt = new PointF(basePoint.X, basePoint.Y + point.Y - rs);
                        ept = new PointF(basePoint.X + length, basePoint.Y + point.Y - rs);
                        m_Drawing.AddLine(layer, valType, color, spt, ept);

                        spt = new PointF(basePoint.X, basePoint.Y + point.Y + rs);
                        ept = new PointF(basePoint.X, basePoint.Y + point.Y - rs);
                        m_Drawing.AddLine(layer, valType, color, spt, ept);

                        spt = new PointF(basePoint.X + length, basePoint.Y + point.Y + rs);
                        ept = new PointF(basePoint.X + length, basePoint.Y + point.Y - rs);
                        m_Drawing.AddLine(layer, valType, color, spt, ept);

                        if (drawDiameter)
                        {
                            // 鉄筋径を表示する
                            DrawDiameterInFrontView(point, basePoint, length);
                        }
                    }
                }

                // スターラップ情報を取得する
                float[] stirrupInfo = GetStirrupInfo();
                // Stirrups here use the constants p, h and r. m_IsSymmetry and the stirrup
                // geometry still come from the instance.
                if (stirrupInfo[0] != 0)
                {
                    // スターラップを描画する寸法値を追加する
                    List<float> stirrupSizes = new List<float>();
                    stirrupSizes.Add(0);

                    float cr = stirrupInfo[0];       // 半径
                    float ct = stirrupInfo[1];       // 上線の高さ
                    float cb = stirrupInfo[2];       // 下線の高さ

                    // Example with length 3000: x runs 30, 280, … 2780. Then 2780+250 exceeds
                    // 2970, and 3000-2780=220>200, so a last stirrup is snapped to 2970.
                    float x = p;                    // x:距離　距離に従いスターラップを作図する
                    bool isEnd = false;             // 終端フラグ
                    int co = 0;

                    // No segment lookup is done here, so every computed position gets a stirrup.
                    while (x <= length - p)
                    {
                        co++;
                        {
                            // スターラップを描画する寸法値リストに追加する
                            stirrupSizes.Add(x);

                            PointF spt = new PointF(basePoint.X + x - cr, basePoint.Y + ct);
                            PointF ept = new PointF(basePoint.X + x - cr, basePoint.Y + cb);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + x + cr, basePoint.Y + ct);
                            ept = new PointF(basePoint.X + x + cr, basePoint.Y + cb);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + x - cr, basePoint.Y + ct);
                            ept = new PointF(basePoint.X + x + cr, basePoint.Y + ct);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);

                            spt = new PointF(basePoint.X + x - cr, basePoint.Y + cb);
                            ept = new PointF(basePoint.X + x + cr, basePoint.Y + cb);
                            m_Drawing.AddLine(layer, valType, color, spt, ept);
                        }
                        if (isEnd) { break; }
                        // This is the same end rule as the placed overload, using the constants p,
                        // h and r.
                        if (x + h > length - p && length - x > r)
                        {
                            isEnd = true; x = length - p;
                        }
                        else
                        {
                            // With length 3000: (2940%250)/2=95, which is below h/2 (125), so the
                            // first step is 220. If the leftover exceeds r, half a pitch is also
                            // added.
                            if (m_IsSymmetry && co == 1) { float s = (length - 2 * p) % h / 2; if (s == 0) s = h; else if (s > r || s < h / 2) s += h / 2; x += s; }
                            else { x += h; }
                        }                         // 成り行きで入る
                    }

                    // The 0 and length ends bracket the stirrup positions, so the first and last
                    // intervals are the end distances.
                    stirrupSizes.Add(length);

                    // 寸法を挿入する
                    if (addDimension)
                    {
                        string valLayer = DxfLayerEnum.DIMENSION.ToString();
                        PointF[] pts = GetDiagonalPosition();
                        PointF dpt = pts[0];

                        // The dimension chain shows letters instead of numbers. The overall
                        // dimension shows "L".
                        if (stirrupSizes.Count > 2)
                        {
                            // 最大寸法を追加する
                            DimensionSideEnum side = DimensionSideEnum.Up;
                            PointF spt = PointF.Empty;
                            PointF ept = PointF.Empty;
                            string text = string.Empty;

                            //  線を引く
                            stirrupSizes.Sort();
                            for (int i = 0; i < stirrupSizes.Count - 1; i++)
                            {
                                spt = new PointF(basePoint.X + stirrupSizes[i], basePoint.Y + dpt.Y);
                                ept = new PointF(basePoint.X + stirrupSizes[i + 1], basePoint.Y + dpt.Y);

                                // Labels are chosen from the interval. The first interval is "s".
                                // Any later interval equal to p is "e", any other interval not
                                // equal to h is "r", and a full pitch is "p". With length 3000,
                                // the intervals 30, 250, …, 190, 30 read s, p, …, r, e.
                                float dim = stirrupSizes[i + 1] - stirrupSizes[i];
                                // The "s" test comes first. The first interval is always labelled
                                // "s", even though it also equals p.
                                text = "p";
                                if (i == 0) text = "s";
                                else if (dim == p) text = "e";
                                else if (dim != h) text = "r";

                                // The "s" text is placed at the left, the "e" text at the right,
                                // and all other texts in the middle of their dimension.
                                if (text == "s") m_Drawing.AddDimension(valLayer, side, 1, spt, ept, text, m_TextStyle, m_TextHeight, DimensionTextLocationEnum.Left);
                                else if (text == "e") m_Drawing.AddDimension(valLayer, side, 1, spt, ept, text, m_TextStyle, m_TextHeight, DimensionTextLocationEnum.Right);
                                else m_Drawing.AddDimension(valLayer, side, 1, spt, ept, text, m_TextStyle, m_TextHeight, DimensionTextLocationEnum.Middle);
                            }
                            spt = new PointF(basePoint.X + stirrupSizes[0], basePoint.Y + dpt.Y);
                            ept = new PointF(basePoint.X + stirrupSizes[stirrupSizes.Count - 1], basePoint.Y + dpt.Y);
                            // The overall dimension spans the first to the last sorted value, 0 to
                            // length. Its third argument is 2.
                            text = "L";
                            m_Drawing.AddDimension(valLayer, side, 2, spt, ept, text, m_TextStyle, m_TextHeight, DimensionTextLocationEnum.Middle);
                        }
                    }
                }

                float[] baseBarInfo = GetBaseBarInfo();
                // ベース筋情報が存在すれば先へ
                if (baseBarInfo[0] != 0)
                {
                    float br = baseBarInfo[0];       // 半径
                    float bt = baseBarInfo[1];       // 上線の高さ
                    float bb = baseBarInfo[2];       // 下線の高さ

                    float x = p;      // x:距離　距離に従いベース筋を作図する
                    bool isEnd = false;             // 終端フラグ
                    int co = 0;

                    // The offset of stirrup radius plus base-bar radius keeps the circles beside
                    // the stirrups. It applies only when stirrups exist.
                    float xOffset = 0;
                    if (stirrupInfo[0] != 0) xOffset = stirrupInfo[0] + baseBarInfo[0];
                    x += xOffset;
                    while (x - xOffset <= length - p)
                    {
                        co++;
                        {
                            for (int j = 3; j < baseBarInfo.Length; j++)
                            {
                                PointF cpt = new PointF(basePoint.X + x, basePoint.Y + baseBarInfo[j]);
                                m_Drawing.AddCircle(layer, valType, color, cpt, br);
                            }
                        }
                        if (isEnd) { break; }
                        // The snap needs the second character of m_BaseBarType to be 'A', as in
                        // the placed overload, but the limits here come from the constants.
                        if (x - xOffset + h > length - p && length - x + xOffset > r && m_BaseBarType[1] == 'A')
                        {
                            isEnd = true;
                            x = length- p + xOffset;
                        }
                        else
                        {
                            // This first-step rule matches the stirrup loop above, so each
                            // base-bar column follows its stirrup.
                            if (m_IsSymmetry && co == 1) { float s = (length - 2 * p) % h / 2; if (s == 0) s = h; else if (s > r || s < h / 2) s += h / 2; x += s; }
                            else { x += h; }
                        }                         // 成り行きで入る
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is wrapped in the same way as the other overload and carries the same
                // method name, so the two overloads cannot be told apart by the message.
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawFrontView)");
            }
        }

        /// <summary>
        /// 平面図を描画する
        /// </summary>
        /// <param name="basePoint">描画基点</param>
        /// <param name="layer">レイヤー名</param>
        /// <param name="color">色</param>
        /// <param name="drawDimension">寸法表示　true:表示する、false:表示しない</param>
        /// <param name="drawDiameter">鉄筋径表示　true:表示する、false:表示しない</param>
        public void DrawTopView(PointF basePoint, string layer, int color, bool drawDimension, bool drawDiameter)
        {
            try
            {
                string valType = LineTypeEnum.Continuous.ToString();

                for (int i = 0; i < m_Dp.Points.Count; i++)
                {
                    // The plan view shows only lower main bars and transmit bars. All other layers
                    // are skipped.
                    if (m_Dp.Points[i].Layer == LayerEnum.LowerMainBar.ToString() || m_Dp.Points[i].Layer == LayerEnum.TransmitBar.ToString())
                    {
                        PointObject point = m_Dp.Points[i];
                        float r = GetRadius(point);
                        float l = 0;
                        float rt = 0;
                        // Transmit bars are extended past both ends, by m_ExtLeft to the left and
                        // m_ExtRight to the right. Lower main bars keep l and rt at 0, so they
                        // span exactly 0..m_Length.
                        if (point.Layer == LayerEnum.TransmitBar.ToString())
                        {
                            l = m_ExtLeft;
                            rt = m_ExtRight;
                        }

                        // In plan the section X of the bar becomes the vertical offset, giving a
                        // rectangle of height 2r centred on basePoint.Y + point.X.
                        PointF spt = new PointF(basePoint.X - l, basePoint.Y + point.X + r);
                        PointF ept = new PointF(basePoint.X + m_Length + rt, basePoint.Y + point.X + r);
                        m_Drawing.AddLine(layer, valType, color, spt, ept);

                        spt = new PointF(basePoint.X - l, basePoint.Y + point.X - r);
                        ept = new PointF(basePoint.X + m_Length + rt, basePoint.Y + point.X - r);
                        m_Drawing.AddLine(layer, valType, color, spt, ept);

                        spt = new PointF(basePoint.X - l, basePoint.Y + point.X + r);
                        ept = new PointF(basePoint.X - l, basePoint.Y + point.X - r);
                        m_Drawing.AddLine(layer, valType, color, spt, ept);

                        spt = new PointF(basePoint.X + m_Length + rt, basePoint.Y + point.X + r);
                        ept = new PointF(basePoint.X + m_Length + rt, basePoint.Y + point.X - r);
                        m_Drawing.AddLine(layer, valType, color, spt, ept);

                        if (drawDiameter)
                        {
                            // 鉄筋径を表示する
                            DrawDiameterInTopView(point, basePoint, m_Length);
                        }
                    }
                }

                // スターラップ情報を取得する
                float[] stirrupInfo = GetStirrupInfo();
                // スターラップ情報が存在すれば先へ
                if (stirrupInfo[0] != 0)
                {
                    float r = stirrupInfo[0];       // 半径
                    float x = m_StartPosition;      // x:距離　距離に従いスターラップを作図する
                    bool isEnd = false;             // 終端フラグ
                    int co = 0;

                    // Stirrups use the same spacing and end rule as the front view, but with no
                    // segment test. They are drawn in plan as circles.
                    while (x <= m_Length - m_StartPosition)
                    {
                        co++;
                        // Each position from index 3 on gives one circle. Its Y is subtracted from
                        // basePoint.Y, which places the circle below the base point.
                        for (int i = 3; i < stirrupInfo.Length; i++)
                        {
                            PointF cpt = new PointF(basePoint.X + x, basePoint.Y - stirrupInfo[i]);
                            m_Drawing.AddCircle(layer, valType, color, cpt, r);
                        }
                        if (isEnd) { break; }
                        // Snap when the next pitch overshoots and the remainder exceeds
                        // m_MaxRemain. The snapped stirrup is drawn before the break.
                        if (x + m_Pitch > m_Length - m_StartPosition && m_Length - x > m_MaxRemain)
                        {
                            isEnd = true;
                            x = m_Length - m_StartPosition;
                        }
                        else
                        {
                            // This is the same symmetric first step as in the front view, so plan
                            // and front stirrup positions match.
                            if (m_IsSymmetry && co == 1) { float s = (m_Length - 2 * m_StartPosition) % m_Pitch / 2; if (s == 0) s = m_Pitch; else if (s > m_MaxRemain || s < m_Pitch / 2) s += m_Pitch / 2; x += s; }
                            else { x += m_Pitch; }
                        }      // 成り行きで入る
                    }
                }

                // ベースバーの描画
                float[] baseBarInfo = GetBaseBarInfo();
                // ベース筋情報が存在すれば先へ
                if (baseBarInfo[0] != 0)
                {
                    // ベース筋を描画する寸法値を追加する
                    List<float> baseBarSizes = new List<float>();
                    // The plan's dimension chain records base-bar positions. It starts at 0 and is
                    // closed with m_Length after the loop.
                    baseBarSizes.Add(0);

                    float r = baseBarInfo[0];       // 半径
                    float t = baseBarInfo[1];       // 上線の高さ
                    float b = baseBarInfo[2];       // 下線の高さ
                    float x = m_StartPosition;      // x:距離　距離に従いベース筋を作図する
                    bool isEnd = false;             // 終端フラグ
                    int co = 0;

                    // The same offset as in the front view applies. The recorded positions include
                    // it, so the dimensions measure to the offset bars.
                    float xOffset = 0;
                    if (stirrupInfo[0] != 0) xOffset = stirrupInfo[0] + baseBarInfo[0];
                    x += xOffset;
                    while (x - xOffset <= m_Length - m_StartPosition)
                    {
                        co++;
                        // Positions are recorded including xOffset. For example, with a stirrup
                        // radius of 5 and a base-bar radius of 6, the first entry is
                        // m_StartPosition+11.
                        baseBarSizes.Add(x);

                        // In plan a base bar is a rectangle 2r wide centred on x, spanning from Y
                        // - t to Y - b below the base point.
                        PointF spt = new PointF(basePoint.X + x - r, basePoint.Y - t);
                        PointF ept = new PointF(basePoint.X + x - r, basePoint.Y - b);
                        m_Drawing.AddLine(layer, valType, color, spt, ept);

                        spt = new PointF(basePoint.X + x + r, basePoint.Y - t);
                        ept = new PointF(basePoint.X + x + r, basePoint.Y - b);
                        m_Drawing.AddLine(layer, valType, color, spt, ept);

                        spt = new PointF(basePoint.X + x - r, basePoint.Y - t);
                        ept = new PointF(basePoint.X + x + r, basePoint.Y - t);
                        m_Drawing.AddLine(layer, valType, color, spt, ept);

                        spt = new PointF(basePoint.X + x - r, basePoint.Y - b);
                        ept = new PointF(basePoint.X + x + r, basePoint.Y - b);
                        m_Drawing.AddLine(layer, valType, color, spt, ept);

                        if (isEnd) { break; }
                        // The end snap again depends on m_BaseBarType[1] being 'A'. Otherwise the
                        // last bar is the last full pitch within the limit.
                        if (x - xOffset + m_Pitch > m_Length - m_StartPosition && m_Length - x + xOffset > m_MaxRemain && m_BaseBarType[1] == 'A')
                        {
                            isEnd = true;
                            x = m_Length - m_StartPosition + xOffset;
                        }
                        else
                        {
                            if (m_IsSymmetry && co == 1) { float s = (m_Length - 2 * m_StartPosition) % m_Pitch / 2; if (s == 0) s = m_Pitch; else if (s > m_MaxRemain || s < m_Pitch / 2) s += m_Pitch / 2; x += s; }
                            else { x += m_Pitch; }
                        }                         // 成り行きで入る
                    }
                    // Closing the chain at m_Length gives the right end distance as the last
                    // interval.
                    baseBarSizes.Add(m_Length);

                    // 寸法を挿入する
                    if (drawDimension)
                    {
                        string valLayer = DxfLayerEnum.DIMENSION.ToString();

                        // More than two entries means at least one base bar was recorded. Only
                        // then is the chain of interval dimensions drawn. No overall dimension is
                        // added in this view.
                        if (baseBarSizes.Count > 2)
                        {
                            DimensionSideEnum side = DimensionSideEnum.Down;
                            DimensionTextLocationEnum location = DimensionTextLocationEnum.Middle;
                            PointF spt = PointF.Empty;
                            PointF ept = PointF.Empty;
                            string text = string.Empty;

                            //  線を引く
                            baseBarSizes.Sort();
                            for (int i = 0; i < baseBarSizes.Count - 1; i++)
                            {
                                // The dimension line sits at basePoint.Y + b, while the bars
                                // themselves were drawn at basePoint.Y - t to basePoint.Y - b.
                                spt = new PointF(basePoint.X + baseBarSizes[i], basePoint.Y + b);
                                ept = new PointF(basePoint.X + baseBarSizes[i + 1], basePoint.Y + b);
                                text = (baseBarSizes[i + 1] - baseBarSizes[i]).ToString("0.#");
                                m_Drawing.AddDimension(valLayer, side, 1, spt, ept, text, m_TextStyle, m_TextHeight, location);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawTopView)");
            }
        }
    }
}
