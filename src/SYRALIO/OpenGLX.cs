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

    public static class OpenGLX
    {
        public static Vector3 GetNormal(Point3D[] points) { throw new NotImplementedException(); }
    }
}
