namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class frmDesigner
    {
        private string Check() { throw new NotImplementedException(); }
        private void DrawBaseLine() { throw new NotImplementedException(); }
        private void DrawBaseLine(float xPitch, string[] xNames, float yPitch, string[] yNames) { throw new NotImplementedException(); }
        private void DrawPointNumber(PointObject point) { throw new NotImplementedException(); }
        private void DrawUnitCode() { throw new NotImplementedException(); }
        private void ErasePointNumber(PointObject point) { throw new NotImplementedException(); }
        private void EraseUnitCode() { throw new NotImplementedException(); }
        private void EraseUnitCode(LineObject unit) { throw new NotImplementedException(); }
        private void EraseUnitCode(PointObject point) { throw new NotImplementedException(); }
        private List<LineObject> GetCrankUnit(float minCrank) { throw new NotImplementedException(); }
        private List<LineObject> GetPeninsularUnit() { throw new NotImplementedException(); }
        private string GetPointId(PointObject point) { throw new NotImplementedException(); }
        private Points GetSamePoints(PointObject point) { throw new NotImplementedException(); }
        private string GetSlabAreaId(RectangleObject slab) { throw new NotImplementedException(); }
        private string GetUnitId(LineObject unit) { throw new NotImplementedException(); }
        private string GetUnitId(PointObject point) { throw new NotImplementedException(); }
        private void Initialize() { throw new NotImplementedException(); }
        private void LoadData(string fileName) { throw new NotImplementedException(); }
        private Size NofBaseLines() { throw new NotImplementedException(); }
        private void RedrawBaseLine(SizeF drawingArea) { throw new NotImplementedException(); }
        private void SetDefaultCommandButtonFont() { throw new NotImplementedException(); }
        private void SetLayerStatus() { throw new NotImplementedException(); }
        private string Warning() { throw new NotImplementedException(); }
        private void tab_DrawItem(object sender, DrawItemEventArgs e) { throw new NotImplementedException(); }
        private void Control_MouseEnter(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void Control_MouseLeave(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void Mode_Changed(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmBase_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmBeam_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmHSlabArea_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmIntegrated_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmLine_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmPolygon_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmSlabArea_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ctmVSlabArea_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void rdoOutline_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void rdoSlab_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void rdoUnit_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void tab_SelectedIndexChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void tcbSnap_SelectedIndexChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void frmDesigner_MouseWheel(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
    }
}
