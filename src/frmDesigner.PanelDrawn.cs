/*
 * Handles the drawing panel dp's events when the user draws or picks points, lines, rectangles and
 * polygons, and routes each one by dp.Mode and the designer's m_Mode. A pick either opens a
 * modeless editor on the object or, for move, copy and delete, clones the whole affected
 * collection into an UndoRedo entry on m_Urm before changing it. A newly drawn object is rejected
 * while no existing job folder is set; otherwise a modal editor opens. Cancelling removes the
 * object and pops the latest undo entry, while accepting stores a clone that seeds the next object
 * drawn. After each accepted edit the redo stack is cleared if the last action was an undo, or the
 * undo stack if it was a redo. Editor forms live in shared fields and are rebuilt when disposed,
 * and exceptions are shown in a warning box, not rethrown.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SYRALIO;
using System.Drawing.Imaging;

namespace RebarFactory
{
	public partial class frmDesigner : System.Windows.Forms.Form
	{
		#region dp_PointSelected EventHandler

		/// <summary>
		/// DrawingPanel の PointSelected イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントの送り主。</param>
		/// <param name="e">イベントのデータ。</param>
		private void dp_PointSelected(object sender, ObjectSelectedEventArgs e)
		{
			// Declared outside try so finally can dispose the distance dialog whichever case
			// created it; it stays null on the select and delete paths.
			frmDistance form = null;
			try
			{
				// e.Index addresses dp.Points; an index out of range throws and ends up in the
				// catch's warning box.
				PointObject po = dp.Points[e.Index];
				DialogResult dr = DialogResult.OK;
				switch (dp.Mode)
				{
					case ModeEnum.SelPoint:  // 点選択
						// Joint and Hokyo share the parts editor and also restyle matching points;
						// BlockParts goes through a tab-dependent branch below.
						if (m_Mode == SelectedModeEnum.Joint || m_Mode == SelectedModeEnum.Hokyo)
						{
							dp.ClearSelectedPoints(po);
							Points samePoints = GetSamePoints(po);
							for (int i = 0; i < samePoints.Count; i++)
							{
								// Points returned by GetSamePoints are drawn gold with a dotted
								// dash so they stand out from the rest of the drawing.
								samePoints[i].Color = System.Drawing.Color.Gold;
								samePoints[i].Style = System.Drawing.Drawing2D.DashStyle.Dot;
							}
							// The parts form is kept in a field and reused across picks; a new one
							// is built only when none exists or the previous one is disposed.
							if (m_FormParts == null || m_FormParts.IsDisposed) m_FormParts = new frmParts(m_Rbf, this, dp);
							// Puts the form's right edge on the panel's right edge and its top on
							// the panel's top, then converts to screen coordinates; e.g. dp.Left
							// 10, dp.Width 800, form width 300 gives client x 510.
							m_FormParts.Location = this.PointToScreen(new System.Drawing.Point((dp.Left + dp.Width) - m_FormParts.Width, dp.Top));
							m_FormParts.Owner = this;
							// A pick edits an existing object, so the cancel button and distance
							// fields are hidden and the form is shown modeless with Show.
							m_FormParts.ShowCancelButton = false;
							m_FormParts.ShowDistance = false;
							// One more than the number GetSamePoints returns; two returned points
							// give 3.
							m_FormParts.NofSamePoints = samePoints.Count + 1;
							m_FormParts.Index = e.Index;
							m_FormParts.Object = po;
							m_FormParts.Show();
						}
						else if (m_Mode == SelectedModeEnum.BlockParts)
						{
							dp.ClearSelectedPoints(po);
							// Tab 0 edits the block-parts layout; other tabs use the parts editor
							// with the same count, but without restyling the returned points.
							if (tab.SelectedIndex == 0)
							{
								// Built with m_Rbf.BlockPartsList, so the layout form works
								// against that list.
								if (m_FormLayoutBlockParts == null || m_FormLayoutBlockParts.IsDisposed) m_FormLayoutBlockParts = new frmLayoutBlockParts(this, dp, m_Rbf.BlockPartsList);
								m_FormLayoutBlockParts.Location = this.PointToScreen(new System.Drawing.Point(dp.Right - m_FormLayoutBlockParts.Width, dp.Top));
								m_FormLayoutBlockParts.Owner = this;
								m_FormLayoutBlockParts.ShowCancelButton = false;
								m_FormLayoutBlockParts.ShowDistance = false;
								m_FormLayoutBlockParts.Index = e.Index;
								m_FormLayoutBlockParts.Object = po;
								m_FormLayoutBlockParts.Show();
							}
							else
							{
								Points samePoints = GetSamePoints(po);
								if (m_FormParts == null || m_FormParts.IsDisposed) m_FormParts = new frmParts(m_Rbf, this, dp);
								m_FormParts.Location = this.PointToScreen(new System.Drawing.Point((dp.Left + dp.Width) - m_FormParts.Width, dp.Top));
								m_FormParts.Owner = this;
								m_FormParts.ShowCancelButton = false;
								m_FormParts.ShowDistance = false;
								m_FormParts.NofSamePoints = samePoints.Count + 1;
								m_FormParts.Index = e.Index;
								m_FormParts.Object = po;
								m_FormParts.Show();
							}
						}
						break;
					case ModeEnum.MovePoint:  // 移動
						// A new modal distance dialog for each operation, prefilled with the last
						// offset used, so repeating the same move needs only a confirm.
						form = new frmDistance();
						form.Text = Application.ProductName + "－移動";
						form.Prompt = "移動距離を入力して下さい。";
						form.X = m_PrevX;
						form.Y = m_PrevY;
						dr = form.ShowDialog();

						// The dialog's own Cancel flag decides, not the result stored in dr; on
						// cancel the handler reports it back through e.Cancel.
						if (!form.Cancel)
						{
							float x = form.X;
							float y = form.Y;
							// A zero offset changes nothing, so it returns before any undo entry
							// is pushed; finally still disposes the dialog.
							if (x == 0f && y == 0f) return;

							// The point collection is cloned before the move so the undo entry
							// holds the prior state; pushing after Move would store the moved
							// state instead.
							UndoRedo ur = new UndoRedo(dp.Name, dp.Points.Clone());
							m_Urm.PushUndo(ur, null);
							dp.Points.Move(po, x, y);
							// Only non-zero offsets reach here, so m_PrevX and m_PrevY hold the
							// last real offset; the line move and copy handlers share them.
							m_PrevX = x;
							m_PrevY = y;
							// A new edit ends the other history branch: after an undo the redo
							// stack is dropped, after a redo the undo stack is.
							if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
							else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
						}
						else e.Cancel = true;
						dp.ClearSelectedObject();
						break;
					case ModeEnum.CopyPoint:  // 複写
						form = new frmDistance();
						form.Text = Application.ProductName + "－複写";
						form.Prompt = "複写距離を入力して下さい。";
						form.X = m_PrevX;
						form.Y = m_PrevY;
						dr = form.ShowDialog();

						if (!form.Cancel)
						{
							float x = form.X;
							float y = form.Y;
							if (x == 0f && y == 0f) return;

							UndoRedo ur = new UndoRedo(dp.Name, dp.Points.Clone());
							m_Urm.PushUndo(ur, null);
							// Same snapshot-before-change order as the move case, with Copy in
							// place of Move.
							dp.Points.Copy(po, x, y);
							m_PrevX = x;
							m_PrevY = y;
							if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
							else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
						}
						else
						{
							e.Cancel = true;
						}
						dp.ClearSelectedObject();
						break;
					case ModeEnum.DeletePoint:  // 削除
						// Any answer other than OK leaves the collection and the undo history
						// untouched, but the selection is still cleared.
						dr = MessageBox.Show("選択したｵﾌﾞｼﾞｪｸﾄを削除します。よろしいですか？", Application.ProductName,
								MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
						if (dr == DialogResult.OK)
						{
							UndoRedo ur = new UndoRedo(dp.Name, dp.Points.Clone());
							m_Urm.PushUndo(ur, null);
							dp.Points.Remove(po);
							if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
							else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
						}
						dp.ClearSelectedObject();
						break;
				}
			}
			catch (Exception exc)
			{
				// Any failure in the handler, including a bad index, is shown as a warning and not
				// rethrown.
				MessageBox.Show(exc.Message, Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				// Only the distance dialog is disposed here; the parts and layout editors stay
				// open because they were shown modeless.
				if (form != null) form.Dispose();
			}
		}

		#endregion

		#region dp_LineDrawn EventHandler

		/// <summary>
		/// DrawingPanel の LineDrawn イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントの送り主。</param>
		/// <param name="e">イベントのデータ。</param>
		private void dp_LineDrawn(object sender, ObjectDrawnEventArgs e)
		{
			try
			{
				// The line is already in dp.Lines when this event arrives, so rejecting it means
				// removing it again.
				LineObject lo = dp.Lines[e.Index];
				// Without an existing job folder the new line is not kept: it is removed and the
				// latest undo entry popped, the same pair of steps as the cancel path below.
				if (m_Rbf.CurrentJobFolder == string.Empty || !System.IO.Directory.Exists(m_Rbf.CurrentJobFolder))
				{
					MessageBox.Show("物件情報の設定が行われていません。", Application.ProductName,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dp.Lines.Remove(lo);
					m_Urm.PopUndo();
					return;
				}
				// Marks the new line selected while its editor is open; finally clears the
				// selection whatever the outcome.
				dp.SelectedLines.Add(lo);
				if (m_Mode == SelectedModeEnum.Outline)
				{
					if (m_FormLocation == null || m_FormLocation.IsDisposed) m_FormLocation = new frmLocation(this, dp);
					// Copies the Location of the last accepted outline onto the new one, so
					// consecutive outlines start with the same value.
					if (m_OutlineClone != null && m_OutlineClone.Info.ContainsKey("Location"))
						lo.Info.Set("Location", m_OutlineClone.Info["Location"]);
					m_FormLocation.LObject = lo;
					m_FormLocation.ShowCancelButton = true;
					m_FormLocation.Location = this.PointToScreen(new System.Drawing.Point((dp.Left + dp.Width) - m_FormLocation.Width, dp.Top));
					// Shown modal with a cancel button, so the decision below is known before the
					// handler goes on.
					m_FormLocation.ShowDialog();
					if (!m_FormLocation.Cancel)
					{
						// The accepted line becomes the template for the next outline.
						m_OutlineClone = lo.Clone();
						if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
						else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
					}
					else
					{
						// Cancelling discards the line and pops the latest undo entry alongside
						// it.
						dp.Lines.Remove(lo);
						m_Urm.PopUndo();
					}
				}
				else if (m_Mode == SelectedModeEnum.Beam || m_Mode == SelectedModeEnum.Base || m_Mode == SelectedModeEnum.Integrated)
				{
					if (m_FormSelectFooting == null || m_FormSelectFooting.IsDisposed) m_FormSelectFooting = new frmSelectFooting(m_Rbf, dp, this);
					LineObject lc = null;
					// Tab 0 and the other tabs keep separate templates, so footing settings from
					// one tab never seed lines drawn on the other.
					if (tab.SelectedIndex == 0) lc = m_UnitTypeClone;
					else lc = m_UnitClone;
					if (lc != null)
					{
						// Each attribute is copied only when the template has it; a missing key
						// keeps whatever the new line already holds.
						lo.Tag = lc.Tag;
						if (lc.Info.ContainsKey("Code")) lo.Info.Set("Code", lc.Info["Code"]);
						if (lc.Info.ContainsKey("FootingTopLevel")) lo.Info.Set("FootingTopLevel", lc.Info["FootingTopLevel"]);
						if (lc.Info.ContainsKey("Clearance")) lo.Info.Set("Clearance", lc.Info["Clearance"]);
						if (lc.Info.ContainsKey("Pitch")) lo.Info.Set("Pitch", lc.Info["Pitch"]);
						if (lc.Info.ContainsKey("StartPosition")) lo.Info.Set("StartPosition", lc.Info["StartPosition"]);
						if (lc.Info.ContainsKey("MaxRemain")) lo.Info.Set("MaxRemain", lc.Info["MaxRemain"]);
						// IsSymmetry and IsOutside are flags: present in the template means set
						// true, absent means removed, so the new line matches the template for
						// these two.
						if (lc.Info.ContainsKey("IsSymmetry")) lo.Info.Set("IsSymmetry", true);
						else lo.Info.Remove("IsSymmetry");
						if (lc.Info.ContainsKey("IsOutside")) lo.Info.Set("IsOutside", true);
						else lo.Info.Remove("IsOutside");
					}
					m_FormSelectFooting.Location = this.PointToScreen(new System.Drawing.Point((dp.Left + dp.Width) - m_FormSelectFooting.Width, dp.Top));
					m_FormSelectFooting.ShowCancelButton = true;
					m_FormSelectFooting.Object = lo;
					m_FormSelectFooting.ShowDialog();
					if (!m_FormSelectFooting.Cancel)
					{
						// The accepted line is stored as the template for the tab it was drawn on.
						if (tab.SelectedIndex == 0) m_UnitTypeClone = lo.Clone();
						else m_UnitClone = lo.Clone();
						if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
						else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
					}
					else
					{
						dp.Lines.Remove(lo);
						m_Urm.PopUndo();
					}
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				// Both shared editor fields are disposed whatever happened, including editors
				// opened modeless by dp_LineSelected; the IsDisposed checks rebuild them on next
				// use.
				if (m_FormLocation != null) m_FormLocation.Dispose();
				if (m_FormSelectFooting != null) m_FormSelectFooting.Dispose();
				dp.ClearSelectedObject();
				// Runs after every draw attempt, accepted, cancelled or rejected.
				SetLayerStatus();
			}
		}

		#endregion

		#region dp_LineSelected EventHandler

		/// <summary>
		/// DrawingPanel の LineSelected イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントの送り主。</param>
		/// <param name="e">イベントのデータ。</param>
		private void dp_LineSelected(object sender, ObjectSelectedEventArgs e)
		{
			frmDistance form = null;
			try
			{
				LineObject lo = dp.Lines[e.Index];
				DialogResult dr = DialogResult.OK;
				// Follows the same pattern as dp_PointSelected: a pick opens a modeless editor,
				// move and copy ask for an offset, and delete asks for confirmation.
				switch (dp.Mode)
				{
					case ModeEnum.SelLine:  // 線選択
						// Outline lines open the location editor; beam, base and integrated lines
						// open the footing editor; other modes do nothing on a pick.
						if (m_Mode == SelectedModeEnum.Outline)
						{
							dp.ClearSelectedLines(lo);
							if (m_FormLocation == null || m_FormLocation.IsDisposed) m_FormLocation = new frmLocation(this, dp);
							// dp.Right equals dp.Left + dp.Width, so this is the same
							// right-aligned placement the draw handler uses.
							m_FormLocation.Location = this.PointToScreen(new System.Drawing.Point(dp.Right - m_FormLocation.Width, dp.Top));
							m_FormLocation.Owner = this;
							m_FormLocation.ShowCancelButton = false;
							m_FormLocation.Index = e.Index;
							m_FormLocation.LObject = lo;
							m_FormLocation.Show();
						}
						else if (m_Mode == SelectedModeEnum.Beam || m_Mode == SelectedModeEnum.Base || m_Mode == SelectedModeEnum.Integrated)
						{
							dp.ClearSelectedLines(lo);
							if (m_FormSelectFooting == null || m_FormSelectFooting.IsDisposed) m_FormSelectFooting = new frmSelectFooting(m_Rbf, dp, this);
							m_FormSelectFooting.Location = this.PointToScreen(new System.Drawing.Point(dp.Right - m_FormSelectFooting.Width, dp.Top));
							m_FormSelectFooting.Owner = this;
							m_FormSelectFooting.ShowCancelButton = false;
							m_FormSelectFooting.Index = e.Index;
							m_FormSelectFooting.Object = lo;
							m_FormSelectFooting.Show();
						}
						break;
					case ModeEnum.MoveLine:  // 移動
						form = new frmDistance();
						form.Text = Application.ProductName + "－移動";
						form.Prompt = "移動距離を入力して下さい。";
						form.X = m_PrevX;
						form.Y = m_PrevY;
						dr = form.ShowDialog();

						if (!form.Cancel)
						{
							float x = form.X;
							float y = form.Y;
							// A zero offset returns early with no undo entry, as for points.
							if (x == 0f && y == 0f) return;

							// Snapshots dp.Lines only, so this undo entry holds the line
							// collection and not the points.
							UndoRedo ur = new UndoRedo(dp.Name, dp.Lines.Clone());
							m_Urm.PushUndo(ur, null);
							dp.Lines.Move(lo, x, y);
							m_PrevX = x;
							m_PrevY = y;
							if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
							else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
						}
						else e.Cancel = true;
						dp.ClearSelectedObject();
						break;
					case ModeEnum.CopyLine:  // 複写
						form = new frmDistance();
						form.Text = Application.ProductName + "－複写";
						form.Prompt = "複写距離を入力して下さい。";
						form.X = m_PrevX;
						form.Y = m_PrevY;
						dr = form.ShowDialog();

						if (!form.Cancel)
						{
							float x = form.X;
							float y = form.Y;
							if (x == 0f && y == 0f) return;

							UndoRedo ur = new UndoRedo(dp.Name, dp.Lines.Clone());
							m_Urm.PushUndo(ur, null);
							// Same snapshot-before-change order as the line move, with Copy in
							// place of Move.
							dp.Lines.Copy(lo, x, y);
							m_PrevX = x;
							m_PrevY = y;
							if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
							else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
						}
						else
						{
							e.Cancel = true;
						}
						dp.ClearSelectedObject();
						break;
					case ModeEnum.DeleteLine:  // 削除
						dr = MessageBox.Show("選択したｵﾌﾞｼﾞｪｸﾄを削除します。よろしいですか？", Application.ProductName,
								MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
						if (dr == DialogResult.OK)
						{
							// Clones dp.Lines before the removal so the undo entry holds the line
							// as it was.
							UndoRedo ir = new UndoRedo(dp.Name, dp.Lines.Clone());
							m_Urm.PushUndo(ir, null);
							dp.Lines.Remove(lo);
							if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
							else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
						}
						dp.ClearSelectedObject();
						break;
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				if (form != null) form.Dispose();
			}
		}

		#endregion

		#region dp_RectangleDrawn EventHandler

		/// <summary>
		/// DrawingPanel の RectangleDrawn イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントの送り主。</param>
		/// <param name="e">イベントのデータ。</param>
		private void dp_RectangleDrawn(object sender, ObjectDrawnEventArgs e)
		{
			try
			{
				// Unlike dp_LineDrawn, the rectangle is selected before the job-folder check, so a
				// rejected rectangle stays selected until finally clears the selection.
				RectangleObject ro = dp.Rectangles[e.Index];
				dp.SelectedRectangles.Add(ro);
				if (m_Rbf.CurrentJobFolder == string.Empty || !System.IO.Directory.Exists(m_Rbf.CurrentJobFolder))
				{
					MessageBox.Show("物件情報の設定が行われていません。", Application.ProductName,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dp.Rectangles.Remove(ro);
					m_Urm.PopUndo();
					return;
				}

				// Only the slab-area modes edit new rectangles; in other modes the rectangle is
				// kept with no attributes set here.
				if (m_Mode == SelectedModeEnum.SlabArea || m_Mode == SelectedModeEnum.HSlabArea || m_Mode == SelectedModeEnum.VSlabArea)
				{
					if (tab.SelectedIndex == 0)
					{
						if (m_FormSlabArea == null || m_FormSlabArea.IsDisposed) m_FormSlabArea = new frmSlabArea(m_Rbf, this, dp);
						// With a template from the last accepted rectangle, its Info is reused
						// only when its slab type matches the new rectangle's; otherwise only the
						// assign keys are set to MaxLength.
						if (m_SlabClone != null)
						{
							// The rectangle's layer sets its slab type: HSlabArea gives
							// Horizontal, VSlabArea gives Vertical, and any other layer gives
							// Both.
							if (ro.Layer == LayerEnum.HSlabArea.ToString())
							{
								ro.Tag = SlabTypeEnum.Horizontal.ToString();
								if (m_SlabClone.Tag == SlabTypeEnum.Horizontal.ToString())
									ro.Info = m_SlabClone.Info.Clone();
								else ro.Info.Set("HAssign", "MaxLength");
							}
							else if (ro.Layer == LayerEnum.VSlabArea.ToString())
							{
								ro.Tag = SlabTypeEnum.Vertical.ToString();
								if (m_SlabClone.Tag == SlabTypeEnum.Vertical.ToString())
									ro.Info = m_SlabClone.Info.Clone();
								else ro.Info.Set("VAssign", "MaxLength");
							}
							else
							{
								// A Both slab needs both assign keys, so a type mismatch sets
								// HAssign and VAssign.
								ro.Tag = SlabTypeEnum.Both.ToString();
								if (m_SlabClone.Tag == SlabTypeEnum.Both.ToString())
								{
									ro.Info = m_SlabClone.Info.Clone();
								}
								else
								{
									ro.Info.Set("HAssign", "MaxLength");
									ro.Info.Set("VAssign", "MaxLength");
								}
							}
						}
						else
						{
							// With no template yet, defaults come from the layer alone, with each
							// needed assign key set to MaxLength.
							if (ro.Layer == LayerEnum.HSlabArea.ToString())
							{
								ro.Tag = SlabTypeEnum.Horizontal.ToString();
								ro.Info.Set("HAssign", "MaxLength");
							}
							else if (ro.Layer == LayerEnum.VSlabArea.ToString())
							{
								ro.Tag = SlabTypeEnum.Vertical.ToString();
								ro.Info.Set("VAssign", "MaxLength");
							}
							else
							{
								ro.Tag = SlabTypeEnum.Both.ToString();
								ro.Info.Set("HAssign", "MaxLength");
								ro.Info.Set("VAssign", "MaxLength");
							}
						}
						m_FormSlabArea.Location = this.PointToScreen(new System.Drawing.Point((dp.Left + dp.Width) - m_FormSlabArea.Width, dp.Top));
						m_FormSlabArea.ShowCancelButton = true;
						m_FormSlabArea.Object = ro;
						m_FormSlabArea.ShowDialog();
						if (!m_FormSlabArea.Cancel)
						{
							// The accepted rectangle becomes the template, so its Tag decides
							// which later rectangles inherit its settings.
							m_SlabClone = ro.Clone();

							if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
							else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
						}
						else
						{
							// Cancelling removes the rectangle and pops the latest undo entry, as
							// for lines.
							dp.Rectangles.Remove(ro);
							m_Urm.PopUndo();
						}
					}
					else
					{
						if (m_FormSlabBars == null || m_FormSlabBars.IsDisposed) m_FormSlabBars = new frmSlabBars(m_Rbf, this, dp);
					}
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				// Disposes both slab editor fields, including editors opened modeless by
				// dp_RectangleSelected; they are rebuilt on next use.
				if (m_FormSlabArea != null) m_FormSlabArea.Dispose();
				if (m_FormSlabBars != null) m_FormSlabBars.Dispose();
				dp.ClearSelectedObject();
				SetLayerStatus();
			}
		}

		#endregion

		#region dp_RectangleSelected EventHandler

		/// <summary>
		/// DrawingPanel の RectangleSelected イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントの送り主。</param>
		/// <param name="e">イベントのデータ。</param>
		private void dp_RectangleSelected(object sender, ObjectSelectedEventArgs e)
		{
			try
			{
				RectangleObject ro = dp.Rectangles[e.Index];
				switch (dp.Mode)
				{
					case ModeEnum.SelRectangle:  // 領域選択
						// Selection is cleared down to ro before any editor opens.
						dp.ClearSelectedRectangles(ro);

						if (m_Mode == SelectedModeEnum.SlabArea || m_Mode == SelectedModeEnum.HSlabArea || m_Mode == SelectedModeEnum.VSlabArea)
						{
							// Tab 0 edits slab-area settings and other tabs edit slab bars; both
							// editors open modeless.
							if (tab.SelectedIndex == 0)
							{
								if (m_FormSlabArea == null || m_FormSlabArea.IsDisposed) m_FormSlabArea = new frmSlabArea(m_Rbf, this, dp);
								m_FormSlabArea.Location = this.PointToScreen(new System.Drawing.Point(dp.Right - m_FormSlabArea.Width, dp.Top));
								m_FormSlabArea.Owner = this;
								m_FormSlabArea.ShowCancelButton = false;
								m_FormSlabArea.Index = e.Index;
								m_FormSlabArea.Object = ro;
								m_FormSlabArea.Show();
							}
							else
							{
								if (m_FormSlabBars == null || m_FormSlabBars.IsDisposed) m_FormSlabBars = new frmSlabBars(m_Rbf, this, dp);
								m_FormSlabBars.Owner = this;
								m_FormSlabBars.Location = this.PointToScreen(new System.Drawing.Point((dp.Left + dp.Width) - m_FormSlabBars.Width, dp.Top));
								m_FormSlabBars.Index = e.Index;
								m_FormSlabBars.Object = ro;
								m_FormSlabBars.Show();
							}
						}
						break;
					case ModeEnum.DeleteRectangle:  // 削除
						DialogResult dr = MessageBox.Show("選択したｵﾌﾞｼﾞｪｸﾄを削除します。よろしいですか？", Application.ProductName,
							MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
						if (dr == DialogResult.OK)
						{
							// Clones dp.Rectangles before the removal, so this undo entry holds
							// only rectangles.
							UndoRedo ur = new UndoRedo(dp.Name, dp.Rectangles.Clone());
							m_Urm.PushUndo(ur, null);
							dp.Rectangles.Remove(ro);
							if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
							else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
						}
						dp.ClearSelectedObject();
						break;
				}
			}
			catch (Exception exc)
			{
				// There is no finally here, so editors this handler opens stay open after it
				// returns, even on failure.
				MessageBox.Show(exc.Message, Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#endregion

		#region dp_PolygonDrawn EventHandler
		/// <summary>
		/// DrawingPanel の PolygonDrawn イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントの送り主。</param>
		/// <param name="e">イベントのデータ。</param>
		private void dp_PolygonDrawn(object sender, ObjectDrawnEventArgs e)
		{
			try
			{
				PolygonObject po = dp.Polygons[e.Index];
				dp.SelectedPolygons.Add(po);
				// Same job-folder guard as for lines and rectangles; the else-if lets the outline
				// edit run only when the folder exists.
				if (m_Rbf.CurrentJobFolder == string.Empty || !System.IO.Directory.Exists(m_Rbf.CurrentJobFolder))
				{
					MessageBox.Show("物件情報の設定が行われていません。", Application.ProductName,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dp.Polygons.Remove(po);
					m_Urm.PopUndo();
					return;
				}
				else if(m_Mode == SelectedModeEnum.OutlinePolygon)
				{
					if (m_FormLocation == null || m_FormLocation.IsDisposed) m_FormLocation = new frmLocation(this, dp);
					// Polygons keep their own Location template, separate from the one for outline
					// lines.
					if (m_OutlinePolygonClone != null && m_OutlinePolygonClone.Info.ContainsKey("Location"))
						po.Info.Set("Location", m_OutlinePolygonClone.Info["Location"]);
					// PObject is set, not LObject, so the location form receives the polygon.
					m_FormLocation.PObject = po;
					m_FormLocation.ShowCancelButton = true;
					m_FormLocation.Location = this.PointToScreen(new System.Drawing.Point((dp.Left + dp.Width) - m_FormLocation.Width, dp.Top));
					m_FormLocation.ShowDialog();
					if (!m_FormLocation.Cancel)
					{
						// The accepted polygon becomes the template for the next outline polygon.
						m_OutlinePolygonClone = po.Clone();
						if (m_Urm.AfterUndo) m_Urm.ClearRedoStack();
						else if (m_Urm.AfterRedo) m_Urm.ClearUndoStack();
					}
					else
					{
						dp.Polygons.Remove(po);
						m_Urm.PopUndo();
					}
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				// Only the location editor is disposed here, including one opened modeless by
				// dp_PolygonSelected.
				if (m_FormLocation != null) m_FormLocation.Dispose();
				dp.ClearSelectedObject();
				SetLayerStatus();
			}
		}
		#endregion
		#region dp_PolygonSelected EventHandler
		/// <summary>
		/// DrawingPanel の PolygonSelected イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントの送り主。</param>
		/// <param name="e">イベントのデータ。</param>
		private void dp_PolygonSelected(object sender, ObjectSelectedEventArgs e)
		{
			try
			{
				PolygonObject po = dp.Polygons[e.Index];
				switch (dp.Mode)
				{
					case ModeEnum.SelPolygon:  // ポリゴン選択
						// Only OutlinePolygon mode opens an editor on a pick.
						if (m_Mode == SelectedModeEnum.OutlinePolygon)
						{
							dp.ClearSelectedPolygons(po);
							if (m_FormLocation == null || m_FormLocation.IsDisposed) m_FormLocation = new frmLocation(this, dp);
							m_FormLocation.Location = this.PointToScreen(new System.Drawing.Point(dp.Right - m_FormLocation.Width, dp.Top));
							m_FormLocation.Owner = this;
							m_FormLocation.ShowCancelButton = false;
							m_FormLocation.Index = e.Index;
							m_FormLocation.PObject = po;
							m_FormLocation.Show();
						}
						break;
					case ModeEnum.DeletePolygon:  // 削除
						DialogResult dr = MessageBox.Show("選択したｵﾌﾞｼﾞｪｸﾄを削除します。よろしいですか？", Application.ProductName, 
							MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
						if(dr == DialogResult.OK)
						{
							// Same snapshot-then-remove order as the other delete handlers,
							// limited to dp.Polygons.
							UndoRedo ur = new UndoRedo(dp.Name, dp.Polygons.Clone());
							m_Urm.PushUndo(ur, null);
							dp.Polygons.Remove(po);
							if(m_Urm.AfterUndo) m_Urm.ClearRedoStack();
							else if(m_Urm.AfterRedo) m_Urm.ClearUndoStack();
						}
						dp.ClearSelectedObject();
						break;
				}
			}
			catch(Exception exc)
			{
				// Exceptions are reported and not rethrown; with no finally, nothing is disposed
				// or cleared on failure.
				MessageBox.Show(exc.Message, Application.ProductName,	
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion
	}
}
