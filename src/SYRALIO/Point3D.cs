/*
 * Holds a mutable 3D coordinate plus a flag that marks the point as absent. Empty and Null build a
 * new instance on every call, so changing one never alters the next. Equality and the text form
 * both check the flag first: any two absent points are equal whatever their coordinates, and an
 * absent point prints as an empty string.
 */
namespace SYRALIO
{
    using System;

    /// <summary>
    /// 3次元座標。Null は「点なし」を表す点で、同じ座標でも通常の点とは等しくならない。
    /// </summary>
    public partial class Point3D
    {
        /// <summary>「点なし」のとき true</summary>
        private bool m_IsNull = false;

        public Point3D(float x, float y, float z) : this(x, y, z, false) { }
        /// <summary>isNull が true の点は Point3D.Null と等しい</summary>
        public Point3D(float x, float y, float z, bool isNull)
        {
            X = x;
            Y = y;
            Z = z;
            m_IsNull = isNull;
        }

        /// <summary>原点 (0, 0, 0)</summary>
        public static Point3D Empty { get { return new Point3D(0f, 0f, 0f); } }
        /// <summary>点なし</summary>
        public static Point3D Null { get { return new Point3D(0f, 0f, 0f, true); } }

        /// <summary>"X,Y,Z" 形式の文字列（Null は空文字）</summary>
        public string PointString { get { return m_IsNull ? string.Empty : X + "," + Y + "," + Z; } }
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }

        /// <summary>Null 同士、または同じ座標の点同士なら等しい</summary>
        public override bool Equals(object obj)
        {
            Point3D p = obj as Point3D;
            // Coordinates are compared exactly, with no tolerance, and an absent point never
            // equals a present one even at the same coordinates.
            return p != null && p.m_IsNull == m_IsNull && (m_IsNull || (p.X == X && p.Y == Y && p.Z == Z));
        }
        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() << 7) ^ (Z.GetHashCode() << 14) ^ m_IsNull.GetHashCode();
        }
        public override string ToString() { return PointString; }
    }
}
