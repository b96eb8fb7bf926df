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

    public partial class Joint : IDisposable
    {
        public Joint(Rbf rbf, DrawingPanel dp) { }
        public bool LowerMainBar { get; set; }
        public float MaxDistanceUsingSJ { get; set; }
        public bool MidBar { get; set; }
        public bool TransmitBar { get; set; }
        public bool UpperMainBar { get; set; }
        public void Assign(frmWaiting waiting) { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
    }
}
