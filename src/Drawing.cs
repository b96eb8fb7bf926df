/*
 * Records drawing entities in memory. Each Add method builds an Entity with a kind string, layer,
 * line type, colour and points, fills the extra fields that kind uses, and appends it to one list
 * in call order. Overloads without a colour pass ByLayer, and the short-colour overloads widen to
 * int before forwarding. Scale and DimensionOffset are read only by AddDimension, which turns a
 * level number into a model-space offset, so both must be set before dimensions are added. Nothing
 * is drawn or written here; Entities exposes the live list to whatever reads it.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// DXF 形式の図面。追加された図形を、画層・線種・色・形状とともに追加順に保持する。
    /// 座標はモデル単位（mm）。色は DXF の色番号で、指定の無いものは ByLayer (256)。
    /// </summary>
    public partial class Drawing
    {
        /// <summary>ByLayer の色番号</summary>
        public const int ByLayer = 256;

        /// <summary>
        /// The list behind Entities is handed out directly, so a caller that edits it changes the
        /// drawing.
        /// </summary>
        private List<Entity> m_Entities = new List<Entity>();
        /// <summary>
        /// An unset scale of 1 leaves a dimension's offset equal to level × DimensionOffset.
        /// </summary>
        private float m_Scale = 1.0f;
        /// <summary>
        /// Defaults to 0, which puts every dimension line on its measured points until set.
        /// </summary>
        private float m_DimensionOffset = 0.0f;

        public Drawing() { }

        /// <summary>図面の縮尺（1/N の N）</summary>
        public float Scale
        {
            get { return m_Scale; }
            set { m_Scale = value; }
        }

        /// <summary>寸法線の段の間隔（用紙上の mm）</summary>
        public float DimensionOffset
        {
            get { return m_DimensionOffset; }
            set { m_DimensionOffset = value; }
        }

        /// <summary>追加された図形（追加順）</summary>
        public List<Entity> Entities
        {
            get { return m_Entities; }
        }

        public void AddLine(string layer, string lineType, PointF start, PointF end)
        {
            AddLine(layer, lineType, ByLayer, start, end);
        }

        public void AddLine(string layer, string lineType, PointF start, PointF end, short color)
        {
            // Short colours widen to int here, so every line ends in the int overload.
            AddLine(layer, lineType, (int)color, start, end);
        }

        public void AddLine(string layer, string lineType, int color, PointF start, PointF end)
        {
            Add(new Entity("LINE", layer, lineType, color, start, end));
        }

        public void AddCircle(string layer, string lineType, int color, PointF center, float radius)
        {
            // Only Radius is set besides the common fields; StartAngle and EndAngle stay 0.
            Entity e = new Entity("CIRCLE", layer, lineType, color, center);
            e.Radius = radius;
            Add(e);
        }

        /// <summary>円弧（角度は度、反時計回り）</summary>
        public void AddArc(string layer, string lineType, int color, PointF center, float radius, float startAngle, float endAngle)
        {
            Entity e = new Entity("ARC", layer, lineType, color, center);
            e.Radius = radius;
            e.StartAngle = startAngle;
            e.EndAngle = endAngle;
            Add(e);
        }

        public void AddText(string layer, string text, float height, PointF point, string style)
        {
            AddText(layer, ByLayer, text, height, point, style, 0f);
        }

        public void AddText(string layer, string text, float height, PointF point, string style, float angle)
        {
            AddText(layer, ByLayer, text, height, point, style, angle);
        }

        public void AddText(string layer, string text, float height, PointF point, string style, float angle, short color)
        {
            AddText(layer, (int)color, text, height, point, style, angle);
        }

        /// <summary>文字（高さは用紙上の mm、挿入点はモデル座標、角度は度）</summary>
        public void AddText(string layer, int color, string text, float height, PointF point, string style, float angle)
        {
            // Text takes no line type, so an empty one is stored.
            Entity e = new Entity("TEXT", layer, string.Empty, color, point);
            e.Text = text;
            e.Height = height;
            e.Style = style;
            e.Angle = angle;
            Add(e);
        }

        /// <summary>
        /// 寸法線。p1, p2 を測り、寸法線は side の側へ level × DimensionOffset × Scale だけ離して引く。
        /// Points は p1, p2 と寸法線の両端。
        /// </summary>
        public void AddDimension(string layer, DimensionSideEnum side, float level, PointF p1, PointF p2, string text, string textStyle, float textHeight, DimensionTextLocationEnum textLocation)
        {
            // This is the offset in model units. For example, level 2, DimensionOffset 8 and Scale
            // 50 give 2 × 8 × 50 = 800.
            float offset = level * m_DimensionOffset * m_Scale;
            float dx = 0f, dy = 0f;
            // Side picks a single axis shift; any side not listed falls to the default branch.
            switch (side)
            {
                case DimensionSideEnum.Above:
                case DimensionSideEnum.Up:
                case DimensionSideEnum.TOP:
                    dy = offset;
                    break;
                case DimensionSideEnum.Below:
                case DimensionSideEnum.Down:
                    dy = -offset;
                    break;
                case DimensionSideEnum.LEFT:
                    dx = -offset;
                    break;
                case DimensionSideEnum.RIGHT:
                    dx = offset;
                    break;
                default:
                    // Parallel: to the left of the direction p1 -> p2
                    float length = (float)Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y));
                    // Coincident points give length 0, and the shift then stays zero to avoid
                    // dividing by it.
                    if (length > 0)
                    {
                        dx = -(p2.Y - p1.Y) / length * offset;
                        dy = (p2.X - p1.X) / length * offset;
                    }
                    break;
            }
            PointF d1 = new PointF(p1.X + dx, p1.Y + dy);
            PointF d2 = new PointF(p2.X + dx, p2.Y + dy);
            // A vertical offset keeps the dimension horizontal at the farther of the two points,
            // a horizontal offset keeps it vertical.
            if (dx == 0f && dy != 0f)
            {
                // For example, p1.Y 100, p2.Y 300 and dy 800 put the line at 1100, beyond both
                // points; dy -800 gives 100 - 800 = -700.
                float y = dy > 0 ? Math.Max(p1.Y, p2.Y) + dy : Math.Min(p1.Y, p2.Y) + dy;
                d1 = new PointF(p1.X, y);
                d2 = new PointF(p2.X, y);
            }
            else if (dy == 0f && dx != 0f)
            {
                float x = dx > 0 ? Math.Max(p1.X, p2.X) + dx : Math.Min(p1.X, p2.X) + dx;
                d1 = new PointF(x, p1.Y);
                d2 = new PointF(x, p2.Y);
            }
            // Points keep p1, p2, d1, d2 in that order, and the colour is always ByLayer.
            Entity e = new Entity("DIMENSION", layer, string.Empty, ByLayer, p1, p2, d1, d2);
            e.Text = text;
            e.Style = textStyle;
            e.Height = textHeight;
            e.Side = side;
            e.TextLocation = textLocation;
            Add(e);
        }

        public void AddHatching(string layer, string lineType, int color, HatchingEnum pattern, int scale, PointF[] points)
        {
            // The array is cloned so later edits to the caller's points don't alter the stored
            // hatch.
            Entity e = new Entity("HATCH", layer, lineType, color, (PointF[])points.Clone());
            e.Pattern = pattern;
            e.PatternScale = scale;
            Add(e);
        }

        /// <summary>閉じた多角形</summary>
        public void AddPolygon(string layer, string lineType, int color, PointF[] points, RectangleDiagonalEnum diagonal, string name)
        {
            // This uses the same copy and stores the name in Text, the field that TEXT and
            // DIMENSION use for their string.
            Entity e = new Entity("POLYGON", layer, lineType, color, (PointF[])points.Clone());
            e.Diagonal = diagonal;
            e.Text = name;
            Add(e);
        }

        /// <summary>長方形。Points は location から反時計回りの4頂点。</summary>
        public void AddRectangle(string layer, string lineType, PointF location, SizeF size, RectangleDiagonalEnum diagonal)
        {
            // The corners run location, +width, +width+height, +height. For example, location
            // (0,0) with size 100×50 gives (0,0), (100,0), (100,50), (0,50).
            Entity e = new Entity("POLYGON", layer, lineType, ByLayer,
                location,
                new PointF(location.X + size.Width, location.Y),
                new PointF(location.X + size.Width, location.Y + size.Height),
                new PointF(location.X, location.Y + size.Height));
            e.Diagonal = diagonal;
            // Text is set to empty instead of being left null, as the constructor would leave it.
            e.Text = string.Empty;
            Add(e);
        }

        /// <summary>
        /// This is the single point where entities join the list, so every Add method keeps call
        /// order.
        /// </summary>
        private void Add(Entity entity)
        {
            m_Entities.Add(entity);
        }

        /// <summary>
        /// 図形1個。Kind は DXF のエンティティ名（LINE, CIRCLE, ARC, TEXT, DIMENSION, HATCH, POLYGON）。
        /// </summary>
        public class Entity
        {
            /// <summary>
            /// params keeps the passed array itself, so a caller passing its own array would share
            /// it with the entity; the hatch and polygon methods clone beforehand.
            /// </summary>
            public Entity(string kind, string layer, string lineType, int color, params PointF[] points)
            {
                Kind = kind;
                Layer = layer;
                LineType = lineType;
                Color = color;
                Points = points;
            }

            /// <summary>
            /// Only the constructor sets the identifying fields. The kind-specific fields below
            /// stay writable and default to zero or null when a kind leaves them unset.
            /// </summary>
            public string Kind { get; private set; }
            public string Layer { get; private set; }
            public string LineType { get; private set; }
            public int Color { get; private set; }
            public PointF[] Points { get; private set; }
            public float Radius { get; set; }
            public float StartAngle { get; set; }
            public float EndAngle { get; set; }
            public string Text { get; set; }
            public float Height { get; set; }
            public string Style { get; set; }
            public float Angle { get; set; }
            public DimensionSideEnum Side { get; set; }
            public DimensionTextLocationEnum TextLocation { get; set; }
            public HatchingEnum Pattern { get; set; }
            public int PatternScale { get; set; }
            public RectangleDiagonalEnum Diagonal { get; set; }
        }
    }
}
