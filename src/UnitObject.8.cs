namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class UnitObject
    {
        private PointF[] GetDiagonalPosition() { throw new NotImplementedException(); }
        private List<LineObject> GetDividedBarLines() { throw new NotImplementedException(); }
        private SizeF GetSize() { throw new NotImplementedException(); }
        private List<LineObject> GetStirrups() { throw new NotImplementedException(); }
    }
}
