/*
 * Holds one grid line for the 3D view: the extended segment p3–p4, the circle radius, the label
 * and two circle centres placed along the direction of p1–p2; p1 and p2 are used only for that
 * direction and are not kept.
 */
namespace SYRALIO
{
    using RebarFactory;
    using System;
    using System.Drawing;

    /// <summary>
    /// 3D 表示の基準線（通り芯）。p1–p2 が通り芯、p3–p4 がその両端を offset ずつ延ばした線で、
    /// 延ばした線の両端の外に半径 offset の符号円を接して置く。
    /// 例：p1 (0,0,0)、p2 (1000,0,0)、offset 100 なら線は -100〜1100、円の中心は (-200,0,0) と (1200,0,0)。
    /// 名前がなければ符号円は置かない（Center1 / Center2 が Point3D.Null）。
    /// </summary>
    public partial class BaseLineGLX
    {
        public BaseLineGLX(Point3D p1, Point3D p2, Point3D p3, Point3D p4, float offset, string text)
        {
            Start = p3;
            End = p4;
            Radius = offset;
            Text = text;
            Center1 = Point3D.Null;
            Center2 = Point3D.Null;
            // The direction comes from p1–p2 rather than p3–p4, so the circles sit on the grid
            // line's own axis.
            float dx = p2.X - p1.X, dy = p2.Y - p1.Y, dz = p2.Z - p1.Z;
            float len = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            // A zero-length p1–p2 has no direction and dividing by len would give NaN, so the
            // circles are left out then even when there is a name.
            if (!string.IsNullOrEmpty(text) && len > 0)
            {
                dx /= len; dy /= len; dz /= len;
                // Each centre lies one offset beyond its end, backwards from p3 and forwards from
                // p4, so a circle of radius offset just touches that end.
                Center1 = new Point3D(p3.X - dx * offset, p3.Y - dy * offset, p3.Z - dz * offset);
                Center2 = new Point3D(p4.X + dx * offset, p4.Y + dy * offset, p4.Z + dz * offset);
            }
        }

        /// <summary>線の始点（延ばした端）</summary>
        public Point3D Start { get; }
        /// <summary>線の終点（延ばした端）</summary>
        public Point3D End { get; }
        /// <summary>始点側の符号円の中心（なければ Null）</summary>
        public Point3D Center1 { get; }
        /// <summary>終点側の符号円の中心（なければ Null）</summary>
        public Point3D Center2 { get; }
        /// <summary>符号円の半径</summary>
        public float Radius { get; }
        /// <summary>通り芯の名前</summary>
        public string Text { get; }
        /// <summary>基準線の色</summary>
        public Color Color { get { return Rbf.ColorBaseLine; } }
    }
}
