/*
 * Holds a 2D rotation helper that turns a point about a centre with the standard rotation matrix.
 */
namespace RebarFactory
{
    using System;
    using System.Drawing;

    /// <summary>3D 表示用の計算</summary>
    public static class ThreeD
    {
        /// <summary>
        /// point を center の回りに angle 度（正で左回り）回す。例：(0, 100) を原点の回りに -90 度で (100, 0)。
        /// </summary>
        public static PointF Rotate2D(PointF point, PointF center, float angle)
        {
            double rad = angle * Math.PI / 180.0;
            double cos = Math.Cos(rad), sin = Math.Sin(rad);
            double dx = point.X - center.X, dy = point.Y - center.Y;
            // Example: 90 degrees about (10, 0) takes (20, 0), offset (10, 0), to (10, 10).
            return new PointF((float)(center.X + dx * cos - dy * sin), (float)(center.Y + dx * sin + dy * cos));
        }
    }
}
