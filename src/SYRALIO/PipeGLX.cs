namespace SYRALIO
{
    using System;
    using OpenTK.Graphics.OpenGL;
    using OpenTK.Mathematics;
    using RebarFactory;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class PipeGLX
    {
        public PipeGLX(Point3D start, Point3D end, float diameter, Color color, bool closeStart, bool closeEnd) { }
        public PipeGLX(Point3D start, Point3D end, float diameter, Color color, bool closeStart, bool closeEnd, int slices) { }
        public bool CloseEnd { get; set; }
        public bool CloseStart { get; set; }
        public IEnumerable<float> GetEndVbo() { throw new NotImplementedException(); }
        public IEnumerable<float> GetEndVertices() { throw new NotImplementedException(); }
        public IEnumerable<float> GetVbo() { throw new NotImplementedException(); }
        public IEnumerable<float> GetVertices() { throw new NotImplementedException(); }
    }
}
