// Stand-in for OpenTK 4 (a renderer, not served here): GL calls draw nothing, math types compute for real.
// Matrices follow OpenTK's row-vector convention (v' = v * M, translation in the fourth row).
using System;

namespace OpenTK.Mathematics
{
    /// <summary>3D vector of floats.</summary>
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 UnitZ { get { return new Vector3(0f, 0f, 1f); } }

        public float Length { get { return (float)Math.Sqrt(LengthSquared); } }
        public float LengthSquared { get { return X * X + Y * Y + Z * Z; } }

        /// <summary>Scales this vector to length 1 (a zero vector gives NaN, as in OpenTK).</summary>
        public void Normalize()
        {
            float scale = 1f / Length;
            X *= scale;
            Y *= scale;
            Z *= scale;
        }

        public static Vector3 Normalize(Vector3 vec)
        {
            vec.Normalize();
            return vec;
        }

        public static Vector3 Cross(Vector3 left, Vector3 right)
        {
            return new Vector3(
                left.Y * right.Z - left.Z * right.Y,
                left.Z * right.X - left.X * right.Z,
                left.X * right.Y - left.Y * right.X);
        }

        internal static float Dot(Vector3 left, Vector3 right)
        {
            return left.X * right.X + left.Y * right.Y + left.Z * right.Z;
        }

        public static Vector3 operator +(Vector3 left, Vector3 right)
        {
            return new Vector3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
        }

        public static Vector3 operator -(Vector3 left, Vector3 right)
        {
            return new Vector3(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
        }

        public static Vector3 operator -(Vector3 vec)
        {
            return new Vector3(-vec.X, -vec.Y, -vec.Z);
        }

        public static Vector3 operator *(Vector3 vec, float scale)
        {
            return new Vector3(vec.X * scale, vec.Y * scale, vec.Z * scale);
        }
    }

    /// <summary>4x4 matrix of floats, row-major; Mrc is row r, column c.</summary>
    public struct Matrix4
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public static Matrix4 Identity
        {
            get
            {
                Matrix4 m = new Matrix4();
                m.M11 = 1f;
                m.M22 = 1f;
                m.M33 = 1f;
                m.M44 = 1f;
                return m;
            }
        }

        /// <summary>
        /// Perspective projection. fovy is the vertical angle in radians, aspect is width / height.
        /// Example: fovy 90°, aspect 1, near 1, far 3 gives M11 = M22 = 1, M33 = -2, M34 = -1, M43 = -3.
        /// </summary>
        public static Matrix4 CreatePerspectiveFieldOfView(float fovy, float aspect, float depthNear, float depthFar)
        {
            float top = depthNear * (float)Math.Tan(0.5f * fovy);
            float bottom = -top;
            float left = bottom * aspect;
            float right = top * aspect;

            Matrix4 m = new Matrix4();
            m.M11 = 2f * depthNear / (right - left);
            m.M22 = 2f * depthNear / (top - bottom);
            m.M31 = (right + left) / (right - left);
            m.M32 = (top + bottom) / (top - bottom);
            m.M33 = -(depthFar + depthNear) / (depthFar - depthNear);
            m.M34 = -1f;
            m.M43 = -(2f * depthFar * depthNear) / (depthFar - depthNear);
            return m;
        }

        /// <summary>
        /// View matrix for an eye looking at target with the given up direction. The columns hold
        /// the camera axes and the fourth row moves the eye to the origin.
        /// </summary>
        public static Matrix4 LookAt(Vector3 eye, Vector3 target, Vector3 up)
        {
            Vector3 z = Vector3.Normalize(eye - target);
            Vector3 x = Vector3.Normalize(Vector3.Cross(up, z));
            Vector3 y = Vector3.Normalize(Vector3.Cross(z, x));

            Matrix4 m = new Matrix4();
            m.M11 = x.X; m.M12 = y.X; m.M13 = z.X; m.M14 = 0f;
            m.M21 = x.Y; m.M22 = y.Y; m.M23 = z.Y; m.M24 = 0f;
            m.M31 = x.Z; m.M32 = y.Z; m.M33 = z.Z; m.M34 = 0f;
            m.M41 = -Vector3.Dot(x, eye);
            m.M42 = -Vector3.Dot(y, eye);
            m.M43 = -Vector3.Dot(z, eye);
            m.M44 = 1f;
            return m;
        }
    }

    /// <summary>RGBA colour with float channels in 0..1.</summary>
    public struct Color4
    {
        public float R;
        public float G;
        public float B;
        public float A;

        /// <summary>Byte channels are scaled to 0..1 (255 gives 1).</summary>
        public Color4(byte r, byte g, byte b, byte a)
        {
            R = r / (float)byte.MaxValue;
            G = g / (float)byte.MaxValue;
            B = b / (float)byte.MaxValue;
            A = a / (float)byte.MaxValue;
        }
    }

    /// <summary>Angle and range helpers.</summary>
    public static class MathHelper
    {
        public static float Clamp(float n, float min, float max)
        {
            return Math.Max(Math.Min(n, max), min);
        }

        public static float DegreesToRadians(float degrees)
        {
            return degrees * (float)(Math.PI / 180.0);
        }
    }
}
