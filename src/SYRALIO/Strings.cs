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

    public partial class Strings : List<StringObject>
    {
        public Font Font { get; set; }
        public string Layer { get; set; }
        public void Add(string text, float angle, Font font) { throw new NotImplementedException(); }
        public object Clone() { throw new NotImplementedException(); }
        public void HideLayer() { throw new NotImplementedException(); }
        public void Remove(int index) { throw new NotImplementedException(); }
        public Strings SearchByTag(string tag) { throw new NotImplementedException(); }
        public Strings SearchByText(string[] layers, string text) { throw new NotImplementedException(); }
        public void SetEnabled(bool enabled) { throw new NotImplementedException(); }
        public void SetEnabled(string layer, bool enabled) { throw new NotImplementedException(); }
    }
}
