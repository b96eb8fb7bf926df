/*
 * Wires every event the designer form reacts to in one pass, so the rest of this partial class
 * only has to supply the handler methods. Hover feedback for toolbar items, buttons, radio
 * buttons, check boxes and links goes through two shared handlers. Each menu entry and its toolbar
 * twin point at the same click handler, so both routes behave the same. Radio and layer check
 * boxes feed the mode and visibility handlers, m_Urm reports undo and redo stack changes, and dp's
 * mouse, resize, selection, drawing, measuring and before-add events go to dp_ handlers.
 */
using SYRALIO;
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.IO.Compression;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace RebarFactory
{
    public partial class frmDesigner : Form
    {
        //事前登録
        private void AddHandler()
        {
            // マウス侵入
            this.tbtNew.MouseEnter += new EventHandler(this.Control_MouseEnter);
            // All 76 hover subscriptions in this block point at the single Control_MouseEnter
            // method. That handler can tell the controls apart only through the sender argument,
            // which WinForms and ToolStrip events set to the item or control that raised the
            // event. Because += appends to the delegate list, AddHandler must run only once per
            // form instance; a second call would make every handler in this method run twice per
            // event.
            this.tbtOpen.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tbtSave.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tbtOverWrite.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tbtInfo.MouseEnter += new EventHandler(this.Control_MouseEnter);
            // tbtGenerateBaseLines gets hover feedback here and shares mnuGenerateBaseLines_Click
            // with mnuGenerateBaseLines further down.
            this.tbtGenerateBaseLines.MouseEnter += new EventHandler(this.Control_MouseEnter);
            // tdbSelectArea is given only hover handlers in this method, with no Click
            // subscription. By contrast, tmnAreaMove, tmnAreaCopy and tmnAreaDelete also receive
            // Click handlers below, shared with the matching mnu entries. The same pattern repeats
            // for the other tdb fields that follow.
            this.tdbSelectArea.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnAreaMove.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnAreaCopy.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnAreaDelete.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tdbSelectMulti.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnMultiMove.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnMultiCopy.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnMultiDelete.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tdbSelectAll.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnAllMove.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnAllCopy.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnAllDelete.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tdbLock.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnSetLock.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnReleaseLock.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tbtStretch.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tdbAssign.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnAssignUnit.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnAssignJoint.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnAssignBlockParts.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnAssignSlab.MouseEnter += new EventHandler(this.Control_MouseEnter);
            // tdbSum is followed by seven tmn sum entries, each of which is later wired to the
            // same click handler as its mnu counterpart.
            this.tdbSum.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnSumAll.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnSumUnit.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnSumUnitParts.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnSumJoint.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnSumHokyo.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnSumBlockParts.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnSumSlab.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tdbDrawing.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnConstructionDrawing.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnProductsDrawing.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tdbMeasure.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnDistanceFromPtoP.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnDistanceFromLtoL.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnAngle.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnArea.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tdbZoom.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnAreaZoom.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tmnDisplayAll.MouseEnter += new EventHandler(this.Control_MouseEnter);
            // tbtUndo and tbtRedo are hover-wired here and click-wired below to the undo and redo
            // handlers they share with the menu.
            this.tbtUndo.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.tbtRedo.MouseEnter += new EventHandler(this.Control_MouseEnter);
            // tcbSnap has two independent subscriptions: hover feedback here and
            // SelectedIndexChanged further down for the snap choice.
            this.tcbSnap.MouseEnter += new EventHandler(this.Control_MouseEnter);
            // Only btnAdd through btnDelete are buttons in the hover list. Each one gets a
            // dedicated click handler later in this method.
            this.btnAdd.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.btnEdit.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.btnMove.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.btnCopy.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.btnDelete.MouseEnter += new EventHandler(this.Control_MouseEnter);
            // All nine rdo fields get hover handlers. Only six of them feed Mode_Changed through
            // CheckedChanged; rdoOutline, rdoUnit and rdoSlab are wired by Click to handlers of
            // their own.
            this.rdoBaseLine.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.rdoSubLine.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.rdoOutline.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.rdoUnit.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.rdoJoint.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.rdoHokyo.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.rdoBlockParts.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.rdoSlab.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.rdoText.MouseEnter += new EventHandler(this.Control_MouseEnter);
            // The eleven chk fields each pair with an mnuShow menu item. Both members of each pair
            // are later subscribed to LayerStatus_Changed.
            this.chkBaseLine.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.chkSubLine.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.chkOutline.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.chkUnit.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.chkJoint.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.chkHokyo.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.chkBlockParts.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.chkSlab.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.chkText.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.chkImage.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.chkCode.MouseEnter += new EventHandler(this.Control_MouseEnter);
            // lnkCheckOn and lnkCheckOff close the hover list. Below, they also reuse the show-all
            // and hide-all menu handlers.
            this.lnkCheckOn.MouseEnter += new EventHandler(this.Control_MouseEnter);
            this.lnkCheckOff.MouseEnter += new EventHandler(this.Control_MouseEnter);

            // マウス離脱
            this.tbtNew.MouseLeave += new EventHandler(this.Control_MouseLeave);
            // This block mirrors the MouseEnter block: the same 76 controls in the same order.
            // Keep the two lists in step. A control added to only one of them would receive
            // Control_MouseEnter without a matching Control_MouseLeave, or the reverse.
            this.tbtOpen.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tbtSave.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tbtOverWrite.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tbtInfo.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tbtGenerateBaseLines.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tdbSelectArea.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnAreaMove.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnAreaCopy.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnAreaDelete.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tdbSelectMulti.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnMultiMove.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnMultiCopy.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnMultiDelete.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tdbSelectAll.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnAllMove.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnAllCopy.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnAllDelete.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tdbLock.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnSetLock.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnReleaseLock.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tbtStretch.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tdbAssign.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnAssignUnit.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnAssignJoint.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnAssignBlockParts.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnAssignSlab.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tdbSum.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnSumAll.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnSumUnit.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnSumUnitParts.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnSumJoint.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnSumHokyo.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnSumBlockParts.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnSumSlab.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tdbDrawing.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnConstructionDrawing.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnProductsDrawing.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tdbMeasure.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnDistanceFromPtoP.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnDistanceFromLtoL.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnAngle.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnArea.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tdbZoom.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnAreaZoom.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tmnDisplayAll.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tbtUndo.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.tbtRedo.MouseLeave += new EventHandler(this.Control_MouseLeave);
            // tcbSnap receives the same leave handler as the plain buttons, so Control_MouseLeave
            // gets both ToolStrip items and Control instances as sender.
            this.tcbSnap.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.btnAdd.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.btnEdit.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.btnMove.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.btnCopy.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.btnDelete.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.rdoBaseLine.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.rdoSubLine.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.rdoOutline.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.rdoUnit.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.rdoJoint.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.rdoHokyo.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.rdoBlockParts.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.rdoSlab.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.rdoText.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.chkBaseLine.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.chkSubLine.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.chkOutline.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.chkUnit.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.chkJoint.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.chkHokyo.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.chkBlockParts.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.chkSlab.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.chkText.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.chkImage.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.chkCode.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.lnkCheckOn.MouseLeave += new EventHandler(this.Control_MouseLeave);
            this.lnkCheckOff.MouseLeave += new EventHandler(this.Control_MouseLeave);

            // This subscribes through base rather than this, which names the same Form.MouseWheel
            // event. The method group converts implicitly to MouseEventHandler, which has the same
            // effect as the explicit new EventHandler(...) style used elsewhere here.
            base.MouseWheel += this.frmDesigner_MouseWheel;

            // タブ描画＆選択変更
            this.tab.DrawItem += new DrawItemEventHandler(this.tab_DrawItem);
            // DrawItem, subscribed just above, is raised by a TabControl only when its DrawMode is
            // OwnerDrawFixed; in Normal mode tab_DrawItem never runs. SelectedIndexChanged fires
            // after the selection moves, including when SelectedIndex is assigned in code.
            this.tab.SelectedIndexChanged += new EventHandler(this.tab_SelectedIndexChanged);

            // スナップ選択変更
            this.tcbSnap.SelectedIndexChanged += new EventHandler(this.tcbSnap_SelectedIndexChanged);

            // ラジオ切替
            this.rdoBaseLine.CheckedChanged += new EventHandler(this.Mode_Changed);
            // CheckedChanged fires both on the radio button that becomes checked and on the one
            // that becomes unchecked. So when the user moves between two of these six buttons in
            // the same container, Mode_Changed runs twice per switch, once with each button as
            // sender. One of those calls sees a sender whose Checked is false.
            this.rdoSubLine.CheckedChanged += new EventHandler(this.Mode_Changed);
            this.rdoJoint.CheckedChanged += new EventHandler(this.Mode_Changed);
            this.rdoHokyo.CheckedChanged += new EventHandler(this.Mode_Changed);
            this.rdoBlockParts.CheckedChanged += new EventHandler(this.Mode_Changed);
            this.rdoText.CheckedChanged += new EventHandler(this.Mode_Changed);
            // These three radio buttons use Click instead of CheckedChanged. Click is raised when
            // the button is clicked, even if it is already checked, but not when Checked is
            // assigned in code. Moving from one of these three to one of the six above still runs
            // Mode_Changed for the newly checked button.
            this.rdoOutline.Click += this.rdoOutline_Click;
            this.rdoUnit.Click += this.rdoUnit_Click;
            this.rdoSlab.Click += this.rdoSlab_Click;

            // コンテキスト
            this.ctmPolygon.Click += new EventHandler(this.ctmPolygon_Click);
            // The eight ctm entries each get a handler of their own. None of them has a toolbar or
            // main-menu twin in this method.
            this.ctmLine.Click += new EventHandler(this.ctmLine_Click);
            this.ctmIntegrated.Click += new EventHandler(this.ctmIntegrated_Click);
            this.ctmBeam.Click += new EventHandler(this.ctmBeam_Click);
            this.ctmBase.Click += new EventHandler(this.ctmBase_Click);
            this.ctmSlabArea.Click += new EventHandler(this.ctmSlabArea_Click);
            this.ctmHSlabArea.Click += new EventHandler(this.ctmHSlabArea_Click);
            this.ctmVSlabArea.Click += new EventHandler(this.ctmVSlabArea_Click);

            // 実行メニュー
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            this.btnMove.Click += new EventHandler(this.btnMove_Click);
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // From here on, many commands can be reached twice: once as a tbt or tmn toolbar item
            // and once as an mnu menu item. Both are subscribed to the same mnu handler, so any
            // change to that handler applies to both entry points at once. Only the sender
            // distinguishes them.
            this.tbtNew.Click += new EventHandler(this.mnuNew_Click);
            this.mnuNew.Click += new EventHandler(this.mnuNew_Click);
            this.tbtOpen.Click += new EventHandler(this.mnuOpen_Click);
            this.mnuOpen.Click += new EventHandler(this.mnuOpen_Click);
            // The three recent-file entries share mnuRecentFile_Click. Which file to open can only
            // be recovered from the sender, because the EventHandler signature carries nothing
            // else.
            this.mnuRecentFile0.Click += new EventHandler(this.mnuRecentFile_Click);
            this.mnuRecentFile1.Click += new EventHandler(this.mnuRecentFile_Click);
            this.mnuRecentFile2.Click += new EventHandler(this.mnuRecentFile_Click);
            // mnuImportCsv has no toolbar twin in this method. The same holds for the image,
            // license key, config, parameter, customer, contractor, footing and table entries
            // below, so each of those handlers is wired to a single menu item.
            this.mnuImportCsv.Click += new EventHandler(this.mnuImportCsv_Click);
            this.tbtSave.Click += new EventHandler(this.mnuSave_Click);
            this.mnuSave.Click += new EventHandler(this.mnuSave_Click);
            this.tbtOverWrite.Click += new EventHandler(this.mnuOverWrite_Click);
            this.mnuOverWrite.Click += new EventHandler(this.mnuOverWrite_Click);
            this.tbtInfo.Click += new EventHandler(this.mnuInfo_Click);
            this.mnuInfo.Click += new EventHandler(this.mnuInfo_Click);
            this.tbtGenerateBaseLines.Click += new EventHandler(this.mnuGenerateBaseLines_Click);
            this.mnuGenerateBaseLines.Click += new EventHandler(this.mnuGenerateBaseLines_Click);
            this.mnuImageInsert.Click += new EventHandler(this.mnuImageInsert_Click);
            this.mnuImageAdjust.Click += new EventHandler(this.mnuImageAdjust_Click);
            this.mnuImageDelete.Click += new EventHandler(this.mnuImageDelete_Click);
            this.mnuLicenseKey.Click += new EventHandler(this.mnuLicenseKey_Click);
            this.mnuConfig.Click += new EventHandler(this.mnuConfig_Click);
            this.mnuParameter.Click += new EventHandler(this.mnuParameter_Click);
            this.mnuCustomer.Click += new EventHandler(this.mnuCustomer_Click);
            this.mnuContractor.Click += new EventHandler(this.mnuContractor_Click);
            this.mnuFootingFolder.Click += new EventHandler(this.mnuFootingFolder_Click);
            this.mnuFootingData.Click += new EventHandler(this.mnuFootingData_Click);
            this.mnuJointTable.Click += new EventHandler(this.mnuJointTable_Click);
            this.mnuSlabTable.Click += new EventHandler(this.mnuSlabTable_Click);
            this.mnuBlockPartsTable.Click += new EventHandler(this.mnuBlockPartsTable_Click);
            this.mnuBarPartsTable.Click += new EventHandler(this.mnuBarPartsTable_Click);
            this.mnuPartsInfo.Click += new EventHandler(this.mnuPartsInfo_Click);
            this.mnuUnitInfo.Click += new EventHandler(this.mnuUnitInfo_Click);
            this.mnuCutLength.Click += new EventHandler(this.mnuCutLength_Click);
            // lnkCheckOn and lnkCheckOff reuse the show-all and hide-all handlers. A LinkLabel's
            // Click passes the label as sender with plain EventArgs, which fits the EventHandler
            // signature those handlers already use.
            this.mnuShowAll.Click += new EventHandler(this.mnuShowAll_Click);
            this.lnkCheckOn.Click += new EventHandler(this.mnuShowAll_Click);
            this.mnuHideAll.Click += new EventHandler(this.mnuHideAll_Click);
            this.lnkCheckOff.Click += new EventHandler(this.mnuHideAll_Click);
            // Each of the eleven layers is wired twice to LayerStatus_Changed: once through the
            // menu item's Click and once through the check box's CheckedChanged. CheckedChanged is
            // raised whenever Checked actually changes, including from code. So if a handler sets
            // these check boxes, LayerStatus_Changed runs again for every box whose value flips.
            // Assigning a box the value it already has raises nothing.
            this.mnuShowBaseLine.Click += new EventHandler(this.LayerStatus_Changed);
            this.chkBaseLine.CheckedChanged += new EventHandler(this.LayerStatus_Changed);
            this.mnuShowSubLine.Click += new EventHandler(this.LayerStatus_Changed);
            this.chkSubLine.CheckedChanged += new EventHandler(this.LayerStatus_Changed);
            this.mnuShowOutline.Click += new EventHandler(this.LayerStatus_Changed);
            this.chkOutline.CheckedChanged += new EventHandler(this.LayerStatus_Changed);
            this.mnuShowUnit.Click += new EventHandler(this.LayerStatus_Changed);
            this.chkUnit.CheckedChanged += new EventHandler(this.LayerStatus_Changed);
            this.mnuShowJoint.Click += new EventHandler(this.LayerStatus_Changed);
            this.chkJoint.CheckedChanged += new EventHandler(this.LayerStatus_Changed);
            this.mnuShowHokyo.Click += new EventHandler(this.LayerStatus_Changed);
            this.chkHokyo.CheckedChanged += new EventHandler(this.LayerStatus_Changed);
            this.mnuShowBlockParts.Click += new EventHandler(this.LayerStatus_Changed);
            this.chkBlockParts.CheckedChanged += new EventHandler(this.LayerStatus_Changed);
            this.mnuShowSlab.Click += new EventHandler(this.LayerStatus_Changed);
            this.chkSlab.CheckedChanged += new EventHandler(this.LayerStatus_Changed);
            this.mnuShowText.Click += new EventHandler(this.LayerStatus_Changed);
            this.chkText.CheckedChanged += new EventHandler(this.LayerStatus_Changed);
            this.mnuShowImage.Click += new EventHandler(this.LayerStatus_Changed);
            this.chkImage.CheckedChanged += new EventHandler(this.LayerStatus_Changed);
            this.mnuShowCode.Click += new EventHandler(this.LayerStatus_Changed);
            this.chkCode.CheckedChanged += new EventHandler(this.LayerStatus_Changed);
            // The area, multi and all variants of move, copy and delete each pair an mnu item with
            // a tmn item. That gives nine shared handlers, each reachable from two places.
            this.mnuAreaMove.Click += new EventHandler(this.mnuAreaMove_Click);
            this.tmnAreaMove.Click += new EventHandler(this.mnuAreaMove_Click);
            this.mnuAreaCopy.Click += new EventHandler(this.mnuAreaCopy_Click);
            this.tmnAreaCopy.Click += new EventHandler(this.mnuAreaCopy_Click);
            this.mnuAreaDelete.Click += new EventHandler(this.mnuAreaDelete_Click);
            this.tmnAreaDelete.Click += new EventHandler(this.mnuAreaDelete_Click);
            this.mnuMultiMove.Click += new EventHandler(this.mnuMultiMove_Click);
            this.tmnMultiMove.Click += new EventHandler(this.mnuMultiMove_Click);
            this.mnuMultiCopy.Click += new EventHandler(this.mnuMultiCopy_Click);
            this.tmnMultiCopy.Click += new EventHandler(this.mnuMultiCopy_Click);
            this.mnuMultiDelete.Click += new EventHandler(this.mnuMultiDelete_Click);
            this.tmnMultiDelete.Click += new EventHandler(this.mnuMultiDelete_Click);
            this.mnuAllMove.Click += new EventHandler(this.mnuAllMove_Click);
            this.tmnAllMove.Click += new EventHandler(this.mnuAllMove_Click);
            this.mnuAllCopy.Click += new EventHandler(this.mnuAllCopy_Click);
            this.tmnAllCopy.Click += new EventHandler(this.mnuAllCopy_Click);
            this.mnuAllDelete.Click += new EventHandler(this.mnuAllDelete_Click);
            this.tmnAllDelete.Click += new EventHandler(this.mnuAllDelete_Click);
            // The per-kind delete entries for unit, joint, hokyo, block parts and slab are
            // menu-only, with one handler each.
            this.mnuDeleteUnit.Click += new EventHandler(this.mnuDeleteUnit_Click);
            this.mnuDeleteJoint.Click += new EventHandler(this.mnuDeleteJoint_Click);
            this.mnuDeleteHokyo.Click += new EventHandler(this.mnuDeleteHokyo_Click);
            this.mnuDeleteBlockParts.Click += new EventHandler(this.mnuDeleteBlockParts_Click);
            this.mnuDeleteSlab.Click += new EventHandler(this.mnuDeleteSlab_Click);
            // Set lock and release lock follow the shared-handler pattern, and stretch does the
            // same with mnuStretch and tbtStretch.
            this.mnuSetLock.Click += new EventHandler(this.mnuSetLock_Click);
            this.tmnSetLock.Click += new EventHandler(this.mnuSetLock_Click);
            this.mnuReleaseLock.Click += new EventHandler(this.mnuReleaseLock_Click);
            this.tmnReleaseLock.Click += new EventHandler(this.mnuReleaseLock_Click);
            this.mnuStretch.Click += new EventHandler(this.mnuStretch_Click);
            this.tbtStretch.Click += new EventHandler(this.mnuStretch_Click);
            // mnuUndo and tbtUndo share mnuUndo_Click, and mnuRedo and tbtRedo share
            // mnuRedo_Click. The m_Urm stack events are wired separately further down.
            this.mnuUndo.Click += new EventHandler(this.mnuUndo_Click);
            this.tbtUndo.Click += new EventHandler(this.mnuUndo_Click);
            this.mnuRedo.Click += new EventHandler(this.mnuRedo_Click);
            this.tbtRedo.Click += new EventHandler(this.mnuRedo_Click);
            // The four assign commands for unit, joint, block parts and slab are each reachable
            // from the menu and from a tmn toolbar item.
            this.mnuAssignUnit.Click += new EventHandler(this.mnuAssignUnit_Click);
            this.tmnAssignUnit.Click += new EventHandler(this.mnuAssignUnit_Click);
            this.mnuAssignJoint.Click += new EventHandler(this.mnuAssignJoint_Click);
            this.tmnAssignJoint.Click += new EventHandler(this.mnuAssignJoint_Click);
            this.mnuAssignBlockParts.Click += new EventHandler(this.mnuAssignBlockParts_Click);
            this.tmnAssignBlockParts.Click += new EventHandler(this.mnuAssignBlockParts_Click);
            this.mnuAssignSlab.Click += new EventHandler(this.mnuAssignSlab_Click);
            this.tmnAssignSlab.Click += new EventHandler(this.mnuAssignSlab_Click);
            // The seven sum commands follow the same pairing. The sum-all item goes to its own
            // handler rather than calling the six per-kind handlers through this wiring.
            this.mnuSumAll.Click += new EventHandler(this.mnuSumAll_Click);
            this.tmnSumAll.Click += new EventHandler(this.mnuSumAll_Click);
            this.mnuSumUnit.Click += new EventHandler(this.mnuSumUnit_Click);
            this.tmnSumUnit.Click += new EventHandler(this.mnuSumUnit_Click);
            this.mnuSumUnitParts.Click += new EventHandler(this.mnuSumUnitParts_Click);
            this.tmnSumUnitParts.Click += new EventHandler(this.mnuSumUnitParts_Click);
            this.mnuSumJoint.Click += new EventHandler(this.mnuSumJoint_Click);
            this.tmnSumJoint.Click += new EventHandler(this.mnuSumJoint_Click);
            this.mnuSumHokyo.Click += new EventHandler(this.mnuSumHokyo_Click);
            this.tmnSumHokyo.Click += new EventHandler(this.mnuSumHokyo_Click);
            this.mnuSumBlockParts.Click += new EventHandler(this.mnuSumBlockParts_Click);
            this.tmnSumBlockParts.Click += new EventHandler(this.mnuSumBlockParts_Click);
            this.mnuSumSlab.Click += new EventHandler(this.mnuSumSlab_Click);
            this.tmnSumSlab.Click += new EventHandler(this.mnuSumSlab_Click);
            // The construction and products drawing commands pair mnu and tmn items. The 3D
            // command that follows pairs mnu3D with tbt3D.
            this.mnuConstructionDrawing.Click += new EventHandler(this.mnuConstructionDrawing_Click);
            this.tmnConstructionDrawing.Click += new EventHandler(this.mnuConstructionDrawing_Click);
            this.mnuProductsDrawing.Click += new EventHandler(this.mnuProductsDrawing_Click);
            this.tmnProductsDrawing.Click += new EventHandler(this.mnuProductsDrawing_Click);
            this.mnu3D.Click += new EventHandler(this.mnu3D_Click);
            this.tbt3D.Click += new EventHandler(this.mnu3D_Click);
            // The four measuring commands pair mnu and tmn items. Their click handlers are
            // separate from dp_FinishMeasuring, which is subscribed to dp below.
            this.mnuDistanceFromPtoP.Click += new EventHandler(this.mnuDistanceFromPtoP_Click);
            this.tmnDistanceFromPtoP.Click += new EventHandler(this.mnuDistanceFromPtoP_Click);
            this.mnuDistanceFromLtoL.Click += new EventHandler(this.mnuDistanceFromLtoL_Click);
            this.tmnDistanceFromLtoL.Click += new EventHandler(this.mnuDistanceFromLtoL_Click);
            this.mnuAngle.Click += new EventHandler(this.mnuAngle_Click);
            this.tmnAngle.Click += new EventHandler(this.mnuAngle_Click);
            this.mnuArea.Click += new EventHandler(this.mnuArea_Click);
            this.tmnArea.Click += new EventHandler(this.mnuArea_Click);
            // The area zoom and display-all commands pair mnu and tmn items like the commands
            // above.
            this.mnuAreaZoom.Click += new EventHandler(this.mnuAreaZoom_Click);
            this.tmnAreaZoom.Click += new EventHandler(this.mnuAreaZoom_Click);
            this.mnuDisplayAll.Click += new EventHandler(this.mnuDisplayAll_Click);
            this.tmnDisplayAll.Click += new EventHandler(this.mnuDisplayAll_Click);
            // Manual, tutorial video, inquiry, version and quit are menu-only entries, each with
            // one handler.
            this.mnuManual.Click += new EventHandler(this.mnuManual_Click);
            this.mnuTutorialVideo.Click += new EventHandler(this.mnuTutorialVideo_Click);
            this.mnuInquiry.Click += new EventHandler(this.mnuInquiry_Click);
            this.mnuVersion.Click += new EventHandler(this.mnuVersion_Click);
            this.mnuQuit.Click += new EventHandler(this.mnuQuit_Click);
            this.tm.Tick += new EventHandler(this.tm_Tick);

            // URM
            m_Urm.UndoStackChanged += this.Urm_UndoStackChanged;
            // Undo and redo stack changes arrive through two separate events with separate
            // handlers, so each handler learns about one stack only. Both lines dereference m_Urm,
            // so it must be assigned before AddHandler runs. A null field throws
            // NullReferenceException here, and none of the dp subscriptions below would then be
            // made.
            m_Urm.RedoStackChanged += this.Urm_RedoStackChanged;

            // dp
            this.dp.Resize += new EventHandler(this.dp_Resize);
            // dp_Resize and dp_MouseMove use the standard EventHandler and MouseEventHandler
            // delegates. The dp notifications further down use delegate types nested in
            // SYRALIO.DrawingPanel instead.
            this.dp.MouseMove += new MouseEventHandler(this.dp_MouseMove);
            // For one press and release, WinForms raises MouseClick before MouseUp. So
            // dp_MouseClick runs before dp_MouseUp even though MouseUp is subscribed first,
            // because the order of subscription across different events has no effect on which one
            // fires first.
            this.dp.MouseUp += new MouseEventHandler(this.dp_MouseUp);
            this.dp.MouseClick += new MouseEventHandler(this.dp_MouseClick);
            // Each Selected event uses the ObjectSelectedEventHandler delegate, so the handler
            // signatures are fixed by SYRALIO.DrawingPanel.
            this.dp.BaseLineSelected += new SYRALIO.DrawingPanel.ObjectSelectedEventHandler(this.dp_BaseLineSelected);
            // Point, line, rectangle and polygon each have a Drawn event using
            // ObjectDrawnEventHandler alongside a Selected event. Strings get only Selected and
            // BeforeAdd, and base lines get only Selected.
            this.dp.PointDrawn += new SYRALIO.DrawingPanel.ObjectDrawnEventHandler(this.dp_PointDrawn);
            this.dp.PointSelected += new SYRALIO.DrawingPanel.ObjectSelectedEventHandler(this.dp_PointSelected);
            this.dp.LineDrawn += new SYRALIO.DrawingPanel.ObjectDrawnEventHandler(this.dp_LineDrawn);
            this.dp.LineSelected += new SYRALIO.DrawingPanel.ObjectSelectedEventHandler(this.dp_LineSelected);
            this.dp.RectangleDrawn += new SYRALIO.DrawingPanel.ObjectDrawnEventHandler(this.dp_RectangleDrawn);
            this.dp.RectangleSelected += new SYRALIO.DrawingPanel.ObjectSelectedEventHandler(this.dp_RectangleSelected);
            this.dp.PolygonDrawn += new SYRALIO.DrawingPanel.ObjectDrawnEventHandler(this.dp_PolygonDrawn);
            this.dp.PolygonSelected += new SYRALIO.DrawingPanel.ObjectSelectedEventHandler(this.dp_PolygonSelected);
            this.dp.StringSelected += new SYRALIO.DrawingPanel.ObjectSelectedEventHandler(this.dp_StringSelected);
            // ObjectSelected is subscribed in addition to the per-kind Selected events. If dp
            // raises both for one selection, dp_ObjectSelected and the per-kind handler each run,
            // in the order dp raises them.
            this.dp.ObjectSelected += new SYRALIO.DrawingPanel.ObjectSelectedEventHandler(this.dp_ObjectSelected);
            // FinishMeasuring has its own delegate type, so dp_FinishMeasuring's parameter list
            // differs from the selection and drawing handlers.
            this.dp.FinishMeasuring += new SYRALIO.DrawingPanel.FinishMeasuringEventHandler(this.dp_FinishMeasuring);
            // Five BeforeAdd events, one each for points, lines, rectangles, polygons and strings,
            // share the ObjectBeforeAddEventHandler delegate. Each still gets its own handler, so
            // every object kind is handled separately before it is added.
            this.dp.PointsBeforeAdd += new SYRALIO.DrawingPanel.ObjectBeforeAddEventHandler(this.dp_PointsBeforeAdd);
            this.dp.LinesBeforeAdd += new SYRALIO.DrawingPanel.ObjectBeforeAddEventHandler(this.dp_LinesBeforeAdd);
            this.dp.RectanglesBeforeAdd += new SYRALIO.DrawingPanel.ObjectBeforeAddEventHandler(this.dp_RectanglesBeforeAdd);
            this.dp.PolygonsBeforeAdd += new SYRALIO.DrawingPanel.ObjectBeforeAddEventHandler(this.dp_PolygonsBeforeAdd);
            this.dp.StringsBeforeAdd += new SYRALIO.DrawingPanel.ObjectBeforeAddEventHandler(this.dp_StringsBeforeAdd);
        }
    }
}
