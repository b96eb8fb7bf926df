// Stand-in for OpenTK 4 (a renderer, not served here): GL calls draw nothing, math types compute for real.
// Gen* hand out fresh ids (1, 2, 3, ... per object kind, as a GL driver would), the framebuffer
// check reports complete, and ReadPixels leaves the caller's buffer as it is.
using System;
using System.Drawing;
using OpenTK.Mathematics;

namespace OpenTK.Graphics.OpenGL
{
    /// <summary>OpenGL entry points used by the program (stand-in: no drawing).</summary>
    public static class GL
    {
        private static int m_LastBuffer = 0;
        private static int m_LastFramebuffer = 0;
        private static int m_LastRenderbuffer = 0;
        private static int m_LastTexture = 0;
        private static int m_BoundBuffer = 0;

        /// <summary>Array buffers DrawArrays was called with since the last Clear, in order (what the frame would show).</summary>
        public static System.Collections.Generic.List<int> DrawnBuffers { get; } = new System.Collections.Generic.List<int>();

        // ---- オブジェクト名 ----

        public static int GenBuffer() { return ++m_LastBuffer; }
        public static int GenFramebuffer() { return ++m_LastFramebuffer; }
        public static int GenRenderbuffer() { return ++m_LastRenderbuffer; }
        public static int GenTexture() { return ++m_LastTexture; }

        /// <summary>Ids are never reused, so deleting releases nothing here.</summary>
        public static void DeleteBuffer(int buffer) { /* 描画なし (stand-in) */ }
        public static void DeleteFramebuffer(int framebuffer) { /* 描画なし (stand-in) */ }
        public static void DeleteRenderbuffer(int renderbuffer) { /* 描画なし (stand-in) */ }
        public static void DeleteTexture(int texture) { /* 描画なし (stand-in) */ }

        // ---- バッファ・テクスチャ・FBO ----

        public static void BindBuffer(BufferTarget target, int buffer) { m_BoundBuffer = buffer; }
        public static void BufferData(BufferTarget target, IntPtr size, float[] data, BufferUsageHint usage) { /* 描画なし (stand-in) */ }
        public static void BufferData(BufferTarget target, int size, float[] data, BufferUsageHint usage) { /* 描画なし (stand-in) */ }
        public static void BindTexture(TextureTarget target, int texture) { /* 描画なし (stand-in) */ }
        public static void TexImage2D(TextureTarget target, int level, PixelInternalFormat internalformat, int width, int height, int border, PixelFormat format, PixelType type, IntPtr pixels) { /* 描画なし (stand-in) */ }
        public static void TexParameter(TextureTarget target, TextureParameterName pname, int param) { /* 描画なし (stand-in) */ }
        public static void TexEnv(TextureEnvTarget target, TextureEnvParameter pname, float param) { /* 描画なし (stand-in) */ }
        public static void BindFramebuffer(FramebufferTarget target, int framebuffer) { /* 描画なし (stand-in) */ }
        public static void BindRenderbuffer(RenderbufferTarget target, int renderbuffer) { /* 描画なし (stand-in) */ }
        public static void RenderbufferStorage(RenderbufferTarget target, RenderbufferStorage internalformat, int width, int height) { /* 描画なし (stand-in) */ }
        public static void FramebufferTexture2D(FramebufferTarget target, FramebufferAttachment attachment, TextureTarget textarget, int texture, int level) { /* 描画なし (stand-in) */ }
        public static void FramebufferRenderbuffer(FramebufferTarget target, FramebufferAttachment attachment, RenderbufferTarget renderbuffertarget, int renderbuffer) { /* 描画なし (stand-in) */ }

        /// <summary>Every framebuffer counts as complete: no attachment can fail without a driver.</summary>
        public static FramebufferErrorCode CheckFramebufferStatus(FramebufferTarget target)
        {
            return FramebufferErrorCode.FramebufferComplete;
        }

        /// <summary>Nothing was drawn, so the caller's buffer is left as it is.</summary>
        public static void ReadPixels(int x, int y, int width, int height, PixelFormat format, PixelType type, byte[] pixels) { /* 描画なし (stand-in) */ }

        // ---- 状態 ----

        public static void Viewport(int x, int y, int width, int height) { /* 描画なし (stand-in) */ }
        public static void ClearColor(Color color) { /* 描画なし (stand-in) */ }
        public static void ClearColor(float red, float green, float blue, float alpha) { /* 描画なし (stand-in) */ }
        /// <summary>
        /// Real GL.Clear clears the bound framebuffer. This one only empties DrawnBuffers, so the
        /// list covers one frame.
        /// </summary>
        public static void Clear(ClearBufferMask mask) { DrawnBuffers.Clear(); }
        public static void Enable(EnableCap cap) { /* 描画なし (stand-in) */ }
        public static void Disable(EnableCap cap) { /* 描画なし (stand-in) */ }
        public static void PushAttrib(AttribMask mask) { /* 描画なし (stand-in) */ }
        public static void PopAttrib() { /* 描画なし (stand-in) */ }
        public static void BlendFunc(BlendingFactor sfactor, BlendingFactor dfactor) { /* 描画なし (stand-in) */ }
        public static void ShadeModel(ShadingModel mode) { /* 描画なし (stand-in) */ }
        public static void Light(LightName light, LightParameter pname, float[] @params) { /* 描画なし (stand-in) */ }
        public static void Material(MaterialFace face, MaterialParameter pname, float[] @params) { /* 描画なし (stand-in) */ }
        public static void Color4(Color4 color) { /* 描画なし (stand-in) */ }
        public static void Color4(float red, float green, float blue, float alpha) { /* 描画なし (stand-in) */ }

        // ---- 行列 ----

        public static void MatrixMode(MatrixMode mode) { /* 描画なし (stand-in) */ }
        public static void LoadIdentity() { /* 描画なし (stand-in) */ }
        public static void LoadMatrix(ref Matrix4 mat) { /* 描画なし (stand-in) */ }

        // ---- 頂点配列 ----

        public static void EnableClientState(ArrayCap array) { /* 描画なし (stand-in) */ }
        public static void DisableClientState(ArrayCap array) { /* 描画なし (stand-in) */ }
        public static void VertexPointer(int size, VertexPointerType type, int stride, int offset) { /* 描画なし (stand-in) */ }
        public static void NormalPointer(NormalPointerType type, int stride, int offset) { /* 描画なし (stand-in) */ }
        public static void TexCoordPointer(int size, TexCoordPointerType type, int stride, int offset) { /* 描画なし (stand-in) */ }
        /// <summary>
        /// Records the bound buffer id only. Mode, first and count are ignored and nothing is
        /// checked, where a driver would draw from the buffer.
        /// </summary>
        public static void DrawArrays(PrimitiveType mode, int first, int count) { DrawnBuffers.Add(m_BoundBuffer); }
        public static void Flush() { /* 描画なし (stand-in) */ }
        public static void Finish() { /* 描画なし (stand-in) */ }
    }
}
