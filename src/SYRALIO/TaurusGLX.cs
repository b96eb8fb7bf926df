/*
 * Generates the quad vertex stream of a bent tube segment for OpenGL. Get walks the arc in Stacks
 * steps and the tube circumference in Slices steps, emitting four vertices per quad through
 * PipeGLX.Add, then appends end caps. Every position is GetCenterLine plus GetTubeNormal scaled by
 * the tube radius, and every direction goes through Rotate. The output holds Stacks × Slices × 4
 * vertices, plus Slices × 4 more for each closed end.
 */
namespace SYRALIO
{
    using OpenTK.Mathematics;
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// 円環の一部（鉄筋の曲げ部分）。中心線は XY 平面上の半径 bendR の円弧 (cos φ, sin φ, 0)·bendR を
    /// startAngle から endAngle まで（度、endAngle &lt; startAngle なら 360 を足して左回りに）たどり、
    /// その平面を X, Y, Z 軸の回りに rx, ry, rz 度ずつ、軸の正の側から見て右回りに回してから
    /// center に置く。例：rx = -90 なら (cos φ, 0, sin φ)、ry = -90 なら (0, sin φ, -cos φ)。
    /// 面の並びと GetVertices / GetVbo の形式は PipeGLX の胴と同じ（四角形、外向き）。
    /// 端面は closeStart / closeEnd のとき、1 頂点を重ねた四角形で加える。
    /// </summary>
    public partial class TaurusGLX
    {
        private Vector3 m_Center;
        private float m_BendR;
        private float m_Radius;
        private float m_Rx, m_Ry, m_Rz;
        private float m_StartAngle, m_EndAngle;
        private bool m_CloseStart, m_CloseEnd;
        private int m_Slices, m_Stacks;

        /// <param name="slices">管の周方向の分割数</param>
        /// <param name="stacks">円弧方向の分割数</param>
        public TaurusGLX(Point3D center, float bendR, float diameter, Color color, int rx, int ry, int rz, float startAngle, float endAngle, bool closeStart, bool closeEnd, int slices, int stacks)
        {
            m_Center = PipeGLX.ToVector(center);
            m_BendR = bendR;
            m_Radius = diameter / 2f;
            Color = color;
            m_Rx = rx; m_Ry = ry; m_Rz = rz;
            m_StartAngle = startAngle;
            // Only one 360 is added: start 300 and end 30 become 390, a 90-degree sweep; equal
            // angles give zero sweep, putting every tube point on one section.
            m_EndAngle = endAngle < startAngle ? endAngle + 360f : endAngle;
            m_CloseStart = closeStart;
            m_CloseEnd = closeEnd;
            m_Slices = slices;
            m_Stacks = stacks;
        }

        public Color Color { get; }

        /// <summary>四角形（位置のみ）</summary>
        public IEnumerable<float> GetVertices() { return Get(false); }
        /// <summary>四角形（位置＋法線）</summary>
        public IEnumerable<float> GetVbo() { return Get(true); }

        private List<float> Get(bool isVbo)
        {
            List<float> lst = new List<float>();
            // The arc plane's normal depends only on the rotation, so it is computed once and
            // passed to each vertex call.
            Vector3 b = Rotate(Vector3.UnitZ);
            for (int i = 0; i < m_Stacks; i++)
            {
                // Example: start 0, end 90, stacks 3 gives sections at 0, 30, 60 and 90 degrees;
                // with stacks 0 the loop never runs, so no division by zero occurs.
                float p0 = m_StartAngle + (m_EndAngle - m_StartAngle) * i / m_Stacks;
                float p1 = m_StartAngle + (m_EndAngle - m_StartAngle) * (i + 1) / m_Stacks;
                for (int j = 0; j < m_Slices; j++)
                {
                    // Quad corners go (p0, j), (p0, j+1), (p1, j+1), (p1, j); at the last slice
                    // j+1 equals Slices, whose angle 2π matches j = 0 and closes the ring.
                    AddTube(lst, p0, j, b, isVbo);
                    AddTube(lst, p0, j + 1, b, isVbo);
                    AddTube(lst, p1, j + 1, b, isVbo);
                    AddTube(lst, p1, j, b, isVbo);
                }
            }
            for (int j = 0; j < m_Slices; j++)
            {
                // The start cap reverses the corner order and negates the normal relative to the
                // end cap, so each cap faces away from the tube.
                if (m_CloseStart) AddCap(lst, m_StartAngle, j + 1, j, -1f, b, isVbo);
                if (m_CloseEnd) AddCap(lst, m_EndAngle, j, j + 1, 1f, b, isVbo);
            }
            return lst;
        }
        /// <summary>角度 phi（度）の断面で周方向 j 番目の点を追加</summary>
        private void AddTube(List<float> lst, float phi, int j, Vector3 b, bool isVbo)
        {
            Vector3 n = GetTubeNormal(phi, j, b);
            PipeGLX.Add(lst, GetCenterLine(phi) + n * m_Radius, n, isVbo);
        }
        /// <summary>端面 1 区画（中心、j1、j2、j2）。sign は進行方向に対する法線の向き</summary>
        private void AddCap(List<float> lst, float phi, int j1, int j2, float sign, Vector3 b, bool isVbo)
        {
            double t = MathHelper.DegreesToRadians(phi);
            // (-sin, cos, 0) is the arc's tangent in the direction of increasing phi, rotated the
            // same way as the centre line.
            Vector3 n = Rotate(new Vector3(-(float)Math.Sin(t), (float)Math.Cos(t), 0f)) * sign;
            Vector3 c = GetCenterLine(phi);
            PipeGLX.Add(lst, c, n, isVbo);
            PipeGLX.Add(lst, c + GetTubeNormal(phi, j1, b) * m_Radius, n, isVbo);
            PipeGLX.Add(lst, c + GetTubeNormal(phi, j2, b) * m_Radius, n, isVbo);
            // The last corner repeats j2, making a triangle into a degenerate quad so caps fit the
            // same four-vertex format as the tube.
            PipeGLX.Add(lst, c + GetTubeNormal(phi, j2, b) * m_Radius, n, isVbo);
        }
        /// <summary>中心線上の点</summary>
        private Vector3 GetCenterLine(float phi)
        {
            double t = MathHelper.DegreesToRadians(phi);
            return m_Center + Rotate(new Vector3((float)Math.Cos(t), (float)Math.Sin(t), 0f)) * m_BendR;
        }
        /// <summary>
        /// 断面の外向き単位ベクトル。b（円弧平面の法線）と円の外向き n で cos θ·b + sin θ·n。
        /// b × n が進行方向なので、PipeGLX と同じく外向きの面になる。
        /// </summary>
        private Vector3 GetTubeNormal(float phi, int j, Vector3 b)
        {
            double t = MathHelper.DegreesToRadians(phi);
            Vector3 n = Rotate(new Vector3((float)Math.Cos(t), (float)Math.Sin(t), 0f));
            double s = 2.0 * Math.PI * j / m_Slices;
            return b * (float)Math.Cos(s) + n * (float)Math.Sin(s);
        }
        /// <summary>X, Y, Z の順に、各軸の正の側から見て右回りに rx, ry, rz 度回す</summary>
        private Vector3 Rotate(Vector3 v)
        {
            // Negating the angles turns the standard counter-clockwise matrices clockwise; e.g. rx
            // = -90 gives a = 90 degrees, which sends (0, 1, 0) to (0, 0, 1).
            double a = MathHelper.DegreesToRadians(-m_Rx), b = MathHelper.DegreesToRadians(-m_Ry), c = MathHelper.DegreesToRadians(-m_Rz);
            v = new Vector3(v.X, v.Y * (float)Math.Cos(a) - v.Z * (float)Math.Sin(a), v.Y * (float)Math.Sin(a) + v.Z * (float)Math.Cos(a));
            v = new Vector3(v.X * (float)Math.Cos(b) + v.Z * (float)Math.Sin(b), v.Y, -v.X * (float)Math.Sin(b) + v.Z * (float)Math.Cos(b));
            return new Vector3(v.X * (float)Math.Cos(c) - v.Y * (float)Math.Sin(c), v.X * (float)Math.Sin(c) + v.Y * (float)Math.Cos(c), v.Z);
        }
    }
}
