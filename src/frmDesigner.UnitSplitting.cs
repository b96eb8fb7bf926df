/*
 * Renumbers the rebar points of one category and splits a rebar unit line into shorter pieces,
 * working on the drawing held in dp. ResetPointNumber gathers the points of the requested layers
 * and blanks their names. It then walks polygon outline sides, then open outlines, and finally
 * every point still unnamed, asking GetPointNumber for each number. GetPointNumber either reuses
 * the number of a point that IsSameParts matches or takes the lowest free one. The Assign methods
 * cut a unit from its Left or Right end into pieces no longer than maxLength, either evenly,
 * greedily at maxLength, or while keeping cut ends clear of crossing lines; the cross-point
 * variants undo their pieces and fall back to the maximum-length variant when they cannot finish.
 */
using SYRALIO;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RebarFactory
{
    public partial class frmDesigner : System.Windows.Forms.Form
    {
        /// <summary>
        /// Numbers the points of one category in a fixed order: polygon sides first, open outlines
        /// next, then leftovers, with beam points numbered before base points in each category.
        /// </summary>
        private void ResetPointNumber(string type)
        {
            // Six buckets, beam (b) and base (f) for each of the Joint, Hokyo and Other layers.
            // Only the two buckets matching the requested type are filled, so the passes over the
            // other four find nothing.
            List<PointObject> bJoints = new List<PointObject>();
            List<PointObject> bHokyos = new List<PointObject>();
            List<PointObject> bOthers = new List<PointObject>();
            List<PointObject> fJoints = new List<PointObject>();
            List<PointObject> fHokyos = new List<PointObject>();
            List<PointObject> fOthers = new List<PointObject>();
            List<PolygonObject> polygon_outline_beam = null;
            List<PolygonObject> polygon_outline_base = null;
            List<LineObject> outline_beam = null;
            List<LineObject> outline_base = null;
            List<PointObject> grouppoints = null;

            try
            {
                // The first literal selects the BeamJoint and BaseJoint layers, the second the
                // BeamHokyo and BaseHokyo layers, and any other value, including null, the two
                // Other layers.
                string[] targetlayer = null;
                if (type == "継手筋")
                    targetlayer = new string[] { LayerEnum.BeamJoint.ToString(), LayerEnum.BaseJoint.ToString() };
                else if (type == "補強筋")
                    targetlayer = new string[] { LayerEnum.BeamHokyo.ToString(), LayerEnum.BaseHokyo.ToString() };
                else
                    targetlayer = new string[] { LayerEnum.BeamOther.ToString(), LayerEnum.BaseOther.ToString() };

                for (int i = 0; i < dp.Points.Count; i++)
                {
                    PointObject p = dp.Points[i];
                    if (targetlayer.Contains(p.Layer))
                    {
                        // Every targeted point loses its name before any numbering starts.
                        // GetPointNumber counts only numeric names, so it sees none of this
                        // category's old numbers and hands numbers out again from the lowest free
                        // values.
                        p.Name = string.Empty;
                        ErasePointNumber(p);
                        // Only targeted points reach this chain, so the final else branch can only
                        // receive BaseOther points.
                        if (p.Layer == LayerEnum.BeamJoint.ToString())
                        {
                            bJoints.Add(p);
                        }
                        else if (p.Layer == LayerEnum.BeamHokyo.ToString())
                        {
                            bHokyos.Add(p);
                        }
                        else if (p.Layer == LayerEnum.BeamOther.ToString())
                        {
                            bOthers.Add(p);
                        }
                        else if (p.Layer == LayerEnum.BaseJoint.ToString())
                        {
                            fJoints.Add(p);
                        }
                        else if (p.Layer == LayerEnum.BaseHokyo.ToString())
                        {
                            fHokyos.Add(p);
                        }
                        else
                        {
                            fOthers.Add(p);
                        }
                    }
                }
                // Closed outlines (polygons) and open outlines (lines) are fetched once for beams
                // and once for bases, and they decide how points are grouped and in what order
                // they are numbered in every pass below.
                polygon_outline_beam = this.m_Rbf.GetOutlinePolygons(dp, isBeam: true);
                polygon_outline_base = this.m_Rbf.GetOutlinePolygons(dp, isBeam: false);
                outline_beam = this.m_Rbf.GetOutlines(dp, isBeam: true);
                outline_base = this.m_Rbf.GetOutlines(dp, isBeam: false);

                // Pass 1 for beam joints: polygon sides are visited from last to first, and on
                // each side the points lying on it, as tested by Contains with limitless set, are
                // numbered in sorted order.
                for (int i = 0; i < polygon_outline_beam.Count; i++)
                {
                    PolygonObject frame = polygon_outline_beam[i];

                    for (int j = frame.Side.Length - 1; j >= 0; j--)
                    {
                        LineObject unit = frame.Side[j];
                        PolygonLocationEnum location = frame.GetLocation(unit);
                        // FindAll returns a new list for each side, but its items are the same
                        // PointObject instances held in bJoints and dp.Points, so the names
                        // written below are stored on the drawing's points.
                        grouppoints = bJoints.FindAll(delegate (PointObject bj)
                        {
                            return unit.Contains(bj.Point, limitless: true);
                        });
                        PointSortComparer sortComparer = new PointSortComparer();
                        // Left and Top sides are sorted descending, the reverse of the comparer's
                        // default order used for all other sides.
                        if (location == PolygonLocationEnum.Left || location == PolygonLocationEnum.Top)
                            sortComparer.SortOrder = SortOrder.Descending;
                        grouppoints.Sort(sortComparer);

                        // Names on polygon sides are written unconditionally, so a point lying on
                        // two sides keeps the number given on the side visited later.
                        // GetPointNumber skips the point itself when it collects used numbers.
                        for (int k = 0; k < grouppoints.Count; k++)
                        {
                            grouppoints[k].Name = this.GetPointNumber(grouppoints[k]).ToString();
                            DrawPointNumber(grouppoints[k]);
                        }
                    }
                }

                // Pass 2: points on open beam outlines are sorted in default order and numbered
                // only if no polygon side has already named them.
                for (int i = 0; i < outline_beam.Count; i++)
                {
                    LineObject unit = outline_beam[i];
                    grouppoints = bJoints.FindAll(delegate (PointObject bj)
                    {
                        return unit.Contains(bj.Point, limitless: true);
                    });
                    PointSortComparer sortComparer = new PointSortComparer();
                    grouppoints.Sort(sortComparer);

                    for (int k = 0; k < grouppoints.Count; k++)
                    {
                        if (grouppoints[k].Name == string.Empty)
                        {
                            grouppoints[k].Name = this.GetPointNumber(grouppoints[k]).ToString();
                            DrawPointNumber(grouppoints[k]);
                        }
                    }
                }

                // Pass 3: a beam joint lying on no outline is still unnamed here and is numbered
                // in dp.Points order, which is the order bJoints was filled in.
                for (int i = 0; i < bJoints.Count; i++)
                {
                    if (bJoints[i].Name == string.Empty)
                    {
                        bJoints[i].Name = this.GetPointNumber(bJoints[i]).ToString();
                        DrawPointNumber(bJoints[i]);
                    }
                }

                // The same three passes repeat for base joints. Beam numbers are therefore all
                // handed out first, and base points get the numbers the beam points left free.
                for (int i = 0; i < polygon_outline_base.Count; i++)
                {
                    PolygonObject frame = polygon_outline_base[i];
                    for (int j = frame.Side.Length - 1; j >= 0; j--)
                    {
                        LineObject unit = frame.Side[j];
                        PolygonLocationEnum location = frame.GetLocation(unit);
                        grouppoints = fJoints.FindAll(delegate (PointObject fj)
                        {
                            return unit.Contains(fj.Point, limitless: true);
                        });
                        PointSortComparer sortComparer = new PointSortComparer();
                        if (location == PolygonLocationEnum.Left || location == PolygonLocationEnum.Top)
                            sortComparer.SortOrder = SortOrder.Descending;
                        grouppoints.Sort(sortComparer);

                        for (int k = 0; k < grouppoints.Count; k++)
                        {
                            grouppoints[k].Name = this.GetPointNumber(grouppoints[k]).ToString();
                            DrawPointNumber(grouppoints[k]);
                        }
                    }
                }

                for (int i = 0; i < outline_base.Count; i++)
                {
                    LineObject unit = outline_base[i];
                    grouppoints = fJoints.FindAll(delegate (PointObject fj)
                    {
                        return unit.Contains(fj.Point, limitless: true);
                    });

                    PointSortComparer sortComparer = new PointSortComparer();
                    grouppoints.Sort(sortComparer);
                    for (int k = 0; k < grouppoints.Count; k++)
                    {
                        if (grouppoints[k].Name == string.Empty)
                        {
                            grouppoints[k].Name = this.GetPointNumber(grouppoints[k]).ToString();
                            DrawPointNumber(grouppoints[k]);
                        }
                    }
                }

                for (int i = 0; i < fJoints.Count; i++)
                {
                    if (fJoints[i].Name == string.Empty)
                    {
                        fJoints[i].Name = this.GetPointNumber(fJoints[i]).ToString();
                        DrawPointNumber(fJoints[i]);
                    }
                }

                // Other points follow the same beam-then-base, three-pass scheme. With a single
                // type requested, only one of the Joint, Other and Hokyo groups holds any points.
                for (int i = 0; i < polygon_outline_beam.Count; i++)
                {
                    PolygonObject frame = polygon_outline_beam[i];
                    for (int j = frame.Side.Length - 1; j >= 0; j--)
                    {
                        LineObject unit = frame.Side[j];
                        PolygonLocationEnum location = frame.GetLocation(unit);
                        grouppoints = bOthers.FindAll(delegate (PointObject bo)
                        {
                            return unit.Contains(bo.Point, limitless: true);
                        });
                        PointSortComparer sortComparer = new PointSortComparer();
                        if (location == PolygonLocationEnum.Left || location == PolygonLocationEnum.Top)
                            sortComparer.SortOrder = SortOrder.Descending;
                        grouppoints.Sort(sortComparer);
                        for (int k = 0; k < grouppoints.Count; k++)
                        {
                            grouppoints[k].Name = this.GetPointNumber(grouppoints[k]).ToString();
                            DrawPointNumber(grouppoints[k]);
                        }
                    }
                }

                for (int i = 0; i < outline_beam.Count; i++)
                {
                    LineObject unit = outline_beam[i];
                    grouppoints = bOthers.FindAll(delegate (PointObject bo)
                    {
                        return unit.Contains(bo.Point, limitless: true);
                    });
                    PointSortComparer sortComparer = new PointSortComparer();
                    grouppoints.Sort(sortComparer);
                    for (int k = 0; k < grouppoints.Count; k++)
                    {
                        if (grouppoints[k].Name == string.Empty)
                        {
                            grouppoints[k].Name = this.GetPointNumber(grouppoints[k]).ToString();
                            DrawPointNumber(grouppoints[k]);
                        }
                    }
                }

                for (int i = 0; i < bOthers.Count; i++)
                {
                    if (bOthers[i].Name == string.Empty)
                    {
                        bOthers[i].Name = this.GetPointNumber(bOthers[i]).ToString();
                        DrawPointNumber(bOthers[i]);
                    }
                }

                for (int i = 0; i < polygon_outline_base.Count; i++)
                {
                    PolygonObject frame = polygon_outline_base[i];
                    for (int j = frame.Side.Length - 1; j >= 0; j--)
                    {
                        LineObject unit = frame.Side[j];
                        PolygonLocationEnum location = frame.GetLocation(unit);
                        grouppoints = fOthers.FindAll(delegate (PointObject fo)
                        {
                            return unit.Contains(fo.Point, limitless: true);
                        });
                        PointSortComparer sortComparer = new PointSortComparer();
                        if (location == PolygonLocationEnum.Left || location == PolygonLocationEnum.Top)
                            sortComparer.SortOrder = SortOrder.Descending;
                        grouppoints.Sort(sortComparer);
                        for (int k = 0; k < grouppoints.Count; k++)
                        {
                            grouppoints[k].Name = this.GetPointNumber(grouppoints[k]).ToString();
                            DrawPointNumber(grouppoints[k]);
                        }
                    }
                }

                for (int i = 0; i < outline_base.Count; i++)
                {
                    LineObject unit = outline_base[i];
                    grouppoints = fOthers.FindAll(delegate (PointObject fo)
                    {
                        return unit.Contains(fo.Point, limitless: true);
                    });
                    PointSortComparer sortComparer = new PointSortComparer();
                    grouppoints.Sort(sortComparer);
                    for (int k = 0; k < grouppoints.Count; k++)
                    {
                        if (grouppoints[k].Name == string.Empty)
                        {
                            grouppoints[k].Name = this.GetPointNumber(grouppoints[k]).ToString();
                            DrawPointNumber(grouppoints[k]);
                        }
                    }
                }

                for (int i = 0; i < fOthers.Count; i++)
                {
                    if (fOthers[i].Name == string.Empty)
                    {
                        fOthers[i].Name = this.GetPointNumber(fOthers[i]).ToString();
                        DrawPointNumber(fOthers[i]);
                    }
                }

                // Hokyo points come last with the same scheme, beam outlines first and then base
                // outlines.
                for (int i = 0; i < polygon_outline_beam.Count; i++)
                {
                    PolygonObject frame = polygon_outline_beam[i];
                    for (int j = frame.Side.Length - 1; j >= 0; j--)
                    {
                        LineObject unit = frame.Side[j];
                        PolygonLocationEnum location = frame.GetLocation(unit);
                        grouppoints = bHokyos.FindAll(delegate (PointObject bh)
                        {
                            return unit.Contains(bh.Point, limitless: true);
                        });
                        PointSortComparer sortComparer = new PointSortComparer();
                        if (location == PolygonLocationEnum.Left || location == PolygonLocationEnum.Top)
                            sortComparer.SortOrder = SortOrder.Descending;
                        grouppoints.Sort(sortComparer);
                        for (int k = 0; k < grouppoints.Count; k++)
                        {
                            grouppoints[k].Name = this.GetPointNumber(grouppoints[k]).ToString();
                            DrawPointNumber(grouppoints[k]);
                        }
                    }
                }

                for (int i = 0; i < outline_beam.Count; i++)
                {
                    LineObject unit = outline_beam[i];
                    grouppoints = bHokyos.FindAll(delegate (PointObject bh)
                    {
                        return unit.Contains(bh.Point, limitless: true);
                    });
                    PointSortComparer sortComparer = new PointSortComparer();
                    grouppoints.Sort(sortComparer);
                    for (int k = 0; k < grouppoints.Count; k++)
                    {
                        if (grouppoints[k].Name == string.Empty)
                        {
                            grouppoints[k].Name = this.GetPointNumber(grouppoints[k]).ToString();
                            DrawPointNumber(grouppoints[k]);
                        }
                    }
                }

                for (int i = 0; i < bHokyos.Count; i++)
                {
                    if (bHokyos[i].Name == string.Empty)
                    {
                        bHokyos[i].Name = this.GetPointNumber(bHokyos[i]).ToString();
                        DrawPointNumber(bHokyos[i]);
                    }
                }

                for (int i = 0; i < polygon_outline_base.Count; i++)
                {
                    PolygonObject frame = polygon_outline_base[i];
                    for (int j = frame.Side.Length - 1; j >= 0; j--)
                    {
                        LineObject unit = frame.Side[j];
                        PolygonLocationEnum location = frame.GetLocation(unit);
                        grouppoints = fHokyos.FindAll(delegate (PointObject fh)
                        {
                            return unit.Contains(fh.Point, limitless: true);
                        });
                        PointSortComparer sortComparer = new PointSortComparer();
                        if (location == PolygonLocationEnum.Left || location == PolygonLocationEnum.Top)
                            sortComparer.SortOrder = SortOrder.Descending;
                        grouppoints.Sort(sortComparer);
                        for (int k = 0; k < grouppoints.Count; k++)
                        {
                            grouppoints[k].Name = this.GetPointNumber(grouppoints[k]).ToString();
                            DrawPointNumber(grouppoints[k]);
                        }
                    }
                }

                for (int i = 0; i < outline_base.Count; i++)
                {
                    LineObject unit = outline_base[i];
                    grouppoints = fHokyos.FindAll(delegate (PointObject fh)
                    {
                        return unit.Contains(fh.Point, limitless: true);
                    });
                    PointSortComparer sortComparer = new PointSortComparer();
                    grouppoints.Sort(sortComparer);
                    for (int k = 0; k < grouppoints.Count; k++)
                    {
                        if (grouppoints[k].Name == string.Empty)
                        {
                            grouppoints[k].Name = this.GetPointNumber(grouppoints[k]).ToString();
                            DrawPointNumber(grouppoints[k]);
                        }
                    }
                }
                for (int i = 0; i < fHokyos.Count; i++)
                {
                    if (fHokyos[i].Name == string.Empty)
                    {
                        fHokyos[i].Name = this.GetPointNumber(fHokyos[i]).ToString();
                        DrawPointNumber(fHokyos[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Callers receive an ApplicationException that carries the original message but
                // has no inner exception.
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                // Clearing the locals does not touch the points, whose new names stay in dp.
                bJoints = null;
                bHokyos = null;
                bOthers = null;
                fJoints = null;
                fHokyos = null;
                fOthers = null;
                polygon_outline_beam = null;
                polygon_outline_base = null;
                outline_beam = null;
                outline_base = null;
                grouppoints = null;
            }
        }

        /// <summary>
        /// 참조할 도면의 지정한 포인트에 대해 번호를 산출한다.
        /// </summary>
        /// <param name="point">포인트</param>
        /// <returns>산출된 번호</returns>
        public int GetPointNumber(PointObject point)
        {
            // Scans every point on the six numbered layers except the one being numbered. A point
            // with a numeric name either supplies the answer directly, when IsSameParts matches
            // it, or marks its number as taken.
            try
            {
                // nMaxNo starts at 1, so when no point has a numeric name the gap search below
                // tries 1 and returns it.
                int nMaxNo = 1;
                List<int> list = new List<int>();

                for (int i = 0; i < this.dp.Points.Count; i++)
                {
                    PointObject item = this.dp.Points[i];
                    // The Equals test keeps the point's own current name from counting as taken or
                    // as a match. Names are tested with Information.IsNumeric before
                    // Convert.ToInt32 turns them into numbers.
                    if ((item.Layer == LayerEnum.BeamJoint.ToString() || item.Layer == LayerEnum.BaseJoint.ToString() || item.Layer == LayerEnum.BeamHokyo.ToString() || item.Layer == LayerEnum.BaseHokyo.ToString() || item.Layer == LayerEnum.BeamOther.ToString() || item.Layer == LayerEnum.BaseOther.ToString()) && !item.Equals(point) && Information.IsNumeric((object)item.Name))
                    {
                        int tempNo = Convert.ToInt32(item.Name);
                        // The first matching point in dp.Points order wins, even if later matching
                        // points carry other numbers.
                        if (IsSameParts(point, item))
                        {
                            return tempNo;
                        }
                        list.Add(tempNo);
                        if (tempNo > nMaxNo)
                        {
                            nMaxNo = tempNo;
                        }
                    }
                }
                // Returns the lowest positive number not taken. With names 1, 2 and 4 it returns
                // 3; with 1, 2 and 3 it finds no gap and returns 4; with only 5 it returns 1.
                for (int j = 1; j <= nMaxNo; j++)
                {
                    if (!list.Contains(j))
                    {
                        return j;
                    }
                }
                return nMaxNo + 1;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// 배근 단위를 좌측에서 우측으로 교차점을 피하여 배근한다.
        /// </summary>
        /// <param name="unit">배근 단위</param>
        /// <param name="maxLength">최대 길이</param>
        /// <param name="minLength">최소 길이</param>
        /// <param name="clearance">모듈 공차</param>
        /// <param name="halfModule">모듈 공차 절반</param>
        private bool AssignLeftToRightByCrossPoint(LineObject unit, float maxLength, float minLength, float clearance, float halfModule)
        {
            // Collects every piece added on the long path, so the pieces can be taken back out of
            // dp if the cut-point search gives up.
            List<LineObject> dividedunits = new List<LineObject>();
            try
            {
                // GetNearestCrossUnit looks for crossings near a proposed cut end only among lines
                // on these three layers.
                string[] targetLayer = new string[] { LayerEnum.BeamType.ToString(), LayerEnum.BaseType.ToString(), LayerEnum.IntegratedType.ToString() };
                string[] blockLayer = new string[] { LayerEnum.VentHole.ToString() };
                PointF start = unit.Left;
                PointF end = unit.Right;
                // A unit no longer than maxLength goes to the else branch and is added whole.
                if (unit.GetLength() > maxLength)
                {
                    int tryCount = 0;
                    // The first end comes from shortening the unit by its excess over maxLength.
                    // For a 25000 unit and maxLength 10000 the amount is -15000, and tempLength is
                    // the distance from Left to the resulting point.
                    end = unit.GetExtendedPoint(false, maxLength - unit.GetLength());
                    float tempLength = DrawingPanel.GetDistanceFromPtoP(start, end);
                    // The loop ends when pullbacks have shrunk the current piece below minLength,
                    // or after 30 iterations. Iterations that add a piece count toward the 30 as
                    // well.
                    while (tempLength >= minLength)
                    {
                        tryCount++;
                        if (tryCount > 30) { break; }
                        bool calculate = false;
                        // calculate becomes true when the nearest crossing line in either
                        // direction, "+" checked first, meets the unit closer than clearance to
                        // the proposed end.
                        LineObject nearPlus = this.GetNearestCrossUnit(unit, targetLayer, end, "+", "Left");
                        if (nearPlus != null)
                        {
                            PointF crosspoint = unit.GetCrossPoint(nearPlus);
                            float distance = DrawingPanel.GetDistanceFromPtoP(end, crosspoint);
                            if (distance < clearance) calculate = true;
                        }
                        if (!calculate)
                        {
                            LineObject nearMinus = this.GetNearestCrossUnit(unit, targetLayer, end, "-", "Left");
                            if (nearMinus != null)
                            {
                                PointF crosspoint = unit.GetCrossPoint(nearMinus);
                                float distance = DrawingPanel.GetDistanceFromPtoP(end, crosspoint);
                                if (distance < clearance) calculate = true;
                            }
                        }
                        // A crowded end is pulled back toward start by halfModule, and the next
                        // iteration checks the new end again, so one cut may step back several
                        // times.
                        if (calculate)
                        {
                            LineObject tempLine = new LineObject(start, end);
                            end = tempLine.GetExtendedPoint(false, -halfModule);
                        }
                        else
                        {
                            // If the rest after this end would be shorter than minLength, the end
                            // moves to minLength before Right. The move is made only when no "-"
                            // crossing lies within clearance of that point; otherwise the end
                            // stays, and the next step finishes at Right with the short remainder.
                            float dist = DrawingPanel.GetDistanceFromPtoP(end, unit.Right);
                            if (dist < minLength)
                            {
                                PointF tmpEnd = unit.GetExtendedPoint(false, -minLength);
                                LineObject nearMinus = this.GetNearestCrossUnit(unit, targetLayer, tmpEnd, "-", "Left");
                                if (nearMinus != null)
                                {
                                    PointF crosspoint = unit.GetCrossPoint(nearMinus);
                                    float distance = DrawingPanel.GetDistanceFromPtoP(tmpEnd, crosspoint);
                                    if (distance >= clearance)
                                    {
                                        end = tmpEnd;
                                    }
                                }
                                else
                                {
                                    end = tmpEnd;
                                }
                            }
                            // AddDividedUnit receives the two points in the unit's own
                            // Start-to-End direction, so every piece keeps the original
                            // orientation even though cutting proceeds from Left.
                            if (unit.Start.Equals(unit.Left)) dividedunits.Add(this.AddDividedUnit(start, end, unit));
                            else dividedunits.Add(this.AddDividedUnit(end, start, unit));
                            // The next end is placed maxLength past the new start along the rest
                            // of the unit. When it reaches or passes Right, compared on X, or on Y
                            // against Top for vertical units, the rest becomes the final piece and
                            // the method succeeds.
                            start = end;
                            LineObject restLine = new LineObject(start, unit.Right);
                            end = restLine.GetExtendedPoint(false, maxLength - restLine.GetLength());
                            bool isLast = (end.X >= unit.Right.X);
                            if (unit.IsVertical) isLast = (end.Y >= unit.Top.Y);
                            if (isLast)
                            {
                                end = unit.Right;
                                if (unit.Start.Equals(unit.Left)) dividedunits.Add(this.AddDividedUnit(start, end, unit));
                                else dividedunits.Add(this.AddDividedUnit(end, start, unit));
                                return true;
                            }
                        }

                        // After pullbacks this length is below maxLength; after a new piece has
                        // been cut it is back to maxLength.
                        tempLength = DrawingPanel.GetDistanceFromPtoP(start, end);
                    }
                }
                else
                {
                    // The whole unit is added as a single piece and is not tracked in
                    // dividedunits, because this path never rolls back.
                    if (unit.Start.Equals(unit.Left)) this.AddDividedUnit(start, end, unit);
                    else this.AddDividedUnit(end, start, unit);
                    return true;
                }

                // Reached only when the loop gave up: each piece this call added is passed to
                // EraseUnitCode and removed from dp.Lines, and the unit is then cut again by the
                // maximum-length method, whose result is returned.
                for (int i = 0; i < dividedunits.Count; i++)
                {
                    this.EraseUnitCode(dividedunits[i]);
                    this.dp.Lines.Remove(dividedunits[i]);
                }
                return this.AssignLeftToRightByMaximum(unit, maxLength, minLength, clearance, halfModule);
            }
            catch (Exception ex)
            {
                // The method name is appended to the message so the rethrown error shows which
                // splitting step failed.
                throw new ApplicationException(ex.Message + "(" + this.Name + ".AssignLeftToRightByCrossPoint)");
            }
            finally
            {
                dividedunits = null;
            }
        }

        /// <summary>
        /// 배근 단위를 우측에서 좌측으로 교차점을 피하여 배근한다.
        /// </summary>
        /// <param name="unit">배근 단위</param>
        /// <param name="maxLength">최대 길이</param>
        /// <param name="minLength">최소 길이</param>
        /// <param name="clearance">모듈 공차</param>
        /// <param name="halfModule">모듈 공차 절반</param>
        private bool AssignRightToLeftByCrossPoint(LineObject unit, float maxLength, float minLength, float clearance, float halfModule)
        {
            // Mirror of AssignLeftToRightByCrossPoint: cutting starts at Right and moves toward
            // Left, GetExtendedPoint is called with true, crossings are searched with "Right", and
            // orientation is kept by testing Start against Right.
            List<LineObject> dividedunits = new List<LineObject>();
            try
            {
                string[] targetLayer = new string[] { LayerEnum.BeamType.ToString(), LayerEnum.BaseType.ToString(), LayerEnum.IntegratedType.ToString() };
                PointF start = unit.Right;
                PointF end = unit.Left;
                if (unit.GetLength() > maxLength)
                {
                    int tryCount = 0;
                    end = unit.GetExtendedPoint(true, maxLength - unit.GetLength());
                    float tempLength = DrawingPanel.GetDistanceFromPtoP(start, end);
                    // Same exit rules as the left-to-right version: a piece shorter than minLength
                    // after pullbacks, or more than 30 iterations, sends control to the rollback
                    // below.
                    while (tempLength >= minLength)
                    {
                        tryCount++;
                        if (tryCount > 30) { break; }
                        bool calculate = false;
                        LineObject nearPlus = this.GetNearestCrossUnit(unit, targetLayer, end, "+", "Right");
                        if (nearPlus != null)
                        {
                            PointF crosspoint = unit.GetCrossPoint(nearPlus);
                            float distance = DrawingPanel.GetDistanceFromPtoP(end, crosspoint);
                            if (distance < clearance) calculate = true;
                        }
                        if (!calculate)
                        {
                            LineObject nearMinus = this.GetNearestCrossUnit(unit, targetLayer, end, "-", "Right");
                            if (nearMinus != null)
                            {
                                PointF crosspoint = unit.GetCrossPoint(nearMinus);
                                float distance = DrawingPanel.GetDistanceFromPtoP(end, crosspoint);
                                if (distance < clearance) calculate = true;
                            }
                        }
                        if (calculate)
                        {
                            LineObject tempLine = new LineObject(start, end);
                            end = tempLine.GetExtendedPoint(true, -halfModule);
                        }
                        else
                        {
                            // Here the minLength guard measures the remainder toward Left, and the
                            // adjusted end sits minLength before Left.
                            float dist = DrawingPanel.GetDistanceFromPtoP(end, unit.Left);
                            if (dist < minLength)
                            {
                                PointF tmpEnd = unit.GetExtendedPoint(true, -minLength);
                                LineObject nearMinus = this.GetNearestCrossUnit(unit, targetLayer, tmpEnd, "-", "Right");
                                if (nearMinus != null)
                                {
                                    PointF crosspoint = unit.GetCrossPoint(nearMinus);
                                    float distance = DrawingPanel.GetDistanceFromPtoP(tmpEnd, crosspoint);
                                    if (distance >= clearance)
                                    {
                                        end = tmpEnd;
                                    }
                                }
                                else
                                {
                                    end = tmpEnd;
                                }
                            }
                            if (unit.Start.Equals(unit.Right)) dividedunits.Add(this.AddDividedUnit(start, end, unit));
                            else dividedunits.Add(this.AddDividedUnit(end, start, unit));
                            start = end;
                            LineObject restLine = new LineObject(start, unit.Left);
                            end = restLine.GetExtendedPoint(true, maxLength - restLine.GetLength());
                            // The last piece is detected when the next end reaches or passes Left
                            // on X, or Bottom on Y for vertical units, and that piece then ends
                            // exactly at Left.
                            bool isLast = (end.X <= unit.Left.X);
                            if (unit.IsVertical) isLast = (end.Y <= unit.Bottom.Y);
                            if (isLast)
                            {
                                end = unit.Left;
                                if (unit.Start.Equals(unit.Right)) dividedunits.Add(this.AddDividedUnit(start, end, unit));
                                else dividedunits.Add(this.AddDividedUnit(end, start, unit));
                                return true;
                            }
                        }

                        tempLength = DrawingPanel.GetDistanceFromPtoP(start, end);
                    }
                }
                else
                {
                    if (unit.Start.Equals(unit.Right)) this.AddDividedUnit(start, end, unit);
                    else this.AddDividedUnit(end, start, unit);
                    return true;
                }

                // Rollback mirrors the left-to-right version, with AssignRightToLeftByMaximum as
                // the fallback.
                for (int i = 0; i < dividedunits.Count; i++)
                {
                    this.EraseUnitCode(dividedunits[i]);
                    this.dp.Lines.Remove(dividedunits[i]);
                }
                return this.AssignRightToLeftByMaximum(unit, maxLength, minLength, clearance, halfModule);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + this.Name + ".AssignRightToLeftByCrossPoint)");
            }
            finally
            {
                dividedunits = null;
            }
        }

        /// <summary>
        /// 배근 단위를 좌측에서 우측으로 균등분할 배근한다.
        /// </summary>
        /// <param name="unit">배근 단위</param>
        /// <param name="maxLength">최대 길이</param>
        /// <param name="minLength">최소 길이</param>
        /// <param name="clearance">모듈 공차</param>
        /// <param name="halfModule">모듈 공차 절반</param>
        private bool AssignLeftToRightByEven(LineObject unit, float maxLength, float minLength, float clearance, float halfModule)
        {
            List<LineObject> dividedunits = new List<LineObject>();
            try
            {
                string[] targetLayer = new string[] { LayerEnum.BeamType.ToString(), LayerEnum.BaseType.ToString(), LayerEnum.IntegratedType.ToString() };
                PointF start = unit.Left;
                PointF end = unit.Right;
                // Splits a long unit into equal pieces, so no piece is near minLength unless
                // maxLength itself is.
                float tempLength = unit.GetLength();
                if (tempLength > maxLength)
                {
                    // The piece count is the ceiling of length over maxLength. 25000 with
                    // maxLength 10000 gives 2, plus 1 for the remainder, so 3 pieces of about
                    // 8333.33; 20000 gives exactly 2 pieces of 10000. Since length exceeds
                    // maxLength here, the count is at least 2.
                    int gongganCount = (int)(tempLength / maxLength);
                    if (tempLength % maxLength != 0) gongganCount += 1;
                    float interval = tempLength / gongganCount;

                    for (int i = 0; i < gongganCount; i++)
                    {
                        // Intermediate ends sit at whole multiples of interval from Left. The last
                        // end is set to Right itself, so rounding in interval never leaves the
                        // final piece short of the unit's end.
                        if (i < gongganCount - 1)
                            end = unit.GetExtendedPoint(false, ((i + 1) * interval) - tempLength);
                        else
                            end = unit.Right;
                        if (unit.Start.Equals(unit.Left)) dividedunits.Add(this.AddDividedUnit(start, end, unit));
                        else dividedunits.Add(this.AddDividedUnit(end, start, unit));
                        start = end;
                    }
                    // Returns true on both branches; only an exception ends this method otherwise.
                    return true;
                }
                else
                {
                    if (unit.Start.Equals(unit.Left)) this.AddDividedUnit(start, end, unit);
                    else this.AddDividedUnit(end, start, unit);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + this.Name + ".AssignLeftToRightByEven)");
            }
            finally
            {
                dividedunits = null;
            }
        }

        /// <summary>
        /// 배근 단위를 우측에서 좌측으로 균등분할 배근한다.
        /// </summary>
        /// <param name="unit">배근 단위</param>
        /// <param name="maxLength">최대 길이</param>
        /// <param name="minLength">최소 길이</param>
        /// <param name="clearance">모듈 공차</param>
        /// <param name="halfModule">모듈 공차 절반</param>
        private bool AssignRightToLeftByEven(LineObject unit, float maxLength, float minLength, float clearance, float halfModule)
        {
            List<LineObject> dividedunits = new List<LineObject>();
            try
            {
                string[] targetLayer = new string[] { LayerEnum.BeamType.ToString(), LayerEnum.BaseType.ToString(), LayerEnum.IntegratedType.ToString() };
                // Mirror of the left-to-right even split, measured from Right. The same 25000 unit
                // with maxLength 10000 yields three pieces, the first ending about 8333.33 from
                // Right.
                PointF start = unit.Right;
                PointF end = unit.Left;
                float tempLength = unit.GetLength();
                // Pieces are added in the unit's Start-to-End direction, tested against Right, the
                // same as in the other right-to-left methods.
                if (tempLength > maxLength)
                {
                    int gongganCount = (int)(tempLength / maxLength);
                    if (tempLength % maxLength != 0) gongganCount += 1;
                    float interval = tempLength / gongganCount;

                    for (int i = 0; i < gongganCount; i++)
                    {
                        if (i < gongganCount - 1)
                            end = unit.GetExtendedPoint(true, ((i + 1) * interval) - tempLength);
                        else
                            end = unit.Left;
                        if (unit.Start.Equals(unit.Right)) this.AddDividedUnit(start, end, unit);
                        else this.AddDividedUnit(end, start, unit);
                        start = end;
                    }
                    return true;
                }
                else
                {
                    if (unit.Start.Equals(unit.Right)) this.AddDividedUnit(start, end, unit);
                    else this.AddDividedUnit(end, start, unit);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + this.Name + ".AssignRightToLeftByEven)");
            }
            finally
            {
                dividedunits = null;
            }
        }

        /// <summary>
        /// 배근 단위를 좌측에서 우측으로 최대길이 배근한다.
        /// </summary>
        /// <param name="unit">배근 단위</param>
        /// <param name="maxLength">최대 길이</param>
        /// <param name="minLength">최소 길이</param>
        /// <param name="clearance">모듈 공차</param>
        /// <param name="halfModule">모듈 공차 절반</param>
        private bool AssignLeftToRightByMaximum(LineObject unit, float maxLength, float minLength, float clearance, float halfModule)
        {
            try
            {
                string[] targetLayer = new string[] { LayerEnum.BeamType.ToString(), LayerEnum.BaseType.ToString(), LayerEnum.IntegratedType.ToString() };
                PointF start = unit.Left;
                PointF end = unit.Right;

                // Greedy split: each piece is maxLength long, except where the remainder after a
                // cut would drop below minLength.
                if (unit.GetLength() > maxLength)
                {
                    end = unit.GetExtendedPoint(false, maxLength - unit.GetLength());
                    float tempLength = DrawingPanel.GetDistanceFromPtoP(start, end);
                    // Every end is placed maxLength past its start, so tempLength stays at
                    // maxLength and the loop runs until the last piece is added. If maxLength is
                    // below minLength, the loop never runs, nothing is added and the method
                    // returns false.
                    while (tempLength >= minLength)
                    {
                        // The end reaches or passes Right, on X or on Y against Top for vertical
                        // units, once the rest fits within maxLength; that rest becomes the final
                        // piece.
                        bool isLast = (end.X >= unit.Right.X);
                        if (unit.IsVertical) isLast = (end.Y >= unit.Top.Y);
                        if (isLast)
                        {
                            end = unit.Right;
                            if (unit.Start.Equals(unit.Left)) this.AddDividedUnit(start, end, unit);
                            else this.AddDividedUnit(end, start, unit);
                            return true;
                        }

                        float tempDist = DrawingPanel.GetDistanceFromPtoP(end, unit.Right);
                        // Trace with unit 22000, maxLength 10000, minLength 3000 and halfModule
                        // 450: ends fall at 10000, then 20000, which leaves 2000 < 3000. The end
                        // moves to 19000, then back by 19000 % 450 = 100 to 18900, a multiple of
                        // 450 from Left, and the rest of 3100 becomes the last piece.
                        if (tempDist < minLength)
                        {
                            PointF tempEnd = unit.GetExtendedPoint(false, -(minLength));
                            LineObject temp = new LineObject(unit.Left, tempEnd);
                            float dist = temp.GetLength();
                            if (dist % halfModule != 0) tempEnd = unit.GetExtendedPoint(false, -(minLength) - (dist % halfModule));
                            end = tempEnd;
                        }
                        // As in the other Assign methods, pieces are passed in the unit's
                        // Start-to-End direction.
                        if (unit.Start.Equals(unit.Left)) this.AddDividedUnit(start, end, unit);
                        else this.AddDividedUnit(end, start, unit);
                        start = end;
                        LineObject restLine = new LineObject(start, unit.Right);
                        end = restLine.GetExtendedPoint(false, maxLength - restLine.GetLength());
                        tempLength = DrawingPanel.GetDistanceFromPtoP(start, end);
                    }
                }
                else
                {
                    if (unit.Start.Equals(unit.Left)) this.AddDividedUnit(start, end, unit);
                    else this.AddDividedUnit(end, start, unit);
                    return true;
                }

                // Reached only when the loop exits before the final piece is added.
                return false;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + this.Name + ".AssignLeftToRightByMaximum)");
            }
        }

        /// <summary>
        /// 배근 단위를 우측에서 좌측으로 최대길이 배근한다.
        /// </summary>
        /// <param name="unit">배근 단위</param>
        /// <param name="maxLength">최대 길이</param>
        /// <param name="minLength">최소 길이</param>
        /// <param name="clearance">모듈 공차</param>
        /// <param name="halfModule">모듈 공차 절반</param>
        private bool AssignRightToLeftByMaximum(LineObject unit, float maxLength, float minLength, float clearance, float halfModule)
        {
            try
            {
                string[] targetLayer = new string[] { LayerEnum.BeamType.ToString(), LayerEnum.BaseType.ToString(), LayerEnum.IntegratedType.ToString() };
                // Mirror of AssignLeftToRightByMaximum working from Right toward Left. The
                // halfModule rounding is measured from Right, so a shortened end lies a whole
                // multiple of halfModule from Right.
                PointF start = unit.Right;
                PointF end = unit.Left;
                if (unit.GetLength() > maxLength)
                {
                    end = unit.GetExtendedPoint(true, maxLength - unit.GetLength());
                    float tempLength = DrawingPanel.GetDistanceFromPtoP(start, end);
                    while (tempLength >= minLength)
                    {
                        // The last piece is detected when the next end reaches or passes Left on
                        // X, or Bottom on Y for vertical units, and then snaps to Left.
                        bool isLast = (end.X <= unit.Left.X);
                        if (unit.IsVertical) isLast = (end.Y <= unit.Bottom.Y);
                        if (isLast)
                        {
                            end = unit.Left;
                            if (unit.Start.Equals(unit.Right)) this.AddDividedUnit(start, end, unit);
                            else this.AddDividedUnit(end, start, unit);
                            return true;
                        }

                        float tempDist = DrawingPanel.GetDistanceFromPtoP(end, unit.Left);
                        // Same minLength guard as the left-to-right version, measured toward Left.
                        if (tempDist < minLength)
                        {
                            PointF tempEnd = unit.GetExtendedPoint(true, -(minLength));
                            LineObject temp = new LineObject(unit.Right, tempEnd);
                            float dist = temp.GetLength();
                            if (dist % halfModule != 0) tempEnd = unit.GetExtendedPoint(true, -(minLength) - (dist % halfModule));
                            end = tempEnd;
                        }
                        if (unit.Start.Equals(unit.Right)) this.AddDividedUnit(start, end, unit);
                        else this.AddDividedUnit(end, start, unit);
                        start = end;
                        LineObject restLine = new LineObject(start, unit.Left);
                        end = restLine.GetExtendedPoint(true, maxLength - restLine.GetLength());
                        tempLength = DrawingPanel.GetDistanceFromPtoP(start, end);
                    }
                }
                else
                {
                    if (unit.Start.Equals(unit.Right)) this.AddDividedUnit(start, end, unit);
                    else this.AddDividedUnit(end, start, unit);
                    return true;
                }

                // Returns false only when the loop ends without reaching Left, for example when
                // maxLength is below minLength.
                return false;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + this.Name + ".AssignRightToLeftByMaximum)");
            }
        }
    }
}
