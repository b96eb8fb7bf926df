/*
 * Wraps a section point object as a bar. Position, layer and diameter are read straight from that
 * object, and the only value added is a footing top level, which BarCollection adds to Y when it
 * compares heights.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System.Drawing;

    /// <summary>
    /// 断面上の鉄筋1本（主筋・腹筋・ベース補助筋）。断面図の点オブジェクトを包む。
    /// 座標は断面座標（X は梁芯から、Y は基礎天端から）。
    /// </summary>
    public partial class Bar
    {
        private PointObject m_Point = null;
        private float m_FootingTopLevel = 0.0f;

        public Bar(PointObject point)
        {
            m_Point = point;
        }

        /// <summary>元の点オブジェクト</summary>
        public PointObject Point => m_Point;
        public PointF Center => m_Point.Point;
        public float X => m_Point.X;
        public float Y => m_Point.Y;
        public string Layer => m_Point.Layer;

        /// <summary>鉄筋径（点の Info "Diameter"、無ければ空）</summary>
        public string Diameter
        {
            // Returns the Info value's ToString text unchanged. A missing key gives an empty
            // string, not an exception.
            get { return m_Point.Info.ContainsKey("Diameter") ? m_Point.Info["Diameter"].ToString() : string.Empty; }
        }

        /// <summary>基礎天端レベル。GetTop/GetBottom は天端レベル + Y で比べる。</summary>
        public float FootingTopLevel
        {
            get { return m_FootingTopLevel; }
            set { m_FootingTopLevel = value; }
        }

        /// <summary>点オブジェクトごと複製する</summary>
        public Bar Clone()
        {
            Bar bar = new Bar(m_Point.Clone());
            // The level is copied by hand because the constructor takes only the point.
            bar.m_FootingTopLevel = m_FootingTopLevel;
            return bar;
        }
    }
}
