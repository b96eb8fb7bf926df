// Stand-in for OpenTK 4 (a renderer, not served here): GL calls draw nothing, math types compute for real.
// Only the enum values the program names are declared; each keeps its OpenGL constant.
using System;

namespace OpenTK.Graphics.OpenGL
{
    public enum PathFontStyle
    {
        None = 0,
    }

    /// <summary>
    /// This stub declares only four PrimitiveType members. OpenTK's enum also has Points,
    /// LineStrip, TriangleStrip and TriangleFan, so code naming those won't compile against it.
    /// </summary>
    public enum PrimitiveType
    {
        Lines = 0x0001,
        LineLoop = 0x0002,
        Triangles = 0x0004,
        Quads = 0x0007,
    }

    public enum ArrayCap
    {
        VertexArray = 0x8074,
        NormalArray = 0x8075,
        TextureCoordArray = 0x8078,
    }

    [Flags]
    public enum AttribMask
    {
        CurrentBit = 0x00000001,
        PolygonBit = 0x00000008,
        LightingBit = 0x00000040,
        EnableBit = 0x00002000,
    }

    public enum BlendingFactor
    {
        SrcAlpha = 0x0302,
        OneMinusSrcAlpha = 0x0303,
    }

    public enum BufferTarget
    {
        ArrayBuffer = 0x8892,
    }

    public enum BufferUsageHint
    {
        StaticDraw = 0x88E4,
    }

    [Flags]
    public enum ClearBufferMask
    {
        DepthBufferBit = 0x00000100,
        ColorBufferBit = 0x00004000,
    }

    public enum EnableCap
    {
        CullFace = 0x0B44,
        Lighting = 0x0B50,
        ColorMaterial = 0x0B57,
        DepthTest = 0x0B71,
        Blend = 0x0BE2,
        Texture2D = 0x0DE1,
        Light0 = 0x4000,
    }

    public enum FramebufferAttachment
    {
        ColorAttachment0 = 0x8CE0,
        DepthAttachment = 0x8D00,
    }

    public enum FramebufferErrorCode
    {
        FramebufferComplete = 0x8CD5,
    }

    public enum FramebufferTarget
    {
        Framebuffer = 0x8D40,
    }

    public enum LightName
    {
        Light0 = 0x4000,
    }

    public enum LightParameter
    {
        Ambient = 0x1200,
        Diffuse = 0x1201,
        Position = 0x1203,
    }

    public enum MaterialFace
    {
        FrontAndBack = 0x0408,
    }

    public enum MaterialParameter
    {
        AmbientAndDiffuse = 0x1602,
    }

    public enum MatrixMode
    {
        Modelview = 0x1700,
        Projection = 0x1701,
    }

    public enum NormalPointerType
    {
        Float = 0x1406,
    }

    public enum PixelFormat
    {
        Rgba = 0x1908,
    }

    public enum PixelInternalFormat
    {
        Rgba8 = 0x8058,
    }

    public enum PixelType
    {
        UnsignedByte = 0x1401,
    }

    public enum RenderbufferStorage
    {
        DepthComponent24 = 0x81A6,
    }

    public enum RenderbufferTarget
    {
        Renderbuffer = 0x8D41,
    }

    public enum ShadingModel
    {
        Flat = 0x1D00,
    }

    public enum TexCoordPointerType
    {
        Float = 0x1406,
    }

    public enum TextureEnvMode
    {
        Modulate = 0x2100,
    }

    public enum TextureEnvParameter
    {
        TextureEnvMode = 0x2200,
    }

    public enum TextureEnvTarget
    {
        TextureEnv = 0x2300,
    }

    public enum TextureMagFilter
    {
        Nearest = 0x2600,
    }

    public enum TextureMinFilter
    {
        Nearest = 0x2600,
    }

    public enum TextureParameterName
    {
        TextureMagFilter = 0x2800,
        TextureMinFilter = 0x2801,
    }

    public enum TextureTarget
    {
        Texture2D = 0x0DE1,
    }

    public enum VertexPointerType
    {
        Float = 0x1406,
    }
}

namespace OpenTK.Windowing.Common
{
    public enum ContextAPI
    {
        OpenGL = 2,
    }

    /// <summary>
    /// Only Default exists here, while OpenTK's ContextFlags also has Debug and ForwardCompatible,
    /// which can't be named against this stub.
    /// </summary>
    [Flags]
    public enum ContextFlags
    {
        Default = 0,
    }

    /// <summary>Context profile; the value keeps OpenTK's own spelling "Compatability".</summary>
    public enum ContextProfile
    {
        Compatability = 2,
    }
}
