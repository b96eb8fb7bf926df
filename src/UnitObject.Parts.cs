// ================================================================================
//		UnitObject 2点を結んだﾕﾆｯﾄに沿って配置される鉄筋ｵﾌﾞｼﾞｪｸﾄ
// ================================================================================
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using SYRALIO;

namespace RebarFactory
{
	/// <summary>
	/// ﾕﾆｯﾄｵﾌﾞｼﾞｪｸﾄｸﾗｽ
	/// </summary>
	public partial class UnitObject : IDisposable
	{
		/// <summary>
		/// ﾕﾆｯﾄ部材ﾌｧｲﾙを読み込む
		/// </summary>
		/// <param name="unitPartsFile">ﾕﾆｯﾄ部材ﾌｧｲﾙ名</param>
		public void LoadUnitParts(string unitPartsFile)
		{
			// These are declared outside the try so the finally block can dispose or close
			// whatever was opened before a failure, including when the file check or ReadXml
			// throws.
			DataSet dsUnitParts = null;
			FileStream fs = null;
			XmlTextReader xmlReader = null;

			try 
			{
				// ﾕﾆｯﾄ部材ﾌｧｲﾙ
				string path = m_Rbf.CurrentJobFolder + "\\" + unitPartsFile + ".UnitParts.xml";
				// The path is the job folder, a backslash, the given name and ".UnitParts.xml".
				// The catch below also rewraps this exception, so its message gets the class and
				// method suffix a second time.
				if (! File.Exists(path))
					throw new ApplicationException("下記のﾕﾆｯﾄ部材ﾌｧｲﾙが見つかりません。(" + m_ClassName + ".LoadUnitParts)\n " + path);

				dsUnitParts = new DataSet("Rbf");

				// ﾌｧｲﾙのｵｰﾌﾟﾝ
				fs = new FileStream(path, FileMode.Open);
				xmlReader = new XmlTextReader(fs);
				// With no resolver set, the reader fetches no external DTDs or entities referenced
				// by the file.
				xmlReader.XmlResolver = null;

				// ﾕﾆｯﾄ部材ﾃｰﾌﾞﾙに格納
				dsUnitParts.ReadXml(xmlReader);
				// The reader and stream are closed as soon as ReadXml has filled the DataSet. The
				// finally block closes the reader again only if it is still open.
				xmlReader.Close();
                
				fs.Close();

				// 重量の算出
				float weight = 0.0f;

				// ﾕﾆｯﾄの単価の種類
				if (dsUnitParts.Tables.Contains("Price"))
				{
					// Only the first Price row is read. If the table, its rows or the F_PriceType
					// column are missing, m_PriceType keeps whatever value it already had.
					if (dsUnitParts.Tables["Price"].Rows.Count > 0
						&& dsUnitParts.Tables["Price"].Columns.Contains("F_PriceType"))
						m_PriceType = dsUnitParts.Tables["Price"].Rows[0]["F_PriceType"].ToString();
				}
				
				// If there is no UnitParts table, no rows are added, m_Weight becomes 0, and
				// SetCutTable only sees rows already in m_PartsTable.
				if (dsUnitParts.Tables.Contains("UnitParts"))
				{
					for (int i = 0; i < dsUnitParts.Tables["UnitParts"].Rows.Count; i++)
					{
						DataRow rowUnitParts = dsUnitParts.Tables["UnitParts"].Rows[i];
						// A missing or non-numeric F_Length or F_Quantity makes Convert throw. The
						// catch rewraps that as an ApplicationException, and rows added before it
						// stay in m_PartsTable.
						float singleWeight = Rbf.GetBarWeight(rowUnitParts["F_Parts"].ToString());
						float length = Convert.ToSingle(rowUnitParts["F_Length"]);
						int quantity = Convert.ToInt32(rowUnitParts["F_Quantity"]);
						
						// 部材表
						DataRow newRow1 = m_PartsTable.NewRow();
						newRow1["F_Name"] = rowUnitParts["F_Name"];
						newRow1["F_Parts"] = rowUnitParts["F_Parts"];
						newRow1["F_Length"] = length;
						// The weight of one bar is the GetBarWeight value times length/1000. For
						// example, a value of 0.995 with F_Length 2000 and F_Quantity 3 gives
						// F_Weight 1.99 and F_SubTotal 5.97.
						newRow1["F_Weight"] = singleWeight * length / 1000f;
						newRow1["F_Quantity"] = quantity;
						newRow1["F_SubTotal"] = quantity * singleWeight * length / 1000f;
						// Here the order is looked up by the part name read from the file.
						// SetPartsTable passes a layer name to GetPartsOrder instead.
						newRow1["F_Order"] = GetPartsOrder(newRow1["F_Name"].ToString());	// 部材順番
						m_PartsTable.Rows.Add(newRow1);

						// The running total repeats the F_SubTotal formula, so m_Weight equals the
						// sum of the subtotals of the rows added by this call.
						weight += (quantity * singleWeight * length / 1000f);
					}
				}

				// The unit length is the line length less both clearances. For example, a 5000
				// line with clearances of 50 and 50 gives 4900. Without a line object, m_Length is
				// 0.
				if (m_LObject != null)
				{
					// ﾕﾆｯﾄ線分の長さ
					m_Length = m_LObject.GetLength() - m_LeftClearance - m_RightClearance;

					// ﾕﾆｯﾄ線分に「Length」属性があったら
					if (m_LObject.Info.ContainsKey("Length"))
					{
						// A "Length" attribute replaces the measured line length, but both
						// clearances are still subtracted: a Length of 4800 gives 4700 in the
						// example above.
						float unitLength = Convert.ToSingle(m_LObject.Info["Length"]);
						m_Length = unitLength - m_LeftClearance - m_RightClearance;
					}
				}
				else
					m_Length = 0.0f;

				// m_Weight covers only the rows read from the file in this call, not rows that
				// SetPartsTable adds later.
				m_Weight = weight;

				// This must run after m_PartsTable is filled, because the cut table is built by
				// merging its rows. m_CutTable is not cleared here, so calling this again adds to
				// the counts already present.
				SetCutTable();	// 切断表の作成
			}
			catch(Exception ex)
			{
				// Every failure reaches the caller as an ApplicationException whose message ends
				// with the class and method name. Only the original message text is carried over.
				throw new ApplicationException(ex.Message + "(" + m_ClassName + ".LoadUnitParts)");
			}
			finally
			{
				// The DataSet is only a temporary holder; the parts data lives on in m_PartsTable,
				// so it is disposed on every path.
				if (dsUnitParts != null)
					dsUnitParts.Dispose();

				// ﾌｧｲﾙのｸﾛｰｽﾞ
				if (xmlReader != null && xmlReader.ReadState != ReadState.Closed)
					xmlReader.Close();

				if (fs != null)
					fs.Close();
			}
		}


		/// <summary>
		/// 比較
		/// </summary>
		/// <param name="target">比較ﾀｰｹﾞｯﾄの線分ｵﾌﾞｼﾞｪｸﾄ</param>
		/// <returns>同じならば true を返す</returns>
		public bool Equals(LineObject target)
		{
			// Both target and m_LObject are dereferenced without a check, so neither may be null.
			// Layer, name and length must match exactly, with lengths compared as floats.
			if (target.Layer != m_LObject.Layer)
				return false;
			if (target.Name != m_LObject.Name)
				return false;

			if (target.GetLength() != m_LObject.GetLength())
				return false;

			// Each optional attribute is compared as a string only when both lines carry it. A key
			// present on just one side does not make the lines unequal.
			if (target.Info.ContainsKey("FootingTopLevel") && m_LObject.Info.ContainsKey("FootingTopLevel"))
			{
				if (target.Info["FootingTopLevel"].ToString() != m_LObject.Info["FootingTopLevel"].ToString())
					return false;
			}
			if (target.Info.ContainsKey("LeftClearance") && m_LObject.Info.ContainsKey("LeftClearance"))
			{
				if (target.Info["LeftClearance"].ToString() != m_LObject.Info["LeftClearance"].ToString())
					return false;
			}
			if (target.Info.ContainsKey("RightClearance") && m_LObject.Info.ContainsKey("RightClearance"))
			{
				if (target.Info["RightClearance"].ToString() != m_LObject.Info["RightClearance"].ToString())
					return false;
			}
			if (target.Info.ContainsKey("StartPosition") && m_LObject.Info.ContainsKey("StartPosition"))
			{
				if (target.Info["StartPosition"].ToString() != m_LObject.Info["StartPosition"].ToString())
					return false;
			}
			if (target.Info.ContainsKey("MaxRemain") && m_LObject.Info.ContainsKey("MaxRemain"))
			{
				if (target.Info["MaxRemain"].ToString() != m_LObject.Info["MaxRemain"].ToString())
					return false;
			}
			if (target.Info.ContainsKey("ExtLeft") && m_LObject.Info.ContainsKey("ExtLeft"))
			{
				if (target.Info["ExtLeft"].ToString() != m_LObject.Info["ExtLeft"].ToString())
					return false;
			}
			if (target.Info.ContainsKey("ExtRight") && m_LObject.Info.ContainsKey("ExtRight"))
			{
				if (target.Info["ExtRight"].ToString() != m_LObject.Info["ExtRight"].ToString())
					return false;
			}
			// For IsSymmetry and IsOutside only whether the key is present must agree; their
			// values are never compared.
			if (target.Info.ContainsKey("IsSymmetry") != m_LObject.Info.ContainsKey("IsSymmetry"))
				return false;
			if (target.Info.ContainsKey("IsOutside") != m_LObject.Info.ContainsKey("IsOutside"))
				return false;
			if (target.Info.ContainsKey("Length") && m_LObject.Info.ContainsKey("Length"))
			{
				if (target.Info["Length"].ToString() != m_LObject.Info["Length"].ToString())
					return false;
			}
			
			// 層名により比較対象を決定
			if (target.Layer == LayerEnum.Beam.ToString())
			{
				// 基礎梁
			}
			else if (target.Layer == LayerEnum.Base.ToString())
			{
				// ベース基礎

				if (target.Info.ContainsKey("BaseBar") && m_LObject.Info.ContainsKey("BaseBar"))
				{
					// On the Base layer the BaseBar attribute decides equality, again only when
					// both lines have it. Beam-layer lines get no extra check beyond the common
					// ones above.
					string x1 = target.Info["BaseBar"].ToString();
					string x2 = m_LObject.Info["BaseBar"].ToString();
					if (x1 != x2)
						return false;
				}
			}
			else
			{
				// スタンド基礎、スタンド変形基礎

				if (target.Info.ContainsKey("Stirrup") && m_LObject.Info.ContainsKey("Stirrup"))
				{
					// Before comparing, 西側 becomes 北側 and 東側 becomes 南側. Stirrup texts that differ
					// only in using west/east instead of north/south therefore count as equal.
					string x1 = target.Info["Stirrup"].ToString().Replace("西側", "北側").Replace("東側", "南側");
					string x2 = m_LObject.Info["Stirrup"].ToString().Replace("西側", "北側").Replace("東側", "南側");
					if (x1 != x2)
						return false;
				}
			}
			
			return true;
		}

		/// <summary>
		/// 部品表の作成
		/// </summary>
		/// <returns>重量の合計（ｱｸﾞﾘｶﾞﾄを含む）</returns>
		public float SetPartsTable()		
		{
			// This appends rows to m_PartsTable and returns the sum of F_SubTotal over the whole
			// table. That sum includes rows already loaded by LoadUnitParts, and repeated calls
			// keep adding more rows.
			try
			{
				// ﾎﾟｲﾝﾄｵﾌﾞｼﾞｪｸﾄ	
				for (int i = 0; i < m_Dp.Points.Count; i++)
				{
					PointObject pointObject = m_Dp.Points[i];

					// 層の名前から区別名に変換する
					string name = string.Empty;
					// Layers other than upper main, lower main and mid bar, the transmit bar layer
					// included, all get the name ベース補助筋.
					if (pointObject.Layer == LayerEnum.UpperMainBar.ToString())
						name = "主筋（上）";
					else if (pointObject.Layer == LayerEnum.LowerMainBar.ToString())
						name = "主筋（下）";
					else if (pointObject.Layer == LayerEnum.MidBar.ToString())
						name = "腹筋";
					else 
						name = "ベース補助筋";

					string parts = string.Empty;
					if (pointObject.Info.ContainsKey("Diameter"))
						parts = pointObject.Info["Diameter"].ToString();
					float length = m_Length;

					// Transmit-bar points use the unit length plus both extensions. For example,
					// m_Length 4900 with extensions of 100 and 200 gives 5200.
					if (pointObject.Layer == LayerEnum.TransmitBar.ToString())
						length = m_Length + m_ExtLeft + m_ExtRight;
					// 換気孔補強筋
					if (m_VentHoles != null
						&& (name == "主筋（上）" || name == "腹筋"))
					{
						// When vent holes exist, each upper main bar or mid bar point counts once
						// for every divided segment, using that segment's own length instead of
						// m_Length.
						List<LineObject> dividedBarLines = GetDividedBarLines();
						for (int j = 0; j < dividedBarLines.Count; j++)
						{
							LineObject dividedBarLine = dividedBarLines[j];
							length = dividedBarLine.GetLength();

							// ﾃｰﾌﾞﾙに ﾊﾟｰﾂ ｷｰ ﾌｨｰﾙﾄﾞがあるか
							string filter = "F_Name = '" + name + "'"
								+ " AND F_Parts = '" + parts.Replace("'", "''") + "'"
								+ " AND F_Length = " + length.ToString();
							// Rows merge on name, bar type and length together. Quotes in the bar
							// type are doubled so the filter expression stays valid. The length
							// goes into the filter through float ToString, so a match depends on
							// that text equalling the stored value.
							DataRow[] rows = m_PartsTable.Select(filter, string.Empty, DataViewRowState.CurrentRows);
							if (rows.Length == 0)
							{
								// ﾃｰﾌﾞﾙに ﾊﾟｰﾂ ｷｰ ﾌｨｰﾙﾄﾞが無ければ
								DataRow newRow = m_PartsTable.NewRow();
								newRow["F_Name"] = name;			// 名前
								newRow["F_Parts"] = parts;			// 種類
								newRow["F_Length"] = length;		// 長さ
								newRow["F_Weight"] = Rbf.GetBarWeight(parts)*length/1000f;	// 重量
								newRow["F_Quantity"] = 1;			// 本数（ｽﾄｯｸｿﾙﾄしているので１を代入）
								newRow["F_SubTotal"] = Rbf.GetBarWeight(parts) * length / 1000f;
								newRow["F_Order"] = GetPartsOrder(pointObject.Layer);	// 部材順番
								m_PartsTable.Rows.Add(newRow);
							}
							else
							{
								// ﾃｰﾌﾞﾙに ﾊﾟｰﾂ ｷｰ ﾌｨｰﾙﾄﾞが見つかったら
								DataRow row = rows[0];
								// Each point stands for one bar, so a match adds 1 and the
								// subtotal is recomputed from the new quantity. For example,
								// quantity 2 becomes 3, and with a bar weight of 0.56 and length
								// 1000 the subtotal becomes 1.68.
								row["F_Quantity"] = Convert.ToInt32(row["F_Quantity"]) + 1;
								row["F_SubTotal"] = Convert.ToInt32(row["F_Quantity"]) * Rbf.GetBarWeight(parts) * length / 1000f;
							}
						}
					}
					else
					{
						// ﾃｰﾌﾞﾙに ﾊﾟｰﾂ ｷｰ ﾌｨｰﾙﾄﾞがあるか
						string filter = "F_Name = '" + name + "'"
							+ " AND F_Parts = '" + parts.Replace("'", "''") + "'"
							+ " AND F_Length = " + length.ToString();
						// This is the same merge as in the vent-hole branch, for a single bar of
						// the length chosen above.
						DataRow[] rows = m_PartsTable.Select(filter, string.Empty, DataViewRowState.CurrentRows);
						if (rows.Length == 0)
						{
							// ﾃｰﾌﾞﾙに ﾊﾟｰﾂ ｷｰ ﾌｨｰﾙﾄﾞが無ければ
							DataRow newRow = m_PartsTable.NewRow();
							newRow["F_Name"] = name;			// 名前
							newRow["F_Parts"] = parts;			// 種類
							newRow["F_Length"] = length;		// 長さ
							newRow["F_Weight"] = Rbf.GetBarWeight(parts)*length/1000f;	// 重量
							newRow["F_Quantity"] = 1;			// 本数（ｽﾄｯｸｿﾙﾄしているので１を代入）
							newRow["F_SubTotal"] = Rbf.GetBarWeight(parts) * length / 1000f;
							newRow["F_Order"] = GetPartsOrder(pointObject.Layer);	// 部材順番
							m_PartsTable.Rows.Add(newRow);
						}
						else
						{
							// ﾃｰﾌﾞﾙに ﾊﾟｰﾂ ｷｰ ﾌｨｰﾙﾄﾞが見つかったら
							DataRow row = rows[0];
							row["F_Quantity"] = Convert.ToInt32(row["F_Quantity"]) + 1;
							row["F_SubTotal"] = Convert.ToInt32(row["F_Quantity"]) * Rbf.GetBarWeight(parts) * length / 1000f;
						}
					}
				}
				
				// 線分ｵﾌﾞｼﾞｪｸﾄ -------------------------------------------------
				// ｽﾀｰﾗｯﾌﾟ
				Lines stirrups = m_Dp.Lines.SearchByLayer(LayerEnum.Stirrup.ToString());
				// Only the first stirrup line supplies the diameter. The length comes from
				// GetPartsLength over all the stirrup lines, and the count comes from
				// m_NofStirrups, not from the number of lines.
				if (stirrups.Count > 0)
				{
					LineObject stirrup = stirrups[0];

					string parts = string.Empty;
					if (stirrup.Info.ContainsKey("Diameter"))
						parts = stirrup.Info["Diameter"].ToString();

					float length = GetPartsLength(stirrups);
					BendingTypeEnum type = GetBendingType(stirrups);
					// When the bending type is Other or Nothing, a TotalLength attribute on the
					// first line replaces the computed length.
					if (type == BendingTypeEnum.Other || type == BendingTypeEnum.Nothing)
					{
						if (stirrup.Info.ContainsKey("TotalLength"))
							length = Convert.ToSingle(stirrup.Info["TotalLength"]);	
					}

					float singleWeight = Rbf.GetBarWeight(parts);
						
					DataRow newRow1 = m_PartsTable.NewRow();
					newRow1["F_Name"] = "スターラップ";
					newRow1["F_Parts"] = parts;
					newRow1["F_Length"] = length;
					newRow1["F_Weight"] = singleWeight * length / 1000f;
					// Stirrup rows are added without merging, so stirrups drawn as lines and as
					// polylines produce two separate rows.
					newRow1["F_Quantity"] = m_NofStirrups;
					newRow1["F_SubTotal"] = m_NofStirrups * singleWeight * length / 1000f;
					newRow1["F_Order"] = GetPartsOrder(stirrup.Layer);	// 部材順番
					m_PartsTable.Rows.Add(newRow1);
				}

				// ﾎﾟﾘﾗｲﾝｵﾌﾞｼﾞｪｸﾄ -------------------------------------------------
				// ｽﾀｰﾗｯﾌﾟ
				Polylines stirrup2s = m_Dp.Polylines.SearchByLayer(LayerEnum.Stirrup.ToString());
				// Stirrups drawn as polylines take their length from the polyline's total length,
				// unless a Length attribute overrides it.
				if (stirrup2s.Count > 0)
				{
					PolylineObject stirrup = stirrup2s[0];

					string parts = string.Empty;
					if (stirrup.Info.ContainsKey("Diameter"))
						parts = stirrup.Info["Diameter"].ToString();

					float length = stirrup.GetTotalLength();
					if (stirrup.Info.ContainsKey("Length"))
						length = Convert.ToSingle(stirrup.Info["Length"]);	

					float singleWeight = Rbf.GetBarWeight(parts);
						
					DataRow newRow1 = m_PartsTable.NewRow();
					newRow1["F_Name"] = "スターラップ";
					newRow1["F_Parts"] = parts;
					newRow1["F_Length"] = length;
					newRow1["F_Weight"] = singleWeight * length / 1000f;
					newRow1["F_Quantity"] = m_NofStirrups;
					newRow1["F_SubTotal"] = m_NofStirrups * singleWeight * length / 1000f;
					newRow1["F_Order"] = GetPartsOrder(stirrup.Layer);	// 部材順番
					m_PartsTable.Rows.Add(newRow1);
				}

				// 線分ｵﾌﾞｼﾞｪｸﾄ -------------------------------------------------
				// ﾍﾞｰｽ
				Lines baseBars = m_Dp.Lines.SearchByLayer(LayerEnum.BaseBar.ToString());
				// Base bars follow the same rules as the stirrup lines above, with the count taken
				// from m_NofBaseBars.
				if (baseBars.Count > 0)
				{
					LineObject baseBar = baseBars[0];

					string parts = string.Empty;
					if (baseBar.Info.ContainsKey("Diameter"))
						parts = baseBar.Info["Diameter"].ToString();

					float length = GetPartsLength(baseBars);
					BendingTypeEnum type = GetBendingType(baseBars);
					if (type == BendingTypeEnum.Other || type == BendingTypeEnum.Nothing)
					{
						if (baseBar.Info.ContainsKey("TotalLength"))
							length = Convert.ToSingle(baseBar.Info["TotalLength"]);	
					}
					
					float singleWeight = Rbf.GetBarWeight(parts);
					DataRow newRow1 = m_PartsTable.NewRow();
					newRow1["F_Name"] = "ベース筋";
					newRow1["F_Parts"] = parts;
					newRow1["F_Length"] = length;
					newRow1["F_Weight"] = singleWeight * length / 1000f;
					newRow1["F_Quantity"] = m_NofBaseBars;
					newRow1["F_SubTotal"] = m_NofBaseBars * singleWeight * length / 1000f;
					newRow1["F_Order"] = GetPartsOrder(baseBar.Layer);	// 部材順番
					m_PartsTable.Rows.Add(newRow1);
				}

				// ﾎﾟﾘﾗｲﾝｵﾌﾞｼﾞｪｸﾄ -------------------------------------------------
				// ﾍﾞｰｽ
				Polylines baseBar2s = m_Dp.Polylines.SearchByLayer(LayerEnum.BaseBar.ToString());
				// Base-bar polylines use their total length or a Length attribute, and are added
				// as a separate row from base-bar lines.
				if (baseBar2s.Count > 0)
				{
					PolylineObject baseBar = baseBar2s[0];

					string parts = string.Empty;
					if (baseBar.Info.ContainsKey("Diameter"))
						parts = baseBar.Info["Diameter"].ToString();

					float length = baseBar.GetTotalLength();
					if (baseBar.Info.ContainsKey("Length"))
						length = Convert.ToSingle(baseBar.Info["Length"]);	
					
					float singleWeight = Rbf.GetBarWeight(parts);
					DataRow newRow1 = m_PartsTable.NewRow();
					newRow1["F_Name"] = "ベース筋";
					newRow1["F_Parts"] = parts;
					newRow1["F_Length"] = length;
					newRow1["F_Weight"] = singleWeight * length / 1000f;
					newRow1["F_Quantity"] = m_NofBaseBars;
					newRow1["F_SubTotal"] = m_NofBaseBars * singleWeight * length / 1000f;
					newRow1["F_Order"] = GetPartsOrder(baseBar.Layer);	// 部材順番
					m_PartsTable.Rows.Add(newRow1);
				}

				// 重量の合計
				float totalWeight = 0f;
				// The total sums every row in m_PartsTable, so rows from LoadUnitParts and from
				// earlier calls are counted as well.
				for(int i = 0; i < m_PartsTable.Rows.Count; i++)
				{
					DataRow row = m_PartsTable.Rows[i];
					totalWeight += Convert.ToSingle(row["F_SubTotal"]);
				}

				return totalWeight;
			}
			catch(Exception ex)
			{
				// Callers receive an ApplicationException whose message ends with the class and
				// method name.
				throw new ApplicationException(ex.Message + "(" + m_ClassName + ".SetPartsTable)");
			}
		}


		/// <summary>
		/// 切断表の作成
		/// </summary>
		public void SetCutTable()
		{
			try
			{
				// With no parts there is nothing to merge, and m_CutTable is left unchanged.
				if (m_PartsTable == null || m_PartsTable.Rows.Count == 0)
					return;

				for (int i = 0; i < m_PartsTable.Rows.Count; i++)
				{
					DataRow row = m_PartsTable.Rows[i];
					
					// ﾃｰﾌﾞﾙに ﾊﾟｰﾂ ｷｰ ﾌｨｰﾙﾄﾞがあるか
					string filter = "F_Parts = '" + row["F_Parts"].ToString().Replace("'", "''") + "'"
						+ " AND F_Length = " + row["F_Length"].ToString();
					// The cut table merges on bar type and length only, so parts with different
					// names but the same bar and length share one cut row.
					DataRow[] rows = m_CutTable.Select(filter, string.Empty, DataViewRowState.CurrentRows);
					if (rows.Length == 0)
					{
						DataRow newRow = m_CutTable.NewRow();
						newRow["F_Parts"] = row["F_Parts"];			// 種類
						newRow["F_Length"] = row["F_Length"];		// 長さ
						// A new cut row starts with the part's full quantity, not with 1.
						newRow["F_Quantity"] = row["F_Quantity"];	// 本数
						m_CutTable.Rows.Add(newRow);
					}
					else
					{
						// ﾃｰﾌﾞﾙに ﾊﾟｰﾂ ｷｰ ﾌｨｰﾙﾄﾞが見つかったら
						for (int j = 0; j < rows.Length; j++)
						{
							// Every matching cut row receives the part's quantity added to its
							// own.
							DataRow row2 = rows[j];
							row2["F_Quantity"] = Convert.ToInt32(row2["F_Quantity"]) + Convert.ToInt32(row["F_Quantity"]);
						}
					}
				}
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message + "(" + m_ClassName + ".SetCutTable)");
			}
		}


		/// <summary>
		/// 断面図の作成
		/// </summary>
		/// <param name="dp">図面ﾊﾟﾈﾙ</param>
		/// <param name="drawDimension">ﾕﾆｯﾄの寸法線を出力するか</param>
		public void DrawSection(DrawingPanel dp, bool drawDimension)
		{
			try
			{
				// 出力倍率
				float objectScale = 1.0f;

				// The scale text has "1/" removed before parsing, so "1/50" gives 50. It
				// multiplies the dimension offsets below. Without the key the scale is 1.
				if (dp.JobInfo.ContainsKey("ObjectScale"))
					objectScale = Convert.ToSingle(dp.JobInfo["ObjectScale"].ToString().Replace("1/", ""));

				SizeF size = new SizeF(25, 25);
				System.Drawing.Color color = System.Drawing.Color.Red;
				DashStyle style = DashStyle.Solid;
				// These are the fallback styles, red, solid and width 1, used when no palette
				// entry is found.
				float width = 1;

				List<float> xList = new List<float>();
				List<float> yList = new List<float>();
				// yList holds vertical positions for the dimensions on the left side. xList2 holds
				// Y positions for the dimensions on the right side. xList holds X positions for
				// the horizontal dimensions.
				List<float> xList2 = new List<float>();

				// ｽﾀｰﾗｯﾌﾟ
				if (m_Stirrup.Count > 0)
				{
					// The stirrup's bottom and top bound the vertical dimension chain on the left.
					yList.Add(m_Stirrup.Ymin);
					yList.Add(m_Stirrup.Ymax);

					xList2.Add(m_Stirrup.Ymin);

					string[] layers = new string[]{LayerEnum.Stirrup.ToString()};

					// ｽﾀｯﾌﾟﾙﾄ
					List<LineObject> horizontalLines = m_Stirrup.SearchHorizontalLines(layers, float.NaN).ToList();
					// The first diagonal stirrup line's Ymax adds a level to the right-side
					// dimensions. Diagonals are then merged with the horizontal lines.
					List<LineObject> diagonalLines = m_Stirrup.SearchDiagonal(layers, true, true).ToList();
					if (diagonalLines.Count > 0)
						xList2.Add(diagonalLines[0].Ymax);
					horizontalLines.AddRange(diagonalLines);
					LineSortComparer comparer = new LineSortComparer();
					comparer.CompareY = false;
					// The lines are sorted with CompareY turned off before their X positions are
					// collected.
					horizontalLines.Sort(comparer);
					
					for (int i = 0; i < horizontalLines.Count; i++)
					{
						// Each line contributes its left X. The last line adds its right X, or its
						// left X again when it runs downward; Contains keeps duplicates out.
						if (! xList.Contains(horizontalLines[i].Left.X))
							xList.Add(horizontalLines[i].Left.X);
						
						if (i == horizontalLines.Count - 1)
						{
							if (! horizontalLines[i].IsDownward)
							{
								if (! xList.Contains(horizontalLines[i].Right.X))
									xList.Add(horizontalLines[i].Right.X);
							}
							else
							{
								if (! xList.Contains(horizontalLines[i].Left.X))
									xList.Add(horizontalLines[i].Left.X);
							}
						}
					}
				}

				// 鉄筋ﾊﾟﾚｯﾄより色、線の種類、線の太さを取得
				Palette palette = m_Rbf.Palettes.Find(delegate(Palette pl){return pl.Object == "鉄筋断面";});
				// When no palette entry exists, the fallback or previously chosen color, style and
				// width stay in effect.
				if (palette != null)
				{
					color = palette.Color;
					style = palette.Style;
					width = palette.DisplayWidth;
				}

				// 上側主筋
				for (int i = 0; i < m_UpperMainBars.Count; i++)
				{
					Bar bar = m_UpperMainBars[i];

					// 鉄筋径から文字列を取得
					PointShapeEnum shape = m_Rbf.GetBarShape(bar.Diameter);
	
					// 断面用の小さい記号に変更
					SizeF sectionSize = new SizeF(25, 25);
					
					string layer = LayerEnum.Section.ToString();

					// Main bars are drawn as size 25 point symbols on the Section layer, with the
					// shape chosen by GetBarShape from the diameter.
					PointObject pointObject = new PointObject(
						bar.Center, bar.Diameter, shape,
						sectionSize, color, width, style, layer);

					dp.Points.Add(pointObject);

					// Bar Y values are added without a duplicate check. Equal neighbours are
					// skipped later when the dimensions are drawn.
					yList.Add(bar.Y);
				}

				// 下側主筋
				for (int i = 0; i < m_LowerMainBars.Count; i++)
				{
					Bar bar = m_LowerMainBars[i];

					// 鉄筋径から文字列を取得
					PointShapeEnum shape = m_Rbf.GetBarShape(bar.Diameter);
	
					// 断面用の小さい記号に変更
					SizeF sectionSize = new SizeF(25, 25);
					
					string layer = LayerEnum.Section.ToString();

					PointObject pointObject = new PointObject(
						bar.Center, bar.Diameter, shape,
						sectionSize, color, width, style, layer);

					dp.Points.Add(pointObject);

					yList.Add(bar.Y);
				}

				// 中段筋
				size = new SizeF(15, 15);
			
				for (int i = 0; i < m_MidBars.Count; i++)
				{
					Bar bar = m_MidBars[i];

					// 鉄筋径から文字列を取得
					PointShapeEnum shape = m_Rbf.GetBarShape(bar.Diameter);
	
					// 断面用の小さめの記号に変更
					SizeF sectionSize = new SizeF(15, 15);
					
					string layer = LayerEnum.Section.ToString();

					// Mid bars use the smaller 15 symbol and also add their Y to the left-side
					// dimension chain.
					PointObject pointObject = new PointObject(
						bar.Center, bar.Diameter, shape,
						sectionSize, color, width, style, layer);

					dp.Points.Add(pointObject);

					yList.Add(bar.Y);

				}

				// 伝達筋
				for (int i = 0; i < m_TransmitBars.Count; i++)
				{
					Bar bar = m_TransmitBars[i];

					// 鉄筋径から文字列を取得
					PointShapeEnum shape = m_Rbf.GetBarShape(bar.Diameter);
	
					// 断面用の小さめの記号に変更
					SizeF sectionSize = new SizeF(15, 15);
					
					string layer = LayerEnum.Section.ToString();
					// Transmit bars are drawn but add no position to any dimension list.
					PointObject pointObject = new PointObject(
						bar.Center, bar.Diameter, shape,
						sectionSize, color, width, style, layer);

					dp.Points.Add(pointObject);
				}

				// ｽﾀｰﾗｯﾌﾟ
				// 鉄筋ﾊﾟﾚｯﾄより色、線の種類、線の太さを取得
				palette = m_Rbf.Palettes.Find(delegate(Palette pl){return pl.Object == "スターラップ";});
				// If the stirrup palette entry is missing, the stirrups keep the style chosen for
				// the bar sections above.
				if (palette != null)
				{
					color = palette.Color;
					style = palette.Style;
					width = palette.DisplayWidth;
				}

				for (int i = 0; i < m_Stirrup.Count; i++)
				{
					LineObject lineObj = m_Stirrup[i];
					// Each stirrup line is moved to the Stirrup layer and given the palette style
					// before being added to the panel.
					lineObj.Layer = LayerEnum.Stirrup.ToString();
					lineObj.Color = color;
					lineObj.Style = style;
					lineObj.Width = width;
					
					dp.Lines.Add(lineObj);
				}

				// ﾍﾞｰｽ
				// 鉄筋ﾊﾟﾚｯﾄより色、線の種類、線の太さを取得
				palette = m_Rbf.Palettes.Find(delegate(Palette pl){return pl.Object == "ベース筋";});
				// If the base-bar palette entry is missing, the style set for the stirrups carries
				// over to the base bars.
				if (palette != null)
				{
					color = palette.Color;
					style = palette.Style;
					width = palette.DisplayWidth;
				}
                
				for (int i = 0; i < m_BaseBar.Count; i++)
				{
					LineObject lineObj = m_BaseBar[i];
					lineObj.Layer = LayerEnum.BaseBar.ToString();
					lineObj.Color = color;
					lineObj.Style = style;
					lineObj.Width = width;
					
					dp.Lines.Add(lineObj);

					// Base-bar endpoint X values feed the horizontal dimensions, and their Y
					// values feed the right-side ones, with duplicates skipped.
					if (! xList.Contains(lineObj.Start.X))
						xList.Add(lineObj.Start.X);
				
					if (! xList.Contains(lineObj.End.X))
						xList.Add(lineObj.End.X);

					if (! xList2.Contains(lineObj.Start.Y))
						xList2.Add(lineObj.Start.Y);
				
					if (! xList2.Contains(lineObj.End.Y))
						xList2.Add(lineObj.End.Y);
				}

				// 寸法線を出力するのならば
				if (drawDimension)
				{
					// At least two positions are needed for any dimension.
					if (yList.Count > 1)
					{
						DimLayoutEnum layout = DimLayoutEnum.VerticalMirror;
						DimTextLocationEnum cenPos = DimTextLocationEnum.Next;

						// After sorting, each adjacent pair becomes one dimension. For example,
						// [0, 100, 100, 400] gives 100 and 300, and the zero gap is skipped.
						yList.Sort();

						// 主筋断面の各段の寸法を出力
						float xRef = 0;
		
						// The left-side chain sits at the stirrup's Xmin, or at X 0 when there are
						// no stirrups.
						if (m_Stirrup.Count > 0)
							xRef = m_Stirrup.Xmin;

						for (int i = 0; i < yList.Count - 1; i++)
						{
							float start = yList[i];
							float end = yList[i+1];
							if (end - start == 0)
								continue;	// ｹﾞﾀ割れ防止
			
							PointF point1 = new PointF(xRef, start);
							PointF point2 = new PointF(xRef, end);
							string dimText = (end - start).ToString();
							// Chain dimensions use offsets of 3 and 5 times the scale.
							DimensionObject dim = new DimensionObject(point1, point2, dimText, layout, cenPos,
								(float)3 * objectScale, (float)(5 * objectScale));	// ﾀﾞｯｼｭﾊﾟﾀｰﾝ部分の長さ 3mm→これで平面図の「連続」のような寸法線を出力できる
						
							dp.Dimensions.Add(dim);
						}

						// With three or more positions, an overall dimension from the first to the
						// last is added at the larger offset of 10 times the scale. With [0, 100,
						// 100, 400] it reads 400.
						if (yList.Count > 2)
						{
							float start = yList[0];
							float end = yList[yList.Count - 1];
							if (end - start != 0)
							{
								PointF point1 = new PointF(xRef, start);
								PointF point2 = new PointF(xRef, end);
								string dimText = (end - start).ToString();
								DimensionObject dim = new DimensionObject(point1, point2, dimText, layout, cenPos,
									(float)3 * objectScale, (float)(10 * objectScale));	// ﾀﾞｯｼｭﾊﾟﾀｰﾝ部分の長さ 3mm→これで平面図の「連続」のような寸法線を出力できる
						
								dp.Dimensions.Add(dim);
							}
						}
					}

					if (xList2.Count > 1)
					{
						DimLayoutEnum layout = DimLayoutEnum.Vertical;
						DimTextLocationEnum cenPos = DimTextLocationEnum.Next;

						xList2.Sort();

						// 主筋断面の各段の寸法を出力
						float xRef = 0;
		
						// The right-side chain sits at the stirrup's Xmax, or the base bar's Xmax,
						// or at 0 when neither exists.
						if (m_Stirrup.Count > 0)
							xRef = m_Stirrup.Xmax;
						else if (m_BaseBar.Count > 0)
							xRef = m_BaseBar.Xmax;
					
						for (int i = 0; i < xList2.Count - 1; i++)
						{
							float start = xList2[i];
							float end = xList2[i+1];
							if (end - start == 0)
								continue;	// ｹﾞﾀ割れ防止
			
							PointF point1 = new PointF(xRef, start);
							PointF point2 = new PointF(xRef, end);
							string dimText = (end - start).ToString();
							DimensionObject dim = new DimensionObject(point1, point2, dimText, layout, cenPos,
								(float)3 * objectScale, (float)(5 * objectScale));
						
							dp.Dimensions.Add(dim);
						}
					}

					if (xList.Count > 1)
					{
						DimLayoutEnum layout = DimLayoutEnum.HorizontalMirror;
						DimTextLocationEnum cenPos = DimTextLocationEnum.Next;

						xList.Sort();

						// 主筋断面の各段の寸法を出力
						float xRef = 0;
		
						// Here xRef holds a Y coordinate: the horizontal chain runs along the
						// stirrup's or base bar's Ymin.
						if (m_Stirrup.Count > 0)
							xRef = m_Stirrup.Ymin;
						else if (m_BaseBar.Count > 0)
							xRef = m_BaseBar.Ymin;
					
						for (int i = 0; i < xList.Count - 1; i++)
						{
							float start = xList[i];
							float end = xList[i+1];
							if (end - start == 0)
								continue;	// ｹﾞﾀ割れ防止
			
							PointF point1 = new PointF(start, xRef);
							PointF point2 = new PointF(end, xRef);
							string dimText = (end - start).ToString();
							DimensionObject dim = new DimensionObject(point1, point2, dimText, layout, cenPos,
								(float)3 * objectScale, (float)(5 * objectScale));
						
							dp.Dimensions.Add(dim);
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any drawing failure reaches the caller as an ApplicationException tagged with
				// the class and method name. Objects already added to dp remain there.
				throw new ApplicationException(ex.Message + "(" + m_ClassName + ".DrawSection)");
			}
		}
	
	}
}
