namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class frmLayoutUnit : Form
    {
        public frmLayoutUnit(Rbf rbf) { }
        public string BaseHAssign { get; set; }
        public float BaseHClearance { get; set; }
        public float BaseHMax { get; set; }
        public float BaseHMin { get; set; }
        public string BaseVAssign { get; set; }
        public float BaseVClearance { get; set; }
        public float BaseVMax { get; set; }
        public float BaseVMin { get; set; }
        public string BeamHAssign { get; set; }
        public float BeamHClearance { get; set; }
        public string BeamHDirection { get; set; }
        public float BeamHMax { get; set; }
        public float BeamHMin { get; set; }
        public string BeamVAssign { get; set; }
        public float BeamVClearance { get; set; }
        public string BeamVDirection { get; set; }
        public float BeamVMax { get; set; }
        public float BeamVMin { get; set; }
        public bool Cancel { get; set; }
        public string IntegratedHAssign { get; set; }
        public float IntegratedHClearance { get; set; }
        public float IntegratedHMax { get; set; }
        public float IntegratedHMin { get; set; }
        public string IntegratedVAssign { get; set; }
        public float IntegratedVClearance { get; set; }
        public float IntegratedVMax { get; set; }
        public float IntegratedVMin { get; set; }
        public bool LayoutBaseHorizontal { get; set; }
        public bool LayoutBaseVertical { get; set; }
        public bool LayoutBeamHorizontal { get; set; }
        public bool LayoutBeamVertical { get; set; }
        public bool LayoutIntegratedHorizontal { get; set; }
        public bool LayoutIntegratedVertical { get; set; }
    }
}
