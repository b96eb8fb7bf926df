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

    public partial class Point3D
    {
        public Point3D(float x, float y, float z) { }
        public Point3D(float x, float y, float z, bool flag) { }
        public static Point3D Empty { get; set; }
        public static Point3D Null { get; set; }
        public string PointString { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
    }
}
