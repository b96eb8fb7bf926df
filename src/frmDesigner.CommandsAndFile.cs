/*
 * Connects the designer's command buttons and file menu items to the drawing state. Each command
 * button records its command in m_Command, resets the button fonts and bolds its own button, calls
 * SetLayer, and then maps m_Layer to a dp.Mode that the drawing surface acts on. The file handlers
 * protect unsaved work through dp.Changed and move data in and out through LoadData, LoadCsvData
 * and SaveData. They keep m_FileName, the window title, the recent-file list and
 * m_Rbf.CurrentJobFolder in step with the file last opened or saved. Saving runs Check first and
 * stops when Check returns any message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OpenTK.GLControl;
using OpenTK.Graphics.OpenGL;
using SYRALIO;

namespace RebarFactory
{
    public partial class frmDesigner : Form
    {
        #region コマンドボタンクリックイベントハンドラ
        /// <summary>
        /// 【追加】ボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Any exception from the steps below, including one from the text dialog, is caught
            // and shown in a warning box instead of leaving the click handler.
            try
            {
                // m_Command is assigned before any other step, so it shows this button even if a
                // later step throws.
                m_Command = SelectedCommandEnum.Add;
                // The reset comes before the bold assignment. In the reverse order the reset could
                // undo this button's highlight.
                SetDefaultCommandButtonFont();
                Font font = new Font("ＭＳ ゴシック", 9, FontStyle.Bold);
                btnAdd.Font = font;

                // The switch below reads m_Layer, so SetLayer must run before it. Layers with no
                // case here, such as StandAlone and VentHole, leave dp.Mode at whatever the
                // previous command set.
                SetLayer();

                // 描画モードの変更
                switch (m_Layer)
                {
                    ///////////////////////////////////////////
                    // [01] 基礎立上り中心線・伏図(クリック)
                    ///////////////////////////////////////////
                    case LayerEnum.BaseLine:
                    case LayerEnum.SubLine:
                        // Base and sub centre lines share the plain line-drawing mode.
                        dp.Mode = ModeEnum.DrawLine;
                        break;

                    ///////////////////////////////////////////
                    // [02] 外形線(クリック)
                    ///////////////////////////////////////////
                    case LayerEnum.Outline:
                        // The outline shape depends on an exact match against the radio button's
                        // caption. Only the text 外形(P) gives polyline drawing; any other caption
                        // gives rectangle drawing.
                        if (rdoOutline.Text == "外形(P)")
                            dp.Mode = ModeEnum.DrawPolyLine;
                        else
                            dp.Mode = ModeEnum.DrawRect;
                        break;

                    //////////////////////////////////////////////////////
                    // [03] 梁(複)・連基(複)・基礎(複)の型枠種別(クリック)
                    //////////////////////////////////////////////////////
                    case LayerEnum.IntegratedType:
                    case LayerEnum.BeamType:
                    case LayerEnum.BaseType:
                        // Type layers and the member layers in the next group both end in
                        // DrawRect, although they sit in separate case groups.
                        dp.Mode = ModeEnum.DrawRect;
                        break;

                    ////////////////////////////////////////////
                    // [04] 梁(複)・連基(複)・基礎(複)(四角枠)
                    ////////////////////////////////////////////
                    case LayerEnum.Integrated:
                    case LayerEnum.Beam:
                    case LayerEnum.Base:
                        dp.Mode = ModeEnum.DrawRect;
                        break;

                    //////////////////////////////////////////////////
                    // [05] 梁(単)・基礎(単)の型枠種別(部分クリック)
                    //////////////////////////////////////////////////
                    case LayerEnum.BeamJoint:
                    case LayerEnum.BaseJoint:
                        // Joint, arrow and label layers all end in DrawShapeKind. The separate
                        // groups differ only in their headings.
                        dp.Mode = ModeEnum.DrawShapeKind;
                        break;

                    //////////////////////////////////////////////
                    // [06] 梁(単)・基礎(単)の方向を示す矢印(クリック)
                    //////////////////////////////////////////////
                    case LayerEnum.BeamHokyo:
                    case LayerEnum.BaseHokyo:
                        dp.Mode = ModeEnum.DrawShapeKind;
                        break;

                    //////////////////////////////////////////////
                    // [07] 梁(単)・基礎(単)の符号表示(クリック)
                    //////////////////////////////////////////////
                    case LayerEnum.BeamOther:
                    case LayerEnum.BaseOther:
                        dp.Mode = ModeEnum.DrawShapeKind;
                        break;

                    //////////////////////////////////////////////
                    // [08] 柱型の符号表示(部分クリック)
                    //////////////////////////////////////////////
                    case LayerEnum.BlockOther:
                        dp.Mode = ModeEnum.DrawShapeKind;
                        break;

                    //////////////////////////////////////////
                    // [09] スラブ領域・スラブ(長辺)・スラブ(短辺)
                    //////////////////////////////////////////
                    case LayerEnum.SlabArea:
                    case LayerEnum.HSlabArea:
                    case LayerEnum.VSlabArea:
                        // Slab layers go straight to polyline editing rather than to a draw mode.
                        dp.Mode = ModeEnum.EditPolyLine;
                        break;

                    //////////////////////////////////////////
                    // [10] 型式テキスト表示(テキスト)
                    //////////////////////////////////////////
                    case LayerEnum.TextType:
                    case LayerEnum.TextBeam:
                    case LayerEnum.TextBase:
                    case LayerEnum.TextSlab:
                        // The four text layers set the mode first and then collect the text in a
                        // modal dialog. If the user cancels, the mode stays DrawHokyoArrow but
                        // nothing is added to dp.StringBuffer.
                        dp.Mode = ModeEnum.DrawHokyoArrow;

                        // テキストボックス表示
                        frmText frmText = new frmText(0);
                        frmText.Text = Application.ProductName + "：ﾃｷｽﾄ入力";
                        // ShowDialog blocks until the dialog closes, so Cancel, DrawingText,
                        // DrawingAngle and DrawingFont are read only after the user has finished
                        // with it.
                        frmText.ShowDialog();
                        if (!frmText.Cancel)
                        {
                            string text = frmText.DrawingText;
                            // The text, angle and font are stored together as one entry in
                            // dp.StringBuffer.
                            dp.StringBuffer.Add(text, frmText.DrawingAngle, frmText.DrawingFont);
                        }
                        // A form shown with ShowDialog is not disposed when it closes, so it is
                        // disposed explicitly here.
                        frmText.Dispose();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, with the product name as the caption.
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 【編集】ボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // This handler follows the same order as Add: record the command, highlight this
                // button, refresh m_Layer, then choose an edit-side search mode for the layer.
                m_Command = SelectedCommandEnum.Edit;
                SetDefaultCommandButtonFont();
                Font font = new Font("ＭＳ ゴシック", 9, FontStyle.Bold);
                btnEdit.Font = font;

                SetLayer();
                switch (m_Layer)
                {
                    // [01] 基礎立上り中心線
                    case LayerEnum.BaseLine:
                    case LayerEnum.SubLine:
                        dp.Mode = ModeEnum.FindLineForEdit;
                        break;

                    // [02] 外形線
                    case LayerEnum.Outline:
                        // Caption 外形(P) selects polyline search for editing; any other caption
                        // selects rectangle search.
                        if (rdoOutline.Text == "外形(P)")
                            dp.Mode = ModeEnum.FindPolyLineForEdit;
                        else
                            dp.Mode = ModeEnum.FindRectForEdit;
                        break;

                    // [03] 梁(複)・連基(複)・基礎(複)の型枠種別
                    case LayerEnum.IntegratedType:
                    case LayerEnum.BeamType:
                    case LayerEnum.BaseType:
                    // [04] 梁(複)・連基(複)・基礎(複)
                    case LayerEnum.Integrated:
                    case LayerEnum.Beam:
                    case LayerEnum.Base:
                        // Type layers and member layers share one case group here, and both search
                        // rectangles for editing.
                        dp.Mode = ModeEnum.FindRectForEdit;
                        break;

                    // [05] 梁(単)・基礎(単)の型枠種別
                    case LayerEnum.BeamJoint:
                    case LayerEnum.BaseJoint:
                        dp.Mode = ModeEnum.FindShapeKindForEdit;
                        break;

                    //////////////////////////////////////////////
                    // [06] 梁(単)・基礎(単)の方向を示す矢印
                    //////////////////////////////////////////////
                    case LayerEnum.BeamHokyo:
                    case LayerEnum.BaseHokyo:
                        dp.Mode = ModeEnum.FindShapeKindForEdit;
                        break;

                    //////////////////////////////////////////////
                    // [07] 梁(単)・基礎(単)の符号表示
                    //////////////////////////////////////////////
                    case LayerEnum.BeamOther:
                    case LayerEnum.BaseOther:
                        dp.Mode = ModeEnum.FindShapeKindForEdit;
                        break;

                    //////////////////////////////////////////////
                    // [08] 柱型の符号表示
                    //////////////////////////////////////////////
                    case LayerEnum.BlockOther:
                        // 設定ﾌｧｲﾙの有無
                        string filePath = m_Rbf.CurrentJobFolder + @"\" + m_Rbf.SettingFile + ".Setting.xml";
                        // The settings file path is CurrentJobFolder, a backslash, SettingFile and
                        // the suffix .Setting.xml. For example, folder Job1 and setting name Std
                        // give Job1\Std.Setting.xml. Without that file the handler returns before
                        // dp.Mode changes, while m_Command and the bold button already show Edit.
                        if (!File.Exists(filePath))
                        {
                            MessageBox.Show("ｶﾚﾝﾄ物件ﾌｫﾙﾀﾞに設定ﾌｧｲﾙがありません。" + "\n" +
                                m_Rbf.SettingFile + ".Setting.xml", Application.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // 設定ﾌｧｲﾙの部材登録の有無
                        if (m_Rbf.BlockPartsList.Count == 0)
                        {
                            // An existing settings file is not enough. BlockPartsList must hold at
                            // least one part; otherwise the handler again returns with the
                            // previous dp.Mode in place.
                            MessageBox.Show("設定ﾌｧｲﾙに部材が登録されていません。", Application.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // Only after both checks pass does the block-label layer enter the shared
                        // shape-kind edit search used by the joint, arrow and label layers.
                        dp.Mode = ModeEnum.FindShapeKindForEdit;
                        break;

                    ///////////////////////////////////////////
                    // [09] スラブ領域・スラブ(長辺)・スラブ(短辺)
                    ///////////////////////////////////////////
                    case LayerEnum.SlabArea:
                    case LayerEnum.HSlabArea:
                    case LayerEnum.VSlabArea:
                        // All three slab layers are searched as polygons for editing.
                        dp.Mode = ModeEnum.FindPolygonForEdit;
                        break;

                    //////////////////////////////////////////
                    // [10] 型式テキスト表示(テキスト)
                    //////////////////////////////////////////
                    case LayerEnum.TextType:
                    case LayerEnum.TextBeam:
                    case LayerEnum.TextBase:
                    case LayerEnum.TextSlab:
                        // Text layers search with FindHokyoArrowForEdit, matching the
                        // DrawHokyoArrow mode that the Add handler gives them.
                        dp.Mode = ModeEnum.FindHokyoArrowForEdit;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 【移動】ボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMove_Click(object sender, EventArgs e)
        {
            try
            {
                // Move has the same structure as Edit. Unlike Add and Edit, it also lists the
                // StandAlone and VentHole layers, and it does no settings-file check for
                // BlockOther.
                m_Command = SelectedCommandEnum.Move;
                SetDefaultCommandButtonFont();
                Font font = new Font("ＭＳ ゴシック", 9, FontStyle.Bold);
                btnMove.Font = font;

                SetLayer();
                switch (m_Layer)
                {
                    // [01] 基礎立上り中心線
                    case LayerEnum.BaseLine:
                    case LayerEnum.SubLine:
                        dp.Mode = ModeEnum.FindLineForMove;
                        break;

                    // [02] 外形線
                    case LayerEnum.Outline:
                        // Caption 外形(P) selects polyline search for moving; any other caption
                        // selects rectangle search.
                        if (rdoOutline.Text == "外形(P)")
                            dp.Mode = ModeEnum.FindPolyLineForMove;
                        else
                            dp.Mode = ModeEnum.FindRectForMove;
                        break;

                    // [03] 梁(複)・連基(複)・基礎(複)の型枠種別
                    case LayerEnum.IntegratedType:
                    case LayerEnum.BeamType:
                    case LayerEnum.BaseType:
                    // [04] 梁(複)・連基(複)・基礎(複)
                    case LayerEnum.Integrated:
                    case LayerEnum.Beam:
                    case LayerEnum.Base:
                        // Type and member layers are moved through the rectangle search.
                        dp.Mode = ModeEnum.FindRectForMove;
                        break;

                    // [05] 単独部品の配置(床開口・吹抜け・階段開口)
                    case LayerEnum.StandAlone:
                    // [06] 梁(単)・基礎(単)の型枠種別
                    case LayerEnum.BeamJoint:
                    case LayerEnum.BaseJoint:
                    // [07] 梁(単)・基礎(単)の方向を示す矢印
                    case LayerEnum.BeamHokyo:
                    case LayerEnum.BaseHokyo:
                    // [08] 柱型の符号表示
                    case LayerEnum.BlockOther:
                    // [09] 梁(単)・基礎(単)の符号表示
                    case LayerEnum.BeamOther:
                    case LayerEnum.BaseOther:
                    // [10] 換気孔の配置
                    case LayerEnum.VentHole:
                        // Every single-part layer, from stand-alone openings to vent holes, goes
                        // through the same shape-kind search for moving.
                        dp.Mode = ModeEnum.FindShapeKindForMove;
                        break;

                    ///////////////////////////////////////////
                    // [11] スラブ領域・スラブ(長辺)・スラブ(短辺)
                    ///////////////////////////////////////////
                    case LayerEnum.SlabArea:
                    case LayerEnum.HSlabArea:
                    case LayerEnum.VSlabArea:
                        // Slab layers are moved as polygons.
                        dp.Mode = ModeEnum.FindPolygonForMove;
                        break;

                    //////////////////////////////////////////
                    // [12] 型式テキスト表示(テキスト)
                    //////////////////////////////////////////
                    case LayerEnum.TextType:
                    case LayerEnum.TextBeam:
                    case LayerEnum.TextBase:
                    case LayerEnum.TextSlab:
                        // Text layers use the arrow-named search mode, consistent with Add and
                        // Edit.
                        dp.Mode = ModeEnum.FindHokyoArrowForMove;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 【複写】ボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // Copy mirrors Move case for case, choosing the ForCopy counterpart of each search
                // mode. The outline caption rule and the single-part group are identical.
                m_Command = SelectedCommandEnum.Copy;
                SetDefaultCommandButtonFont();
                Font font = new Font("ＭＳ ゴシック", 9, FontStyle.Bold);
                btnCopy.Font = font;

                SetLayer();
                switch (m_Layer)
                {
                    // [01] 基礎立上り中心線
                    case LayerEnum.BaseLine:
                    case LayerEnum.SubLine:
                        dp.Mode = ModeEnum.FindLineForCopy;
                        break;

                    // [02] 外形線
                    case LayerEnum.Outline:
                        if (rdoOutline.Text == "外形(P)")
                            dp.Mode = ModeEnum.FindPolyLineForCopy;
                        else
                            dp.Mode = ModeEnum.FindRectForCopy;
                        break;

                    // [03] 梁(複)・連基(複)・基礎(複)の型枠種別
                    case LayerEnum.IntegratedType:
                    case LayerEnum.BeamType:
                    case LayerEnum.BaseType:
                    // [04] 梁(複)・連基(複)・基礎(複)
                    case LayerEnum.Integrated:
                    case LayerEnum.Beam:
                    case LayerEnum.Base:
                        dp.Mode = ModeEnum.FindRectForCopy;
                        break;
                    // [05] 単独部品の配置(床開口・吹抜け・階段開口)
                    case LayerEnum.StandAlone:
                    case LayerEnum.BeamJoint:
                    case LayerEnum.BaseJoint:
                    // [06] 梁(単)・基礎(単)の方向を示す矢印
                    case LayerEnum.BeamHokyo:
                    case LayerEnum.BaseHokyo:
                    // [07] 柱型の符号表示
                    case LayerEnum.BlockOther:
                    // [08] 梁(単)・基礎(単)の符号表示
                    case LayerEnum.BeamOther:
                    case LayerEnum.BaseOther:
                    // [09] 換気孔の配置
                    case LayerEnum.VentHole:
                        // StandAlone and VentHole share this search with the joint, arrow and
                        // label layers.
                        dp.Mode = ModeEnum.FindShapeKindForCopy;
                        break;

                    ///////////////////////////////////////////
                    // [10] スラブ領域・スラブ(長辺)・スラブ(短辺)
                    ///////////////////////////////////////////
                    case LayerEnum.SlabArea:
                    case LayerEnum.HSlabArea:
                    case LayerEnum.VSlabArea:
                        dp.Mode = ModeEnum.FindPolygonForCopy;
                        break;

                    //////////////////////////////////////////
                    // [11] 型式テキスト表示(テキスト)
                    //////////////////////////////////////////
                    case LayerEnum.TextType:
                    case LayerEnum.TextBeam:
                    case LayerEnum.TextBase:
                    case LayerEnum.TextSlab:
                        dp.Mode = ModeEnum.FindHokyoArrowForCopy;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 【削除】ボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Delete covers the same layer set as Move and Copy and chooses the ForDelete
                // counterpart of each search mode.
                m_Command = SelectedCommandEnum.Delete;
                SetDefaultCommandButtonFont();
                Font font = new Font("ＭＳ ゴシック", 9, FontStyle.Bold);
                btnDelete.Font = font;

                SetLayer();
                switch (m_Layer)
                {
                    // [01] 基礎立上り中心線
                    case LayerEnum.BaseLine:
                    case LayerEnum.SubLine:
                        dp.Mode = ModeEnum.FindLineForDelete;
                        break;

                    // [02] 外形線
                    case LayerEnum.Outline:
                        if (rdoOutline.Text == "外形(P)")
                            dp.Mode = ModeEnum.FindPolyLineForDelete;
                        else
                            dp.Mode = ModeEnum.FindRectForDelete;
                        break;

                    // [03] 梁(複)・連基(複)・基礎(複)の型枠種別
                    case LayerEnum.IntegratedType:
                    case LayerEnum.BeamType:
                    case LayerEnum.BaseType:
                    // [04] 梁(複)・連基(複)・基礎(複)
                    case LayerEnum.Integrated:
                    case LayerEnum.Beam:
                    case LayerEnum.Base:
                        dp.Mode = ModeEnum.FindRectForDelete;
                        break;
                    // [05] 単独部品
                    case LayerEnum.StandAlone:
                    // [06] 梁(単)・基礎(単)の型枠種別
                    case LayerEnum.BeamJoint:
                    case LayerEnum.BaseJoint:
                    // [07] 梁(単)・基礎(単)の方向を示す矢印
                    case LayerEnum.BeamHokyo:
                    case LayerEnum.BaseHokyo:
                    // [08] 柱型の符号表示
                    case LayerEnum.BlockOther:
                    // [09] 梁(単)・基礎(単)の符号表示
                    case LayerEnum.BeamOther:
                    case LayerEnum.BaseOther:
                    // [10] 換気孔
                    case LayerEnum.VentHole:
                        // The single-part group matches Move and Copy exactly, including
                        // StandAlone and VentHole.
                        dp.Mode = ModeEnum.FindShapeKindForDelete;
                        break;

                    ///////////////////////////////////////////
                    // [11] スラブ領域・スラブ(長辺)・スラブ(短辺)
                    ///////////////////////////////////////////
                    case LayerEnum.SlabArea:
                    case LayerEnum.HSlabArea:
                    case LayerEnum.VSlabArea:
                        dp.Mode = ModeEnum.FindPolygonForDelete;
                        break;

                    //////////////////////////////////////////
                    // [12] 型式テキスト表示(テキスト)
                    //////////////////////////////////////////
                    case LayerEnum.TextType:
                    case LayerEnum.TextBeam:
                    case LayerEnum.TextBase:
                    case LayerEnum.TextSlab:
                        dp.Mode = ModeEnum.FindHokyoArrowForDelete;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region ﾒﾆｭｰｸﾘｯｸｲﾍﾞﾝﾄﾊﾝﾄﾞﾗ
        /// <summary>
        /// 「新規」ﾒﾆｭｰｸﾘｯｸｲﾍﾞﾝﾄﾊﾝﾄﾞﾗ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuNew_Click(object sender, EventArgs e)
        {
            try
            {
                // データの変更確認
                if (dp.Changed)
                {
                    // dp.Changed marks unsaved edits. Choosing Cancel leaves the current drawing,
                    // the file name and the undo history untouched.
                    DialogResult result = MessageBox.Show("ﾃﾞｰﾀは変更されています。破棄してよろしいですか？",
                        Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Cancel) return;
                }

                // DrawBaseLine runs after Initialize so that it works on the state Initialize has
                // just set up.
                Initialize();
                DrawBaseLine();
                // The change flag is cleared only after both calls, so whatever they produced
                // counts as the unmodified starting point.
                dp.Changed = false;
                // With an empty m_FileName, File.Exists returns false in the overwrite handler,
                // which then falls through to Save As.
                m_FileName = String.Empty;
                // Both history stacks are emptied so that undo and redo cannot step into the
                // discarded drawing.
                m_Urm.ClearUndoStack();
                m_Urm.ClearRedoStack();
                this.Text = Application.ProductName + "：新規";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 「開く」ﾒﾆｭｰｸﾘｯｸｲﾍﾞﾝﾄﾊﾝﾄﾞﾗ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuOpen_Click(object sender, EventArgs e)
        {
            // The outer try/finally refreshes the recent-file display on every exit path: a
            // cancelled discard prompt, a dismissed dialog and a caught error. The inner catch
            // turns failures into a warning box.
            try
            {
                try
                {
                    // データの変更確認
                    if (dp.Changed)
                    {
                        DialogResult result = MessageBox.Show("ﾃﾞｰﾀは変更されています。破棄してよろしいですか？",
                            Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (result == DialogResult.Cancel) return;
                    }

                    // 「開く」ﾀﾞｲｱﾛｸﾞ
                    ofd.FileName = String.Empty;
                    ofd.Filter = "ﾃﾞｻﾞｲﾅﾌｧｲﾙ (*.rbf)|*.rbf";
                    // The dialog starts in the first of these folders that exists on disk: the
                    // current job folder, then the base job folder, then the desktop.
                    if (Directory.Exists(m_Rbf.CurrentJobFolder))
                        ofd.InitialDirectory = m_Rbf.CurrentJobFolder;
                    else if (Directory.Exists(m_Rbf.JobFolder))
                        ofd.InitialDirectory = m_Rbf.JobFolder;
                    else
                        ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                    // Nothing below runs unless the user confirms a file.
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        // 開いたファイルのフォルダ名
                        m_Rbf.CurrentJobFolder = System.IO.Path.GetDirectoryName(ofd.FileName);

                        // CurrentJobFolder has just been switched to the chosen file's folder, so
                        // LoadData and GetFootingFolder both see it. The mode returns to Normal
                        // and the button highlights are reset before loading.
                        dp.Mode = ModeEnum.Normal;
                        SetDefaultCommandButtonFont();
                        LoadData(ofd.FileName);

                        // FootingFolder is recomputed only after the load, once CurrentJobFolder
                        // points at the new file's folder.
                        m_Rbf.FootingFolder = m_Rbf.GetFootingFolder();

                        m_FileName = ofd.FileName;

                        // 最近使用したファイル
                        if (m_Rbf.RecentFiles.Contains(m_FileName))
                            m_Rbf.RecentFiles.Remove(m_FileName);
                        // Removing any existing entry before adding stops the same path appearing
                        // twice. For example, opening b with the list a, b, c leaves a, c, b.
                        m_Rbf.RecentFiles.Add(m_FileName);

                        // データの変更フラグのクリア
                        dp.Changed = false;

                        // The title shows the product name and the file name without its
                        // extension.
                        this.Text = Application.ProductName + @"：" + Rbf.GetFileNameWithoutExt(m_FileName);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                // 最近使ったファイルの表示
                tab_SelectedIndexChanged(mnuOpen, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 「最近使ったﾌｧｲﾙ」ﾒﾆｭｰｸﾘｯｸｲﾍﾞﾝﾄﾊﾝﾄﾞﾗ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuRecentFile_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // ﾒﾆｭｰから選択したﾌｧｲﾙ名
                    ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
                    // The sender is cast to ToolStripMenuItem, and its Tag holds the full path. A
                    // different sender type or a null Tag throws, and the inner catch reports it.
                    string text = tsmi.Tag.ToString();

                    // 最近使ったファイルの存在確認
                    if (!File.Exists(text))
                    {
                        // The existence check comes before the discard prompt. A missing file is
                        // therefore reported without asking the user to give up changes, and the
                        // current data stays as it is.
                        MessageBox.Show("ﾌｧｲﾙが見つかりません。" + "\n" + text, Application.ProductName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return;
                    }

                    // データの変更確認
                    if (dp.Changed)
                    {
                        DialogResult result = MessageBox.Show("ﾃﾞｰﾀは変更されています。破棄してよろしいですか？",
                            Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (result == DialogResult.Cancel) return;
                    }

                    // 開いたファイルのフォルダ名
                    m_Rbf.CurrentJobFolder = System.IO.Path.GetDirectoryName(text);

                    // The remaining steps match the Open handler: switch CurrentJobFolder, reset
                    // the mode and buttons, load, recompute FootingFolder, move the path to the
                    // end of the recent list and clear the change flag.
                    dp.Mode = ModeEnum.Normal;
                    SetDefaultCommandButtonFont();
                    LoadData(text);

                    m_Rbf.FootingFolder = m_Rbf.GetFootingFolder();

                    m_FileName = text;

                    // 最近使ったファイル
                    if (m_Rbf.RecentFiles.Contains(m_FileName))
                        m_Rbf.RecentFiles.Remove(m_FileName);
                    m_Rbf.RecentFiles.Add(m_FileName);

                    // データの変更フラグのクリア
                    dp.Changed = false;

                    this.Text = Application.ProductName + @"：" + Rbf.GetFileNameWithoutExt(m_FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                // 最近使ったファイルの表示
                tab_SelectedIndexChanged(mnuOpen, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 「CSV形式でｲﾝﾎﾟｰﾄ」ﾒﾆｭｰｸﾘｯｸｲﾍﾞﾝﾄﾊﾝﾄﾞﾗ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuImportCsv_Click(object sender, EventArgs e)
        {
            try
            {
                // データの変更確認
                if (dp.Changed)
                {
                    DialogResult result = MessageBox.Show("ﾃﾞｰﾀは変更されています。破棄してよろしいですか？",
                        Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Cancel) return;
                }

                // The CSV dialog uses the same folder fallback as Open, with a CSV-only filter.
                ofd.FileName = String.Empty;
                ofd.Filter = "CSVﾌｧｲﾙ (*.csv)|*.csv";
                if (Directory.Exists(m_Rbf.CurrentJobFolder))
                    ofd.InitialDirectory = m_Rbf.CurrentJobFolder;
                else if (Directory.Exists(m_Rbf.JobFolder))
                    ofd.InitialDirectory = m_Rbf.JobFolder;
                else
                    ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // Initialize runs only once a file is chosen, so cancelling the dialog keeps
                    // the current drawing, and the CSV is loaded into the reset state. Unlike
                    // Open, this handler leaves m_FileName, the recent files, dp.Changed and the
                    // title as they were.
                    Initialize();
                    LoadCsvData(ofd.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 「名前を付けて保存」ﾒﾆｭｰｸﾘｯｸｲﾍﾞﾝﾄﾊﾝﾄﾞﾗ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuSave_Click(object sender, EventArgs e)
        {
            try
            {
                // 入力のﾁｪｯｸ
                string msg = Check();
                // Check returns an empty string when the input is complete. Any other text lists
                // the problems and blocks saving.
                if (msg != String.Empty)
                {
                    // The problems appear in a modeless frmMessage owned by this form, so the user
                    // can still work in the designer while it is open. The handler returns without
                    // opening the save dialog.
                    Microsoft.VisualBasic.Interaction.Beep();
                    frmMessage frm = new frmMessage();
                    frm.Prompt = "入力に不備があります。";
                    frm.Message = msg;
                    frm.Owner = this;
                    frm.Show();
                    return;
                }

                // 「名前を付けて保存」ﾀﾞｲｱﾛｸﾞ
                if (Directory.Exists(m_Rbf.CurrentJobFolder))
                    sfd.InitialDirectory = m_Rbf.CurrentJobFolder;
                else
                {
                    // The fallback order matches the open dialogs: job folder, then the desktop.
                    if (Directory.Exists(m_Rbf.JobFolder))
                        sfd.InitialDirectory = m_Rbf.JobFolder;
                    else
                        sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }
                sfd.Filter = "ﾃﾞｻﾞｲﾅﾌｧｲﾙ (*.rbf)|*.rbf";
                // The suggested file name is the job title, and the *.rbf filter supplies the
                // extension.
                sfd.FileName = m_Rbf.JobTitle;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // SaveData writes first. m_FileName, the recent list, CurrentJobFolder and the
                    // title are updated only after it returns, so a failed write leaves them
                    // pointing at the previous file.
                    SaveData(sfd.FileName);

                    m_FileName = sfd.FileName;

                    // 最近使ったファイル
                    if (m_Rbf.RecentFiles.Contains(m_FileName))
                        m_Rbf.RecentFiles.Remove(m_FileName);
                    m_Rbf.RecentFiles.Add(m_FileName);

                    // 開いたファイルのフォルダ名
                    m_Rbf.CurrentJobFolder = System.IO.Path.GetDirectoryName(m_FileName);

                    this.Text = Application.ProductName + @"：" + Rbf.GetFileNameWithoutExt(m_FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 「上書き保存」ﾒﾆｭｰｸﾘｯｸｲﾍﾞﾝﾄﾊﾝﾄﾞﾗ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuOverWrite_Click(object sender, EventArgs e)
        {
            try
            {
                // 入力値の確認
                string msg = Check();
                // Input is validated before anything else, so an incomplete drawing is neither
                // overwritten nor passed on to Save As.
                if (msg != String.Empty)
                {
                    Microsoft.VisualBasic.Interaction.Beep();
                    frmMessage frm = new frmMessage();
                    frm.Prompt = "入力に不備があります。";
                    frm.Message = msg;
                    frm.Owner = this;
                    frm.Show();
                    return;
                }

                // An existing file gets a confirmation prompt, and Cancel writes nothing. When the
                // file does not exist, including an empty m_FileName after New, the Save As
                // handler runs instead.
                if (File.Exists(m_FileName))
                {
                    DialogResult result = MessageBox.Show(m_FileName + "\n" + "に上書きします。よろしいですか？",
                        Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.OK)
                    {
                        SaveData(m_FileName);
                    }
                }
                else
                {
                    // mnuSave_Click runs Check again before asking for a path, then records the
                    // new file name, folder and title.
                    mnuSave_Click(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
