/*
 * Builds the float vertex data for a bent bar of constant diameter by chaining straight PipeGLX
 * segments between given points and joining them at the inner corners with TaurusGLX arcs of
 * radius BendR. GetVertices picks a generator from the shape code and the horizontal flag. Each
 * generator checks the point count, then pulls every straight segment back from its corner point
 * by the bend radius (or a fraction of it) so the arc can fill the gap. It then appends pipe data
 * and arc data to the returned list, and the pipes' end data to the caller's lstEnd. The isVbo
 * flag switches every piece between its GetVbo/GetEndVbo and GetVertices/GetEndVertices outputs.
 * Diameter, color, BendR and the points are read fresh on every call, so they must be set before a
 * generator runs.
 */
using System.Collections.Generic;
using OpenTK.Graphics.OpenGL;

namespace SYRALIO
{
    public class JointBarGLX
    {
        /// <summary>
        /// Used only as the suffix of the error message rethrown by GetVertices, so the caller sees
        /// which class and method failed.
        /// </summary>
        private string m_ClassName = "JointBarGLX";

        private string m_Name = string.Empty;
        private string m_Type = string.Empty;
        private string m_Layer = string.Empty;
        private string m_Tag = string.Empty;

        /// <summary>
        /// Passed unchanged to every pipe and torus this class builds; the alpha byte is kept apart
        /// and only joins the color in the Color4 property.
        /// </summary>
        private System.Drawing.Color m_Color = System.Drawing.Color.Black;
        /// <summary>
        /// Full byte range 0–255, where 255 is the default; only Color4 reads it.
        /// </summary>
        private byte m_Alpha = 255;
        private bool m_Visible = true;
        private bool m_Enabled = true;
        /// <summary>
        /// Gates which shape families GetVertices will build: C, U and Z need true, H and O need
        /// false, and S ignores it.
        /// </summary>
        private bool m_IsHorizontal = true;

        /// <summary>
        /// Compared by exact, case-sensitive string equality in every generator, so "c1" or "C1 "
        /// matches no branch and yields an empty list.
        /// </summary>
        private string m_ShapeCode = string.Empty;
        /// <summary>
        /// The full diameter, handed as is to each pipe and torus; the R property derives the half
        /// value from it.
        /// </summary>
        private float m_Diameter = 0f;
        private Point3D m_Point = Point3D.Null;
        /// <summary>
        /// Ordered path points: index 0 is the free start, the last index is the free end, and any
        /// points between are the corners where arcs are placed. S needs exactly 2, C needs 3, and
        /// H, O, U and Z need 4; any other count makes the generator return an empty list.
        /// </summary>
        private Point3D[] m_Points = null;
        private float[] m_Length = null;
        /// <summary>
        /// Used both as the torus radius and as the distance each straight segment is pulled back
        /// from a corner point. With the default 20, a leg meeting a corner at (0,0,0) stops 20
        /// short of it, and the arc center sits 20 off along both axes of the bend.
        /// </summary>
        private float m_BendR = 20.0f;

        /// <summary>
        /// Leaves the shape code empty, so GetVertices matches no family and returns an empty list
        /// until ShapeCode is set.
        /// </summary>
        public JointBarGLX() { }

        /// <summary>
        /// The points array is stored by reference, so later changes to its elements by the caller
        /// show up in the next generated geometry.
        /// </summary>
        public JointBarGLX(string shapeCode, string diameter, Point3D[] points, bool isHorizontal)
        {
            this.m_ShapeCode = shapeCode;
            // Strips every uppercase "D" before parsing, so "D13" becomes 13. float.Parse follows
            // the current culture's decimal separator, and text that is still not a number after
            // the strip (for example "d13") throws a FormatException out of the constructor. A
            // null diameter throws when Replace is called on it.
            this.m_Diameter = float.Parse(diameter.Replace("D", ""));
            this.m_Points = points;
            this.m_IsHorizontal = isHorizontal;
        }

        /// <summary>
        /// Stores the single point in m_Point and leaves m_Points at its default.
        /// </summary>
        public JointBarGLX(string shapeCode, string diameter, Point3D point, bool isHorizontal)
        {
            this.m_ShapeCode = shapeCode;
            // Parses the diameter the same way as the other constructor: every "D" is removed,
            // then the rest must parse as a float.
            this.m_Diameter = float.Parse(diameter.Replace("D", ""));
            this.m_Point = point;
            this.m_IsHorizontal = isHorizontal;
        }

        public string Name
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }

        public string Type
        {
            get { return this.m_Type; }
            set { this.m_Type = value; }
        }

        public string Layer
        {
            get { return this.m_Layer; }
            set { this.m_Layer = value; }
        }

        public string Tag
        {
            get { return this.m_Tag; }
            set { this.m_Tag = value; }
        }

        public System.Drawing.Color Color
        {
            get { return this.m_Color; }
            set { this.m_Color = value; }
        }

        public byte Alpha
        {
            get { return this.m_Alpha; }
            set { this.m_Alpha = value; }
        }

        /// <summary>
        /// Built anew on every read from the byte overload, which scales each channel by 1/255: a
        /// color of (255, 0, 0) with alpha 128 gives roughly (1.0, 0.0, 0.0, 0.502).
        /// </summary>
        public OpenTK.Mathematics.Color4 Color4
        {
            get { return new OpenTK.Mathematics.Color4(m_Color.R, m_Color.G, m_Color.B, m_Alpha); }
        }

        public bool Visible
        {
            get { return this.m_Visible; }
            set { this.m_Visible = value; }
        }

        public bool Enabled
        {
            get { return this.m_Enabled; }
            set { this.m_Enabled = value; }
        }

        public string ShapeCode
        {
            get { return this.m_ShapeCode; }
            set { this.m_ShapeCode = value; }
        }

        public float Diameter
        {
            get { return this.m_Diameter; }
            set { this.m_Diameter = value; }
        }

        /// <summary>
        /// Half the diameter, recomputed on each read: a diameter of 13 gives 6.5. The generators
        /// pass the full diameter rather than this value.
        /// </summary>
        public float R
        {
            get { return this.m_Diameter / 2.0f; }
        }

        /// <summary>
        /// Read by the generators on each call, so a change applies to the next build. At 0 every
        /// pulled-back point lands on its corner and each torus gets radius 0; a negative value
        /// flips every offset to the other side of the corner.
        /// </summary>
        public float BendR
        {
            get { return this.m_BendR; }
            set { this.m_BendR = value; }
        }

        /// <summary>
        /// Dispatches on the shape-code family and returns that generator's list. An unknown code,
        /// or a known code with the wrong orientation, returns a new empty list and leaves lstEnd
        /// untouched. lstEnd is appended to and never cleared, so data from earlier calls stays in
        /// it. It must be non-null whenever a shape is actually produced.
        /// </summary>
        public List<float> GetVertices(List<float> lstEnd, bool isVbo)
        {
            try
            {
                // Returned unchanged when no branch below matches, which gives the empty result
                // for unknown or mismatched codes.
                List<float> lst = new List<float>();

                // Straight bars are built whatever the orientation flag says.
                if (this.m_ShapeCode == "S1" || this.m_ShapeCode == "S2" || this.m_ShapeCode == "S3" || this.m_ShapeCode == "S4")
                {
                    lst = this.GetVerticesOfS(lstEnd, isVbo);
                }
                else if (this.m_ShapeCode == "C1" || this.m_ShapeCode == "C2" || this.m_ShapeCode == "C3" || this.m_ShapeCode == "C4" || this.m_ShapeCode == "C5" || this.m_ShapeCode == "C6" || this.m_ShapeCode == "C7" || this.m_ShapeCode == "C8")
                {
                    // A C code with the flag false falls through and returns empty; the C geometry
                    // only offsets X and Y, so it is laid out in a plane of constant Z.
                    if (this.m_IsHorizontal) lst = this.GetVerticesOfC_H(lstEnd, isVbo);
                }
                else if (this.m_ShapeCode == "H1" || this.m_ShapeCode == "H2" || this.m_ShapeCode == "H3" || this.m_ShapeCode == "H4")
                {
                    // H shapes are built only when the flag is false; their bends run through Z.
                    if (!this.m_IsHorizontal) lst = this.GetVerticesOfH(lstEnd, isVbo);
                }
                else if (this.m_ShapeCode == "O1" || this.m_ShapeCode == "O2" || this.m_ShapeCode == "O3" || this.m_ShapeCode == "O4" || this.m_ShapeCode == "O5" || this.m_ShapeCode == "O6" || this.m_ShapeCode == "O7" || this.m_ShapeCode == "O8")
                {
                    // O shapes also need the flag false, since both of their arcs turn out of the
                    // XY plane.
                    if (!this.m_IsHorizontal) lst = this.GetVerticesOfO(lstEnd, isVbo);
                }
                else if (this.m_ShapeCode == "U1" || this.m_ShapeCode == "U2" || this.m_ShapeCode == "U3" || this.m_ShapeCode == "U4")
                {
                    // U shapes are built only when horizontal; all of their offsets stay in X and
                    // Y.
                    if (this.m_IsHorizontal) lst = this.GetVerticesOfU_H(lstEnd, isVbo);
                }
                else if (this.m_ShapeCode == "Z1" || this.m_ShapeCode == "Z2" || this.m_ShapeCode == "Z3" || this.m_ShapeCode == "Z4")
                {
                    // Z shapes are built only when horizontal, like C and U.
                    if (this.m_IsHorizontal) lst = this.GetVerticesOfZ_H(lstEnd, isVbo);
                }

                return lst;
            }
            catch (System.Exception err)
            {
                // The generators already rethrow with the bare message, so a failure inside one
                // surfaces as, for example, "Object reference not set to an instance of an
                // object.(JointBarGLX.GetVertices)". Only the message text is carried over, not
                // the original exception type or stack trace.
                throw new System.ApplicationException(err.Message + "(" + this.m_ClassName + ".GetVertices)");
            }
        }

        /// <summary>
        /// Emits one straight pipe between the two stored points, capped at both ends. With any
        /// other point count it returns an empty list and adds nothing to lstEnd; a null points
        /// array throws and is rewrapped below.
        /// </summary>
        public List<float> GetVerticesOfS(List<float> lstEnd, bool isVbo)
        {
            try
            {
                List<float> lst = new List<float>();

                if (this.m_Points.Length == 2)
                {
                    Point3D p1 = this.m_Points[0];
                    Point3D p2 = this.m_Points[1];

                    // The pipe runs the full length from point 0 to point 1; with no corner, BendR
                    // plays no part here.
                    PipeGLX pipe = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                    // Both ends are capped because this single pipe is the whole bar; in the bent
                    // shapes only the outermost ends get caps.
                    pipe.CloseStart = true;
                    pipe.CloseEnd = true;

                    // The flag chooses which of the pipe's two output forms feeds both lists; the
                    // main list and lstEnd always use the same form.
                    if(isVbo)
                    {
                        lst.AddRange(pipe.GetVbo());
                        lstEnd.AddRange(pipe.GetEndVbo());
                    }
                    else
                    {
                        lst.AddRange(pipe.GetVertices());
                        lstEnd.AddRange(pipe.GetEndVertices());
                    }
                }

                return lst;
            }
            catch (System.Exception err)
            {
                // Rewraps with the message alone; GetVertices adds its own suffix when it is the
                // caller.
                throw new System.ApplicationException(err.Message);
            }
        }

        /// <summary>
        /// Builds a single right-angle bend: a leg from point 0 toward corner point 1, a 90-degree
        /// torus at the corner, and a leg on to point 2. All offsets are in X and Y, with Z taken
        /// from point 1 for the arc and the pulled-back ends. The four branches differ only in
        /// which sides of the corner the two legs lie on.
        /// </summary>
        public List<float> GetVerticesOfC_H(List<float> lstEnd, bool isVbo)
        {
            try
            {
                List<float> lst = new List<float>();

                // Filled by whichever branch matches; the array itself always exists, so only its
                // contents and the torus decide whether output is produced.
                PipeGLX[] pipe = new PipeGLX[2];
                // Stays null unless one of the four branches below matches, which keeps the result
                // empty for codes this method does not handle when it is called directly.
                TaurusGLX taurus = null;

                // Exactly three points are required: start, corner and end. Otherwise nothing is
                // built.
                if (this.m_Points.Length == 3)
                {
                    // First leg on the +Y side of the corner, second leg leaving along +X. With
                    // corner (0,0,0) and BendR 20: the first pipe stops at (0,20,0), the arc
                    // center is (20,20,0), and the second pipe starts at (20,0,0). Both pipe ends
                    // lie exactly 20 from the center, so the arc spans the gap.
                    if (this.m_ShapeCode == "C1" || this.m_ShapeCode == "C5")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        // Pulled back along +Y by BendR so the first pipe stops where the arc
                        // begins instead of at the corner.
                        p2 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        // The center is offset diagonally by BendR on both axes, which puts it the
                        // bend radius away from both leg ends.
                        Point3D bp = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        // The start and end differ by 90, matching the right-angle turn; the pairs
                        // in the other branches are the same span shifted to the quadrant facing
                        // their legs.
                        float start = 180.0f; float end = 270.0f;
                        taurus = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24);

                        // The second leg starts BendR along +X from the corner and runs to point 2
                        // at full length.
                        p1 = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y, this.m_Points[2].Z);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                    }
                    else if (this.m_ShapeCode == "C2" || this.m_ShapeCode == "C6")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y - this.m_BendR, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        Point3D bp = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y - this.m_BendR, this.m_Points[1].Z);
                        float start = 90.0f; float end = 180.0f;
                        taurus = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24);

                        p1 = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y, this.m_Points[2].Z);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                    }
                    else if (this.m_ShapeCode == "C3" || this.m_ShapeCode == "C7")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X - this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        Point3D bp = new Point3D(this.m_Points[1].X - this.m_BendR, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        float start = 270.0f; float end = 360.0f;
                        taurus = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24);

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y, this.m_Points[2].Z);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                    }
                    else if (this.m_ShapeCode == "C4" || this.m_ShapeCode == "C8")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X - this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        Point3D bp = new Point3D(this.m_Points[1].X - this.m_BendR, this.m_Points[1].Y - this.m_BendR, this.m_Points[1].Z);
                        float start = 0.0f; float end = 90.0f;
                        taurus = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24);

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y - this.m_BendR, this.m_Points[1].Z);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y, this.m_Points[2].Z);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                    }

                    // The pipe array is never null here, so this test rests on the torus having
                    // been built by one of the branches above.
                    if (pipe != null && taurus != null)
                    {
                        // Only the free ends are capped; the ends meeting the arc stay open so the
                        // pieces join without an internal cap.
                        pipe[0].CloseStart = true;
                        pipe[1].CloseEnd = true;

                        // The output order is first pipe, second pipe, then arc. Code that splits
                        // the buffer per piece relies on this order.
                        if(isVbo)
                        {
                            lst.AddRange(pipe[0].GetVbo());
                            lstEnd.AddRange(pipe[0].GetEndVbo());

                            lst.AddRange(pipe[1].GetVbo());
                            lstEnd.AddRange(pipe[1].GetEndVbo());

                            // The torus adds to the main list only; lstEnd holds pipe end data
                            // alone.
                            lst.AddRange(taurus.GetVbo());
                        }
                        else
                        {
                            lst.AddRange(pipe[0].GetVertices());
                            lstEnd.AddRange(pipe[0].GetEndVertices());

                            lst.AddRange(pipe[1].GetVertices());
                            lstEnd.AddRange(pipe[1].GetEndVertices());

                            lst.AddRange(taurus.GetVertices());
                        }
                        
                    }
                }

                return lst;
            }
            catch (System.Exception err)
            {
                // Rewraps with the bare message, as the other generators do.
                throw new System.ApplicationException(err.Message);
            }
        }

        public List<float> GetVerticesOfL_V(List<float> lstEnd, bool isVbo)
        {
            try
            {
                List<float> lst = new List<float>();

                return lst;
            }
            catch (System.Exception err)
            {
                throw new System.ApplicationException(err.Message);
            }
        }

        /// <summary>
        /// Builds a bar with two 45-degree bends at points 1 and 2: an outer leg, a diagonal middle
        /// leg, and another outer leg, all in one plane. H1 and H2 keep Y fixed and bend in X and
        /// Z; H3 and H4 keep X fixed and bend in Y and Z. It is only reached through GetVertices
        /// when the horizontal flag is false.
        /// </summary>
        public List<float> GetVerticesOfH(List<float> lstEnd, bool isVbo)
        {
            try
            {
                List<float> lst = new List<float>();

                PipeGLX[] pipe = new PipeGLX[3];
                TaurusGLX[] taurus = new TaurusGLX[2];

                // Four points are required: start, two corners and end. Any other count returns
                // empty.
                if(this.m_Points.Length == 4) 
                {
                    // This factor times BendR and the other factor gives the per-axis offset of
                    // the diagonal leg's ends from a corner. With BendR 20: 0.707 × 0.414 × 20 ≈
                    // 5.854 on each of the two bend axes.
                    float cosValue = 0.707f;
                    // This factor times BendR is how far an outer leg stops short of its corner
                    // along its own axis. With BendR 20 that is 0.414 × 20 = 8.28.
                    float cotValue = 0.414f;

                    // First leg along X, then a diagonal leg rising in +X and +Z, then a last leg
                    // along X. With BendR 20, the first pipe stops 8.28 before point 1 in X, and
                    // the arc center sits at (x1−8.28, y1, z1+20). The diagonal starts at
                    // (x1+5.854, y1, z1+5.854), which is about (14.13, −14.15) from that center in
                    // X and Z, a distance of about 20. So both arc ends lie on the bend radius.
                    if(this.m_ShapeCode == "H1")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X - cotValue * this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        // Only the outermost start is capped, because the other end of this pipe
                        // meets the first arc.
                        pipe[0].CloseStart = true;

                        // Placed BendR above the pulled-back end in Z, so the straight leg ends
                        // exactly one radius from the center.
                        Point3D bp = new Point3D(this.m_Points[1].X - cotValue * this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z + this.m_BendR);
                        float start = 270.0f; float end = 315.0f;
                        // The rotation (−90,0,0) is the one every generator here pairs with arcs
                        // whose center is offset in X and Z; arcs offset in Y and Z get (0,−90,0),
                        // and arcs in X and Y get (0,0,0).
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, -90, 0, 0, start, end, false, false, 24, 24);

                        // The diagonal is trimmed by the same amount in X and Z at both ends, so
                        // its direction is set by points 1 and 2 and only its length shrinks.
                        p1 = new Point3D(this.m_Points[1].X + cosValue * cotValue * this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z + cosValue * cotValue * this.m_BendR);
                        p2 = new Point3D(this.m_Points[2].X - cosValue * cotValue * this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z - cosValue * cotValue * this.m_BendR);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        // The second center mirrors the first: 8.28 past point 2 in X and 20 below
                        // it in Z. The diagonal's end, (x2−5.854, z2−5.854), is again about 20
                        // from it.
                        bp = new Point3D(this.m_Points[2].X + cotValue * this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z - this.m_BendR);
                        start = 90.0f; end = 135.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, -90, 0, 0, start, end, false, false, 24, 24);

                        // The last leg starts where the second arc ends, 8.28 past point 2 along
                        // X, and runs to point 3 with its far end capped.
                        p1 = new Point3D(this.m_Points[2].X + cotValue * this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "H2")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X - cotValue * this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X - cotValue * this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        // The start and end differ by 45, as in every H branch, matching the angle
                        // between an outer leg and the diagonal.
                        float start = 45.0f; float end = 90.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, -90, 0, 0, start, end, false, false, 24, 24);

                        // The Z offsets are reversed compared with H1 (−Z at point 1, +Z at point
                        // 2), which tilts the trimmed middle leg downward.
                        p1 = new Point3D(this.m_Points[1].X + cosValue * cotValue * this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z - cosValue * cotValue * this.m_BendR);
                        p2 = new Point3D(this.m_Points[2].X - cosValue * cotValue * this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z + cosValue * cotValue * this.m_BendR);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X + cotValue * this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        start = 225.0f; end = 270.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, -90, 0, 0, start, end, false, false, 24, 24);

                        p1 = new Point3D(this.m_Points[2].X + cotValue * this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "H3")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y - cotValue * this.m_BendR, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X, this.m_Points[1].Y - cotValue * this.m_BendR, this.m_Points[1].Z - this.m_BendR);
                        float start = 135.0f; float end = 180.0f;
                        // The rotation switches to (0,−90,0) because this bend lies in Y and Z
                        // rather than X and Z.
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, -90, 0, start, end, false, false, 24, 24);

                        // The diagonal starts 5.854 up in Y and 5.854 down in Z from point 1 (with
                        // BendR 20) and ends the same amounts the other way from point 2.
                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + cosValue * cotValue * this.m_BendR, this.m_Points[1].Z - cosValue * cotValue * this.m_BendR);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y - cosValue * cotValue * this.m_BendR, this.m_Points[2].Z + cosValue * cotValue * this.m_BendR);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X, this.m_Points[2].Y + cotValue * this.m_BendR, this.m_Points[2].Z + this.m_BendR);
                        start = 315.0f; end = 360.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, -90, 0, start, end, false, false, 24, 24);

                        p1 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y + cotValue * this.m_BendR, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "H4")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y - cotValue * this.m_BendR, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X, this.m_Points[1].Y - cotValue * this.m_BendR, this.m_Points[1].Z + this.m_BendR);
                        float start = 0.0f; float end = 45.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, -90, 0, start, end, false, false, 24, 24);

                        // Both Y and Z offsets at point 1 are positive here, and both are negative
                        // at point 2, giving the rising diagonal.
                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + cosValue * cotValue * this.m_BendR, this.m_Points[1].Z + cosValue * cotValue * this.m_BendR);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y - cosValue * cotValue * this.m_BendR, this.m_Points[2].Z - cosValue * cotValue * this.m_BendR);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X, this.m_Points[2].Y + cotValue * this.m_BendR, this.m_Points[2].Z - this.m_BendR);
                        start = 180.0f; end = 225.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, -90, 0, start, end, false, false, 24, 24);

                        p1 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y + cotValue * this.m_BendR, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }

                    // All five pieces must exist. Each H branch fills all of them, so only a code
                    // outside H1–H4, reachable by calling this public method directly, leaves the
                    // list empty.
                    if (pipe[0] != null && pipe[1] != null && pipe[2] != null && taurus[0] != null && taurus[1] != null)
                    {
                        // The output order is the three pipes, then the two arcs; lstEnd gets one
                        // entry group per pipe, in pipe order.
                        if(isVbo)
                        {
                            lst.AddRange(pipe[0].GetVbo());
                            lstEnd.AddRange(pipe[0].GetEndVbo());

                            lst.AddRange(pipe[1].GetVbo());
                            lstEnd.AddRange(pipe[1].GetEndVbo());

                            lst.AddRange(pipe[2].GetVbo());
                            lstEnd.AddRange(pipe[2].GetEndVbo());

                            lst.AddRange(taurus[0].GetVbo());
                            lst.AddRange(taurus[1].GetVbo());
                        }
                        else
                        {
                            lst.AddRange(pipe[0].GetVertices());
                            lstEnd.AddRange(pipe[0].GetEndVertices());

                            lst.AddRange(pipe[1].GetVertices());
                            lstEnd.AddRange(pipe[1].GetEndVertices());

                            lst.AddRange(pipe[2].GetVertices());
                            lstEnd.AddRange(pipe[2].GetEndVertices());

                            lst.AddRange(taurus[0].GetVertices());
                            lst.AddRange(taurus[1].GetVertices());
                        }
                    }
                }

                return lst;
            }
            catch (System.Exception err)
            {
                // Rewraps with the message only, dropping the original exception type.
                throw new System.ApplicationException(err.Message);
            }
        }

        /// <summary>
        /// Builds a bar with two right-angle bends that lie in different planes, so the result
        /// leaves any single plane. The middle leg always runs along Z, from BendR below point 1 to
        /// BendR above point 2. The first and last legs run along X or Y, depending on the code. It
        /// is only reached through GetVertices when the horizontal flag is false.
        /// </summary>
        public List<float> GetVerticesOfO(List<float> lstEnd, bool isVbo)
        {
            try
            {
                List<float> lst = new List<float>();

                PipeGLX[] pipe = new PipeGLX[3];
                TaurusGLX[] taurus = new TaurusGLX[2];

                // Four points are required; any other count leaves both lists as they were.
                if (this.m_Points.Length == 4)
                {
                    // First leg on the +X side of point 1, last leg on the +Y side of point 2.
                    // With point 1 (0,0,0), point 2 (0,0,−100) and BendR 20: the first pipe stops
                    // at (20,0,0), the first center is (20,0,−20), and the middle runs (0,0,−20)
                    // to (0,0,−80). The second center is (0,20,−80), and the last pipe starts at
                    // (0,20,−100).
                    if (this.m_ShapeCode == "O1")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        // The first arc is centered BendR off in X and Z, so it turns the X leg
                        // into the Z leg; both joining ends are exactly BendR from this point.
                        Point3D bp = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        float start = 90.0f; float end = 180.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, -90, 0, 0, start, end, false, false, 24, 24);

                        // This trim is the same in every O branch: the middle leg loses BendR at
                        // each end along Z. If points 1 and 2 are less than 2 × BendR apart in Z,
                        // the pipe's start and end swap order or coincide.
                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        // The second arc is centered BendR off in Y and Z, so it turns the Z leg
                        // into the Y leg; hence the (0,−90,0) rotation below.
                        bp = new Point3D(this.m_Points[2].X, this.m_Points[2].Y + this.m_BendR, this.m_Points[2].Z + this.m_BendR);
                        start = 270.0f; end = 360.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, -90, 0, start, end, false, false, 24, 24);

                        p1 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y + this.m_BendR, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "O2")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        float start = 90.0f; float end = 180.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, -90, 0, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z + this.m_BendR);
                        // The start and end differ by 90 as in every O arc; only the quadrant
                        // changes to face the −Y leg.
                        start = 0.0f; end = 90.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, -90, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "O3")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X - this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X - this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        // Facing the −X leg moves the first arc's span to 0–90, compared with
                        // 90–180 in O1 and O2.
                        float start = 0.0f; float end = 90.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, -90, 0, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X, this.m_Points[2].Y + this.m_BendR, this.m_Points[2].Z + this.m_BendR);
                        start = 270.0f; end = 360.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, -90, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y + this.m_BendR, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "O4")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X - this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X - this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        float start = 0.0f; float end = 90.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, -90, 0, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z + this.m_BendR);
                        start = 0.0f; end = 90.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, -90, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "O5")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z - this.m_BendR);
                        float start = 180.0f; float end = 270.0f;
                        // This first arc is offset in Y and Z, so it takes the (0,−90,0) rotation
                        // that O1–O4 used for their second arc.
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, -90, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X + this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        start = 180.0f; end = 270.0f;
                        // The second arc is offset in X and Z and takes the (−90,0,0) rotation.
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, -90, 0, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X + this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "O6")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y - this.m_BendR, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        // The center moves to BendR below point 1 in Y, with the span shifted to
                        // 90–180 to face the −Y leg.
                        Point3D bp = new Point3D(this.m_Points[1].X, this.m_Points[1].Y - this.m_BendR, this.m_Points[1].Z - this.m_BendR);
                        float start = 90.0f; float end = 180.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, -90, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X + this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        start = 180.0f; end = 270.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, -90, 0, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X + this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "O7")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z - this.m_BendR);
                        float start = 180.0f; float end = 270.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, -90, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        start = 270.0f; end = 360.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, -90, 0, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "O8")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y - this.m_BendR, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X, this.m_Points[1].Y - this.m_BendR, this.m_Points[1].Z - this.m_BendR);
                        float start = 90.0f; float end = 180.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, -90, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y, this.m_Points[1].Z - this.m_BendR);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z + this.m_BendR);
                        start = 270.0f; end = 360.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, -90, 0, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }

                    // All five pieces are required; a direct call with a code other than O1–O8
                    // leaves them null and returns empty.
                    if (pipe[0] != null && pipe[1] != null && pipe[2] != null && taurus[0] != null && taurus[1] != null)
                    {
                        // The pieces are appended as pipes 0, 1, 2 and then both arcs, matching
                        // the other multi-bend generators.
                        if(isVbo)
                        {
                            lst.AddRange(pipe[0].GetVbo());
                            lstEnd.AddRange(pipe[0].GetEndVbo());

                            lst.AddRange(pipe[1].GetVbo());
                            lstEnd.AddRange(pipe[1].GetEndVbo());

                            lst.AddRange(pipe[2].GetVbo());
                            lstEnd.AddRange(pipe[2].GetEndVbo());

                            lst.AddRange(taurus[0].GetVbo());
                            lst.AddRange(taurus[1].GetVbo());
                        }
                        else
                        {
                            lst.AddRange(pipe[0].GetVertices());
                            lstEnd.AddRange(pipe[0].GetEndVertices());

                            lst.AddRange(pipe[1].GetVertices());
                            lstEnd.AddRange(pipe[1].GetEndVertices());

                            lst.AddRange(pipe[2].GetVertices());
                            lstEnd.AddRange(pipe[2].GetEndVertices());

                            lst.AddRange(taurus[0].GetVertices());
                            lst.AddRange(taurus[1].GetVertices());
                        }
                        
                    }
                }

                return lst;
            }
            catch (System.Exception err)
            {
                // Rewraps with the message only.
                throw new System.ApplicationException(err.Message);
            }
        }

        /// <summary>
        /// Builds a bar with two right-angle bends in the XY plane, where the first and last legs
        /// leave the middle leg on the same side. U1 and U2 have a middle leg along X with outer
        /// legs on +Y or −Y. U3 and U4 have a middle leg along Y with outer legs on −X or +X. It is
        /// only reached through GetVertices when horizontal.
        /// </summary>
        public List<float> GetVerticesOfU_H(List<float> lstEnd, bool isVbo)
        {
            try
            {
                List<float> lst = new List<float>();

                PipeGLX[] pipe = new PipeGLX[3];
                TaurusGLX[] taurus = new TaurusGLX[2];

                // Four points are required: start, two corners and end.
                if (this.m_Points.Length == 4)
                {
                    // Both outer legs on the +Y side. With point 1 (0,0,0), point 2 (100,0,0) and
                    // BendR 20: the first pipe stops at (0,20,0), the first center is (20,20,0),
                    // and the middle runs (20,0,0) to (80,0,0). The second center is (80,20,0),
                    // and the last pipe starts at (100,20,0).
                    if (this.m_ShapeCode == "U1")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        float start = 180.0f; float end = 270.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        // The middle leg is trimmed by BendR at both corners. If points 1 and 2
                        // are only 30 apart in X, it would run backwards from (20,0,0) to
                        // (10,0,0).
                        p2 = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y + this.m_BendR, this.m_Points[2].Z);
                        start = 270.0f; end = 360.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y + this.m_BendR, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "U2")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y - this.m_BendR, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y - this.m_BendR, this.m_Points[1].Z);
                        float start = 90.0f; float end = 180.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        p2 = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        start = 0.0f; end = 90.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "U3")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X - this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X - this.m_BendR, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        float start = 270.0f; float end = 360.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        start = 0.0f; end = 90.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "U4")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        float start = 180.0f; float end = 270.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X + this.m_BendR, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        start = 90.0f; end = 180.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X + this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }

                    // All five pieces are required; a direct call with a code outside U1–U4
                    // returns an empty list.
                    if (pipe[0] != null && pipe[1] != null && pipe[2] != null && taurus[0] != null && taurus[1] != null)
                    {
                        // The output order is pipes then arcs; lstEnd receives only pipe end data,
                        // in pipe order.
                        if (isVbo)
                        {
                            lst.AddRange(pipe[0].GetVbo());
                            lstEnd.AddRange(pipe[0].GetEndVbo());

                            lst.AddRange(pipe[1].GetVbo());
                            lstEnd.AddRange(pipe[1].GetEndVbo());

                            lst.AddRange(pipe[2].GetVbo());
                            lstEnd.AddRange(pipe[2].GetEndVbo());

                            lst.AddRange(taurus[0].GetVbo());
                            lst.AddRange(taurus[1].GetVbo());
                        }
                        else
                        {
                            lst.AddRange(pipe[0].GetVertices());
                            lstEnd.AddRange(pipe[0].GetEndVertices());

                            lst.AddRange(pipe[1].GetVertices());
                            lstEnd.AddRange(pipe[1].GetEndVertices());

                            lst.AddRange(pipe[2].GetVertices());
                            lstEnd.AddRange(pipe[2].GetEndVertices());

                            lst.AddRange(taurus[0].GetVertices());
                            lst.AddRange(taurus[1].GetVertices());
                        }
                    }
                }

                return lst;
            }
            catch (System.Exception err)
            {
                // Rewraps with the message only.
                throw new System.ApplicationException(err.Message);
            }
        }

        /// <summary>
        /// Builds a bar with two right-angle bends in the XY plane, where the first and last legs
        /// leave the middle leg on opposite sides; the matching U codes have them on the same side.
        /// Z1 and Z2 have a middle leg along X, and Z3 and Z4 a middle leg along Y. It is only
        /// reached through GetVertices when horizontal.
        /// </summary>
        public List<float> GetVerticesOfZ_H(List<float> lstEnd, bool isVbo)
        {
            try
            {
                List<float> lst = new List<float>();

                PipeGLX[] pipe = new PipeGLX[3];
                TaurusGLX[] taurus = new TaurusGLX[2];

                // Four points are required; any other count adds nothing to either list.
                if (this.m_Points.Length == 4)
                {
                    // First leg on the −Y side, last leg on the +Y side. With point 1 (0,0,0),
                    // point 2 (100,0,0) and BendR 20: the first pipe stops at (0,−20,0), the first
                    // center is (20,−20,0), and the middle runs (20,0,0) to (80,0,0). The second
                    // center is (80,20,0), and the last pipe starts at (100,20,0).
                    if (this.m_ShapeCode == "Z1")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y - this.m_BendR, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y - this.m_BendR, this.m_Points[1].Z);
                        float start = 90.0f; float end = 180.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        p2 = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y + this.m_BendR, this.m_Points[2].Z);
                        start = 270.0f; end = 360.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y + this.m_BendR, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "Z2")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        float start = 180.0f; float end = 270.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        p2 = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        start = 0.0f; end = 90.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "Z3")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X - this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X - this.m_BendR, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        float start = 270.0f; float end = 360.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X + this.m_BendR, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        start = 90.0f; end = 180.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X + this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }
                    else if (this.m_ShapeCode == "Z4")
                    {
                        Point3D p1, p2;

                        p1 = this.m_Points[0];
                        p2 = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y, this.m_Points[1].Z);
                        pipe[0] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[0].CloseStart = true;

                        Point3D bp = new Point3D(this.m_Points[1].X + this.m_BendR, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        float start = 180.0f; float end = 270.0f;
                        taurus[0] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 1

                        p1 = new Point3D(this.m_Points[1].X, this.m_Points[1].Y + this.m_BendR, this.m_Points[1].Z);
                        p2 = new Point3D(this.m_Points[2].X, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        pipe[1] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);

                        bp = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y - this.m_BendR, this.m_Points[2].Z);
                        start = 0.0f; end = 90.0f;
                        taurus[1] = new TaurusGLX(bp, this.m_BendR, this.m_Diameter, this.m_Color, 0, 0, 0, start, end, false, false, 24, 24); //Taurus 2

                        p1 = new Point3D(this.m_Points[2].X - this.m_BendR, this.m_Points[2].Y, this.m_Points[2].Z);
                        p2 = this.m_Points[3];
                        pipe[2] = new PipeGLX(p1, p2, this.m_Diameter, this.m_Color, false, false, 24);
                        pipe[2].CloseEnd = true;
                    }

                    // All five pieces are required; a direct call with a code outside Z1–Z4
                    // returns an empty list.
                    if (pipe[0] != null && pipe[1] != null && pipe[2] != null && taurus[0] != null && taurus[1] != null)
                    {
                        // Same output order as the other generators: three pipes, then two arcs,
                        // with only pipe end data going to lstEnd.
                        if (isVbo)
                        {
                            lst.AddRange(pipe[0].GetVbo());
                            lstEnd.AddRange(pipe[0].GetEndVbo());

                            lst.AddRange(pipe[1].GetVbo());
                            lstEnd.AddRange(pipe[1].GetEndVbo());

                            lst.AddRange(pipe[2].GetVbo());
                            lstEnd.AddRange(pipe[2].GetEndVbo());

                            lst.AddRange(taurus[0].GetVbo());
                            lst.AddRange(taurus[1].GetVbo());
                        }
                        else
                        {
                            lst.AddRange(pipe[0].GetVertices());
                            lstEnd.AddRange(pipe[0].GetEndVertices());

                            lst.AddRange(pipe[1].GetVertices());
                            lstEnd.AddRange(pipe[1].GetEndVertices());

                            lst.AddRange(pipe[2].GetVertices());
                            lstEnd.AddRange(pipe[2].GetEndVertices());

                            lst.AddRange(taurus[0].GetVertices());
                            lst.AddRange(taurus[1].GetVertices());
                        }
                    }
                }

                return lst;
            }
            catch (System.Exception err)
            {
                // Rewraps with the message only; GetVertices adds the class and method suffix when
                // it is the caller.
                throw new System.ApplicationException(err.Message);
            }
        }
    }
}
