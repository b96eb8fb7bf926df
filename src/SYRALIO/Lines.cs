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

    public partial class Lines : List<LineObject>
    {
        public Lines() { }
        public Color Color { get; set; }
        public LineEndShapeEnum EndShape { get; set; }
        public Font Font { get; set; }
        public string Layer { get; set; }
        public LineEndShapeEnum StartShape { get; set; }
        public DashStyle Style { get; set; }
        public float Width { get; set; }
        public float Xmax { get; set; }
        public float Xmin { get; set; }
        public float Ymax { get; set; }
        public float Ymin { get; set; }
        public void Clear(string layer) { throw new NotImplementedException(); }
        public object Clone() { throw new NotImplementedException(); }
        public void Copy(LineObject line, float dx, float dy) { throw new NotImplementedException(); }
        public void Copy(int index, float dx, float dy, string name) { throw new NotImplementedException(); }
        public float GetBottom() { throw new NotImplementedException(); }
        public Lines GetHorizontals(bool flag) { throw new NotImplementedException(); }
        public float GetTop() { throw new NotImplementedException(); }
        public Lines GetVerticals(bool flag) { throw new NotImplementedException(); }
        public void HideLayer(string layer) { throw new NotImplementedException(); }
        public void HideLayer(string layer, bool flag) { throw new NotImplementedException(); }
        public void Move(LineObject line, float dx, float dy) { throw new NotImplementedException(); }
        public void Move(int index, float dx, float dy) { throw new NotImplementedException(); }
        public void Remove(int index) { throw new NotImplementedException(); }
        public void RemoveRange(Lines lines) { throw new NotImplementedException(); }
        public Lines SearchByEnds(string[] layers, PointF point, LineObject except = null) { throw new NotImplementedException(); }
        public Lines SearchByLayer(string layer) { throw new NotImplementedException(); }
        public Lines SearchByLayer(string layer, bool flag) { throw new NotImplementedException(); }
        public Lines SearchByLayer(string[] layers) { throw new NotImplementedException(); }
        public LineObject SearchByLeft(string[] layers, PointF point) { throw new NotImplementedException(); }
        public Lines SearchByName(string[] layers, string name) { throw new NotImplementedException(); }
        public Lines SearchByPoint(string[] layers, PointF point, bool flag) { throw new NotImplementedException(); }
        public Lines SearchByPoint(string[] layers, PointF point, bool flag, LineObject except) { throw new NotImplementedException(); }
        public LineObject SearchByRight(string[] layers, PointF point) { throw new NotImplementedException(); }
        public LineObject SearchByTop(string[] layers, PointF point) { throw new NotImplementedException(); }
        public LineObject SearchCrossLine(string[] layers, LineObject line, PointF point, bool flag) { throw new NotImplementedException(); }
        public int SearchCrossLineIndex(string[] layers, LineObject line, PointF point, bool flag) { throw new NotImplementedException(); }
        public Lines SearchCrossLines(string[] layers, LineObject line) { throw new NotImplementedException(); }
        public Lines SearchCrossLines(string[] layers, LineObject line, PointF point, bool flag) { throw new NotImplementedException(); }
        public Lines SearchCrossLines(string[] layers, LineObject line, bool flag) { throw new NotImplementedException(); }
        public Lines SearchDiagonal(string[] layers, bool flag1, bool flag2) { throw new NotImplementedException(); }
        public Lines SearchHorizontalLines(string[] layers, float y) { throw new NotImplementedException(); }
        public int SearchIndexByBottom(string[] layers, PointF point) { throw new NotImplementedException(); }
        public int SearchIndexByLeft(string[] layers, PointF point) { throw new NotImplementedException(); }
        public int SearchIndexByRight(string[] layers, PointF point) { throw new NotImplementedException(); }
        public int SearchIndexByTop(string[] layers, PointF point) { throw new NotImplementedException(); }
        public void SetEnabled(bool enabled) { throw new NotImplementedException(); }
        public void SetEnabled(string layer, bool enabled) { throw new NotImplementedException(); }
    }
}
