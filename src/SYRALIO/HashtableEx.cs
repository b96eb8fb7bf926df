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

    public partial class HashtableEx : Hashtable
    {
        public HashtableEx() { }
        public HashtableEx Clone() { throw new NotImplementedException(); }
        public void Set(string key, object value) { throw new NotImplementedException(); }
    }
}
