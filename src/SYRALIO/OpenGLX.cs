/*
 * Computes a polygon's unit normal from its 3D vertices by Newell's method; the normal faces the
 * side from which the vertices run counter-clockwise.
 */
namespace SYRALIO
{
    using OpenTK.Mathematics;

    /// <summary>OpenGL 用の計算</summary>
    public static class OpenGLX
    {
        /// <summary>
        /// 多角形の単位法線（Newell 法）。頂点が左回りに見える側を向く。
        /// 例：(0,0,0),(1,0,0),(1,1,0),(0,1,0) は (0,0,1)。
        /// </summary>
        public static Vector3 GetNormal(Point3D[] points)
        {
            Vector3 n = Vector3.Zero;
            for (int i = 0; i < points.Length; i++)
            {
                Point3D c = points[i];
                // The modulo pairs the last vertex with the first to close the polygon, and
                // summing over every edge averages out small departures from a plane.
                Point3D d = points[(i + 1) % points.Length];
                n.X += (c.Y - d.Y) * (c.Z + d.Z);
                n.Y += (c.Z - d.Z) * (c.X + d.X);
                n.Z += (c.X - d.X) * (c.Y + d.Y);
            }
            n.Normalize();
            return n;
        }
    }
}
