/*
 * Builds vertex data for a straight circular tube between two 3D points, and for tubes chained
 * along a polyline. GetRing spans the cross-section. GetBody joins each adjacent pair of ring
 * directions into a quad along the length, and GetEnds fans cap triangles about the axis ends when
 * CloseStart or CloseEnd is set. Add flattens each vertex into a float list and appends the normal
 * only for the VBO form.
 */
namespace SYRALIO
{
    using OpenTK.Mathematics;
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// 始点から終点までの円柱（鉄筋の直線部分）。胴は四角形（1つ 4 頂点）、端面は三角形（1つ 3 頂点）で、
    /// どちらも最初の 3 頂点 v0, v1, v2 の (v1 - v0) × (v2 - v0) が外を向く順に並ぶ。
    /// GetVertices / GetEndVertices は1頂点 3 float (x, y, z)、GetVbo / GetEndVbo は 6 float
    /// (x, y, z, 法線 x, y, z)。
    /// </summary>
    public partial class PipeGLX
    {
        /// <summary>
        /// The two axis ends must differ, since GetRing and GetEnds normalize their difference.
        /// </summary>
        private Vector3 m_Start;
        private Vector3 m_End;
        private float m_Radius;
        private int m_Slices;

        /// <summary>周方向 24 分割</summary>
        public PipeGLX(Point3D start, Point3D end, float diameter, Color color, bool closeStart, bool closeEnd)
            : this(start, end, diameter, color, closeStart, closeEnd, 24) { }
        /// <param name="slices">周方向の分割数</param>
        public PipeGLX(Point3D start, Point3D end, float diameter, Color color, bool closeStart, bool closeEnd, int slices)
        {
            m_Start = ToVector(start);
            m_End = ToVector(end);
            m_Radius = diameter / 2f;
            Color = color;
            CloseStart = closeStart;
            CloseEnd = closeEnd;
            // Each slice yields one body quad and one triangle per closed end, so the default of
            // 24 gives 96 body vertices.
            m_Slices = slices;
        }

        public Color Color { get; }
        /// <summary>始点側の端面を作るか</summary>
        public bool CloseStart { get; set; }
        /// <summary>終点側の端面を作るか</summary>
        public bool CloseEnd { get; set; }

        /// <summary>胴の四角形（位置のみ）</summary>
        public IEnumerable<float> GetVertices() { return GetBody(false); }
        /// <summary>胴の四角形（位置＋法線）</summary>
        public IEnumerable<float> GetVbo() { return GetBody(true); }
        /// <summary>端面の三角形（位置のみ）。CloseStart / CloseEnd が false なら空</summary>
        public IEnumerable<float> GetEndVertices() { return GetEnds(false); }
        /// <summary>端面の三角形（位置＋法線）</summary>
        public IEnumerable<float> GetEndVbo() { return GetEnds(true); }

        private List<float> GetBody(bool isVbo)
        {
            List<float> lst = new List<float>();
            Vector3[] ring = GetRing();
            for (int i = 0; i < m_Slices; i++)
            {
                // The modulo joins the last slice to the first, which closes the tube.
                Vector3 a = ring[i], b = ring[(i + 1) % m_Slices];
                // The normals are the ring directions rather than face normals, so shading runs
                // smoothly around the tube.
                Add(lst, m_Start + a * m_Radius, a, isVbo);
                Add(lst, m_Start + b * m_Radius, b, isVbo);
                Add(lst, m_End + b * m_Radius, b, isVbo);
                // This order makes (v1 - v0) × (v2 - v0) point outward, because the ring turns
                // counter-clockwise when seen from the axis tip.
                Add(lst, m_End + a * m_Radius, a, isVbo);
            }
            return lst;
        }
        private List<float> GetEnds(bool isVbo)
        {
            List<float> lst = new List<float>();
            Vector3[] ring = GetRing();
            Vector3 axis = Vector3.Normalize(m_End - m_Start);
            for (int i = 0; i < m_Slices; i++)
            {
                Vector3 a = ring[i], b = ring[(i + 1) % m_Slices];
                if (CloseStart)
                {
                    // The start cap faces back along the axis, so b comes before a to reverse the
                    // ring's turn; the end cap takes a before b.
                    Add(lst, m_Start, -axis, isVbo);
                    Add(lst, m_Start + b * m_Radius, -axis, isVbo);
                    Add(lst, m_Start + a * m_Radius, -axis, isVbo);
                }
                if (CloseEnd)
                {
                    Add(lst, m_End, axis, isVbo);
                    Add(lst, m_End + a * m_Radius, axis, isVbo);
                    Add(lst, m_End + b * m_Radius, axis, isVbo);
                }
            }
            return lst;
        }
        /// <summary>
        /// 軸に直交する単位ベクトルを周方向に並べる。e1 × e2 が軸方向になるように取るので、
        /// 並び順に回ると軸の先から見て左回り。
        /// </summary>
        private Vector3[] GetRing()
        {
            Vector3 axis = Vector3.Normalize(m_End - m_Start);
            // X replaces Z as the helper when the axis lies within about 26 degrees of Z, which
            // keeps the cross product well away from zero. For an axis along X, e1 is the Y axis
            // and e2 is the Z axis.
            Vector3 helper = Math.Abs(axis.Z) < 0.9f ? Vector3.UnitZ : new Vector3(1f, 0f, 0f);
            Vector3 e1 = Vector3.Normalize(Vector3.Cross(helper, axis));
            Vector3 e2 = Vector3.Cross(axis, e1);
            Vector3[] ring = new Vector3[m_Slices];
            for (int i = 0; i < m_Slices; i++)
            {
                double t = 2.0 * Math.PI * i / m_Slices;
                ring[i] = e1 * (float)Math.Cos(t) + e2 * (float)Math.Sin(t);
            }
            return ring;
        }

        /// <summary>
        /// 折れ線 points に沿って管をつなぐ（isClosed なら最後の点から最初の点へも）。継ぎ目では各管を
        /// 半径分延ばして角を埋め、閉じていない折れ線の両端にだけ端面を作る（ends に追加）。
        /// 長さ 0 の辺は飛ばす。
        /// </summary>
        internal static List<float> GetPolyline(List<Point3D> points, bool isClosed, float diameter, Color color, List<float> ends, bool isVbo)
        {
            List<float> lst = new List<float>();
            float r = diameter / 2f;
            // A closed polyline has one edge per point, with the last edge returning to the first;
            // an open polyline has one edge fewer.
            int n = isClosed ? points.Count : points.Count - 1;
            for (int i = 0; i < n; i++)
            {
                Vector3 a = ToVector(points[i]), b = ToVector(points[(i + 1) % points.Count]);
                float len = (b - a).Length;
                // Skipping near-zero edges keeps every pipe built here off a zero-length axis.
                if (len < 0.001f) continue;
                Vector3 d = (b - a) * (1f / len);
                bool first = !isClosed && i == 0, last = !isClosed && i == n - 1;
                // Inner joint ends are pushed out by the radius so that neighbouring pipes overlap
                // at the corner, while the free ends of an open polyline stay put and get caps.
                // For example, open points (0,0,0), (10,0,0), (10,10,0) with diameter 2 give pipes
                // from (0,0,0) to (11,0,0) and from (10,-1,0) to (10,10,0).
                if (!first) a = a - d * r;
                if (!last) b = b + d * r;
                PipeGLX pipe = new PipeGLX(new Point3D(a.X, a.Y, a.Z), new Point3D(b.X, b.Y, b.Z), diameter, color, first, last);
                lst.AddRange(isVbo ? pipe.GetVbo() : pipe.GetVertices());
                // Caps go to the caller's ends list and bodies to the returned list, because caps
                // are triangles and bodies are quads.
                ends.AddRange(isVbo ? pipe.GetEndVbo() : pipe.GetEndVertices());
            }
            return lst;
        }

        internal static Vector3 ToVector(Point3D p) { return new Vector3(p.X, p.Y, p.Z); }
        /// <summary>頂点を追加（isVbo なら法線も）</summary>
        internal static void Add(List<float> lst, Vector3 p, Vector3 n, bool isVbo)
        {
            lst.Add(p.X); lst.Add(p.Y); lst.Add(p.Z);
            if (isVbo) { lst.Add(n.X); lst.Add(n.Y); lst.Add(n.Z); }
        }
    }
}
