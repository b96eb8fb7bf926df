namespace SYRALIO
{
    using OpenTK.Graphics.OpenGL;
    using OpenTK.Mathematics;
    using System.Drawing;

    /// <summary>
    /// GL の頂点バッファ1つ分の情報。NofVertices は頂点配列の float 数で、描画側が1頂点の
    /// float 数（位置のみ 3、位置＋法線 6）で割って頂点数にする。
    /// </summary>
    public partial class BufferGLX
    {
        /// <param name="number">GL のバッファ名（GenBuffer の値）</param>
        public BufferGLX(string name, int number, PrimitiveType primitiveType, float[] vbo, Color color)
        {
            Name = name;
            Number = number;
            PrimitiveType = primitiveType;
            NofVertices = vbo.Length;
            Color = color;
        }

        public string Name { get; }
        /// <summary>GL のバッファ名</summary>
        public int Number { get; }
        public PrimitiveType PrimitiveType { get; }
        /// <summary>頂点配列の float 数</summary>
        public int NofVertices { get; }
        public Color Color { get; }
        public Color4 Color4 { get { return new Color4(Color.R, Color.G, Color.B, Color.A); } }
        /// <summary>代表点</summary>
        public Point3D DistPoint { get; set; } = Point3D.Empty;

        /// <summary>選択用の番号（0 は選択対象外）</summary>
        public int PickId { get; set; }
        /// <summary>
        /// 選択用の描画色。PickId の下位から 8 ビットずつを R, G, B に入れる（ReadPixels で読んだ
        /// R | G &lt;&lt; 8 | B &lt;&lt; 16 が PickId に戻る）。例：PickId 258 は (2, 1, 0)。
        /// </summary>
        public Color4 PickColor
        {
            get { return new Color4((byte)(PickId & 0xFF), (byte)((PickId >> 8) & 0xFF), (byte)((PickId >> 16) & 0xFF), 255); }
        }

        /// <summary>文字のテクスチャ名（0 はテクスチャなし）</summary>
        public int TextureId { get; set; }
        /// <summary>テクスチャ座標の GL バッファ名</summary>
        public int TexCoordNumber { get; set; }
        /// <summary>テクスチャ座標 (u, v)</summary>
        public float[] TexCoords { get; set; }
        /// <summary>テクスチャを貼るバッファか</summary>
        public bool IsTextured { get { return TextureId != 0; } }
    }
}
