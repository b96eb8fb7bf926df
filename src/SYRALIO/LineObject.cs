namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class LineObject : ObjectBase
    {
        public LineObject(PointF start, PointF end) { }
        public LineObject(PointF start, PointF end, string layer, Color color, float width, DashStyle style, string name) { }
        public PointF Bottom { get; set; }
        public Color Color { get; set; }
        public PointF End { get; set; }
        public bool EndFill { get; set; }
        public float Ex { get; set; }
        public int ExtLeftLength { get; set; }
        public int ExtRightLength { get; set; }
        public float Ey { get; set; }
        public bool HighLight { get; set; }
        public HashtableEx Info { get; set; }
        public bool IsDownward { get; set; }
        public bool IsHorizontal { get; set; }
        public bool IsInclined { get; set; }
        public bool IsUpward { get; set; }
        public bool IsVertical { get; set; }
        public PointF Left { get; set; }
        public Color LeftTopColor { get; set; }
        public LineEndShapeEnum LeftTopShape { get; set; }
        public SizeF LeftTopSize { get; set; }
        public float LeftTopWidth { get; set; }
        public bool Locked { get; set; }
        public PointF MidPoint { get; set; }
        public string Name { get; set; }
        public PointF Right { get; set; }
        public Color RightBottomColor { get; set; }
        public LineEndShapeEnum RightBottomShape { get; set; }
        public SizeF RightBottomSize { get; set; }
        public float RightBottomWidth { get; set; }
        public PointF Start { get; set; }
        public bool StartFill { get; set; }
        public DashStyle Style { get; set; }
        public float Sx { get; set; }
        public float Sy { get; set; }
        public string Tag { get; set; }
        public float Thickness { get; set; }
        public PointF Top { get; set; }
        public bool Visible { get; set; }
        public float Width { get; set; }
        public float Ymax { get; set; }
        public LineObject Clone() { throw new NotImplementedException(); }
        public bool Contains(PointF point, bool limitless = false) { throw new NotImplementedException(); }
        public float GetAngle(PointF origin) { throw new NotImplementedException(); }
        public PointF GetCrossPoint(LineObject other) { throw new NotImplementedException(); }
        public PointF GetCrossPoint(LineObject other, bool extend) { throw new NotImplementedException(); }
        public PointF GetExtendedPoint(bool atStart, float length) { throw new NotImplementedException(); }
        public float GetLength() { throw new NotImplementedException(); }
        public float GetY(float x) { throw new NotImplementedException(); }
        public bool IsDuplicate(LineObject other) { throw new NotImplementedException(); }
        public LineObject Rotated(PointF center, float angle) { throw new NotImplementedException(); }
        public PolygonObject ToPolygonObject(float width) { throw new NotImplementedException(); }
    }
}
