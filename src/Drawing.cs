namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class Drawing
    {
        public Drawing() { }
        public float DimensionOffset { get; set; }
        public float Scale { get; set; }
        public void AddArc(string layer, string lineType, int color, PointF center, float radius, float startAngle, float endAngle) { throw new NotImplementedException(); }
        public void AddCircle(string layer, string lineType, int color, PointF center, float radius) { throw new NotImplementedException(); }
        public void AddDimension(string layer, DimensionSideEnum side, float scale, PointF p1, PointF p2, string text, string textStyle, float textHeight, DimensionTextLocationEnum textLocation) { throw new NotImplementedException(); }
        public void AddHatching(string layer, string lineType, int color, HatchingEnum pattern, int scale, PointF[] points) { throw new NotImplementedException(); }
        public void AddLine(string layer, string lineType, PointF start, PointF end) { throw new NotImplementedException(); }
        public void AddLine(string layer, string lineType, PointF start, PointF end, short color) { throw new NotImplementedException(); }
        public void AddLine(string layer, string lineType, int color, PointF start, PointF end) { throw new NotImplementedException(); }
        public void AddPolygon(string layer, string lineType, int color, PointF[] points, RectangleDiagonalEnum diagonal, string name) { throw new NotImplementedException(); }
        public void AddRectangle(string layer, string lineType, PointF location, SizeF size, RectangleDiagonalEnum diagonal) { throw new NotImplementedException(); }
        public void AddText(string layer, int color, string text, float height, PointF point, string style, float angle) { throw new NotImplementedException(); }
        public void AddText(string layer, string text, float height, PointF point, string style) { throw new NotImplementedException(); }
        public void AddText(string layer, string text, float height, PointF point, string style, float angle) { throw new NotImplementedException(); }
        public void AddText(string layer, string text, float height, PointF point, string style, float angle, short color) { throw new NotImplementedException(); }
    }
}
