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

    public enum RebarShapeEnum
    {
        // Rbf.GetBarShape(Lines) gives one of these letters, and frm3D parses it into this enum.
        I,
        L,
        R,
        V,
        Y,
        J,
        S,
        U,
        H,
        K,
        X,
        W,
    }
}
