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

    public partial class Dimensions : ArrayList
    {
        public SizeF EndSize { get; set; }
        public Font Font { get; set; }
        public SizeF StartSize { get; set; }
    }
}
