namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class DimensionObject : ObjectBase
    {
        public DimensionObject(PointF p1, PointF p2, string text, DimLayoutEnum layout, DimTextLocationEnum textLocation, float startSize, float endSize) { }
        public string Text { get; set; }
        public float Value { get; set; }
        public DimensionObject Clone() { throw new NotImplementedException(); }
    }
}
