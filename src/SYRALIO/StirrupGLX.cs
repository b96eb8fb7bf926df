namespace SYRALIO
{
    using RebarFactory;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// 基礎梁のスターラップ1本。断面図の形（RebarShapeEnum）と寸法から、梁の断面（X–Z 平面、
    /// Y = position.Y）に折れ線の管を作る。position は縦の脚の上端で、梁芯上に置く。
    /// 斜めの部分は 45° とし、立ち上がり D だけ横にも進む。
    /// I：縦 H。L：縦 H → 下の横 A。R：縦 H → 斜め上 D。
    /// J：縦 H → 下の横 A → 斜め上 D。S：縦 H → 斜め上 D → 上の横 A。
    /// K：縦 H → 下の横 A → 斜め上 D → 上の横 C。H：幅 A、高さ H の閉じた枠（梁芯に中心を合わせる）。
    /// </summary>
    public partial class StirrupGLX
    {
        private RebarShapeEnum m_Shape;
        private string m_Diameter;
        private Point3D m_Position;

        /// <param name="diameter">"D13" など</param>
        /// <param name="position">縦の脚の上端</param>
        public StirrupGLX(RebarShapeEnum shape, string diameter, Point3D position)
        {
            m_Shape = shape;
            m_Diameter = diameter;
            m_Position = position;
        }

        /// <summary>下（K では最初）の横の長さ。H では枠の幅</summary>
        public float A { get; set; }
        /// <summary>K の上の横の長さ</summary>
        public float C { get; set; }
        /// <summary>斜めの部分の立ち上がり</summary>
        public float D { get; set; }
        /// <summary>縦の脚の長さ</summary>
        public float H { get; set; }
        /// <summary>断面図での縦の脚の上端の高さ（position.Z はこれに基礎天端を足した値）</summary>
        public float Z { get; set; }

        /// <summary>
        /// 胴の四角形を返し、両端の端面の三角形を ends に足す。isVbo なら1頂点 6 float（法線付き）、
        /// でなければ 3 float。isOuter（外周の梁）なら横に出る向きを断面で反対（-X）にする。
        /// ベース筋の形（U, V, W, X, Y）は空。
        /// </summary>
        public List<float> GetVertices(List<float> ends, bool isVbo, bool isOuter)
        {
            List<PointF> pts = new List<PointF>();
            bool isClosed = false;
            if (m_Shape == RebarShapeEnum.I)
                pts.AddRange(new[] { new PointF(0, 0), new PointF(0, -H) });
            else if (m_Shape == RebarShapeEnum.L)
                pts.AddRange(new[] { new PointF(0, 0), new PointF(0, -H), new PointF(A, -H) });
            else if (m_Shape == RebarShapeEnum.R)
                pts.AddRange(new[] { new PointF(0, 0), new PointF(0, -H), new PointF(D, -H + D) });
            else if (m_Shape == RebarShapeEnum.J)
                pts.AddRange(new[] { new PointF(0, 0), new PointF(0, -H), new PointF(A, -H), new PointF(A + D, -H + D) });
            else if (m_Shape == RebarShapeEnum.S)
                pts.AddRange(new[] { new PointF(0, 0), new PointF(0, -H), new PointF(D, -H + D), new PointF(D + A, -H + D) });
            else if (m_Shape == RebarShapeEnum.K)
                pts.AddRange(new[] { new PointF(0, 0), new PointF(0, -H), new PointF(A, -H), new PointF(A + D, -H + D), new PointF(A + D + C, -H + D) });
            else if (m_Shape == RebarShapeEnum.H)
            {
                pts.AddRange(new[] { new PointF(-A / 2f, 0), new PointF(-A / 2f, -H), new PointF(A / 2f, -H), new PointF(A / 2f, 0) });
                isClosed = true;
            }

            List<Point3D> lst = pts.ConvertAll(p => new Point3D(m_Position.X + (isOuter ? -p.X : p.X), m_Position.Y, m_Position.Z + p.Y));
            float dia = float.Parse(m_Diameter.Replace("D", ""));
            return PipeGLX.GetPolyline(lst, isClosed, dia, Rbf.GetBarColor(m_Diameter), ends, isVbo);
        }
    }
}
