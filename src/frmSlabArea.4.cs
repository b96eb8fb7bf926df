namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class frmSlabArea
    {
        public bool Cancel { get; set; }
        private void Control_MouseEnter(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void Control_MouseLeave(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnSlabTable_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void cboH_SelectedIndexChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void cboV_SelectedIndexChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void chkChidori_CheckedChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void frmSlabArea_Load(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void rdoHAssign_CheckedChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void rdoVAssign_CheckedChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void txt_TextChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void frmSlabArea_FormClosed(object sender, FormClosedEventArgs e) { throw new NotImplementedException(); }
    }
}
