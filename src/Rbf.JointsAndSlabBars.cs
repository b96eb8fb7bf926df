/*
 * Extends Rbf with tests on drawing geometry, builders for slab bar text, and the collection of
 * joined chains. The junction tests take an end point of a line and classify what meets there.
 * They search the panel's lines on the given layers for other lines that end at, or cross, that
 * exact point, and they return false for any point that is not an end of the line. The slab bar
 * builders share one convention: a left, middle and right name, a value nofMax that sets how many
 * middle pieces are written, and a diameter longer than three characters that adds a second group
 * of names and splits bar counts between the groups. GetSlabBarCutLength reads lengths through
 * GetSlabBarLength, and GetFixedSlabBar rounds a bar's total length up to a stock step.
 * CollectBlocks recursively gathers lines and arcs joined end to end on one layer; the remaining
 * methods compare two units' main bar levels, read outline location and look up stock lengths in
 * the base info XML file.
 */
namespace RebarFactory
{
    using System;
    using System.Drawing;
    using System.Collections;
    using SYRALIO;

    //========================================================================

    public partial class Rbf
    {
        /// <summary>
        /// Reports true when the given end of unit butts against another line. The point must not
        /// be a corner, and the opposite-end search must find no line at that end:
        /// SearchIndexByRight for a left end, SearchIndexByLeft for a right end, and the Top/Bottom
        /// pair for a vertical unit. Some line of the other direction on those layers must also
        /// contain the point.
        /// </summary>
        public bool IsTCrossPoint(DrawingPanel dp, LineObject unit, PointF point, string[] layer)
        {
            // Corners are ruled out first, so a point that IsCornerPoint accepts is never a T
            // point, even if a perpendicular line also contains it.
            if (IsCornerPoint(dp, unit, point, layer))
                return false;

            // Any unit that is not horizontal takes the else branch, which uses Bottom and Top as
            // its two ends.
            if (unit.IsHorizontal)
            {
                // PointF.Equals compares X and Y exactly, so the point must match the end
                // coordinates with no tolerance; a point on neither end falls through to false.
                if (point.Equals(unit.Left))
                {
                    // -1 means SearchIndexByRight found no line on these layers at this point;
                    // only then is the end tested against crossing lines.
                    if (dp.Lines.SearchIndexByRight(layer, point) == -1)
                    {
                        // Each line is checked once per listed layer; the first line that matches
                        // a layer, is not horizontal and contains the point ends the search with
                        // true.
                        for (int i = 0; i < dp.Lines.Count; i++)
                        {
                            for (int j = 0; j < layer.Length; j++)
                            {
                                if (dp.Lines[i].Layer == layer[j]
                                    && dp.Lines[i].IsHorizontal == false)
                                {
                                    LineObject crossLine = dp.Lines[i];
                                    if (crossLine.Contains(point, false))
                                        return true;
                                }
                            }
                        }
                    }
                }
                else if (point.Equals(unit.Right))
                {
                    // Mirror of the left-end case: the right end is paired with SearchIndexByLeft,
                    // and the crossing candidates are again the non-horizontal lines.
                    if (dp.Lines.SearchIndexByLeft(layer, point) == -1)
                    {
                        for (int i = 0; i < dp.Lines.Count; i++)
                        {
                            for (int j = 0; j < layer.Length; j++)
                            {
                                if (dp.Lines[i].Layer == layer[j]
                                    && dp.Lines[i].IsHorizontal == false)
                                {
                                    LineObject crossLine = dp.Lines[i];
                                    if (crossLine.Contains(point, false))
                                        return true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // For a vertical unit the roles swap: the bottom end is paired with the Top
                // search, the top end with the Bottom search, and the crossing candidates are
                // horizontal lines.
                if (point.Equals(unit.Bottom))
                {
                    if (dp.Lines.SearchIndexByTop(layer, point) == -1)
                    {
                        for (int i = 0; i < dp.Lines.Count; i++)
                        {
                            for (int j = 0; j < layer.Length; j++)
                            {
                                if (dp.Lines[i].Layer == layer[j]
                                    && dp.Lines[i].IsHorizontal == true)
                                {
                                    LineObject crossLine = dp.Lines[i];
                                    if (crossLine.Contains(point, false))
                                        return true;
                                }
                            }
                        }
                    }
                }
                else if (point.Equals(unit.Top))
                {
                    if (dp.Lines.SearchIndexByBottom(layer, point) == -1)
                    {
                        for (int i = 0; i < dp.Lines.Count; i++)
                        {
                            for (int j = 0; j < layer.Length; j++)
                            {
                                if (dp.Lines[i].Layer == layer[j]
                                    && dp.Lines[i].IsHorizontal == true)
                                {
                                    LineObject crossLine = dp.Lines[i];
                                    if (crossLine.Contains(point, false))
                                        return true;
                                }
                            }
                        }
                    }
                }
            }
            // Reached when the point is not an end of unit, when the opposite-end search found a
            // line, or when no perpendicular line contains the point.
            return false;
        }

        /// <summary>
        /// Reports true when exactly two of the three other arms around an end of unit are present,
        /// so that counting unit three lines meet there. For a horizontal left end the arms are the
        /// lines found by SearchIndexByRight, SearchIndexByBottom and SearchIndexByTop; the other
        /// ends use the matching three searches. Unlike IsTCrossPoint, corners are not excluded
        /// beforehand.
        /// </summary>
        public bool Is3JPoint(DrawingPanel dp, LineObject unit, PointF point, string[] layer)
        {
            if (unit.IsHorizontal)
            {
                if (point.Equals(unit.Left))
                {
                    int ri = dp.Lines.SearchIndexByRight(layer, point);
                    int bi = dp.Lines.SearchIndexByBottom(layer, point);
                    int ti = dp.Lines.SearchIndexByTop(layer, point);

                    // Each clause lists one arm missing and two present. Example: ri = -1, bi = 4,
                    // ti = 7 gives true; three arms found, or only one, gives false.
                    if (ri != -1 && bi == -1 && ti != -1
                        || ri != -1 && bi != -1 && ti == -1
                        || ri == -1 && bi != -1 && ti != -1)
                        return true;
                }
                else if (point.Equals(unit.Right))
                {
                    // At the right end, the arm on the far side of the point is the one
                    // SearchIndexByLeft finds, in place of SearchIndexByRight.
                    int li = dp.Lines.SearchIndexByLeft(layer, point);
                    int bi = dp.Lines.SearchIndexByBottom(layer, point);
                    int ti = dp.Lines.SearchIndexByTop(layer, point);

                    if (li != -1 && bi == -1 && ti != -1
                        || li != -1 && bi != -1 && ti == -1
                        || li == -1 && bi != -1 && ti != -1)
                        return true;
                }
            }
            else
            {
                if (point.Equals(unit.Bottom))
                {
                    int ti = dp.Lines.SearchIndexByTop(layer, point);
                    int ri = dp.Lines.SearchIndexByRight(layer, point);
                    int li = dp.Lines.SearchIndexByLeft(layer, point);

                    // Same two-of-three rule, with the Top search standing for the arm beyond the
                    // bottom end of the vertical unit.
                    if (ti == -1 && ri != -1 && li != -1
                        || ti != -1 && ri == -1 && li != -1
                        || ti != -1 && ri != -1 && li == -1)
                        return true;
                }
                else if (point.Equals(unit.Top))
                {
                    int bi = dp.Lines.SearchIndexByBottom(layer, point);
                    int ri = dp.Lines.SearchIndexByRight(layer, point);
                    int li = dp.Lines.SearchIndexByLeft(layer, point);

                    if (bi == -1 && ri != -1 && li != -1
                        || bi != -1 && ri == -1 && li != -1
                        || bi != -1 && ri != -1 && li == -1)
                        return true;
                }
            }
            // A point that is not an end of unit, or that has zero, one or three other arms, ends
            // here.
            return false;
        }

        /// <summary>
        /// Reports true only when all three other arms at an end of unit are found, so four lines
        /// meet there counting unit. It runs the same three searches per end as Is3JPoint, so for
        /// the same arguments the two methods never both return true.
        /// </summary>
        public bool IsCrossPoint(DrawingPanel dp, LineObject unit, PointF point, string[] layer)
        {
            if (unit.IsHorizontal)
            {
                if (point.Equals(unit.Left))
                {
                    int ri = dp.Lines.SearchIndexByRight(layer, point);
                    int bi = dp.Lines.SearchIndexByBottom(layer, point);
                    int ti = dp.Lines.SearchIndexByTop(layer, point);

                    // Any -1 among the three results means at least one arm is missing.
                    if (ri != -1 && bi != -1 && ti != -1)
                        return true;
                }
                else if (point.Equals(unit.Right))
                {
                    int li = dp.Lines.SearchIndexByLeft(layer, point);
                    int bi = dp.Lines.SearchIndexByBottom(layer, point);
                    int ti = dp.Lines.SearchIndexByTop(layer, point);

                    if (li != -1 && bi != -1 && ti != -1)
                        return true;
                }
            }
            else
            {
                if (point.Equals(unit.Bottom))
                {
                    int ri = dp.Lines.SearchIndexByRight(layer, point);
                    int li = dp.Lines.SearchIndexByLeft(layer, point);
                    int ti = dp.Lines.SearchIndexByTop(layer, point);

                    if (ri != -1 && li != -1 && ti != -1)
                        return true;
                }
                else if (point.Equals(unit.Top))
                {
                    int ri = dp.Lines.SearchIndexByRight(layer, point);
                    int li = dp.Lines.SearchIndexByLeft(layer, point);
                    int bi = dp.Lines.SearchIndexByBottom(layer, point);

                    if (ri != -1 && li != -1 && bi != -1)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports true when the opposite-end search finds another line meeting this end of unit
        /// and SearchCrossLineIndex also finds a line crossing at that point. In other words, the
        /// run that unit belongs to continues through the point and is crossed there.
        /// </summary>
        public bool IsPenetratingCrossPoint(DrawingPanel dp, LineObject unit, PointF point, string[] layer)
        {
            if (unit.IsHorizontal)
            {
                if (point.Equals(unit.Left))
                {
                    // The continuation check comes first, so SearchCrossLineIndex is called only
                    // when another line meets this end from the far side.
                    if (dp.Lines.SearchIndexByRight(layer, point) != -1)
                    {
                        if (dp.Lines.SearchCrossLineIndex(layer, unit, point, false) != -1)
                            return true;
                    }
                }
                else if (point.Equals(unit.Right))
                {
                    if (dp.Lines.SearchIndexByLeft(layer, point) != -1)
                    {
                        if (dp.Lines.SearchCrossLineIndex(layer, unit, point, false) != -1)
                            return true;
                    }
                }
            }
            else
            {
                // The vertical branch tests Top before Bottom; the two differ unless the unit has
                // zero length, so the order does not change the result for ordinary units.
                if (point.Equals(unit.Top))
                {
                    if (dp.Lines.SearchIndexByBottom(layer, point) != -1)
                    {
                        if (dp.Lines.SearchCrossLineIndex(layer, unit, point, false) != -1)
                            return true;
                    }
                }
                else if (point.Equals(unit.Bottom))
                {
                    if (dp.Lines.SearchIndexByTop(layer, point) != -1)
                    {
                        if (dp.Lines.SearchCrossLineIndex(layer, unit, point, false) != -1)
                            return true;
                    }
                }
            }
            // False also covers a point that is not an end of unit.
            return false;
        }

        /// <summary>
        /// Scores how far apart the main bar extremes of two units are. Each line's footing file in
        /// the current job folder is loaded into a UnitObject. The result is the distance between
        /// the tops of the upper bars plus the distance between the bottoms of the lower bars. Zero
        /// means both extremes coincide, and larger values mean the units are less alike.
        /// </summary>
        public float GetSimilarityCoef(LineObject unit1, LineObject unit2)
        {
            try
            {
                string file1 = GetFootingFile(m_CurrentJobFolder, unit1.Name);
                string file2 = GetFootingFile(m_CurrentJobFolder, unit2.Name);

                // Both units are built with the same extra arguments, so any difference in the
                // score comes from their files and lines alone.
                UnitObject uo1 = new UnitObject(this, unit1, file1, true, null);
                UnitObject uo2 = new UnitObject(this, unit2, file2, true, null);

                // Each bar of both sets receives its own unit's FootingTopLevel, and this happens
                // before GetTop and GetBottom are read below.
                for (int i = 0; i < uo1.UpperMainBars.Count; i++)
                {
                    uo1.UpperMainBars[i].FootingTopLevel = uo1.FootingTopLevel;
                }
                for (int i = 0; i < uo1.LowerMainBars.Count; i++)
                {
                    uo1.LowerMainBars[i].FootingTopLevel = uo1.FootingTopLevel;
                }
                for (int i = 0; i < uo2.UpperMainBars.Count; i++)
                {
                    uo2.UpperMainBars[i].FootingTopLevel = uo2.FootingTopLevel;
                }
                for (int i = 0; i < uo2.LowerMainBars.Count; i++)
                {
                    uo2.LowerMainBars[i].FootingTopLevel = uo2.FootingTopLevel;
                }

                float u1t = uo1.UpperMainBars.GetTop();
                float u2t = uo2.UpperMainBars.GetTop();
                float l1t = uo1.LowerMainBars.GetBottom();
                float l2t = uo2.LowerMainBars.GetBottom();

                // Example: upper tops of 1200 and 1150 and lower bottoms of -300 and -250 give 50
                // + 50 = 100.
                return Math.Abs(u1t - u2t) + Math.Abs(l1t - l2t);
            }
            catch (Exception e)
            {
                // Any failure, such as a missing footing file or bar data, is rethrown as
                // ApplicationException with the class and method name appended to the message, so
                // callers can see where it came from.
                throw new ApplicationException(e.Message + "(" + m_ClassName + ".GetSimilarityCoef)");
            }
        }

        /// <summary>
        /// Decides whether unit lies on the outside outline. An IsOutside key on the unit answers
        /// true at once. Otherwise the first Outline-layer line, and then the first polygon side,
        /// that IsDuplicate matches and whose owner carries a Location entry decides the answer;
        /// Location must read exactly Outside.
        /// </summary>
        public bool IsOutside(DrawingPanel dp, LineObject unit)
        {
            if (unit.Info.ContainsKey("IsOutside"))
                return true;

            for (int i = 0; i < dp.Lines.Count; i++)
            {
                if (dp.Lines[i].Layer == LayerEnum.Outline.ToString())
                {
                    LineObject lobj = dp.Lines[i];
                    // A matching line that has no Location entry does not stop the scan; the loop
                    // moves on to further lines and then to polygons.
                    if (unit.IsDuplicate(lobj))
                    {
                        if (lobj.Info.ContainsKey("Location"))
                            return (lobj.Info["Location"].ToString() == "Outside");
                    }
                }
            }
            // Polygons are searched only after no Outline line has decided, so a standalone line
            // takes precedence over a polygon side with the same geometry.
            for (int i = 0; i < dp.Polygons.Count; i++)
            {
                if (dp.Polygons[i].Layer == LayerEnum.Outline.ToString())
                {
                    PolygonObject pobj = dp.Polygons[i];
                    for (int j = 0; j < pobj.Side.Length; j++)
                    {
                        LineObject lobj = pobj.Side[j];
                        if (unit.IsDuplicate(lobj))
                        {
                            // Location is read from the polygon, not from the matched side, so all
                            // sides of one polygon give the same answer.
                            if (pobj.Info.ContainsKey("Location"))
                                return (pobj.Info["Location"].ToString() == "Outside");
                        }
                    }
                }
            }
            // With no IsOutside key and no deciding Location, the unit is treated as inside.
            return false;
        }

        /// <summary>
        /// Returns true if any entry of SpecialJointType occurs anywhere inside jointString as a
        /// substring; the first hit ends the loop, and a null jointString throws.
        /// </summary>
        public bool IsSpecialJoint(string jointString)
        {
            for (int i = 0; i < SpecialJointType.Length; i++)
            {
                if (jointString.IndexOf(SpecialJointType[i]) != -1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks whether length, rounded to a whole number, is one of the stock lengths listed for
        /// the given bar diameter in the CutLength table of the base info XML file. The file is
        /// read again on every call, and a missing file or any read error ends in
        /// ApplicationException.
        /// </summary>
        public bool IsRawBar(string diameter, float length)
        {
            System.Data.DataSet ds = null;
            System.IO.FileStream stream = null;
            System.Xml.XmlTextReader reader = null;
            System.Data.DataTable dt = null;

            try
            {
                // Checked up front so that a missing file gives a message naming the problem
                // rather than a FileStream error; the catch below still appends .IsRawBar to that
                // message.
                if (!System.IO.File.Exists(m_BaseInfoFileName))
                {
                    string msg = "物件ﾌｫﾙﾀﾞに部材情報設定ﾌｧｲﾙがありません。(" + m_ClassName + ".GetInfo)";
                    throw new ApplicationException(msg);
                }

                ds = new System.Data.DataSet("Rbf");
                stream = new System.IO.FileStream(m_BaseInfoFileName, System.IO.FileMode.Open);
                reader = new System.Xml.XmlTextReader(stream);
                // With XmlResolver set to null, the reader does not fetch external DTDs or
                // entities that the file refers to.
                reader.XmlResolver = null;

                ds.ReadXml(reader);
                // Reader and stream are closed as soon as the data is loaded. The finally block
                // checks ReadState so the reader is not closed twice, and closing the stream a
                // second time has no effect.
                reader.Close();
                stream.Close();

                // Without a CutLength table no length counts as raw, and the method returns false.
                if (ds.Tables.Contains("CutLength"))
                {
                    dt = ds.Tables["CutLength"];
                    // Single quotes are doubled because the value sits inside a quoted
                    // DataTable.Select literal; a null diameter is compared as an empty string.
                    string expression = "F_Bar = '" + (diameter ?? string.Empty).Replace("'", "''") + "'";
                    // Only current rows are considered, and when several rows share the same F_Bar
                    // only the first one is used.
                    System.Data.DataRow[] rows = dt.Select(expression, string.Empty, System.Data.DataViewRowState.CurrentRows);
                    if (rows.Length > 0)
                    {
                        System.Data.DataRow row = rows[0];
                        // An empty F_Length means this diameter has no stock lengths, so the
                        // result is false.
                        if (row["F_Length"].ToString() != string.Empty)
                        {
                            string[] rawlen = row["F_Length"].ToString().Split(',');
                            for (int i = 0; i < rawlen.Length; i++)
                            {
                                // The comparison is on text: length is formatted with no decimals
                                // and must equal one comma-separated entry exactly. Example:
                                // 3999.6 becomes 4000 and matches F_Length 3500,4000,4500, but an
                                // entry written with a leading space would not match.
                                if (rawlen[i] == length.ToString("0"))
                                    return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message + "(" + m_ClassName + ".IsRawBar)");
            }
            finally
            {
                // Every object that may have been opened is released, even when an exception was
                // thrown; the null checks cover a failure that happened before an object was
                // created.
                if (ds != null) ds.Dispose();
                if (reader != null)
                    if (reader.ReadState != System.Xml.ReadState.Closed)
                        reader.Close();
                if (stream != null) stream.Close();
                if (dt != null) dt.Dispose();
            }
        }

        /// <summary>
        /// Builds a pipe-separated list of name,count entries for the bars of one slab run. The run
        /// is laid out as a left piece, nofMax - 1 middle pieces and a right piece. Entries with
        /// equal names are merged according to which of left, mid and right match, and with sum
        /// true, repeated entries collapse into one entry with a multiplied count.
        /// </summary>
        public static string GetSlabBars(string left, string mid, string right,
                                    string diameter, int n, int nofMax, int spare,
                                    bool sum = false)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            string ddd = string.Empty;
            string lb2 = string.Empty;
            string mb2 = string.Empty;
            string rb2 = string.Empty;

            int nt = 0;
            int ni = 0;

            // A diameter longer than three characters switches on two-group mode, which splits the
            // counts and builds a second set of names. Left, and mid or right when they are not
            // empty, must then have at least two characters.
            if (diameter.Length > 3)
            {
                ddd = diameter.Substring(0, 3);
                // nt takes the larger half plus spare, and ni takes the smaller half. Example: n =
                // 7 and spare = 1 give ni = 3 and nt = 3 + 1 + 1 = 5, so the spare bars go only to
                // the first group.
                nt = n / 2;
                ni = n / 2;
                
                if (n % 2 == 1)
                    nt++;
                
                nt += spare;

                // Each second-group name is the diameter's second and third characters followed by
                // the original name from its third character on.
                lb2 = ddd.Substring(1) + left.Substring(2);
                if (mid != string.Empty)
                    mb2 = ddd.Substring(1) + mid.Substring(2);
                if (right != string.Empty)
                    rb2 = ddd.Substring(1) + right.Substring(2);
            }
            else
            {
                // In single-group mode the spare bars are added to every per-piece count.
                n += spare;
            }

            // When all three names are equal, one name covers all nofMax + 1 pieces. Example,
            // single group with n = 4, nofMax = 3 and sum: one entry with count 16.
            if (left == mid && mid == right)
            {
                if (sum)
                {
                    if (ddd == string.Empty)
                    {
                        sb.Append(left + "," + (n * (nofMax + 1)).ToString());
                    }
                    else
                    {
                        sb.Append(left + "," + (nt * (nofMax + 1)).ToString());
                        sb.Append("|");
                        sb.Append(lb2 + "," + (ni * (nofMax + 1)).ToString());
                    }
                }
                else
                {
                    if (ddd == string.Empty)
                    {
                        for (int w = 0; w < nofMax + 1; w++)
                        {
                            sb.Append(left + "," + n.ToString());
                            if (w < nofMax + 1)
                                sb.Append("|");
                        }
                    }
                    else
                    {
                        // In two-group mode every first-group entry is followed by a separator, so
                        // the second-group entries continue in the same list.
                        for (int w = 0; w < nofMax + 1; w++)
                        {
                            sb.Append(left + "," + nt.ToString());
                            sb.Append("|");
                        }
                        for (int w = 0; w < nofMax + 1; w++)
                        {
                            sb.Append(lb2 + "," + ni.ToString());
                            if (w < nofMax + 1)
                                sb.Append("|");
                        }
                    }
                }
            }
            else if (left == mid)
            {
                // Left equals mid but not right: the first nofMax pieces share the left name and
                // the right piece stands alone. Example, single group with n = 3, nofMax = 4 and
                // sum: left with 12, then right with 3.
                if (sum)
                {
                    if (ddd == string.Empty)
                    {
                        sb.Append(left + "," + (n * nofMax).ToString());
                        sb.Append("|");
                        sb.Append(right + "," + n.ToString());
                    }
                    else
                    {
                        // mb2 is not written here because, with left equal to mid, it would be the
                        // same name as lb2.
                        sb.Append(left + "," + (nt * nofMax).ToString());
                        sb.Append("|");
                        sb.Append(right + "," + nt.ToString());
                        sb.Append("|");
                        sb.Append(lb2 + "," + (ni * nofMax).ToString());
                        sb.Append("|");
                        sb.Append(rb2 + "," + ni.ToString());
                    }
                }
                else
                {
                    if (ddd == string.Empty)
                    {
                        for (int w = 0; w < nofMax; w++)
                        {
                            sb.Append(left + "," + n.ToString());
                            sb.Append("|");
                        }
                        sb.Append(right + "," + n.ToString());
                    }
                    else
                    {
                        for (int w = 0; w < nofMax; w++)
                        {
                            sb.Append(left + "," + nt.ToString());
                            sb.Append("|");
                        }
                        sb.Append(right + "," + nt.ToString());
                        sb.Append("|");

                        for (int w = 0; w < nofMax; w++)
                        {
                            sb.Append(lb2 + "," + ni.ToString());
                            sb.Append("|");
                        }
                        sb.Append(rb2 + "," + ni.ToString());
                    }
                }
            }
            else if (left == right)
            {
                if (sum)
                {
                    if (ddd == string.Empty)
                    {
                        // With left and right equal and no second group, they merge into one entry
                        // of 2n, followed by nofMax - 1 middles.
                        sb.Append(left + "," + (2 * n).ToString());
                        // An empty mid adds nothing here, leaving only the merged ends.
                        if (mid != string.Empty)
                        {
                            sb.Append("|");
                            sb.Append(mid + "," + (n * (nofMax - 1)).ToString());
                        }
                    }
                    else
                    {
                        // When left equals right in the two-group case, right is not written
                        // separately, so left and lb2 each stand for both ends.
                        sb.Append(left + "," + (2 * nt).ToString());
                        if (mid != string.Empty)
                        {
                            sb.Append("|");
                            sb.Append(mid + "," + (nt * (nofMax - 1)).ToString());
                        }
                        sb.Append("|");
                        sb.Append(lb2 + "," + (2 * ni).ToString());

                        if (mb2 != string.Empty)
                        {
                            sb.Append("|");
                            sb.Append(mb2 + "," + (ni * (nofMax - 1)).ToString());
                        }
                    }
                }
                else
                {
                    // Without sum, both ends are written separately around the nofMax - 1 middle
                    // entries, so the ends are merged only when sum is true.
                    if (ddd == string.Empty)
                    {
                        sb.Append(left + "," + n.ToString());
                        if (mid != string.Empty)
                        {
                            for (int w = 0; w < nofMax - 1; w++)
                            {
                                sb.Append("|");
                                sb.Append(mid + "," + n.ToString());
                            }
                        }
                        sb.Append("|");
                        sb.Append(right + "," + n.ToString());
                    }
                    else
                    {
                        sb.Append(left + "," + nt.ToString());
                        if (mid != string.Empty)
                        {
                            for (int w = 0; w < nofMax - 1; w++)
                            {
                                sb.Append("|");
                                sb.Append(mid + "," + nt.ToString());
                            }
                        }
                        sb.Append("|");
                        sb.Append(right + "," + nt.ToString());
                        sb.Append("|");
                        sb.Append(lb2 + "," + ni.ToString());

                        if (mb2 != string.Empty)
                        {
                            for (int w = 0; w < nofMax - 1; w++)
                            {
                                sb.Append("|");
                                sb.Append(mb2 + "," + ni.ToString());
                            }
                        }
                        sb.Append("|");
                        sb.Append(rb2 + "," + ni.ToString());
                    }
                }
            }
            else
            {
                // All three names differ: left appears once, mid covers nofMax - 1 pieces and
                // right appears once, and an empty mid or right is left out. Example, single group
                // with n = 3, nofMax = 3: A,3|B,3|B,3|C,3 without sum, and A,3|B,6|C,3 with sum.
                if (sum)
                {
                    if (ddd == string.Empty)
                    {
                        sb.Append(left + "," + n.ToString());
                        if (mid != string.Empty)
                        {
                            sb.Append("|");
                            sb.Append(mid + "," + (n * (nofMax - 1)).ToString());
                        }
                        if (right != string.Empty)
                        {
                            sb.Append("|");
                            sb.Append(right + "," + n.ToString());
                        }
                    }
                    else
                    {
                        // First-group counts use nt and second-group counts use ni. With n = 7 and
                        // spare = 1, the left entry gets 5 and its second-group twin gets 3.
                        sb.Append(left + "," + nt.ToString());
                        if (mid != string.Empty)
                        {
                            sb.Append("|");
                            sb.Append(mid + "," + (nt * (nofMax - 1)).ToString());
                        }
                        if (right != string.Empty)
                        {
                            sb.Append("|");
                            sb.Append(right + "," + nt.ToString());
                        }
                        sb.Append("|");
                        sb.Append(lb2 + "," + ni.ToString());

                        if (mb2 != string.Empty)
                        {
                            sb.Append("|");
                            sb.Append(mb2 + "," + (ni * (nofMax - 1)).ToString());
                        }
                        if (rb2 != string.Empty)
                        {
                            sb.Append("|");
                            sb.Append(rb2 + "," + ni.ToString());
                        }
                    }
                }
                else
                {
                    if (ddd == string.Empty)
                    {
                        sb.Append(left + "," + n.ToString());
                        if (mid != string.Empty)
                        {
                            for (int w = 0; w < nofMax - 1; w++)
                            {
                                sb.Append("|");
                                sb.Append(mid + "," + n.ToString());
                            }
                        }
                        if (right != string.Empty)
                        {
                            sb.Append("|");
                            sb.Append(right + "," + n.ToString());
                        }
                    }
                    else
                    {
                        sb.Append(left + "," + nt.ToString());
                        if (mid != string.Empty)
                        {
                            for (int w = 0; w < nofMax - 1; w++)
                            {
                                sb.Append("|");
                                sb.Append(mid + "," + nt.ToString());
                            }
                        }
                        if (right != string.Empty)
                        {
                            sb.Append("|");
                            sb.Append(right + "," + nt.ToString());
                        }
                        
                        // This separator joins the last first-group entry to the first
                        // second-group entry; in this method nothing else marks the boundary
                        // between the groups.
                        sb.Append("|");

                        sb.Append(lb2 + "," + ni.ToString());

                        if (mb2 != string.Empty)
                        {
                            for (int w = 0; w < nofMax - 1; w++)
                            {
                                sb.Append("|");
                                sb.Append(mb2 + "," + ni.ToString());
                            }
                        }
                        if (rb2 != string.Empty)
                        {
                            sb.Append("|");
                            sb.Append(rb2 + "," + ni.ToString());
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns only the bar names of a slab run, joined by '|': left, then mid repeated nofMax
        /// - 1 times, then right. No counts or spare are involved, and names are never merged, even
        /// when they are equal.
        /// </summary>
        public static string GetSlabBarList(string left, string mid, string right,
                                            string diameter, int nofMax)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            string ddd = string.Empty;
            string lb2 = string.Empty;
            string mb2 = string.Empty;
            string rb2 = string.Empty;

            // Two-group mode follows the same diameter-length rule as GetSlabBars, and the
            // second-group names are built the same way.
            if (diameter.Length > 3)
            {
                ddd = diameter.Substring(0, 3);
                lb2 = ddd.Substring(1) + left.Substring(2);
                if (mid != string.Empty)
                    mb2 = ddd.Substring(1) + mid.Substring(2);
                if (right != string.Empty)
                    rb2 = ddd.Substring(1) + right.Substring(2);
            }

            if (ddd == string.Empty)
            {
                sb.Append(left);
                if (mid != string.Empty)
                {
                    for (int w = 0; w < nofMax - 1; w++)
                    {
                        sb.Append("|");
                        sb.Append(mid);
                    }
                }
                if (right != string.Empty)
                {
                    sb.Append("|");
                    sb.Append(right);
                }
            }
            else
            {
                sb.Append(left);
                if (mid != string.Empty)
                {
                    for (int w = 0; w < nofMax - 1; w++)
                    {
                        sb.Append("|");
                        sb.Append(mid);
                    }
                }
                if (right != string.Empty)
                {
                    sb.Append("|");
                    sb.Append(right);
                }
                // Here '$' separates the first group from the second, whereas GetSlabBars
                // continues with '|'. Example with nofMax = 3: A|B|B|C$ followed by the
                // second-group names.
                sb.Append("$");

                sb.Append(lb2);
                if (mb2 != string.Empty)
                {
                    for (int w = 0; w < nofMax - 1; w++)
                    {
                        sb.Append("|");
                        sb.Append(mb2);
                    }
                }
                if (rb2 != string.Empty)
                {
                    sb.Append("|");
                    sb.Append(rb2);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds display text made of name×count terms joined by full-width plus signs, with the
        /// same count split as GetSlabBars. sum is true by default and folds the nofMax - 1 middle
        /// pieces into one term. Left, mid and right are written as given and never merged.
        /// </summary>
        public static string GetSlabBarSum(string left, string mid, string right,
                                    string diameter, int n, int nofMax, int spare,
                                    bool sum = true)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            string ddd = string.Empty;
            string lb2 = string.Empty;
            string mb2 = string.Empty;
            string rb2 = string.Empty;

            int nt = 0;
            int ni = 0;

            if (diameter.Length > 3)
            {
                ddd = diameter.Substring(0, 3);
                lb2 = ddd.Substring(1) + left.Substring(2);
                if (mid != string.Empty)
                    mb2 = ddd.Substring(1) + mid.Substring(2);
                if (right != string.Empty)
                    rb2 = ddd.Substring(1) + right.Substring(2);

                // Same split as GetSlabBars: nt is the larger half of n plus spare, and ni is the
                // smaller half.
                nt = n / 2;
                ni = n / 2;
                if (n % 2 == 1)
                    nt++;
                nt += spare;
            }
            else
            {
                n += spare;
            }

            if (ddd == string.Empty)
            {
                // Example, single group with n = 4, spare = 1, nofMax = 3 and sum: n becomes 5 and
                // the text reads A×5＋B×10＋C×5, where the middle count is 5 × (3 - 1).
                sb.Append(left + "×" + n.ToString());
                if (mid != string.Empty)
                {
                    if (sum)
                    {
                        sb.Append("＋");
                        sb.Append(mid + "×" + (n * (nofMax - 1)).ToString());
                    }
                    else
                    {
                        for (int w = 0; w < nofMax - 1; w++)
                        {
                            sb.Append("＋");
                            sb.Append(mid + "×" + n.ToString());
                        }
                    }
                }
                if (right != string.Empty)
                {
                    sb.Append("＋");
                    sb.Append(right + "×" + n.ToString());
                }
            }
            else
            {
                sb.Append(left + "×" + nt.ToString());
                if (mid != string.Empty)
                {
                    if (sum)
                    {
                        sb.Append("＋");
                        sb.Append(mid + "×" + (nt * (nofMax - 1)).ToString());
                    }
                    else
                    {
                        for (int w = 0; w < nofMax - 1; w++)
                        {
                            sb.Append("＋");
                            sb.Append(mid + "×" + nt.ToString());
                        }
                    }
                }
                if (right != string.Empty)
                {
                    sb.Append("＋");
                    sb.Append(right + "×" + nt.ToString());
                }
                // '$' separates the first-group terms from the second-group terms, which carry the
                // ni counts.
                sb.Append("$");

                sb.Append(lb2 + "×" + ni.ToString());
                if (mb2 != string.Empty)
                {
                    if (sum)
                    {
                        sb.Append("＋");
                        sb.Append(mb2 + "×" + (ni * (nofMax - 1)).ToString());
                    }
                    else
                    {
                        for (int w = 0; w < nofMax - 1; w++)
                        {
                            sb.Append("＋");
                            sb.Append(mb2 + "×" + ni.ToString());
                        }
                    }
                }
                if (rb2 != string.Empty)
                {
                    sb.Append("＋");
                    sb.Append(rb2 + "×" + ni.ToString());
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Lists the cut length of each bar piece, in the same order as GetSlabBarList. Each length
        /// comes from GetSlabBarLength and is divided by 1000. With sum, which is true by default,
        /// the middle length appears once; otherwise it appears once per middle piece.
        /// </summary>
        public static string GetSlabBarCutLength(string left, string mid, string right,
                                                string diameter, int nofMax, bool sum = true)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            string ddd = string.Empty;
            string lb2 = string.Empty;
            string mb2 = string.Empty;
            string rb2 = string.Empty;

            if (diameter.Length > 3)
            {
                ddd = diameter.Substring(0, 3);
                lb2 = ddd.Substring(1) + left.Substring(2);
                if (mid != string.Empty)
                    mb2 = ddd.Substring(1) + mid.Substring(2);
                if (right != string.Empty)
                    rb2 = ddd.Substring(1) + right.Substring(2);
            }

            if (ddd == string.Empty)
            {
                // Lengths that are a multiple of 500 print with one decimal, and all others with
                // two. Examples: 3500 gives 3.5, 3000 gives 3.0, and 3250 gives 3.25.
                float len = GetSlabBarLength(left);
                if (len % 500 == 0)
                    sb.Append((len / 1000).ToString("0.0"));
                else
                    sb.Append((len / 1000).ToString("0.00"));

                if (mid != string.Empty)
                {
                    float mlen = GetSlabBarLength(mid);
                    if (sum)
                    {
                        sb.Append("|");
                        if (mlen % 500 == 0)
                            sb.Append((mlen / 1000).ToString("0.0"));
                        else
                            sb.Append((mlen / 1000).ToString("0.00"));
                    }
                    else
                    {
                        for (int w = 0; w < nofMax - 1; w++)
                        {
                            sb.Append("|");
                            if (mlen % 500 == 0)
                                sb.Append((mlen / 1000).ToString("0.0"));
                            else
                                sb.Append((mlen / 1000).ToString("0.00"));
                        }
                    }
                }
                if (right != string.Empty)
                {
                    float rlen = GetSlabBarLength(right);
                    sb.Append("|");
                    if (rlen % 500 == 0)
                        sb.Append((rlen / 1000).ToString("0.0"));
                    else
                        sb.Append((rlen / 1000).ToString("0.00"));
                }
            }
            else
            {
                // The first group is formatted exactly as in single-group mode; only the '$' and
                // the second group are added.
                float len = GetSlabBarLength(left);
                if (len % 500 == 0)
                    sb.Append((len / 1000).ToString("0.0"));
                else
                    sb.Append((len / 1000).ToString("0.00"));
                if (mid != string.Empty)
                {
                    float mlen = GetSlabBarLength(mid);
                    if (sum)
                    {
                        sb.Append("|");
                        if (mlen % 500 == 0)
                            sb.Append((mlen / 1000).ToString("0.0"));
                        else
                            sb.Append((mlen / 1000).ToString("0.00"));
                    }
                    else
                    {
                        for (int w = 0; w < nofMax - 1; w++)
                        {
                            sb.Append("|");
                            if (mlen % 500 == 0)
                                sb.Append((mlen / 1000).ToString("0.0"));
                            else
                                sb.Append((mlen / 1000).ToString("0.00"));
                        }
                    }
                }
                if (right != string.Empty)
                {
                    float rlen = GetSlabBarLength(right);
                    sb.Append("|");
                    if (rlen % 500 == 0)
                        sb.Append((rlen / 1000).ToString("0.0"));
                    else
                        sb.Append((rlen / 1000).ToString("0.00"));
                }
                sb.Append("$");

                // Each second-group name keeps its source name from the third character on, so
                // when the last '-' lies in that part, its length equals the source's length.
                len = GetSlabBarLength(lb2);
                if (len % 500 == 0)
                    sb.Append((len / 1000).ToString("0.0"));
                else
                    sb.Append((len / 1000).ToString("0.00"));
                if (mb2 != string.Empty)
                {
                    float mlen = GetSlabBarLength(mb2);
                    if (sum)
                    {
                        sb.Append("|");
                        if (mlen % 500 == 0)
                            sb.Append((mlen / 1000).ToString("0.0"));
                        else
                            sb.Append((mlen / 1000).ToString("0.00"));
                    }
                    else
                    {
                        for (int w = 0; w < nofMax - 1; w++)
                        {
                            sb.Append("|");
                            if (mlen % 500 == 0)
                                sb.Append((mlen / 1000).ToString("0.0"));
                            else
                                sb.Append((mlen / 1000).ToString("0.00"));
                        }
                    }
                }
                if (rb2 != string.Empty)
                {
                    float rlen = GetSlabBarLength(rb2);
                    sb.Append("|");
                    if (rlen % 500 == 0)
                        sb.Append((rlen / 1000).ToString("0.0"));
                    else
                        sb.Append((rlen / 1000).ToString("0.00"));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Rounds a slab bar's total length up to a stock step and returns the bar text with its
        /// lengths adjusted to the new total. Text with no '-', or with a length piece that is not
        /// numeric, is returned unchanged. The first three characters must exist: the first two are
        /// kept as a prefix and the third selects the shape.
        /// </summary>
        public string GetFixedSlabBar(string slabBar)
        {
            string topBot = slabBar.Substring(0, 2);
            string bar = slabBar.Substring(2, 1);
            int pos = slabBar.IndexOf("-");
            if (pos == -1) return slabBar;
            // Pieces are split at lower-case 'x' after the first '-', whereas GetSlabBarLength
            // reads from the last '-'.
            string[] lens = slabBar.Substring(pos + 1).Split('x');
            float total = 0;
            for (int i = 0; i < lens.Length; i++)
            {
                if (Microsoft.VisualBasic.Information.IsNumeric(lens[i]))
                    total += Convert.ToSingle(lens[i]);
                else
                    return slabBar;
            }

            // Below 4000 the step is 250, and from 4000 on it is 500; exact multiples stay as they
            // are. Examples: 3130 becomes 3250, 3000 stays 3000, 4100 becomes 4500, and 4000 stays
            // 4000.
            if (total < 4000)
            {
                int nt = (int)(total / 250) + 1;
                if (total % 250 == 0) nt--;
                total = nt * 250;
            }
            else
            {
                int nt = (int)(total / 500) + 1;
                if (total % 500 == 0) nt--;
                total = nt * 500;
            }
            // All of the added length goes into a single piece: the only piece for I, the second
            // piece for L and F, and the middle piece for other shapes.
            if (bar == "I")
            {
                return topBot + "I-" + total.ToString();
            }
            else if (bar == "L")
            {
                // Every piece after the first is folded into one. Example: pieces 1000x2130 total
                // 3130, which rounds to 3250, and come back as 1000x2250.
                float d = total - Convert.ToSingle(lens[0]);
                return topBot + "L-" + lens[0] + "x" + d.ToString();
            }
            else if (bar == "F")
            {
                float d = total - Convert.ToSingle(lens[0]);
                return topBot + "F-" + lens[0] + "x" + d.ToString();
            }
            else
            {
                // Other shapes need at least three pieces. The first and third are kept, the
                // middle takes the rest, and the result is written with '['. Example: 300x2600x300
                // totals 3200, which rounds to 3250, and becomes 300x2650x300.
                float d = total - Convert.ToSingle(lens[0]) - Convert.ToSingle(lens[2]);
                return topBot + "[-" + lens[0] + "x" + d.ToString() + "x" + lens[2];
            }
        }

        /// <summary>
        /// Adds up the 'x'-separated numbers after the last '-' in a bar name. A name with no '-'
        /// has length 0, and a piece that is not numeric makes Convert.ToSingle throw. Example: a
        /// name ending in -1000x2250 gives 3250.
        /// </summary>
        public static float GetSlabBarLength(string bar)
        {
            int pos = bar.LastIndexOf("-");
            if (pos == -1) return 0;
            string[] lens = bar.Substring(pos + 1).Split('x');
            float total = 0;
            for (int i = 0; i < lens.Length; i++)
            {
                total += Convert.ToSingle(lens[i]);
            }
            return total;
        }

        /// <summary>
        /// Gathers the chain of lines and arcs on the line's layer that are joined end to end from
        /// both ends of the line. It then looks for a line with a free end to start an ordered walk
        /// from. When such a start is found, the caller's list is refilled in walk order;
        /// otherwise it keeps the unordered collection.
        /// </summary>
        public void CollectBlocks(System.Collections.ArrayList al,
            DrawingPanel dp, LineObject line)
        {
            // The starting line goes in first, so the walks from its ends cannot add it again.
            if (!al.Contains(line))
                al.Add(line);
            // Walking from Start and then from End gathers both halves of the chain; on a closed
            // loop the End walk stops at once because the Start walk already added its pieces.
            CollectBlocks(al, dp, line, line.Start);
            CollectBlocks(al, dp, line, line.End);
            // These local collections hold only the gathered pieces, so the free-end test below
            // looks at neighbours inside the chain, not at the whole panel.
            Lines lines = new Lines();
            Arcs arcs = new Arcs();
            for (int i = 0; i < al.Count; i++)
            {
                object o = al[i];
                if (o is LineObject) lines.Add((LineObject)o);
                else if (o is ArcObject) arcs.Add((ArcObject)o);
            }
            LineObject start = null;
            string[] target = new string[] { line.Layer };
            // The first line in gathered order with an end that no other gathered line or arc
            // touches becomes the start; arcs are never chosen as the start.
            for (int i = 0; i < al.Count; i++)
            {
                object o = al[i];
                if (o is LineObject)
                {
                    LineObject l = (LineObject)o;
                    // The Start end is tested first, and the End end is tested only when something
                    // touches Start.
                    if (lines.SearchByEnds(target, l.Start, l).Count == 0 &&
                        arcs.SearchByEnd(target, l.Start) == null)
                    {
                        if (start == null) start = l;
                    }
                    else if (lines.SearchByEnds(target, l.End, l).Count == 0 &&
                        arcs.SearchByEnd(target, l.End) == null)
                    {
                        if (start == null) start = l;
                    }
                }
            }
            ArrayList link = new ArrayList();
            if (start != null)
            {
                link.Add(start);
                // The walk leaves from End when no other gathered line touches Start, and from
                // Start otherwise; this test looks at lines only. The walk itself searches the
                // whole panel again through dp.
                if (lines.SearchByEnds(target, start.Start, start).Count == 0)
                    CollectBlocks(link, dp, start, start.End);
                else
                    CollectBlocks(link, dp, start, start.Start);
                // A closed loop with no free end finds no start, so the caller's list keeps the
                // gathered order.
                al.Clear();
                al.AddRange(link);
            }
        }

        /// <summary>
        /// Extends the chain past one end of line. It takes the first line on the same layer that
        /// ends at point, or failing that an arc that ends there, appends it and continues from its
        /// far end. The recursion gets one level deeper for each piece added.
        /// </summary>
        private void CollectBlocks(System.Collections.ArrayList al,
            DrawingPanel dp, LineObject line, PointF point)
        {
            // A point that is not an end of line stops the walk.
            if (!point.Equals(line.Start) && !point.Equals(line.End))
                return;
            string[] target = new string[] { line.Layer };
            // line is passed so it is not matched against itself; at a junction with several
            // candidates, only the first is followed.
            Lines lins = dp.Lines.SearchByEnds(target, point, line);
            // When the first line found is already in the list, the method tries an arc instead.
            // The Contains checks let each piece enter the list only once, which ends the
            // recursion on closed loops.
            if (lins.Count > 0 && !al.Contains(lins[0]))
            {
                LineObject line2 = lins[0];
                al.Add(line2);
                // Continuing from the end opposite point keeps the walk moving away from the piece
                // it came from.
                if (point.Equals(line2.Start))
                    CollectBlocks(al, dp, line2, line2.End);
                else
                    CollectBlocks(al, dp, line2, line2.Start);
            }
            else
            {
                ArcObject arc = dp.Arcs.SearchByEnd(target, point);
                if (arc != null && !al.Contains(arc))
                {
                    al.Add(arc);
                    if (point.Equals(arc.Start))
                        CollectBlocks(al, dp, arc, arc.End);
                    else
                        CollectBlocks(al, dp, arc, arc.Start);
                }
            }
        }

        /// <summary>
        /// Same walk as the line overload, but starting from an arc; it prefers another arc at
        /// point and falls back to lines.
        /// </summary>
        private void CollectBlocks(System.Collections.ArrayList al,
            DrawingPanel dp, ArcObject arc, PointF point)
        {
            if (!point.Equals(arc.Start) && !point.Equals(arc.End))
                return;
            string[] target = new string[] { arc.Layer };
            // The current arc is passed so that SearchByEnd does not return it again.
            ArcObject arc2 = dp.Arcs.SearchByEnd(target, point, arc);
            if (arc2 != null && !al.Contains(arc2))
            {
                al.Add(arc2);
                if (point.Equals(arc2.Start))
                    CollectBlocks(al, dp, arc2, arc2.End);
                else
                    CollectBlocks(al, dp, arc2, arc2.Start);
            }
            else
            {
                // No exclusion is passed here because the current piece is an arc, so the line
                // search cannot return it.
                Lines lins = dp.Lines.SearchByEnds(target, point);
                if (lins.Count > 0 && !al.Contains(lins[0]))
                {
                    LineObject line2 = lins[0];
                    al.Add(line2);
                    if (point.Equals(line2.Start))
                        CollectBlocks(al, dp, line2, line2.End);
                    else
                        CollectBlocks(al, dp, line2, line2.Start);
                }
            }
        }

    }
}
