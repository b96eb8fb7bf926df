/*
 * Keeps a fifteen-row property grid in m_Table, with F_Item as the key and F_Value as the value,
 * and copies it to and from dp.JobInfo when a file is loaded or saved. It also adds annotation
 * strings to the drawing panel dp: bar diameters, rounded lengths and bend angles, plus a fixed
 * legend on dpLegend. LoadData runs dp.Load, sizes the grid, calls AddEmptyRecord and then fills
 * rows through SetValue. SaveData reads rows through GetValue and writes JobInfo keys according to
 * PartsType before calling dp.Save. Labels are tied to their bars through Tag strings, built
 * either from endpoint coordinates or from the layer name plus a suffix, and the erase methods
 * find them again by that tag.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Drawing2D;
using SYRALIO;
using System.Collections.Generic;



namespace RebarFactory
{
	public partial class frmFooting : System.Windows.Forms.Form
	{	
        #region アイテム設定

        /// <summary>
		/// アイテムを追加する
		/// </summary>
        private void AddEmptyRecord()
		{
			// Any exception is rewrapped as an ApplicationException that carries only the original
			// message, so callers see that type rather than the original one; the other methods
			// here do the same, except SetDefaultDrawingArea.
			try
			{
                // Clearing first makes the method rebuild the grid from scratch, so repeated calls
                // leave the same fifteen rows rather than appending duplicates.
                m_Table.Clear();
                
                // The counter is formatted with "00", giving "01" through "15", so the F_Order
                // strings sort in the same order as the numbers.
                int orderNumber = 1;

                //
                DataRow row = m_Table.NewRow();
                // F_Item is the key that GetValue and SetValue filter on, F_Name holds the
                // Japanese label, and F_Value starts empty until LoadData or the user fills it.
                row["F_Item"] = "PartsType";
                row["F_Name"] = "部材区分";
                row["F_Value"] = "";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "FootingType";
                row["F_Name"] = "基礎種別";
                row["F_Value"] = "";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "Contractor";
                row["F_Name"] = "元請名";
                row["F_Value"] = "";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "Code";
                row["F_Name"] = "部材ｺｰﾄﾞ";
                row["F_Value"] = "";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "Location";
                row["F_Name"] = "位置";
                row["F_Value"] = "";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "BeamHeight";
                row["F_Name"] = "立上り高";
                row["F_Value"] = "";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "BaseWidth";
                row["F_Name"] = "ﾍﾞｰｽ幅";
                row["F_Value"] = "";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "IsDouble";
                row["F_Name"] = "ﾀﾞﾌﾞﾙ";
                // The flag rows start as "No" rather than empty, matching the "Yes"/"No" strings
                // that LoadData writes and SaveData compares against.
                row["F_Value"] = "No";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "IsDual";
                row["F_Name"] = "2段筋";
                row["F_Value"] = "No";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "Clearance";
                row["F_Name"] = "ｸﾘｱﾗﾝｽ";
                row["F_Value"] = "";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "Pitch";
                row["F_Name"] = "ﾋﾟｯﾁ";
                row["F_Value"] = "";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "StartPosition";
                row["F_Name"] = "ｽﾀｰﾄ";
                row["F_Value"] = "";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "MaxRemain";
                row["F_Name"] = "最大空寸";
                row["F_Value"] = "";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "IsSymmetry";
                row["F_Name"] = "左右対称";
                row["F_Value"] = "No";
                row["F_Order"] = orderNumber.ToString("00");
                m_Table.Rows.Add(row);
                orderNumber++;
                //
                row = m_Table.NewRow();
                row["F_Item"] = "IsOutside";
                row["F_Name"] = "外周定着";
                row["F_Value"] = "No";
                row["F_Order"] = orderNumber.ToString("00");
                // The counter is not incremented after the last row, so a row added below this one
                // must increment it first or it will repeat order "15".
                m_Table.Rows.Add(row);
            }
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

       
        /// <summary>
		/// データを読み込む
		/// </summary>
		private void LoadData(string fileName)
		{
			try
			{
                // The file is loaded into dp first, and every JobInfo lookup below reads what this
                // call loaded.
                dp.Load(fileName, false, false);
                if (dp.JobInfo.ContainsKey("DpX"))
                {
                    // DpX is restored only when the file has it, because SaveData writes it only
                    // when dp.X is nonzero.
                    dp.X = Convert.ToSingle(dp.JobInfo["DpX"]);
                }
                if (dp.JobInfo.ContainsKey("DrawingAreaX"))
                {
                    // Whenever DrawingAreaX is present, DrawingAreaY is read as well; the grid
                    // count is half the larger side divided by XPitch, plus 2.
                    float x = Convert.ToSingle(dp.JobInfo["DrawingAreaX"]);
                    float y = Convert.ToSingle(dp.JobInfo["DrawingAreaY"]);
                    // Example: an 800 by 800 area, as set by SetDefaultDrawingArea, with an XPitch
                    // of 100 gives 800 / 2 / 100 = 4, so XGrid is 6. The int cast truncates, so
                    // 850 gives 4.25, which becomes 4, and XGrid is again 6.
                    if (x > y) dp.XGrid = (int)(x / 2.0f / dp.XPitch) + 2;
                    else dp.XGrid = (int)(y / 2.0f / dp.XPitch) + 2;
                    // The vertical grid count is fixed at 3 whatever the area size.
                    dp.YGrid = 3;
                }

                // The grid is reset before the values are copied, so any key missing from JobInfo
                // leaves its row empty or "No". For the four flags, only the presence of the key
                // counts, not its stored value, which matches SaveData writing true or removing
                // the key.
                AddEmptyRecord();

                //部材区分
                if (dp.JobInfo.ContainsKey("PartsType")) SetValue("PartsType", dp.JobInfo["PartsType"].ToString());
                //基礎種別
                if (dp.JobInfo.ContainsKey("FootingType")) SetValue("FootingType", dp.JobInfo["FootingType"].ToString());
                //元請名
                if (dp.JobInfo.ContainsKey("Contractor")) SetValue("Contractor", dp.JobInfo["Contractor"].ToString());
                //部材ｺｰﾄﾞ
                if (dp.JobInfo.ContainsKey("Code")) SetValue("Code", dp.JobInfo["Code"].ToString());
                //位置
                if (dp.JobInfo.ContainsKey("Location")) SetValue("Location", dp.JobInfo["Location"].ToString());
                //立上り高
                if (dp.JobInfo.ContainsKey("BeamHeight")) SetValue("BeamHeight", dp.JobInfo["BeamHeight"].ToString());
                //ﾍﾞｰｽ巾
                if (dp.JobInfo.ContainsKey("BaseWidth")) SetValue("BaseWidth", dp.JobInfo["BaseWidth"].ToString());
                //ﾀﾞﾌﾞﾙ
                if (dp.JobInfo.ContainsKey("IsDouble")) SetValue("IsDouble", "Yes"); else SetValue("IsDouble", "No");
                //２段筋
                if (dp.JobInfo.ContainsKey("IsDual")) SetValue("IsDual", "Yes"); else SetValue("IsDual", "No");
                //ｸﾘｱﾗﾝｽ
                if (dp.JobInfo.ContainsKey("Clearance")) SetValue("Clearance", dp.JobInfo["Clearance"].ToString());
                //ﾋﾟｯﾁ
                if (dp.JobInfo.ContainsKey("Pitch")) SetValue("Pitch", dp.JobInfo["Pitch"].ToString());
                //ｽﾀｰﾄ
                if (dp.JobInfo.ContainsKey("StartPosition")) SetValue("StartPosition", dp.JobInfo["StartPosition"].ToString());
                //最大空寸
                if (dp.JobInfo.ContainsKey("MaxRemain")) SetValue("MaxRemain", dp.JobInfo["MaxRemain"].ToString());
                //左右対称
                if (dp.JobInfo.ContainsKey("IsSymmetry")) SetValue("IsSymmetry", "Yes"); else SetValue("IsSymmetry", "No");
                //外周定着
                if (dp.JobInfo.ContainsKey("IsOutside")) SetValue("IsOutside", "Yes"); else SetValue("IsOutside", "No");

                // Both stacks are emptied after loading so that undo cannot step back into the
                // state that existed before the file was read.
                m_Urm.ClearUndoStack();
                m_Urm.ClearRedoStack();
            }
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// データを保存する
		/// </summary>
		private void SaveData(string fileName)
        {
			try
			{
                // DpX is written only when nonzero; SetDefaultDrawingArea sets X to 0 and removes
                // the key, so a default drawing keeps no DpX entry.
                if (dp.X != 0.0f) dp.JobInfo.Set("DpX", dp.X);
                // PartsType and Code are written for every parts type, including an empty one,
                // while the other fields depend on the branch below.
                string strPartsType = GetValue("PartsType");
                string strCode = GetValue("Code");
                dp.JobInfo.Set("PartsType", strPartsType);
                dp.JobInfo.Set("Code", strCode);
                // Only these three type strings keep the footing fields; any other value, empty
                // included, takes the else branch, which strips all of them from JobInfo.
                if (strPartsType == "立上り" || strPartsType == "ベース" || strPartsType == "一体型")
                {
                    dp.JobInfo.Set("FootingType", GetValue("FootingType"));
                    dp.JobInfo.Set("Contractor", GetValue("Contractor"));
                    dp.JobInfo.Set("Location", GetValue("Location"));
                    // BaseWidth is kept for ベース and 一体型 and removed for 立上り, so JobInfo never
                    // carries a width for a type that has no base.
                    if (strPartsType != "立上り")
                    {
                        dp.JobInfo.Set("BaseWidth", GetValue("BaseWidth"));
                    }                    
                    else dp.JobInfo.Remove("BaseWidth");

                    // BeamHeight is the mirror case: it is kept for 立上り and 一体型 and removed for
                    // ベース.
                    if (strPartsType != "ベース")
                    {
                        dp.JobInfo.Set("BeamHeight", GetValue("BeamHeight"));
                    }                    
                    else dp.JobInfo.Remove("BeamHeight");

                    // The double and two-layer flags apply only to types other than ベース. A "Yes"
                    // is stored as the key with value true and anything else removes the key, so
                    // LoadData reads presence as "Yes".
                    if (strPartsType != "ベース")
                    {
                        if (GetValue("IsDouble") == "Yes") dp.JobInfo.Set("IsDouble", true); else dp.JobInfo.Remove("IsDouble");
                        if (GetValue("IsDual") == "Yes") dp.JobInfo.Set("IsDual", true); else dp.JobInfo.Remove("IsDual");
                    }
                    else
                    {
                        dp.JobInfo.Remove("IsDouble");
                        dp.JobInfo.Remove("IsDual");
                    }
                    // These four values are stored as the grid strings exactly as they stand,
                    // including empty strings, without any numeric check.
                    dp.JobInfo.Set("Clearance", GetValue("Clearance"));
                    dp.JobInfo.Set("Pitch", GetValue("Pitch"));
                    dp.JobInfo.Set("StartPosition", GetValue("StartPosition"));
                    dp.JobInfo.Set("MaxRemain", GetValue("MaxRemain"));
                    if (GetValue("IsSymmetry") == "Yes") dp.JobInfo.Set("IsSymmetry", true); else dp.JobInfo.Remove("IsSymmetry");
                    if (GetValue("IsOutside") == "Yes") dp.JobInfo.Set("IsOutside", true); else dp.JobInfo.Remove("IsOutside");
                }
                else
                {
                    // For other parts types every footing key is removed, so a file saved after
                    // switching types keeps no stale values from the earlier type.
                    dp.JobInfo.Remove("FootingType");
                    dp.JobInfo.Remove("Contractor");
                    dp.JobInfo.Remove("Location");
                    dp.JobInfo.Remove("BeamHeight");
                    dp.JobInfo.Remove("BaseWidth");
                    dp.JobInfo.Remove("IsDouble");
                    dp.JobInfo.Remove("IsDual");
                    dp.JobInfo.Remove("Clearance");
                    dp.JobInfo.Remove("Pitch");
                    dp.JobInfo.Remove("StartPosition");
                    dp.JobInfo.Remove("MaxRemain");
                    dp.JobInfo.Remove("IsSymmetry");
                    dp.JobInfo.Remove("IsOutside");
                }
                // The file is written only after JobInfo has been updated, so the saved file
                // reflects the current grid.
                dp.Save(fileName);
                // The undo history is cleared after saving, so the saved state becomes the new
                // starting point.
                m_Urm.ClearUndoStack();
                m_Urm.ClearRedoStack();
            }
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// アイテムを取得する
		/// </summary>
		/// <param name="item">アイテム名</param>
		/// <returns>アイテム</returns>
		private string GetValue(string item)
		{
			try
			{
				//指定したアイテムを
				string filter = "F_Item = '" + (item ?? string.Empty).Replace("'", "''") + "'";
				// The item name has its single quotes doubled so that it can sit inside a
				// DataTable filter expression; for example, A'B becomes F_Item = 'A''B'. A null
				// item becomes an empty string. CurrentRows leaves deleted rows out of the search.
				DataRow[] rows = m_Table.Select(filter, String.Empty, DataViewRowState.CurrentRows);
				//先頭のレコードを返す
				if(rows.Length != 0) return rows[0]["F_Value"].ToString();
				// A missing item returns an empty string, the same result as a row whose value is
				// blank, so callers cannot tell the two cases apart.
				return string.Empty; ;
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// アイテムを設定する
		/// </summary>
		/// <param name="item">アイテム名</param>
		/// <param name="value">アイテム</param>
		private void SetValue(string item, string value)
		{
			try
			{
				//指定したアイテムを
				string filter = "F_Item = '" + (item ?? string.Empty).Replace("'", "''") + "'";
				// Only the first matching row is updated, and an unknown item changes nothing and
				// raises no error; AddEmptyRecord must therefore run before SetValue for a value
				// to stick.
				DataRow[] rows = m_Table.Select(filter, String.Empty, DataViewRowState.CurrentRows);
				//指定したアイテムの値を設定する
				if(rows.Length != 0) rows[0]["F_Value"] = value;
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

        /// <summary>
        /// 作図規定寸法を設定する
        /// </summary>
        private void SetDefaultDrawingArea()
        {
            // X is zeroed and DpX is removed so that SaveData does not write DpX until X changes
            // again. The 800 by 800 area stored here is what LoadData later reads to compute
            // XGrid. This method has no try block, so its exceptions reach the caller unwrapped.
            dp.X = 0.0f;
            dp.JobInfo.Remove("DpX");
            dp.JobInfo.Set("DrawingAreaX", (int)800);
            dp.JobInfo.Set("DrawingAreaY", (int)800);
        }

        #endregion


        #region 作図

        /// <summary>
        /// オブジェクトの線分の長さの合計を算出する
        /// </summary>
        /// <param name="al">オブジェクトのコレクション</param>
        /// <returns>線分の長さの合計</returns>
        private float GetTotalLength(ArrayList al)
		{
			try
			{
				// The sum covers only LineObject and ArcObject entries; any other element adds
				// nothing, and an empty list returns 0.
				float totalLength = 0.0f;
				for(int i=0; i<al.Count; i++)
				{
					// Each element is tested as a line first and as an arc only if that cast
					// fails.
					LineObject line = al[i] as LineObject;
                    ArcObject arc = al[i] as ArcObject;
                    if (line != null) totalLength += line.GetLength();
                    else if (arc != null) totalLength += arc.GetLength();
                }
                return totalLength;
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

        /// <summary>
        /// 数字記号を描く
        /// </summary>
        private void DrawLegend()
        {
            try
            {
                // The legend panel is given a 5 by 5 grid with a pitch of 5 and no margins, so the
                // coordinates below are fixed legend units independent of the main drawing.
                dpLegend.XPitch = 5.0f;
                dpLegend.YPitch = 5.0f;
                dpLegend.XGrid = 5;
                dpLegend.YGrid = 5;
                dpLegend.LeftMargin = 0;
                dpLegend.BottomMargin = 0;
                // Six entries are stacked downward from y = 23 in steps of 4, at y = 23, 19, 15,
                // 11, 7 and 3. Each text is placed 3 units to the right of its marker and 1 unit
                // above it.
                float xMargin = 5.0f;
                float yStart = 23.0f;
                float yStep = 4.0f;

                //Ｄ１０
                PointF p = new PointF(xMargin, yStart);
                // The marker shape for each bar size comes from m_Rbf, and every marker shares the
                // red colour and the 2 by 2 size set here.
                PointShapeEnum s = m_Rbf.GetBarShape("D10");
                SizeF z = new SizeF(2.0f, 2.0f);
                Color c = Color.Red;
                PointObject pointObject = new PointObject(p, "", s, z, c, 1.0f);
                dpLegend.Points.Add(pointObject);
                // One Font instance is created here and reused by all six legend strings.
                Font ft = new Font("ＭＳ ゴシック", 10);
                PointF pt = new PointF(xMargin + 3.0f, yStart + 1.0f);
                StringObject strObject = new StringObject("… D10", pt, 0.0f, ft, Color.Black);
                dpLegend.Strings.Add(strObject);
                // The step is subtracted after each entry, so the next bar size is drawn one row
                // lower.
                yStart -= yStep;
                //Ｄ１３
                p = new PointF(xMargin, yStart);
                s = m_Rbf.GetBarShape("D13");
                pointObject = new PointObject(p, "", s, z, c, 1.0f);
                dpLegend.Points.Add(pointObject);
                pt = new PointF(xMargin + 3.0f, yStart + 1.0f);
                strObject = new StringObject("… D13", pt, 0.0f, ft, Color.Black);
                dpLegend.Strings.Add(strObject);
                yStart -= yStep;
                //Ｄ１６
                p = new PointF(xMargin, yStart);
                s = m_Rbf.GetBarShape("D16");
                pointObject = new PointObject(p, "", s, z, c, 1.0f);
                dpLegend.Points.Add(pointObject);
                pt = new PointF(xMargin + 3.0f, yStart + 1.0f);
                strObject = new StringObject("… D16", pt, 0.0f, ft, Color.Black);
                dpLegend.Strings.Add(strObject);
                yStart -= yStep;
                //Ｄ１９
                p = new PointF(xMargin, yStart);
                s = m_Rbf.GetBarShape("D19");
                pointObject = new PointObject(p, "", s, z, c, 1.0f);
                dpLegend.Points.Add(pointObject);
                pt = new PointF(xMargin + 3.0f, yStart + 1.0f);
                strObject = new StringObject("… D19", pt, 0.0f, ft, Color.Black);
                dpLegend.Strings.Add(strObject);
                yStart -= yStep;
                //Ｄ２２
                p = new PointF(xMargin, yStart);
                s = m_Rbf.GetBarShape("D22");
                pointObject = new PointObject(p, "", s, z, c, 1.0f);
                dpLegend.Points.Add(pointObject);
                pt = new PointF(xMargin + 3.0f, yStart + 1.0f);
                strObject = new StringObject("… D22", pt, 0.0f, ft, Color.Black);
                dpLegend.Strings.Add(strObject);
                yStart -= yStep;
                //Ｄ２５
                p = new PointF(xMargin, yStart);
                s = m_Rbf.GetBarShape("D25");
                pointObject = new PointObject(p, "", s, z, c, 1.0f);
                dpLegend.Points.Add(pointObject);
                pt = new PointF(xMargin + 3.0f, yStart + 1.0f);
                strObject = new StringObject("… D25", pt, 0.0f, ft, Color.Black);
                // The last entry does not decrement yStart, because nothing is drawn after it.
                dpLegend.Strings.Add(strObject);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// xy軸を描く
        /// </summary>
        private void DrawBaseLine()
        {
            try
            {
                // The BaseLine layer is cleared first so that redrawing the axes replaces the old
                // ones instead of stacking new lines on top.
                dp.BaseLines.Clear(LayerEnum.BaseLine.ToString());

                // width is half the panel width and height is the full panel height, both
                // converted to world units.
                float width = dp.ConvertToWcs(dp.Width / 2);
                float height = dp.ConvertToWcs(dp.Height);

                // The horizontal axis runs from -1.5 × width to +1.5 × width, that is, three times
                // the half-width. Example: a world half-width of 400 gives an axis from -600 to
                // 600.
                PointF s = new PointF(-1.5f * width, 0.0f);
                PointF e = new PointF(1.5f * width, 0.0f);
                string text = string.Empty;
                Color color = Color.SkyBlue;
                float lineWeight = 1.0f;
                DashStyle dashStyle = DashStyle.DashDot;
                string layer = LayerEnum.BaseLine.ToString();

                LineObject lineObject = new LineObject(s, e, text, color, lineWeight, dashStyle, layer);
                dp.BaseLines.Add(lineObject);

                // The vertical axis runs from -height up to 0.5 × height, so it extends further
                // below the origin than above it.
                s = new PointF(0, -height);
                e = new PointF(0, 0.5f*height);
                text = string.Empty;

                LineObject lineObject2 = new LineObject(s, e, text, color, lineWeight, dashStyle, layer);
                dp.BaseLines.Add(lineObject2);

            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// 鉄筋の径を描く
        /// </summary>
        private void DrawDiameter(LineObject bar)
        {
            try
            {
                // Bars without a Diameter entry, and bars that are neither horizontal nor
                // vertical, get no label.
                if (!bar.Info.Contains("Diameter")) return;
                if (!bar.IsHorizontal && !bar.IsVertical) return;

                string s = bar.Info["Diameter"].ToString();
                // The tag joins the endpoint coordinates. Example: a bar from (0,0) to (500,0)
                // gives "0,0|500,0". The label is tied to these exact coordinates, and
                // EraseDiameter builds the same string to find it again.
                string tag = bar.Sx.ToString() + "," + bar.Sy.ToString() + "|" +
                            bar.Ex.ToString() + "," + bar.Ey.ToString();

                // If a label with this tag already exists but shows a different diameter, only its
                // text is updated and no new string is added.
                for (int i = 0; i < dp.Strings.Count; i++)
                {
                    if (dp.Strings[i].Tag == tag && dp.Strings[i].Text != s)
                    {
                        dp.Strings[i].Text = s;
                        return;
                    }
                }

                string layer = bar.Layer;
                // The text is measured in pixels on a temporary Graphics object and then converted
                // to world units, so the offsets below scale with the zoom.
                Graphics g = dp.CreateGraphics();
                SizeF sizeF = g.MeasureString(s, m_Font);
                g.Dispose();

                System.Drawing.Size sz = new Size((int)sizeF.Width, (int)sizeF.Height);
                sizeF = dp.ConvertToWcs(sz);
                float margin = 20.0f;
                string[] layerNames = new string[] { layer };

                // No label is added if any string on the bar's layer already shows this diameter
                // text, so bars of the same size on one layer share a single label.
                if (dp.Strings.SearchByText(layerNames, s).Count == 0)
                {
                    // Horizontal bars on BaseBar or Parts get an upright label whose right edge
                    // sits margin to the right of the midpoint, one margin below it. Any layer and
                    // orientation combination not listed here gets no label.
                    if ((bar.Layer == LayerEnum.BaseBar.ToString()  ||
                        bar.Layer == LayerEnum.Parts.ToString()) && bar.IsHorizontal)
                    {
                        PointF p = new PointF(bar.MidPoint.X + margin - sizeF.Width, bar.MidPoint.Y - margin);
                        StringObject stringObject = new StringObject(s, p, 0.0f, m_Font, System.Drawing.Color.Black, layer);
                        stringObject.Tag = tag;
                        dp.Strings.Add(stringObject);
                    }
                    else if ((bar.Layer == LayerEnum.Stirrup.ToString() ||
                            bar.Layer == LayerEnum.Parts.ToString()) && bar.IsVertical)
                    {
                        // Vertical bars on Stirrup or Parts get a label rotated by -90 degrees,
                        // offset one margin right and one margin up from the midpoint.
                        PointF p = new PointF(bar.MidPoint.X + margin, bar.MidPoint.Y + margin);
                        StringObject stringObject = new StringObject(s, p, -90.0f, m_Font, System.Drawing.Color.Black, layer);
                        stringObject.Tag = tag;
                        dp.Strings.Add(stringObject);
                    }
                }
            }
            catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

        /// <summary>
        /// 鉄筋の径を描く
        /// </summary>
        private void DrawDiameter(PolylineObject bar)
        {
            try
            {
                // Unlike the LineObject overload, no orientation check happens here; the segment
                // loop below picks a suitable segment instead.
                if (!bar.Info.Contains("Diameter")) return;

                string s = bar.Info["Diameter"].ToString();
                // The tag uses the polyline's overall start and end points, not those of the
                // segment that receives the label.
                string tag = bar.Sx.ToString() + "," + bar.Sy.ToString() + "|" +
                            bar.Ex.ToString() + "," + bar.Ey.ToString();

                for (int i = 0; i < dp.Strings.Count; i++)
                {
                    if (dp.Strings[i].Tag == tag && dp.Strings[i].Text != s)
                    {
                        dp.Strings[i].Text = s;
                        return;
                    }
                }

                string layer = bar.Layer;
                Graphics g = dp.CreateGraphics();
                SizeF sizeF = g.MeasureString(s, m_Font);
                g.Dispose();
                
                System.Drawing.Size sz = new Size((int)sizeF.Width, (int)sizeF.Height);
                sizeF = dp.ConvertToWcs(sz);
                float margin = 20.0f;

                // The first segment whose orientation suits the layer receives the label, and the
                // method returns, so each call adds at most one label.
                for (int i = 0; i < bar.Lines.Length; i++)
                {
                    LineObject l = bar.Lines[i];
                    if ((bar.Layer == LayerEnum.BaseBar.ToString() ||
                        bar.Layer == LayerEnum.Parts.ToString()) && l.IsHorizontal)
                    {
                        // A horizontal segment gets its label to the left of the midpoint, shifted
                        // by the margin plus the text width, and one margin below it.
                        PointF p = new PointF(l.MidPoint.X - margin - sizeF.Width, l.MidPoint.Y - margin);
                        StringObject pointObject = new StringObject(s, p, 0.0f, m_Font, System.Drawing.Color.Black, layer);
                        pointObject.Tag = tag;
                        dp.Strings.Add(pointObject);
                        return;
                    }
                    else if ((bar.Layer == LayerEnum.Stirrup.ToString() ||
                            bar.Layer == LayerEnum.Parts.ToString()) && l.IsVertical)
                    {
                        // A vertical segment gets a rotated label shifted left by 1.5 margins plus
                        // the text height, and down by one margin plus the text width.
                        PointF p = new PointF(l.MidPoint.X - 1.5f * margin - sizeF.Height, l.MidPoint.Y - margin - sizeF.Width);
                        StringObject pointObject = new StringObject(s, p, -90.0f, m_Font, System.Drawing.Color.Black, layer);
                        pointObject.Tag = tag;
                        dp.Strings.Add(pointObject);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// 寸法線を描く
        /// </summary>
        /// <param name="bar">鉄筋</param>
        private void DrawLength(LineObject bar)
        {
            try
            {
                // The label shows the bar length rounded by Rbf.RoundValue with zero decimal
                // places.
                float barLength = bar.GetLength();
                string s = Rbf.RoundValue((decimal)barLength, 0).ToString();
                string layer = LayerEnum.Dimension.ToString();

                Graphics g = dp.CreateGraphics();
                SizeF sizeF = g.MeasureString(s, m_Font);
                g.Dispose();

                System.Drawing.Size sz = new Size((int)sizeF.Width, (int)sizeF.Height);
                sizeF = dp.ConvertToWcs(sz);
                float margin = 20.0f;
                // The angle is measured at the Left endpoint, which is also the pivot for the
                // rotation below.
                float angle = bar.GetAngle(bar.Left);

                // The label position is worked out on a horizontal line of the same length
                // starting at Left, then rotated by the bar's angle so that the text follows the
                // bar. Example: a length of 1000 from (0,0) gives a midpoint of (500,0) and a
                // point of (520,-20) before rotation.
                PointF p1 = bar.Left;
                PointF p2 = new PointF(p1.X + barLength, p1.Y);
                SYRALIO.LineObject uObj = new SYRALIO.LineObject(p1, p2);

                PointF p = uObj.MidPoint;
                PointF p3 = new PointF(p.X + margin, p.Y - margin);
                // For vertical bars the point is moved above the line instead of below it, by one
                // margin plus the text height.
                if(bar.IsVertical) p3 = new PointF(p.X + margin, p.Y + margin + sizeF.Height);
                p3 = SYRALIO.DrawingPanel.GetRotatedPoint(p3, p1, angle);
                StringObject stringObject = new StringObject(s, p3, -angle, m_Font,
                    System.Drawing.Color.Blue, layer);
                // All length labels of one layer share the tag "layer|Length", unlike diameter
                // labels, which are tagged per bar.
                stringObject.Tag = bar.Layer + "|Length";
                dp.Strings.Add(stringObject);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }



        /// <summary>
        /// 寸法線を描く
        /// </summary>
        /// <param name="bar">鉄筋</param>
        private void DrawLength(PolylineObject bar)
        {
            try
            {
                for (int i = 0; i < bar.Lines.Length; i++)
                {
                    LineObject l = bar.Lines[i];
                    // Each segment takes the polyline's layer before it is drawn, so its length
                    // label carries the polyline's tag; this changes the layer stored on the
                    // segment object itself.
                    l.Layer = bar.Layer;
                    DrawLength(l);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }


        /// <summary>
        /// 角度を描く
        /// </summary>
        /// <param name="lines">鉄筋</param>
        private void DrawAngle(Lines lines)
        {
            try
            {
                // Fewer than two lines cannot form an angle, and this check is also what ends the
                // recursion below.
                if (lines.Count < 2) return;
                ArrayList al = new ArrayList();
                al.Add(lines[0]);
                // The group starts with lines[0], and m_Rbf.CollectBlocks adds related objects
                // from dp to the same list.
                m_Rbf.CollectBlocks(al, dp, lines[0]);

                List<LineObject> barArraylist = new List<LineObject>();
                for (int i = 0; i < al.Count; i++)
                {
                    LineObject bar = al[i] as LineObject;
                    if (bar != null) barArraylist.Add(bar);
                }

                // Angles are labelled between neighbouring bars in the order the list holds them,
                // so n bars give at most n - 1 labels.
                for (int i = 0; i < barArraylist.Count - 1; i++)
                {
                    LineObject bar1 = barArraylist[i];
                    LineObject bar2 = barArraylist[i + 1];
                    DrawAngle(bar1, bar2, bar1.Layer + "|LineAngle");
                }

                // Every bar of the group is removed from the caller's collection, working
                // backwards so that the removals do not shift indexes still to be checked.
                // lines[0] is always in the group, so the count drops on every pass and the
                // recursion ends.
                for (int i = lines.Count - 1; i >= 0; i--)
                {
                    LineObject bar = lines[i];
                    if (al.Contains(bar)) lines.Remove(bar);
                }

                // The next call handles the next group among the bars that remain.
                DrawAngle(lines);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// 角度を描く
        /// </summary>
        /// <param name="bar1">鉄筋</param>
        /// <param name="bar2">鉄筋</param>
        private void DrawAngle(LineObject bar1, LineObject bar2, string tag)
        {
            try
            {
                // A bisector of length 1000 is built between the two bars; when none is returned,
                // no label is drawn.
                LineObject angleBisector = dp.GetAngleBisector(bar1, bar2, 1000.0f);

                if (angleBisector == null) return;

                // Angles within 1 degree of 0, 90 or 180 get no label; for example, 89.5 is
                // skipped and 88.9 is labelled.
                float angle = DrawingPanel.GetAngleOfLines(bar1, bar2);
                if (Math.Abs(angle - 0.0f) < 1.0f ||
                    Math.Abs(angle - 90.0f) < 1.0f ||
                    Math.Abs(angle - 180.0f) < 1.0f) return;
                // The label sits 50 units along the bisector, doubled to 100 for angles under 90
                // degrees.
                float sx = 50.0f;
                if (angle < 90.0f) sx = 2.0f * sx;
                // The "0°" format rounds to whole degrees, so 134.6 shows as "135°".
                string s = angle.ToString("0°");
                string layer = LayerEnum.Dimension.ToString();

                Graphics g = dp.CreateGraphics();
                SizeF sizeF = g.MeasureString(s, m_Font);
                g.Dispose();

                System.Drawing.Size sz = new Size((int)sizeF.Width, (int)sizeF.Height);
                sizeF = dp.ConvertToWcs(sz);
                PointF point = PointF.Empty;
                float PI = (float)Math.PI;

                // Four cases depend on whether the bisector points up and whether it starts at its
                // left end. Each one moves px away from the bisector start by sx times the cosine
                // of the bisector's angle, takes y from the bisector at px, and centres the text
                // horizontally on that point.
                if (angleBisector.IsUpward)
                {
                    if (angleBisector.Start.Equals(angleBisector.Left))
                    {
                        float radian = angleBisector.GetAngle(angleBisector.Left) * PI / 180.0f;
                        float cos = (float)Math.Cos((double)radian);
                        float tan = (float)Math.Tan((double)radian);

                        // An extra shift of text height divided by the tangent is added here.
                        // Example: sx = 50, a 45-degree angle and a height of 10 give about Sx +
                        // 35.4 + 10.
                        float px = angleBisector.Sx + sx * cos + sizeF.Height / tan;
                        float py = angleBisector.GetY(px);
                        point = new PointF(px - sizeF.Width / 2.0f, py);
                    }
                    else
                    {
                        // For a bisector that starts at its right end, the angle is reduced by 180
                        // degrees and px moves leftward from the start.
                        float radian = (angleBisector.GetAngle(angleBisector.Right) - 180.0f) * PI / 180.0f;
                        float cos = (float)Math.Cos((double)radian);

                        float px = angleBisector.Sx - sx * cos;
                        float py = angleBisector.GetY(px);
                        point = new PointF(px - sizeF.Width / 2.0f, py);
                    }
                }
                else
                {
                    if (angleBisector.Start.Equals(angleBisector.Left))
                    {
                        // For a downward bisector that starts at its left end, the angle is
                        // measured as 360 minus the stated angle, and px moves rightward.
                        float radian = (360.0f - angleBisector.GetAngle(angleBisector.Left)) * PI / 180.0f;
                        float cos = (float)Math.Cos((double)radian);

                        float px = angleBisector.Sx + sx * cos;
                        float py = angleBisector.GetY(px);
                        point = new PointF(px - sizeF.Width / 2.0f, py);
                    }
                    else
                    {
                        float radian = (180.0f - angleBisector.GetAngle(angleBisector.Right)) * PI / 180.0f;
                        float cos = (float)Math.Cos((double)radian);
                        float tan = (float)Math.Tan((double)radian);

                        // This mirrors the first case: px moves leftward, and the
                        // height-over-tangent shift is subtracted.
                        float px = angleBisector.Sx - sx * cos - sizeF.Height / tan;
                        float py = angleBisector.GetY(px);
                        point = new PointF(px - sizeF.Width / 2.0f, py);
                    }
                }


                // Angle labels are green, upright, on the Dimension layer, and carry the caller's
                // tag, which lets them be erased by layer.
                StringObject stringObject = new StringObject(s, point, 0.0f, m_Font, System.Drawing.Color.Green, layer);
                stringObject.Tag = tag;
                dp.Strings.Add(stringObject);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Labels the angle between each pair of consecutive segments in each polyline. Before
        /// drawing, the first segment of each pair takes the polyline's layer.
        /// </summary>
        private void DrawAngle(Polylines polylines)
        {
            try
            {
                for (int i = 0; i < polylines.Count; i++)
                {
                    PolylineObject p = polylines[i];
                    for (int j = 0; j < p.Lines.Length - 1; j++)
                    {
                        LineObject bar1 = p.Lines[j];
                        LineObject bar2 = p.Lines[j + 1];
                        bar1.Layer = p.Layer;
                        DrawAngle(bar1, bar2, p.Layer + "|PolylineAngle");                        
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }


        /// <summary>
        /// ポリラインの角度を描く
        /// </summary>
        /// <param name="layer">レーヤー</param>
        private void DrawPolylineAngle(string layer)
        {
            try
            {
                // EraseAngle is called with the same tag that DrawAngle(Polylines) gives its
                // labels, before new ones are drawn, so redrawing a layer does not stack copies.
                EraseAngle(layer + "|PolylineAngle");
                Polylines polylines = dp.Polylines.SearchByLayer(layer);
                DrawAngle(polylines);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        #endregion

        #region 消去

        /// <summary>
        /// 鉄筋の径を消去する
        /// </summary>
        /// <param name="bar">鉄筋</param>
        private void EraseDiameter(LineObject bar)
        {
            try
            {
                // Bars without a Diameter entry return at once, since DrawDiameter never labels
                // them.
                if (!bar.Info.Contains("Diameter")) return;

                string s = bar.Info["Diameter"].ToString();
                // The tag must be built the same way as in DrawDiameter, so a bar whose endpoints
                // have moved since drawing no longer matches its old label.
                string tag = bar.Sx.ToString() + "," + bar.Sy.ToString() + "|" +
                            bar.Ex.ToString() + "," + bar.Ey.ToString();

                // The loop runs backwards so that removing an entry does not shift the indexes
                // still to be visited; every string with the matching tag is removed.
                for (int i = dp.Strings.Count - 1; i >= 0; i--)
                {
                    if (dp.Strings[i].Tag == tag) dp.Strings.Remove(i);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// 鉄筋の径を消去する
        /// </summary>
        /// <param name="bar">鉄筋</param>
        private void EraseDiameter(PolylineObject bar)
        {
            try
            {
                if (!bar.Info.Contains("Diameter")) return;

                string s = bar.Info["Diameter"].ToString();
                // The tag uses the polyline's overall start and end points, the same as in
                // DrawDiameter(PolylineObject).
                string tag = bar.Sx.ToString() + "," + bar.Sy.ToString() + "|" +
                            bar.Ex.ToString() + "," + bar.Ey.ToString();

                // All strings with the matching tag are removed, again from the end, so that
                // removals do not shift the entries still to be visited.
                for (int i = dp.Strings.Count - 1; i >= 0; i--)
                {
                    if (dp.Strings[i].Tag == tag) dp.Strings.Remove(i);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        #endregion
    }
}
