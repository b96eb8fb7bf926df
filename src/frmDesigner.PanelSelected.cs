/*
 * Handles events raised by the drawing panel dp: editing, grouping or removing a selected string,
 * moving, copying, deleting or stretching the selected objects, reporting a finished measurement,
 * and saving undo state before new objects are added. Each change first pushes a snapshot to
 * m_Urm, then changes the panel. After that it clears the redo stack if the last action was an
 * undo, or the undo stack if it was a redo. The selection handlers always clear the panel's
 * selection in their finally blocks.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using SYRALIO;
using OpenTK.Mathematics;

namespace RebarFactory
{
	public partial class frmDesigner : System.Windows.Forms.Form
	{
		#region DrawingPanelイベント
		/// <summary>
		/// Acts on the string at e.Index according to dp.Mode: TEXT edits it through a dialog,
		/// GROUP adds it to StringBuffer, REPEAT does nothing, and REMOVE deletes it after a
		/// snapshot of Strings.
		/// </summary>
		private void dp_StringSelected(object sender, SYRALIO.ObjectSelectedEventArgs e)
		{
			// Declared outside the try so the finally block can dispose the dialog even when an
			// exception is thrown.
			frmText frm = null;
			try{
				// An out-of-range index throws here, and the catch below reports it as a warning
				// box.
				SYRALIO.StringObject pCur = dp.Strings[e.Index];
				switch(dp.Mode){
					case SYRALIO.ModeEnum.TEXT:
					{
						//文字入力
						frm = new frmText(0);
						frm.Text = Application.ProductName + ":ﾃｷｽﾄ入力";
						frm.DrawingText = dp.Strings[e.Index].Text;
						frm.DrawingFont = dp.Strings[e.Index].Font;
						frm.DrawingAngle = dp.Strings[e.Index].Angle;
						frm.ShowDialog();
						// Text that is empty or only whitespace is treated like a cancelled
						// dialog, so the string is left unchanged.
						if(!frm.Cancel && frm.DrawingText.Trim() != string.Empty)
						{
							//取消し処理用のｲﾍﾞﾝﾄを発生させる
							SYRALIO.UndoRedo uar = new SYRALIO.UndoRedo(dp.Name, dp.Strings.Clone());
							//UndoRedoﾏﾈｰｼﾞｬに保存する
							m_Urm.PushUndo(uar, null);

							// The Strings snapshot is taken before these assignments, so an undo
							// restores the previous text, font and angle.
							dp.Strings[e.Index].Text = frm.DrawingText;
							dp.Strings[e.Index].Font = frm.DrawingFont;
							dp.Strings[e.Index].Angle = frm.DrawingAngle;
							if(m_Urm.AfterUndo)
								m_Urm.ClearRedoStack();
							else if(m_Urm.AfterRedo)
								m_Urm.ClearUndoStack();
						}else{
							// Reports back to the panel that the selection was not applied.
							e.Cancel = true;
						}
						break;
					}
					case SYRALIO.ModeEnum.GROUP:
					{
						dp.StringBuffer.Add(pCur);
						break;
					}
					case SYRALIO.ModeEnum.REPEAT:
					{
						break;
					}
					case SYRALIO.ModeEnum.REMOVE:
					{
						//取消し処理用のｲﾍﾞﾝﾄを発生させる
						SYRALIO.UndoRedo uar = new SYRALIO.UndoRedo(dp.Name, dp.Strings.Clone());
						//UndoRedoﾏﾈｰｼﾞｬに保存する
						m_Urm.PushUndo(uar, null);

						dp.Strings.Remove(pCur);
						if(m_Urm.AfterUndo)
							m_Urm.ClearRedoStack();
						else if(m_Urm.AfterRedo)
							m_Urm.ClearUndoStack();
						break;
					}
				}
			}
			catch(Exception ex){
				MessageBox.Show(ex.Message, Application.ProductName, 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally{
				if(frm != null)
					frm.Dispose();
				// Runs on every path, including cancel and error.
				dp.ClearSelectedObject();
			}
		}

		/// <summary>
		/// Applies the current edit mode to all selected objects. MOVE, COPY and STRETCH ask for an
		/// X/Y offset; DELETE asks for confirmation. These snapshots pass "FileName" and the panel,
		/// unlike the string handler, which clones a collection.
		/// </summary>
		private void dp_ObjectSelected(object sender, SYRALIO.ObjectSelectedEventArgs e)
		{
			frmDistance frm = null;
			try{
				SYRALIO.UndoRedo uar = null;
				
				switch(dp.Mode)
				{
					case SYRALIO.ModeEnum.MOVE:
					{
						Cursor = Cursors.WaitCursor;
						frm = new frmDistance();
						frm.Text = Application.ProductName + "－移動";
						frm.Prompt = "移動距離を入力して下さい。";
						frm.ShowDialog();
						if(!frm.Cancel)
						{
							float x = frm.X;
							float y = frm.Y;
							// With a zero offset nothing is pushed to undo. The return still runs
							// the finally block, so the dialog is disposed, the selection cleared
							// and the cursor reset.
							if(x == 0 && y == 0)
								return;
							//取消し処理用のｲﾍﾞﾝﾄを発生させる
							uar = new SYRALIO.UndoRedo(dp.Name, "FileName");
							//UndoRedoﾏﾈｰｼﾞｬに保存する
							m_Urm.PushUndo(uar, dp);

							// Old labels are erased before the move, while they still sit at the
							// old positions. StandAlone points carry a unit code, all others a
							// point number.
							for(int i=0;i<dp.SelectedPoints.Count;i++){
								//移動前の符番を消去する
								if(dp.SelectedPoints[i].Layer == LayerEnum.StandAlone.ToString())
									EraseUnitCode(dp.SelectedPoints[i]);
								else
									ErasePointNumber(dp.SelectedPoints[i]);
							}

							dp.MoveSelectedObjects(x, y);
							// Point numbers are redrawn at the new positions. Unit codes are
							// redrawn together, and only when chkCode is checked.
							for(int i=0;i<dp.SelectedPoints.Count;i++){
								if(dp.SelectedPoints[i].Layer != LayerEnum.StandAlone.ToString())
									DrawPointNumber(dp.SelectedPoints[i]);
							}
							if(chkCode.Checked) DrawUnitCode();
							if(m_Urm.AfterUndo)
								m_Urm.ClearRedoStack();
							else if(m_Urm.AfterRedo)
								m_Urm.ClearUndoStack();
						}else{
							e.Cancel = true;
						}
						break;
					}
					case SYRALIO.ModeEnum.COPY:
					{
						Cursor = Cursors.WaitCursor;
						frm = new frmDistance();
						frm.Text = Application.ProductName + "－複写";
						frm.Prompt = "複写距離を入力して下さい。";
						// The copy dialog is pre-filled from m_PrevX and m_PrevY; this handler
						// does not update those fields.
						frm.X = m_PrevX;
						frm.Y = m_PrevY;
						frm.ShowDialog();
						if(!frm.Cancel)
						{
							float x = frm.X;
							float y = frm.Y;
							if(x == 0 && y == 0)
								return;
							//取消し処理用のｲﾍﾞﾝﾄを発生させる
							uar = new SYRALIO.UndoRedo(dp.Name, "FileName");
							//UndoRedoﾏﾈｰｼﾞｬに保存する
							m_Urm.PushUndo(uar, dp);

							// Iterates backwards because items are removed from the list inside
							// the loop. Strings tagged JointNumber or OtherNumber are deselected
							// so they are not copied.
							for(int i=dp.SelectedStrings.Count-1;i>=0;i--){
								SYRALIO.StringObject pCur = dp.SelectedStrings[i];
								if(pCur.Info.ContainsKey("JointNumber"))
									dp.SelectedStrings.Remove(pCur);
								else if(pCur.Info.ContainsKey("OtherNumber"))
									dp.SelectedStrings.Remove(pCur);
							}

							dp.CopySelectedObjects(x, y);
							// Redraws numbers for every point on the joint, hokyo and other
							// layers, not only the new copies.
							for (int i = 0; i < dp.Points.Count; i++)
							{
								if (dp.Points[i].Layer == LayerEnum.BeamJoint.ToString()
									|| dp.Points[i].Layer == LayerEnum.BaseJoint.ToString()
									|| dp.Points[i].Layer == LayerEnum.BeamHokyo.ToString()
									|| dp.Points[i].Layer == LayerEnum.BaseHokyo.ToString()
									|| dp.Points[i].Layer == LayerEnum.BeamOther.ToString()
									|| dp.Points[i].Layer == LayerEnum.BaseOther.ToString())
								{
									DrawPointNumber(dp.Points[i]);
								}
							}
							if (m_Urm.AfterUndo)
								m_Urm.ClearRedoStack();
							else if(m_Urm.AfterRedo)
								m_Urm.ClearUndoStack();
						}else{
							e.Cancel = true;
						}
						break;
					}
					case SYRALIO.ModeEnum.DELETE:
					{
						DialogResult r = MessageBox.Show("選択したｵﾌﾞｼﾞｪｸﾄを削除します。よろしいですか？", Application.ProductName, 
							MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if(r == DialogResult.Yes)
						{
							//取消し処理用のｲﾍﾞﾝﾄを発生させる
							uar = new SYRALIO.UndoRedo(dp.Name, "FileName");
							//UndoRedoﾏﾈｰｼﾞｬに保存する
							m_Urm.PushUndo(uar, dp);
	
							// Adds each string whose Tag matches the selected object's id to the
							// selection, so the labels are deleted together with the object. The
							// Contains check stops a string from being added twice.
							for(int i=0;i<dp.SelectedPoints.Count;i++)
							{
								SYRALIO.PointObject pCur = dp.SelectedPoints[i];

								if(pCur.Layer == LayerEnum.StandAlone.ToString()){
									//選択したｵﾌﾞｼﾞｪｸﾄのﾀｸﾞ(ﾕﾆｯﾄ符番)が文字に設定したﾀｸﾞと同じ場合は
									//選択文字にして下さい
									string sId = GetUnitId(pCur);
									for(int j=0;j<dp.Strings.Count;j++){
										SYRALIO.StringObject pS = dp.Strings[j];
										if(pS.Tag == sId && !dp.SelectedStrings.Contains(pS))
											dp.SelectedStrings.Add(pS);
									}
								}else{
									//選択したｵﾌﾞｼﾞｪｸﾄのﾀｸﾞ(点符番)が文字に設定したﾀｸﾞと同じ場合は
									//選択文字にして下さい
									string sId = GetPointId(pCur);
									for(int j=0;j<dp.Strings.Count;j++){
										SYRALIO.StringObject pS = dp.Strings[j];
										if(pS.Tag == sId && !dp.SelectedStrings.Contains(pS))
											dp.SelectedStrings.Add(pS);
									}
								}
							}
							for(int i=0;i<dp.SelectedLines.Count;i++)
							{
								SYRALIO.LineObject pCur = dp.SelectedLines[i];
								// Lines are matched through their unit id.
								string sId = GetUnitId(pCur);
								for(int j=0;j<dp.Strings.Count;j++){
									SYRALIO.StringObject pS = dp.Strings[j];
									if(pS.Tag == sId && !dp.SelectedStrings.Contains(pS))
										dp.SelectedStrings.Add(pS);
								}
							}
							for(int i=0;i<dp.SelectedRectangles.Count;i++)
							{
								SYRALIO.RectangleObject pCur = dp.SelectedRectangles[i];
								// Rectangles are matched through their slab area id.
								string sId = GetSlabAreaId(pCur);
								//選択したｵﾌﾞｼﾞｪｸﾄのﾀｸﾞ(ｽﾗﾌﾞ範囲ID)が文字に設定したﾀｸﾞと同じ場合は
								//選択文字にして下さい
								for(int j=0;j<dp.Strings.Count;j++){
									SYRALIO.StringObject pS = dp.Strings[j];
									if(pS.Tag == sId && !dp.SelectedStrings.Contains(pS))
										dp.SelectedStrings.Add(pS);
								}
							}
							// Removes the selected objects, including the labels added to the
							// selection above.
							dp.RemoveSelectedObject();
							if(m_Urm.AfterUndo)
								m_Urm.ClearRedoStack();
							else if(m_Urm.AfterRedo)
								m_Urm.ClearUndoStack();
						}else{
							e.Cancel = true;
						}
						break;
					}
					case SYRALIO.ModeEnum.STRETCH:
					{
						frm = new frmDistance();
						frm.Prompt = "ｽﾄﾚｯﾁ距離を入力して下さい。";
						frm.ShowDialog();
						if(!frm.Cancel)
						{
							if(frm.X == 0 && frm.Y == 0)
								return;
							//取消し処理用のｲﾍﾞﾝﾄを発生させる
							uar = new SYRALIO.UndoRedo(dp.Name, "FileName");
							//UndoRedoﾏﾈｰｼﾞｬに保存する
							m_Urm.PushUndo(uar, dp);

							// Stretch returns the changed objects. Only LineObjects pass the `as`
							// cast; other items are skipped.
							ArrayList a = dp.Stretch(frm.X, frm.Y, true);
							for(int i=0;i<a.Count;i++)
							{
								SYRALIO.LineObject pLine = a[i] as SYRALIO.LineObject;
								if(pLine != null){
									if(pLine.Layer == LayerEnum.Beam.ToString()
										|| pLine.Layer == LayerEnum.Base.ToString()
										|| pLine.Layer == LayerEnum.Integrated.ToString()){
										// Replaces the part after the first hyphen with the
										// rounded length. For example, "B1-1500" stretched to a
										// length of 1750.4 becomes "B1-1750". Names without a
										// hyphen are left as they are.
										int index = pLine.Name.IndexOf("-");
										if(index != -1){
											string sText = pLine.Name.Substring(0, index)
												+ "-" + pLine.GetLength().ToString("0");
											pLine.Name = sText;
										}
									}
								}
							}
							if(m_Urm.AfterUndo)
								m_Urm.ClearRedoStack();
							else if(m_Urm.AfterRedo)
								m_Urm.ClearUndoStack();
						}else{
							e.Cancel = true;
						}
						break;
					}
				}
			}
			catch(Exception ex){
				MessageBox.Show(ex.Message, Application.ProductName, 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally{
				// STRETCH resets to no mode after each run; the other modes stay active.
				if(dp.Mode == SYRALIO.ModeEnum.STRETCH)
					dp.Mode = ModeEnum.None;

				if(frm != null)
					frm.Dispose();
				dp.ClearSelectedObject();
				// Runs after the selection is cleared, so the layer status shows the state after
				// the edit.
				SetLayerStatus();
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Shows the measurement result in a balloon tooltip on dp and starts the tm timer at 3000
		/// ms.
		/// </summary>
		private void dp_FinishMeasuring(object sender, SYRALIO.FinishMeasuringEventArgs e)
		{
			tip.IsBalloon = true;
			tm.Interval = 3000;
			tm.Start();
			float d = e.Result;
			// Turns an area in square millimetres into square metres, e.g. 2500000 becomes 2.5.
			if (dp.Mode == ModeEnum.AREA)
				d /= 1000000f;
			string sNum = "0.000";
			// A value with almost no fraction is shown without decimals: 3.0 gives "3", and 2.5
			// gives "2.500". A negative value also gets the "0" format, because its fraction is
			// never positive.
			if (d - (int)d < 0.0001f)
				sNum = "0";
			switch(dp.Mode)
			{
				case SYRALIO.ModeEnum.LINEDIST:
				{
					// A negative result means the two lines chosen were not parallel.
					if(e.Result >= 0)
						tip.SetToolTip(dp, "2線間距離 = " + d.ToString(sNum) + " mm");
					else
						tip.SetToolTip(dp, "平行な2線を選択して下さい。");
					break;
				}
				case SYRALIO.ModeEnum.PTDIST:
				{
					tip.SetToolTip(dp, "2点間距離 = " + d.ToString(sNum) + " mm");
					break;
				}
				case SYRALIO.ModeEnum.LINEANG:
				{
					// The supplementary angle is shown in brackets: 60 gives "60°(120°)". At 90
					// both are equal, so only one value is shown.
					float dOther = 180 - d;
					if (dOther != e.Result)
						tip.SetToolTip(dp, "2線間角度 = " + d.ToString(sNum) + "°(" + dOther.ToString(sNum) + "°)");
					else
						tip.SetToolTip(dp, "2線間角度 = " + d.ToString(sNum) + "°");
					break;
				}
				case SYRALIO.ModeEnum.AREA:
				{
					tip.SetToolTip(dp, "面積 = " + d.ToString(sNum) + " m2");
					break;
				}
			}
		}

		/// <summary>
		/// Clones Points before the panel adds to it, so undo brings back the collection as it was
		/// before the addition. Unlike the edit handlers, this passes null instead of the panel.
		/// </summary>
		private void dp_PointsBeforeAdd(object sender, EventArgs e)
		{
			//取消し処理用のｲﾍﾞﾝﾄを発生させる
			SYRALIO.UndoRedo uar = new SYRALIO.UndoRedo(dp.Name, dp.Points.Clone());
			//UndoRedoﾏﾈｰｼﾞｬに保存する
			m_Urm.PushUndo(uar, null);
		}

		/// <summary>
		/// Same snapshot-before-add pattern, for Lines.
		/// </summary>
		private void dp_LinesBeforeAdd(object sender, EventArgs e)
		{
			//取消し処理用のｲﾍﾞﾝﾄを発生させる
			SYRALIO.UndoRedo uar = new SYRALIO.UndoRedo(dp.Name, dp.Lines.Clone());
			//UndoRedoﾏﾈｰｼﾞｬに保存する
			m_Urm.PushUndo(uar, null);
		}

		/// <summary>
		/// Same pattern, for Rectangles.
		/// </summary>
		private void dp_RectanglesBeforeAdd(object sender, EventArgs e)
		{
			//取消し処理用のｲﾍﾞﾝﾄを発生させる
			SYRALIO.UndoRedo uar = new SYRALIO.UndoRedo(dp.Name, dp.Rectangles.Clone());
			//UndoRedoﾏﾈｰｼﾞｬに保存する
			m_Urm.PushUndo(uar, null);
		}

		/// <summary>
		/// Same pattern, for Polygons.
		/// </summary>
		private void dp_PolygonsBeforeAdd(object sender, EventArgs e)
		{
			//取消し処理用のｲﾍﾞﾝﾄを発生させる
			SYRALIO.UndoRedo uar = new SYRALIO.UndoRedo(dp.Name, dp.Polygons.Clone());
			//UndoRedoﾏﾈｰｼﾞｬに保存する
			m_Urm.PushUndo(uar, null);
		}

		/// <summary>
		/// Same pattern, for Strings.
		/// </summary>
		private void dp_StringsBeforeAdd(object sender, EventArgs e)
		{
			//取消し処理用のｲﾍﾞﾝﾄを発生させる
			SYRALIO.UndoRedo uar = new SYRALIO.UndoRedo(dp.Name, dp.Strings.Clone());
			//UndoRedoﾏﾈｰｼﾞｬに保存する
			m_Urm.PushUndo(uar, null);
		}
		#endregion DrawingPanelイベント
	}
}
