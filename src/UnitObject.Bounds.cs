/*
 * Derives geometry of a unit from its drawing panel and bar data. GetSectionBounds gathers the
 * points, lines, polylines and arcs of m_Dp into one rectangle, which GetDiagonalPosition and
 * GetSize read. GetDividedBarLines projects m_VentHoles onto m_LObject and cuts the bar from 0 to
 * m_Length around them; GetStirrups steps positions along that bar, keeps those inside a piece and
 * turns each into a vertical line on the stirrup layer.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    public partial class UnitObject
    {
        /// <summary>
        /// 断面図の外接矩形の対角2点を返す。[0] は左上 (Xmin, Ymax)、[1] は右下 (Xmax, Ymin)。
        /// Load と同じく原点を含める。
        /// </summary>
        private PointF[] GetDiagonalPosition()
        {
            RectangleF r = GetSectionBounds();
            return new PointF[] { new PointF(r.Left, r.Bottom), new PointF(r.Right, r.Top) };
        }

        /// <summary>断面図の大きさ（外接矩形の幅と高さ）</summary>
        private SizeF GetSize()
        {
            return GetSectionBounds().Size;
        }

        /// <summary>
        /// 断面図の鉄筋・線・ポリライン・円弧の外接矩形（Top が Y の最小値）。原点は常に含む。
        /// </summary>
        private RectangleF GetSectionBounds()
        {
            // Starting every bound at 0 keeps the origin inside: points spanning x 100 to 200
            // still give xmin 0 and width 200.
            float xmin = 0f, xmax = 0f, ymin = 0f, ymax = 0f;
            List<PointF> points = new List<PointF>();
            for (int i = 0; i < m_Dp.Points.Count; i++) points.Add(m_Dp.Points[i].Point);
            for (int i = 0; i < m_Dp.Lines.Count; i++)
            {
                points.Add(m_Dp.Lines[i].Start);
                points.Add(m_Dp.Lines[i].End);
            }
            for (int i = 0; i < m_Dp.Polylines.Count; i++)
            {
                for (int j = 0; j < m_Dp.Polylines[i].Lines.Length; j++)
                {
                    points.Add(m_Dp.Polylines[i].Lines[j].Start);
                    points.Add(m_Dp.Polylines[i].Lines[j].End);
                }
            }
            for (int i = 0; i < m_Dp.Arcs.Count; i++)
            {
                ArcObject arc = m_Dp.Arcs[i];
                // Each arc adds the box of its whole circle, not only its swept part.
                points.Add(new PointF(arc.Cx - arc.Radius, arc.Cy - arc.Radius));
                points.Add(new PointF(arc.Cx + arc.Radius, arc.Cy + arc.Radius));
            }
            for (int i = 0; i < points.Count; i++)
            {
                xmin = Math.Min(xmin, points[i].X);
                xmax = Math.Max(xmax, points[i].X);
                ymin = Math.Min(ymin, points[i].Y);
                ymax = Math.Max(ymax, points[i].Y);
            }
            return RectangleF.FromLTRB(xmin, ymin, xmax, ymax);
        }

        /// <summary>
        /// 換気孔で分割した主筋の線分（x は 0 ～ m_Length、y = 0）を左から順に返す。
        /// 換気孔はユニット線上へ投影し、左クリアランスを引いた位置で切り欠く。
        /// </summary>
        private List<LineObject> GetDividedBarLines()
        {
            List<float[]> holes = new List<float[]>();
            if (m_VentHoles != null && m_LObject != null)
            {
                PointF o = m_LObject.Left;
                float length = m_LObject.GetLength();
                float ux = (m_LObject.Right.X - o.X) / length;
                float uy = (m_LObject.Right.Y - o.Y) / length;
                for (int i = 0; i < m_VentHoles.Count; i++)
                {
                    LineObject hole = m_VentHoles[i];
                    // Example: line (0, 0)-(1000, 0), clearance 50 and hole (300, 0)-(400, 0) give
                    // the interval [250, 350].
                    float a = (hole.Sx - o.X) * ux + (hole.Sy - o.Y) * uy - m_LeftClearance;
                    float b = (hole.Ex - o.X) * ux + (hole.Ey - o.Y) * uy - m_LeftClearance;
                    holes.Add(new float[] { Math.Min(a, b), Math.Max(a, b) });
                }
                // Sorting by start lets the sweep below handle holes from left to right.
                holes.Sort((h1, h2) => h1[0].CompareTo(h2[0]));
            }
            List<LineObject> lines = new List<LineObject>();
            float x = 0f;
            for (int i = 0; i < holes.Count; i++)
            {
                // x is the furthest hole end reached, so overlapping holes merge: length 1000 with
                // holes [250, 350] and [300, 500] gives pieces 0-250 and 500-1000; a hole starting
                // before 0 adds no piece.
                float start = Math.Min(holes[i][0], m_Length);
                if (start > x) lines.Add(new LineObject(new PointF(x, 0f), new PointF(start, 0f)));
                x = Math.Max(x, holes[i][1]);
            }
            if (x < m_Length) lines.Add(new LineObject(new PointF(x, 0f), new PointF(m_Length, 0f)));
            return lines;
        }

        /// <summary>
        /// 換気孔で分割した主筋に配置されるスターラップを、位置 x の縦線 (x, 下端)-(x, 上端) として返す。
        /// 配置の規則は正面図 (DrawFrontView) と同じ。
        /// </summary>
        private List<LineObject> GetStirrups()
        {
            List<LineObject> lines = GetDividedBarLines();
            List<float> positions = new List<float>();
            float x = m_StartPosition;
            bool isEnd = false;
            int co = 0;
            while (x <= m_Length - m_StartPosition)
            {
                co++;
                // Only positions inside a bar piece, a start position away from its ends.
                if (lines.Exists(l => l.Left.X + m_StartPosition <= x && x <= l.Right.X - m_StartPosition))
                    positions.Add(x);
                if (isEnd) break;
                // Near the end, if more than m_MaxRemain remains after x, one last stirrup goes at
                // m_Length - m_StartPosition; otherwise the next pitch step passes the limit and
                // the loop ends.
                if (x + m_Pitch > m_Length - m_StartPosition && m_Length - x > m_MaxRemain)
                {
                    isEnd = true;
                    x = m_Length - m_StartPosition;
                }
                else if (m_IsSymmetry && co == 1)
                {
                    // Example: length 1000, start 50, pitch 200, m_MaxRemain 100: 900 % 200 / 2 =
                    // 50 is under half a pitch, so p becomes 150 and positions run 50, 200, 400,
                    // 600, 800, 950, with 150 gaps at both ends.
                    float p = (m_Length - 2 * m_StartPosition) % m_Pitch / 2;
                    // An exact division leaves p at 0, so the first step becomes a full pitch.
                    if (p == 0) p = m_Pitch;
                    else if (p > m_MaxRemain || p < m_Pitch / 2) p += m_Pitch / 2;
                    x += p;
                }
                else x += m_Pitch;
            }
            // Pieces cut by a hole get an end stirrup unless one lies within 100 of the cut.
            if (lines.Count > 1)
            {
                // Only the first cut, between lines[0] and lines[1], is checked.
                if (!positions.Exists(px => px < lines[0].Right.X && lines[0].Right.X - px <= 100))
                    positions.Add(lines[0].Right.X - m_StartPosition);
                if (!positions.Exists(px => px > lines[1].Left.X && px - lines[1].Left.X <= 100))
                    positions.Add(lines[1].Left.X + m_StartPosition);
            }
            positions.Sort();
            float[] info = GetStirrupInfo();
            List<LineObject> stirrups = new List<LineObject>();
            for (int i = 0; i < positions.Count; i++)
            {
                // Each stirrup is a vertical line at its x, running from info[1] to info[2] of
                // GetStirrupInfo.
                LineObject stirrup = new LineObject(new PointF(positions[i], info[1]), new PointF(positions[i], info[2]));
                stirrup.Layer = LayerEnum.Stirrup.ToString();
                stirrups.Add(stirrup);
            }
            return stirrups;
        }
    }
}
