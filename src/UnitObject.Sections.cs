/*
 * Draws a unit object's rebar geometry from m_Dp into m_Drawing in three variants: a detailed
 * section, a compact list section and a scaled plan section. Each public method offsets every
 * point, line, polyline segment and arc by basePoint and adds it to m_Drawing. While drawing, it
 * collects the distinct coordinates of stirrup and base-bar pieces into local lists. After all
 * geometry is drawn, those lists are sorted and turned into dimension lines when drawDimension is
 * set, and angle labels are handed to DrawLineAngle or DrawPolylineAngle. DrawBarSection, used by
 * DrawSection and DrawSectionOnPlan, draws one bar's cross-section mark chosen by its diameter
 * text, and every failure is rethrown as an ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SYRALIO;

namespace RebarFactory
{
    public partial class UnitObject : IDisposable
    {
        /// <summary>ユニットオブジェクトの単面図を描画する。</summary>
        /// <param name="basePoint">断面の基準位置</param>
        /// <param name="sectionLayer">断面レイヤ</param>
        /// <param name="elevationLayer">側面レイヤ</param>
        /// <param name="sectionColor">断面色</param>
        /// <param name="heavyColor">側面色</param>
        /// <param name="drawDimension">寸法線を作図するかどうかのブール変数</param>
        /// <param name="drawDiameter">径表示をするかどうかのブール変数</param>
        /// <param name="drawLength">長さ表示をするかどうかのブール変数</param>
        /// <param name="drawAngle">角度表示をするかどうかのブール変数</param>
        public void DrawSection(PointF basePoint, string sectionLayer, string elevationLayer, int sectionColor, int heavyColor, bool drawDimension, bool drawDiameter, bool drawLength, bool drawAngle)
        {
            // These coordinate collectors are filled while drawing and read only by the dimension
            // step. hei holds the Y of non-TransmitBar points and of vertical stirrup ends, wei
            // the Y ends of inclined stirrups, wid the X ends of all stirrups, hds the Y ends of
            // all stirrups, trs the X of TransmitBar points and horizontal base bars, and brs the
            // Y ends of inclined base bars. Each Add is guarded by Contains, so a float value is
            // stored once only when it is exactly equal.
            var hei = new List<float>();
            var wid = new List<float>();
            var wei = new List<float>();
            var hds = new List<float>();
            var trs = new List<float>();
            var brs = new List<float>();
            try
            {
                // A single solid line type string is used for every line and arc this method adds.
                var lineType = LineTypeEnum.Solid.ToString();
                for (int i = 0; i < m_Dp.Points.Count; i++)
                {
                    var point = m_Dp.Points[i];
                    // Bar points are drawn at ratio 1, so DrawBarSection uses its radius 8 mark
                    // and may add the binding mark.
                    DrawBarSection(point, basePoint, 1);
                    // TransmitBar points add their X to the top-side chain only when m_FootingType
                    // equals the literal compared below; every other point adds its Y to the
                    // left-side height chain.
                    if (point.Layer == LayerEnum.TransmitBar.ToString())
                    {
                        if (m_FootingType == "布基礎")
                        {
                            if (!trs.Contains(point.X)) trs.Add(point.X);
                        }
                    }
                    else
                    {
                        if (!hei.Contains(point.Y)) hei.Add(point.Y);
                    }
                }
                // drawnText1 and drawnText2 limit diameter labels to the first vertical stirrup
                // and the first horizontal base bar found in m_Dp.Lines. They are reset before the
                // polyline pass, so polylines can add one more label of each kind.
                bool drawnText1 = false;
                bool drawnText2 = false;
                for (int i = 0; i < m_Dp.Lines.Count; i++)
                {
                    var line = m_Dp.Lines[i];
                    var sp = new PointF(basePoint.X + line.Sx, basePoint.Y + line.Sy);
                    var ep = new PointF(basePoint.X + line.Ex, basePoint.Y + line.Ey);
                    // Every line is drawn on elevationLayer whatever its own Layer value; the
                    // checks below only decide which dimensions and labels it contributes to.
                    m_Drawing.AddLine(elevationLayer, lineType, heavyColor, sp, ep);
                    // Stirrup coordinates are gathered only when m_Dp has no arcs. When arcs are
                    // present, a stirrup line matches neither branch and adds nothing to the
                    // dimension lists.
                    if (line.Layer == LayerEnum.Stirrup.ToString() && m_Dp.Arcs.Count == 0)
                    {
                        if (line.IsVertical)
                        {
                            if (!hei.Contains(line.Sy)) hei.Add(line.Sy);
                            if (!hei.Contains(line.Ey)) hei.Add(line.Ey);
                        }
                        else if (line.IsInclined)
                        {
                            // Inclined stirrup ends go to wei rather than hei, so they get their
                            // own single right-side dimension instead of joining the height chain.
                            if (!wei.Contains(line.Sy)) wei.Add(line.Sy);
                            if (!wei.Contains(line.Ey)) wei.Add(line.Ey);
                        }
                        if (!hds.Contains(line.Sy)) hds.Add(line.Sy);
                        if (!hds.Contains(line.Ey)) hds.Add(line.Ey);
                        if (!wid.Contains(line.Sx)) wid.Add(line.Sx);
                        if (!wid.Contains(line.Ex)) wid.Add(line.Ex);
                        if (drawDiameter && line.Info.ContainsKey("Diameter"))
                        {
                            // Only a vertical stirrup can carry the label, even though horizontal
                            // and inclined stirrups pass the Diameter check above.
                            if (!drawnText1 && line.IsVertical)
                            {
                                DrawDiameterInSection(line, basePoint);
                                drawnText1 = true;
                            }
                        }
                    }
                    else if (line.Layer == LayerEnum.BaseBar.ToString())
                    {
                        if (line.IsHorizontal)
                        {
                            // Horizontal base-bar ends join the TransmitBar X positions, so the
                            // top chain measures both together.
                            if (!trs.Contains(line.Sx)) trs.Add(line.Sx);
                            if (!trs.Contains(line.Ex)) trs.Add(line.Ex);
                            if (drawDiameter && line.Info.ContainsKey("Diameter"))
                            {
                                if (!drawnText2 && line.IsHorizontal)
                                {
                                    DrawDiameterInSection(line, basePoint);
                                    drawnText2 = true;
                                }
                            }
                        }
                        else if (line.IsInclined)
                        {
                            // Inclined base bars contribute only their Y ends, which become one
                            // right-side dimension below.
                            if (!brs.Contains(line.Sy)) brs.Add(line.Sy);
                            if (!brs.Contains(line.Ey)) brs.Add(line.Ey);
                        }
                    }
                    // When drawLength is set, DrawLength is called for every line regardless of
                    // its layer or whether it has a Length entry.
                    if (drawLength)
                    {
                        DrawLength(line, basePoint);
                    }
                }
                //ポリラインの作画
                drawnText1 = false;
                drawnText2 = false;
                for (int i = 0; i < m_Dp.Polylines.Count; i++)
                {
                    var polyline = m_Dp.Polylines[i];
                    // Polyline segments follow the same drawing and collecting rules as plain
                    // lines; the difference is that the diameter is read from the polyline's Info.
                    for (int j = 0; j < polyline.Lines.Length; j++)
                    {
                        var line = polyline.Lines[j];
                        var sp = new PointF(basePoint.X + line.Sx, basePoint.Y + line.Sy);
                        var ep = new PointF(basePoint.X + line.Ex, basePoint.Y + line.Ey);
                        m_Drawing.AddLine(elevationLayer, lineType, heavyColor, sp, ep);
                        if (line.Layer == LayerEnum.Stirrup.ToString() && m_Dp.Arcs.Count == 0)
                        {
                            if (line.IsVertical)
                            {
                                if (!hei.Contains(line.Sy)) hei.Add(line.Sy);
                                if (!hei.Contains(line.Ey)) hei.Add(line.Ey);
                            }
                            else if (line.IsInclined)
                            {
                                if (!wei.Contains(line.Sy)) wei.Add(line.Sy);
                                if (!wei.Contains(line.Ey)) wei.Add(line.Ey);
                            }
                            if (!hds.Contains(line.Sy)) hds.Add(line.Sy);
                            if (!hds.Contains(line.Ey)) hds.Add(line.Ey);
                            if (!wid.Contains(line.Sx)) wid.Add(line.Sx);
                            if (!wid.Contains(line.Ex)) wid.Add(line.Ex);
                            if (drawDiameter && polyline.Info.ContainsKey("Diameter"))
                            {
                                // The polyline's diameter is copied onto the segment's Info before
                                // the call because DrawDiameterInSection receives only the
                                // segment.
                                line.Info.Set("Diameter", polyline.Info["Diameter"]);
                                if (!drawnText1 && line.IsVertical)
                                {
                                    DrawDiameterInSection(line, basePoint);
                                    drawnText1 = true;
                                }
                            }
                        }
                        else if (line.Layer == LayerEnum.BaseBar.ToString())
                        {
                            if (line.IsHorizontal)
                            {
                                if (!trs.Contains(line.Sx)) trs.Add(line.Sx);
                                if (!trs.Contains(line.Ex)) trs.Add(line.Ex);
                                if (drawDiameter && polyline.Info.ContainsKey("Diameter"))
                                {
                                    line.Info.Set("Diameter", polyline.Info["Diameter"]);
                                    if (!drawnText2 && line.IsHorizontal)
                                    {
                                        DrawDiameterInSection(line, basePoint);
                                        drawnText2 = true;
                                    }
                                }
                            }
                            else if (line.IsInclined)
                            {
                                if (!brs.Contains(line.Sy)) brs.Add(line.Sy);
                                if (!brs.Contains(line.Ey)) brs.Add(line.Ey);
                            }
                        }
                        if (drawLength)
                        {
                            DrawLength(line, basePoint);
                        }
                    }
                }
                //アークの作図
                for (int i = 0; i < m_Dp.Arcs.Count; i++)
                {
                    // Arcs are drawn but feed no dimension list. Only the centre is offset by
                    // basePoint; radius and angles pass through unchanged.
                    var arc = m_Dp.Arcs[i];
                    var cp = new PointF(basePoint.X + arc.Cx, basePoint.Y + arc.Cy);
                    m_Drawing.AddArc(elevationLayer, lineType, heavyColor, cp, arc.Radius, arc.StartAngle, arc.EndAngle);
                }
                //寸法線の作図
                if (drawDimension)
                {
                    var layer = DxfLayerEnum.DIMENSION.ToString();
                    // The first element returned by GetDiagonalPosition supplies the X for the
                    // left-side height dimensions and the Y for the top-side chain; no other
                    // element is read here.
                    var ptrs = GetDiagonalPosition();
                    var pos = ptrs[0];
                    // For the height chain, after sorting, each gap between neighbours gets its
                    // own dimension, then one overall dimension spans lowest to highest. With hei
                    // = {0, 150, 600} this draws 150 and 450, then 600. At least two values are
                    // required, since a single height has nothing to measure.
                    if (hei.Count > 1)
                    {
                        hei.Sort();
                        var ptf1 = PointF.Empty;
                        var ptf2 = PointF.Empty;
                        var text = string.Empty;
                        var side = DimensionSideEnum.LEFT;
                        var textLoc = DimensionTextLocationEnum.BEAMLINE;
                        for (int i = 0; i < hei.Count - 1; i++)
                        {
                            ptf1 = new PointF(basePoint.X + pos.X, basePoint.Y + hei[i]);
                            ptf2 = new PointF(basePoint.X + pos.X, basePoint.Y + hei[i + 1]);
                            // Format "0" rounds each gap to a whole number for its label.
                            text = (hei[i + 1] - hei[i]).ToString("0");
                            m_Drawing.AddDimension(layer, side, 1f, ptf1, ptf2, text, m_TextStyle, m_TextHeight, textLoc);
                        }
                        ptf1 = new PointF(basePoint.X + pos.X, basePoint.Y + hei[0]);
                        ptf2 = new PointF(basePoint.X + pos.X, basePoint.Y + hei[hei.Count - 1]);
                        text = (ptf2.Y - ptf1.Y).ToString();
                        // The overall dimension passes 2f where the chain pieces pass 1f. Its text
                        // comes from the two built points, which equals the last hei minus the
                        // first.
                        m_Drawing.AddDimension(layer, side, 2f, ptf1, ptf2, text, m_TextStyle, m_TextHeight, textLoc);
                    }
                    // Inclined stirrups get one right-side dimension from their lowest to highest
                    // Y, placed at the largest stirrup X. wid cannot be empty here because each
                    // inclined stirrup that added to wei also added its X ends to wid.
                    if (wei.Count > 1)
                    {
                        wei.Sort();
                        wid.Sort();
                        float wdt = 0;
                        if (wid.Count > 0) wdt = wid[wid.Count - 1];
                        float hgt = wei[wei.Count - 1] - wei[0];
                        var side = DimensionSideEnum.RIGHT;
                        var textLoc = DimensionTextLocationEnum.BEAMLINE;
                        var ptf1 = new PointF(basePoint.X + wdt, basePoint.Y + wei[0]);
                        var ptf2 = new PointF(basePoint.X + wdt, basePoint.Y + wei[wei.Count - 1]);
                        var text = hgt.ToString("0");
                        m_Drawing.AddDimension(layer, side, 1f, ptf1, ptf2, text, m_TextStyle, m_TextHeight, textLoc);

                    }
                    // For the top chain of X positions, 0 is added before sorting so the chain
                    // starts at the origin. With trs = {200, 800} the sorted list is {0, 200, 800}
                    // and the pieces read 200 and 600. This block changes trs, so the inclined
                    // base-bar block below sees the added 0.
                    if (trs.Count > 1)
                    {
                        var side = DimensionSideEnum.TOP;
                        var textLoc = DimensionTextLocationEnum.BEAMLINE;
                        trs.Add(0);
                        trs.Sort();
                        for (int i = 0; i < trs.Count - 1; i++)
                        {
                            var ptf1 = new PointF(basePoint.X + trs[i], basePoint.Y + pos.Y);
                            var ptf2 = new PointF(basePoint.X + trs[i + 1], basePoint.Y + pos.Y);
                            var text = (trs[i + 1] - trs[i]).ToString("0");
                            m_Drawing.AddDimension(layer, side, 1f, ptf1, ptf2, text, m_TextStyle, m_TextHeight, textLoc);
                        }
                    }
                    // Inclined base bars get one right-side dimension from their lowest to highest
                    // Y, placed at the largest X in trs, or at X 0 when trs is empty. trs is
                    // sorted again here because the top-chain block only ran if trs held at least
                    // two values.
                    if (brs.Count > 1)
                    {
                        brs.Sort();
                        trs.Sort();
                        var wdt = 0f;
                        if (trs.Count > 0) wdt = trs[trs.Count - 1];
                        var hgt = brs[brs.Count - 1] - brs[0];
                        var side = DimensionSideEnum.RIGHT;
                        var textLoc = DimensionTextLocationEnum.BEAMLINE;
                        var ptf1 = new PointF(basePoint.X + wdt, basePoint.Y + brs[0]);
                        var ptf2 = new PointF(basePoint.X + wdt, basePoint.Y + brs[brs.Count - 1]);
                        var text = hgt.ToString("0");
                        m_Drawing.AddDimension(layer, side, 1f, ptf1, ptf2, text, m_TextStyle, m_TextHeight, textLoc);

                    }
                }
                //角度表示
                if (drawAngle)
                {
                    // DrawLineAngle is used when m_Dp has any plain lines and DrawPolylineAngle
                    // otherwise, both for the Stirrup layer. A unit with both lines and polylines
                    // therefore gets only line angles.
                    if (m_Dp.Lines.Count > 0)
                        DrawLineAngle(LayerEnum.Stirrup.ToString(), basePoint);
                    else
                        DrawPolylineAngle(LayerEnum.Stirrup.ToString(), basePoint);
                }
            }
            catch (Exception ex)
            {
                // Only the message text is kept, with the class name and method name appended in
                // parentheses; the type and stack of the original exception are not carried over.
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawSection)");
            }
            finally
            {
                hei = null;
                wid = null;
                wei = null;
                hds = null;
                trs = null;
                brs = null;
            }
        }
        /// <summary>ユニットオブジェクトの単面図を描画する。</summary>
        /// <param name="basePoint">断面の基準位置</param>
        /// <param name="sectionLayer">断面レイヤ</param>
        /// <param name="elevationLayer">側面レイヤ</param>
        /// <param name="sectionColor">断面色</param>
        /// <param name="heavyColor">側面色</param>
        /// <param name="drawDimension">寸法線を作図するかどうかのブール変数</param>
        /// <param name="drawDiameter">径表示をするかどうかのブール変数</param>
        /// <param name="drawLength">長さ表示をするかどうかのブール変数</param>
        /// <param name="drawAngle">角度表示をするかどうかのブール変数</param>
        public void DrawSectionOnList(PointF basePoint, string sectionLayer, string elevationLayer, int sectionColor, int heavyColor, bool drawDimension, bool drawDiameter, bool drawLength, bool drawAngle)
        {
            try
            {
                // The collectors match DrawSection except that there are no inclined lists, so
                // inclined stirrups and inclined base bars are never measured in this variant.
                var hei = new List<float>();
                var wid = new List<float>();
                var hds = new List<float>();
                var trs = new List<float>();
                var lineType = LineTypeEnum.Solid.ToString();
                for (int i = 0; i < m_Dp.Points.Count; i++)
                {
                    var point = m_Dp.Points[i];
                    var center = new PointF(basePoint.X + point.X, basePoint.Y + point.Y);
                    // Unlike DrawSection, each bar point is drawn as one circle of
                    // GetRadius(point) on sectionLayer in sectionColor, with no mark that depends
                    // on diameter.
                    m_Drawing.AddCircle(sectionLayer, lineType, sectionColor, center, GetRadius(point));
                    if (point.Layer == LayerEnum.TransmitBar.ToString())
                    {
                        if (m_FootingType == "布基礎")
                        {
                            if (!trs.Contains(point.X)) trs.Add(point.X);
                        }
                    }
                    else
                    {
                        if (!hei.Contains(point.Y)) hei.Add(point.Y);
                    }
                    // Every point that has a Diameter entry is labelled, not only the first one.
                    if (drawDiameter && point.Info.ContainsKey("Diameter"))
                    {
                        DrawDiameterInSection(point, basePoint);
                    }
                }
                for (int i = 0; i < m_Dp.Lines.Count; i++)
                {
                    var line = m_Dp.Lines[i];
                    var sp = new PointF(basePoint.X + line.Sx, basePoint.Y + line.Sy);
                    var ep = new PointF(basePoint.X + line.Ex, basePoint.Y + line.Ey);
                    m_Drawing.AddLine(elevationLayer, lineType, heavyColor, sp, ep);
                    // Stirrup collection is gated by the same no-arcs rule as in DrawSection.
                    // Vertical stirrups add to hei, and every stirrup adds to hds and wid.
                    if (line.Layer == LayerEnum.Stirrup.ToString() && m_Dp.Arcs.Count == 0)
                    {
                        if (line.IsVertical)
                        {
                            if (!hei.Contains(line.Sy)) hei.Add(line.Sy);
                            if (!hei.Contains(line.Ey)) hei.Add(line.Ey);
                        }
                        if (!hds.Contains(line.Sy)) hds.Add(line.Sy);
                        if (!hds.Contains(line.Ey)) hds.Add(line.Ey);
                        if (!wid.Contains(line.Sx)) wid.Add(line.Sx);
                        if (!wid.Contains(line.Ex)) wid.Add(line.Ex);
                    }
                    else if (line.Layer == LayerEnum.BaseBar.ToString() && line.IsHorizontal)
                    {
                        if (!trs.Contains(line.Sx)) trs.Add(line.Sx);
                        if (!trs.Contains(line.Ex)) trs.Add(line.Ex);
                    }
                    // Every horizontal or vertical line with a Diameter is labelled, whatever its
                    // layer; there is no first-only flag in this variant.
                    if (drawDiameter && line.Info.ContainsKey("Diameter"))
                    {
                        if (line.IsHorizontal || line.IsVertical)
                        {
                            DrawDiameterInSection(line, basePoint);
                        }
                    }
                    // Plain lines get a length label only when their Info has a Length entry,
                    // while polyline segments below are labelled whenever drawLength is set.
                    if (drawLength && line.Info.ContainsKey("Length"))
                    {
                        DrawLength(line, basePoint);
                    }
                }
                //ポリラインの作画
                for (int i = 0; i < m_Dp.Polylines.Count; i++)
                {
                    var polyline = m_Dp.Polylines[i];
                    for (int j = 0; j < polyline.Lines.Length; j++)
                    {
                        var line = polyline.Lines[j];
                        var sp = new PointF(basePoint.X + line.Sx, basePoint.Y + line.Sy);
                        var ep = new PointF(basePoint.X + line.Ex, basePoint.Y + line.Ey);
                        m_Drawing.AddLine(elevationLayer, lineType, heavyColor, sp, ep);
                        if (line.Layer == LayerEnum.Stirrup.ToString() && m_Dp.Arcs.Count == 0)
                        {
                            if (line.IsVertical)
                            {
                                if (!hei.Contains(line.Sy)) hei.Add(line.Sy);
                                if (!hei.Contains(line.Ey)) hei.Add(line.Ey);
                            }
                            if (!hds.Contains(line.Sy)) hds.Add(line.Sy);
                            if (!hds.Contains(line.Ey)) hds.Add(line.Ey);
                            if (!wid.Contains(line.Sx)) wid.Add(line.Sx);
                            if (!wid.Contains(line.Ex)) wid.Add(line.Ex);
                        }
                        else if (line.Layer == LayerEnum.BaseBar.ToString() && line.IsHorizontal)
                        {
                            if (!trs.Contains(line.Sx)) trs.Add(line.Sx);
                            if (!trs.Contains(line.Ex)) trs.Add(line.Ex);
                        }
                        if (drawDiameter)
                        {
                            if (line.IsHorizontal || line.IsVertical)
                            {
                                // A segment is labelled even when the polyline has no Diameter; in
                                // that case the segment's own Info is left as it was.
                                if (polyline.Info.ContainsKey("Diameter")) line.Info.Set("Diameter", polyline.Info["Diameter"]);
                                DrawDiameterInSection(line, basePoint);
                            }
                        }
                        if (drawLength)
                        {
                            DrawLength(line, basePoint);
                        }
                    }
                }
                //アークの作図
                for (int i = 0; i < m_Dp.Arcs.Count; i++)
                {
                    var arc = m_Dp.Arcs[i];
                    var cp = new PointF(basePoint.X + arc.Cx, basePoint.Y + arc.Cy);
                    // As in DrawSection, arcs are drawn unscaled and add nothing to the dimension
                    // lists.
                    m_Drawing.AddArc(elevationLayer, lineType, heavyColor, cp, arc.Radius, arc.StartAngle, arc.EndAngle);
                }
                //寸法線の作図
                if (drawDimension)
                {
                    var layer = DxfLayerEnum.DIMENSION.ToString();
                    var ptrs = GetDiagonalPosition();
                    var pos = ptrs[0];
                    // This draws one overall height dimension at 0.6f instead of a chain. For
                    // example, hei = {0, 150, 600} gives a single dimension reading 600.
                    if (hei.Count > 1)
                    {
                        var side = DimensionSideEnum.LEFT;
                        var textLoc = DimensionTextLocationEnum.BEAMLINE;
                        hei.Sort();
                        var pt1 = new PointF(basePoint.X + pos.X, basePoint.Y + hei[0]);
                        var pt2 = new PointF(basePoint.X + pos.X, basePoint.Y + hei[hei.Count - 1]);
                        var text = (hei[hei.Count - 1] - hei[0]).ToString("0");
                        m_Drawing.AddDimension(layer, side, 0.6f, pt1, pt2, text, m_TextStyle, m_TextHeight, textLoc);
                    }
                    // The stirrup span runs from the lowest Y to the second-highest, so the
                    // topmost stirrup Y is left out: with hds = {0, 300, 350} the label reads 300.
                    // It needs three values and is skipped when m_IsDouble is set. wid is
                    // non-empty here because it is filled in the same block as hds.
                    if (hds.Count > 2 && !m_IsDouble)
                    {
                        hds.Sort();
                        var gir1 = hds[0];
                        var gir2 = hds[hds.Count - 2];
                        var hgt = gir2 - gir1;
                        wid.Sort();
                        var wdt = wid[wid.Count - 1];
                        var side = DimensionSideEnum.RIGHT;
                        var textLoc = DimensionTextLocationEnum.BEAMLINE;
                        var pt1 = new PointF(basePoint.X + wdt, basePoint.Y + gir1);
                        var pt2 = new PointF(basePoint.X + wdt, basePoint.Y + gir2);
                        var text = hgt.ToString("0");
                        m_Drawing.AddDimension(layer, side, 0.6f, pt1, pt2, text, m_TextStyle, m_TextHeight, textLoc);
                    }
                    // The overall width runs from the smaller of 0 and the least X to the largest
                    // X, because 0 is added before sorting: trs = {200, 800} becomes {0, 200, 800}
                    // and the label reads 800. This is also skipped when m_IsDouble is set.
                    if (trs.Count > 1 && !m_IsDouble)
                    {
                        var side = DimensionSideEnum.TOP;
                        var textLoc = DimensionTextLocationEnum.BEAMLINE;
                        trs.Add(0);
                        trs.Sort();
                        var pt1 = new PointF(basePoint.X + trs[0], basePoint.Y + pos.Y);
                        var pt2 = new PointF(basePoint.X + trs[trs.Count - 1], basePoint.Y + pos.Y);
                        var text = (trs[trs.Count - 1] - trs[0]).ToString("0");
                        m_Drawing.AddDimension(layer, side, 0.6f, pt1, pt2, text, m_TextStyle, m_TextHeight, textLoc);
                    }
                }
                //角度表示
                if (drawAngle)
                {
                    if (m_Dp.Lines.Count > 0)
                        DrawLineAngle(LayerEnum.Stirrup.ToString(), basePoint);
                    else
                        DrawPolylineAngle(LayerEnum.Stirrup.ToString(), basePoint);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawSectionOnList)");
            }
        }
        /// <summary>ユニットオブジェクトの平面図を描画する。</summary>
        /// <param name="basePoint">断面の基準位置</param>
        /// <param name="sectionLayer">断面レイヤ</param>
        /// <param name="elevationLayer">側面レイヤ</param>
        /// <param name="sectionColor">断面色</param>
        /// <param name="heavyColor">側面色</param>
        /// <param name="drawDimension">寸法線を作図するかどうかのブール変数</param>
        /// <param name="drawDiameter">径表示をするかどうかのブール変数</param>
        /// <param name="drawLength">長さ表示をするかどうかのブール変数</param>
        /// <param name="drawAngle">角度表示をするかどうかのブール変数</param>
        public void DrawSectionOnPlan(PointF basePoint, string sectionLayer, string elevationLayer, int sectionColor, int heavyColor, bool drawDimension, bool drawDiameter, bool drawLength, bool drawAngle)
        {
            try
            {
                var hei = new List<float>();
                var wid = new List<float>();
                var hds = new List<float>();
                var trs = new List<float>();
                var lineType = LineTypeEnum.Solid.ToString();
                // ratio converts model coordinates into plan drawing units. Every value stored in
                // the collectors below is already multiplied by it, so their Contains checks
                // compare scaled values.
                var ratio = m_Drawing.Scale / m_Scale;
                for (int i = 0; i < m_Dp.Points.Count; i++)
                {
                    var point = m_Dp.Points[i];
                    // At any ratio other than 1, DrawBarSection uses its radius 20 mark and draws
                    // no binding mark. If ratio happens to be exactly 1, the result matches
                    // DrawSection's mark.
                    DrawBarSection(point, basePoint, ratio);
                    if (point.Layer == LayerEnum.TransmitBar.ToString())
                    {
                        if (m_FootingType == "布基礎")
                        {
                            if (!trs.Contains(point.X * ratio)) trs.Add(point.X * ratio);
                        }
                    }
                    else
                    {
                        if (!hei.Contains(point.Y * ratio)) hei.Add(point.Y * ratio);
                    }
                    if (drawDiameter && point.Info.ContainsKey("Diameter"))
                    {
                        // The diameter label is given the unscaled point and base; DrawDiameterInSection
                        // applies the ratio itself.
                        DrawDiameterInSection(point, basePoint);
                    }
                }
                for (int i = 0; i < m_Dp.Lines.Count; i++)
                {
                    var line = m_Dp.Lines[i];
                    // Endpoints are scaled about basePoint: with ratio 5, an Sx of 100 is placed
                    // at basePoint.X + 500.
                    var sp = new PointF(basePoint.X + line.Sx * ratio, basePoint.Y + line.Sy * ratio);
                    var ep = new PointF(basePoint.X + line.Ex * ratio, basePoint.Y + line.Ey * ratio);
                    m_Drawing.AddLine(elevationLayer, lineType, heavyColor, sp, ep);
                    if (line.Layer == LayerEnum.Stirrup.ToString() && m_Dp.Arcs.Count == 0)
                    {
                        if (line.IsVertical)
                        {
                            if (!hei.Contains(line.Sy * ratio)) hei.Add(line.Sy * ratio);
                            if (!hei.Contains(line.Ey * ratio)) hei.Add(line.Ey * ratio);
                        }
                        if (!hds.Contains(line.Sy * ratio)) hds.Add(line.Sy * ratio);
                        if (!hds.Contains(line.Ey * ratio)) hds.Add(line.Ey * ratio);
                        if (!wid.Contains(line.Sx * ratio)) wid.Add(line.Sx * ratio);
                        if (!wid.Contains(line.Ex * ratio)) wid.Add(line.Ex * ratio);
                    }
                    else if (line.Layer == LayerEnum.BaseBar.ToString() && line.IsHorizontal)
                    {
                        if (!trs.Contains(line.Sx * ratio)) trs.Add(line.Sx * ratio);
                        if (!trs.Contains(line.Ex * ratio)) trs.Add(line.Ex * ratio);
                    }
                    if (drawDiameter && line.Info.ContainsKey("Diameter"))
                    {
                        if (line.IsHorizontal || line.IsVertical)
                        {
                            // The label follows the same rule as DrawSectionOnList: any horizontal
                            // or vertical line with a Diameter is labelled.
                            DrawDiameterInSection(line, basePoint);
                        }
                    }
                    if (drawLength)
                    {
                        // Length labels also get unscaled lines, and DrawLength applies the ratio.
                        DrawLength(line, basePoint);
                    }
                }
                //ポリラインの作画
                for (int i = 0; i < m_Dp.Polylines.Count; i++)
                {
                    var polyline = m_Dp.Polylines[i];
                    for (int j = 0; j < polyline.Lines.Length; j++)
                    {
                        var line = polyline.Lines[j];
                        var sp = new PointF(basePoint.X + line.Sx * ratio, basePoint.Y + line.Sy * ratio);
                        var ep = new PointF(basePoint.X + line.Ex * ratio, basePoint.Y + line.Ey * ratio);
                        // Polyline segments are scaled and collected exactly like plain lines
                        // above.
                        m_Drawing.AddLine(elevationLayer, lineType, heavyColor, sp, ep);
                        if (line.Layer == LayerEnum.Stirrup.ToString() && m_Dp.Arcs.Count == 0)
                        {
                            if (line.IsVertical)
                            {
                                if (!hei.Contains(line.Sy * ratio)) hei.Add(line.Sy * ratio);
                                if (!hei.Contains(line.Ey * ratio)) hei.Add(line.Ey * ratio);
                            }
                            if (!hds.Contains(line.Sy * ratio)) hds.Add(line.Sy * ratio);
                            if (!hds.Contains(line.Ey * ratio)) hds.Add(line.Ey * ratio);
                            if (!wid.Contains(line.Sx * ratio)) wid.Add(line.Sx * ratio);
                            if (!wid.Contains(line.Ex * ratio)) wid.Add(line.Ex * ratio);
                        }
                        else if (line.Layer == LayerEnum.BaseBar.ToString() && line.IsHorizontal)
                        {
                            if (!trs.Contains(line.Sx * ratio)) trs.Add(line.Sx * ratio);
                            if (!trs.Contains(line.Ex * ratio)) trs.Add(line.Ex * ratio);
                        }
                        if (drawDiameter)
                        {
                            if (line.IsHorizontal || line.IsVertical)
                            {
                                if (polyline.Info.ContainsKey("Diameter")) line.Info.Set("Diameter", polyline.Info["Diameter"]);
                                DrawDiameterInSection(line, basePoint);
                            }
                        }
                        if (drawLength)
                        {
                            DrawLength(line, basePoint);
                        }
                    }
                }
                //アークの作図
                for (int i = 0; i < m_Dp.Arcs.Count; i++)
                {
                    var arc = m_Dp.Arcs[i];
                    var cp = new PointF(basePoint.X + arc.Cx * ratio, basePoint.Y + arc.Cy * ratio);
                    // The centre and radius are both multiplied by ratio; the start and end angles
                    // stay as they are because the scaling is the same on both axes.
                    m_Drawing.AddArc(elevationLayer, lineType, heavyColor, cp, arc.Radius * ratio, arc.StartAngle, arc.EndAngle);
                }
                //寸法線の作図
                if (drawDimension)
                {
                    // In this variant dimensions go on the BAR layer rather than DIMENSION, and
                    // only the stirrup span is measured.
                    var layer = DxfLayerEnum.BAR.ToString();
                    var ptrs = GetDiagonalPosition();
                    var pos = ptrs[0];
                    pos = new PointF(pos.X * ratio + 4 * m_Scale, pos.Y * ratio + 3 * m_Scale);
                    // The collected values are scaled, so the dimension points land on the plan,
                    // but the label divides by ratio to show the model length. With ratio 5 and
                    // hds = {0, 1500, 1750}, the span is 1500 on the drawing and the text reads
                    // 300.
                    if (hds.Count > 2)
                    {
                        hds.Sort();
                        var gir1 = hds[0];
                        var gir2 = hds[hds.Count - 2];
                        var hgt = (gir2 - gir1) / ratio;
                        wid.Sort();
                        var wdt = wid[wid.Count - 1];
                        var side = DimensionSideEnum.RIGHT;
                        var textLoc = DimensionTextLocationEnum.BEAMLINE;
                        var pt1 = new PointF(basePoint.X + wdt, basePoint.Y + gir1);
                        var pt2 = new PointF(basePoint.X + wdt, basePoint.Y + gir2);
                        var text = hgt.ToString("0");
                        m_Drawing.AddDimension(layer, side, 0.6f, pt1, pt2, text, m_TextStyle, m_TextHeight, textLoc);
                    }
                }
                //角度表示
                if (drawAngle)
                {
                    // DrawLineAngle and DrawPolylineAngle receive only basePoint and no ratio.
                    if (m_Dp.Lines.Count > 0)
                        DrawLineAngle(LayerEnum.Stirrup.ToString(), basePoint);
                    else
                        DrawPolylineAngle(LayerEnum.Stirrup.ToString(), basePoint);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawSectionOnPlan)");
            }
        }
        /// <summary>
        /// Draws the cross-section mark of one bar at basePoint plus ratio times its position,
        /// choosing the mark from its diameter text. Bars without a Diameter entry draw nothing. At
        /// ratio 1 the mark has radius 8 and may get a binding mark; at any other ratio it has
        /// radius 20 and never gets one.
        /// </summary>
        private void DrawBarSection(PointObject bar, PointF basePoint, float ratio)
        {
            try
            {
                if (!bar.Info.ContainsKey("Diameter")) return;
                var layer = DxfLayerEnum.BAR.ToString();
                var lineType = LineTypeEnum.Solid.ToString();
                // Colour 7, text style "2x2" and text height 2 are fixed for every mark,
                // independent of the caller's colours and layers.
                var color = 7;
                var style = "2x2";
                var textHei = 2f;
                var center = new PointF(basePoint.X + ratio * bar.X, basePoint.Y + ratio * bar.Y);
                // The first character of the diameter text is dropped and the rest is compared as
                // a string. A value written as one prefix character followed by 13 takes the 13
                // branch, and any text other than 10, 13 or 16 takes the labelled double-circle
                // branch.
                var dia = bar.Info["Diameter"].ToString().Substring(1);
                var radius = 8f;
                if (ratio != 1f) radius = 20f;
                // The 10 mark is a plain circle.
                if (dia == "10")
                {
                    m_Drawing.AddCircle(layer, lineType, color, center, radius);
                }
                else if (dia == "13")
                {
                    // The 13 mark is an X made of the two diagonals of the square of side 2 ×
                    // radius around the centre.
                    var ls = new PointF(center.X - radius, center.Y - radius);
                    var le = new PointF(center.X + radius, center.Y + radius);
                    m_Drawing.AddLine(layer, lineType, color, ls, le);
                    ls = new PointF(center.X - radius, center.Y + radius);
                    le = new PointF(center.X + radius, center.Y - radius);
                    m_Drawing.AddLine(layer, lineType, color, ls, le);
                }
                else if (dia == "16")
                {
                    // The 16 mark is a circle crossed by one diagonal running from lower left to
                    // upper right.
                    m_Drawing.AddCircle(layer, lineType, color, center, radius);
                    var ls = new PointF(center.X - radius, center.Y - radius);
                    var le = new PointF(center.X + radius, center.Y + radius);
                    m_Drawing.AddLine(layer, lineType, color, ls, le);
                }
                else
                {
                    // Other diameters draw an inner circle at 0.6 of the radius and an outer
                    // circle at the radius (4.8 and 8 at ratio 1). The diameter text is placed at
                    // the right edge of the outer circle.
                    m_Drawing.AddCircle(layer, lineType, color, center, 0.6f * radius);
                    m_Drawing.AddCircle(layer, lineType, color, center, radius);
                    var p = new PointF(center.X + radius, center.Y);
                    m_Drawing.AddText(layer, dia, textHei, p, style, 0f);
                }
                // The binding mark appears only at ratio 1, and only for bars whose Info has a
                // Binding entry.
                if (ratio == 1f && bar.Info.ContainsKey("Binding"))
                {
                    var bindingMark = "工";
                    // The text width is estimated as half the text height per Shift_JIS byte,
                    // scaled by m_Scale. With m_Scale 10 and a 2-byte mark, the width is 0.5 × 2 ×
                    // 10 × 2 = 20, so the text starts 10 left of the centre and sits at the top
                    // edge of the mark.
                    float length = 0.5f * textHei * m_Scale * System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(bindingMark);
                    var p = new PointF(center.X - length / 2, center.Y + radius);
                    m_Drawing.AddText(layer, bindingMark, textHei, p, style, 0f);
                }
            }
            catch (Exception ex)
            {
                // Only the message is rewrapped here, without a method name; DrawSection's handler
                // then appends its own class and method name to this message.
                throw new ApplicationException(ex.Message);
            }
        }
    }
}
