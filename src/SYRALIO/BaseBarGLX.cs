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

    public partial class BaseBarGLX
    {
        public BaseBarGLX(RebarShapeEnum shape, string diameter, Point3D position) { }
        public float A { get; set; }
        public float C { get; set; }
        public float D { get; set; }
        public float Z { get; set; }
        public List<float> GetVertices(List<float> ends, bool isVbo, float value) { throw new NotImplementedException(); }
    }
}
