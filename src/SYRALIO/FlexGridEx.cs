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

    public partial class FlexGridEx : Control, ISupportInitialize
    {
        public FlexGridEx() { }
        public event EventHandler BeforeEdit;
        public string ColumnInfo { get; set; }
        public string StyleInfo { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
