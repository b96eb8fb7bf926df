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

    public partial class BaseLineGLX
    {
        public BaseLineGLX(Point3D p1, Point3D p2, Point3D p3, Point3D p4, float offset, string text) { }
        public Point3D Center1 { get; set; }
        public Point3D Center2 { get; set; }
        public Color Color { get; set; }
        public Point3D End { get; set; }
        public float Radius { get; set; }
        public Point3D Start { get; set; }
        public string Text { get; set; }
    }
}
