/*
 * Works out the slab reinforcing bars running in one direction of a rectangular slab area and
 * stores the resulting bar descriptions in the area's Info dictionary. It reads that direction's
 * diameter, pitch, end shapes and lengths from Info and counts how many bars fit across the slab.
 * It then builds shape strings made of the diameter number, a code letter and lengths. A span
 * within the maximum bar length becomes one bar or two bars. A longer span becomes a jointed chain
 * of a first bar, a middle bar and a last bar. Each string passes through m_Rbf.GetFixedSlabBar,
 * then the Rbf helpers turn it into name, list, sum and cut-length strings; an optional lower
 * layer is built the same way and appended with separators.
 */
using System;
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.OleDb;
using SYRALIO;

namespace RebarFactory
{
	public partial class frmDesigner : Form
	{

		/// <summary>
		/// Reads every setting from slabArea.Info, writes only the four result keys for the chosen
		/// direction, and returns nothing. When isHorizontal is true it uses the "H" keys and the
		/// area's width as the bar span; otherwise it uses the "V" keys with width and height
		/// swapped. sum is passed only to GetSlabBarSum and GetSlabBarCutLength; GetSlabBars always
		/// receives false.
		/// </summary>
		private void AssignSlabBarsByMaximum(RectangleObject slabArea, Boolean isHorizontal, Boolean sum = false)
		{
			try
			{

				// The four result strings build up across both layers: names are separated by "|",
				// and list, sum and length strings use "%" between layers and "$" between the two
				// alternating bar sets.
				String strBarsName = string.Empty;
				String strBarList = string.Empty;
				String strSum = string.Empty;
				String strLength = string.Empty;

				// maxLength caps the length of any straight run of bar. minLength is the smallest
				// allowed total for the last bar of a jointed chain.
				Single maxLength = Convert.ToSingle(slabArea.Info["MaxLength"]);
				Single minLength = Convert.ToSingle(slabArea.Info["MinLength"]);

				String diameter, lowerDiameter;
				// The lower-layer values start at 0 or empty because they are assigned only when a
				// lower diameter is configured.
				Single pitch, lowerPitch = 0, startPitch, lowerStartPitch = 0, endPitch;
				Int32 spareCount;
				Boolean isJoint;
				String shapeA, shapeB, shapeC = string.Empty, shapeD = string.Empty;
				Single lengthA, lengthB, lengthJ, lengthC = 0, lengthD = 0, lengthG = 0;

				String diameterUnit = string.Empty;
				String lowerDiameterUnit = string.Empty;
				Single width = 0;
				Single height = 0;

				if (isHorizontal)
				{
					diameter = slabArea.Info["HDiameter"].ToString();
					lowerDiameter = slabArea.Info["HLowerDiameter"].ToString();
					pitch = Convert.ToSingle(slabArea.Info["HPitch"]);
					startPitch = Convert.ToSingle(slabArea.Info["HStart"]);
					endPitch = Convert.ToSingle(slabArea.Info["HEnd"]);
					spareCount = Convert.ToInt32(slabArea.Info["HSpare"]);
					// Only the presence of the Chidori key matters; its stored value is never
					// read.
					isJoint = slabArea.Info.ContainsKey("HChidori");
					shapeA = slabArea.Info["HLeftShape"].ToString();
					shapeB = slabArea.Info["HRightShape"].ToString();
					lengthA = Convert.ToSingle(slabArea.Info["HLeftLength"]);
					lengthB = Convert.ToSingle(slabArea.Info["HRightLength"]);
					lengthJ = Convert.ToSingle(slabArea.Info["HJointLength"]);
					// The lower-layer keys are read only when the lower diameter is not the
					// literal "無し". In that case the lower section further down also runs, so its
					// lowerPitch divisor has been read from Info and is not the initial 0.
					if (lowerDiameter != "無し")
					{
						lowerPitch = Convert.ToSingle(slabArea.Info["HLowerPitch"]);
						lowerStartPitch = Convert.ToSingle(slabArea.Info["HLowerStart"]);
						shapeC = slabArea.Info["HLowerLeftShape"].ToString();
						shapeD = slabArea.Info["HLowerRightShape"].ToString();
						lengthC = Convert.ToSingle(slabArea.Info["HLowerLeftLength"]);
						lengthD = Convert.ToSingle(slabArea.Info["HLowerRightLength"]);
						lengthG = Convert.ToSingle(slabArea.Info["HLowerJointLength"]);
					}
					// width is the length the bars run along, and height is the distance across
					// which they are spaced at the pitch.
					width = slabArea.Size.Width;
					height = slabArea.Size.Height;
				}
				else
				{
					diameter = slabArea.Info["VDiameter"].ToString();
					lowerDiameter = slabArea.Info["VLowerDiameter"].ToString();
					pitch = Convert.ToSingle(slabArea.Info["VPitch"]);
					startPitch = Convert.ToSingle(slabArea.Info["VStart"]);
					endPitch = Convert.ToSingle(slabArea.Info["VEnd"]);
					spareCount = Convert.ToInt32(slabArea.Info["VSpare"]);
					isJoint = slabArea.Info.ContainsKey("VChidori");
					shapeA = slabArea.Info["VLeftShape"].ToString();
					shapeB = slabArea.Info["VRightShape"].ToString();
					lengthA = Convert.ToSingle(slabArea.Info["VLeftLength"]);
					lengthB = Convert.ToSingle(slabArea.Info["VRightLength"]);
					lengthJ = Convert.ToSingle(slabArea.Info["VJointLength"]);
					if (lowerDiameter != "無し")
					{
						lowerPitch = Convert.ToSingle(slabArea.Info["VLowerPitch"]);
						lowerStartPitch = Convert.ToSingle(slabArea.Info["VLowerStart"]);
						shapeC = slabArea.Info["VLowerLeftShape"].ToString();
						shapeD = slabArea.Info["VLowerRightShape"].ToString();
						lengthC = Convert.ToSingle(slabArea.Info["VLowerLeftLength"]);
						lengthD = Convert.ToSingle(slabArea.Info["VLowerRightLength"]);
						lengthG = Convert.ToSingle(slabArea.Info["VLowerJointLength"]);
					}
					// In the vertical direction the bars run along the area's height, so the two
					// sizes swap roles.
					width = slabArea.Size.Height;
					height = slabArea.Size.Width;
				}

				// Whole pitches after the start offset, plus the bar at the start. Example: height
				// 1000, startPitch 50, pitch 200 gives (950 / 200) truncated to 4, plus 1, so 5
				// bars.
				Int32 pitchCount = (Int32)((height - startPitch) / pitch) + 1;
				// Gap left after the last whole pitch. In the example it is 950 - 4 * 200 = 150.
				Single lastPitch = (height - startPitch) - ((pitchCount - 1) * pitch);
				// When the leftover gap is wider than the allowed end gap, one more bar is added.
				// With endPitch 100 the example's 150 gives 6 bars.
				if (lastPitch > endPitch)
					pitchCount++;

				// The numeric part of the diameter label is used as the prefix of every shape
				// string and, for double-bent bars, as a multiplier. For example, "D13" gives
				// "13".
				String unitLength = diameter.Replace("D", string.Empty);
				// Labels longer than three characters take everything from index 4 onward instead
				// of removing "D".
				if (diameter.Length > 3)
					unitLength = diameter.Substring(4);

				// Short span: the whole width plus both end lengths fits inside one maxLength bar,
				// so no joints are needed and jointCount 0 is passed to the helpers.
				if (width <= maxLength - lengthA - lengthB)
				{

					String barLength = string.Empty;
					String lowerBarLength = string.Empty;

					// When both ends are "L曲げ", the span is split into two bent bars. Each reaches
					// past the centre by half of an overlap that is 60 times the diameter number.
					// lowerBarLength, despite its name, holds the second (right-end) bar here and
					// is passed as the third bar argument.
					if (shapeA == "L曲げ" && shapeB == "L曲げ")
					{
						Single ulVal = Convert.ToSingle(unitLength);
						Single adjL = 60.0f * ulVal;
						// Example: diameter number 13 gives adjL 780. With width 3000 and lengthA
						// 150, adjH = 150 + 1500 + 390 = 2040, and the string becomes
						// "13L-150x1890".
						Single adjH = lengthA + width / 2.0f + adjL / 2.0f;
						Single adjT = lengthB + width / 2.0f + adjL / 2.0f;
						barLength = unitLength + "L-" + lengthA.ToString() + "x" + (adjH - lengthA).ToString();
						lowerBarLength = unitLength + "L-" + lengthB.ToString() + "x" + (adjT - lengthB).ToString();
						barLength = m_Rbf.GetFixedSlabBar(barLength);
						lowerBarLength = m_Rbf.GetFixedSlabBar(lowerBarLength);
					}
					else if (shapeA == "ﾌｯｸ" && shapeB == "ﾌｯｸ")
					{
						Single ulVal = Convert.ToSingle(unitLength);
						Single adjL = 60.0f * ulVal;
						Single adjH = lengthA + width / 2.0f + adjL / 2.0f;
						Single adjT = lengthB + width / 2.0f + adjL / 2.0f;
						barLength = unitLength + "F-" + lengthA.ToString() + "x" + (adjH - lengthA).ToString();
						lowerBarLength = unitLength + "F-" + lengthB.ToString() + "x" + (adjT - lengthB).ToString();
						barLength = m_Rbf.GetFixedSlabBar(barLength);
						lowerBarLength = m_Rbf.GetFixedSlabBar(lowerBarLength);
					}
					else if (shapeA == "L曲げ" && shapeB == "ｽﾄﾚｰﾄ")
					{
						// One bent end and one straight end give a single bar. The bent end's
						// length comes first, then the straight run of width plus the other end
						// length.
						barLength = unitLength + "L-" + lengthA.ToString() + "x" + (width + lengthB).ToString();
						barLength = m_Rbf.GetFixedSlabBar(barLength);
					}
					else if (shapeA == "ﾌｯｸ" && shapeB == "ｽﾄﾚｰﾄ")
					{
						barLength = unitLength + "F-" + lengthA.ToString() + "x" + (width + lengthB).ToString();
						barLength = m_Rbf.GetFixedSlabBar(barLength);
					}
					else if (shapeA == "ｽﾄﾚｰﾄ" && shapeB == "L曲げ")
					{
						// A mirror case: the right end is bent, so lengthB is written first and
						// lengthA is folded into the straight run.
						barLength = unitLength + "L-" + lengthB.ToString() + "x" + (width + lengthA).ToString();
						barLength = m_Rbf.GetFixedSlabBar(barLength);
					}
					else if (shapeA == "ｽﾄﾚｰﾄ" && shapeB == "ﾌｯｸ")
					{
						barLength = unitLength + "F-" + lengthB.ToString() + "x" + (width + lengthA).ToString();
						barLength = m_Rbf.GetFixedSlabBar(barLength);
					}
					else
					{
						// Any other shape combination, including unrecognised shape texts, becomes
						// a single straight bar covering both end lengths and the width.
						barLength = unitLength + "I-" + (lengthA + width + lengthB).ToString();
						barLength = m_Rbf.GetFixedSlabBar(barLength);
					}

					// The middle-bar argument is empty and the joint count is 0 because a short
					// span is made of whole bars only.
					strBarsName = Rbf.GetSlabBars(barLength, string.Empty, lowerBarLength, diameter, pitchCount, 0, spareCount, false);
					strBarList = Rbf.GetSlabBarList(barLength, string.Empty, lowerBarLength, diameter, 0);
					strSum = Rbf.GetSlabBarSum(barLength, string.Empty, lowerBarLength, diameter, pitchCount, 0, spareCount, sum);
					strLength = Rbf.GetSlabBarCutLength(barLength, string.Empty, lowerBarLength, diameter, 0, sum);

				}
				else
				{

					// スラブ筋単品を複数本継手する
					Int32 jointCount = 1;
					Single resLength = width - (maxLength - lengthA);
					// Example: width 15000, maxLength 6000, lengthA 200, lengthJ 500. resLength
					// starts at 15000 - 5800 = 9200. One loop pass leaves 3700 with jointCount 2,
					// and the loop stops because 3700 is not above 5500.
					while (resLength > maxLength - lengthJ)
					{
						resLength -= (maxLength - lengthJ);
						jointCount++;
					}
					// Pads the remainder so that the last bar, counting its lap and end length, is
					// at least minLength. In the example, 3700 + 500 + lengthB is normally already
					// long enough.
					if (resLength + lengthJ + lengthB < minLength)
						resLength = minLength - lengthJ - lengthB;

					String barLengthA, barLengthB, barLengthC, barLengthD, barLengthE;
					// D and E stay empty unless a Chidori layout needs a second alternating bar
					// set. That emptiness is what later selects the single-set output.
					barLengthA = barLengthB = barLengthC = barLengthD = barLengthE = string.Empty;

					if (shapeA == "L曲げ" && shapeB == "L曲げ")
					{
						// First bar: the bent end plus the rest of a maxLength run. The last bar
						// carries the right bend and the remainder plus its lap.
						barLengthA = unitLength + "L-" + lengthA.ToString() + "x" + (maxLength - lengthA).ToString();
						// A middle bar exists only once there are at least two joints. Every
						// middle bar is a straight full maxLength run.
						if (jointCount >= 2)
							barLengthB = unitLength + "I-" + maxLength.ToString();
						barLengthC = unitLength + "L-" + lengthB.ToString() + "x" + (resLength + lengthJ).ToString();
						// With the Chidori key present, amax is the gap between the first bar's
						// run and the last bar's run. In the example it is 5800 - (3700 + 500) =
						// 1600.
						if (isJoint)
						{
							Single amax = maxLength - lengthA - (resLength + lengthJ);
							// When that gap is below Rbf.SlabJointOffset, the first bar is
							// shortened by the offset and one more joint is added. The remainder
							// is then recomputed from the width and is not carried over from the
							// loop.
							if (amax < Rbf.SlabJointOffset)
							{
								barLengthA = unitLength + "L-" + lengthA.ToString() + "x" + (maxLength - lengthA - Rbf.SlabJointOffset).ToString();
								jointCount++;
								if (jointCount >= 2)
									barLengthB = unitLength + "I-" + maxLength.ToString();
								// The remainder is the width minus the shortened first run minus
								// the middle runs. The middle runs number jointCount - 1 and each
								// covers maxLength - lengthJ.
								resLength = width - (maxLength - lengthA - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthJ);
								Single bminSum = resLength + lengthJ + lengthB;
								// The last bar's total length is clamped up to minLength before
								// the bend length is taken back off it.
								if (bminSum < minLength)
									bminSum = minLength;
								barLengthC = unitLength + "L-" + lengthB.ToString() + "x" + (bminSum - lengthB).ToString();
							}
						}
					}
					else if (shapeA == "ﾌｯｸ" && shapeB == "ﾌｯｸ")
					{
						barLengthA = unitLength + "F-" + lengthA.ToString() + "x" + (maxLength - lengthA).ToString();
						if (jointCount >= 2)
							barLengthB = unitLength + "I-" + maxLength.ToString();
						barLengthC = unitLength + "F-" + lengthB.ToString() + "x" + (resLength + lengthJ).ToString();
						if (isJoint)
						{
							Single amax = maxLength - lengthA - (resLength + lengthJ);
							if (amax < Rbf.SlabJointOffset)
							{
								barLengthA = unitLength + "F-" + lengthA.ToString() + "x" + (maxLength - lengthA - Rbf.SlabJointOffset).ToString();
								jointCount++;
								if (jointCount >= 2)
									barLengthB = unitLength + "I-" + maxLength.ToString();
								resLength = width - (maxLength - lengthA - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthJ);
								Single bminSum = resLength + lengthJ + lengthB;
								if (bminSum < minLength)
									bminSum = minLength;
								barLengthC = unitLength + "F-" + lengthB.ToString() + "x" + (bminSum - lengthB).ToString();
							}
						}
					}
					else if (shapeA == "L曲げ" && shapeB == "ｽﾄﾚｰﾄ")
					{
						// A straight right end means the last bar is a plain straight bar that
						// takes the remainder, its lap and lengthB together.
						barLengthA = unitLength + "L-" + lengthA.ToString() + "x" + (maxLength - lengthA).ToString();
						if (jointCount >= 2)
							barLengthB = unitLength + "I-" + maxLength.ToString();
						barLengthC = unitLength + "I-" + (resLength + lengthJ + lengthB).ToString();
						if (isJoint)
						{
							Single amax = maxLength - lengthA - (resLength + lengthJ);
							if (amax < Rbf.SlabJointOffset)
							{
								barLengthA = unitLength + "L-" + lengthA.ToString() + "x" + (maxLength - lengthA - Rbf.SlabJointOffset).ToString();
								jointCount++;
								if (jointCount >= 2)
									barLengthB = unitLength + "I-" + maxLength.ToString();
								resLength = width - (maxLength - lengthA - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthJ);
								Single bminSum = resLength + lengthJ + lengthB;
								if (bminSum < minLength)
									bminSum = minLength;
								barLengthC = unitLength + "I-" + bminSum.ToString();
							}
							else
							{
								barLengthD = unitLength + "L-" + lengthA.ToString() + "x" + (resLength + lengthJ + lengthB - lengthA).ToString();
								barLengthE = unitLength + "I-" + maxLength.ToString();
							}
						}
					}
					else if (shapeA == "ﾌｯｸ" && shapeB == "ｽﾄﾚｰﾄ")
					{
						barLengthA = unitLength + "F-" + lengthA.ToString() + "x" + (maxLength - lengthA).ToString();
						if (jointCount >= 2)
							barLengthB = unitLength + "I-" + maxLength.ToString();
						barLengthC = unitLength + "I-" + (resLength + lengthJ + lengthB).ToString();
						if (isJoint)
						{
							Single amax = maxLength - lengthA - (resLength + lengthJ);
							if (amax < Rbf.SlabJointOffset)
							{
								barLengthA = unitLength + "F-" + lengthA.ToString() + "x" + (maxLength - lengthA - Rbf.SlabJointOffset).ToString();
								jointCount++;
								if (jointCount >= 2)
									barLengthB = unitLength + "I-" + maxLength.ToString();
								resLength = width - (maxLength - lengthA - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthJ);
								Single bminSum = resLength + lengthJ + lengthB;
								if (bminSum < minLength)
									bminSum = minLength;
								barLengthC = unitLength + "I-" + bminSum.ToString();
							}
							else
							{
								barLengthD = unitLength + "F-" + lengthA.ToString() + "x" + (resLength + lengthJ + lengthB - lengthA).ToString();
								barLengthE = unitLength + "I-" + maxLength.ToString();
							}
						}
					}
					else if (shapeA == "ｽﾄﾚｰﾄ" && shapeB == "L曲げ")
					{
						// A straight left end makes the first bar a plain maxLength bar, but amax
						// below still subtracts lengthA.
						barLengthA = unitLength + "I-" + maxLength.ToString();
						if (jointCount >= 2)
							barLengthB = unitLength + "I-" + maxLength.ToString();
						barLengthC = unitLength + "L-" + lengthB.ToString() + "x" + (resLength + lengthJ).ToString();
						if (isJoint)
						{
							Single amax = maxLength - lengthA - (resLength + lengthJ);
							if (amax < Rbf.SlabJointOffset)
							{
								barLengthA = unitLength + "I-" + (maxLength - Rbf.SlabJointOffset).ToString();
								jointCount++;
								if (jointCount >= 2)
									barLengthB = unitLength + "I-" + maxLength.ToString();
								resLength = width - (maxLength - lengthA - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthJ);
								Single bminSum = resLength + lengthJ + lengthB;
								if (bminSum < minLength)
									bminSum = minLength;
								barLengthC = unitLength + "L-" + lengthB.ToString() + "x" + (bminSum - lengthB).ToString();
							}
							else
							{
								barLengthD = unitLength + "I-" + (resLength + lengthJ + lengthB).ToString();
								barLengthE = unitLength + "L-" + lengthB.ToString() + "x" + (maxLength - lengthB).ToString();
							}
						}
					}
					else if (shapeA == "ｽﾄﾚｰﾄ" && shapeB == "ﾌｯｸ")
					{
						barLengthA = unitLength + "I-" + maxLength.ToString();
						if (jointCount >= 2)
							barLengthB = unitLength + "I-" + maxLength.ToString();
						barLengthC = unitLength + "F-" + lengthB.ToString() + "x" + (resLength + lengthJ).ToString();
						if (isJoint)
						{
							Single amax = maxLength - lengthA - (resLength + lengthJ);
							if (amax < Rbf.SlabJointOffset)
							{
								barLengthA = unitLength + "I-" + (maxLength - Rbf.SlabJointOffset).ToString();
								jointCount++;
								if (jointCount >= 2)
									barLengthB = unitLength + "I-" + maxLength.ToString();
								resLength = width - (maxLength - lengthA - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthJ);
								Single bminSum = resLength + lengthJ + lengthB;
								if (bminSum < minLength)
									bminSum = minLength;
								barLengthC = unitLength + "F-" + lengthB.ToString() + "x" + (bminSum - lengthB).ToString();
							}
							else
							{
								barLengthD = unitLength + "I-" + (resLength + lengthJ + lengthB).ToString();
								barLengthE = unitLength + "F-" + lengthB.ToString() + "x" + (maxLength - lengthB).ToString();
							}
						}
					}
					else
					{
						barLengthA = unitLength + "I-" + maxLength.ToString();
						if (jointCount >= 2)
							barLengthB = unitLength + "I-" + maxLength.ToString();
						barLengthC = unitLength + "I-" + (resLength + lengthJ + lengthB).ToString();
						if (isJoint)
						{
							Single amax = maxLength - lengthA - (resLength + lengthJ);
							if (amax < Rbf.SlabJointOffset)
							{
								barLengthA = unitLength + "I-" + (maxLength - Rbf.SlabJointOffset).ToString();
								jointCount++;
								if (jointCount >= 2)
									barLengthB = unitLength + "I-" + maxLength.ToString();
								resLength = width - (maxLength - lengthA - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthJ);
								Single bminSum = resLength + lengthJ + lengthB;
								if (bminSum < minLength)
									bminSum = minLength;
								barLengthC = unitLength + "I-" + bminSum.ToString();
							}
						}
					}

					// The first and last bars always exist on this path, but the middle bar is
					// passed through GetFixedSlabBar only when it was set.
					barLengthA = m_Rbf.GetFixedSlabBar(barLengthA);
					if (barLengthB != string.Empty)
						barLengthB = m_Rbf.GetFixedSlabBar(barLengthB);
					barLengthC = m_Rbf.GetFixedSlabBar(barLengthC);

					// An empty D means no alternating set, so every bar position uses the one
					// A/B/C set with the full pitchCount.
					if (barLengthD == string.Empty)
					{
						strBarsName = Rbf.GetSlabBars(barLengthA, barLengthB, barLengthC, diameter, pitchCount, jointCount, spareCount, false);
						strBarList = Rbf.GetSlabBarList(barLengthA, barLengthB, barLengthC, diameter, jointCount);
						strSum = Rbf.GetSlabBarSum(barLengthA, barLengthB, barLengthC, diameter, pitchCount, jointCount, spareCount, sum);
						strLength = Rbf.GetSlabBarCutLength(barLengthA, barLengthB, barLengthC, diameter, jointCount, sum);

					}
					else
					{
						// チドリ筋のみの場合
						barLengthD = m_Rbf.GetFixedSlabBar(barLengthD);
						barLengthE = m_Rbf.GetFixedSlabBar(barLengthE);
						// The bars are split between the two alternating sets, and an odd count
						// gives the extra bar to the A/B/C side. For example, pitchCount 5 gives 3
						// and 2.
						Int32 chidoriPitchCountLeft = pitchCount / 2;
						Int32 chidoriPitchCountRight = pitchCount / 2;
						if (pitchCount % 2 == 1)
							chidoriPitchCountLeft++;
						String strBarsNameL = Rbf.GetSlabBars(barLengthA, barLengthB, barLengthC, diameter, chidoriPitchCountLeft, jointCount, spareCount, false);
						// Both sets share the same middle bar barLengthB, with D and E as their
						// first and last bars.
						String strBarsNameR = Rbf.GetSlabBars(barLengthD, barLengthB, barLengthE, diameter, chidoriPitchCountRight, jointCount, spareCount, false);
						// The two sets' names are joined with "|", the same separator that is
						// later placed between layers. List, sum and length strings use "$"
						// between the sets.
						strBarsName = strBarsNameL + "|" + strBarsNameR;

						String strBarListL = Rbf.GetSlabBarList(barLengthA, barLengthB, barLengthC, diameter, jointCount);
						String strBarListR = Rbf.GetSlabBarList(barLengthD, barLengthB, barLengthE, diameter, jointCount);
						strBarList = strBarListL + "$" + strBarListR;

						String strSumL = Rbf.GetSlabBarSum(barLengthA, barLengthB, barLengthC, diameter, chidoriPitchCountLeft, jointCount, spareCount, sum);
						String strSumR = Rbf.GetSlabBarSum(barLengthD, barLengthB, barLengthE, diameter, chidoriPitchCountRight, jointCount, spareCount, sum);
						strSum = strSumL + "$" + strSumR;

						String strLengthL = Rbf.GetSlabBarCutLength(barLengthA, barLengthB, barLengthC, diameter, jointCount, sum);
						String strLengthR = Rbf.GetSlabBarCutLength(barLengthD, barLengthB, barLengthE, diameter, jointCount, sum);
						strLength = strLengthL + "$" + strLengthR;
					}
				}

				// Lower layer: it repeats the upper-layer logic with the lower pitch, lower start,
				// lower shapes C/D, lower end lengths and lower lap length lengthG. The upper
				// layer's spareCount, endPitch and Chidori flag are reused.
				Int32 lowerPitchCount = 0;
				if (lowerDiameter != "無し")
				{

					// Example: height 1000, lowerStartPitch 100, lowerPitch 250 gives (900 / 250)
					// truncated to 3, plus 1, so 4 bars. The leftover is 900 - 750 = 150, which is
					// compared with endPitch.
					lowerPitchCount = (Int32)((height - lowerStartPitch) / lowerPitch) + 1;
					Single lastlowerPitch = (height - lowerStartPitch) - ((lowerPitchCount - 1) * lowerPitch);
					if (lastlowerPitch > endPitch)
						lowerPitchCount++;

					// The numeric prefix is taken from the lower diameter label in the same way as
					// for the upper layer.
					String lowerUnitLength = lowerDiameter.Replace("D", string.Empty);
					if (lowerDiameter.Length > 3)
						lowerUnitLength = lowerDiameter.Substring(4);

					// The short-span test uses the lower end lengths lengthC and lengthD against
					// the same width and maxLength.
					if (width <= maxLength - lengthC - lengthD)
					{

						String barLength = string.Empty;
						String lowerBarLength = string.Empty;

						if (shapeC == "L曲げ" && shapeD == "L曲げ")
						{
							Single ulVal = Convert.ToSingle(lowerUnitLength);
							Single adjL = 60.0f * ulVal;
							Single adjH = lengthC + width / 2.0f + adjL / 2.0f;
							Single adjT = lengthD + width / 2.0f + adjL / 2.0f;
							barLength = lowerUnitLength + "L-" + lengthC.ToString() + "x" + (adjH - lengthC).ToString();
							lowerBarLength = lowerUnitLength + "L-" + lengthD.ToString() + "x" + (adjT - lengthD).ToString();
							barLength = m_Rbf.GetFixedSlabBar(barLength);
							lowerBarLength = m_Rbf.GetFixedSlabBar(lowerBarLength);
						}
						else if (shapeC == "ﾌｯｸ" && shapeD == "ﾌｯｸ")
						{
							Single ulVal = Convert.ToSingle(lowerUnitLength);
							Single adjL = 60.0f * ulVal;
							Single adjH = lengthC + width / 2.0f + adjL / 2.0f;
							Single adjT = lengthD + width / 2.0f + adjL / 2.0f;
							barLength = lowerUnitLength + "F-" + lengthC.ToString() + "x" + (adjH - lengthC).ToString();
							lowerBarLength = lowerUnitLength + "F-" + lengthD.ToString() + "x" + (adjT - lengthD).ToString();
							barLength = m_Rbf.GetFixedSlabBar(barLength);
							lowerBarLength = m_Rbf.GetFixedSlabBar(lowerBarLength);
						}
						else if (shapeC == "L曲げ" && shapeD == "ｽﾄﾚｰﾄ")
						{
							barLength = lowerUnitLength + "L-" + lengthC.ToString() + "x" + (width + lengthD).ToString();
							barLength = m_Rbf.GetFixedSlabBar(barLength);
						}
						else if (shapeC == "ﾌｯｸ" && shapeD == "ｽﾄﾚｰﾄ")
						{
							barLength = lowerUnitLength + "F-" + lengthC.ToString() + "x" + (width + lengthD).ToString();
							barLength = m_Rbf.GetFixedSlabBar(barLength);
						}
						else if (shapeC == "ｽﾄﾚｰﾄ" && shapeD == "L曲げ")
						{
							barLength = lowerUnitLength + "L-" + lengthD.ToString() + "x" + (width + lengthC).ToString();
							barLength = m_Rbf.GetFixedSlabBar(barLength);
						}
						else if (shapeC == "ｽﾄﾚｰﾄ" && shapeD == "ﾌｯｸ")
						{
							barLength = lowerUnitLength + "F-" + lengthD.ToString() + "x" + (width + lengthC).ToString();
							barLength = m_Rbf.GetFixedSlabBar(barLength);
						}
						else
						{
							barLength = lowerUnitLength + "I-" + (width + lengthC + lengthD).ToString();
							barLength = m_Rbf.GetFixedSlabBar(barLength);
						}

						// The lower layer's results are appended after the upper layer's: names
						// after "|", the other three strings after "%".
						strBarsName += "|" + Rbf.GetSlabBars(barLength, string.Empty, lowerBarLength, lowerDiameter, lowerPitchCount, 0, spareCount, false);
						strBarList += "%" + Rbf.GetSlabBarList(barLength, string.Empty, lowerBarLength, lowerDiameter, 0);
						strSum += "%" + Rbf.GetSlabBarSum(barLength, string.Empty, lowerBarLength, lowerDiameter, lowerPitchCount, 0, spareCount, sum);
						strLength += "%" + Rbf.GetSlabBarCutLength(barLength, string.Empty, lowerBarLength, lowerDiameter, 0, sum);

					}
					else
					{
						// スラブ筋単品を複数本継手する
						Int32 jointCount = 1;
						Single resLength = width - (maxLength - lengthC);
						while (resLength > maxLength - lengthG)
						{
							resLength -= (maxLength - lengthG);
							jointCount++;
						}
						if (resLength + lengthG + lengthD < minLength)
							resLength = minLength - lengthG - lengthD;

						String barLengthA, barLengthB, barLengthC, barLengthD, barLengthE;
						barLengthA = barLengthB = barLengthC = barLengthD = barLengthE = string.Empty;

						if (shapeC == "L曲げ" && shapeD == "L曲げ")
						{
							barLengthA = lowerUnitLength + "L-" + lengthC.ToString() + "x" + (maxLength - lengthC).ToString();
							if (jointCount >= 2)
								barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
							barLengthC = lowerUnitLength + "L-" + lengthD.ToString() + "x" + (resLength + lengthG).ToString();
							if (isJoint)
							{
								Single amax = maxLength - lengthC - (resLength + lengthG);
								if (amax < Rbf.SlabJointOffset)
								{
									barLengthA = lowerUnitLength + "L-" + lengthC.ToString() + "x" + (maxLength - lengthC - Rbf.SlabJointOffset).ToString();
									jointCount++;
									if (jointCount >= 2)
										barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
									resLength = width - (maxLength - lengthC - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthG);
									Single bminSum = resLength + lengthG + lengthD;
									if (bminSum < minLength)
										bminSum = minLength;
									barLengthC = lowerUnitLength + "L-" + lengthD.ToString() + "x" + (bminSum - lengthD).ToString();
								}
							}
						}
						else if (shapeC == "ﾌｯｸ" && shapeD == "ﾌｯｸ")
						{
							barLengthA = lowerUnitLength + "F-" + lengthC.ToString() + "x" + (maxLength - lengthC).ToString();
							if (jointCount >= 2)
								barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
							barLengthC = lowerUnitLength + "F-" + lengthD.ToString() + "x" + (resLength + lengthG).ToString();
							if (isJoint)
							{
								Single amax = maxLength - lengthC - (resLength + lengthG);
								if (amax < Rbf.SlabJointOffset)
								{
									barLengthA = lowerUnitLength + "F-" + lengthC.ToString() + "x" + (maxLength - lengthC - Rbf.SlabJointOffset).ToString();
									jointCount++;
									if (jointCount >= 2)
										barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
									resLength = width - (maxLength - lengthC - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthG);
									Single bminSum = resLength + lengthG + lengthD;
									if (bminSum < minLength)
										bminSum = minLength;
									barLengthC = lowerUnitLength + "F-" + lengthD.ToString() + "x" + (bminSum - lengthD).ToString();
								}
							}
						}
						else if (shapeC == "L曲げ" && shapeD == "ｽﾄﾚｰﾄ")
						{
							barLengthA = lowerUnitLength + "L-" + lengthC.ToString() + "x" + (maxLength - lengthC).ToString();
							if (jointCount >= 2)
								barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
							barLengthC = lowerUnitLength + "I-" + (resLength + lengthG + lengthD).ToString();
							if (isJoint)
							{
								Single amax = maxLength - lengthC - (resLength + lengthG);
								if (amax < Rbf.SlabJointOffset)
								{
									barLengthA = lowerUnitLength + "L-" + lengthC.ToString() + "x" + (maxLength - lengthC - Rbf.SlabJointOffset).ToString();
									jointCount++;
									if (jointCount >= 2)
										barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
									resLength = width - (maxLength - lengthC - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthG);
									Single bminSum = resLength + lengthG + lengthD;
									if (bminSum < minLength)
										bminSum = minLength;
									barLengthC = lowerUnitLength + "I-" + bminSum.ToString();
								}
								else
								{
									barLengthD = lowerUnitLength + "L-" + lengthC.ToString() + "x" + (resLength + lengthG + lengthD - lengthC).ToString();
									barLengthE = lowerUnitLength + "I-" + maxLength.ToString();
								}
							}
						}
						else if (shapeC == "ﾌｯｸ" && shapeD == "ｽﾄﾚｰﾄ")
						{
							barLengthA = lowerUnitLength + "F-" + lengthC.ToString() + "x" + (maxLength - lengthC).ToString();
							if (jointCount >= 2)
								barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
							barLengthC = lowerUnitLength + "I-" + (resLength + lengthG + lengthD).ToString();
							if (isJoint)
							{
								Single amax = maxLength - lengthC - (resLength + lengthG);
								if (amax < Rbf.SlabJointOffset)
								{
									barLengthA = lowerUnitLength + "F-" + lengthC.ToString() + "x" + (maxLength - lengthC - Rbf.SlabJointOffset).ToString();
									jointCount++;
									if (jointCount >= 2)
										barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
									resLength = width - (maxLength - lengthC - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthG);
									Single bminSum = resLength + lengthG + lengthD;
									if (bminSum < minLength)
										bminSum = minLength;
									barLengthC = lowerUnitLength + "I-" + bminSum.ToString();
								}
								else
								{
									barLengthD = lowerUnitLength + "F-" + lengthC.ToString() + "x" + (resLength + lengthG + lengthD - lengthC).ToString();
									barLengthE = lowerUnitLength + "I-" + maxLength.ToString();
								}
							}
						}
						else if (shapeC == "ｽﾄﾚｰﾄ" && shapeD == "L曲げ")
						{
							barLengthA = lowerUnitLength + "I-" + maxLength.ToString();
							if (jointCount >= 2)
								barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
							barLengthC = lowerUnitLength + "L-" + lengthD.ToString() + "x" + (resLength + lengthG).ToString();
							if (isJoint)
							{
								Single amax = maxLength - lengthC - (resLength + lengthG);
								if (amax < Rbf.SlabJointOffset)
								{
									barLengthA = lowerUnitLength + "I-" + (maxLength - Rbf.SlabJointOffset).ToString();
									jointCount++;
									if (jointCount >= 2)
										barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
									resLength = width - (maxLength - lengthC - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthG);
									Single bminSum = resLength + lengthG + lengthD;
									if (bminSum < minLength)
										bminSum = minLength;
									barLengthC = lowerUnitLength + "L-" + lengthD.ToString() + "x" + (bminSum - lengthD).ToString();
								}
								else
								{
									barLengthD = lowerUnitLength + "I-" + (resLength + lengthG + lengthD).ToString();
									barLengthE = lowerUnitLength + "L-" + lengthD.ToString() + "x" + (maxLength - lengthD).ToString();
								}
							}
						}
						else if (shapeC == "ｽﾄﾚｰﾄ" && shapeD == "ﾌｯｸ")
						{
							barLengthA = lowerUnitLength + "I-" + maxLength.ToString();
							if (jointCount >= 2)
								barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
							barLengthC = lowerUnitLength + "F-" + lengthD.ToString() + "x" + (resLength + lengthG).ToString();
							if (isJoint)
							{
								Single amax = maxLength - lengthC - (resLength + lengthG);
								if (amax < Rbf.SlabJointOffset)
								{
									barLengthA = lowerUnitLength + "I-" + (maxLength - Rbf.SlabJointOffset).ToString();
									jointCount++;
									if (jointCount >= 2)
										barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
									resLength = width - (maxLength - lengthC - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthG);
									Single bminSum = resLength + lengthG + lengthD;
									if (bminSum < minLength)
										bminSum = minLength;
									barLengthC = lowerUnitLength + "F-" + lengthD.ToString() + "x" + (bminSum - lengthD).ToString();
								}
								else
								{
									barLengthD = lowerUnitLength + "I-" + (resLength + lengthG + lengthD).ToString();
									barLengthE = lowerUnitLength + "F-" + lengthD.ToString() + "x" + (maxLength - lengthD).ToString();
								}
							}
						}
						else
						{
							barLengthA = lowerUnitLength + "I-" + maxLength.ToString();
							if (jointCount >= 2)
								barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
							barLengthC = lowerUnitLength + "I-" + (resLength + lengthG + lengthD).ToString();
							if (isJoint)
							{
								Single amax = maxLength - lengthC - (resLength + lengthG);
								if (amax < Rbf.SlabJointOffset)
								{
									barLengthA = lowerUnitLength + "I-" + (maxLength - Rbf.SlabJointOffset).ToString();
									jointCount++;
									if (jointCount >= 2)
										barLengthB = lowerUnitLength + "I-" + maxLength.ToString();
									resLength = width - (maxLength - lengthC - Rbf.SlabJointOffset) - (jointCount - 1) * (maxLength - lengthG);
									Single bminSum = resLength + lengthG + lengthD;
									if (bminSum < minLength)
										bminSum = minLength;
									barLengthC = lowerUnitLength + "I-" + bminSum.ToString();
								}
							}
						}

						// As above, the middle bar is passed through GetFixedSlabBar only when the
						// joint count produced one.
						barLengthA = m_Rbf.GetFixedSlabBar(barLengthA);
						if (barLengthB != string.Empty)
							barLengthB = m_Rbf.GetFixedSlabBar(barLengthB);
						barLengthC = m_Rbf.GetFixedSlabBar(barLengthC);

						// With no alternating set, the lower layer adds a single "|"-separated
						// name and "%"-separated list, sum and length entries.
						if (barLengthD == string.Empty)
						{
							strBarsName += "|" + Rbf.GetSlabBars(barLengthA, barLengthB, barLengthC, lowerDiameter, lowerPitchCount, jointCount, spareCount, false);
							strBarList += "%" + Rbf.GetSlabBarList(barLengthA, barLengthB, barLengthC, lowerDiameter, jointCount);
							strSum += "%" + Rbf.GetSlabBarSum(barLengthA, barLengthB, barLengthC, lowerDiameter, lowerPitchCount, jointCount, spareCount, sum);
							strLength += "%" + Rbf.GetSlabBarCutLength(barLengthA, barLengthB, barLengthC, lowerDiameter, jointCount, sum);

						}
						else
						{
							barLengthD = m_Rbf.GetFixedSlabBar(barLengthD);
							barLengthE = m_Rbf.GetFixedSlabBar(barLengthE);
							// The lower bar count is split the same way, with the odd bar going to
							// the A/B/C set.
							Int32 chidoriPitchCountLeft = lowerPitchCount / 2;
							Int32 chidoriPitchCountRight = lowerPitchCount / 2;
							if (lowerPitchCount % 2 == 1)
								chidoriPitchCountLeft++;
							String strBarsNameL = Rbf.GetSlabBars(barLengthA, barLengthB, barLengthC, lowerDiameter, chidoriPitchCountLeft, jointCount, spareCount, false);
							String strBarsNameR = Rbf.GetSlabBars(barLengthD, barLengthB, barLengthE, lowerDiameter, chidoriPitchCountRight, jointCount, spareCount, false);
							// Both lower-layer set names are appended, each preceded by "|".
							strBarsName += "|" + strBarsNameL + "|" + strBarsNameR;

							String strBarListL = Rbf.GetSlabBarList(barLengthA, barLengthB, barLengthC, lowerDiameter, jointCount);
							String strBarListR = Rbf.GetSlabBarList(barLengthD, barLengthB, barLengthE, lowerDiameter, jointCount);
							// Within the lower layer's "%" entry, the two sets are again separated
							// by "$".
							strBarList += "%" + strBarListL + "$" + strBarListR;

							String strSumL = Rbf.GetSlabBarSum(barLengthA, barLengthB, barLengthC, lowerDiameter, chidoriPitchCountLeft, jointCount, spareCount, sum);
							String strSumR = Rbf.GetSlabBarSum(barLengthD, barLengthB, barLengthE, lowerDiameter, chidoriPitchCountRight, jointCount, spareCount, sum);
							strSum += "%" + strSumL + "$" + strSumR;

							String strLengthL = Rbf.GetSlabBarCutLength(barLengthA, barLengthB, barLengthC, lowerDiameter, jointCount, sum);
							String strLengthR = Rbf.GetSlabBarCutLength(barLengthD, barLengthB, barLengthE, lowerDiameter, jointCount, sum);
							strLength += "%" + strLengthL + "$" + strLengthR;
						}
					}
				}

				// 10. スラブ情報の確定
				if (strBarsName != string.Empty)
				{
					// The direction chooses which group of four keys receives the results. The
					// other direction's keys are not touched.
					if (isHorizontal)
					{
						slabArea.Info.Set("HorizontalBars", strBarsName);
						slabArea.Info.Set("HorizontalBarList", strBarList);
						slabArea.Info.Set("HorizontalBarSum", strSum);
						slabArea.Info.Set("HorizontalBarLength", strLength);
					}
					else
					{
						slabArea.Info.Set("VerticalBars", strBarsName);
						slabArea.Info.Set("VerticalBarList", strBarList);
						slabArea.Info.Set("VerticalBarSum", strSum);
						slabArea.Info.Set("VerticalBarLength", strLength);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a non-numeric setting or a helper exception, is rethrown
				// as an ApplicationException whose message ends with the form name and this
				// method's name.
				throw new ApplicationException(ex.Message + "(" + this.Name + "." + "AssignSlabBarsByMaximum" + ")");
			}
		}


	}
}
