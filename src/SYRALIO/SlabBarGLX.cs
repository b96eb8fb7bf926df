/*
 * Produces the float vertex data for a round bar drawn as a straight PipeGLX plus, at each end, a
 * straight extension, a bent leg or a hook, the last two each made of a PipeGLX segment and a
 * TaurusGLX arc. GetVertices picks the pieces from the LeftShape/RightShape pair and concatenates
 * them, straight part first. The straight helper trims or extends Start and End so its ends meet
 * the arcs built by the bend and hook helpers. Every helper writes its pipes' end data into the
 * caller's lstEnd list and returns the body data, so lstEnd collects results from all pieces. The
 * bar runs along X when Start and End share Y and along Y otherwise, with end pieces turning in Z.
 */
using OpenTK.Mathematics;

using System;
using System.Collections.Generic;
using System.Drawing;

namespace SYRALIO{
    /// <summary>
    /// Slab Bar OpenGL Class
    /// </summary>
    public class SlabBarGLX
    {
        /// <summary>
        /// Name of Class
        /// </summary>
        private string m_ClassName = "SlabBarGLX";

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
        /// Bar axis endpoints before any end treatment; GetVerticesOfStraight works on adjusted
        /// copies of them, and the bend and hook pieces are placed relative to them.
        /// </summary>
        private Point3D m_Start = Point3D.Null;
        public Point3D Start { get { return m_Start; } set { m_Start = value; } }
        private Point3D m_End = Point3D.Null;
        public Point3D End { get { return m_End; } set { m_End = value; } }
        /// <summary>
        /// True when both ends share Y, so the bar runs along X. Every geometry branch tests only
        /// this, so any bar that is not horizontal is built along Y, and a bar whose ends also
        /// share X still counts as horizontal.
        /// </summary>
        public bool IsHorizontal { get { return m_Start.Y == m_End.Y; } }
        public bool IsVertical { get { return m_Start.X == m_End.X; } }

        /// <summary>
        /// Diameter passed to every pipe and arc of the bar; the string constructor fills it by
        /// stripping "D" from text such as "D13", giving 13.
        /// </summary>
        private float m_Diameter = 0;
        public float Diameter { get { return m_Diameter; } set { m_Diameter = value; } }
        /// <summary>
        /// Half the diameter, e.g. 5 for a diameter of 10; GetVerticesOfBendL shifts the leg's free
        /// end by this amount.
        /// </summary>
        public float R { get { return m_Diameter / 2; } }
        /// <summary>
        /// End shape selectors, compared by exact string match in GetVertices and the helpers; only
        /// "ｽﾄﾚｰﾄ", "L曲げ" and "ﾌｯｸ" produce geometry, and both sides default to "ｽﾄﾚｰﾄ".
        /// </summary>
        private string m_LeftShape = "ｽﾄﾚｰﾄ";
        public string LeftShape { get { return m_LeftShape; } set { m_LeftShape = value; } }
        private string m_RightShape = "ｽﾄﾚｰﾄ";
        public string RightShape { get { return m_RightShape; } set { m_RightShape = value; } }
        /// <summary>
        /// Chooses whether bends and hooks turn toward smaller Z (true) or larger Z (false).
        /// </summary>
        private bool m_BendLower = false;
        public bool BendLower { get { return m_BendLower; } set { m_BendLower = value; } }
        /// <summary>
        /// Extra length at the left end: for "ｽﾄﾚｰﾄ" it extends the straight pipe back past Start,
        /// and for "L曲げ" it sets how far the leg reaches along Z.
        /// </summary>
        private float m_LeftLength = 0;
        public float LeftLength { get { return m_LeftLength; } set { m_LeftLength = value; } }
        /// <summary>
        /// Right-end counterpart of LeftLength, applied past End or to the right leg.
        /// </summary>
        private float m_RightLength = 0;
        public float RightLength { get { return m_RightLength; } set { m_RightLength = value; } }
        /// <summary>
        /// Amount the straight pipe is trimmed at a "ﾌｯｸ" end; the hook's tail lies at a Z offset
        /// of twice this value.
        /// </summary>
        private float m_HookR = 20;
        public float HookR { get { return m_HookR; } set { m_HookR = value; } }
        /// <summary>
        /// Length of the hook's straight tail, which runs from HookR to HookR + HookL along the bar
        /// axis; with the defaults that is 20 to 50.
        /// </summary>
        private float m_HookL = 30;
        public float HookL { get { return m_HookL; } set { m_HookL = value; } }
        /// <summary>
        /// Arc radius for both bends and hooks, and the amount the straight pipe is trimmed at an
        /// "L曲げ" end.
        /// </summary>
        private float m_BendR = 20;
        public float BendR { get { return m_BendR; } set { m_BendR = value; } }
        private Point3D m_DistPoint = Point3D.Empty;
        public Point3D DistPoint { get { return m_DistPoint; } set { m_DistPoint = value; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public SlabBarGLX()
        {

        }
        /// <summary>
        /// Constructor
        /// </summary>
        public SlabBarGLX(Point3D start, Point3D end, string diameter, string leftShape, string rightShape, float leftLength, float rightLength)
        {
            m_Start = start;
            m_End = end;
            // Removes every "D" and parses the rest, so "D10" becomes 10; text that is still not a
            // number makes float.Parse throw, and a null string throws before parsing.
            m_Diameter = float.Parse(diameter.Replace("D", ""));
            m_LeftShape = leftShape;
            m_RightShape = rightShape;
            m_LeftLength = leftLength;
            m_RightLength = rightLength;
        }

        /// <summary>
        /// Gets vertices
        /// </summary>
        /// <param name="lstEnd">The list of end face</param>
        /// <param name="isVbo">VBO Mode</param>
        /// <returns></returns>
        public List<float> GetVertices(List<float> lstEnd, bool isVbo)
        {
            // Any failure from the helpers or the pipe and arc builders is rethrown as
            // ApplicationException carrying only the original message.
            try
            {
                List<float> listData = new List<float>();

                // Nine shape pairs are handled, each emitting the straight pipe first, then the
                // left end piece, then the right one; any other pair, such as a misspelt shape,
                // adds nothing and an empty list comes back.
                if(m_LeftShape == "ｽﾄﾚｰﾄ" && m_RightShape == "ｽﾄﾚｰﾄ")
                {
                    listData.AddRange(GetVerticesOfStraight(lstEnd, isVbo));
                }
                else if (m_LeftShape == "ｽﾄﾚｰﾄ" && m_RightShape == "L曲げ")
                {
                    listData.AddRange(GetVerticesOfStraight(lstEnd, isVbo));
                    // The false flag builds the piece at End; true, as in the branches below,
                    // builds it at Start.
                    listData.AddRange(GetVerticesOfBendL(lstEnd, isVbo, false));
                }
                else if (m_LeftShape == "ｽﾄﾚｰﾄ" && m_RightShape == "ﾌｯｸ")
                {
                    listData.AddRange(GetVerticesOfStraight(lstEnd, isVbo));
                    listData.AddRange(GetVerticesOfHook(lstEnd, isVbo, false));
                }
                else if (m_LeftShape == "L曲げ" && m_RightShape == "ｽﾄﾚｰﾄ")
                {
                    listData.AddRange(GetVerticesOfStraight(lstEnd, isVbo));
                    listData.AddRange(GetVerticesOfBendL(lstEnd, isVbo, true));
                }
                else if (m_LeftShape == "L曲げ" && m_RightShape == "L曲げ")
                {
                    listData.AddRange(GetVerticesOfStraight(lstEnd, isVbo));
                    listData.AddRange(GetVerticesOfBendL(lstEnd, isVbo, true));
                    listData.AddRange(GetVerticesOfBendL(lstEnd, isVbo, false));
                }
                else if (m_LeftShape == "L曲げ" && m_RightShape == "ﾌｯｸ")
                {
                    listData.AddRange(GetVerticesOfStraight(lstEnd, isVbo));
                    listData.AddRange(GetVerticesOfBendL(lstEnd, isVbo, true));
                    listData.AddRange(GetVerticesOfHook(lstEnd, isVbo, false));
                }
                else if (m_LeftShape == "ﾌｯｸ" && m_RightShape == "ｽﾄﾚｰﾄ")
                {
                    listData.AddRange(GetVerticesOfStraight(lstEnd, isVbo));
                    listData.AddRange(GetVerticesOfHook(lstEnd, isVbo, true));
                }
                else if (m_LeftShape == "ﾌｯｸ" && m_RightShape == "L曲げ")
                {
                    listData.AddRange(GetVerticesOfStraight(lstEnd, isVbo));
                    // Mixed pairs call the left helper with true and the right helper with false,
                    // so each end is built independently from its own shape.
                    listData.AddRange(GetVerticesOfHook(lstEnd, isVbo, true));
                    listData.AddRange(GetVerticesOfBendL(lstEnd, isVbo, false));
                }
                else if (m_LeftShape == "ﾌｯｸ" && m_RightShape == "ﾌｯｸ")
                {
                    listData.AddRange(GetVerticesOfStraight(lstEnd, isVbo));
                    listData.AddRange(GetVerticesOfHook(lstEnd, isVbo, true));
                    listData.AddRange(GetVerticesOfHook(lstEnd, isVbo, false));
                }
                // Pieces are simply concatenated; lstEnd has meanwhile received the pipes' end
                // data in the same order.
                return listData;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>
        /// Builds the main pipe between Start and End, shortened or lengthened per end shape so it
        /// joins the end pieces.
        /// </summary>
        private List<float> GetVerticesOfStraight(List<float> lstEnd, bool isVbo)
        {
            try
            {
                List<float> listData = new List<float>();

                //Point判定
                Point3D start = m_Start;
                Point3D end = m_End;

                // Passed to the pipe's CloseStart and CloseEnd; only a "ｽﾄﾚｰﾄ" end sets its flag,
                // while at a bend or hook the pipe meets an arc piece and stays open.
                bool closeStart = false;
                bool closeEnd = false;

                if(m_LeftShape == "ｽﾄﾚｰﾄ")
                {
                    // A zero LeftLength leaves Start unchanged; otherwise Start moves back by
                    // LeftLength along the bar axis, e.g. X 0 to -100 for a length of 100.
                    if (m_LeftLength != 0)
                    {
                        if (IsHorizontal)
                            start = new Point3D(m_Start.X - m_LeftLength, m_Start.Y, m_Start.Z, false);
                        else
                            start = new Point3D(m_Start.X, m_Start.Y - m_LeftLength, m_Start.Z, false);
                    }
                    // Set even when LeftLength is 0, so a "ｽﾄﾚｰﾄ" start is always flagged.
                    closeStart = true;
                }
                else if (m_LeftShape == "L曲げ")
                {
                    // Trims by BendR so the pipe starts where the bend's arc ends; with Start X 0
                    // and BendR 20 the pipe starts at X 20, exactly 20 from the arc center at (20,
                    // Y, ±20).
                    if (IsHorizontal)
                        start = new Point3D(m_Start.X + m_BendR, m_Start.Y, m_Start.Z, false);
                    else
                        start = new Point3D(m_Start.X, m_Start.Y + m_BendR, m_Start.Z, false);
                }
                else if (m_LeftShape == "ﾌｯｸ")
                {
                    // Hooks trim by HookR rather than BendR, matching the hook arc center placed
                    // at Start + HookR.
                    if (IsHorizontal)
                        start = new Point3D(m_Start.X + m_HookR, m_Start.Y, m_Start.Z, false);
                    else
                        start = new Point3D(m_Start.X, m_Start.Y + m_HookR, m_Start.Z, false);
                }

                if (m_RightShape == "ｽﾄﾚｰﾄ")
                {
                    // There is no zero check on this side, but adding a RightLength of 0 leaves
                    // End unchanged anyway.
                    if (IsHorizontal)
                        end = new Point3D(m_End.X + m_RightLength, m_End.Y, m_End.Z, false);
                    else
                        end = new Point3D(m_End.X, m_End.Y + m_RightLength, m_End.Z, false);
                    closeEnd = true;
                }
                else if (m_RightShape == "L曲げ")
                {
                    // Mirror of the left bend: End moves toward Start by BendR, e.g. X 1000 to
                    // 980.
                    if (IsHorizontal)
                        end = new Point3D(m_End.X - m_BendR, m_End.Y, m_End.Z, false);
                    else
                        end = new Point3D(m_End.X, m_End.Y - m_BendR, m_End.Z, false);
                }
                else if (m_RightShape == "ﾌｯｸ")
                {
                    if (IsHorizontal)
                        end = new Point3D(m_End.X - m_HookR, m_End.Y, m_End.Z, false);
                    else
                        end = new Point3D(m_End.X, m_End.Y - m_HookR, m_End.Z, false);
                }


                // Built fresh on every call from the current fields, so changes to the bar's
                // properties take effect the next time vertices are requested.
                PipeGLX pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                pipe.CloseStart = closeStart;
                pipe.CloseEnd = closeEnd;

                // isVbo picks between GetVbo/GetEndVbo and GetVertices/GetEndVertices; either way
                // the end data goes into the caller's lstEnd, not the returned list.
                if (isVbo)
                {
                    listData.AddRange(pipe.GetVbo());
                    lstEnd.AddRange(pipe.GetEndVbo());
                }
                else
                {
                    listData.AddRange(pipe.GetVertices());
                    lstEnd.AddRange(pipe.GetEndVertices());
                }

                return listData;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>
        /// Builds one "L曲げ" end: a straight leg along Z through Start or End plus an arc of radius
        /// BendR spanning 90 degrees that joins it to the trimmed straight pipe.
        /// </summary>
        private List<float> GetVerticesOfBendL(List<float> lstEnd, bool isVbo, bool isLeft)
        {
            try
            {
                List<float> listData = new List<float>();

                Point3D start = m_Start;
                Point3D end = m_End;

                Point3D center = Point3D.Null;
                float startAngle = 0;
                float endAngle = 0;

                PipeGLX pipe = null;
                TaurusGLX taurusL = null;

                // isLeft chooses Start and that side's angle ranges; BendLower then sets the Z
                // direction of leg and arc, and IsHorizontal sets the center's offset axis and the
                // arc's three values after the colour.
                if (isLeft)
                {
                    if (m_BendLower)
                    {
                        // The lower leg runs from Z + R - LeftLength down to Z - BendR; with Z 0,
                        // R 5, LeftLength 100 and BendR 20 that is -95 to -20.
                        start = new Point3D(m_Start.X, m_Start.Y, m_Start.Z + R - m_LeftLength, false);
                        end = new Point3D(m_Start.X, m_Start.Y, m_Start.Z - m_BendR, false);
                        pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                        // The leg starts at its free tip, so only that end is closed; its other
                        // end meets the arc.
                        pipe.CloseStart = true;

                        // Horizontal bars pass -90, 0, 0 after the colour and vertical bars 0,
                        // -90, 0, and the center shifts by BendR along X or Y respectively.
                        if (IsHorizontal)
                        {
                            startAngle = 90;
                            endAngle = 180;
                            // With BendR 20 the center is (X+20, Y, Z-20), so both the leg end (X,
                            // Y, Z-20) and the trimmed pipe start (X+20, Y, Z) lie 20 from it.
                            center = new Point3D(m_Start.X + m_BendR, m_Start.Y, m_Start.Z - m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, -90, 0, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                        else
                        {
                            startAngle = 180;
                            endAngle = 270;
                            center = new Point3D(m_Start.X, m_Start.Y + m_BendR, m_Start.Z - m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, 0, -90, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                    }
                    else
                    {
                        // The upper leg mirrors the lower one: from Z - R + LeftLength, e.g. 95,
                        // down to Z + BendR, e.g. 20.
                        start = new Point3D(m_Start.X, m_Start.Y, m_Start.Z - R + m_LeftLength, false);
                        end = new Point3D(m_Start.X, m_Start.Y, m_Start.Z + m_BendR, false);
                        pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                        pipe.CloseStart = true;

                        if (IsHorizontal)
                        {
                            startAngle = 180;
                            endAngle = 270;
                            // Traced with Start (0,0,0) and BendR 20: center (20,0,20); the leg
                            // ends at (0,0,20) and the straight pipe starts at (20,0,0), both 20
                            // from the center, and the arc spans 180 to 270.
                            center = new Point3D(m_Start.X + m_BendR, m_Start.Y, m_Start.Z + m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, -90, 0, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                        else
                        {
                            startAngle = 270;
                            endAngle = 360;
                            center = new Point3D(m_Start.X, m_Start.Y + m_BendR, m_Start.Z + m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, 0, -90, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                    }
                }
                else
                {

                    // The right side uses End, offsets the center toward Start by BendR, and uses
                    // its own angle ranges: 0–90 and 90–180 for lower bends, 270–360 and 0–90 for
                    // upper ones.
                    if (m_BendLower)
                    {
                        // RightLength sets the right leg as LeftLength does the left: from End.Z +
                        // R - RightLength down to End.Z - BendR.
                        start = new Point3D(m_End.X, m_End.Y, m_End.Z + R - m_RightLength, false);
                        end = new Point3D(m_End.X, m_End.Y, m_End.Z - m_BendR, false);
                        pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                        // As on the left, the leg is built from its free tip toward the arc, so
                        // CloseStart applies to that tip.
                        pipe.CloseStart = true;

                        if (IsHorizontal)
                        {
                            startAngle = 0;
                            endAngle = 90;
                            // Traced with End (1000,0,0) and BendR 20: center (980,0,-20); the leg
                            // end (1000,0,-20) and the trimmed pipe end (980,0,0) both lie 20 from
                            // it, with the arc spanning 0 to 90.
                            center = new Point3D(m_End.X - m_BendR, m_End.Y, m_End.Z - m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, -90, 0, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                        else
                        {
                            startAngle = 90;
                            endAngle = 180;
                            center = new Point3D(m_End.X, m_End.Y - m_BendR, m_End.Z - m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, 0, -90, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                    }
                    else
                    {
                        start = new Point3D(m_End.X, m_End.Y, m_End.Z - R + m_RightLength, false);
                        end = new Point3D(m_End.X, m_End.Y, m_End.Z + m_BendR, false);
                        pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                        pipe.CloseStart = true;

                        if (IsHorizontal)
                        {
                            startAngle = 270;
                            endAngle = 360;
                            center = new Point3D(m_End.X - m_BendR, m_End.Y, m_End.Z + m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, -90, 0, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                        else
                        {
                            startAngle = 0;
                            endAngle = 90;
                            center = new Point3D(m_End.X, m_End.Y - m_BendR, m_End.Z + m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, 0, -90, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                    }
                }

                if (pipe != null && taurusL != null)
                {
                    // Leg data goes first and its end data to lstEnd; the arc adds only to the
                    // returned list and contributes nothing to lstEnd.
                    if (isVbo)
                    {
                        listData.AddRange(pipe.GetVbo());
                        lstEnd.AddRange(pipe.GetEndVbo());
                    }
                    else
                    {
                        listData.AddRange(pipe.GetVertices());
                        lstEnd.AddRange(pipe.GetEndVertices());
                    }
                    if (isVbo)
                        listData.AddRange(taurusL.GetVbo());
                    else
                        listData.AddRange(taurusL.GetVertices());
                }

                return listData;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Builds one "ﾌｯｸ" end: a straight tail of length HookL lying 2 × HookR off the bar in Z,
        /// joined back to the bar by an arc of radius BendR whose two angles are 180 apart.
        /// </summary>
        private List<float> GetVerticesOfHook(List<float> lstEnd, bool isVbo, bool isLeft)
        {
            try
            {
                List<float> listData = new List<float>();

                Point3D start = m_Start;
                Point3D end = m_End;

                Point3D center = Point3D.Null;
                float startAngle = 0;
                float endAngle = 0;

                PipeGLX pipe = null;
                TaurusGLX taurusL = null;

                // Branching follows the bend helper: isLeft picks Start or End, BendLower the Z
                // sign, and IsHorizontal the axis, the center axis and the arc's three values
                // after the colour.
                if (isLeft)
                {
                    if (m_BendLower)
                    {
                        if (IsHorizontal)
                        {
                            // The tail runs from X + HookR + HookL back to X + HookR at Z - 2 ×
                            // HookR; with the defaults and Start X 0 that is X 50 to 20 at Z -40,
                            // its start being the free tip.
                            start = new Point3D(m_Start.X + m_HookR + m_HookL, m_Start.Y, m_Start.Z - 2 * m_HookR, false);
                            end = new Point3D(m_Start.X + m_HookR, m_Start.Y, m_Start.Z - 2 * m_HookR, false);
                            pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                            pipe.CloseStart = true;

                            startAngle = 90;
                            endAngle = 270;
                            // Center X uses HookR to match the trimmed pipe start, while its Z
                            // offset and the arc radius use BendR; with HookR = BendR = 20 an arc
                            // of radius 20 about (20, Y, -20) reaches both the pipe at Z 0 and the
                            // tail at Z -40.
                            center = new Point3D(m_Start.X + m_HookR, m_Start.Y, m_Start.Z - m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, -90, 0, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                        else
                        {
                            start = new Point3D(m_Start.X, m_Start.Y + m_HookR + m_HookL, m_Start.Z - 2 * m_HookR, false);
                            end = new Point3D(m_Start.X, m_Start.Y + m_HookR, m_Start.Z - 2 * m_HookR, false);
                            pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                            pipe.CloseStart = true;

                            startAngle = 180;
                            endAngle = 360;
                            center = new Point3D(m_Start.X, m_Start.Y + m_HookR, m_Start.Z - m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, 0, -90, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                    }
                    else
                    {
                        
                        if (IsHorizontal)
                        {
                            // The upper hook mirrors the lower one, with Z offsets of +2 × HookR
                            // for the tail and +BendR for the center.
                            start = new Point3D(m_Start.X + m_HookR + m_HookL, m_Start.Y, m_Start.Z + 2 * m_HookR, false);
                            end = new Point3D(m_Start.X + m_HookR, m_Start.Y, m_Start.Z + 2 * m_HookR, false);
                            pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                            pipe.CloseStart = true;

                            startAngle = 90;
                            endAngle = 270;
                            center = new Point3D(m_Start.X + m_HookR, m_Start.Y, m_Start.Z + m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, -90, 0, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                        else
                        {
                            start = new Point3D(m_Start.X, m_Start.Y + m_HookR + m_HookL, m_Start.Z + 2 * m_HookR, false);
                            end = new Point3D(m_Start.X, m_Start.Y + m_HookR, m_Start.Z + 2 * m_HookR, false);
                            pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                            pipe.CloseStart = true;
                            
                            startAngle = 180;
                            endAngle = 360;
                            center = new Point3D(m_Start.X, m_Start.Y + m_HookR, m_Start.Z + m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, 0, -90, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                    }
                }
                else
                {
                    // The right hook measures from End toward Start, so the tail runs from End -
                    // HookR - HookL to End - HookR, e.g. X 950 to 980 for End X 1000 with the
                    // defaults.
                    if (m_BendLower)
                    {
                        if (IsHorizontal)
                        {
                            start = new Point3D(m_End.X - m_HookR - m_HookL, m_End.Y, m_End.Z - 2 * m_HookR, false);
                            end = new Point3D(m_End.X - m_HookR, m_End.Y, m_End.Z - 2 * m_HookR, false);
                            pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                            // The right hook also starts its pipe at the free end, so CloseStart
                            // caps the exposed tip.
                            pipe.CloseStart = true;

                            // Right-side ranges are 270 to 90 here and 0 to 180 for vertical bars,
                            // still 180 degrees apart, unlike the left side's 90 to 270 and 180 to
                            // 360.
                            startAngle = 270;
                            endAngle = 90;
                            center = new Point3D(m_End.X - m_HookR, m_End.Y, m_End.Z - m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, -90, 0, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                        else
                        {
                            // Vertical bars use Y in place of X: with the defaults the tail runs
                            // from End.Y - 50 to End.Y - 20.
                            start = new Point3D(m_End.X, m_End.Y - m_HookR - m_HookL, m_End.Z - 2 * m_HookR, false);
                            end = new Point3D(m_End.X, m_End.Y - m_HookR, m_End.Z - 2 * m_HookR, false);
                            pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                            pipe.CloseStart = true;

                            startAngle = 0;
                            endAngle = 180;
                            center = new Point3D(m_End.X, m_End.Y - m_HookR, m_End.Z - m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, 0, -90, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                    }
                    else
                    {
                        if (IsHorizontal)
                        {
                            start = new Point3D(m_End.X - m_HookR - m_HookL, m_End.Y, m_End.Z + 2 * m_HookR, false);
                            end = new Point3D(m_End.X - m_HookR, m_End.Y, m_End.Z + 2 * m_HookR, false);
                            pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                            pipe.CloseStart = true;

                            startAngle = 270;
                            endAngle = 90;
                            center = new Point3D(m_End.X - m_HookR, m_End.Y, m_End.Z + m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, -90, 0, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                        else
                        {
                            start = new Point3D(m_End.X, m_End.Y - m_HookR - m_HookL, m_End.Z + 2 * m_HookR, false);
                            end = new Point3D(m_End.X, m_End.Y - m_HookR, m_End.Z + 2 * m_HookR, false);
                            pipe = new PipeGLX(start, end, m_Diameter, m_Color, false, false, 24);
                            pipe.CloseStart = true;

                            startAngle = 0;
                            endAngle = 180;
                            center = new Point3D(m_End.X, m_End.Y - m_HookR, m_End.Z + m_BendR, false);
                            taurusL = new TaurusGLX(center, m_BendR, m_Diameter, m_Color, 0, -90, 0, startAngle, endAngle, false, false, 24, 24);
                        }
                    }
                }

                // As with the bend, only the tail pipe adds to lstEnd; the arc's data follows the
                // tail's in the returned list.
                if (pipe != null && taurusL != null)
                {
                    if (isVbo)
                    {
                        listData.AddRange(pipe.GetVbo());
                        lstEnd.AddRange(pipe.GetEndVbo());
                    }
                    else
                    {
                        listData.AddRange(pipe.GetVertices());
                        lstEnd.AddRange(pipe.GetEndVertices());
                    }
                    if (isVbo)
                        listData.AddRange(taurusL.GetVbo());
                    else
                        listData.AddRange(taurusL.GetVertices());
                }

                return listData;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
    }
}
