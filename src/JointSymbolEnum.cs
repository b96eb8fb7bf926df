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

    public enum JointSymbolEnum
    {
        // frmSelectJoint builds the name from the shape letter and the picture index (imlZ/imlU, four each).
        Z1,
        Z2,
        Z3,
        Z4,
        U1,
        U2,
        U3,
        U4,
    }
}
