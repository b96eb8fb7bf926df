/*
 * Builds the drawing content for one rebar unit. DrawBeforeBend and DrawLegend add line, point,
 * polygon and dimension objects to a DrawingPanel that is passed in. DrawInfo and DrawOutline
 * instead write text, polygons, hatching and circles straight into m_Drawing. DrawProducts runs
 * the full sheet in a fixed order: title block, section, front and top views, member count,
 * cut-length assembly and cut table. Most layout offsets are drawing millimetres multiplied by
 * m_Scale, and m_Rbf supplies palettes and company or customer text. Each method catches any
 * exception and rethrows an ApplicationException; all but DrawProducts add the class and method
 * name to the message.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using SYRALIO;

namespace RebarFactory
{
    #region ユニットオブジェクト
    public partial class UnitObject : IDisposable
    {
        #region 折曲前鉄筋図画
        /// <summary>
        /// 折曲前鉄筋図の画を作成する
        /// </summary>
        /// <param name="dp"></param>
        public void DrawBeforeBend(DrawingPanel dp)
        {
            try
            {
                // With fewer than two linear bars nothing is drawn. The top and bottom dimension
                // below need both a first and a last bar.
                if (m_LinearBars.Count < 2) return;
                // The scale arrives as text such as "1/50". Removing "1/" leaves "50", so
                // dimension spacing below becomes 5f*50 = 250. Without a JobInfo entry the scale
                // stays 1.
                float scale = 1;
                if (dp.JobInfo.ContainsKey("ObjectScale")) scale = Convert.ToSingle(dp.JobInfo["ObjectScale"].ToString().Replace("1/", ""));
                // Despite their names, X collects the distinct end coordinates (Sy, Ey) of the
                // linear bars, and Y collects the top, the bottom and each bar's Y. Both lists are
                // sorted later and turned into chained dimensions.
                List<float> X = new List<float>();
                List<float> Y = new List<float>();
                // These defaults are used only until some palette is found. After that, the last
                // values found carry over to later bars.
                System.Drawing.Color lColor = System.Drawing.Color.Black;
                System.Drawing.Drawing2D.DashStyle lStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                float lWidth = 1;
                SYRALIO.Palette pal = null;
                for (int i = 0; i < m_LinearBars.Count; i++)
                {
                    PointF p0 = new PointF(m_LinearBars[i].Sx, m_LinearBars[i].Sy);
                    PointF p1 = new PointF(m_LinearBars[i].Ex, m_LinearBars[i].Ey);
                    LineObject lObj = new LineObject(p0, p1);
                    // Only the "Stirrup" and "BaseBar" layers look up a palette. A bar on any
                    // other layer keeps the palette, and so the colour, style and width, chosen
                    // for the previous bar.
                    if (m_LinearBars[i].Layer == "Stirrup") pal = m_Rbf.Palettes.Find(pl => pl.Object == "スターラップ");
                    else if (m_LinearBars[i].Layer == "BaseBar") pal = m_Rbf.Palettes.Find(pl => pl.Object == "ベース筋");
                    if (pal != null)
                    {
                        lColor = pal.Color;
                        lStyle = pal.Style;
                        lWidth = pal.DisplayWidth;
                    }
                    lObj.Layer = m_LinearBars[i].Layer;
                    lObj.Color = lColor;
                    lObj.Style = lStyle;
                    lObj.Width = lWidth;
                    dp.Lines.Add(lObj);
                    // Contains keeps exact duplicates out, so two bars sharing an end coordinate
                    // add one dimension point, not a zero-length dimension.
                    if (!X.Contains(m_LinearBars[i].Sy)) X.Add(m_LinearBars[i].Sy);
                    if (!X.Contains(m_LinearBars[i].Ey)) X.Add(m_LinearBars[i].Ey);
                }
                // The top is taken from the first linear bar and the bottom from the last one, so
                // this relies on m_LinearBars being ordered from top to bottom.
                PointF top = m_LinearBars[0].Top;
                PointF bottom = m_LinearBars[m_LinearBars.Count - 1].Bottom;
                // The section palette replaces the bar style for the cross-section points. If it
                // is missing, the points inherit whatever style the last linear bar used.
                pal = m_Rbf.Palettes.Find(pl => pl.Object == "鉄筋断面");
                if (pal != null)
                {
                    lColor = pal.Color;
                    lStyle = pal.Style;
                    lWidth = pal.DisplayWidth;
                }
                Y.Add(top.Y);
                Y.Add(bottom.Y);
                for (int i = 0; i < m_Bars.Count; i++)
                {
                    PointObject pObj = (PointObject)m_Bars[i];
                    // Main bars get a 25 x 25 marker and every other bar a 15 x 15 one. Each
                    // marker is moved to x = 15 with its own Y kept, and its layer is changed to
                    // Section.
                    if (pObj.Layer.IndexOf("MainBar") != -1) pObj.Size = new SizeF(25f, 25f);
                    else pObj.Size = new SizeF(15f, 15f);
                    pObj.Point = new PointF(15f, pObj.Y);
                    pObj.Layer = LayerEnum.Section.ToString();
                    pObj.Color = lColor;
                    pObj.Style = lStyle;
                    pObj.Width = lWidth;
                    dp.Points.Add(pObj);
                    // Each distinct bar height is added next to the top and bottom values already
                    // in Y, so the chain below runs through every bar position.
                    if (!Y.Contains(m_Bars[i].Y)) Y.Add(m_Bars[i].Y);
                }
                X.Sort();
                Y.Sort();
                // The overall dimension spans from bottom to top. For example, top.Y 400 and
                // bottom.Y 100 give the text "300". It differs from the segment dimensions only in
                // its last argument, 10f*scale instead of 5f*scale.
                if (X.Count > 1)
                {
                    PointF p = new PointF(0, bottom.Y);
                    PointF p1 = new PointF(0, top.Y);
                    string text = (p1.Y - p.Y).ToString("0");
                    DimLayoutEnum lay = DimLayoutEnum.Left;
                    DimTextLocationEnum loc = DimTextLocationEnum.Inside;
                    DimensionObject dim = new DimensionObject(p, p1, text, lay, loc, 5f * scale, 10f * scale);
                    dp.Dimensions.Add(dim);
                    // This chains one dimension between each pair of neighbouring sorted X values.
                    // With values 100, 250 and 400 it makes "150" and "150".
                    for (int i = 0; i < X.Count - 1; i++)
                    {
                        p = new PointF(0, X[i]);
                        p1 = new PointF(0, X[i + 1]);
                        text = (p1.Y - p.Y).ToString("0");
                        dim = new DimensionObject(p, p1, text, lay, loc, 5f * scale, 5f * scale);
                        dp.Dimensions.Add(dim);
                    }
                }
                // This chains the sorted Y values in the same way, but with Bottom layout and
                // smaller spacing (3f*scale).
                if (Y.Count > 1)
                {
                    DimLayoutEnum lay = DimLayoutEnum.Bottom;
                    for (int i = 0; i < Y.Count - 1; i++)
                    {
                        PointF p = new PointF(0, Y[i]);
                        PointF p1 = new PointF(0, Y[i + 1]);
                        string text = (p1.Y - p.Y).ToString("0");
                        DimTextLocationEnum loc = DimTextLocationEnum.Inside;
                        // A gap under 60 units puts its text outside, so that a short dimension is
                        // not overwritten by its own label.
                        if (p1.Y - p.Y < 60)loc = DimTextLocationEnum.Outside;
                        DimensionObject dim = new DimensionObject(p, p1, text, lay, loc, 3f * scale, 5f * scale);
                        dp.Dimensions.Add(dim);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is kept and the method name is appended, so a failure reported from
                // DrawProducts still shows which drawing step threw.
                throw new System.ApplicationException(ex.Message + "(" + m_ClassName + ".DrawBeforeBend)");
            }
        }
        #endregion
        #region 凡例
        /// <summary>
        /// 切断長さの組み立てを表示する画を作成する
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="basePoint"></param>
        public void DrawLegend(DrawingPanel dp, PointF basePoint)
        {
            // The legend is a fixed sample in model units. It does not depend on the unit's own
            // bars, and only basePoint moves it.
            try
            {
                //ベース寸法ー＞共通
                float totalLength = 1770;
                //リブの高さ
                float ribHeight = 500;
                //サイドマージン
                float margin = 30;
                //リブ間隔
                float ribWidth = 200;
                //リブ幅
                float width = 15;
                //リブの個数
                int count = (int)(((totalLength - 2 * margin) / ribWidth)) + 1;
                //ベース寸法－−＞共通
                float lastWidth = totalLength - margin - (count - 1) * ribWidth;
                // If the leftover end span exceeds this limit, an extra rib is placed at the far
                // end. With the values above, count = (int)((1770-60)/200)+1 = 9 and lastWidth =
                // 1770-30-8*200 = 140, which is more than 100, so the extra rib is added at x =
                // 1710.
                float limit = 100;
                // The upper horizontal band sits at basePoint.Y - 15 + 500 - 15, which is 470
                // above the base. It runs from -30 to 1740 relative to basePoint.X, the same span
                // as the lower band.
                PointF p0 = new PointF(basePoint.X - margin, basePoint.Y - width + ribHeight - width);
                PointF p1 = new PointF(p0.X + totalLength, p0.Y);
                PolygonObject polyH = new LineObject(p0, p1).ToPolygonObject(22f);
                polyH.Layer = LayerEnum.ElevationLegend.ToString();
                dp.Polygons.Add(polyH);
                // The lower band lies along basePoint.Y itself. Both bands are built with the
                // argument 22f, while the ribs use width - 2.
                p0 = new PointF(basePoint.X - margin, basePoint.Y);
                p1 = new PointF(p0.X + totalLength, p0.Y);
                PolygonObject polyB = new LineObject(p0, p1).ToPolygonObject(22f);
                polyB.Layer = LayerEnum.ElevationLegend.ToString();
                dp.Polygons.Add(polyB);
                // X starts with the left margin edge, -30, so that the first chain dimension
                // covers the margin before the first rib at 0.
                List<float> X = new List<float>();
                X.Add(-margin);
                for (int i = 0; i < count; i++)
                {
                    float x;
                    x = i * ribWidth;
                    // Each rib is a vertical member from 15 below the base up to ribHeight above
                    // that, drawn at a multiple of ribWidth.
                    p0 = new PointF(basePoint.X + x, basePoint.Y - width);
                    p1 = new PointF(basePoint.X + x, basePoint.Y - width + ribHeight);
                    PolygonObject poly = new LineObject(p0, p1).ToPolygonObject(width - 2);
                    poly.Layer = LayerEnum.ElevationLegend.ToString();
                    dp.Polygons.Add(poly);
                    X.Add(x);
                    // This extra rib is added only after the last regular rib and only when the
                    // leftover span exceeds the limit. Otherwise the final span runs from the last
                    // regular rib straight to the end edge.
                    if (i == count - 1 && lastWidth > limit)
                    {
                        x = -margin + totalLength - margin;
                        p0 = new PointF(basePoint.X + x, basePoint.Y - width);
                        p1 = new PointF(basePoint.X + x, basePoint.Y - width + ribHeight);
                        poly = new LineObject(p0, p1).ToPolygonObject(width - 2);
                        poly.Layer = LayerEnum.ElevationLegend.ToString();
                        dp.Polygons.Add(poly);
                        X.Add(x);
                    }
                }
                // The right edge, totalLength - margin (1740), closes the chain. The sort keeps
                // the extra rib at 1710 in order before it.
                X.Add(totalLength - margin);
                X.Sort();
                DimLayoutEnum lay = DimLayoutEnum.Top;
                // In the example, X holds -30, 0, 200 … 1600, 1710 and 1740, which is 12 values
                // and 11 spans. Span 0 (-30 to 0) is "S", span 10 (1710 to 1740) is "E", span 9
                // (1600 to 1710) is "R", and the rest are "P". Without the extra rib, "R" falls on
                // the span before the one that reaches 1740.
                for (int i = 0; i < X.Count - 1; i++)
                {
                    float x0 = X[i];
                    float x1 = X[i + 1];
                    p0 = new PointF(basePoint.X + x0, basePoint.Y);
                    p1 = new PointF(basePoint.X + x1, basePoint.Y);
                    string text = "P";
                    DimTextLocationEnum loc = DimTextLocationEnum.Inside;
                    // Only the two end spans have their text placed outside, because the margin
                    // spans (30 units here) are too short to hold a label.
                    if (i == 0)
                    {
                        text = "S";
                        loc = DimTextLocationEnum.Outside;
                    }
                    else if (i == X.Count - 2)
                    {
                        text = "E";
                        loc = DimTextLocationEnum.Outside;
                    }
                    else if (i == X.Count - 3)
                    {
                        text = "R";
                    }
                    // These offsets are fixed values and are not multiplied by the ObjectScale,
                    // unlike those in DrawBeforeBend.
                    DimensionObject dim = new DimensionObject(p0, p1, text, lay, loc, 50f, 100);
                    dp.Dimensions.Add(dim);
                }
                //以下は採寸記号のため変更禁止
                DimTextLocationEnum loc2 = DimTextLocationEnum.Inside;
                // The overall "L" dimension spans the full 1770 from the left margin edge. Its
                // last argument is 200 against 100 for the segment chain.
                p0 = new PointF(basePoint.X - margin, basePoint.Y);
                p1 = new PointF(basePoint.X - margin + totalLength, basePoint.Y);
                string length = "L";
                DimensionObject dim0 = new DimensionObject(p0, p1, length, lay, loc2, 50f, 200f);
                dp.Dimensions.Add(dim0);
            }
            catch (Exception ex)
            {
                // Same wrapping as the other drawing methods: the original message with the method
                // name appended.
                throw new System.ApplicationException(ex.Message + "(" + m_ClassName + ".DrawLegend)");
            }
        }
        #endregion
        #region 各種製品画
        /// <summary>
        /// 情報記入欄、断面図、正面図、平面図、部材集計表、切断長の組み立て、切断長集計表を描く
        /// </summary>
        public void DrawProducts()
        {
            // The steps run in a fixed order, and an exception in any step stops the rest. The
            // catch below keeps only the message, which the called methods have already suffixed
            // with their own name.
            try
            {
                //情報記入欄
                DrawInfo(new PointF(0f, 0f));
                //断面図
                DrawSection(GetBasePoint("Section", 500f, 800f), "BAR", "HEAVY", 1, 5,
                    true, m_DrawDiameter, true, m_DrawAngle);
                //正面図
                DrawFrontView(GetBasePoint("FrontView", 500f, 800f), "BAR", 1, true, true);
                //平面図
                DrawTopView(GetBasePoint("TopView", 500f, 800f), "BAR", 1, true, true);

                //部材集計表
                DrawUnitCount(new PointF(0f, 0f));

                //切断長の組み立て
                DrawPartsTable();

                //切断長集計表
                DrawCutTable();
            }
            catch (Exception ex)
            {
                // Unlike the other methods, no method name is appended here, so the innermost
                // suffix stays the last one in the message.
                throw new System.ApplicationException(ex.Message);
            }
        }
        #endregion
        #region 4F情報記入欄
        /// <summary>
        /// 4F情報記入欄
        /// </summary>
        /// <param name="point"></param>
        public void DrawInfo(PointF point)
        {
            // Every text position is an offset from point in paper millimetres times m_Scale. A3
            // offsets are roughly the A1 ones divided by two.
            try
            {
                // Without a target drawing there is nowhere to write text, so the title block is
                // skipped silently.
                if (m_Drawing == null) return;
                string layer = DxfLayerEnum.BORDER.ToString();
                string textStyle = "5x5";
                int length = 0;
                float textHeight = 5;
                float textWidth = 0;
                PointF textLocation = PointF.Empty;
                // The paper is fixed to A3 here, so only the A3 branch of each block below runs.
                // The A1 and A2 values are there for a different paper setting.
                PaperEnum paper = PaperEnum.A3;
                //CompanyInfo
                if (m_Rbf.CompanyName != string.Empty)
                {
                    if (paper == PaperEnum.A1)
                    {
                        textStyle = "5x5";
                        textHeight = 5;
                        textLocation = new PointF(point.X - 192 * m_Scale, point.Y - 256 * m_Scale);
                    }
                    else if (paper == PaperEnum.A2)
                    {
                        textStyle = "4x4";
                        textHeight = 4;
                        textLocation = new PointF(point.X - 135 * m_Scale, point.Y - 180 * m_Scale);
                    }
                    else if (paper == PaperEnum.A3)
                    {
                        textStyle = "3x3";
                        textHeight = 3;
                        textLocation = new PointF(point.X - 96 * m_Scale, point.Y - 128 * m_Scale);
                    }
                    m_Drawing.AddText(layer, m_Rbf.CompanyName, textHeight, textLocation, textStyle, 0);
                }
                if (m_Rbf.CompanyAddress != string.Empty)
                {
                    if (paper == PaperEnum.A1)
                    {
                        textStyle = "4x4";
                        textHeight = 4;
                        textLocation = new PointF(point.X - 188 * m_Scale, point.Y - 262 * m_Scale);
                    }
                    else if (paper == PaperEnum.A2)
                    {
                        textStyle = "3x3";
                        textHeight = 3;
                        textLocation = new PointF(point.X - 133 * m_Scale, point.Y - 185 * m_Scale);
                    }
                    else if (paper == PaperEnum.A3)
                    {
                        textStyle = "2x2";
                        textHeight = 2;
                        textLocation = new PointF(point.X - 94 * m_Scale, point.Y - 131 * m_Scale);
                    }
                    m_Drawing.AddText(layer, m_Rbf.CompanyAddress, textHeight, textLocation, textStyle, 0);
                }
                if (m_Rbf.CompanyPhone != string.Empty)
                {
                    if (paper == PaperEnum.A1)
                    {
                        textStyle = "4x4";
                        textHeight = 4;
                        textLocation = new PointF(point.X - 188 * m_Scale, point.Y - 268 * m_Scale);
                    }
                    else if (paper == PaperEnum.A2)
                    {
                        textStyle = "3x3";
                        textHeight = 3;
                        textLocation = new PointF(point.X - 133 * m_Scale, point.Y - 189 * m_Scale);
                    }
                    else if (paper == PaperEnum.A3)
                    {
                        textStyle = "2x2";
                        textHeight = 2;
                        textLocation = new PointF(point.X - 94 * m_Scale, point.Y - 134 * m_Scale);
                    }
                    m_Drawing.AddText(layer, m_Rbf.CompanyPhone, textHeight, textLocation, textStyle, 0);
                }
                if (m_Rbf.CompanyUrl != string.Empty)
                {
                    if (paper == PaperEnum.A1)
                    {
                        textStyle = "4x4";
                        textHeight = 4;
                        textLocation = new PointF(point.X - 188 * m_Scale, point.Y - 274 * m_Scale);
                    }
                    else if (paper == PaperEnum.A2)
                    {
                        textStyle = "3x3";
                        textHeight = 3;
                        textLocation = new PointF(point.X - 133 * m_Scale, point.Y - 193 * m_Scale);
                    }
                    else if (paper == PaperEnum.A3)
                    {
                        textStyle = "2x2";
                        textHeight = 2;
                        textLocation = new PointF(point.X - 94 * m_Scale, point.Y - 137 * m_Scale);
                    }
                    m_Drawing.AddText(layer, m_Rbf.CompanyUrl, textHeight, textLocation, textStyle, 0);
                }
                // A staff name containing "Admin" is left out. The name is centred on its slot
                // rather than left-aligned.
                if (m_Rbf.Staff != string.Empty && m_Rbf.Staff.IndexOf("Admin") == -1)
                {
                    // Text width is estimated as half the text height per Shift_JIS byte, so a
                    // full-width character (2 bytes) counts twice as wide as an ASCII one. The
                    // location is then moved left by half that width to centre the text.
                    length = Encoding.GetEncoding("Shift_JIS").GetByteCount(m_Rbf.Staff);
                    if (paper == PaperEnum.A1)
                    {
                        textStyle = "4x4";
                        textHeight = 4;
                        textWidth = 0.5f * textHeight * length * m_Scale;
                        textLocation = new PointF(point.X + 33 * m_Scale - 0.5f * textWidth, point.Y - 275 * m_Scale);
                    }
                    else if (paper == PaperEnum.A2)
                    {
                        textStyle = "3.5x3.5";
                        textHeight = 3.5f;
                        textWidth = 0.5f * textHeight * length * m_Scale;
                        textLocation = new PointF(point.X + 23 * m_Scale - 0.5f * textWidth, point.Y - 194.5f * m_Scale);
                    }
                    else if (paper == PaperEnum.A3)
                    {
                        textStyle = "3x3";
                        textHeight = 3;
                        textWidth = 0.5f * textHeight * length * m_Scale;
                        // For A3 with textHeight 3 and m_Scale 50, a 4-byte name gives textWidth =
                        // 0.5*3*4*50 = 300. The text then starts at point.X + 825 - 150.
                        textLocation = new PointF(point.X + 16.5f * m_Scale - 0.5f * textWidth, point.Y - 137.5f * m_Scale);
                    }
                    m_Drawing.AddText(layer, m_Rbf.Staff, textHeight, textLocation, textStyle, 0);
                }
                //CustomerInfo
                if (m_Rbf.CustomerCompany != string.Empty)
                {
                    if (paper == PaperEnum.A1)
                    {
                        textStyle = "4x4";
                        textHeight = 4;
                        textLocation = new PointF(point.X + 92 * m_Scale, point.Y - 262 * m_Scale);
                    }
                    else if (paper == PaperEnum.A2)
                    {
                        textStyle = "3.5x3.5";
                        textHeight = 3.5f;
                        textLocation = new PointF(point.X + 65 * m_Scale, point.Y - 185 * m_Scale);
                    }
                    else if (paper == PaperEnum.A3)
                    {
                        textStyle = "3x3";
                        textHeight = 3;
                        textLocation = new PointF(point.X + 46 * m_Scale, point.Y - 131 * m_Scale);
                    }
                    // The customer line always ends with " 様". The branch is inserted only when it
                    // is set and is not "無し".
                    string text = m_Rbf.CustomerCompany + " 様";
                    if (m_Rbf.CustomerBranch != string.Empty && m_Rbf.CustomerBranch != "無し") text = m_Rbf.CustomerCompany + " " + m_Rbf.CustomerBranch + " 様";
                    m_Drawing.AddText(layer, text, textHeight, textLocation, textStyle, 0);
                }
                if (m_Rbf.JobTitle != string.Empty)
                {
                    if (paper == PaperEnum.A1)
                    {
                        textStyle = "4x4";
                        textHeight = 4;
                        textLocation = new PointF(point.X + 92 * m_Scale, point.Y - 270 * m_Scale);
                    }
                    else if (paper == PaperEnum.A2)
                    {
                        textStyle = "3.5x3.5";
                        textHeight = 3.5f;
                        textLocation = new PointF(point.X + 65 * m_Scale, point.Y - 191 * m_Scale);
                    }
                    else if (paper == PaperEnum.A3)
                    {
                        textStyle = "3x3";
                        textHeight = 3;
                        textLocation = new PointF(point.X + 46 * m_Scale, point.Y - 135 * m_Scale);
                    }
                    // When an order number exists, it comes before the job title with two spaces
                    // between them. Both share the same slot.
                    if (m_Rbf.OrderNumber != string.Empty) m_Drawing.AddText(layer, m_Rbf.OrderNumber + "  " + m_Rbf.JobTitle, textHeight, textLocation, textStyle, 0);
                    else m_Drawing.AddText(layer, m_Rbf.JobTitle, textHeight, textLocation, textStyle, 0);
                }
                if (m_DrawingTitle != string.Empty)
                {
                    if (paper == PaperEnum.A1)
                    {
                        textStyle = "4x4";
                        textHeight = 4;
                        textLocation = new PointF(point.X + 234 * m_Scale, point.Y - 267 * m_Scale);
                    }
                    else if (paper == PaperEnum.A2)
                    {
                        textStyle = "3.5x3.5";
                        textHeight = 3.5f;
                        textLocation = new PointF(point.X + 165 * m_Scale, point.Y - 189 * m_Scale);
                    }
                    else if (paper == PaperEnum.A3)
                    {
                        textStyle = "3x3";
                        textHeight = 3;
                        textLocation = new PointF(point.X + 117 * m_Scale, point.Y - 133.5f * m_Scale);
                    }
                    m_Drawing.AddText(layer, m_DrawingTitle, textHeight, textLocation, textStyle, 0);
                }
                // The drawing number is centred the same way as the staff name. For "AB-12" (5
                // bytes) on A3 at scale 50 the width is 375, so x = point.X + 9625 - 187.5.
                if (m_DrawingNumber != string.Empty)
                {
                    length = Encoding.GetEncoding("Shift_JIS").GetByteCount(m_DrawingNumber);
                    if (paper == PaperEnum.A1)
                    {
                        textStyle = "4x4";
                        textHeight = 4;
                        textWidth = 0.5f * textHeight * length * m_Scale;
                        textLocation = new PointF(point.X + 385 * m_Scale - 0.5f * textWidth, point.Y - 267 * m_Scale);
                    }
                    else if (paper == PaperEnum.A2)
                    {
                        textStyle = "3.5x3.5";
                        textHeight = 3.5f;
                        textWidth = 0.5f * textHeight * length * m_Scale;
                        textLocation = new PointF(point.X + 272 * m_Scale - 0.5f * textWidth, point.Y - 189 * m_Scale);
                    }
                    else if (paper == PaperEnum.A3)
                    {
                        textStyle = "3x3";
                        textHeight = 3;
                        textWidth = 0.5f * textHeight * length * m_Scale;
                        textLocation = new PointF(point.X + 192.5f * m_Scale - 0.5f * textWidth, point.Y - 133.5f * m_Scale);
                    }
                    m_Drawing.AddText(layer, m_DrawingNumber, textHeight, textLocation, textStyle, 0);
                }
                //縮尺
                bool drawScale = true;
                if (drawScale)
                {
                    string text = "1/" + m_Scale.ToString();
                    length = Encoding.GetEncoding("Shift_JIS").GetByteCount(text);
                    if (paper == PaperEnum.A1)
                    {
                        textStyle = "4x4";
                        textHeight = 4;
                        textWidth = 0.5f * textHeight * length * m_Scale;
                        textLocation = new PointF(point.X + 66 * m_Scale - 0.5f * textWidth, point.Y - 267 * m_Scale);
                    }
                    else if (paper == PaperEnum.A2)
                    {
                        textStyle = "3.5x3.5";
                        textHeight = 3.5f;
                        textWidth = 0.5f * textHeight * length * m_Scale;
                        textLocation = new PointF(point.X + 46 * m_Scale - 0.5f * textWidth, point.Y - 189 * m_Scale);
                    }
                    else if (paper == PaperEnum.A3)
                    {
                        textStyle = "3x3";
                        textHeight = 3;
                        textWidth = 0.5f * textHeight * length * m_Scale;
                        textLocation = new PointF(point.X + 33 * m_Scale - 0.5f * textWidth, point.Y - 133.5f * m_Scale);
                    }
                    m_Drawing.AddText(layer, text, textHeight, textLocation, textStyle, 0);
                }
                bool drawDate = true;
                if (drawDate)
                {
                    // The date is the current day in yyyy/MM/dd form, which is 10 Shift_JIS bytes.
                    // It is centred on its slot.
                    string text = DateTime.Today.ToString("yyyy/MM/dd");
                    length = Encoding.GetEncoding("Shift_JIS").GetByteCount(text);
                    if (paper == PaperEnum.A1)
                    {
                        textStyle = "4x4";
                        textHeight = 4;
                        textWidth = 0.5f * textHeight * length * m_Scale;
                        textLocation = new PointF(point.X + 22 * m_Scale - 0.5f * textWidth, point.Y - 260 * m_Scale);
                    }
                    else if (paper == PaperEnum.A2)
                    {
                        textStyle = "3.5x3.5";
                        textHeight = 3.5f;
                        textWidth = 0.5f * textHeight * length * m_Scale;
                        textLocation = new PointF(point.X + 15 * m_Scale - 0.5f * textWidth, point.Y - 184 * m_Scale);
                    }
                    else if (paper == PaperEnum.A3)
                    {
                        textStyle = "3x3";
                        textHeight = 3;
                        textWidth = 0.5f * textHeight * length * m_Scale;
                        textLocation = new PointF(point.X + 11 * m_Scale - 0.5f * textWidth, point.Y - 130 * m_Scale);
                    }
                    m_Drawing.AddText(layer, text, textHeight, textLocation, textStyle, 0);
                }
            }
            catch (Exception ex)
            {
                // Same wrapping as the other drawing methods: the original message with the method
                // name appended.
                throw new System.ApplicationException(ex.Message + "(" + m_ClassName + ".DrawInfo)");
            }
        }
        #endregion
        #region 単体ユニット外形図
        /// <summary>
        /// 単体ユニット外形図を描く
        /// </summary>
        /// <param name="drawCode"></param>
        /// <param name="drawNumber"></param>
        public void DrawOutline(bool drawCode, bool drawNumber = true)
        {
            try
            {
                // A "ベース" part uses the base width and every other part uses the beam width. This
                // choice also sets the layer below.
                float width = m_BeamWidth;
                if (m_PartsType == "ベース") width = m_BaseWidth;
                float length = m_LObject.GetLength();
                float angle = m_LObject.GetAngle(m_LObject.Left);
                // The rectangle is first built as if the unit were horizontal, starting at Left.
                // It is shortened by the left clearance at the start and the right clearance at
                // the end, and spans width/2 on each side of Left.Y.
                PointF p0 = new PointF(m_LObject.Left.X + m_LeftClearance, m_LObject.Left.Y);
                PointF p1 = new PointF(m_LObject.Left.X + length - m_RightClearance, m_LObject.Left.Y);
                PointF[] points = new PointF[4];
                points[0] = new PointF(p0.X, p0.Y - width / 2);
                points[1] = new PointF(p1.X, p1.Y - width / 2);
                points[2] = new PointF(p1.X, p1.Y + width / 2);
                points[3] = new PointF(p0.X, p0.Y + width / 2);
                // Only a non-horizontal unit is rotated about its Left point. The shift by
                // m_Origin happens after rotation, so that rotation stays about the unit's own
                // local coordinates.
                if (!m_LObject.IsHorizontal) points = DrawingPanel.GetRotatedPoint(points, m_LObject.Left, angle);
                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = new PointF(m_Origin.X + points[i].X, m_Origin.Y + points[i].Y);
                }
                string layer = DxfLayerEnum.BEAM.ToString();
                if (m_PartsType == "ベース") layer = DxfLayerEnum.BASE.ToString();
                string lineType = LineTypeEnum.Solid.ToString();
                int colorIndex = (int)m_Color;
                // The same four corners are used for the outline and for the point hatching, so
                // the fill always matches the outline.
                m_Drawing.AddPolygon(layer, lineType, colorIndex, points, RectangleDiagonalEnum.FromLT, string.Empty);
                m_Drawing.AddHatching(layer, lineType, colorIndex, HatchingEnum.point, 1, points);
                // A label is drawn only when drawCode is set and the unit has a code.
                // ShowUnitNumber decides between a shortened code with a boxed number and the
                // plain full code.
                if (drawCode && m_Code != string.Empty)
                {
                    if (m_Rbf.ShowUnitNumber)
                    {
                        string code = m_Code;
                        // When the code contains '-', only the text after the last '-' is passed
                        // to Rbf.GetShorteningLength, and the result replaces the label. Without a
                        // '-', the full code is shown.
                        int idx_H = code.LastIndexOf("-");
                        if (idx_H != -1)
                        {
                            string s = code.Substring(idx_H + 1);
                            code = Rbf.GetShorteningLength(s);
                        }
                        float textHeight;
                        int textLength;
                        float textWidth;
                        textHeight = 4;
                        textLength = Encoding.GetEncoding("Shift_JIS").GetByteCount(code);
                        textWidth = 0.5f * textHeight * m_Scale * textLength;
                        // The label is centred on the full length, not on the span reduced by
                        // clearances. It sits at the upper edge of the rectangle (Left.Y +
                        // width/2) before rotation.
                        float x = m_LObject.Left.X + length / 2 - textWidth / 2;
                        float y = m_LObject.Left.Y + width / 2;
                        PointF p = new PointF(x, y);
                        // Text positions are rotated only when the angle is non-zero, which is a
                        // separate check from IsHorizontal used for the outline. The same angle is
                        // passed on so the text follows the unit.
                        if (angle != 0) p = DrawingPanel.GetRotatedPoint(p, m_LObject.Left, angle);
                        p = new PointF(m_Origin.X + p.X, m_Origin.Y + p.Y);
                        m_Drawing.AddText(layer, colorIndex, code, textHeight, p, m_TextStyle, angle);
                        if (drawNumber)
                        {
                            // The number is read from the "Number" entry of the line's Info, which
                            // must be a Hashtable holding that key.
                            string number = ((Hashtable)m_LObject.Info)["Number"].ToString();
                            textLength = Encoding.GetEncoding("Shift_JIS").GetByteCount(number);
                            float space = 0.5f * textHeight * m_Scale;
                            // A one-byte number gets a double gap from the code. At height 4 and
                            // scale 50 the gap is 200 instead of 100, and the number itself is 100
                            // wide.
                            if (textLength == 1) space = 2 * space;
                            textWidth = 0.5f * textHeight * m_Scale * textLength;
                            // The number is placed to the left of the code's start by the gap plus
                            // its own width. It stays on the same baseline y.
                            x = x - space - textWidth;
                            p = new PointF(x, y);
                            if (angle != 0) p = DrawingPanel.GetRotatedPoint(p, m_LObject.Left, angle);
                            p = new PointF(m_Origin.X + p.X, m_Origin.Y + p.Y);
                            m_Drawing.AddText(layer, colorIndex, number, textHeight, p, m_TextStyle, angle);
                            // r = 0.75 * textHeight * m_Scale, so at scale 50 the mark has radius
                            // 150. Its centre is the middle of the number text, half a text height
                            // above the baseline.
                            float r = 0.5f * textHeight * m_Scale * 1.5f;
                            PointF center = new PointF(x + textWidth / 2, y + textHeight / 2 * m_Scale);
                            // An outside unit gets a circle around its number and any other unit
                            // gets a square. Both are rotated about Left by the same angle and
                            // then shifted by m_Origin.
                            if (m_IsOutside)
                            {
                                if (angle != 0) center = DrawingPanel.GetRotatedPoint(center, m_LObject.Left, angle);
                                center = new PointF(m_Origin.X + center.X, m_Origin.Y + center.Y);
                                m_Drawing.AddCircle(layer, lineType, colorIndex, center, r);
                            }
                            else
                            {
                                // The square's corner is placed r away from the centre in each
                                // direction, with side 2r, so it encloses the same area as the
                                // circle.
                                PointF p0_R = new PointF(center.X - r, center.Y + r);
                                SizeF size = new SizeF(2 * r, 2 * r);
                                RectangleObject rect = new RectangleObject(p0_R, size);
                                PolygonObject poly = rect.ToPolygonObject();
                                if (angle != 0) poly = poly.GetRotated(m_LObject.Left, angle);
                                PointF[] points_R = new PointF[poly.Points.Length];
                                for (int i = 0; i < points_R.Length; i++)
                                {
                                    points_R[i] = new PointF(m_Origin.X + poly.Points[i].X, m_Origin.Y + poly.Points[i].Y);
                                }
                                m_Drawing.AddPolygon(layer, lineType, colorIndex, points_R, RectangleDiagonalEnum.FromLT, string.Empty);
                            }
                        }
                    }
                    else
                    {
                        // Without unit numbers, the full m_Code is centred in the same way with no
                        // number mark.
                        float textHeight = 4;
                        int textLength = Encoding.GetEncoding("Shift_JIS").GetByteCount(m_Code);
                        float textWidth = 0.5f * textHeight * m_Scale * textLength;
                        PointF point = new PointF(m_LObject.Left.X + length / 2 - textWidth / 2, m_LObject.Left.Y + width / 2);
                        if (angle != 0) point = DrawingPanel.GetRotatedPoint(point, m_LObject.Left, angle);
                        point = new PointF(m_Origin.X + point.X, m_Origin.Y + point.Y);
                        m_Drawing.AddText(layer, colorIndex, m_Code, textHeight, point, m_TextStyle, angle);
                    }
                }
            }
            catch (Exception ex)
            {
                // Same wrapping as the other drawing methods: the original message with the method
                // name appended.
                throw new System.ApplicationException(ex.Message + "(" + m_ClassName + ".DrawOutline)");
            }
        }
        #endregion
        #region 断面図
        /// <summary>
        /// Draws the section at a fixed anchor in scaled millimetres: -115 across for a "立上り" part
        /// and -90 for every other part, and 10 up in both cases. It passes 7 where DrawProducts
        /// passes 5 to the same overload; the other arguments are the same.
        /// </summary>
        public void DrawSection()
        {
            try
            {
                PointF point = new PointF(-115 * m_Scale, 10 * m_Scale);
                if (m_PartsType != "立上り") point = new PointF(-90 * m_Scale, 10 * m_Scale);
                DrawSection(point, "BAR", "HEAVY", 1, 7, true, m_DrawDiameter, true, m_DrawAngle);
            }
            catch (Exception ex)
            {
                throw new System.ApplicationException(ex.Message + "(" + m_ClassName + ".DrawSection)");
            }
        }
        #endregion
    }
    #endregion
}
