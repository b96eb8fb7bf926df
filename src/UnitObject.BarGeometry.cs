/*
 * Adds rebar annotations to a drawing and prepares bent bars for a straight cutting layout.
 * DrawLength and the angle methods read shapes from m_Dp and write text into m_Drawing through
 * AddText. DrawLineAngle and DrawPolylineAngle feed the DrawAngleValue overloads, which end in the
 * two-line overload that places one label per bend. SetBeforeBending uses GetBendingType,
 * GetSortedBarList, GetIncludedBar and GetElastic to unroll a bar group and its nearby points into
 * m_LinearBars and m_Bars. GetStirrupLength and GetBaseBarLength add the same GetElastic
 * allowances to the plain segment lengths.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.IO;
using System.Xml;
using Microsoft.VisualBasic;
using System.Collections;
using System.Collections.Generic;
using SYRALIO;

namespace RebarFactory
{
	#region UnitObject

	// ****************************************************
	// 新規作成
	// 概要　: 基礎の補強筋を表すクラス
	// 機能　: （例）基礎の補強筋を表す外部クラス
	// ****************************************************
	public partial class UnitObject : System.IDisposable
	{
		#region メソッド

		// **************************************************
		// 
		// 関数名：DrawLength
		// 概要　：線の長さを表わす文字列を描画
		// 引　数：bar        …補強筋
		//         basePoint  ...基準点
		// 戻り値：なし
		// 機能　：補強筋の長さを表わす。端点の座標から文字の位置を算出して、
		//         長さを付記する。
		// 備考　：
		// ***************************************************
		private void DrawLength(LineObject bar, PointF basePoint)
		{
			// The label is the bar length rounded to a whole number. It is placed near the bar's
			// midpoint, pushed off by margin, turned to the bar's angle about its left point, and
			// then scaled from basePoint by the ratio m_Drawing.Scale / m_Scale.
			try
			{
				// 現在の縮尺を算出
				float scale = m_Drawing.Scale / m_Scale;

				// 線の長さを算出
				float length = bar.GetLength();

				// 長さを小数点整数表示
				string text = length.ToString("0");

				// テキストの高さを算出
				float textHeight = m_TextHeight * m_Scale;

				// テキストの幅を算出
				float width = 0.5f * textHeight * Encoding.GetEncoding("Shift_JIS").GetByteCount(text);

				// 逃げの長さ
				float margin = 15;

				// 角度を求める
				float angle = bar.GetAngle(bar.Left);


				// レイヤー名
				string layer = DxfLayerEnum.TEXT.ToString();

				// 左点を求まる
				PointF topLeft = bar.Left;


				// The bar is laid out flat from its left point with the same length, so the
				// midpoint and offset are worked out unrotated and then turned by the bar's angle.
				// Example: left (0,0), length 200, margin 15 and text height h give midpoint
				// (100,0) and offset (115,-h-15). A vertical bar gives (115,15) instead.
				PointF topRigth = new PointF(topLeft.X + length, topLeft.Y);

				// 線を作る
				LineObject line = new SYRALIO.LineObject(topLeft, topRigth);

				// 真ん中を求める
				PointF midPoint = line.MidPoint;

				// 逃げの座標を算出
				PointF offset = new PointF(midPoint.X + margin, midPoint.Y - textHeight - margin);

				// 線が垂直の時の対処
				if (bar.IsVertical)
					offset = new PointF(midPoint.X + margin, midPoint.Y + margin);

				// プログラムの座標に変換する
				offset = DrawingPanel.GetRotatedPoint(offset, topLeft, angle);


				// The rotated offset is taken relative to the drawing units and scaled onto
				// basePoint. Example: scale 2, offset (115,-25) and basePoint (1000,500) give
				// (1230,450). The text height passed to AddText is m_TextHeight, not the scaled
				// value.
				offset = new PointF(basePoint.X + offset.X * scale, basePoint.Y + offset.Y * scale);

				// 作図する
				m_Drawing.AddText(layer, text, m_TextHeight, offset, m_TextStyle, angle);
			}
			catch (Exception ex)
			{
				// Only the message is carried over, so callers always receive an
				// ApplicationException whatever the original exception type was.
				throw new System.ApplicationException(ex.Message);
			}
		}


		// **************************************************
		// 
		// 関数名：DrawLineAngle
		// 概要　：直線の角度を表わす文字列を描画
		// 引　数：layer      …レイヤー名
		//         basePoint  ...基準点
		// 戻り値：なし
		// 機能　：端が自由端の直線に対して、その角度を示す文字列を描く
		// 備考　：
		// ***************************************************
		private void DrawLineAngle(string layer, PointF basePoint)
		{
			// 指定リレイヤーの直線への参照を確保
			Lines lines = m_Dp.Lines.SearchByLayer(layer);

			// 指定リレイヤーの円弧への参照を確保
			Arcs arcs = m_Dp.Arcs.SearchByLayer(layer);

			// A bend angle needs at least two lines on the layer, so a layer with zero or one line
			// gets no labels.
			if (lines.Count < 2)
				return;

			// Set when some line on the layer has an end with neither a line nor an arc of the
			// same layer attached to it.
			bool anyFree = false;

			for (int i = 0; i < lines.Count; i++)
			{
				// i番目の直線への参照を確保
				LineObject line = lines[i];

				// この直線の始点に繋がる直線を探す
				Lines linesAtStart = lines.SearchByEnds(new string[] { layer }, line.Start, line);

				// この直線の終点に繋がる直線を探す
				Lines linesAtEnd = lines.SearchByEnds(new string[] { layer }, line.End, line);

				// この直線の始点に繋がる円弧を探す
				ArcObject arcAtStart = arcs.SearchByEnd(new string[] { layer }, line.Start);

				// この直線の終点に繋がる円弧を探す
				ArcObject arcAtEnd = arcs.SearchByEnd(new string[] { layer }, line.End);

				// && binds tighter than ||, so a line counts as free when its start has no line
				// and no arc, or its end has no line and no arc.
				if (linesAtStart.Count == 0 && arcAtStart == null ||
					linesAtEnd.Count == 0 && arcAtEnd == null)
				{
					anyFree = true;
					// One free end is enough to label the layer, so the scan stops at the first
					// one.
					break;
				}
			}

			// When every line is joined at both ends, as in a closed loop, no angles are drawn for
			// this layer.
			if (!anyFree)
				return;

			// The Lines overload removes each processed group from this collection and recurses
			// until fewer than two lines remain.
			DrawAngleValue(lines, basePoint);
		}

		// **************************************************
		// 
		// 関数名：DrawPolylineAngle
		// 概要　：ポリラインの角度を表わす文字列を描画
		// 引　数：layer      …レイヤー名
		//         basePoint  ...基準点
		// 戻り値：なし
		// 機能　：端が自由端のポリラインに対して、その角度を示す文字列を描く
		// 備考　：
		// ***************************************************
		private void DrawPolylineAngle(string layer, PointF basePoint)
		{
			// 指定リレイヤーのポリラインへの参照を確保
			Polylines polylines = m_Dp.Polylines.SearchByLayer(layer);

			// Unlike DrawLineAngle, polylines get no free-end check, so every polyline on the
			// layer is labelled.
			DrawAngleValue(polylines, basePoint);
		}

		// **************************************************
		// 
		// 関数名：DrawAngleValue
		// 概要　：ポリラインの屈曲部の角度を表わす文字列を描画
		// 引　数：polylines  …ポリライン集合への参照
		//         basePoint  ...基準点
		// 戻り値：なし
		// 機能　：ポリラインの屈曲部の角度を表わす文字列を描く
		// 備考　：
		// ***************************************************
		private void DrawAngleValue(Polylines polylines, PointF basePoint)
		{
			for (int i = 0; i < polylines.Count; i++)
			{
				// i番目のポリラインへの参照を確保
				PolylineObject polyline = polylines[i];

				// Neighbouring segments j and j+1 form one bend, so a polyline with n segments
				// gives n-1 labels and a one-segment polyline gives none.
				for (int j = 0; j < polyline.Lines.Length - 1; j++)
				{
					// j番目の直線への参照を確保
					LineObject lineJ = polyline.Lines[j];

					// j+1番目の直線への参照を確保
					LineObject lineJP1 = polyline.Lines[j + 1];

					// 直線にレイヤー名を設定
					lineJ.Layer = polyline.Layer;

					// The first segment of each pair takes the polyline's layer before the angle
					// is measured.
					DrawAngleValue(lineJ, lineJP1, basePoint);
				}
			}
		}

		// **************************************************
		// 
		// 関数名：DrawAngleValue
		// 概要　：直線の屈曲部の角度を表わす文字列を描画
		// 引　数：lines      …直線集合への参照
		//         basePoint  ...基準点
		// 戻り値：なし
		// 機能　：直線の屈曲部の角度を表わす文字列を描く
		// 備考　：
		// ***************************************************
		private void DrawAngleValue(Lines lines, PointF basePoint)
		{
			// This is the recursion stop. A single leftover line cannot form a bend and is
			// dropped.
			if (lines.Count < 2)
				return;


			// 繋がっている直線を集める
			ArrayList list = new ArrayList();
			// The group is seeded with lines[0] and CollectBlocks appends to the same list. Only
			// LineObject entries are kept afterwards, in list order.
			list.Add(lines[0]);
			m_Rbf.CollectBlocks(list, m_Dp, lines[0]);

			List<LineObject> collected = new List<LineObject>();

			// 図形集合から直線のみ抽出
			for (int i = 0; i < list.Count; i++)
			{
				// i番目の図形への参照を確保
				ObjectBase obj = list[i] as ObjectBase;

				if (obj is LineObject)
				{
					collected.Add(obj as LineObject);
				}
			}

			// Angles are labelled for each neighbouring pair in collected order, so a label lands
			// on a real bend only when that order follows the chain of the bar.
			for (int i = 0; i < collected.Count - 1; i++)
			{
				// i番目の直線への参照を確保
				LineObject lineI = collected[i];

				// i+1番目の直線への参照を確保
				LineObject lineIP1 = collected[i + 1];

				DrawAngleValue(lineI, lineIP1, basePoint);
			}

			// Iterating backwards keeps the indices of unvisited items valid while lines are
			// removed.
			for (int i = lines.Count - 1; i >= 0; i--)
			{
				// i番目の直線を確保
				LineObject line = lines[i];

				// lines[0] is always in list, so each call removes at least one line and the
				// recursion ends.
				if (list.Contains(line))
					lines.Remove(line);
			}

			// 次のグループを処理
			DrawAngleValue(lines, basePoint);
		}

		// **************************************************
		// 
		// 関数名：DrawAngleValue
		// 概要　：2本の直線の屈曲部の角度を表わす文字列を描画
		// 引　数：bar1       …第1線分への参照
		//         bar2       …第2線分への参照
		//         basePoint  ...基準点
		// 戻り値：なし
		// 機能　：２本の直線の間のアングルを表わす文字列を描く
		// 備考　：
		// ***************************************************
		private void DrawAngleValue(LineObject bar1, LineObject bar2, PointF basePoint)
		{
			// The bisector of the two lines, with length 1000, gives the direction in which the
			// label is pushed out from the bend. When it is null, no label is drawn.
			LineObject ui = m_Dp.GetAngleBisector(bar1, bar2, 1000);

			if (ui == null)
				return;

			// 角度（2線分の内部のなす角）を求める
			float angle = DrawingPanel.GetAngleOfLines(bar1, bar2);

			// ほぼ 0°　または　90°　または  180°のときはスキップ
			if (Math.Abs(angle - 0) < 1 ||
				Math.Abs(angle - 90) < 1 ||
				Math.Abs(angle - 180) < 1)
				return;

			// テキストの高さ（文字高さ）
			float textHeight = m_TextHeight * m_Scale;

			// テキストの幅
			float width = 0.5f * textHeight * Encoding.GetEncoding("Shift_JIS").GetByteCount(angle.ToString("0°"));

			// 逃げの長さ
			float margin = 100;

			// レイヤー
			string layer = DxfLayerEnum.TEXT.ToString();

			// 書き込み座標
			PointF textPoint = PointF.Empty;

			// 円周率
			float pi = (float)Math.PI;

			// There are four cases, split by whether the bisector points up and whether its start
			// is its left end. In each case x moves margin 100 along the bisector's direction from
			// its start, and y is read back from the bisector with GetY. width is 0.5 × text
			// height × the Shift_JIS byte count, so "135°" counts 5 bytes and gives 2.5 text
			// heights.
			if (ui.IsUpward)
			{
				// The bisector starts at its left end, so x grows from Sx. Example: a bisector
				// angle of 45° gives cos 0.707 and an x of Sx + 70.7.
				if (ui.Start.Equals(ui.Left))
				{
					// 角度
					float theta = ui.GetAngle(ui.Left) * pi / 180;

					// アングルの二等分線のｘ成分
					float cosTheta = (float)Math.Cos(theta);

					// アングルの二等分線のｙ成分
					float tanTheta = (float)Math.Tan(theta);

					// テキストの開始点ｘ座標
					float offsetX = ui.Sx + margin * cosTheta;

					// テキストの開始点ｙ座標
					float offsetY = ui.GetY(offsetX);

					// basePoint is added unscaled here, unlike DrawLength, which multiplies the
					// offset by the drawing scale.
					textPoint = new PointF(basePoint.X + offsetX, basePoint.Y + offsetY);
				}
				else
				{
					// 角度
					float theta = (ui.GetAngle(ui.Right) - 180) * pi / 180;

					// アングルの二等分線のｘ成分
					float cosTheta = (float)Math.Cos(theta);

					// テキストの開始点ｘ座標
					float offsetX = ui.Sx - margin * cosTheta;

					// テキストの開始点ｙ座標
					float offsetY = ui.GetY(offsetX);

					// 少し左にずらす
					textPoint = new PointF(basePoint.X + offsetX - width, basePoint.Y + offsetY);
				}
			}
			else
			{
				// cos(360 − a) equals cos a, so this branch steps right from Sx by the same amount
				// as the upward left-start case, then shifts the text left by its width.
				if (ui.Start.Equals(ui.Left))
				{
					// 角度
					float theta = (360 - ui.GetAngle(ui.Left)) * pi / 180;

					// アングルの二等分線のｘ成分
					float cosTheta = (float)Math.Cos(theta);

					// テキストの開始点ｘ座標
					float offsetX = ui.Sx + margin * cosTheta;

					// テキストの開始点ｙ座標
					float offsetY = ui.GetY(offsetX);

					// 少し左にずらす
					textPoint = new PointF(basePoint.X + offsetX - width, basePoint.Y + offsetY);
				}
				else
				{
					// 角度
					float theta = (180 - ui.GetAngle(ui.Right)) * pi / 180;

					// アングルの二等分線のｘ成分
					float cosTheta = (float)Math.Cos(theta);

					// アングルの二等分線のｙ成分
					float tanTheta = (float)Math.Tan(theta);

					// テキストの開始点ｘ座標
					float offsetX = ui.Sx - margin * cosTheta;

					// テキストの開始点ｙ座標
					float offsetY = ui.GetY(offsetX);

					// No width shift is applied here; the text starts at the computed point.
					textPoint = new PointF(basePoint.X + offsetX, basePoint.Y + offsetY);
				}
			}

			// The angle is passed as 0, so angle labels are always horizontal, whatever the
			// direction of the bars.
			m_Drawing.AddText(layer, angle.ToString("0°"), m_TextHeight, textPoint, m_TextStyle, 0);
		}

		// **************************************************
		// 
		// 関数名：GetRadius
		// 概　要：形鋼の半径を求める
		// 引　数：bar …鉄筋オブジェクト
		// 戻り値：半径
		// 機　能：鉄筋径の情報から半径を求める
		// 備　考：
		// ***************************************************
		private float GetRadius(PointObject bar)
		{
			// 規定値
			float radius = 8;

			// 鉄筋径の情報を持っていたら
			if (bar.Info.ContainsKey("Diameter"))
			{
				// 鉄筋径を求める
				string size = bar.Info["Diameter"].ToString();

				// Dを除けたもの
				size = size.Substring(1);

				// Diameter is read as a letter followed by a number. "D13" becomes "13", giving a
				// radius of 6.5. A missing key or a non-numeric remainder keeps the default of 8,
				// and an empty Diameter string makes Substring(1) throw.
				if (Information.IsNumeric(size))
					radius = Convert.ToSingle(size) / 2;
			}
			return radius;
		}

		// **************************************************
		// 
		// 関数名：GetRadius
		// 概　要：形鋼の半径を求める
		// 引　数：bar …鉄筋オブジェクト
		// 戻り値：半径
		// 機　能：鉄筋径の情報から半径を求める
		// 備　考：
		// ***************************************************
		private float GetRadius(LineObject bar)
		{
			// 規定値
			float radius = 8;

			// 鉄筋径の情報を持っていたら
			if (bar.Info.ContainsKey("Diameter"))
			{
				// 鉄筋径を求める
				string size = bar.Info["Diameter"].ToString();

				// Dを除けたもの
				size = size.Substring(1);

				// Same parsing as the PointObject overload. "D10" gives 5, and anything else gives
				// 8.
				if (Information.IsNumeric(size))
					radius = Convert.ToSingle(size) / 2;
			}
			return radius;
		}

		// **************************************************
		// 
		// 関数名：GetRadius
		// 概　要：形鋼の半径を求める
		// 引　数：bar …鉄筋オブジェクト
		// 戻り値：半径
		// 機　能：鉄筋径の情報から半径を求める
		// 備　考：
		// ***************************************************
		private float GetRadius(PolylineObject bar)
		{
			// 規定値
			float radius = 8;

			// 鉄筋径の情報を持っていたら
			if (bar.Info.ContainsKey("Diameter"))
			{
				// 鉄筋径を求める
				string size = bar.Info["Diameter"].ToString();

				// Dを除けたもの
				size = size.Substring(1);

				// Same parsing as the PointObject overload, applied to the polyline's own Info.
				if (Information.IsNumeric(size))
					radius = Convert.ToSingle(size) / 2;
			}
			return radius;
		}

		// **************************************************
		// 
		// 関数名：GetStirrupInfo
		// 概　要：スターラップの情報を取得
		// 引　数：なし
		// 戻り値：スターラップ情報の配列
		// 機　能：スターラップの情報を取得
		// 備　考：
		// ***************************************************
		public float[] GetStirrupInfo()
		{
			// 半径
			float radius = 0;

			// 縦幅の最大値を探す
			float maxY = float.MinValue;

			// 縦幅の最小値を探す
			float minY = float.MaxValue;

			// 横方向のｘの値を格納
			List<float> listX = new List<float>();

			// 直線を見る
			for (int i = 0; i < m_Dp.Lines.Count; i++)
			{
				// Layers are matched by exact string comparison with the enum name.
				if (m_Dp.Lines[i].Layer == LayerEnum.Stirrup.ToString())
				{
					// radius is overwritten for every matching bar, so the last matching line or
					// polyline decides the returned radius.
					LineObject bar = m_Dp.Lines[i];

					// 形鋼の半径を求める
					radius = GetRadius(bar);

					// 最大値なら入れ替える
					if (bar.Sy > maxY)
						maxY = bar.Sy;

					if (bar.Ey > maxY)
						maxY = bar.Ey;

					// 最小値なら入れ替える
					if (bar.Sy < minY)
						minY = bar.Sy;

					if (bar.Ey < minY)
						minY = bar.Ey;

					// 縦線だったら横に追加
					if (bar.IsVertical)
					{
						// Vertical legs are recorded once per exact x value, so two legs at x =
						// 300.0 and 300.0001 are both kept.
						if (!listX.Contains(bar.Sx))
							listX.Add(bar.Sx);
					}
				}
			}

			// ポリラインを見る
			for (int i = 0; i < m_Dp.Polylines.Count; i++)
			{
				if (m_Dp.Polylines[i].Layer == LayerEnum.Stirrup.ToString())
				{
					PolylineObject bar = m_Dp.Polylines[i];

					// 形鋼の半径を求める
					radius = GetRadius(bar);

					// 切り替える
					for (int j = 0; j < bar.Lines.Length; j++)
					{
						LineObject line = bar.Lines[j];
						if (line.Sy > maxY)
							maxY = line.Sy;

						if (line.Ey > maxY)
							maxY = line.Ey;

						// 最小値なら入れ替える
						if (line.Sy < minY)
							minY = line.Sy;

						if (line.Ey < minY)
							minY = line.Ey;

						// 縦線だったら横に追加
						if (line.IsVertical)
						{
							if (!listX.Contains(line.Sx))
								listX.Add(line.Sx);
						}
					}
				}
			}

			// 最初からだったら失敗
			if (maxY.Equals(float.MinValue) || minY.Equals(float.MaxValue))
				return new float[3];

			// 配列数を求める
			float[] values = new float[3 + listX.Count];
			// The result is [radius, minY, maxY, x of each vertical leg…]. Example: D10 legs at x
			// 0 and 300, running from y 0 to 500, give [5,0,500,0,300]. When no Stirrup shape
			// exists, three zeros are returned.
			values[0] = radius;
			values[1] = minY;
			values[2] = maxY;

			// rfの算出
			for (int i = 0; i < listX.Count; i++)
			{
				values[i + 3] = listX[i];
			}

			return values;
		}

		// **************************************************
		// 
		// 関数名：GetBaseBarInfo
		// 概　要：腹筋の情報を取得
		// 引　数：なし
		// 戻り値：腹筋情報の配列
		// 機　能：腹筋の情報を取得
		// 備　考：
		// ***************************************************
		private float[] GetBaseBarInfo()
		{
			// 半径
			float radius = 0;

			// 横幅の最小値を探す
			float minX = float.MaxValue;

			// 横幅の最大値を探す
			float maxX = float.MinValue;

			// ｙの値
			List<float> listY = new List<float>();

			// 直線を見る
			for (int i = 0; i < m_Dp.Lines.Count; i++)
			{
				// Same scan as GetStirrupInfo, but it tracks the x extent and the y where each bar
				// crosses x = 0.
				if (m_Dp.Lines[i].Layer == LayerEnum.BaseBar.ToString())
				{
					LineObject bar = m_Dp.Lines[i];

					// 形鋼の半径を求める
					radius = GetRadius(bar);

					// 最大値なら入れ替える
					if (bar.Sx > maxX)
						maxX = bar.Sx;

					if (bar.Ex > maxX)
						maxX = bar.Ex;

					// 最小値なら入れ替える
					if (bar.Sx < minX)
						minX = bar.Sx;

					if (bar.Ex < minX)
						minX = bar.Ex;

					// X＝0 のときのY座標が求まったら
					float y = bar.GetY(0);

					// float.Equals treats NaN as equal to NaN, so a NaN value is left out of the
					// list.
					if (!y.Equals(float.NaN))
					{
						// Each distinct crossing height is stored once, compared exactly.
						if (!listY.Contains(y))
							listY.Add(y);
					}
				}
			}

			// ポリラインを見る
			for (int i = 0; i < m_Dp.Polylines.Count; i++)
			{
				if (m_Dp.Polylines[i].Layer == LayerEnum.BaseBar.ToString())
				{
					PolylineObject bar = m_Dp.Polylines[i];

					// 形鋼の半径を求める
					radius = GetRadius(bar);

					// 切り替える
					for (int j = 0; j < bar.Lines.Length; j++)
					{
						LineObject line = bar.Lines[j];
						if (line.Sx > maxX)
							maxX = line.Sx;

						if (line.Ex > maxX)
							maxX = line.Ex;

						// 最小値なら入れ替える
						if (line.Sx < minX)
							minX = line.Sx;

						if (line.Ex < minX)
							minX = line.Ex;

						// X＝0 のときのY座標が求まったら
						float y = line.GetY(0);

						// Same NaN exclusion as for straight lines, applied to each polyline
						// segment.
						if (!y.Equals(float.NaN))
						{
							if (!listY.Contains(y))
								listY.Add(y);
						}
					}
				}
			}

			// 最初からだったら失敗
			if (minX.Equals(float.MaxValue) || maxX.Equals(float.MinValue))
				return new float[3];

			// 配列数を求める
			float[] values = new float[3 + listY.Count];
			// The result is [radius, minX, maxX, y at x = 0 for each bar…]. Example: two D13
			// horizontals from x −100 to 900 at y 50 and 250 give [6.5,−100,900,50,250]. When none
			// are found, three zeros are returned.
			values[0] = radius;
			values[1] = minX;
			values[2] = maxX;

			// rfの算出
			for (int i = 0; i < listY.Count; i++)
			{
				values[i + 3] = listY[i];
			}

			return values;
		}

		// **************************************************
		// 
		// 関数名：SetBeforeBending
		// 概　要：折り曲げ前の配置
		// 引　数：なし
		// 戻り値：なし
		// 機　能：鉄筋オブジェクトに対して、配置を折り曲げ前の配置にする
		// 備　考：
		// ***************************************************
		public void SetBeforeBending()
		{
			// The points are gathered from Clone() of the upper, lower, mid and transmit bar sets.
			// The private overload then moves and reorders these points.
			try
			{
				// 背筋を集める
				Points bars = new Points();

				// Main, mid and transmit bars all go into one point set, so each can be matched to
				// any segment of the bent bar.
				bars.AddPoints(m_UpperMainBars.Clone().ToPoints());
				bars.AddPoints(m_LowerMainBars.Clone().ToPoints());
				bars.AddPoints(m_MidBars.Clone().ToPoints());
				bars.AddPoints(m_TransmitBars.Clone().ToPoints());

				// スターラップがあったら
				if (m_Stirrup.Count > 0)
					SetBeforeBending(m_Stirrup, bars);

				// 腹筋があったら
				else if (m_BaseBar.Count > 0)
					SetBeforeBending(m_BaseBar, bars);
			}
			catch (Exception ex)
			{
				throw new System.ApplicationException(ex.Message);
			}
		}

		// **************************************************
		// 
		// 関数名：SetBeforeBending
		// 概　要：折り曲げ前の配置にする
		// 引　数：linearBars…直線補強筋
		//         bars      …鉄筋
		// 戻り値：なし
		// 機　能：対象補強筋を折り曲げ前の状態に持っていく
		// 備　考：
		// ***************************************************
		private void SetBeforeBending(Lines linearBars, Points bars)
		{
			// Steps: classify the bend; tag each segment with the points near it; move the start
			// corner to (0,0); unroll the segments one by one onto the x axis; insert the bend
			// allowances; turn the result upright and rest its last segment on y = 0.
			try
			{
				// 折り曲げタイプを求める
				BendingTypeEnum type = GetBendingType(linearBars);

				// 折り曲げタイプがなかったら終了
				if (type == BendingTypeEnum.Nothing || type == BendingTypeEnum.Other)
					return;

				// ソート済みバーリストを求める
				List<LineObject> sortedBarList = GetSortedBarList(linearBars);

				// バーの径を求める
				string diameter = string.Empty;

				// The diameter comes from the first line only. An empty string makes GetElastic
				// look up the column "F_".
				if (linearBars[0].Info.ContainsKey("Diameter"))
					diameter = linearBars[0].Info["Diameter"].ToString();

				// 弾性率の配列を取得
				float[] elastics = GetElastic(type, diameter);

				// それぞれのバーに含まれているバーを探す
				for (int i = 0; i < sortedBarList.Count; i++)
				{
					// 鉄筋オブジェクトが含まれていたら、含まれている鉄筋名を作る
					List<PointObject> included = GetIncludedBar(sortedBarList[i], bars);

					// 鉄筋名をつなげる
					StringBuilder stb = new StringBuilder();
					// Names are joined with '|'. GetIncludedBar has just set each name to the
					// point's index in bars, so a typical value is "0|3".
					for (int j = 0; j < included.Count; j++)
					{
						stb.Append(included[j].Name);

						if (j < included.Count - 1)
							stb.Append("|");
					}

					// A segment with no nearby points gets no "Included" entry.
					string includeData = stb.ToString();

					// 含まれている鉄筋があったら設定する
					if (includeData != string.Empty)
						sortedBarList[i].Info.Set("Included", includeData);
				}

				// 左上の点を求める
				PointF topLeft = sortedBarList[0].Left;

				// 線が垂直だったら
				if (sortedBarList[0].IsVertical)
					topLeft = sortedBarList[0].Top;

				// 基準値の設定
				float minX = topLeft.X;
				// Everything is translated so the start corner becomes (0,0). That corner is the
				// first segment's left end, or its top end when the segment is vertical.
				float minY = topLeft.Y;

				// それぞれの端を引き直す
				for (int i = 0; i < sortedBarList.Count; i++)
				{
					// Both ends of every segment shift by the same amount, so lengths and angles
					// are unchanged.
					sortedBarList[i].Start = new PointF(sortedBarList[i].Sx - minX, sortedBarList[i].Sy - minY);

					sortedBarList[i].End = new PointF(sortedBarList[i].Ex - minX, sortedBarList[i].Ey - minY);
				}

				// 鉄筋の中心座標を引き直す
				for (int i = 0; i < bars.Count; i++)
				{
					// Points move by the same offset so that they stay beside their segments.
					bars[i].Point = new PointF(bars[i].X - minX, bars[i].Y - minY);
				}

				// 線を回転させて鉄筋を配置させる
				PointF origin = new PointF(0, 0);

				// Each pass turns every remaining segment and point by minus the first segment's
				// angle about the pivot, which lays that segment on the x axis. It then records
				// the segment and its tagged points, and moves the pivot to whichever end of the
				// segment is not the current pivot. The next segment therefore turns about the
				// bend it shares.
				while (sortedBarList.Count > 0)
				{
					// 回転させる値は一番最初の線から求める
					float theta = sortedBarList[0].GetAngle(origin);

					// 線を回転させる
					for (int i = 0; i < sortedBarList.Count; i++)
					{
						// Rotated returns a new line that replaces the list entry.
						sortedBarList[i] = sortedBarList[i].Rotated(origin, -theta);
					}

					// 鉄筋を回転させる
					for (int i = 0; i < bars.Count; i++)
					{
						// bars[i]を回転させる
						PointObject rotatedBar = bars[i].Rotated(origin, -theta);
						bars[i] = rotatedBar;
					}

					// 線をソート済みに追加
					m_LinearBars.Add(sortedBarList[0]);

					// 含まれているデータがあったら
					if (sortedBarList[0].Info.ContainsKey("Included"))
					{
						// 含まれているデータ
						string[] includeDatas = sortedBarList[0].Info["Included"].ToString().Split('|');

						// データ数だけループ
						for (int i = 0; i < includeDatas.Length; i++)
						{
							// Matching uses the names set by GetIncludedBar, so removing earlier
							// points does not break later lookups. Only the first match is moved,
							// and a point tagged on two segments goes with the first of them.
							Points foundList = bars.SearchByName(includeDatas[i]);
							if (foundList.Count > 0)
							{
								// ソート済みに追加
								m_Bars.Add(foundList[0]);

								// ソート前から削除
								bars.Remove(foundList[0]);
							}
						}
					}

					// 次の回転の中心を決める
					if (sortedBarList[0].Left.Equals(origin))
						origin = sortedBarList[0].Right;

					else
						origin = sortedBarList[0].Left;

					// 先頭を削除
					sortedBarList.RemoveAt(0);
				}

				// 線の端点を丸め（誤差を取り除く）
				for (int i = 0; i < m_LinearBars.Count; i++)
				{
					// After unrolling, the segments should lie on y = 0, so y is forced to 0 and x
					// is passed through Rbf.RoundValue to remove the float drift left by the
					// rotations.
					m_LinearBars[i].Start = new PointF(RebarFactory.Rbf.RoundValue(m_LinearBars[i].Sx, 0), 0);

					m_LinearBars[i].End = new PointF(RebarFactory.Rbf.RoundValue(m_LinearBars[i].Ex, 0), 0);

				}

				// 鉄筋の中心点を丸め（誤差を取り除く）
				for (int i = 0; i < m_Bars.Count; i++)
				{
					// Point centres are rounded the same way, both x and y, because points sit off
					// the axis.
					m_Bars[i].Point = new PointF(RebarFactory.Rbf.RoundValue(m_Bars[i].X, 0), RebarFactory.Rbf.RoundValue(m_Bars[i].Y, 0));
				}

				// 鉄筋を弾性率分移動させる
				for (int i = 0; i < m_LinearBars.Count; i++)
				{
					// The allowance for bend k is elastics[k]. Half of it lengthens segment k and
					// half lengthens segment k+1, and everything to the right shifts along.
					// Example: segments 0–300 and 300–800 with [40] become 0–320 and 320–840, a
					// total of 840. elastics needs at least one entry per bend.
					if (i > 0)
					{
						// 右側に移動
						for (int j = 0; j < m_Bars.Count; j++)
						{
							if (m_Bars[j].X > m_LinearBars[i].Left.X)
								m_Bars[j].Point = new PointF(m_Bars[j].X + elastics[i - 1] / 2, m_Bars[j].Y);
						}

						m_LinearBars[i].Right = new PointF(m_LinearBars[i].Right.X + elastics[i - 1] / 2, m_LinearBars[i].Right.Y);

						// 右側の線も右に移動
						for (int j = i + 1; j < m_LinearBars.Count; j++)
						{
							m_LinearBars[j].Start = new PointF(m_LinearBars[j].Sx + elastics[i - 1] / 2, m_LinearBars[j].Sy);

							m_LinearBars[j].End = new PointF(m_LinearBars[j].Ex + elastics[i - 1] / 2, m_LinearBars[j].Ey);
						}
					}
					// Skipped for the last segment, which has no bend after it.
					if (i < m_LinearBars.Count - 1)
					{
						// 右側に移動
						for (int j = 0; j < m_Bars.Count; j++)
						{
							if (m_Bars[j].X > m_LinearBars[i].Right.X)
								m_Bars[j].Point = new PointF(m_Bars[j].X + elastics[i] / 2, m_Bars[j].Y);
						}

						m_LinearBars[i].Right = new PointF(m_LinearBars[i].Right.X + elastics[i] / 2, m_LinearBars[i].Right.Y);

						// 右側の線も右に移動
						for (int j = i + 1; j < m_LinearBars.Count; j++)
						{
							m_LinearBars[j].Start = new PointF(m_LinearBars[j].Sx + elastics[i] / 2, m_LinearBars[j].Sy);

							m_LinearBars[j].End = new PointF(m_LinearBars[j].Ex + elastics[i] / 2, m_LinearBars[j].Ey);
						}
					}
				}

				// 線を90°回転させる
				for (int i = 0; i < m_LinearBars.Count; i++)
				{
					// (x,y) → (y,−x) turns the row 90° clockwise, so x = 840 on the axis ends up
					// at (0,−840) on a downward column.
					m_LinearBars[i].Start = new PointF(m_LinearBars[i].Sy, -m_LinearBars[i].Sx);

					m_LinearBars[i].End = new PointF(m_LinearBars[i].Ey, -m_LinearBars[i].Ex);
				}

				// 鉄筋を整える
				for (int i = 0; i < m_Bars.Count; i++)
				{
					m_Bars[i].Point = new PointF(m_Bars[i].Y, -m_Bars[i].X);
				}

				// Ｙ＝０に合わせる

				// 移動量を求める
				float tmpY = -m_LinearBars[m_LinearBars.Count - 1].Bottom.Y;

				// 線を変える
				for (int i = 0; i < m_LinearBars.Count; i++)
				{
					// The shift is minus the last segment's bottom y, so a bottom at −840 gives
					// tmpY 840 and the whole layout is lifted to rest on y = 0.
					m_LinearBars[i].Start = new PointF(m_LinearBars[i].Sx, m_LinearBars[i].Sy + tmpY);

					m_LinearBars[i].End = new PointF(m_LinearBars[i].Ex, m_LinearBars[i].Ey + tmpY);
				}

				// 鉄筋を変える
				for (int i = 0; i < m_Bars.Count; i++)
				{
					m_Bars[i].Point = new PointF(m_Bars[i].X, m_Bars[i].Y + tmpY);
				}
			}
			catch (Exception ex)
			{
				// Wrapped like the public overload; only the message survives.
				throw new System.ApplicationException(ex.Message);
			}
		}

		// **************************************************
		// 
		// 関数名：GetIncludedBar
		// 概　要：含まれているバー
		// 引　数：linearBarバーが含まれているバー
		//         bars      …鉄筋
		// 戻り値：バー
		// 機　能：そのバーに含まれているバーを返す
		// 備　考：
		// ***************************************************
		private List<PointObject> GetIncludedBar(LineObject linearBar, Points bars)
		{
			// A point belongs to a segment when its projection falls within the segment's x span
			// (or y span for vertical segments), ends included, and its distance to the line is
			// under 30.
			List<PointObject> includedBars = new List<PointObject>();

			// 離れていて良い距離
			float distance = 30;

			// 距離を計る
			for (int i = 0; i < bars.Count; i++)
			{
				// 線が横だったら
				if (!linearBar.IsVertical)
				{
					// バーがそれの下だったら
					if (linearBar.Left.X <= bars[i].X && bars[i].X <= linearBar.Right.X)
					{
						// バーから線の距離が小さかったら
						float dis = DrawingPanel.GetDistanceFromPtoL(bars[i].Point, linearBar);

						// A point near a bend can pass this test for both adjoining segments and
						// is then listed under both.
						if (dis < distance)
						{
							// The point's Name is overwritten with its index in bars.
							// SetBeforeBending relies on this when it resolves the "Included"
							// names.
							bars[i].Name = i.ToString();
							includedBars.Add(bars[i]);
						}
					}
				}
				// 縦線だったら
				else
				{
					// バーがそれの下だったら
					if (linearBar.Bottom.Y <= bars[i].Y && bars[i].Y <= linearBar.Top.Y)
					{
						// バーから線の距離が小さかったら
						float dis = DrawingPanel.GetDistanceFromPtoL(bars[i].Point, linearBar);

						if (dis < distance)
						{
							bars[i].Name = i.ToString();
							includedBars.Add(bars[i]);
						}
					}
				}
			}

			return includedBars;
		}

		// **************************************************
		// 
		// 関数名：GetBendingType
		// 概　要：折り曲げタイプを求める
		// 引　数：polylineBar …ポリラインバー
		// 戻り値：折り曲げタイプ
		// 機　能：そのポリラインバーの折り曲げタイプを求める
		// 備　考：
		// ***************************************************
		private BendingTypeEnum GetBendingType(PolylineObject polylineBar)
		{
			// The polyline's segments are gathered into a Lines set so that the Lines overload can
			// classify them.
			Lines linearBars = new Lines();

			for (int i = 0; i < polylineBar.Lines.Length; i++)
			{
				linearBars.Add(polylineBar.Lines[i]);
			}

			return GetBendingType(linearBars);
		}

		// **************************************************
		// 
		// 関数名：GetBendingType
		// 概　要：折り曲げタイプを求める
		// 引　数：linearBars …直線補強筋
		// 戻り値：折り曲げタイプ
		// 機　能：その直線補強筋の折り曲げタイプを求める
		// 備　考：
		// ***************************************************
		private BendingTypeEnum GetBendingType(Lines linearBars)
		{
			// 直線補強筋がなかったら
			if (linearBars.Count == 0)
				return BendingTypeEnum.Nothing;

			// 単線だったら
			if (linearBars.Count == 1)
				return BendingTypeEnum.I;

			// ソート済みバーリストを求める
			List<LineObject> sortedBarlist = GetSortedBarList(linearBars);

			// 要素数が2だったら
			if (sortedBarlist.Count == 2)
			{
				// Two segments: vertical with horizontal, in either order, gives L. Vertical with
				// inclined gives STC. Any other pair falls through to Other.
				if (sortedBarlist[0].IsVertical && sortedBarlist[1].IsHorizontal ||
					sortedBarlist[1].IsVertical && sortedBarlist[0].IsHorizontal)
					return BendingTypeEnum.L;

				// The order of the two segments does not matter here, since both orders are
				// tested.
				if (sortedBarlist[0].IsVertical && sortedBarlist[1].IsInclined ||
					sortedBarlist[1].IsVertical && sortedBarlist[0].IsInclined)
					return BendingTypeEnum.STC;
			}
			// 要素数が3だったら
			else if (sortedBarlist.Count == 3)
			{
				// Three segments: vertical–horizontal–inclined, read from either end, gives STB.
				if (sortedBarlist[0].IsVertical && sortedBarlist[1].IsHorizontal && sortedBarlist[2].IsInclined ||
					sortedBarlist[2].IsVertical && sortedBarlist[1].IsHorizontal && sortedBarlist[0].IsInclined)
					return BendingTypeEnum.STB;

				// Vertical–inclined–horizontal, read from either end, gives STE.
				if (sortedBarlist[0].IsVertical && sortedBarlist[1].IsInclined && sortedBarlist[2].IsHorizontal ||
					sortedBarlist[2].IsVertical && sortedBarlist[1].IsInclined && sortedBarlist[0].IsHorizontal)
					return BendingTypeEnum.STE;

				// Inclined–horizontal–inclined gives YH. This shape reads the same from both ends,
				// so one test covers both orders.
				if (sortedBarlist[0].IsInclined && sortedBarlist[1].IsHorizontal && sortedBarlist[2].IsInclined)
					return BendingTypeEnum.YH;

			}
			// 要素数が4だったら
			else if (sortedBarlist.Count == 4)
			{
				// Four segments: vertical–horizontal–inclined–horizontal, read from either end,
				// gives STA.
				if (sortedBarlist[0].IsVertical && sortedBarlist[1].IsHorizontal && sortedBarlist[2].IsInclined && sortedBarlist[3].IsHorizontal ||
					sortedBarlist[3].IsVertical && sortedBarlist[2].IsHorizontal && sortedBarlist[1].IsInclined && sortedBarlist[0].IsHorizontal)
					return BendingTypeEnum.STA;
			}
			// 要素数が5だったら
			else if (sortedBarlist.Count == 5)
			{
				// Five segments alternating horizontal and inclined, starting and ending
				// horizontal, give YA.
				if (sortedBarlist[0].IsHorizontal && sortedBarlist[1].IsInclined && sortedBarlist[2].IsHorizontal && sortedBarlist[3].IsInclined && sortedBarlist[4].IsHorizontal)
					return BendingTypeEnum.YA;
			}
			// This includes groups of six or more segments and any count whose direction pattern
			// matched nothing above.
			return BendingTypeEnum.Other;
		}

		// **************************************************
		// 
		// 関数名：GetSortedBarList
		// 概　要：ソート済みバーリストを求める
		// 引　数：linearBars …直線補強筋
		// 戻り値：リスト
		// 機　能：直線の集合をソートした後、リストにして返す
		// 備　考：
		// ***************************************************
		private List<LineObject> GetSortedBarList(Lines linearBars)
		{
			// ぐるーぷを集める
			ArrayList list = new ArrayList();

			// The group comes from CollectBlocks on the first line, so its size can differ from
			// linearBars.Count. An empty linearBars throws here.
			m_Rbf.CollectBlocks(list, m_Dp, linearBars[0]);

			// lineobjectリストを求める
			List<LineObject> lineObjectList = new List<LineObject>();

			// 直線だけ求める
			for (int i = 0; i < list.Count; i++)
			{
				// i番目の図形への参照を確保
				ObjectBase obj = list[i] as ObjectBase;

				if (obj is LineObject)
				{
					// Entries are taken through Clone(), and callers then rotate and move the
					// entries of the returned list.
					lineObjectList.Add((obj as LineObject).Clone());
				}
			}

			// ソートリスト
			List<LineObject> sortedBarList = new List<LineObject>();

			// 始点
			PointF topLeft = GetStartPoint(linearBars);

			// 左端が最初に含まれていたら
			if (lineObjectList[0].Start.Equals(topLeft) ||
				lineObjectList[0].End.Equals(topLeft))
			{
				// When the first collected line touches the start point (exact PointF equality),
				// the collected order is kept. Otherwise the list is reversed so that it begins at
				// the start point.
				sortedBarList = lineObjectList;
			}
			// 右端が最初に含まれているなら
			else
			{
				for (int i = lineObjectList.Count - 1; i >= 0; i--)
				{
					sortedBarList.Add(lineObjectList[i]);
				}
			}

			return sortedBarList;
		}

		// **************************************************
		// 
		// 関数名：GetStartPoint
		// 概　要：始点を求める
		// 引　数：polylineBar …ポリラインバー
		// 戻り値：始点
		// 機　能：始点を求める
		// 備　考：
		// ***************************************************
		private PointF GetStartPoint(PolylineObject polylineBar)
		{
			Lines linearBars = new Lines();

			for (int i = 0; i < polylineBar.Lines.Length; i++)
			{
				linearBars.Add(polylineBar.Lines[i]);
			}
			return GetStartPoint(linearBars);
		}

		// **************************************************
		// 
		// 関数名：GetStartPoint
		// 概　要：始点を求める
		// 引　数：linearBars …直線補強筋
		// 戻り値：始点
		// 機　能：
		//         始点　…スターラップなら上端　
		//                スターラップなしなら左端
		//
		// 備　考：
		// ***************************************************
		private PointF GetStartPoint(Lines linearBars)
		{
			// グループを集める
			ArrayList list = new ArrayList();

			// The start is chosen from the same CollectBlocks group as GetSortedBarList, so both
			// methods see the same first and last lines.
			m_Rbf.CollectBlocks(list, m_Dp, linearBars[0]);

			List<LineObject> lineObjectList = new List<LineObject>();

			// One line on the Stirrup layer is enough to switch to the top-end rule.
			bool isContainStirrup = false;

			for (int i = 0; i < list.Count; i++)
			{
				// i番目の図形への参照を確保
				ObjectBase obj = list[i] as ObjectBase;

				if (obj is LineObject)
				{
					lineObjectList.Add(obj as LineObject);

					if (obj.Layer == LayerEnum.Stirrup.ToString())
						isContainStirrup = true;
				}
			}

			// For a stirrup group, the start is the top of the first line when that line is
			// vertical, otherwise the top of the last line.
			if (isContainStirrup)
			{
				// 先頭が縦線なら
				if (lineObjectList[0].IsVertical)
					return lineObjectList[0].Top;

				else
					return lineObjectList[lineObjectList.Count - 1].Top;
			}
			else
			{
				// Otherwise the start is the Left point of whichever end line lies further left.
				// When the two are equal, the last line is chosen.
				if (lineObjectList[0].Left.X < lineObjectList[lineObjectList.Count - 1].Left.X)
				{
					return lineObjectList[0].Left; //先頭が左端だったら
				}
				else
				{
					return lineObjectList[lineObjectList.Count - 1].Left;//末尾が左端だったら
				}
			}
		}

		// **************************************************
		// 
		// 関数名：GetStirrupLength
		// 概　要：スターラップの長さ
		// 引　数：なし
		// 戻り値：長さ
		// 機　能：スターラップの長さを求める
		// 備　考：
		// ***************************************************
		public float GetStirrupLength()
		{
			// Only straight lines on the Stirrup layer are summed; polylines on that layer are not
			// counted here, unlike in GetStirrupInfo.
			Lines stirrups = m_Dp.Lines.SearchByLayer(LayerEnum.Stirrup.ToString());

			if (stirrups.Count > 0)
				return GetPartsLength(stirrups);
			else
				return 0;
		}

		// **************************************************
		// 
		// 関数名：GetBaseBarLength
		// 概　要：腹筋の長さ
		// 引　数：なし
		// 戻り値：長さ
		// 機　能：腹筋の長さを求める
		// 備　考：
		// ***************************************************
		public float GetBaseBarLength()
		{
			// Same as GetStirrupLength, for straight lines on the BaseBar layer.
			Lines baseBars = m_Dp.Lines.SearchByLayer(LayerEnum.BaseBar.ToString());

			if (baseBars.Count > 0)
				return GetPartsLength(baseBars);
			else
				return 0;
		}

		// **************************************************
		// 
		// 関数名：GetPartsLength
		// 概　要：部品の長さを返す
		// 引　数：linearBars …直線補強筋
		// 戻り値：長さ
		// 機　能：そのポリラインバーの長さ＋弾性率分の長さを返す
		// 備　考：
		// ***************************************************
		private float GetPartsLength(Lines linearBars)
		{
			// 長さ
			float total = 0;

			// ポリラインの長さ
			for (int i = 0; i < linearBars.Count; i++)
			{
				// The length is the sum of the segment lengths plus every bend allowance. Example:
				// segments of 300 and 500 with allowance [40] give 840, matching the unrolled
				// layout in SetBeforeBending.
				total += linearBars[i].GetLength();
			}

			// バーの径を求める
			string diameter = string.Empty;

			// The diameter comes from the first line only, as in SetBeforeBending.
			if (linearBars[0].Info.ContainsKey("Diameter"))
				diameter = linearBars[0].Info["Diameter"].ToString();

			// 折り曲げタイプを求める
			BendingTypeEnum type = GetBendingType(linearBars);

			// 弾性率の配列を取得
			float[] values = GetElastic(type, diameter);

			// 弾性率の和をすべて加える
			for (int i = 0; i < values.Length; i++)
			{
				total += values[i];
			}

			return total;
		}

		// **************************************************
		// 
		// 関数名：GetElastic関数
		// 概　要：弾性率を求める関数
		// 引　数：bendingType …折り曲げタイプ
		//         diameter    …鉄筋径
		// 戻り値：弾性率の配列
		// 機　能：弾性率の値を求めて返す
		// 備　考：
		// ***************************************************
		private float[] GetElastic(BendingTypeEnum bendingType, string diameter)
		{
			// The values are read from the UnitInfo table of the XML file named by
			// m_Rbf.BaseInfoFileName. The row is selected by F_Type equal to the bend type name,
			// and the column is "F_" followed by the diameter.
			DataSet dataset = null;
			FileStream stream = null;
			XmlTextReader reader = null;
			DataTable table = null;

			try
			{
				// A missing file raises FileNotFoundException, which the catch below rewraps as an
				// ApplicationException with only the message.
				if (!File.Exists(m_Rbf.BaseInfoFileName))
				{
					throw new FileNotFoundException("ﾌｧｲﾙが見つかりません。",
						m_Rbf.BaseInfoFileName);
				}

				dataset = new DataSet("Rbf");
				stream = new FileStream(m_Rbf.BaseInfoFileName, FileMode.Open);
				reader = new XmlTextReader(stream);
				// With the resolver cleared, no external resources referenced by the XML are
				// fetched.
				reader.XmlResolver = null;
				dataset.ReadXml(reader);
				// The reader and stream are closed as soon as the file is read. The finally block
				// closes them only if an exception stopped this path, and the ReadState check
				// avoids a second close of the reader.
				reader.Close();
				stream.Close();

				// ﾕﾆｯﾄ情報ﾃｰﾌﾞﾙがあったら
				if (dataset.Tables.Contains("UnitInfo"))
				{
					table = dataset.Tables["UnitInfo"];
					// 検索条件を作る
					string conditions = "F_Type = '" + bendingType.ToString() + "'";

					// Only the first matching row is used when several rows share a type.
					DataRow[] rows = table.Select(conditions, string.Empty, DataViewRowState.CurrentRows);

					// 条件に合致するﾚｺｰﾄﾞが得られたら
					if (rows.Length != 0)
					{
						DataRow drow = rows[0];

						// The cell holds comma-separated numbers. "10,20" gives [10,20].
						// Non-numeric parts stay 0, and a column that does not exist throws, which
						// is rewrapped below.
						string[] values = drow["F_" + diameter].ToString().Split(',');

						float[] elastics = new float[values.Length];

						for (int i = 0; i < values.Length; i++)
						{
							if (Information.IsNumeric(values[i]))
								elastics[i] = Convert.ToSingle(values[i]);
						}

						return elastics;
					}
				}

				if (bendingType == BendingTypeEnum.L)
					return new float[]{ 0 };

				else if(bendingType == BendingTypeEnum.STA)
					return new float[] { 0, 0, 0 };

				else if (bendingType == BendingTypeEnum.STB)
					return new float[] { 0, 0 };

				else if (bendingType == BendingTypeEnum.STC)
					return new float[] { 0 };

				else if (bendingType == BendingTypeEnum.STE)
					return new float[] { 0, 0 };

				else if (bendingType == BendingTypeEnum.YA)
					return new float[] { 0, 0, 0, 0 };

				else if (bendingType == BendingTypeEnum.YH)
					return new float[] { 0, 0 };

				else
					return new float[] { 0 };
			}
			catch (Exception ex)
			{
				throw new System.ApplicationException(ex.Message);
			}
			finally
			{
				// The dataset and table are released on every path, including the early returns
				// above.
				if (dataset != null)
					dataset.Dispose();

				if (reader != null && !(reader.ReadState == ReadState.Closed))
					reader.Close();

				if (stream != null)
					stream.Close();

				if (table != null)
					table.Dispose();
			}
		}


		// **************************************************
		// 
		// 関数名：GetBasePoint
		// 概　要：原点を求める
		// 引　数：drawingType … 図面タイプ
		//         sx          … ｘ方向の加数
		//         sy          … ｙ方向の加数
		// 戻り値：原点
		// 機　能：図面タイプ内の図形の原点を求める
		// 備　考：
		// ***************************************************
		private PointF GetBasePoint(string drawingType, float sx, float sy)
		{
			// An empty size means nothing to place, so PointF.Empty is returned.
			SizeF size = GetSize();

			if (size.Equals(SizeF.Empty))
				return PointF.Empty;

			// The result depends on drawingType. Example: origin (0,0), size 1000×600, sx 200, sy
			// 100 give FrontView (1200,600), TopView (1200,1200) and any unmatched type (200,700).
			if (drawingType == "Section")
			{
				// For Section, the point sits at the origin's x only when m_FootingType equals the
				// literal shown and m_LObject is on the Beam layer. Otherwise it is centred on
				// half the width.
				if (m_FootingType == "べた基礎" && m_LObject.Layer == LayerEnum.Beam.ToString())
					return new PointF(m_Origin.X, m_Origin.Y + size.Height);

				else
					return new PointF(m_Origin.X + size.Width / 2, m_Origin.Y + size.Height);
			}
			else if (drawingType == "FrontView")
			{
				// FrontView is placed to the right of the section by the full width plus sx.
				return new PointF(m_Origin.X + size.Width + sx, m_Origin.Y + size.Height);
			}
			else if (drawingType == "TopView")
			{
				// TopView shares FrontView's x and is lowered by sy plus half the width.
				return new PointF(m_Origin.X + size.Width + sx, m_Origin.Y + size.Height + sy + size.Width / 2);
			}
			else
			{
				// Any other drawing type is offset only by sx and sy from the origin, below the
				// section height.
				return new PointF(m_Origin.X + sx, m_Origin.Y + size.Height + sy);
			}
		}
	#endregion
	}
	#endregion
}
