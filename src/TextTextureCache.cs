/*
 * Turns text into OpenGL textures and keeps them in a static dictionary for reuse. GetOrCreate
 * measures the text with GDI+, draws it into a 32-bit ARGB bitmap, flips it and reorders the pixel
 * bytes, then uploads them; Clear deletes every texture and empties the dictionary. Both make GL
 * calls, so they need a current GL context, and entries stay until Clear runs.
 */
namespace RebarFactory
{
    using OpenTK.Graphics.OpenGL;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 文字列を描いた GL テクスチャの置き場。同じ文字列とフォントには同じテクスチャを返す。
    /// テクスチャは背景透明、黒文字で、1行目が画像の下端（GL の t = 0）になるように上下を反転して渡す。
    /// </summary>
    public static class TextTextureCache
    {
        private static Dictionary<string, (int texId, int width, int height)> m_Cache = new Dictionary<string, (int, int, int)>();

        /// <summary>作ったテクスチャをすべて削除</summary>
        public static void Clear()
        {
            foreach (var item in m_Cache.Values) GL.DeleteTexture(item.texId);
            m_Cache.Clear();
        }

        /// <summary>text を font で描いたテクスチャ（名前、幅と高さの画素数）を取得、なければ作る</summary>
        public static (int texId, int width, int height) GetOrCreate(string text, Font font)
        {
            // The key joins text, font name, size and style with tabs; other font properties, such
            // as its unit, are not part of it.
            string key = text + "\t" + font.Name + "\t" + font.Size + "\t" + font.Style;
            (int texId, int width, int height) item;
            if (m_Cache.TryGetValue(key, out item)) return item;

            Size size;
            using (Bitmap dummy = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(dummy))
            {
                SizeF sz = g.MeasureString(text, font);
                // Width and height are rounded up and kept at least 1, so an empty string still
                // yields a 1×1 texture.
                size = new Size(Math.Max(1, (int)Math.Ceiling(sz.Width)), Math.Max(1, (int)Math.Ceiling(sz.Height)));
            }

            using (Bitmap bmp = new Bitmap(size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Transparent);
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    g.DrawString(text, font, Brushes.Black, 0f, 0f);
                }
                bmp.RotateFlip(RotateFlipType.RotateNoneFlipY);

                // GDI+ の画素は B, G, R, A の順なので R と B を入れ替えて RGBA にする
                BitmapData data = bmp.LockBits(new Rectangle(Point.Empty, size), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                byte[] pixels = new byte[size.Width * size.Height * 4];
                for (int y = 0; y < size.Height; y++)
                    Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * size.Width * 4, size.Width * 4);
                bmp.UnlockBits(data);
                for (int i = 0; i < pixels.Length; i += 4) { byte b = pixels[i]; pixels[i] = pixels[i + 2]; pixels[i + 2] = b; }

                int texId = GL.GenTexture();
                GL.BindTexture(TextureTarget.Texture2D, texId);
                // The array is pinned so the garbage collector cannot move it while GL reads its
                // address; the finally block frees the pin even if the upload throws.
                GCHandle handle = GCHandle.Alloc(pixels, GCHandleType.Pinned);
                try
                {
                    GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba8, size.Width, size.Height, 0,
                        OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, handle.AddrOfPinnedObject());
                }
                finally { handle.Free(); }
                // Nearest filtering shows texels as they are, without blending neighbours.
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
                GL.BindTexture(TextureTarget.Texture2D, 0);

                item = (texId, size.Width, size.Height);
            }
            m_Cache[key] = item;
            return item;
        }
    }
}
