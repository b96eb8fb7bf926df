/*
 * Models a prism whose top outline is the Vertexes polygon and whose bottom is the same outline
 * lowered by T along Z. TopFace, BottomFace and SideFace rebuild the faces on each read from the
 * current Vertexes and T. GetVertices flattens the faces into one float list, adding a per-face
 * normal from OpenGLX.GetNormal when isVbo is set. Center gives the area-weighted centroid of the
 * outline in XY, and the string properties format the faces as text. Vertexes must be set before
 * any of these are read.
 */
using OpenTK.Mathematics;

using System.Collections.Generic;
using System.Drawing;

namespace SYRALIO{
    /// <summary>
    /// Slab OpenGL Class
    /// </summary>
    public class SlabGLX
    {
        /// <summary>
        /// Name of Class
        /// </summary>
        private string m_ClassName = "SlabGLX";

        /// <summary>
        /// Name
        /// </summary>
        private string m_Name = string.Empty;
        /// <summary>
        /// Gets or sets name
        /// </summary>
        public string Name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>
        /// Type
        /// </summary>
        private string m_Type = string.Empty;
        /// <summary>
        /// Gets or sets type
        /// </summary>
        public string Type { get { return m_Type; } set { m_Type = value; } }

        /// <summary>
        /// Layer
        /// </summary>
        private string m_Layer = string.Empty;
        /// <summary>
        /// Gets or sets layer
        /// </summary>
        public string Layer { get { return m_Layer; } set { m_Layer = value; } }

        /// <summary>
        /// Tag
        /// </summary>
        private string m_Tag = string.Empty;
        /// <summary>
        /// Gets or sets tag
        /// </summary>
        public string Tag { get { return m_Tag; } set { m_Tag = value; } }

        /// <summary>
        /// Color
        /// </summary>
        private Color m_Color = Color.Black;
        /// <summary>
        /// Gets or sets color
        /// </summary>
        public Color Color { get { return m_Color; } set { m_Color = value; } }
        /// <summary>
        /// Transparency
        /// </summary>
        private byte m_Alpha = 255;
        /// <summary>
        /// Gets or sets transparency
        /// </summary>
        public byte Alpha { get { return m_Alpha; } set { m_Alpha = value; } }
        /// <summary>
        /// Gets color
        /// </summary>
        public Color4 Color4 { get { return new Color4(m_Color.R, m_Color.G, m_Color.B, m_Alpha); } }

        /// <summary>
        /// Visible
        /// </summary>
        private bool m_Visible = true;
        /// <summary>
        /// Gets or sets visible
        /// </summary>
        public bool Visible { get { return m_Visible; } set { m_Visible = value; } }

        /// <summary>
        /// Enabled
        /// </summary>
        private bool m_Enabled = true;
        /// <summary>
        /// Gets or sets enabled
        /// </summary>
        public bool Enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        /// <summary>
        /// Vertexes
        /// </summary>
        private Point3D[] m_Vertexes = null;
        /// <summary>
        /// Gets or sets vertexes
        /// </summary>
        public Point3D[] Vertexes { get { return m_Vertexes; } set { m_Vertexes = value; } }

        /// <summary>
        /// T
        /// </summary>
        private float m_T = 0;
        /// <summary>
        /// Gets or sets t
        /// </summary>
        public float T { get { return m_T; } set { m_T = value; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public SlabGLX()
        {

        }
        /// <summary>
        /// Constructor
        /// </summary>
        public SlabGLX(Point3D[] vertexes, float t)
        {
            // The array reference is stored as given, so later edits to its elements change every
            // derived face; T is the distance subtracted from Z to form the bottom.
            m_Vertexes = vertexes;
            m_T = t;
        }

        /// <summary>
        /// Gets top face points
        /// </summary>
        public Point3D[] TopFace { get { return m_Vertexes; } }
        /// <summary>
        /// Gets bottom face points
        /// </summary>
        public Point3D[] BottomFace
        {
            get
            {
                // A new array is built on each read, so changing it leaves Vertexes alone; e.g. a
                // top vertex (0,0,200) with T 150 gives (0,0,50). A null Vertexes makes this
                // throw.
                Point3D[] pts = new Point3D[m_Vertexes.Length];
                for(int i = 0; i < m_Vertexes.Length; i++)
                {
                    pts[i] = new Point3D(m_Vertexes[i].X, m_Vertexes[i].Y, m_Vertexes[i].Z - m_T, false);
                }
                return pts;
            }
        }
        /// <summary>
        /// Gets side face points
        /// </summary>
        public Point3D[][] SideFace
        {
            get
            {
                // One four-point quad per outline edge, so an n-vertex outline gives n sides.
                Point3D[][] pts = new Point3D[m_Vertexes.Length][];
                for (int j = 0; j < m_Vertexes.Length; j++)
                {
                    pts[j] = new Point3D[4];
                }
                for (int i = 0; i < m_Vertexes.Length; i++)
                {
                    // Each quad runs top i, top i+1, bottom i+1, bottom i, so all sides share one
                    // winding relative to the outline.
                    pts[i][0] = new Point3D(m_Vertexes[i].X, m_Vertexes[i].Y, m_Vertexes[i].Z, false);
                    if (i < m_Vertexes.Length - 1)
                    {
                        pts[i][1] = new Point3D(m_Vertexes[i + 1].X, m_Vertexes[i + 1].Y, m_Vertexes[i + 1].Z, false);
                        pts[i][2] = new Point3D(m_Vertexes[i + 1].X, m_Vertexes[i + 1].Y, m_Vertexes[i + 1].Z - m_T, false);
                    }
                    else
                    {
                        // The last edge wraps back to vertex 0, closing the outline without a
                        // repeated first point in Vertexes.
                        pts[i][1] = new Point3D(m_Vertexes[0].X, m_Vertexes[0].Y, m_Vertexes[0].Z, false);
                        pts[i][2] = new Point3D(m_Vertexes[0].X, m_Vertexes[0].Y, m_Vertexes[0].Z - m_T, false);
                    }
                    pts[i][3] = new Point3D(m_Vertexes[i].X, m_Vertexes[i].Y, m_Vertexes[i].Z - m_T, false);
                }
                return pts;
            }
        }
        /// <summary>
        /// Gets center point
        /// </summary>
        public Point3D Center {
            get
            {
                // Projects the outline onto XY; Z is ignored until the result takes the first
                // vertex's Z.
                PointF[] pts = new PointF[m_Vertexes.Length];
                for(int i = 0; i < pts.Length; i++)
                {
                    pts[i] = new PointF(m_Vertexes[i].X, m_Vertexes[i].Y);
                }

                float totalArea = 0;
                float totalX = 0;
                float totalY = 0;

                // Fans triangles from vertex 0 and weights each centroid by its signed area; e.g.
                // the square (0,0),(10,0),(10,10),(0,10) gives two triangles of area 50 with
                // centroids (6.67,3.33) and (3.33,6.67), so the center is (5,5).
                for(int i = 2; i < pts.Length; i++)
                {
                    float area = GetTriangleArea(pts[0], pts[i - 1], pts[i]);
                    PointF p = GetTriangleGravityCenter(pts[0], pts[i - 1], pts[i]);
                    totalX += area * p.X;
                    totalY += area * p.Y;
                    totalArea += area;
                }

                // Signed areas let a clockwise outline give a negative total that cancels in the
                // division; fewer than three vertices or a zero-area outline leave totalArea 0,
                // and the float division yields NaN or infinity instead of throwing.
                return new Point3D(totalX / totalArea, totalY / totalArea, m_Vertexes[0].Z, false);
            }
        } 

        /// <summary>
        /// Gets top face string
        /// </summary>
        public string TopFaceString
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                Point3D[] top = TopFace;
                for(int i = 0; i < top.Length; i++)
                {
                    // Points are joined with "|" and no trailing separator, each written through
                    // Point3D.PointString.
                    sb.Append(top[i].PointString);
                    if (i < top.Length - 1) sb.Append("|");
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// Gets bottom face string
        /// </summary>
        public string BottomFaceString
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Same format as TopFaceString, applied to the lowered copy.
                Point3D[] top = BottomFace;
                for (int i = 0; i < top.Length; i++)
                {
                    sb.Append(top[i].PointString);
                    if (i < top.Length - 1) sb.Append("|");
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// Gets side face string
        /// </summary>
        public string SideFaceString
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                Point3D[][] sides = SideFace;
                for (int i = 0; i < sides.Length; i++)
                {
                    Point3D[] s = sides[i];
                    // Each side is prefixed by its index and a colon and ends with a newline,
                    // giving one line per outline edge.
                    sb.Append(i.ToString() + ":");
                    for (int j = 0; j < s.Length; j++)
                    {
                        sb.Append(s[j].PointString);
                        if (j < s.Length - 1) sb.Append("|");
                    }
                    sb.Append("\n");
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Gets vertices
        /// </summary>
        /// <param name="isVbo">VBO Mode</param>
        /// <returns></returns>
        public List<float> GetVertices(bool isVbo)
        {
            // Per vertex the list holds X, Y, Z, followed by the face normal's X, Y, Z only when
            // isVbo is true, so the stride is 6 floats in VBO mode and 3 otherwise.
            List<float> listData = new List<float>();

            // Top first, then bottom, then each side quad: top and bottom give n vertices each and
            // the sides 4n, so an n-gon yields 6n vertices.
            Point3D[] topFacePoints = TopFace;
            // One normal per face, repeated on every vertex of that face, so each face shades
            // flat.
            Vector3 topFaceNormal = OpenGLX.GetNormal(topFacePoints);

            for (int i = 0; i < topFacePoints.Length; i++)
            {
                listData.Add(topFacePoints[i].X);
                listData.Add(topFacePoints[i].Y);
                listData.Add(topFacePoints[i].Z);
                if (isVbo)
                {
                    listData.Add(topFaceNormal.X);
                    listData.Add(topFaceNormal.Y);
                    listData.Add(topFaceNormal.Z);
                }
            }

            Point3D[] bottomFacePoints = BottomFace;
            // The bottom keeps the top's point order, so its normal comes from the same winding as
            // the top's.
            Vector3 bottomFaceNormal = OpenGLX.GetNormal(bottomFacePoints);

            for (int i = 0; i < bottomFacePoints.Length; i++)
            {
                listData.Add(bottomFacePoints[i].X);
                listData.Add(bottomFacePoints[i].Y);
                listData.Add(bottomFacePoints[i].Z);
                if (isVbo)
                {
                    listData.Add(bottomFaceNormal.X);
                    listData.Add(bottomFaceNormal.Y);
                    listData.Add(bottomFaceNormal.Z);
                }
            }

            Point3D[][] sidePoints = SideFace;
            for (int k = 0; k < sidePoints.Length; k++)
            {
                Point3D[] sidePointArray = sidePoints[k];
                Vector3 sideNormal = OpenGLX.GetNormal(sidePointArray);
                for (int j = 0; j < sidePointArray.Length; j++)
                {
                    listData.Add(sidePointArray[j].X);
                    listData.Add(sidePointArray[j].Y);
                    listData.Add(sidePointArray[j].Z);
                    if (isVbo)
                    {
                        listData.Add(sideNormal.X);
                        listData.Add(sideNormal.Y);
                        listData.Add(sideNormal.Z);
                    }
                }
            }
            return listData;
        }

        /// <summary>
        /// Gets point of gravity center
        /// </summary>
        /// <param name="p1">1st point</param>
        /// <param name="p2">2nd point</param>
        /// <param name="p3">3rd point</param>
        /// <returns></returns>
        private PointF GetTriangleGravityCenter(PointF p1, PointF p2, PointF p3)
        {
            // Mean of the three corners' coordinates.
            return new PointF((p1.X + p2.X + p3.X) / 3.0f, (p1.Y + p2.Y + p3.Y) / 3.0f);
        }
        /// <summary>
        /// Gets triangle area
        /// </summary>
        /// <param name="p1">1st point</param>
        /// <param name="p2">2nd point</param>
        /// <param name="p3">3rd point</param>
        /// <returns></returns>
        private float GetTriangleArea(PointF p1, PointF p2, PointF p3){
            // Half the 2D cross product of p1→p2 and p1→p3, positive for counter-clockwise order
            // and negative for clockwise; e.g. (0,0),(10,0),(10,10) gives 50.
            return ((p2.X - p1.X) * (p3.Y - p1.Y) - (p2.Y - p1.Y) * (p3.X - p1.X)) / 2.0f;
        }
    }
}
