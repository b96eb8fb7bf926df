/*
 * Attaches the form's event handlers and builds the empty string table kept in m_Table. AddHandler
 * gives 57 controls a shared hover pair, points each menu item and its toolbar twin at one click
 * handler, and subscribes to events on dp, fg, pd, tm and m_Urm. Every field it touches must
 * already hold an object, so it can only run once the controls and m_Urm exist. Nothing guards
 * against a second call, which would add every subscription again and make each handler run twice
 * per event. CreateTable swaps in a new four-column DataTable and reports any failure as an
 * ApplicationException.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using static SYRALIO.DrawingPanel;
using Microsoft.Win32;
using System.Drawing.Text;


namespace RebarFactory
{
    public partial class frmFooting : Form
    {
        //ъєъы
        private void AddHandler()
        {
            // Every control in this block appears again, in the same order, in the MouseLeave
            // block below, so Control_MouseEnter and Control_MouseLeave are paired on the same 57
            // controls. Add or remove a control in both blocks together, or a hover effect started
            // on enter is never undone on leave. One handler serves the whole list, so it can tell
            // the controls apart only through sender.
            tbtNew. MouseEnter += new System.EventHandler(Control_MouseEnter);
            tdbOpen.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnOpenTemplateFolder.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnOpenContractorFolder.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnOpenJobFolder.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tdbSave.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnSaveTemplateFolder.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnSaveContractorFolder.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnSaveJobFolder.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tbtOverWrite.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tbtPrint.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tbtDrawingArea.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tbtAssist.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tbtChangeBar.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tbtStretch.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tdbSelectArea.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnAreaMove.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnAreaCopy.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnAreaDelete.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tdbSelectMulti.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnMultiMove.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnMultiCopy.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnMultiDelete.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tdbSelectAll.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnAllMove.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnAllCopy.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tmnAllDelete.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tbtUndo.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tbtRedo.MouseEnter += new System.EventHandler(Control_MouseEnter);
            // ttxAngle gets the hover pair here but no click or change handler anywhere in this
            // method.
            ttxAngle.MouseEnter += new System.EventHandler(Control_MouseEnter);
            tbtLineSlope.MouseEnter += new System.EventHandler(Control_MouseEnter);
            btnAdd.MouseEnter += new System.EventHandler(Control_MouseEnter);
            btnEdit.MouseEnter += new System.EventHandler(Control_MouseEnter);
            btnMove.MouseEnter += new System.EventHandler(Control_MouseEnter);
            btnCopy.MouseEnter += new System.EventHandler(Control_MouseEnter);
            btnDelete.MouseEnter += new System.EventHandler(Control_MouseEnter);
            rdoSubLine.MouseEnter += new System.EventHandler(Control_MouseEnter);
            rdoOutline.MouseEnter += new System.EventHandler(Control_MouseEnter);
            rdoMainBar.MouseEnter += new System.EventHandler(Control_MouseEnter);
            rdoMidBar.MouseEnter += new System.EventHandler(Control_MouseEnter);
            rdoTransmitBar.MouseEnter += new System.EventHandler(Control_MouseEnter);
            rdoBaseBar.MouseEnter += new System.EventHandler(Control_MouseEnter);
            rdoStirrup.MouseEnter += new System.EventHandler(Control_MouseEnter);
            rdoParts.MouseEnter += new System.EventHandler(Control_MouseEnter);
            rdoText.MouseEnter += new System.EventHandler(Control_MouseEnter);
            chkSubLine.MouseEnter += new System.EventHandler(Control_MouseEnter);
            chkOutline.MouseEnter += new System.EventHandler(Control_MouseEnter);
            chkMainBar.MouseEnter += new System.EventHandler(Control_MouseEnter);
            chkMidBar.MouseEnter += new System.EventHandler(Control_MouseEnter);
            chkTransmitBar.MouseEnter += new System.EventHandler(Control_MouseEnter);
            chkBaseBar.MouseEnter += new System.EventHandler(Control_MouseEnter);
            chkStirrup.MouseEnter += new System.EventHandler(Control_MouseEnter);
            chkParts.MouseEnter += new System.EventHandler(Control_MouseEnter);
            chkText.MouseEnter += new System.EventHandler(Control_MouseEnter);
            chkDimension.MouseEnter += new System.EventHandler(Control_MouseEnter);
            lnkCheckOn.MouseEnter += new System.EventHandler(Control_MouseEnter);
            lnkCheckOff.MouseEnter += new System.EventHandler(Control_MouseEnter);

            // This is the matching leave side of the list above, one line per control; keep the
            // two lists the same length and membership.
            tbtNew. MouseLeave += new System.EventHandler(Control_MouseLeave);
            tdbOpen.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnOpenTemplateFolder.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnOpenContractorFolder.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnOpenJobFolder.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tdbSave.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnSaveTemplateFolder.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnSaveContractorFolder.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnSaveJobFolder.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tbtOverWrite.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tbtPrint.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tbtDrawingArea.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tbtAssist.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tbtChangeBar.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tbtStretch.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tdbSelectArea.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnAreaMove.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnAreaCopy.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnAreaDelete.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tdbSelectMulti.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnMultiMove.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnMultiCopy.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnMultiDelete.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tdbSelectAll.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnAllMove.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnAllCopy.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tmnAllDelete.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tbtUndo.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tbtRedo.MouseLeave += new System.EventHandler(Control_MouseLeave);
            ttxAngle.MouseLeave += new System.EventHandler(Control_MouseLeave);
            tbtLineSlope.MouseLeave += new System.EventHandler(Control_MouseLeave);
            btnAdd.MouseLeave += new System.EventHandler(Control_MouseLeave);
            btnEdit.MouseLeave += new System.EventHandler(Control_MouseLeave);
            btnMove.MouseLeave += new System.EventHandler(Control_MouseLeave);
            btnCopy.MouseLeave += new System.EventHandler(Control_MouseLeave);
            btnDelete.MouseLeave += new System.EventHandler(Control_MouseLeave);
            rdoSubLine.MouseLeave += new System.EventHandler(Control_MouseLeave);
            rdoOutline.MouseLeave += new System.EventHandler(Control_MouseLeave);
            rdoMainBar.MouseLeave += new System.EventHandler(Control_MouseLeave);
            rdoMidBar.MouseLeave += new System.EventHandler(Control_MouseLeave);
            rdoTransmitBar.MouseLeave += new System.EventHandler(Control_MouseLeave);
            rdoBaseBar.MouseLeave += new System.EventHandler(Control_MouseLeave);
            rdoStirrup.MouseLeave += new System.EventHandler(Control_MouseLeave);
            rdoParts.MouseLeave += new System.EventHandler(Control_MouseLeave);
            rdoText.MouseLeave += new System.EventHandler(Control_MouseLeave);
            chkSubLine.MouseLeave += new System.EventHandler(Control_MouseLeave);
            chkOutline.MouseLeave += new System.EventHandler(Control_MouseLeave);
            chkMainBar.MouseLeave += new System.EventHandler(Control_MouseLeave);
            chkMidBar.MouseLeave += new System.EventHandler(Control_MouseLeave);
            chkTransmitBar.MouseLeave += new System.EventHandler(Control_MouseLeave);
            chkBaseBar.MouseLeave += new System.EventHandler(Control_MouseLeave);
            chkStirrup.MouseLeave += new System.EventHandler(Control_MouseLeave);
            chkParts.MouseLeave += new System.EventHandler(Control_MouseLeave);
            chkText.MouseLeave += new System.EventHandler(Control_MouseLeave);
            chkDimension.MouseLeave += new System.EventHandler(Control_MouseLeave);
            lnkCheckOn.MouseLeave += new System.EventHandler(Control_MouseLeave);
            lnkCheckOff.MouseLeave += new System.EventHandler(Control_MouseLeave);

            // Mode_Changed is attached to CheckedChanged on seven of the nine rdo buttons;
            // rdoOutline and rdoMainBar are left out here and get Click handlers further down
            // instead. CheckedChanged is raised when a button turns off as well as when it turns
            // on, so if checking one of these seven clears another, Mode_Changed is called once
            // for each of the two buttons.
            this.rdoSubLine.CheckedChanged += Mode_Changed;
            this.rdoMidBar.CheckedChanged += Mode_Changed;
            this.rdoTransmitBar.CheckedChanged += Mode_Changed;
            this.rdoBaseBar.CheckedChanged += Mode_Changed;
            this.rdoStirrup.CheckedChanged += Mode_Changed;
            this.rdoParts.CheckedChanged += Mode_Changed;
            this.rdoText.CheckedChanged += Mode_Changed;
            // Each of the ten layers, SubLine through Dimension, has two triggers: a mnuShow menu
            // Click and a chk CheckedChanged, both routed to LayerStatus_Changed. That handler
            // therefore receives two different kinds of sender. Nothing here links a menu item to
            // its checkbox, so any syncing between the two has to happen inside the handler.
            this.mnuShowSubLine.Click += LayerStatus_Changed;
            // If LayerStatus_Changed sets a chk box's Checked property to a different value, that
            // raises CheckedChanged again and re-enters the same handler.
            this.chkSubLine.CheckedChanged += new System.EventHandler(LayerStatus_Changed);
            this.mnuShowOutline.Click += LayerStatus_Changed;
            this.chkOutline.CheckedChanged += new System.EventHandler(LayerStatus_Changed);
            this.mnuShowMainBar.Click += LayerStatus_Changed;
            this.chkMainBar.CheckedChanged += new System.EventHandler(LayerStatus_Changed);
            this.mnuShowMidBar.Click += LayerStatus_Changed;
            this.chkMidBar.CheckedChanged += new System.EventHandler(LayerStatus_Changed);
            this.mnuShowTransmitBar.Click += LayerStatus_Changed;
            this.chkTransmitBar.CheckedChanged += new System.EventHandler(LayerStatus_Changed);
            this.mnuShowBaseBar.Click += LayerStatus_Changed;
            this.chkBaseBar.CheckedChanged += new System.EventHandler(LayerStatus_Changed);
            this.mnuShowStirrup.Click += LayerStatus_Changed;
            this.chkStirrup.CheckedChanged += new System.EventHandler(LayerStatus_Changed);
            this.mnuShowParts.Click += LayerStatus_Changed;
            this.chkParts.CheckedChanged += new System.EventHandler(LayerStatus_Changed);
            this.mnuShowText.Click += LayerStatus_Changed;
            this.chkText.CheckedChanged += new System.EventHandler(LayerStatus_Changed);
            this.mnuShowDimension.Click += LayerStatus_Changed;
            this.chkDimension.CheckedChanged += new System.EventHandler(LayerStatus_Changed);
            // Click on a radio button comes from the user clicking it or from PerformClick, not
            // from code assigning Checked. rdoOutline and rdoMainBar therefore react differently
            // from the seven buttons wired to CheckedChanged above.
            this.rdoOutline.Click += new System.EventHandler(this.rdoOutline_Click);
            this.ctmPolygon.Click += new System.EventHandler(this.ctmPolygon_Click);
            this.ctmLine.Click += new System.EventHandler(this.ctmLine_Click);
            this.rdoMainBar.Click += new System.EventHandler(this.rdoMainBar_Click);
            // Upper and lower main-bar items share ctmMainBar_Click, which can tell them apart
            // only by sender.
            this.ctmUpperMainBar.Click += new System.EventHandler(this.ctmMainBar_Click);
            this.ctmLowerMainBar.Click += new System.EventHandler(this.ctmMainBar_Click);
            // From here on most commands are bound twice, to a mnu menu item and to a tbt or tmn
            // toolbar item sharing one handler. A change to any of these handlers affects both
            // entry points. mnuClose and the measuring, zoom, angle, manual and version items have
            // only the menu binding.
            this.mnuNew.Click += new System.EventHandler(this.mnuNew_Click);
            this.tbtNew.Click += new System.EventHandler(this.mnuNew_Click);
            // Six sources share mnuOpen_Click: the template, contractor and job entries in both
            // mnu and tmn form. Which folder is meant has to be derived from sender.
            this.mnuOpenTemplateFolder.Click += new System.EventHandler(this.mnuOpen_Click);
            this.tmnOpenTemplateFolder.Click += new System.EventHandler(this.mnuOpen_Click);
            this.mnuOpenContractorFolder.Click += new System.EventHandler(this.mnuOpen_Click);
            this.tmnOpenContractorFolder.Click += new System.EventHandler(this.mnuOpen_Click);
            this.mnuOpenJobFolder.Click += new System.EventHandler(this.mnuOpen_Click);
            this.tmnOpenJobFolder.Click += new System.EventHandler(this.mnuOpen_Click);
            // mnuSave_Click is likewise shared by six sources, the three folder kinds in menu and
            // toolbar form, and must pick the folder from sender.
            this.mnuSaveTemplateFolder.Click += new System.EventHandler(this.mnuSave_Click);
            this.tmnSaveTemplateFolder.Click += new System.EventHandler(this.mnuSave_Click);
            this.mnuSaveContractorFolder.Click += new System.EventHandler(this.mnuSave_Click);
            this.tmnSaveContractorFolder.Click += new System.EventHandler(this.mnuSave_Click);
            this.mnuSaveJobFolder.Click += new System.EventHandler(this.mnuSave_Click);
            this.tmnSaveJobFolder.Click += new System.EventHandler(this.mnuSave_Click);
            this.mnuOverWrite.Click += new System.EventHandler(this.mnuOverWrite_Click);
            this.tbtOverWrite.Click += new System.EventHandler(this.mnuOverWrite_Click);
            this.mnuPrint.Click += new System.EventHandler(this.mnuPrint_Click);
            this.tbtPrint.Click += new System.EventHandler(this.mnuPrint_Click);
            this.mnuDrawingArea.Click += new System.EventHandler(this.mnuDrawingArea_Click);
            this.tbtDrawingArea.Click += new System.EventHandler(this.mnuDrawingArea_Click);
            this.mnuAssist.Click += new System.EventHandler(this.mnuAssist_Click);
            this.tbtAssist.Click += new System.EventHandler(this.mnuAssist_Click);
            this.mnuClose.Click += new System.EventHandler(this.mnuClose_Click);
            this.mnuChangeBar.Click += new System.EventHandler(this.mnuChangeBar_Click);
            this.tbtChangeBar.Click += new System.EventHandler(this.mnuChangeBar_Click);
            this.mnuStretch.Click += new System.EventHandler(this.mnuStretch_Click);
            this.tbtStretch.Click += new System.EventHandler(this.mnuStretch_Click);
            // tmnLTrim and tmnRTrim are wired for Click but are not in the hover lists above, so
            // they get no Control_MouseEnter or Control_MouseLeave calls.
            this.mnuLTrim.Click += new System.EventHandler(this.mnuLTrim_Click);
            this.tmnLTrim.Click += new System.EventHandler(this.mnuLTrim_Click);
            this.mnuRTrim.Click += new System.EventHandler(this.mnuRTrim_Click);
            this.tmnRTrim.Click += new System.EventHandler(this.mnuRTrim_Click);
            // The nine move, copy and delete commands, for Area, Multi and All, each have a
            // handler of their own, and menu and toolbar item share it.
            this.mnuAreaMove.Click += new System.EventHandler(this.mnuAreaMove_Click);
            this.tmnAreaMove.Click += new System.EventHandler(this.mnuAreaMove_Click);
            this.mnuAreaCopy.Click += new System.EventHandler(this.mnuAreaCopy_Click);
            this.tmnAreaCopy.Click += new System.EventHandler(this.mnuAreaCopy_Click);
            this.mnuAreaDelete.Click += new System.EventHandler(this.mnuAreaDelete_Click);
            this.tmnAreaDelete.Click += new System.EventHandler(this.mnuAreaDelete_Click);
            this.mnuMultiMove.Click += new System.EventHandler(this.mnuMultiMove_Click);
            this.tmnMultiMove.Click += new System.EventHandler(this.mnuMultiMove_Click);
            this.mnuMultiCopy.Click += new System.EventHandler(this.mnuMultiCopy_Click);
            this.tmnMultiCopy.Click += new System.EventHandler(this.mnuMultiCopy_Click);
            this.mnuMultiDelete.Click += new System.EventHandler(this.mnuMultiDelete_Click);
            this.tmnMultiDelete.Click += new System.EventHandler(this.mnuMultiDelete_Click);
            this.mnuAllMove.Click += new System.EventHandler(this.mnuAllMove_Click);
            this.tmnAllMove.Click += new System.EventHandler(this.mnuAllMove_Click);
            this.mnuAllCopy.Click += new System.EventHandler(this.mnuAllCopy_Click);
            this.tmnAllCopy.Click += new System.EventHandler(this.mnuAllCopy_Click);
            this.mnuAllDelete.Click += new System.EventHandler(this.mnuAllDelete_Click);
            this.tmnAllDelete.Click += new System.EventHandler(this.mnuAllDelete_Click);
            this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
            this.tbtUndo.Click += new System.EventHandler(this.mnuUndo_Click);
            this.mnuRedo.Click += new System.EventHandler(this.mnuRedo_Click);
            this.tbtRedo.Click += new System.EventHandler(this.mnuRedo_Click);
            this.mnuDistanceFromPtoP.Click += new System.EventHandler(this.mnuDistanceFromPtoP_Click);
            this.mnuDistanceFromLtoL.Click += new System.EventHandler(this.mnuDistanceFromLtoL_Click);
            this.mnuAngle.Click += new System.EventHandler(this.mnuAngle_Click);
            this.mnuAreaZoom.Click += new System.EventHandler(this.mnuAreaZoom_Click);
            this.mnuDisplayAll.Click += new System.EventHandler(this.mnuDisplayAll_Click);
            // Five angle items, 0, 30, 45, 60 and 90, share mnuSetAngle_Click, so the angle to
            // apply has to come from which sender fired.
            this.mnuAngle0.Click += new System.EventHandler(this.mnuSetAngle_Click);
            this.mnuAngle30.Click += new System.EventHandler(this.mnuSetAngle_Click);
            this.mnuAngle45.Click += new System.EventHandler(this.mnuSetAngle_Click);
            this.mnuAngle60.Click += new System.EventHandler(this.mnuSetAngle_Click);
            this.mnuAngle90.Click += new System.EventHandler(this.mnuSetAngle_Click);
            this.mnuLineSlope.Click += new System.EventHandler(this.mnuLineSlope_Click);
            this.tbtLineSlope.Click += new System.EventHandler(this.mnuLineSlope_Click);
            this.mnuManual.Click += new System.EventHandler(this.mnuManual_Click);
            this.mnuVersion.Click += new System.EventHandler(this.mnuVersion_Click);
            // Each of the five editing buttons has its own handler and no menu twin in this
            // method.
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            this.btnMove.Click += new System.EventHandler(this.btnMove_Click);
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // pd_PrintPage is bound through PrintPageEventHandler, so it receives
            // PrintPageEventArgs, which carries the Graphics to draw on and the HasMorePages flag
            // that decides whether another page follows.
            this.pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
            this.tm.Tick += new System.EventHandler(this.tm_Tick);
            // fg is not in the hover lists; its MouseMove and MouseLeave go to handlers of their
            // own.
            this.fg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.fg_MouseMove);
            this.fg.MouseLeave += new System.EventHandler(this.fg_MouseLeave);
            // Subscribing with the bare method group has the same effect as wrapping it in new
            // EventHandler as the other lines do.
            this.fg.BeforeEdit += fg_BeforeEdit;
            // m_Urm must already be assigned when AddHandler runs, as must every control above. A
            // null field throws NullReferenceException at that line, and every subscription after
            // it is then never made.
            this.m_Urm.UndoStackChanged += new System.EventHandler(this.Urm_UndoStackChanged);
            this.m_Urm.RedoStackChanged += new System.EventHandler(this.Urm_RedoStackChanged);

            // The delegate types used for dp below (ObjectSelectedEventHandler,
            // ObjectDrawnEventHandler, ObjectBeforeAddEventHandler, FinishTrimmingEventHandler,
            // FinishMeasuringEventHandler) resolve through the using static SYRALIO.DrawingPanel
            // directive, which brings that type's nested types into scope.
            this.dp.MouseMove += new MouseEventHandler(this.dp_MouseMove);
            this.dp.MouseUp += new MouseEventHandler(this.dp_MouseUp);
            this.dp.MouseClick += new MouseEventHandler(this.dp_MouseClick);
            // dp gets six per-kind selection handlers (base line, point, line, polyline, polygon,
            // string) and the general ObjectSelected. Drawn handlers are attached only for points,
            // lines and polylines.
            this.dp.BaseLineSelected += new ObjectSelectedEventHandler(this.dp_BaseLineSelected);
            this.dp.PointDrawn += new ObjectDrawnEventHandler(this.dp_PointDrawn);
            this.dp.PointSelected += new ObjectSelectedEventHandler(this.dp_PointSelected);
            this.dp.LineDrawn += new ObjectDrawnEventHandler(this.dp_LineDrawn);
            this.dp.LineSelected += new ObjectSelectedEventHandler(this.dp_LineSelected);
            this.dp.PolylineDrawn += new ObjectDrawnEventHandler(this.dp_PolylineDrawn);
            this.dp.PolylineSelected += new ObjectSelectedEventHandler(this.dp_PolylineSelected);
            this.dp.PolygonSelected += new ObjectSelectedEventHandler(this.dp_PolygonSelected);
            this.dp.StringSelected += new ObjectSelectedEventHandler(this.dp_StringSelected);
            this.dp.ObjectSelected += new ObjectSelectedEventHandler(this.dp_ObjectSelected);
            this.dp.FinishTrimming += new FinishTrimmingEventHandler(this.dp_FinishTrimming);
            this.dp.FinishMeasuring += new FinishMeasuringEventHandler(this.dp_FinishMeasuring);
            // Before-add handlers cover points, lines, polygons and strings; no polyline
            // before-add event is subscribed here.
            this.dp.PointsBeforeAdd += new ObjectBeforeAddEventHandler(this.dp_PointsBeforeAdd);
            this.dp.LinesBeforeAdd += new ObjectBeforeAddEventHandler(this.dp_LinesBeforeAdd);
            this.dp.PolygonsBeforeAdd += new ObjectBeforeAddEventHandler(this.dp_PolygonsBeforeAdd);
            this.dp.StringsBeforeAdd += new ObjectBeforeAddEventHandler(this.dp_StringsBeforeAdd);
        }
        //±▌╩п┌Х╪╛
        private void CreateTable()
        {
            // Declared outside try so finally can read it. Starting at null lets finally see that
            // no column was built when the failure comes before the first new DataColumn.
            DataColumn C1 = null;

            try
            {
                // Each call assigns a new DataTable to m_Table, so an earlier table and its rows
                // are no longer reached through this field. Columns are added in order, giving
                // F_Item index 0, F_Name 1, F_Value 2 and F_Order 3 for any code that reads by
                // position.
                m_Table = new DataTable();

                // ╠П╦╔
                C1 = new DataColumn("F_Item", typeof(System.String));
                // Columns.Add throws DuplicateNameException when a name already exists in the
                // table; the four names here are distinct, so that only matters if a column is
                // added or renamed.
                m_Table.Columns.Add(C1);

                // ╞щ╘╙
                C1 = new DataColumn("F_Name", typeof(System.String));
                m_Table.Columns.Add(C1);

                // ▓ё│┐
                C1 = new DataColumn("F_Value", typeof(System.String));
                m_Table.Columns.Add(C1);

                // ╙волик╫╦
                C1 = new DataColumn("F_Order", typeof(System.String));
                // F_Order is typed String like the others, so a sort on it compares text. Values
                // 2, 10 and 1 sort as 1, 10, 2, not 1, 2, 10.
                m_Table.Columns.Add(C1);                
            }
            catch (Exception E)
            {
                // Any failure reaches callers as ApplicationException carrying only the message
                // text. The original exception is not attached as InnerException, so its type and
                // stack trace do not travel with it.
                throw new System.ApplicationException(E.Message);
            }
            finally
            {
                // On success C1 refers to the F_Order column, the last one created. After an
                // earlier failure it refers to whichever column was created last, and it stays
                // null if the failure came before the first one.
                if (C1 != null)
                {
                    // Only the single column object held in C1 is passed to Dispose; the earlier
                    // columns are not referenced by C1 at this point.
                    C1.Dispose();
                }
            }
        }
    }
}
