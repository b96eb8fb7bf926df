/*
 * Edit and view menu handlers for the designer form, working on the drawing panel dp and the undo
 * manager m_Urm. Layer visibility is kept in two matching sets of switches, menu items and check
 * boxes. LayerStatus_Changed copies each change to the other set under the
 * m_AvoidLayerStatusChanged flag and then calls SetLayerStatus. The area and multi handlers only
 * set dp's selection and edit modes. The bulk move, copy and delete handlers select the visible
 * objects, ask the user, push an undo entry, change the drawing and clear the selection in
 * finally; the delete-by-kind handlers remove objects by layer name after a confirmation and an
 * undo push.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using SYRALIO;

namespace RebarFactory
{
	/// <summary>
	/// フォーム クラスの概要の説明です。
	/// </summary>
	public partial class frmDesigner : System.Windows.Forms.Form
	{
		/// <summary>
		/// Opens the cut-length dialog for m_Rbf as a modal window placed at dp's top-right corner.
		/// </summary>
		private void mnuCutLength_Click(object sender, System.EventArgs e)
		{
			frmCutLength frm = null;
			try
			{
				frm = new frmCutLength( m_Rbf );

				// The dialog's right edge lines up with dp's right edge: with dp.Left 10, dp.Width
				// 800 and a dialog 300 wide, the client point is (510, dp.Top). PointToScreen
				// converts it, because a top-level form's Location is in screen coordinates.
				frm.Location = this.PointToScreen( new Point(dp.Left + dp.Width - frm.Width,dp.Top) );
				frm.ShowDialog();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			finally
			{
				// A form shown with ShowDialog is not disposed when it closes, so it is released
				// here on every path, including when the constructor or ShowDialog throws.
				if( frm != null ) frm.Dispose();
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}


		// 概要
		//    表示状態のON/OFF

		// 機能
		//    全ての表示を On
		private void mnuShowAll_Click(object sender, System.EventArgs e)
		{
			// The menu checks are set first. The check boxes are then set with the guard flag
			// raised, so any LayerStatus_Changed call fired by those assignments returns at its
			// guard.
			mnuShowBaseLine.Checked		= true;
			mnuShowSubLine.Checked		= true;
			mnuShowOutline.Checked		= true;
			mnuShowUnit.Checked			= true;
			mnuShowJoint.Checked		= true;
			mnuShowHokyo.Checked		= true;
			mnuShowBlockParts.Checked	= true;
			mnuShowSlab.Checked			= true;
			mnuShowText.Checked			= true;
			mnuShowImage.Checked		= true;
			mnuShowCode.Checked			= true;

			m_AvoidLayerStatusChanged = true;
			chkBaseLine.Checked		= true;
			chkSubLine.Checked		= true;
			chkOutline.Checked		= true;
			chkUnit.Checked			= true;
			chkJoint.Checked		= true;
			chkHokyo.Checked		= true;
			chkBlockParts.Checked	= true;
			chkSlab.Checked			= true;
			chkText.Checked			= true;
			chkImage.Checked		= true;
			chkCode.Checked			= true;
			m_AvoidLayerStatusChanged = false;

			// One final call applies the new state. If lnkCheckOn is neither a CheckBox nor a
			// ToolStripMenuItem, both copying branches are skipped and only SetLayerStatus runs.
			LayerStatus_Changed( lnkCheckOn, EventArgs.Empty );
		}

		// 概要
		//    表示状態のON/OFF

		// 機能
		//    全ての表示を Off
		private void mnuHideAll_Click(object sender, System.EventArgs e)
		{
			// Clears every menu check and check box, then makes one LayerStatus_Changed call with
			// lnkCheckOff as sender.
			mnuShowBaseLine.Checked		= false;
			mnuShowSubLine.Checked		= false;
			mnuShowOutline.Checked		= false;
			mnuShowUnit.Checked			= false;
			mnuShowJoint.Checked		= false;
			mnuShowHokyo.Checked		= false;
			mnuShowBlockParts.Checked	= false;
			mnuShowSlab.Checked			= false;
			mnuShowText.Checked			= false;
			mnuShowImage.Checked		= false;
			mnuShowCode.Checked			= false;

			m_AvoidLayerStatusChanged = false;
			chkBaseLine.Checked		= false;
			chkSubLine.Checked		= false;
			chkOutline.Checked		= false;
			chkUnit.Checked			= false;
			chkJoint.Checked		= false;
			chkHokyo.Checked		= false;
			chkBlockParts.Checked	= false;
			chkSlab.Checked			= false;
			chkText.Checked			= false;
			chkImage.Checked		= false;
			chkCode.Checked			= false;
			m_AvoidLayerStatusChanged = false;

			LayerStatus_Changed( lnkCheckOff, EventArgs.Empty );
		}

		/// <summary>
		/// Brings each menu item and its matching check box into agreement, then applies the layer
		/// state through SetLayerStatus. Only the Code pair also draws or erases the unit codes
		/// directly.
		/// </summary>
		private void LayerStatus_Changed(object sender, EventArgs e)
		{
			try
			{
				// A call arriving while the flag is raised returns here without copying anything
				// or calling SetLayerStatus.
				if( m_AvoidLayerStatusChanged ) return;

				CheckBox control = sender as CheckBox;
				ToolStripMenuItem item = sender as ToolStripMenuItem;

				if( control != null )
				{
					// Raised before the matching menu item is touched, so the event its assignment
					// may fire stops at the guard instead of copying back.
					m_AvoidLayerStatusChanged = true;

					if( control == chkBaseLine ) mnuShowBaseLine.Checked = chkBaseLine.Checked;
					else if( control == chkSubLine ) mnuShowSubLine.Checked = chkSubLine.Checked;
					else if( control == chkOutline ) mnuShowOutline.Checked = chkOutline.Checked;
					else if( control == chkUnit ) mnuShowUnit.Checked = chkUnit.Checked;
					else if( control == chkJoint ) mnuShowJoint.Checked = chkJoint.Checked;
					else if( control == chkHokyo ) mnuShowHokyo.Checked = chkHokyo.Checked;
					else if( control == chkSlab ) mnuShowSlab.Checked = chkSlab.Checked;
					else if( control == chkBlockParts ) mnuShowBlockParts.Checked = chkBlockParts.Checked;
					else if( control == chkText ) mnuShowText.Checked = chkText.Checked;
					else if( control == chkImage ) mnuShowImage.Checked = chkImage.Checked;
					else if( control == chkCode )
					{
						mnuShowCode.Checked = chkCode.Checked;
						// Unit codes are drawn or erased here in addition to the SetLayerStatus
						// call below.
						if( chkCode.Checked ) DrawUnitCode();
						else EraseUnitCode();
					}
				}
				else if( item != null )
				{
					m_AvoidLayerStatusChanged = true;
					// Menu items are flipped by this handler itself. For example, an unchecked
					// mnuShowUnit becomes checked, and chkUnit is then set true to match.
					item.Checked = !item.Checked;

					if( item == mnuShowBaseLine ) chkBaseLine.Checked = mnuShowBaseLine.Checked;
					else if( item == mnuShowSubLine ) chkSubLine.Checked = mnuShowSubLine.Checked;
					else if( item == mnuShowOutline ) chkOutline.Checked = mnuShowOutline.Checked;
					else if( item == mnuShowUnit ) chkUnit.Checked = mnuShowUnit.Checked;
					else if( item == mnuShowJoint ) chkJoint.Checked = mnuShowJoint.Checked;
					else if( item == mnuShowHokyo ) chkHokyo.Checked = mnuShowHokyo.Checked;
					else if( item == mnuShowSlab ) chkSlab.Checked = mnuShowSlab.Checked;
					else if( item == mnuShowBlockParts ) chkBlockParts.Checked = mnuShowBlockParts.Checked;
					else if( item == mnuShowText ) chkText.Checked = mnuShowText.Checked;
					else if( item == mnuShowImage ) chkImage.Checked = mnuShowImage.Checked;
					else if( item == mnuShowCode )
					{
						chkCode.Checked = mnuShowCode.Checked;
						if( chkCode.Checked ) DrawUnitCode();
						else EraseUnitCode();
					}
				}

				// Runs after the copying for either kind of sender, and also for any other sender,
				// such as the calls from mnuShowAll and mnuHideAll.
				SetLayerStatus();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			finally
			{
				// Cleared on every exit, including after an exception has been shown.
				m_AvoidLayerStatusChanged = false;
			}
		}

		// 概要
		//    編集モード

		// 機能
		//    選択ｵﾌﾞｼﾞｪｸﾄの位置の移動
		private void mnuAreaMove_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Nothing is moved here: dp gets select mode Multi and mode Move, and all five
				// object collections are enabled so any kind of object can be picked.
				dp.SelectMode = SelectModeEnum.Multi;
				dp.Mode = ModeEnum.Move;
				dp.Points.SetEnabled(true);
				dp.Lines.SetEnabled(true);
				dp.Rectangles.SetEnabled(true);
				dp.Polygons.SetEnabled(true);
				dp.Strings.SetEnabled(true);
				SetDefaultCommandButtonFont();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		// 選択ｵﾌﾞｼﾞｪｸﾄの複写
		private void mnuAreaCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same set-up as mnuAreaMove, with ModeEnum.Copy.
				dp.SelectMode = SelectModeEnum.Multi;
				dp.Mode = ModeEnum.Copy;
				dp.Points.SetEnabled(true);
				dp.Lines.SetEnabled(true);
				dp.Rectangles.SetEnabled(true);
				dp.Polygons.SetEnabled(true);
				dp.Strings.SetEnabled(true);
				SetDefaultCommandButtonFont();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		// 選択ｵﾌﾞｼﾞｪｸﾄの削除
		private void mnuAreaDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same set-up as mnuAreaMove, with ModeEnum.Delete.
				dp.SelectMode = SelectModeEnum.Multi;
				dp.Mode = ModeEnum.Delete;
				dp.Points.SetEnabled(true);
				dp.Lines.SetEnabled(true);
				dp.Rectangles.SetEnabled(true);
				dp.Polygons.SetEnabled(true);
				dp.Strings.SetEnabled(true);
				SetDefaultCommandButtonFont();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		// ﾏﾙﾁ選択を利用した位置の移動
		private void mnuMultiMove_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Differs from mnuAreaMove only in using SelectModeEnum.Single; the mode is still
				// Move.
				dp.SelectMode = SelectModeEnum.Single;
				dp.Mode = ModeEnum.Move;
				dp.Points.SetEnabled(true);
				dp.Lines.SetEnabled(true);
				dp.Rectangles.SetEnabled(true);
				dp.Polygons.SetEnabled(true);
				dp.Strings.SetEnabled(true);
				SetDefaultCommandButtonFont();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		// ﾏﾙﾁ選択を利用した複写
		private void mnuMultiCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Single select mode with ModeEnum.Copy, otherwise the same as mnuAreaCopy.
				dp.SelectMode = SelectModeEnum.Single;
				dp.Mode = ModeEnum.Copy;
				dp.Points.SetEnabled(true);
				dp.Lines.SetEnabled(true);
				dp.Rectangles.SetEnabled(true);
				dp.Polygons.SetEnabled(true);
				dp.Strings.SetEnabled(true);
				SetDefaultCommandButtonFont();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		// ﾏﾙﾁ選択を利用した削除
		private void mnuMultiDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Single select mode with ModeEnum.Delete, otherwise the same as mnuAreaDelete.
				dp.SelectMode = SelectModeEnum.Single;
				dp.Mode = ModeEnum.Delete;
				dp.Points.SetEnabled(true);
				dp.Lines.SetEnabled(true);
				dp.Rectangles.SetEnabled(true);
				dp.Polygons.SetEnabled(true);
				dp.Strings.SetEnabled(true);
				SetDefaultCommandButtonFont();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		// 概要
		//    位置の一括移動、複写、削除

		// 機能
		//    位置の一括移動
		private void mnuAllMove_Click(object sender, System.EventArgs e)
		{
			// Moves every visible object by an offset the user enters in frmDistance.
			frmDistance frm = null;

			try
			{
				// Only visible objects are selected, so objects on hidden layers stay where they
				// are.
				for( int i=0; i<dp.Points.Count; i++ )
				{
					PointObject po = dp.Points[i];
					if( po.Visible ) dp.SelectedPoints.Add( po );
				}

				for( int i=0; i<dp.Lines.Count; i++ )
				{
					LineObject lo = dp.Lines[i];
					if( lo.Visible ) dp.SelectedLines.Add( lo );
				}

				for( int i=0; i<dp.Rectangles.Count; i++ )
				{
					RectangleObject ro = dp.Rectangles[i];
					if( ro.Visible ) dp.SelectedRectangles.Add( ro );
				}

				for( int i=0; i<dp.Polygons.Count; i++ )
				{
					PolygonObject ro = dp.Polygons[i];
					if( ro.Visible ) dp.SelectedPolygons.Add( ro );
				}

				for( int i=0; i<dp.Strings.Count; i++ )
				{
					StringObject so = dp.Strings[i];
					if( so.Visible ) dp.SelectedStrings.Add( so );
				}

				// Redraws dp so the selection is shown while the distance dialog is open.
				dp.Refresh();

				frm = new frmDistance( );
				frm.ShowDialog();

				if( !frm.Cancel )
				{
					float x = frm.X;
					float y = frm.Y;

					// A zero offset returns early with no undo entry pushed; finally still
					// disposes the dialog and clears the selection.
					if( x == 0 && y == 0 ) return;

					// 位置の移動
					UndoRedo ur = new UndoRedo(dp.Name,"FileName");
					// The undo entry is pushed before any object changes.
					m_Urm.PushUndo( ur, dp );

					for( int i=0; i<dp.SelectedPoints.Count; i++ )
					{
						// Point numbers are erased at the old positions and drawn again after
						// MoveSelectedObjects, so the labels follow their points. For example, an
						// offset of (100, 0) redraws each selected point's number 100 units to the
						// right.
						ErasePointNumber( dp.SelectedPoints[i] );
					}

					dp.MoveSelectedObjects( x, y );

					for( int i=0; i<dp.SelectedPoints.Count; i++ )
					{
						DrawPointNumber( dp.SelectedPoints[i] );
					}

					// An edit made after an undo clears the redo stack; an edit made after a redo
					// clears the undo stack.
					if( m_Urm.AfterUndo ) m_Urm.ClearRedoStack();
					else if( m_Urm.AfterRedo ) m_Urm.ClearUndoStack();
				}
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			finally
			{
				if( frm != null ) frm.Dispose();
				// The selection covering the whole drawing is cleared here on every exit:
				// finished, cancelled or failed.
				dp.ClearSelectedObject();
			}
		}

		// 位置の一括複写
		private void mnuAllCopy_Click(object sender, System.EventArgs e)
		{
			// Copies the visible objects by an offset the user enters in frmDistance, with the
			// same dialog, undo and clean-up steps as mnuAllMove.
			frmDistance frm = null;

			try
			{
				for( int i=0; i<dp.Points.Count; i++ )
				{
					PointObject po = dp.Points[i];
					if( po.Visible ) dp.SelectedPoints.Add( po );
				}

				for( int i=0; i<dp.Lines.Count; i++ )
				{
					LineObject lo = dp.Lines[i];
					if( lo.Visible ) dp.SelectedLines.Add( lo );
				}

				for( int i=0; i<dp.Rectangles.Count; i++ )
				{
					RectangleObject ro = dp.Rectangles[i];
					if( ro.Visible ) dp.SelectedRectangles.Add( ro );
				}

				for( int i=0; i<dp.Polygons.Count; i++ )
				{
					PolygonObject ro = dp.Polygons[i];
					if( ro.Visible ) dp.SelectedPolygons.Add( ro );
				}

				for( int i=0; i<dp.Strings.Count; i++ )
				{
					StringObject so = dp.Strings[i];
					if( so.Visible )
					{
						if( !so.Info.ContainsKey("JointNumber") ) dp.SelectedStrings.Add( so );
						else if( !so.Info.ContainsKey("OtherNumber") ) dp.SelectedStrings.Add( so );
						else if( !so.Info.ContainsKey("UnitCode") ) dp.SelectedStrings.Add( so );
						else if( !so.Info.ContainsKey("SlabLevel") ) dp.SelectedStrings.Add( so );
					}
				}

				dp.Refresh();

				frm = new frmDistance( );
				frm.ShowDialog();

				if( !frm.Cancel )
				{
					float x = frm.X;
					float y = frm.Y;

					if( x == 0 && y == 0 ) return;

					// 位置の移動
					UndoRedo ur = new UndoRedo(dp.Name,"FileName");
					m_Urm.PushUndo( ur, dp );

					dp.CopySelectedObjects( x, y );

					// Numbers are drawn for every point in dp.Points, not just the selection, so
					// the copies added by CopySelectedObjects get labels too.
					for( int i=0; i<dp.Points.Count; i++ )
					{
						DrawPointNumber( dp.Points[i] );
					}

					if( m_Urm.AfterUndo ) m_Urm.ClearRedoStack();
					else if( m_Urm.AfterRedo ) m_Urm.ClearUndoStack();
				}
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			finally
			{
				if( frm != null ) frm.Dispose();
				dp.ClearSelectedObject();
			}
		}

		// 全ての部材の削除
		private void mnuAllDelete_Click(object sender, System.EventArgs e)
		{
			// Deletes every visible object, together with the strings tied to those objects, after
			// the user confirms.
			try
			{
				for( int i=0; i<dp.Points.Count; i++ )
				{
					PointObject po = dp.Points[i];
					if( po.Visible ) dp.SelectedPoints.Add( po );
				}

				for( int i=0; i<dp.Lines.Count; i++ )
				{
					LineObject lo = dp.Lines[i];
					if( lo.Visible ) dp.SelectedLines.Add( lo );
				}

				for( int i=0; i<dp.Rectangles.Count; i++ )
				{
					RectangleObject ro = dp.Rectangles[i];
					if( ro.Visible ) dp.SelectedRectangles.Add( ro );
				}

				for( int i=0; i<dp.Polygons.Count; i++ )
				{
					PolygonObject ro = dp.Polygons[i];
					if( ro.Visible ) dp.SelectedPolygons.Add( ro );
				}

				for( int i=0; i<dp.Strings.Count; i++ )
				{
					StringObject so = dp.Strings[i];
					if( so.Visible ) dp.SelectedStrings.Add( so );
				}

				// UnitNumber, UnitCode
				for( int i=0; i<dp.SelectedPoints.Count; i++ )
				{
					PointObject po = dp.SelectedPoints[i];
					string id = GetPointId( po );
					// A string whose Tag equals GetPointId of a selected point is added even if it
					// is hidden, so the label goes with its point. The Contains check stops a
					// string picked earlier from being added twice.
					for( int n=0; n<dp.Strings.Count; n++ )
					{
						StringObject so = dp.Strings[n];
						if( so.Tag==id && !dp.SelectedStrings.Contains(so) ) dp.SelectedStrings.Add(so);
					}
				}

				// UnitCode
				for( int i=0; i<dp.SelectedLines.Count; i++ )
				{
					LineObject lo = dp.SelectedLines[i];
					// Selected lines are matched to strings through GetUnitId, using the same Tag
					// rule.
					string id = GetUnitId( lo );
					for( int n=0; n<dp.Strings.Count; n++ )
					{
						StringObject so = dp.Strings[n];
						if( so.Tag==id && !dp.SelectedStrings.Contains(so) ) dp.SelectedStrings.Add(so);
					}
				}

				// UnitCode
				for( int i=0; i<dp.SelectedRectangles.Count; i++ )
				{
					RectangleObject ro = dp.SelectedRectangles[i];
					// Selected rectangles are matched to strings through GetSlabAreaId, using the
					// same Tag rule.
					string id = GetSlabAreaId( ro );
					for( int n=0; n<dp.Strings.Count; n++ )
					{
						StringObject so = dp.Strings[n];
						if( so.Tag==id && !dp.SelectedStrings.Contains(so) ) dp.SelectedStrings.Add(so);
					}
				}

				// Redraws before the question so the highlighted selection shows exactly what will
				// be deleted.
				dp.Refresh();

				DialogResult res= MessageBox.Show( "表示されている全てのｵﾌﾞｼﾞｪｸﾄを削除します。\nよろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question );
				// On Cancel nothing changes, and finally only clears the selection.
				if( res == DialogResult.OK )
				{
					UndoRedo ur = new UndoRedo(dp.Name,"FileName");
					m_Urm.PushUndo( ur, dp );

					// The undo entry was pushed just before this, while the objects still existed.
					dp.RemoveSelectedObject();

					if( m_Urm.AfterUndo ) m_Urm.ClearRedoStack();
					else if( m_Urm.AfterRedo ) m_Urm.ClearUndoStack();
				}
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			finally
			{
				dp.ClearSelectedObject();
			}
		}

		// 全てのﾕﾆｯﾄの削除
		private void mnuDeleteUnit_Click(object sender, System.EventArgs e)
		{
			try
			{
				DialogResult res= MessageBox.Show( "立上りﾀﾌﾞ, ﾍﾞｰｽﾀﾌﾞにある全てのﾕﾆｯﾄを削除します。\nよろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question );
				// Only Cancel returns. Closing the box also gives Cancel, so every other answer
				// goes on to delete.
				if( res==DialogResult.Cancel ) return;

				UndoRedo ur = new UndoRedo(dp.Name,"FileName");
				m_Urm.PushUndo( ur, dp );

				// The loop runs from the end because Remove shifts later items down. Going forward
				// would skip an item: after removing index 3, the old index 4 becomes 3, and a
				// forward loop would move on to index 4.
				for( int i=dp.Lines.Count-1; i>=0; i-- )
				{
					// Lines on the Beam, Base or Integrated layers are removed; each layer is
					// compared against the enum member's name string.
					if( dp.Lines[i].Layer == LayerEnum.Beam.ToString() || dp.Lines[i].Layer == LayerEnum.Base.ToString() || dp.Lines[i].Layer == LayerEnum.Integrated.ToString() )
					{
						LineObject lo = dp.Lines[i];
						// The line's unit code is erased while the line is still in dp.Lines.
						EraseUnitCode(lo);
						dp.Lines.Remove( lo );
					}
				}

				for( int i=dp.Points.Count-1; i>=0; i-- )
				{
					// Points on the StandAlone layer are removed too, each after its unit code is
					// erased.
					if( dp.Points[i].Layer == LayerEnum.StandAlone.ToString() )
					{
						PointObject po = dp.Points[i];
						EraseUnitCode(po);
						dp.Points.Remove( po );
					}
				}
			
				if( m_Urm.AfterUndo ) m_Urm.ClearRedoStack();
				else if( m_Urm.AfterRedo ) m_Urm.ClearUndoStack();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			finally
			{
				dp.AvoidUndo = false;
				// Runs on every exit, including after Cancel, because that return is inside the
				// try.
				SetLayerStatus();
			}
		}

		// 全ての継手ﾊﾟｰﾂの削除
		private void mnuDeleteJoint_Click(object sender, System.EventArgs e)
		{
			try
			{
				DialogResult res= MessageBox.Show( "立上りﾀﾌﾞ, ﾍﾞｰｽﾀﾌﾞにある全ての継手筋を削除します。\nよろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question );
				if( res==DialogResult.Cancel ) return;

				UndoRedo ur = new UndoRedo(dp.Name,"FileName");
				m_Urm.PushUndo( ur, dp );

				// Removes points on the BeamJoint or BaseJoint layers, looping backwards as in
				// mnuDeleteUnit; each point's number is erased before the point is removed.
				for( int i=dp.Points.Count-1; i>=0; i-- )
				{
					if( dp.Points[i].Layer == LayerEnum.BeamJoint.ToString() || dp.Points[i].Layer == LayerEnum.BaseJoint.ToString() )
					{
						PointObject po = dp.Points[i];
						ErasePointNumber(po);
						dp.Points.Remove( po );
					}
				}
			
				if( m_Urm.AfterUndo ) m_Urm.ClearRedoStack();
				else if( m_Urm.AfterRedo ) m_Urm.ClearUndoStack();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			finally
			{
				dp.AvoidUndo = false;
				SetLayerStatus();
			}
		}

		// 全ての補強筋の削除
		private void mnuDeleteHokyo_Click(object sender, System.EventArgs e)
		{
			try
			{
				DialogResult res= MessageBox.Show( "立上りﾀﾌﾞ, ﾍﾞｰｽﾀﾌﾞにある全ての補強筋を削除します。\nよろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question );
				if( res==DialogResult.Cancel ) return;

				UndoRedo ur = new UndoRedo(dp.Name,"FileName");
				m_Urm.PushUndo( ur, dp );

				// Removes points on the BeamHokyo or BaseHokyo layers in the same backward loop,
				// erasing each point's number first.
				for( int i=dp.Points.Count-1; i>=0; i-- )
				{
					if( dp.Points[i].Layer == LayerEnum.BeamHokyo.ToString() || dp.Points[i].Layer == LayerEnum.BaseHokyo.ToString() )
					{
						PointObject po = dp.Points[i];
						ErasePointNumber(po);
						dp.Points.Remove( po );
					}
				}
			
				if( m_Urm.AfterUndo ) m_Urm.ClearRedoStack();
				else if( m_Urm.AfterRedo ) m_Urm.ClearUndoStack();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			finally
			{
				dp.AvoidUndo = false;
				SetLayerStatus();
			}
		}

		// 全ての人通り口部材の削除
		private void mnuDeleteBlockParts_Click(object sender, System.EventArgs e)
		{
			try
			{
				DialogResult res= MessageBox.Show( "立上りﾀﾌﾞ, ﾍﾞｰｽﾀﾌﾞにある全ての人通口部材を削除します。\nよろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question );
				if( res==DialogResult.Cancel ) return;

				UndoRedo ur = new UndoRedo(dp.Name,"FileName");
				m_Urm.PushUndo( ur, dp );

				// Removes points on the BeamOther or BaseOther layers in the same backward loop,
				// erasing each point's number first.
				for( int i=dp.Points.Count-1; i>=0; i-- )
				{
					if( dp.Points[i].Layer == LayerEnum.BeamOther.ToString() || dp.Points[i].Layer == LayerEnum.BaseOther.ToString() )
					{
						PointObject po = dp.Points[i];
						ErasePointNumber(po);
						dp.Points.Remove( po );
					}
				}
			
				if( m_Urm.AfterUndo ) m_Urm.ClearRedoStack();
				else if( m_Urm.AfterRedo ) m_Urm.ClearUndoStack();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			finally
			{
				dp.AvoidUndo = false;
				SetLayerStatus();
			}
		}

		// 全てのｽﾗﾌﾞﾊﾟｰﾂの削除
		private void mnuDeleteSlab_Click(object sender, System.EventArgs e)
		{
			try
			{
				DialogResult res= MessageBox.Show( "ｽﾗﾌﾞﾀﾌﾞに割りつけられた全てのｽﾗﾌﾞ筋を削除します。\nよろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question );

				if( res==DialogResult.Cancel ) return;

				UndoRedo ur = new UndoRedo(dp.Name,"FileName");
				m_Urm.PushUndo( ur, dp );

				// Nothing is removed from dp.Rectangles, so a forward loop is enough. A rectangle
				// matches when its layer name contains "Slab" anywhere; the rectangle itself
				// stays, and only its HorizontalBars and VerticalBars entries are dropped.
				for( int i=0; i<dp.Rectangles.Count; i++ )
				{
					if( dp.Rectangles[i].Layer.IndexOf("Slab") != -1 )
					{
						RectangleObject ro = dp.Rectangles[i];
						ro.Info.Remove("HorizontalBars");
						ro.Info.Remove("VerticalBars");
					}
				}

				// Same stack clearing as the other edits, so an undo entry made after an undo or
				// redo does not sit next to stale history.
				if( m_Urm.AfterUndo ) m_Urm.ClearRedoStack();
				else if( m_Urm.AfterRedo ) m_Urm.ClearUndoStack();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			finally
			{
				dp.AvoidUndo = false;
				SetLayerStatus();
			}
		}
	}
}
