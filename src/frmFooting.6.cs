namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class frmFooting
    {
        private enum SelectedCommandEnum { Add }
        private enum SelectedModeEnum { BaseBar, BaseBarPolyline, LowerMainBar, MidBar, Outline, OutlinePolygon, Parts, PartsPolyline, Stirrup, StirrupPolyline, SubLine, Text, TransmitBar, UpperMainBar }
        public frmFooting(Rbf rbf) { }
        private bool m_AvoidLayerStatusChanged;
        private SelectedCommandEnum m_Command;
        private string m_ContractorFolder;
        private string m_FileName;
        private Font m_Font;
        private string m_JobFolder;
        private string m_Layer;
        private SelectedModeEnum m_Mode;
        private ModeEnum m_PrevMode;
        private float m_PrevX;
        private float m_PrevY;
        private Rbf m_Rbf;
        private DataTable m_Table;
        private string m_TemplateFolder;
        private UndoRedoManager m_Urm;
        private void EraseAngle(string layer) { throw new NotImplementedException(); }
        private void RedrawDiameter(string layer) { throw new NotImplementedException(); }
        private void RedrawLength(string layer) { throw new NotImplementedException(); }
        private void SetCommandButtonEnabled() { throw new NotImplementedException(); }
        private void SetCommandStatus() { throw new NotImplementedException(); }
        private void SetDefaultLayerButtonFont() { throw new NotImplementedException(); }
        private void SetLayerStatus() { throw new NotImplementedException(); }
        private System.Windows.Forms.ToolStripMenuItem ctmLine;
        private System.Windows.Forms.ToolStripMenuItem ctmLinear;
        private System.Windows.Forms.ToolStripMenuItem ctmLowerMainBar;
        private System.Windows.Forms.ToolStripMenuItem ctmPolygon;
        private System.Windows.Forms.ToolStripMenuItem ctmPolyline;
        private System.Windows.Forms.ToolStripMenuItem ctmUpperMainBar;
        private System.Windows.Forms.ToolStripMenuItem mnuAllCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuAllDelete;
        private System.Windows.Forms.ToolStripMenuItem mnuAllMove;
        private System.Windows.Forms.ToolStripMenuItem mnuAngle;
        private System.Windows.Forms.ToolStripMenuItem mnuAngle0;
        private System.Windows.Forms.ToolStripMenuItem mnuAngle30;
        private System.Windows.Forms.ToolStripMenuItem mnuAngle45;
        private System.Windows.Forms.ToolStripMenuItem mnuAngle60;
        private System.Windows.Forms.ToolStripMenuItem mnuAngle90;
        private System.Windows.Forms.ToolStripMenuItem mnuArea;
        private System.Windows.Forms.ToolStripMenuItem mnuAreaCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuAreaDelete;
        private System.Windows.Forms.ToolStripMenuItem mnuAreaMove;
        private System.Windows.Forms.ToolStripMenuItem mnuAreaZoom;
        private System.Windows.Forms.ToolStripMenuItem mnuAssist;
        private System.Windows.Forms.ToolStripMenuItem mnuChangeBar;
        private System.Windows.Forms.ToolStripMenuItem mnuClose;
        private System.Windows.Forms.ToolStripMenuItem mnuDisplayAll;
        private System.Windows.Forms.ToolStripMenuItem mnuDistanceFromLtoL;
        private System.Windows.Forms.ToolStripMenuItem mnuDistanceFromPtoP;
        private System.Windows.Forms.ToolStripMenuItem mnuDrawingArea;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuHideAll;
        private System.Windows.Forms.ToolStripMenuItem mnuLTrim;
        private System.Windows.Forms.ToolStripMenuItem mnuLineSlope;
        private System.Windows.Forms.ToolStripMenuItem mnuManual;
        private System.Windows.Forms.ToolStripMenuItem mnuMeasure;
        private System.Windows.Forms.ToolStripMenuItem mnuMultiCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuMultiDelete;
        private System.Windows.Forms.ToolStripMenuItem mnuMultiMove;
        private System.Windows.Forms.ToolStripMenuItem mnuNew;
        private System.Windows.Forms.ToolStripMenuItem mnuOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenContractorFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenJobFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenTemplateFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuOverWrite;
        private System.Windows.Forms.ToolStripMenuItem mnuPrint;
        private System.Windows.Forms.ToolStripMenuItem mnuRTrim;
        private System.Windows.Forms.ToolStripMenuItem mnuRedo;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveContractorFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveJobFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveTemplateFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectAll;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectArea;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectMulti;
        private System.Windows.Forms.ToolStripMenuItem mnuSetAngle;
        private System.Windows.Forms.ToolStripMenuItem mnuShowAll;
        private System.Windows.Forms.ToolStripMenuItem mnuShowBaseBar;
        private System.Windows.Forms.ToolStripMenuItem mnuShowDimension;
        private System.Windows.Forms.ToolStripMenuItem mnuShowMainBar;
        private System.Windows.Forms.ToolStripMenuItem mnuShowMidBar;
        private System.Windows.Forms.ToolStripMenuItem mnuShowOutline;
        private System.Windows.Forms.ToolStripMenuItem mnuShowParts;
        private System.Windows.Forms.ToolStripMenuItem mnuShowStirrup;
        private System.Windows.Forms.ToolStripMenuItem mnuShowSubLine;
        private System.Windows.Forms.ToolStripMenuItem mnuShowText;
        private System.Windows.Forms.ToolStripMenuItem mnuShowTransmitBar;
        private System.Windows.Forms.ToolStripMenuItem mnuStretch;
        private System.Windows.Forms.ToolStripMenuItem mnuTool;
        private System.Windows.Forms.ToolStripMenuItem mnuTrim;
        private System.Windows.Forms.ToolStripMenuItem mnuUndo;
        private System.Windows.Forms.ToolStripMenuItem mnuVersion;
        private System.Windows.Forms.ToolStripMenuItem mnuView;
        private System.Windows.Forms.ToolStripMenuItem mnuZoom;
        private System.Windows.Forms.ToolStripMenuItem tmnAllCopy;
        private System.Windows.Forms.ToolStripMenuItem tmnAllDelete;
        private System.Windows.Forms.ToolStripMenuItem tmnAllMove;
        private System.Windows.Forms.ToolStripMenuItem tmnAreaCopy;
        private System.Windows.Forms.ToolStripMenuItem tmnAreaDelete;
        private System.Windows.Forms.ToolStripMenuItem tmnAreaMove;
        private System.Windows.Forms.ToolStripMenuItem tmnLTrim;
        private System.Windows.Forms.ToolStripMenuItem tmnMultiCopy;
        private System.Windows.Forms.ToolStripMenuItem tmnMultiDelete;
        private System.Windows.Forms.ToolStripMenuItem tmnMultiMove;
        private System.Windows.Forms.ToolStripMenuItem tmnOpenContractorFolder;
        private System.Windows.Forms.ToolStripMenuItem tmnOpenJobFolder;
        private System.Windows.Forms.ToolStripMenuItem tmnOpenTemplateFolder;
        private System.Windows.Forms.ToolStripMenuItem tmnRTrim;
        private System.Windows.Forms.ToolStripMenuItem tmnSaveContractorFolder;
        private System.Windows.Forms.ToolStripMenuItem tmnSaveJobFolder;
        private System.Windows.Forms.ToolStripMenuItem tmnSaveTemplateFolder;
        private System.Windows.Forms.CheckBox chkBaseBar;
        private System.Windows.Forms.CheckBox chkDimension;
        private System.Windows.Forms.CheckBox chkMainBar;
        private System.Windows.Forms.CheckBox chkMidBar;
        private System.Windows.Forms.CheckBox chkOutline;
        private System.Windows.Forms.CheckBox chkParts;
        private System.Windows.Forms.CheckBox chkStirrup;
        private System.Windows.Forms.CheckBox chkSubLine;
        private System.Windows.Forms.CheckBox chkText;
        private System.Windows.Forms.CheckBox chkTransmitBar;
        private System.Windows.Forms.ToolStripButton tbtAssist;
        private System.Windows.Forms.ToolStripButton tbtChangeBar;
        private System.Windows.Forms.ToolStripButton tbtDrawingArea;
        private System.Windows.Forms.ToolStripButton tbtLineSlope;
        private System.Windows.Forms.ToolStripButton tbtNew;
        private System.Windows.Forms.ToolStripButton tbtOverWrite;
        private System.Windows.Forms.ToolStripButton tbtPrint;
        private System.Windows.Forms.ToolStripButton tbtRedo;
        private System.Windows.Forms.ToolStripButton tbtStretch;
        private System.Windows.Forms.ToolStripButton tbtUndo;
        private System.Windows.Forms.RadioButton rdoBaseBar;
        private System.Windows.Forms.RadioButton rdoMainBar;
        private System.Windows.Forms.RadioButton rdoMidBar;
        private System.Windows.Forms.RadioButton rdoOutline;
        private System.Windows.Forms.RadioButton rdoParts;
        private System.Windows.Forms.RadioButton rdoStirrup;
        private System.Windows.Forms.RadioButton rdoSubLine;
        private System.Windows.Forms.RadioButton rdoText;
        private System.Windows.Forms.RadioButton rdoTransmitBar;
        private System.Windows.Forms.ToolStripSeparator mnuSep0;
        private System.Windows.Forms.ToolStripSeparator mnuSep3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripDropDownButton tdbOpen;
        private System.Windows.Forms.ToolStripDropDownButton tdbSave;
        private System.Windows.Forms.ToolStripDropDownButton tdbSelectAll;
        private System.Windows.Forms.ToolStripDropDownButton tdbSelectArea;
        private System.Windows.Forms.ToolStripDropDownButton tdbSelectMulti;
        private System.Windows.Forms.ToolStripDropDownButton tdbTrim;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnMove;
        private System.Windows.Forms.ContextMenuStrip ctmLinearParts;
        private System.Windows.Forms.ContextMenuStrip ctmMainBar;
        private System.Windows.Forms.ContextMenuStrip ctmOutline;
        private System.Windows.Forms.ToolStripStatusLabel slCoordinate;
        private System.Windows.Forms.ToolStripStatusLabel slExplain;
        private System.Windows.Forms.ToolStripStatusLabel slNote;
        private SYRALIO.DrawingPanel dp;
        private SYRALIO.DrawingPanel dpLegend;
        private System.Windows.Forms.GroupBox grpCommand;
        private System.Windows.Forms.GroupBox grpLayer;
        private System.Windows.Forms.Label lblLegend;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.LinkLabel lnkCheckOff;
        private System.Windows.Forms.LinkLabel lnkCheckOn;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider err;
        private SYRALIO.FlexGridEx fg;
        private System.Windows.Forms.MenuStrip mnu;
        private System.Windows.Forms.OpenFileDialog ofd;
        private System.Drawing.Printing.PrintDocument pd;
        private System.Windows.Forms.SaveFileDialog sfd;
        private System.Windows.Forms.StatusStrip sts;
        private System.Windows.Forms.ToolTip tip;
        private System.Windows.Forms.Timer tm;
        private System.Windows.Forms.ToolStrip ts;
        private System.Windows.Forms.ToolStripLabel tslAngle;
        private System.Windows.Forms.ToolStripTextBox ttxAngle;
        private void Control_MouseEnter(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void Control_MouseLeave(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void Urm_RedoStackChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void Urm_UndoStackChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnAdd_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnCopy_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnDelete_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnEdit_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnMove_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void fg_BeforeEdit(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void fg_MouseLeave(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void frmFooting_Load(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuAllCopy_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuAllDelete_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuAllMove_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuAngle_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuAreaCopy_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuAreaDelete_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuAreaMove_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuAreaZoom_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuAssist_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuChangeBar_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuClose_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuDisplayAll_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuDistanceFromLtoL_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuDistanceFromPtoP_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuLTrim_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuLineSlope_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuManual_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuMultiCopy_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuMultiDelete_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuMultiMove_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuRTrim_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuRedo_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuSetAngle_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuStretch_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuUndo_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuVersion_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void tm_Tick(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void frmFooting_FormClosed(object sender, FormClosedEventArgs e) { throw new NotImplementedException(); }
        private void frmFooting_FormClosing(object sender, FormClosingEventArgs e) { throw new NotImplementedException(); }
        private void dp_MouseClick(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void dp_MouseMove(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void dp_MouseUp(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void fg_MouseMove(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void dp_LineDrawn(object sender, ObjectDrawnEventArgs e) { throw new NotImplementedException(); }
        private void dp_PointDrawn(object sender, ObjectDrawnEventArgs e) { throw new NotImplementedException(); }
        private void dp_BaseLineSelected(object sender, ObjectSelectedEventArgs e) { throw new NotImplementedException(); }
        private void dp_PointSelected(object sender, ObjectSelectedEventArgs e) { throw new NotImplementedException(); }
    }
}
