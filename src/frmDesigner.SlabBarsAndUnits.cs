/*
 * Supports slab and beam layout on the designer form: it looks up slab bar lists in an XML file,
 * finds the nearest beam crossing a given beam, sorts lines in place, splits a beam into divided
 * pieces, and sets the drawing panel's active layer and pen for the current mode. The
 * crossing-beam search sorts its candidates first, then returns the first one that passes a
 * position test in that order. Each divided piece copies its parent's geometry settings and Info
 * entries, and is then added to dp.Lines. Later pieces look up earlier ones in dp.Lines to
 * alternate stirrup sides, so pieces must be added one after another along the beam. Layer
 * selection first disables every object collection and then enables only the layer chosen by
 * m_Mode and the selected tab.
 */
using SYRALIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using OpenTK.Graphics.OpenGL;
using System.Drawing.Printing;

namespace RebarFactory
{
	public partial class frmDesigner : System.Windows.Forms.Form
	{
		//部材明細の取得
		private string[] GetSlabBars(string fileName,string diameter,float span)
		{
			// These are declared outside the try so the finally block can release whichever of
			// them were created before a failure.
			DataSet ds = null;
			DataTable dt = null;
			FileStream fs = null;
			XmlTextReader r = null;

			try
			{
				ds = new DataSet("Rbf");
				fs = new FileStream(fileName,FileMode.Open);
				r = new XmlTextReader(fs);
				// With no resolver, the reader does not fetch external entities or DTDs named in
				// the file.
				r.XmlResolver = null;
				ds.ReadXml(r);
				r.Close();
				fs.Close();
				
				// If the file has no Slab table, the method falls through and returns an empty
				// array.
				if(ds.Tables.Contains("Slab"))
				{
					dt = ds.Tables["Slab"];
					// Keeps rows with exactly this diameter and a span no smaller than the
					// requested one. Single quotes are doubled to escape them in the filter. For
					// example, "D13" and 3500 give "F_Diameter = 'D13' AND F_Span >= 3500".
					string sel = "F_Diameter = '" + (diameter ?? string.Empty).Replace("'","''") + "' AND F_Span >= " + span.ToString();
					string sort = "F_Span";
					// Sorting by F_Span ascending makes rows[0] the smallest span that still
					// covers the request. With spans 3000, 4000 and 5000 and a request of 3500,
					// the 4000 row is used.
					DataRow[] rows = dt.Select(sel,sort,DataViewRowState.CurrentRows);

					if(rows.Length > 0)
					{
						// Every "D" is removed, so "D13" becomes "13", and that prefix goes before
						// each bar entry below.
						string d = diameter.Replace("D",string.Empty);
						StringBuilder sb = new StringBuilder();

						// F_Bar1, F_Bar2 and F_Bar3 are handled the same way: line breaks are
						// removed and the text is split on commas. Each piece is prefixed and
						// followed by a comma. With prefix "13", "1200,\r\n900" becomes
						// "131200,13900,". An empty column is skipped. A trailing comma in a
						// column adds an entry that is just the prefix.
						if(rows[0]["F_Bar1"].ToString() != string.Empty)
						{
							string[] bars = rows[0]["F_Bar1"].ToString().Replace("\r\n",string.Empty).Split(',');

							for(int i = 0;i < bars.Length;i ++)
							{
								sb.Append(d + bars[i]);
								sb.Append(",");
							}
						}

						if(rows[0]["F_Bar2"].ToString() != string.Empty)
						{
							string[] bars = rows[0]["F_Bar2"].ToString().Replace("\r\n",string.Empty).Split(',');

							for(int i = 0;i < bars.Length;i ++)
							{
								sb.Append(d + bars[i]);
								sb.Append(",");
							}
						}

						if(rows[0]["F_Bar3"].ToString() != string.Empty)
						{
							string[] bars = rows[0]["F_Bar3"].ToString().Replace("\r\n",string.Empty).Split(',');

							for(int i = 0;i < bars.Length;i ++)
							{
								sb.Append(d + bars[i]);
								sb.Append(",");
							}
						}

						// The trailing comma is dropped before splitting, so the array has one
						// element per bar entry.
						if(sb.Length > 0) return sb.ToString().Substring(0,sb.Length - 1).Split(',');
					}
				}
				
				return new string[]{};
			}
			catch(Exception ex)
			{
				// Only the original message is carried into the new exception.
				throw new ApplicationException(ex.Message);
			}
			finally
			{
				// The reader is closed only if it is not already closed. This covers an exception
				// thrown before the explicit Close calls above.
				if(ds != null) ds.Dispose();
				if(dt != null) dt.Dispose();
				if(r != null) if(r.ReadState != ReadState.Closed) r.Close();
				if(fs != null) fs.Close();
			}
		}

		//梁が交差する梁を得る
		private LineObject GetNearestCrossUnit(LineObject unit,string[] layer,PointF point,string sign,string except)
		{
			try
			{
				// The candidates are lines in the given layers that cross the unit, as found by
				// dp.Lines.SearchCrossLines.
				Lines units = dp.Lines.SearchCrossLines(layer,unit);

				// The loop walks backwards so that removing an item does not skip the one that
				// shifts into its index.
				for(int i = units.Count - 1;i >= 0;i --)
				{
					LineObject lobj = (LineObject)units[i];

					// For a horizontal unit, a crossing line at its Left end is dropped when
					// except is "Both" or "Left", and one at its Right end when except is "Both"
					// or "Right". For a vertical unit, Bottom counts as "Left" and Top as "Right".
					// Because of the else-if, a line touching both ends is only tested against the
					// first rule.
					if(unit.IsHorizontal)
					{
						if(lobj.Contains(unit.Left,true))
						{
							if(except == "Both" || except == "Left") units.Remove(lobj);
						}
						else if(lobj.Contains(unit.Right,true))
						{
							if(except == "Both" || except == "Right") units.Remove(lobj);
						}
					}
					else
					{
						if(lobj.Contains(unit.Bottom,true))
						{
							if(except == "Both" || except == "Left") units.Remove(lobj);
						}
						else if(lobj.Contains(unit.Top,true))
						{
							if(except == "Both" || except == "Right") units.Remove(lobj);
						}
					}
				}

				// "+" sorts ascending; any other sign sorts descending.
				if(sign == "+")
					this.SortUnits(units,SortOrder.Ascending);
				else
					this.SortUnits(units,SortOrder.Descending);

				// Returns the first line, in sorted order, whose Start lies at or past point along
				// the unit's axis. For a horizontal unit with "+", point.X 2500 and sorted starts
				// 1000, 3000, 5000, the line at 3000 is returned. A line starting exactly at point
				// also qualifies.
				for(int i = 0;i < units.Count;i ++)
				{
					LineObject lobj = (LineObject)units[i];
					
					if(unit.IsHorizontal)
					{
						if(sign == "+")
						{
							if(lobj.Start.X >= point.X) return lobj;
						}
						else
						{
							if(lobj.Start.X <= point.X) return lobj;
						}
					}
					else
					{
						if(sign == "+")
						{
							if(lobj.Start.Y >= point.Y) return lobj;
						}
						else
						{
							if(lobj.Start.Y <= point.Y) return lobj;
						}
					}
				}
					
				// Null means no remaining candidate lies on the requested side of point.
				return null;
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		//梁を並べ替える
		private void SortUnits(Lines units,SortOrder sortOrder)
		{
			try
			{
				// An empty collection is left as is; this also guards the units[0] access below.
				if(units.Count == 0) return;
				List<LineObject> list = new List<LineObject>();
				// Orientation is read from the first line only, and that single setting drives the
				// comparer for the whole list.
				bool isHorizontal = units[0].IsHorizontal;

				for(int i = 0;i < units.Count;i ++)
				{
					LineObject lobj = (LineObject)units[i];
					list.Add(lobj);
				}
				LineSortComparer comparer = new LineSortComparer(isHorizontal,sortOrder);
				list.Sort(comparer);
				// The caller's collection is cleared and refilled in sorted order, so it is
				// reordered in place.
				units.Clear();
				
				for(int i = 0;i < list.Count;i ++)
				{
					LineObject lobj = (LineObject)list[i];
					units.Add(lobj);
				}
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		//分割梁を追加する
		private LineObject AddDividedUnit(PointF start,PointF end,LineObject unit)
		{
			DrawingPanel panel = null;

			try
			{
				// A zero-length piece is not created; callers get null.
				if(start.Equals(end)) return null;
				float len = dp.GetDistanceFromPointToPoint(start,end);

				// The piece name is the parent name plus its length rounded to a whole number. For
				// example, "B1" with a length of 2450.4 gives "B1-2450".
				string name = unit.Name + "-" + len.ToString("0");
				// Removing "Type" moves the piece from a type layer to the matching layer, for
				// example "BeamType" to "Beam".
				string layer = unit.Layer.Replace("Type",string.Empty);
				LineObject item = new LineObject(start,end,name,unit.Color,unit.Width,unit.Style,layer);
				item.Tag = unit.Tag;
				item.ExtLeftLength = unit.ExtLeftLength;
				item.ExtRightLength = unit.ExtRightLength;
				item.Thickness = unit.Thickness;
				item.LeftTopShape = unit.LeftTopShape;
				item.LeftTopSize = unit.LeftTopSize;
				item.LeftTopColor = unit.LeftTopColor;
				item.LeftTopWidth = unit.LeftTopWidth;
				item.RightBottomShape = unit.RightBottomShape;
				item.RightBottomSize = unit.RightBottomSize;
				item.RightBottomColor = unit.RightBottomColor;
				item.RightBottomWidth = unit.RightBottomWidth;
				// These six Info values are copied as strings. IsOutside and IsSymmetry are flags,
				// copied only when the parent has them.
				item.Info.Set("FootingTopLevel",unit.Info["FootingTopLevel"].ToString());
				item.Info.Set("LeftClearance",unit.Info["LeftClearance"].ToString());
				item.Info.Set("RightClearance",unit.Info["RightClearance"].ToString());
				item.Info.Set("Pitch",unit.Info["Pitch"].ToString());
				item.Info.Set("StartPosition",unit.Info["StartPosition"].ToString());
				item.Info.Set("MaxRemain",unit.Info["MaxRemain"].ToString());
				if(unit.Info.ContainsKey("IsOutside")) item.Info.Set("IsOutside",true);
				if(unit.Info.ContainsKey("IsSymmetry")) item.Info.Set("IsSymmetry",true);
				
				//あばら筋位置
				if(unit.Info.ContainsKey("Stirrup"))
				{
					string stirrup = unit.Info["Stirrup"].ToString();
		
					// In the alternating modes, s1 is the side named in the mode and s2 is the
					// opposite; 交互(南) swaps them.
					if(stirrup == "交互(北)" || stirrup == "交互(南)")
					{
						string s1 = "北側";
						string s2 = "南側";

						if(stirrup == "交互(南)")
						{
							s1 = "南側";
							s2 = "北側";
						}
						
						// A piece starting at either end of the parent always takes s1.
						if(start.Equals(unit.Left) || start.Equals(unit.Right))
						{
							stirrup = s1;
						}
						else
						{
							// When running left to right, the method finds the piece already in
							// this layer whose right end is at this start. If that piece took s1,
							// this one takes s2. Adding pieces in order gives 北側, 南側, 北側 for
							// 交互(北).
							if(start.X < end.X)
							{
								stirrup = s1;
								LineObject lobj = dp.Lines.SearchByRight(new string[]{layer},start);

								if(lobj != null)
								{
									if(lobj.Info.ContainsKey("Stirrup"))
									{
										if(lobj.Info["Stirrup"].ToString() == s1) stirrup = s2;
									}
								}
							}
							else
							{
								// When running right to left, the neighbour is found by its left
								// end instead.
								stirrup = s1;
								LineObject lobj = dp.Lines.SearchByLeft(new string[]{layer},start);

								if(lobj != null)
								{
									if(lobj.Info.ContainsKey("Stirrup"))
									{
										if(lobj.Info["Stirrup"].ToString() == s1) stirrup = s2;
									}
								}
							}
						}
					}
					else if(stirrup == "交互(西)" || stirrup == "交互(東)")
					{
						string s1 = "西側";
						string s2 = "東側";

						if(stirrup == "交互(東)")
						{
							s1 = "東側";
							s2 = "西側";
						}
						
						// Vertical pieces follow the same alternation, using Bottom/Top ends and
						// the 西側/東側 sides.
						if(start.Equals(unit.Bottom) || start.Equals(unit.Top))
						{
							stirrup = s1;
						}
						else
						{
							if(start.Y < end.Y)
							{
								stirrup = s1;
								LineObject lobj = dp.Lines.SearchByTop(new string[]{layer},start);

								if(lobj != null)
								{
									if(lobj.Info.ContainsKey("Stirrup"))
									{
										if(lobj.Info["Stirrup"].ToString() == s1) stirrup = s2;
									}
								}
							}
							else
							{
								stirrup = s1;
								// This branch uses SearchByBottom when looking
								// up the neighbouring segment.
								LineObject lobj = dp.Lines.SearchByBottom(new string[]{layer},start);

								if(lobj != null)
								{
									if(lobj.Info.ContainsKey("Stirrup"))
									{
										if(lobj.Info["Stirrup"].ToString() == s1) stirrup = s2;
									}
								}
							}
						}
					}

					// Values other than the four alternating modes are copied unchanged.
					item.Info.Set("Stirrup",stirrup);
				}

				//ベース筋位置
				if(unit.Info.ContainsKey("BaseBar"))
				{
					string baseBar = unit.Info["BaseBar"].ToString();
					item.Info.Set("BaseBar",baseBar);

					// "無し" means no base bar. Otherwise the value has two parts split by the
					// full-width '－', such as "勝－負". For a horizontal piece, pos[0] sets the left
					// end and pos[1] the right end; for a vertical piece, pos[0] sets the
					// right/bottom end and pos[1] the left/top end.
					if(baseBar != "無し")
					{
						// center is used only to compare the piece's right end with the parent's.
						LineObject center = new LineObject(start,end);
						item.StartFill = false;
						item.EndFill = false;
						string[] pos = baseBar.Split('－');

						if(unit.IsHorizontal)
						{
							if(pos[0] == "勝")
							{
								// A "勝" end is extended by 150 with a 200×200 cross marker. A "負"
								// end is pulled back by 150 with a 100×100 round marker.
								item.ExtLeftLength = 150;
								item.LeftTopShape = LineEndShapeEnum.Cross;
								item.LeftTopSize = new SizeF(200,200);
							}
							else if(pos[0] == "負")
							{
								item.ExtLeftLength = -150;
								item.LeftTopShape = LineEndShapeEnum.Round;
								item.LeftTopSize = new SizeF(100,100);
							}
							
							if(pos[1] == "勝")
							{
								item.ExtRightLength = 150;
								item.RightBottomShape = LineEndShapeEnum.Cross;
								item.RightBottomSize = new SizeF(200,200);
							}
							else if(pos[1] == "負")
							{
								// When both ends are 負 and the piece does not end at the parent's
								// right end, its second end becomes 勝. The stored value is
								// rewritten to "負－勝", so only pieces reaching the parent's right
								// end stay "負－負".
								if(pos[0] == "負" && !center.Right.Equals(unit.Right))
								{
									item.ExtRightLength = 150;
									item.RightBottomShape = LineEndShapeEnum.Cross;
									item.RightBottomSize = new SizeF(200,200);
									item.Info.Set("BaseBar","負－勝");
								}
								else
								{
									item.ExtRightLength = -150;
									item.RightBottomShape = LineEndShapeEnum.Round;
									item.RightBottomSize = new SizeF(100,100);
								}
							}
						}
						else
						{
							if(pos[0] == "勝")
							{
								item.ExtRightLength = 150;
								item.RightBottomShape = LineEndShapeEnum.Cross;
								item.RightBottomSize = new SizeF(200,200);
							}
							else if(pos[0] == "負")
							{
								item.ExtRightLength = -150;
								item.RightBottomShape = LineEndShapeEnum.Round;
								item.RightBottomSize = new SizeF(100,100);
							}

							if(pos[1] == "勝")
							{
								item.ExtLeftLength = 150;
								item.LeftTopShape = LineEndShapeEnum.Cross;
								item.LeftTopSize = new SizeF(200,200);
							}
							else if(pos[1] == "負")
							{
								if(pos[0] == "負" && !center.Right.Equals(unit.Right))
								{
									item.ExtLeftLength = 150;
									item.LeftTopShape = LineEndShapeEnum.Cross;
									item.LeftTopSize = new SizeF(200,200);
									item.Info.Set("BaseBar","負－勝");
								}
								else
								{
									item.ExtLeftLength = -150;
									item.LeftTopShape = LineEndShapeEnum.Round;
									item.LeftTopSize = new SizeF(100,100);
								}
							}
						}
	
						//基準梁で交差梁があれば鉄筋長さを負－勝で調整
						if(item.Info["BaseBar"].ToString() == "負－負")
						{
							LineObject cross = dp.Lines.SearchCrossLine(new string[]{unit.Layer},item,item.Right,true);

							if(cross != null)
							{
								string footingFile = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder,cross.Name);

								if(File.Exists(footingFile))
								{
									// The crossing beam's footing drawing is loaded into a
									// temporary panel that the finally block disposes of.
									panel = new DrawingPanel();
									panel.Load(footingFile,false,false);
									
									if(panel.JobInfo.ContainsKey("BaseWidth"))
									{
										float baseWidth = Convert.ToSingle(panel.JobInfo["BaseWidth"]);
										// The bar length is the piece length minus BaseWidth,
										// rounded down to a multiple of 150. A length of 2450 with
										// a BaseWidth of 600 gives 1850/150 = 12, so the length is
										// 1800.
										float bl = 150 * (int)((len - baseWidth) / 150);
										item.Info.Set("Length",bl);
										item.Name = unit.Name + "_S-" + len.ToString("0");

										//スタブの場合基礎の図面を複製する
										string from = m_Rbf.CurrentJobFolder + "\\" + unit.Name + ".Footing.xml";
										// The parent's footing drawing is copied to the new "_S-"
										// name only when no file with that name exists yet.
										string to = m_Rbf.CurrentJobFolder + "\\" + item.Name + ".Footing.xml";
										if(!File.Exists(to)) File.Copy(from,to,true);
									}
								}
							}
						}
					}

					item.Thickness = unit.Thickness;
				}
				
				// The piece is marked as generated and added to dp.Lines, where later calls find
				// it as a neighbour.
				item.Info.Set("AutoAssigned",true);
				this.dp.Lines.Add(item);

				return item;
			}
			catch(Exception ex)
			{
				// The form name and method name are appended to the message.
				throw new ApplicationException(ex.Message + "(" + this.Name + ".AddDividedUnit)");
			}
			finally
			{
				if(panel != null) panel.Dispose();
			}
		}

		//レイヤ選択
		private void SetLayer()
		{
			try
			{
				//全て使用不可
				dp.Points.SetEnabled(false);
				dp.Lines.SetEnabled(false);
				dp.Rectangles.SetEnabled(false);
				dp.Polygons.SetEnabled(false);
				
				dp.SelectMode = SelectModeEnum.Master;
		
				// Each mode sets m_Layer and the default pen on the collection that draws that
				// kind of object.
				switch(this.m_Mode)
				{
					// Both base-line modes configure dp.BaseLines but do not call SetEnabled.
					case SelectedModeEnum.BaseLine:
						m_Layer = LayerEnum.BaseLine;
						dp.BaseLines.Layer = m_Layer.ToString();
						dp.BaseLines.Color = Color.SkyBlue;
						dp.BaseLines.Width = 0.5f;
						dp.BaseLines.Style = DashStyle.DashDot;
						break;
					case SelectedModeEnum.SubLine:
						m_Layer = LayerEnum.SubLine;
						dp.BaseLines.Layer = m_Layer.ToString();
						dp.BaseLines.Color = Color.Black;
						dp.BaseLines.Width = 0.5f;
						dp.BaseLines.Style = DashStyle.Dot;
						break;
					// Both outline modes use LayerEnum.Outline, drawn as polygons in the first
					// case and as plain-ended lines in the second.
					case SelectedModeEnum.OutlinePolygon:
						m_Layer = LayerEnum.Outline;
						dp.Polygons.Layer = m_Layer.ToString();
						dp.Polygons.Color = Color.Black;
						dp.Polygons.Width = 1f;
						dp.Polygons.Style = DashStyle.Dot;
						dp.Polygons.SetEnabled(m_Layer.ToString(),true,false);
						break;
					case SelectedModeEnum.Outline:
						m_Layer = LayerEnum.Outline;
						dp.Lines.Layer = m_Layer.ToString();
						dp.Lines.Color = Color.Black;
						dp.Lines.Width = 1f;
						dp.Lines.Style = DashStyle.Dot;
						dp.Lines.StartShape = LineEndShapeEnum.Plain;
						dp.Lines.EndShape = LineEndShapeEnum.Plain;
						dp.Lines.SetEnabled(m_Layer.ToString(),true);
						break;
					case SelectedModeEnum.Beam:
						// Tab 0 picks the type layer and tab 1 the beam layer. On any other tab
						// the switch exits early: m_Layer keeps its previous value and nothing is
						// enabled.
						if(tab.SelectedIndex == 0)
							m_Layer = LayerEnum.BeamType;
						else if(tab.SelectedIndex == 1)
							m_Layer = LayerEnum.Beam;
						else
							break;
						
						dp.Lines.Layer = m_Layer.ToString();
						dp.Lines.Color = Color.Black;
						dp.Lines.Width = 1f;
						dp.Lines.Style = DashStyle.Solid;
						dp.Lines.SetEnabled(m_Layer.ToString(),true);
						break;
					case SelectedModeEnum.Base:
						// For Base, the layout layer is on tab 2, not tab 1.
						if(tab.SelectedIndex == 0)
							m_Layer = LayerEnum.BaseType;
						else if(tab.SelectedIndex == 2)
							m_Layer = LayerEnum.Base;
						else
							break;

						dp.Lines.Layer = m_Layer.ToString();
						dp.Lines.Color = Color.Black;
						dp.Lines.Width = 1f;
						dp.Lines.Style = DashStyle.Solid;
						dp.Lines.SetEnabled(m_Layer.ToString(),true);
						break;
					case SelectedModeEnum.Integrated:
						if(tab.SelectedIndex == 0)
							m_Layer = LayerEnum.IntegratedType;
						else if(tab.SelectedIndex == 1)
							m_Layer = LayerEnum.Integrated;
						else
							break;

						dp.Lines.Layer = m_Layer.ToString();
						dp.Lines.Color = Color.Black;
						dp.Lines.Width = 1f;
						dp.Lines.Style = DashStyle.Solid;
						dp.Lines.SetEnabled(m_Layer.ToString(),true);
						break;
					case SelectedModeEnum.StandAlone:
						m_Layer = LayerEnum.StandAlone;
						dp.Points.Layer = m_Layer.ToString();
						dp.Points.Color = Color.Blue;
						dp.Points.Width = 1f;
						dp.Points.Style = DashStyle.Solid;
						dp.Points.Shape = PointShapeEnum.FilledCircle;
						dp.Points.Size = new SizeF(200,200);
						dp.Points.SetEnabled(m_Layer.ToString(),true);
						break;
					case SelectedModeEnum.Joint:
						// Joint and Hokyo layers exist only on tabs 1 and 2.
						if(tab.SelectedIndex == 1)
							m_Layer = LayerEnum.BeamJoint;
						else if(tab.SelectedIndex == 2)
							m_Layer = LayerEnum.BaseJoint;
						else
							break;

						dp.Points.Layer = m_Layer.ToString();
						dp.Points.Color = Color.LightPink;
						dp.Points.Width = 2f;
						dp.Points.Style = DashStyle.Solid;
						dp.Points.Shape = PointShapeEnum.Ring;
						dp.Points.Size = new SizeF(200,200);
						dp.Points.SetEnabled(m_Layer.ToString(),true);
						break;
					case SelectedModeEnum.Hokyo:
						if(tab.SelectedIndex == 1)
							m_Layer = LayerEnum.BeamHokyo;
						else if(tab.SelectedIndex == 2)
							m_Layer = LayerEnum.BaseHokyo;
						else
							break;
						
						dp.Points.Layer = m_Layer.ToString();
						dp.Points.Color = Color.Chocolate;
						dp.Points.Width = 2f;
						dp.Points.Style = DashStyle.Solid;
						dp.Points.Shape = PointShapeEnum.FilledTriangleDown;
						dp.Points.Size = new SizeF(200,200);
						dp.Points.SetEnabled(m_Layer.ToString(),true);
						break;
					case SelectedModeEnum.BlockParts:
						// Block parts exist on tabs 0 to 2; the block layer on tab 0 is drawn in a
						// lighter green.
						if(tab.SelectedIndex == 0)
							m_Layer = LayerEnum.BlockOther;
						else if(tab.SelectedIndex == 1)
							m_Layer = LayerEnum.BeamOther;
						else if(tab.SelectedIndex == 2)
							m_Layer = LayerEnum.BaseOther;
						else
							break;

						dp.Points.Layer = m_Layer.ToString();
						if(m_Layer == LayerEnum.BlockOther)
							dp.Points.Color = Color.LawnGreen;
						else
							dp.Points.Color = Color.Green;
						dp.Points.Width = 2f;
						dp.Points.Style = DashStyle.Solid;
						dp.Points.Shape = PointShapeEnum.Square;
						dp.Points.Size = new SizeF(200,200);
						dp.Points.SetEnabled(m_Layer.ToString(),true);
						break;
					case SelectedModeEnum.VentHole:
						m_Layer = LayerEnum.VentHole;
						dp.Points.Layer = m_Layer.ToString();
						dp.Points.Color = Color.Navy;
						dp.Points.Width = 2f;
						dp.Points.Style = DashStyle.Solid;
						dp.Points.Shape = PointShapeEnum.HorizontalEllipse;
						dp.Points.Size = new SizeF(100,300);
						dp.Points.SetEnabled(m_Layer.ToString(),true);
						break;
					// Slab areas use the shared Rbf width and style and show a cross line. Only
					// the colours differ by slab kind.
					case SelectedModeEnum.SlabArea:
						m_Layer = LayerEnum.SlabArea;
						dp.Rectangles.Layer = m_Layer.ToString();
						dp.Rectangles.Color = Color.Chocolate;
						dp.Rectangles.Width = Rbf.WidthSlab;
						dp.Rectangles.Style = Rbf.StyleSlab;
						dp.Rectangles.ShowCrossLine = true;
						dp.Rectangles.CrossColor = Rbf.ColorSlab;
						dp.Rectangles.CrossWidth = Rbf.WidthSlab;
						dp.Rectangles.CrossStyle = Rbf.StyleSlab;
						dp.Rectangles.SetEnabled(m_Layer.ToString(),true);
						break;
					case SelectedModeEnum.HSlabArea:
						m_Layer = LayerEnum.HSlabArea;
						dp.Rectangles.Layer = m_Layer.ToString();
						dp.Rectangles.Color = Color.Orange;
						dp.Rectangles.Width = Rbf.WidthSlab;
						dp.Rectangles.Style = Rbf.StyleSlab;
						dp.Rectangles.ShowCrossLine = true;
						dp.Rectangles.CrossColor = Rbf.ColorHSlab;
						dp.Rectangles.CrossWidth = Rbf.WidthSlab;
						dp.Rectangles.CrossStyle = Rbf.StyleSlab;
						dp.Rectangles.SetEnabled(m_Layer.ToString(),true);
						break;
					case SelectedModeEnum.VSlabArea:
						m_Layer = LayerEnum.VSlabArea;
						dp.Rectangles.Layer = m_Layer.ToString();
						dp.Rectangles.Color = Color.LimeGreen;
						dp.Rectangles.Width = Rbf.WidthSlab;
						dp.Rectangles.Style = Rbf.StyleSlab;
						dp.Rectangles.ShowCrossLine = true;
						dp.Rectangles.CrossColor = Rbf.ColorVSlab;
						dp.Rectangles.CrossWidth = Rbf.WidthSlab;
						dp.Rectangles.CrossStyle = Rbf.StyleSlab;
						dp.Rectangles.SetEnabled(m_Layer.ToString(),true);
						break;
					case SelectedModeEnum.Text:
						// Text never exits early: any tab beyond 2 falls back to TextSlab.
						if(tab.SelectedIndex == 0)
							m_Layer = LayerEnum.TextType;
						else if(tab.SelectedIndex == 1)
							m_Layer = LayerEnum.TextBeam;
						else if(tab.SelectedIndex == 2)
							m_Layer = LayerEnum.TextBase;
						else
							m_Layer = LayerEnum.TextSlab;
						
						dp.Strings.Layer = m_Layer.ToString();
						dp.Strings.SetEnabled(m_Layer.ToString(),true);
						break;
				}
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
	}
}
