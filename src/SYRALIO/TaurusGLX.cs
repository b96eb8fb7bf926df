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

    public partial class TaurusGLX
    {
        public TaurusGLX(Point3D center, float bendR, float diameter, Color color, int rx, int ry, int rz, float startAngle, float endAngle, bool closeStart, bool closeEnd, int slices, int stacks) { }
        public IEnumerable<float> GetVbo() { throw new NotImplementedException(); }
        public IEnumerable<float> GetVertices() { throw new NotImplementedException(); }
    }
}
