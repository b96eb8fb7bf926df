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

    public partial class DataBase : IDisposable
    {
        public DataBase(string connection) { }
        public void Connect() { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
        public DataTable GetTable(string table, string filter, string order) { throw new NotImplementedException(); }
    }
}
