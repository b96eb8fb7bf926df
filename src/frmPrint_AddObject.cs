/*
 * Builds the printable layout tabs of the frmPrint form: it fills each named TabPage with
 * DrawingPanel objects and registers every added panel in the matching Layout from m_Layouts.
 * AddSlab draws the slab layout panel ("割付図"), copying grid lines, slab rectangles and an optional
 * background image from m_Dp, and returns one quantity DataTable per slab rectangle.
 * AddSlabBarList then lays those tables out as table panels. AddJointOther looks for an existing
 * "割付図" panel on its tab and overlays mark points onto it, so it needs that panel to be on the tab
 * already. AddUnitList and AddJointOtherList add section and quantity panels stacked in columns
 * that start at x = 314 or 315. Each method returns quietly when its tab page is missing and
 * rethrows any failure as an ApplicationException tagged with the form and method name.
 */
using System.Data;
using System.Windows.Forms;
using SYRALIO;

namespace RebarFactory
{
    public partial class frmPrint
    {

        /// <summary>
        /// Overlays joint marks (isJoint) or reinforcement and other-member marks onto the layout
        /// panel of the beam or base tab, with a name label beside each mark.
        /// </summary>
        private void AddJointOther(bool isJoint, bool isBeam)
        {
            try
            {
                // The four title strings must match the tab page names that GetTabPage looks up;
                // AddJointOtherList uses the same four.
                string title = string.Empty;
                if (isJoint)
                {
                    if (isBeam) title = "継手筋(立上り)";
                    else title = "継手筋(ベース)";
                }
                else
                {
                    if (isBeam) title = "その他(立上り)";
                    else title = "その他(ベース)";
                }

                TabPage tp = GetTabPage(title);
                if (tp == null) return;
                // lt is looked up but not used later in this method.
                Layout lt = m_Layouts.Find(lt => lt.Name == tp.Name);

                // Only a panel whose JobInfo "ObjectKind" is "割付図" is used; the first one found
                // wins. That is the kind AddSlab gives its layout panel.
                DrawingPanel dp = null;
                foreach (Control ctl in tp.Controls)
                {
                    DrawingPanel dp1 = ctl as DrawingPanel;
                    if (dp1 != null)
                    {
                        if (dp1.JobInfo.ContainsKey("ObjectKind"))
                        {
                            string objectKind = dp1.JobInfo["ObjectKind"].ToString();
                            if (objectKind == "割付図")
                            {
                                dp = dp1;
                                break;
                            }
                        }
                    }
                }

                // No layout panel on this tab means nothing is drawn and no error is raised.
                if (dp == null) return;

                //PointObject
                string[] layers = null;
                // These values carry over between loop iterations: when a point's layer has no
                // palette, it reuses the values of the last matched palette, or black, solid,
                // width 1.0 if none has matched yet.
                System.Drawing.Color pntclr = Color.Black;
                System.Drawing.Drawing2D.DashStyle pntstyle = System.Drawing.Drawing2D.DashStyle.Solid;
                float pntwidth = 1.0f;
                // Joint mode reads only the joint layer; the other mode reads both the Hokyo and
                // the Other layer of the beam or base side.
                if (isJoint)
                {
                    if (isBeam) layers = new string[] { LayerEnum.BeamJoint.ToString() };
                    else layers = new string[] { LayerEnum.BaseJoint.ToString() };
                }
                else
                {
                    if (isBeam) layers = new string[] { LayerEnum.BeamHokyo.ToString(), LayerEnum.BeamOther.ToString() };
                    else layers = new string[] { LayerEnum.BaseHokyo.ToString(), LayerEnum.BaseOther.ToString() };
                }
                // Points come from the source panel m_Dp; each one is cloned before its style is
                // changed, and the clone is what goes into dp.
                Points pnts = m_Dp.Points.SearchByLayer(layers);
                for (int i = 0; i < pnts.Count; i++)
                {
                    PointObject pnt = pnts[i].Clone();
                    Palette pl = null;
                    // The palette is chosen by the point's layer name; the literals compared here
                    // are the same names that the LayerEnum values produce.
                    if (pnt.Layer == "BeamJoint" || pnt.Layer == "BaseJoint") pl = m_Rbf.Palettes.Find(pl => pl.Object == "継手マーク");
                    else if (pnt.Layer == "BeamOther" || pnt.Layer == "BaseOther") pl = m_Rbf.Palettes.Find(pl => pl.Object == "複合部材マーク");
                    else if (pnt.Layer == "BeamHokyo" || pnt.Layer == "BaseHokyo") pl = m_Rbf.Palettes.Find(pl => pl.Object == "補強筋マーク");
                    if (pl != null)
                    {
                        pntclr = pl.Color;
                        pntstyle = pl.Style;
                        pntwidth = pl.DisplayWidth;
                    }
                    pnt.Visible = true;
                    // The mark is drawn at twice its source size, for example 10 x 10 becomes 20 x
                    // 20.
                    pnt.Size = new SizeF(2.0f * pnt.Size.Width, 2.0f * pnt.Size.Height);
                    pnt.Color = pntclr;
                    pnt.Style = pntstyle;
                    pnt.Width = pntwidth;
                    dp.Points.Add(pnt);

                    //PointNameObject
                    PointF pt = new PointF(pnt.X + pnt.Size.Width / 2.0f, pnt.Y - pnt.Size.Height / 2.0f);
                    StringObject so = new StringObject(pnt.Name, pt, 0.0f, m_DrawingFont, System.Drawing.Color.Black);
                    dp.Strings.Add(so);
                }
            }
            catch (Exception ex)
            {
                // Only the message text goes into the new exception, with the method tag appended
                // in parentheses.
                throw new System.ApplicationException(ex.Message + "(" + Name + ".AddJointOther)");
            }
        }

        //ユニット
        private void AddUnitList(bool isBeam, List<UnitObject> lstUnit)
        {
            DataColumn dc = null;
            DataTable dt = null;
            try
            {
                string title = "ユニット(立上り)";
                if (!isBeam) title = "ユニット(ベース)";
                TabPage tp = GetTabPage(title);
                if (tp == null) return;

                List<UnitObject> lst = null;
                // Integrated-layer units pass both filters, so they appear on the beam tab and on
                // the base tab.
                if (isBeam) lst = lstUnit.FindAll(u => u.Unit.Layer == LayerEnum.Beam.ToString() || u.Unit.Layer == LayerEnum.Integrated.ToString());
                else lst = lstUnit.FindAll(u => u.Unit.Layer == LayerEnum.Base.ToString() || u.Unit.Layer == LayerEnum.Integrated.ToString());

                Layout lt = m_Layouts.Find(lt => lt.Name == tp.Name);
                // Panels are placed in a column starting at (314, 12) and moved down by 50 per
                // type. When the next panel would pass y = 262 it moves to a new column 50 to the
                // right. With start y 12, 62, 112, 162, 212, each column holds five panels.
                PointF pt = new PointF(314f, 12f);
                SizeF sz = new SizeF(50f, 50f);
                float scale = 20f;

                //ユニット作図
                List<string> lstType = new List<string>();
                for (int i = 0; i < lst.Count; i++)
                {
                    UnitObject unit = lst[i];
                    //同一タイプの有無
                    if (!lstType.Contains(unit.Type)) lstType.Add(unit.Type);
                }
                // Types are sorted so the panels and the table rows follow type order, not the
                // order of lstUnit.
                lstType.Sort();
                for (int i = 0; i < lstType.Count; i++)
                {
                    string type = lstType[i];
                    // Only the first unit of each type is drawn, as the representative section for
                    // that type.
                    UnitObject unit = lst.Find(u => u.Type == type);
                    DrawingPanel dpUnit = GetDefaultPanel(pt, sz, scale);
                    // The view origin is set to the world coordinate of the point at half the
                    // panel width and 90% of its height.
                    dpUnit.X = dpUnit.ConvertToWcs((int)(0.5f * dpUnit.Size.Width));
                    dpUnit.Y = dpUnit.ConvertToWcs((int)(0.9f * dpUnit.Size.Height));
                    dpUnit.XPitch = 100;
                    dpUnit.YPitch = 100;
                    dpUnit.XGrid = 5;
                    dpUnit.YGrid = 1;
                    dpUnit.JobInfo.Set("ObjectKind", "断面図");
                    dpUnit.JobInfo.Set("ObjectScale", "1/" + scale.ToString());
                    string unittitle = unit.Type;
                    dpUnit.JobInfo.Set("Title", unittitle);
                    unit.DrawSection(dpUnit, true);
                    SetTitle(dpUnit);
                    tp.Controls.Add(dpUnit);
                    lt.Panels.Add(dpUnit);
                    pt = new PointF(pt.X, pt.Y + sz.Height);
                    if (pt.Y + sz.Height > 262f) pt = new PointF(pt.X + sz.Width, 12f);
                }

                //数量表
                if (lstType.Count > 0)
                {
                    // One row per unit code, plus a total row. Its Caption values become the
                    // headers shown by TableObject.
                    dt = new DataTable();
                    dc = new DataColumn("F_Code", typeof(string));
                    dc.Caption = "符号";
                    dt.Columns.Add(dc);
                    dc = new DataColumn("F_Quantity", typeof(System.Int32));
                    dc.Caption = "数量";
                    dt.Columns.Add(dc);
                    int TotalQuantity = 0;
                    for (int i = 0; i < lstType.Count; i++)
                    {
                        string type = lstType[i];
                        // Within a type, units are visited in ascending Length, so new codes are
                        // added as rows in that order.
                        var lstUnitSorted = lst.FindAll(u => u.Type == type).OrderBy(u => u.Length);
                        foreach (UnitObject unit in lstUnitSorted)
                        {
                            // Single quotes are doubled because DataTable.Select parses the filter
                            // as an expression with quoted string literals; a code of A'1 becomes
                            // 'A''1'.
                            string filter = "F_Code = '" + unit.Code?.Replace("'", "''") + "'";
                            DataRow[] drs = dt.Select(filter, "", DataViewRowState.CurrentRows);
                            // First time a code is seen it gets a row with count 1; later units
                            // with the same code increment that row. TotalQuantity grows by one
                            // per unit either way.
                            if (drs.Length == 0)
                            {
                                DataRow dr = dt.NewRow();
                                dr["F_Code"] = unit.Code;
                                dr["F_Quantity"] = 1;
                                dt.Rows.Add(dr);
                                TotalQuantity += 1;
                            }
                            else
                            {
                                drs[0]["F_Quantity"] = Convert.ToInt32(drs[0]["F_Quantity"]) + 1;
                                TotalQuantity += 1;
                            }
                        }
                    }
                    if (TotalQuantity > 0)
                    {
                        DataRow drTotal = dt.NewRow();
                        drTotal["F_Code"] = "合計";
                        drTotal["F_Quantity"] = TotalQuantity;
                        dt.Rows.Add(drTotal);
                    }

                    // The table goes one column to the right of the slot after the last section
                    // panel. For example, with three types the loop ends at (314, 162) and the
                    // table lands at (364, 12).
                    pt = new PointF(pt.X + sz.Width, 12f);
                    sz = new SizeF(50f, 50f);
                    DrawingPanel dpTable = GetDefaultPanel(pt, sz, 1.0f);
                    dpTable.JobInfo.Set("ObjectKind", "数量表");
                    dpTable.JobInfo.Set("ObjectScale", "1/1");
                    string tabletitle = "数量表";
                    dpTable.JobInfo.Set("Title", tabletitle);
                    // The last argument differs from the 0 that the other tables in this file
                    // pass; its meaning is defined by TableObject.
                    TableObject so = new TableObject(dt, new PointF(0, 0), 1);
                    so.SetSize(true);
                    so.TextAlign[0] = ContentAlignment.MiddleLeft;
                    so.TextAlign[1] = ContentAlignment.MiddleRight;
                    dpTable.Tables.Add(so);
                    tp.Controls.Add(dpTable);
                    lt.Panels.Add(dpTable);
                    SetTableStyle(dpTable);
                    SetTitle(dpTable);
                }
            }
            catch (Exception ex)
            {
                throw new System.ApplicationException(ex.Message + "(" + Name + ".AddUnitList)");
            }
            finally
            {
                if (dc != null) dc.Dispose();
                if (dt != null) dt.Dispose();
            }
        }


        //継手筋・その他
        private void AddJointOtherList(bool isJoint, bool isBeam)
        {
            DataColumn dc = null;
            DataTable dt1 = null;
            DataTable dt2 = null;
            try
            {
                string title = string.Empty;
                if (isJoint)
                {
                    if (isBeam) title = "継手筋(立上り)";
                    else title = "継手筋(ベース)";
                }
                else
                {
                    if (isBeam) title = "その他(立上り)";
                    else title = "その他(ベース)";
                }

                TabPage tp = GetTabPage(title);
                if (tp == null) return;
                Layout lt = m_Layouts.Find(lt => lt.Name == tp.Name);

                //NameのList
                List<string> lstName = new List<string>();
                dt2 = GetPartsTable(isJoint, isBeam);
                for(int i = 0; i < dt2.Rows.Count; i++)
                {
                    DataRow dr = dt2.Rows[i];
                    // F_Name is parsed as an integer and padded to two digits, so the string sort
                    // puts "02" before "10". This throws if F_Name is not numeric.
                    int n = Convert.ToInt32(dr["F_Name"].ToString());
                    string name = n.ToString("00");
                    if (!lstName.Contains(name)) lstName.Add(name);
                }
                lstName.Sort();
                PointF pt = new PointF(314f, 12f);
                SizeF sz = new SizeF(50f, 50f);
                for(int i = 0; i < lstName.Count; i++)
                {
                    // The padded name is turned back into the plain integer text ("02" becomes
                    // "2") so the filter matches the F_Name values as they appear in dt2.
                    string name = Convert.ToInt32(lstName[i]).ToString();
                    string filter = "F_Name = '" + name + "'";
                    string sort = "F_Order";
                    // Rows of one name are taken in F_Order order; a name with no rows gets no
                    // panel.
                    DataRow[] drs = dt2.Select(filter, sort, DataViewRowState.CurrentRows);
                    if (drs.Length == 0) continue;
                    dt1 = new DataTable();
                    dc = new DataColumn("F_Parts", typeof(string));
                    dt1.Columns.Add(dc);
                    dc = new DataColumn("F_Quantity", typeof(System.Int32));
                    dt1.Columns.Add(dc);
                    for (int j = 0; j < drs.Length; j++)
                    {
                        DataRow dr = dt1.NewRow();
                        dr["F_Parts"] = drs[j]["F_Parts"].ToString();
                        dr["F_Quantity"] = Convert.ToInt32(drs[j]["F_Quantity"]);
                        dt1.Rows.Add(dr);
                    }
                    // The location count comes from the first row only, so all rows of one name
                    // are taken to share F_NofPoints.
                    int points = Convert.ToInt32(drs[0]["F_NofPoints"]);

                    DrawingPanel dpTable = GetDefaultPanel(pt, sz, 1.0f);
                    dpTable.JobInfo.Set("ObjectKind", "数量表");
                    dpTable.JobInfo.Set("ObjectScale", "1/1");
                    // The title reads as the name, " × ", the count and "箇所", for example "3 ×
                    // 4箇所".
                    string tabletitle = name + " × " + points.ToString() + "箇所";
                    dpTable.JobInfo.Set("Title", tabletitle);
                    TableObject so = new TableObject(dt1, new PointF(0, 0), 0);
                    // Fixed column widths of 27 and 8 are set before SetSize(true) sizes the
                    // table.
                    so.ColWidth[0] = 27;
                    so.ColWidth[1] = 8;
                    so.SetSize(true);
                    so.TextAlign[0] = ContentAlignment.MiddleLeft;
                    so.TextAlign[1] = ContentAlignment.MiddleCenter;
                    dpTable.Tables.Add(so);
                    tp.Controls.Add(dpTable);
                    lt.Panels.Add(dpTable);
                    SetTableStyle(dpTable);
                    SetTitle(dpTable);
                    // The next table starts below this one, using the table's own height plus one
                    // font size and a 2-unit gap. It moves to a new column 52 units to the right
                    // when a 50-high panel would pass y = 262.
                    pt = new PointF(pt.X, pt.Y + so.Height + m_DrawingFont.Size + 2.0f);
                    if (pt.Y + sz.Height > 262f) pt = new PointF(pt.X + sz.Width + 2.0f, 12f);
                }
            }
            catch (Exception ex)
            {
                throw new System.ApplicationException(ex.Message + "(" + Name + ".AddJointList)");
            }
            finally
            {
                if (dc != null) dc.Dispose();
                if (dt1 != null) dt1.Dispose();
                if (dt2 != null) dt2.Dispose();
            }
        }

        //スラブ
        private List<DataTable> AddSlab(bool isHorizontal)
        {
            List<DataTable> ret = new List<DataTable>();
            DataColumn dc = null;
            try
            {
                string title = "スラブ(横筋)";
                if (!isHorizontal) title = "スラブ(縦筋)";
                TabPage tp = GetTabPage(title);
                if (tp == null) return ret;

                Layout lt = m_Layouts.Find(lt => lt.Name == tp.Name);
                PointF pt = new PointF(12f, 12f);
                SizeF sz = new SizeF(300f, 255f);
                // One large panel of 300 x 255 at (12, 12) is drawn at the form's drawing scale
                // m_Scale.
                DrawingPanel dp = GetDefaultPanel(pt, sz, m_Scale);
                dp.JobInfo.Set("ObjectKind", "割付図");
                dp.JobInfo.Set("ObjectScale", "1/" + m_Scale.ToString());
                string slabtitle = title + "割付図" + "  S=1/" + m_Scale.ToString();
                dp.JobInfo.Set("Title", slabtitle);

                List<float> xlist = new List<float>();
                List<float> ylist = new List<float>();
                // Each grid line is copied into dp. Its position is collected as an x or a y value
                // for dimensioning, depending on whether it is vertical or horizontal.
                for (int i = 0; i < m_Dp.BaseLines.Count; i++)
                {
                    LineObject ln = m_Dp.BaseLines[i].Clone();
                    dp.BaseLines.Add(ln);
                    if (ln.IsHorizontal) ylist.Add(ln.Sy);
                    else if (ln.IsVertical) xlist.Add(ln.Sx);
                }

                // 寸法線の追加
                xlist.Sort();
                //X方向寸法線
                DimLayoutEnum layout = DimLayoutEnum.RightSide;
                DimTextLocationEnum loc = DimTextLocationEnum.AutoPosition;
                // Each pair of neighbouring sorted x values gets a dimension showing their
                // difference, so lines at 0, 3000 and 6000 give two dimensions reading "3000".
                // Fewer than two lines give none.
                for (int i = 0; i < xlist.Count - 1; i++)
                {
                    float x1 = xlist[i];
                    float x2 = xlist[i + 1];
                    PointF pt1 = new PointF(x1, 0);
                    PointF pt2 = new PointF(x2, 0);
                    string text = (x2 - x1).ToString();
                    DimensionObject dm = new DimensionObject(pt1, pt2, text, layout, loc,
                        6 * m_Scale, 6 * m_Scale);
                    dp.Dimensions.Add(dm);
                }
                //Y方向寸法線
                ylist.Sort();
                layout = DimLayoutEnum.TopSide;
                // The y dimensions are drawn at x = 0 and use the TopSide layout set above, along
                // the other axis.
                for (int i = 0; i < ylist.Count - 1; i++)
                {
                    float y1 = ylist[i];
                    float y2 = ylist[i + 1];
                    PointF pt1 = new PointF(0, y1);
                    PointF pt2 = new PointF(0, y2);
                    string text = (y2 - y1).ToString();
                    DimensionObject dm = new DimensionObject(pt1, pt2, text, layout, loc,
                        6 * m_Scale, 6 * m_Scale);
                    dp.Dimensions.Add(dm);
                }
                // The rectangles used are the direction's own slab-area layer plus the shared
                // SlabArea layer. The Info key that holds the bar data switches with the
                // direction.
                string[] layers = new string[] { LayerEnum.HSlabArea.ToString(), LayerEnum.SlabArea.ToString() };
                string key = "HorizontalBars";
                if (title == "スラブ(縦筋)")
                {
                    layers = new string[] { LayerEnum.VSlabArea.ToString(), LayerEnum.SlabArea.ToString() };
                    key = "VerticalBars";
                }
                int n = 0;
                Palette pl = null;
                System.Drawing.Color clr = Color.Black;
                System.Drawing.Drawing2D.DashStyle style = System.Drawing.Drawing2D.DashStyle.Solid;
                float width = 1.0f;
                for (int i = 0; i < m_Dp.Rectangles.Count; i++)
                {
                    if (layers.Contains(m_Dp.Rectangles[i].Layer))
                    {
                        // n counts only matching rectangles, so the names run H1, H2, … or V1, V2,
                        // … in the order the rectangles appear in m_Dp.
                        n++;
                        RectangleObject ro = m_Dp.Rectangles[i].Clone();
                        // As in AddJointOther, a rectangle whose layer has no palette keeps the
                        // last matched palette's colour, style and width.
                        if (ro.Layer == "SlabArea") pl = m_Rbf.Palettes.Find(pl => pl.Object == "スラブ外形");
                        else if (ro.Layer == "HSlabArea") pl = m_Rbf.Palettes.Find(pl => pl.Object == "スラブ外形(横)");
                        else if (ro.Layer == "VSlabArea") pl = m_Rbf.Palettes.Find(pl => pl.Object == "スラブ外形(縦)");
                        if (pl != null)
                        {
                            clr = pl.Color;
                            style = pl.Style;
                            width = pl.DisplayWidth;
                        }
                        ro.Visible = true;
                        if (isHorizontal) ro.Name = "H" + n.ToString();
                        else ro.Name = "V" + n.ToString();
                        ro.Color = clr;
                        ro.Style = style;
                        ro.Width = width;
                        // The cross lines use the same colour, style and width as the outline.
                        ro.CrossColor = clr;
                        ro.CrossStyle = style;
                        ro.CrossWidth = width;

                        dp.Rectangles.Add(ro);

                        //スラブ符号
                        PointF pt1 = new PointF(ro.Left + 100.0f, ro.Top - 100.0f);
                        StringObject so = new StringObject(ro.Name, pt1, 0.0f, m_DrawingFont, System.Drawing.Color.Black);
                        dp.Strings.Add(so);

                        //スラブ筋の追加
                        if (isHorizontal) AddHorizontalSlabBars(dp, ro);
                        else AddVerticalSlabBars(dp, ro);

                        //数量表の取得
                        if (ro.Info.ContainsKey(key))
                        {
                            // The table is named after the rectangle, and AddSlabBarList uses that
                            // name in the table title.
                            DataTable dt = new DataTable(ro.Name);
                            dc = new DataColumn("F_Parts", typeof(string));
                            dt.Columns.Add(dc);
                            dc = new DataColumn("F_Quantity", typeof(System.Int32));
                            dt.Columns.Add(dc);
                            // The stored value is read as "parts,quantity" pairs joined by '|'.
                            // For example, "D10,12|D13,4" gives rows (D10, 12) and (D13, 4). A
                            // pair without a comma or with a non-numeric quantity throws, and the
                            // exception is rethrown below.
                            string[] datas = ro.Info[key].ToString().Split('|');
                            for (int j = 0; j < datas.Length; j++)
                            {
                                string[] items = datas[j].Split(',');
                                string parts = items[0];
                                int quantity = Convert.ToInt32(items[1]);
                                DataRow dr = dt.NewRow();
                                dr["F_Parts"] = parts;
                                dr["F_Quantity"] = quantity;
                                dt.Rows.Add(dr);
                            }
                            ret.Add(dt);
                        }
                    }
                }

                //画像表示ファイルの取得
                string path = m_Rbf.ImageFile;
                // The background image is used only when m_ShowImage is set and the image file
                // exists.
                if (m_ShowImage && System.IO.File.Exists(path))
                {
                    //画像表示倍率Dpを更新
                    dp.UpdateRatio();
                    // The image is resized by m_DpRate times the ratio of this panel's Ratio to
                    // the source panel's. If the ratio doubles, a 1000 x 800 image at rate 1
                    // becomes 2000 x 1600 pixels, truncated to whole pixels.
                    float rt = m_DpRate * (dp.Ratio / m_Dp.Ratio);
                    float imgWidth = rt * m_Rbf.ImageSize.Width;
                    float imgHeight = rt * m_Rbf.ImageSize.Height;
                    System.Drawing.Size sizePx = new System.Drawing.Size((int)imgWidth, (int)imgHeight);
                    System.Drawing.Image img = Rbf.GetImageFromFile(path);
                    dp.ImageData = img;
                    dp.ImageOrigin = m_Rbf.ImageOrigin;
                    dp.ImageSize = sizePx;
                    dp.ImageDensity = m_Rbf.ImageDensity;
                    //画像表示の初期値
                    m_InitialDpRatio = dp.Ratio;
                    m_InitialDpSize = dp.Size;
                    m_InitialOrigin = dp.ImageOrigin;
                    m_InitialOriginPx = dp.ConvertToUcs(dp.ImageOrigin);
                    m_InitialSizePx = dp.ImageSize;
                }
                // The view origin is set to 30 drawing units times m_Scale on both axes.
                dp.X = 30f * m_Scale;
                dp.Y = 30f * m_Scale;
                SetTitle(dp);
                tp.Controls.Add(dp);
                lt.Panels.Add(dp);
            }
            catch (Exception ex)
            {
                throw new System.ApplicationException(ex.Message + "(" + Name + ".AddSlab)");
            }
            finally
            {
                // Only the last DataColumn is disposed here; the returned tables are left to the
                // caller.
                if (dc != null) dc.Dispose();
            }
            return ret;
        }

        //スラブ筋
        private void AddSlabBarList(bool isHorizontal, List<DataTable> lst)
        {
            try
            {
                string title = "スラブ(横筋)";
                if (!isHorizontal) title = "スラブ(縦筋)";
                TabPage tp = GetTabPage(title);
                if (tp == null) return;

                Layout lt = m_Layouts.Find(lt => lt.Name == tp.Name);
                PointF pt = new PointF(315f, 12f);
                SizeF sz = new SizeF(50f, 50f);

                for(int i = 0; i < lst.Count; i ++)
                {
                    DataTable dt = lst[i];

                    // Unlike the other quantity tables in this file, these panels use m_Scale
                    // instead of 1.0 and record "1/" plus m_Scale as their scale.
                    DrawingPanel dpTable = GetDefaultPanel(pt, sz, m_Scale);
                    dpTable.JobInfo.Set("ObjectKind", "数量表");
                    dpTable.JobInfo.Set("ObjectScale", "1/" + m_Scale.ToString());
                    // The title is the slab name taken from the table name, followed by "
                    // 数量表(予備を含む)".
                    string tabletitle = dt.TableName + " 数量表(予備を含む)";
                    dpTable.JobInfo.Set("Title", tabletitle);
                    TableObject so = new TableObject(dt, new PointF(0, 0), 0);
                    so.ColWidth[0] = 27;
                    so.ColWidth[1] = 8;
                    so.SetSize(true);
                    so.TextAlign[0] = ContentAlignment.MiddleLeft;
                    so.TextAlign[1] = ContentAlignment.MiddleCenter;
                    dpTable.Tables.Add(so);
                    tp.Controls.Add(dpTable);
                    lt.Panels.Add(dpTable);
                    SetTableStyle(dpTable);
                    SetTitle(dpTable);
                    // Stacking works as in AddJointOtherList: the table height plus font size plus
                    // 2 moves down, and a new column starts 52 to the right past y = 262.
                    pt = new PointF(pt.X, pt.Y + so.Height + m_DrawingFont.Size + 2.0f);
                    if (pt.Y + sz.Height > 262f) pt = new PointF(pt.X + sz.Width + 2.0f, 12f);
                }
            }
            catch (Exception ex)
            {
                throw new System.ApplicationException(ex.Message + "(" + Name + ".AddSlabBarList)");
            }
        }
    }
}
