/*
 * Plans rebar pieces and bar schedules for the designer form. AssignByBaseLine walks a line
 * object's crossings with its base lines and passes each piece to AddDividedUnit. Pieces shorter
 * than a minimum are merged with the next piece, and pieces longer than a maximum are cut.
 * AssignSlabBarsByTable reads one direction's settings from a slab area's Info table and fetches
 * bar names from a job-folder setting file through GetSlabBars. It then counts bars from the pitch
 * and writes four delimited strings back into Info, where '$' opens the alternate-name group made
 * by a three-character diameter prefix and '%' opens the lower layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SYRALIO;

namespace RebarFactory
{
	public partial class frmDesigner : Form
	{
		/// <summary>
		/// Splits unit into consecutive pieces between its base-line crossings, each bounded by
		/// minLength and maxLength where the crossings allow. Each piece is passed to
		/// AddDividedUnit, and the method returns true once every crossing is used.
		/// </summary>
		private bool AssignByBaseLine(LineObject unit, float maxLength, float minLength, float halfModule)
		{
			// Crossings are used in the order this list gives them, and every cut below steps
			// toward larger X (horizontal unit) or larger Y from the current start.
			List<LineObject> baseLines = m_Rbf.GetCrossBaseLines(dp, unit);
			try
			{
				// An empty list makes this index throw, which the catch rewraps. With a single
				// base line the loop never runs and nothing is added.
				PointF spoint = unit.GetCrossPoint(baseLines[0]);
				// The bound keeps i + 1 a valid index, but the body may also move i forward or
				// back.
				for (int i = 0; (i <= baseLines.Count - 2); i++)
				{
					PointF epoint = unit.GetCrossPoint(baseLines[i + 1]);

					float length = DrawingPanel.GetDistanceFromPtoP(spoint, epoint);
					// Short piece: it is merged with the next one. Example with crossings 0, 500,
					// 4000, minLength 1000 and maxLength 6000: 500 is too short, 0 to 4000 fits,
					// so one piece 0–4000 is added and i skips past the middle crossing.
					if (length < minLength)
					{
						if (i < baseLines.Count - 2)
						{
							epoint = unit.GetCrossPoint(baseLines[i + 2]);
							length = DrawingPanel.GetDistanceFromPtoP(spoint, epoint);
							// If merging overshoots, a maxLength piece is cut instead, and the
							// next pass measures from the cut to that same far crossing.
							if (length > maxLength)
							{
								if (unit.IsHorizontal)
									epoint = new PointF(spoint.X + maxLength, spoint.Y);
								else
									epoint = new PointF(spoint.X, spoint.Y + maxLength);
							}
							else
							{
								// Consumes the crossing that ended the short piece, so the loop's
								// own increment resumes after the far crossing.
								i = i + 1;
							}
						}
					}
					else if (length > maxLength)
					{
						// Too long: cut at maxLength. Except on the last pair, the loop then
						// measures from the cut to the crossing after the next one.
						if (unit.IsHorizontal)
							epoint = new PointF(spoint.X + maxLength, spoint.Y);
						else
							epoint = new PointF(spoint.X, spoint.Y + maxLength);

						// On the last pair the remainder must still be placed. Example: crossings
						// 0 and 6500, maxLength 6000, minLength 1000. The leftover would be 500,
						// so the cut moves back to 5500, giving pieces 0–5500 and 5500–6500.
						if (i == baseLines.Count - 2)
						{
							PointF pt = unit.GetCrossPoint(baseLines[i + 1]);
							length = DrawingPanel.GetDistanceFromPtoP(epoint, pt);
							if (length < minLength)
							{
								// Pulls the cut back so the leftover piece is exactly minLength
								// long.
								if (unit.IsHorizontal)
									epoint = new PointF(pt.X - minLength, pt.Y);
								else
									epoint = new PointF(pt.X, pt.Y - minLength);
							}
							// Stays on the last pair, so the part left up to the final crossing is
							// handled on the next pass.
							i = i - 1;
						}
					}

					// Each piece starts where the previous one ended, so the pieces run
					// contiguously along the unit.
					AddDividedUnit(spoint, epoint, unit);
					spoint = epoint;
				}
				return true;
			}
			catch (Exception ex)
			{
				// Rewraps the error, adding the form name and a method tag to the message.
				throw new ApplicationException(ex.Message + "(" + this.Name + ".AssignRightToLeftByCrossPoint)");
			}
			finally
			{
				baseLines = null;
			}
		}
		
		/// <summary>
		/// Builds the bar schedule for one direction of slabArea and stores it in slabArea.Info.
		/// When sum is true, repeated bar names from the table are merged into one entry with a
		/// summed quantity. When sum is false, each is listed separately, unless a diameter prefix
		/// is present.
		/// </summary>
		private void AssignSlabBarsByTable(RectangleObject slabArea, bool isHorizontal, bool sum = false)
		{
			List<Parts> barNames = new List<Parts>();
			List<Parts> restBarNames = new List<Parts>();

			try
			{
				string settingFile;
				// A missing key makes ToString throw, and the catch below rewraps that error.
				if (isHorizontal) settingFile = ((Hashtable)slabArea.Info)["HTable"].ToString();
				else settingFile = ((Hashtable)slabArea.Info)["VTable"].ToString();
				// The table name is resolved to "<name>.Setting.xml" inside the current job
				// folder.
				settingFile = m_Rbf.CurrentJobFolder + @"\" + settingFile + ".Setting.xml";
				if (!File.Exists(settingFile))
				{
					throw new FileNotFoundException("ﾌｧｲﾙが見つかりせん。", settingFile);
				}
				if (!m_Rbf.ExistSlabTable(settingFile))
					throw new ApplicationException("ｽﾗﾌﾞ筋ﾃｰﾌﾞﾙが見つかりません。");

				StringBuilder dia = new StringBuilder();
				StringBuilder barList = new StringBuilder();
				StringBuilder bars = new StringBuilder();
				StringBuilder barLength = new StringBuilder();

				string diameter = string.Empty;
				string lowerBar = string.Empty;
				float pitch = 0;
				float begin = 0;
				float end = 0;
				int spare = 0;
				float spanLength = 0;
				float lengthBorder = 0;
				if (isHorizontal)
				{
					diameter = ((Hashtable)slabArea.Info)["HDiameter"].ToString();
					lowerBar = ((Hashtable)slabArea.Info)["HLowerDiameter"].ToString();
					pitch = Convert.ToSingle(((Hashtable)slabArea.Info)["HPitch"]);
					begin = Convert.ToSingle(((Hashtable)slabArea.Info)["HStart"]);
					end = Convert.ToSingle(((Hashtable)slabArea.Info)["HEnd"]);
					spare = Convert.ToInt32(((Hashtable)slabArea.Info)["HSpare"]);
					spanLength = slabArea.Size.Width;
					lengthBorder = slabArea.Size.Height;
				}
				else
				{
					diameter = ((Hashtable)slabArea.Info)["VDiameter"].ToString();
					lowerBar = ((Hashtable)slabArea.Info)["VLowerDiameter"].ToString();
					pitch = Convert.ToSingle(((Hashtable)slabArea.Info)["VPitch"]);
					begin = Convert.ToSingle(((Hashtable)slabArea.Info)["VStart"]);
					end = Convert.ToSingle(((Hashtable)slabArea.Info)["VEnd"]);
					spare = Convert.ToInt32(((Hashtable)slabArea.Info)["VSpare"]);
					spanLength = slabArea.Size.Height;
					lengthBorder = slabArea.Size.Width;
				}
				
				string thickness = string.Empty;
				// Diameter text longer than three characters carries a three-character prefix,
				// which switches counting to the alternating split below. The rest is the diameter
				// that is looked up.
				if (diameter.Length > 3)
				{
					thickness = diameter.Substring(0, 3);
					diameter = diameter.Substring(3);
				}
				string[] slabBars = GetSlabBars(settingFile, diameter, spanLength);
				if (slabBars.Length == 0)
				{
					string msg = "設定ﾌｧｲﾙに合致するﾚｺｰﾄﾞがありません。鉄筋径, ｽﾊﾟﾝを確認して下さい。";
					throw new ApplicationException(msg);
				}
				
				// Example: lengthBorder 3000, begin 100, pitch 200 gives 14 + 1 = 15 bars with a
				// remainder of 100. If end is 50, that remainder exceeds it and a 16th bar is
				// added. A zero pitch would make this division meaningless.
				int total = (int)((lengthBorder - begin) / pitch) + 1;
				float if_remainder = lengthBorder - begin - (total - 1) * pitch;
				if (if_remainder > end) total++;
				int odd = 0;
				int even = 0;
				// Without a prefix, every bar name gets total + spare. With a prefix, the count
				// alternates between the table name and an alternate name: 15 gives odd 8 + spare
				// and even 7.
				if (thickness == string.Empty)
				{
					total = total + spare;
				}
				else
				{
					odd = total / 2;
					even = total / 2;
					if (total % 2 == 1)
						odd = odd + 1;
					odd = odd + spare;
				}
				for (int i = 0; i < slabBars.Length; i++)
				{
					if (thickness == string.Empty)
					{
						// Merging by name means a name returned twice counts twice its quantity in
						// one entry.
						if (sum)
						{
							Parts barInfo = barNames.Find((p) => p.Name == slabBars[i]);
							if (barInfo == null)
							{
								Parts item = new Parts(slabBars[i], total);
								barNames.Add(item);
							}
							else
							{
								barInfo.Quantity = barInfo.Quantity + total;
							}
						}
						else
						{
							Parts item = new Parts(slabBars[i], total);
							barNames.Add(item);
						}
					}
					else
					{
						// The alternate name is the prefix's last two characters followed by the
						// bar name from its third character on. For example, prefix "abc" with bar
						// "XY-3000" gives "bc-3000".
						string lowerThin = thickness.Substring(1) + slabBars[i].Substring(2);

						// In the prefixed case, entries are always merged by name, whatever sum
						// says.
						Parts barInfo = barNames.Find((p) => p.Name == slabBars[i]);
						if (barInfo == null)
						{
							Parts item = new Parts(slabBars[i], odd);
							barNames.Add(item);
						}
						else
						{
							barInfo.Quantity = barInfo.Quantity + odd;
						}

						Parts restInfo = restBarNames.Find((p) => p.Name == lowerThin);
						if (restInfo == null)
						{
							Parts item = new Parts(lowerThin, even);
							restBarNames.Add(item);
						}
						else
						{
							restInfo.Quantity = restInfo.Quantity + even;
						}
					}
					// barList holds the bare names separated by '|', with no quantities.
					barList.Append(slabBars[i]);
					if (i < slabBars.Length - 1) barList.Append("|");
				}
				if (thickness != string.Empty)
				{
					// After '$', the alternate names follow in the same order as the table names.
					barList.Append("$");
					for (int i = 0; i < slabBars.Length; i++)
					{
						barList.Append(thickness.Substring(1) + slabBars[i].Substring(2));
						if (i < slabBars.Length - 1) barList.Append("|");
					}
				}

				// dia gets "name,qty" items separated by '|', and bars gets "name×qty" items
				// separated by '＋', in the order names were first added.
				for (int i = 0; i < barNames.Count; i++)
				{
					if (thickness == string.Empty)
					{
						dia.Append(barNames[i].Name + "," + barNames[i].Quantity.ToString());
						bars.Append(barNames[i].Name + "×" + barNames[i].Quantity.ToString());
					}
					else
					{
						dia.Append(barNames[i].Name + "," + barNames[i].Quantity.ToString());
						bars.Append(barNames[i].Name + "×" + barNames[i].Quantity.ToString());
					}
					if (i < barNames.Count - 1)
					{
						dia.Append("|");
						bars.Append("＋");
					}
					var kind = barNames[i].Name.Substring(2, 1);
					// Length comes from the text after the first '-', split on 'x' and summed.
					// Names without '-' add neither a length nor a separator to barLength.
					var pointid = barNames[i].Name.IndexOf("-");
					if (pointid == -1)
						continue;
					float strlen = 0;
					string[] linList = barNames[i].Name.Substring(pointid + 1).Split('x');
					for (int si = 0; si < linList.Length; si++)
					{
						strlen = strlen + Convert.ToSingle(linList[si]);
					}
					// Sums that are multiples of 500 are written with one decimal, others with
					// two. For example, "-3000" gives "3.0" and "-1500x300" gives 1800, written as
					// "1.80".
					if (strlen % 500 == 0)
						barLength.Append((strlen / 1000).ToString("0.0"));
					else
						barLength.Append((strlen / 1000).ToString("0.00"));
					if (i < barNames.Count - 1)
						barLength.Append("|");
				}
				// The alternate-name group is appended to all three builders after '$', in the
				// same formats.
				if (thickness != string.Empty)
				{
					dia.Append("$");
					bars.Append("$");
					barLength.Append("$");
					for (int i = 0; i < restBarNames.Count; i++)
					{
						dia.Append(restBarNames[i].Name + "," + restBarNames[i].Quantity.ToString());
						bars.Append(restBarNames[i].Name + "×" + restBarNames[i].Quantity.ToString());
						if (i < restBarNames.Count - 1)
						{
							dia.Append("|");
							bars.Append("＋");
						}
						var kind = restBarNames[i].Name.Substring(2, 1);
						var pointid = restBarNames[i].Name.IndexOf("-");
						if (pointid == -1)
							continue;
						float strlen = 0;
						string[] linList = restBarNames[i].Name.Substring(pointid + 1).Split('x');
						for (int si = 0; si < linList.Length; si++)
						{
							strlen = strlen + Convert.ToSingle(linList[si]);
						}
						if (strlen % 500 == 0)
							barLength.Append((strlen / 1000).ToString("0.0"));
						else
							barLength.Append((strlen / 1000).ToString("0.00"));
						if (i < restBarNames.Count - 1)
							barLength.Append("|");
					}
				}

				// ---------- 下段筋 ----------
				if (lowerBar != "無し")
				{
					// The lower layer is looked up with the same span and counted with its own
					// pitch and begin, but the same end and spare as the upper layer.
					// The lists are cleared so the lower layer's counts are not merged with the
					// upper layer's.
					barNames.Clear();
					restBarNames.Clear();

					// Exactly three characters means no prefix. Any other length is split into a
					// prefix and a diameter, so a shorter value makes Substring throw.
					if (lowerBar.Length == 3)
					{
						thickness = string.Empty;
					}
					else
					{
						thickness = lowerBar.Substring(0, 3);
						lowerBar = lowerBar.Substring(3);
					}
					// The same setting file and span are used as for the upper layer.
					string[] lowerSlabBars = GetSlabBars(settingFile, lowerBar, spanLength);
					if (lowerSlabBars.Length == 0)
					{
						string msg = "ｽﾗﾌﾞ筋設定ﾌｧｲﾙに合致するﾚｺｰﾄﾞがありません。鉄筋径, ｽﾊﾟﾝを確認して下さい。";
						throw new ApplicationException(msg);
					}

					// Keys such as "HLowerPitch" and "VLowerStart" hold the lower layer's own
					// pitch and begin.
					string lower = isHorizontal ? "HLower" : "VLower";
					pitch = Convert.ToSingle(((Hashtable)slabArea.Info)[lower + "Pitch"]);
					begin = Convert.ToSingle(((Hashtable)slabArea.Info)[lower + "Start"]);
					total = (int)((lengthBorder - begin) / pitch) + 1;
					if_remainder = lengthBorder - begin - (total - 1) * pitch;
					if (if_remainder > end) total++;
					odd = 0;
					even = 0;
					if (thickness == string.Empty)
					{
						total = total + spare;
					}
					else
					{
						odd = total / 2;
						even = total / 2;
						if (total % 2 == 1) odd = odd + 1;
						odd = odd + spare;
					}
					// '%' separates the upper and lower layers in barList. The lower names and
					// alternate names then follow in the same layout.
					barList.Append("%");
					for (int i = 0; i <= lowerSlabBars.Length - 1; i++)
					{
						if (thickness == string.Empty)
						{
							if (sum)
							{
								Parts barInfo = barNames.Find((p) => p.Name == lowerSlabBars[i]);
								if (barInfo == null)
								{
									Parts item = new Parts(lowerSlabBars[i], total);
									barNames.Add(item);
								}
								else
								{
									barInfo.Quantity = barInfo.Quantity + total;
								}
							}
							else
							{
								Parts item = new Parts(lowerSlabBars[i], total);
								barNames.Add(item);
							}
						}
						else
						{
							string lowerThin = thickness.Substring(1) + lowerSlabBars[i].Substring(2);

							Parts barInfo = barNames.Find((p) => p.Name == lowerSlabBars[i]);
							if (barInfo == null)
							{
								Parts item = new Parts(lowerSlabBars[i], odd);
								barNames.Add(item);
							}
							else
							{
								barInfo.Quantity = barInfo.Quantity + odd;
							}

							Parts restInfo = restBarNames.Find((p) => p.Name == lowerThin);
							if (restInfo == null)
							{
								Parts item = new Parts(lowerThin, even);
								restBarNames.Add(item);
							}
							else
							{
								restInfo.Quantity = restInfo.Quantity + even;
							}
						}
						barList.Append(lowerSlabBars[i]);
						if (i < lowerSlabBars.Length - 1) barList.Append("|");
					}
					if (thickness != string.Empty)
					{
						barList.Append("$");
						for (int i = 0; i < lowerSlabBars.Length; i++)
						{
							barList.Append(thickness.Substring(1) + lowerSlabBars[i].Substring(2));
							if (i < lowerSlabBars.Length - 1) barList.Append("|");
						}
					}

					// The other three builders get the same '%' marker, so each string splits into
					// upper and lower parts at the same place.
					dia.Append("%");
					bars.Append("%");
					barLength.Append("%");
					for (int i = 0; i < barNames.Count; i++)
					{
						if (thickness == string.Empty)
						{
							dia.Append(barNames[i].Name + "," + barNames[i].Quantity.ToString());
							bars.Append(barNames[i].Name + "×" + barNames[i].Quantity.ToString());
						}
						else
						{
							dia.Append(barNames[i].Name + "," + barNames[i].Quantity.ToString());
							bars.Append(barNames[i].Name + "×" + barNames[i].Quantity.ToString());
						}
						if (i < barNames.Count - 1)
						{
							dia.Append("|");
							bars.Append("＋");
						}
						var kind = barNames[i].Name.Substring(2, 1);
						var pointid = barNames[i].Name.IndexOf("-");
						if (pointid == -1)
							continue;
						float strlen = 0;
						string[] linList = barNames[i].Name.Substring(pointid + 1).Split('x');
						for (int si = 0; si < linList.Length; si++)
						{
							strlen = strlen + Convert.ToSingle(linList[si]);
						}
						if (strlen % 500 == 0)
							barLength.Append((strlen / 1000).ToString("0.0"));
						else
							barLength.Append((strlen / 1000).ToString("0.00"));
						if (i < barNames.Count - 1)
							barLength.Append("|");
					}
					if (thickness != string.Empty)
					{
						dia.Append("$");
						bars.Append("$");
						barLength.Append("$");
						for (int i = 0; i < restBarNames.Count; i++)
						{
							dia.Append(restBarNames[i].Name + "," + restBarNames[i].Quantity.ToString());
							bars.Append(restBarNames[i].Name + "×" + restBarNames[i].Quantity.ToString());
							if (i < restBarNames.Count - 1)
							{
								dia.Append("|");
								bars.Append("＋");
							}
							var kind = restBarNames[i].Name.Substring(2, 1);
							var pointid = restBarNames[i].Name.IndexOf("-");
							if (pointid == -1)
								continue;
							float strlen = 0;
							string[] linList = restBarNames[i].Name.Substring(pointid + 1).Split('x');
							for (int si = 0; si < linList.Length; si++)
							{
								strlen = strlen + Convert.ToSingle(linList[si]);
							}
							if (strlen % 500 == 0)
								barLength.Append((strlen / 1000).ToString("0.0"));
							else
								barLength.Append((strlen / 1000).ToString("0.00"));
							if (i < restBarNames.Count - 1)
								barLength.Append("|");
						}
					}
				}
				// The four strings are stored under direction-specific keys, Horizontal* or
				// Vertical*.
				if (dia.Length > 0)
				{
					if (isHorizontal)
					{
						slabArea.Info.Set("HorizontalBars", dia.ToString());
						slabArea.Info.Set("HorizontalBarList", barList.ToString());
						slabArea.Info.Set("HorizontalBarSum", bars.ToString());
						slabArea.Info.Set("HorizontalBarLength", barLength.ToString());
					}
					else
					{
						slabArea.Info.Set("VerticalBars", dia.ToString());
						slabArea.Info.Set("VerticalBarList", barList.ToString());
						slabArea.Info.Set("VerticalBarSum", bars.ToString());
						slabArea.Info.Set("VerticalBarLength", barLength.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a missing file or table, is rethrown with the form name
				// and method tag added to its message.
				throw new ApplicationException(ex.Message + "(" + this.Name + ".AssignSlabBarsByTable)");
			}
			finally
			{
				barNames = null;
				restBarNames = null;
			}
		}
	}
}
