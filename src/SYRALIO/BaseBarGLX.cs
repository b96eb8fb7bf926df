namespace SYRALIO
{
    using RebarFactory;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// 基礎梁のベース筋1本。断面図の形（RebarShapeEnum）と寸法から、梁の断面（X–Z 平面、
    /// Y = position.Y）に梁芯に対称な折れ線の管を作る。position は筋の最も低い高さの梁芯上の点。
    /// 斜めの部分は 45° とし、高さ D だけ横にも進む。
    /// Y：横 A。U：斜め下 D → 下の横 A → 斜め上 D。W：上の横 C → 斜め下 → 下の横 A → 斜め上 → 上の横 C。
    /// X：上の横 C → 斜め下 → 斜め上 → 上の横 C（中央が V 字）。V：斜め下 → 斜め上。
    /// </summary>
    public partial class BaseBarGLX
    {
        private RebarShapeEnum m_Shape;
        private string m_Diameter;
        private Point3D m_Position;

        /// <param name="diameter">"D13" など</param>
        /// <param name="position">最も低い高さの梁芯上の点</param>
        public BaseBarGLX(RebarShapeEnum shape, string diameter, Point3D position)
        {
            m_Shape = shape;
            m_Diameter = diameter;
            m_Position = position;
        }

        /// <summary>下の横の長さ（Y では全長）</summary>
        public float A { get; set; }
        /// <summary>上の横の長さ（W, X の両側）</summary>
        public float C { get; set; }
        /// <summary>最も低い所から最も高い所までの高さ</summary>
        public float D { get; set; }
        /// <summary>断面図での最も低い高さ（position.Z はこれに基礎天端を足した値）</summary>
        public float Z { get; set; }

        /// <summary>
        /// 胴の四角形を返し、両端の端面の三角形を ends に足す。isVbo なら1頂点 6 float（法線付き）、
        /// でなければ 3 float。value は梁芯から断面の横方向（X）へのずれ。スターラップの形（I, L, R, J, S, K, H）は空。
        /// </summary>
        public List<float> GetVertices(List<float> ends, bool isVbo, float value)
        {
            float a = A / 2f;
            List<PointF> pts = new List<PointF>();
            if (m_Shape == RebarShapeEnum.Y)
                pts.AddRange(new[] { new PointF(-a, 0), new PointF(a, 0) });
            else if (m_Shape == RebarShapeEnum.U)
                pts.AddRange(new[] { new PointF(-a - D, D), new PointF(-a, 0), new PointF(a, 0), new PointF(a + D, D) });
            else if (m_Shape == RebarShapeEnum.W)
                pts.AddRange(new[] { new PointF(-a - D - C, D), new PointF(-a - D, D), new PointF(-a, 0), new PointF(a, 0), new PointF(a + D, D), new PointF(a + D + C, D) });
            else if (m_Shape == RebarShapeEnum.V)
                pts.AddRange(new[] { new PointF(-D, D), new PointF(0, 0), new PointF(D, D) });
            else if (m_Shape == RebarShapeEnum.X)
                pts.AddRange(new[] { new PointF(-D - C, D), new PointF(-D, D), new PointF(0, 0), new PointF(D, D), new PointF(D + C, D) });

            List<Point3D> lst = pts.ConvertAll(p => new Point3D(m_Position.X + value + p.X, m_Position.Y, m_Position.Z + p.Y));
            float dia = float.Parse(m_Diameter.Replace("D", ""));
            return PipeGLX.GetPolyline(lst, false, dia, Rbf.GetBarColor(m_Diameter), ends, isVbo);
        }
    }
}
