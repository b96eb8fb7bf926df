namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class frmPrint
    {
        public frmPrint(Rbf rbf, DrawingPanel dp, string fileName, bool flag, bool showImage) { }
        private DrawingPanel m_Dp;
        private float m_DpRate;
        private string m_FrameFileName;
        private float m_InitialDpRatio;
        private SizeF m_InitialDpSize;
        private PointF m_InitialOrigin;
        private Point m_InitialOriginPx;
        private Size m_InitialSizePx;
        private List<PointObject> m_JointList;
        private float[] m_Margin;
        private List<PointObject> m_OtherList;
        private string m_Paper;
        private string m_PlanFileName;
        private bool m_ShowImage;
        private List<RectangleObject> m_SlabList;
        private List<UnitObject> m_UnitList;
        private System.Windows.Forms.ToolStripMenuItem ctmAddDimension;
        private System.Windows.Forms.ToolStripMenuItem ctmAddPanel;
        private System.Windows.Forms.ToolStripMenuItem ctmAddText;
        private System.Windows.Forms.ToolStripMenuItem ctmAlign;
        private System.Windows.Forms.ToolStripMenuItem ctmAlignLeft;
        private System.Windows.Forms.ToolStripMenuItem ctmAlignTop;
        private System.Windows.Forms.ToolStripMenuItem ctmDeleteDimension;
        private System.Windows.Forms.ToolStripMenuItem ctmDeleteText;
        private System.Windows.Forms.ToolStripMenuItem ctmDimension;
        private System.Windows.Forms.ToolStripMenuItem ctmDivide1;
        private System.Windows.Forms.ToolStripMenuItem ctmDivide2;
        private System.Windows.Forms.ToolStripMenuItem ctmDivide3;
        private System.Windows.Forms.ToolStripMenuItem ctmDivide4;
        private System.Windows.Forms.ToolStripMenuItem ctmDivideTable;
        private System.Windows.Forms.ToolStripMenuItem ctmEditDimension;
        private System.Windows.Forms.ToolStripMenuItem ctmEditText;
        private System.Windows.Forms.ToolStripMenuItem ctmMoveText;
        private System.Windows.Forms.ToolStripMenuItem ctmScale;
        private System.Windows.Forms.ToolStripMenuItem ctmSelectAll;
        private System.Windows.Forms.ToolStripMenuItem ctmText;
        private System.Windows.Forms.ToolStripMenuItem mnuClose;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuManual;
        private System.Windows.Forms.ToolStripMenuItem mnuOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuOverWrite;
        private System.Windows.Forms.ToolStripMenuItem mnuPrint;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripMenuItem mnuVersion;
        private System.Windows.Forms.ContextMenuStrip ctmPage;
        private System.Windows.Forms.MenuStrip mnu;
        private System.Windows.Forms.ToolStripSeparator mnuSep0;
        private System.Windows.Forms.OpenFileDialog ofd;
        private System.Windows.Forms.SaveFileDialog sfd;
        private System.Windows.Forms.ToolStripStatusLabel sl;
        private System.Windows.Forms.StatusStrip sts;
        private System.Windows.Forms.ToolStripComboBox tcbScale;
        private void ctmPanel_Opening(object sender, System.ComponentModel.CancelEventArgs e) { throw new NotImplementedException(); }
        private void tab_DrawItem(object sender, DrawItemEventArgs e) { throw new NotImplementedException(); }
        private void Control_MouseEnter(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void Control_MouseLeave(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmAddDimension_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmAddPanel_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmAddText_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmAlignLeft_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmAlignTop_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmDeleteDimension_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmDeleteText_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmEditDimension_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmEditText_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmMoveText_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmScale_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmSelectAll_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void dp_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void dp_Resize(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void frmPrint_Load(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void frmPrint_Resize(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void frmPrint_Shown(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuClose_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuDivideTable_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuManual_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuOpen_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuOverWrite_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuPrint_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuSave_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void mnuVersion_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void tab_SelectedIndexChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void tcbScale_SelectedIndexChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void tp_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void dp_MouseDown(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void dp_MouseMove(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void dp_MouseUp(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void tp_MouseDown(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void tp_MouseMove(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void tp_MouseUp(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void tp_MouseWheel(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void tp_Paint(object sender, PaintEventArgs e) { throw new NotImplementedException(); }
        private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) { throw new NotImplementedException(); }
    }
}
