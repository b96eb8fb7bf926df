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

    public partial class BufferGLX
    {
        public BufferGLX(string name, int nofVertices, PrimitiveType primitiveType, float[] vbo, Color color) { }
        public Color Color { get; set; }
        public Color4 Color4 { get; set; }
        public Point3D DistPoint { get; set; }
        public bool IsTextured { get; set; }
        public string Name { get; set; }
        public int NofVertices { get; set; }
        public int Number { get; set; }
        public Color4 PickColor { get; set; }
        public int PickId { get; set; }
        public PrimitiveType PrimitiveType { get; set; }
        public int TexCoordNumber { get; set; }
        public float[] TexCoords { get; set; }
        public int TextureId { get; set; }
    }
}
