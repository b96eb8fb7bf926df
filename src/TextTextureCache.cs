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

    public static class TextTextureCache
    {
        public static void Clear() { throw new NotImplementedException(); }
        public static (int texId, int width, int height) GetOrCreate(string text, Font font) { throw new NotImplementedException(); }
    }
}
