namespace SYRALIO
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// The dashed rectangle a panel shows while an area is being dragged (area zoom, selection
    /// by rectangle). It is drawn straight on the owner control; Erase repaints what it covered.
    /// </summary>
    public partial class RubberBand
    {
        private Control m_Owner;
        private Rectangle m_Rectangle = Rectangle.Empty;
        private bool m_Shown = false;
        private Color m_Color = Color.Gray;

        public RubberBand() { }

        public RubberBand(Control owner)
        {
            m_Owner = owner;
        }

        /// <summary>The control the band is drawn on.</summary>
        public Control Owner { get { return m_Owner; } set { m_Owner = value; } }

        /// <summary>The rectangle last drawn, in control (pixel) coordinates.</summary>
        public Rectangle Rectangle { get { return m_Rectangle; } }
        public bool Shown { get { return m_Shown; } }
        public Color Color { get { return m_Color; } set { m_Color = value; } }

        /// <summary>Draws the band between two corners given in control coordinates, erasing the previous one.</summary>
        public void Draw(Point corner1, Point corner2)
        {
            Erase();
            if (m_Owner == null) return;
            m_Rectangle = Rectangle.FromLTRB(Math.Min(corner1.X, corner2.X), Math.Min(corner1.Y, corner2.Y),
                Math.Max(corner1.X, corner2.X), Math.Max(corner1.Y, corner2.Y));
            using (Graphics g = m_Owner.CreateGraphics())
            using (Pen pen = new Pen(m_Color))
            {
                pen.DashStyle = DashStyle.Dash;
                g.DrawRectangle(pen, m_Rectangle);
            }
            m_Shown = true;
        }

        /// <summary>Removes the band: the control repaints the area it covered.</summary>
        public void Erase()
        {
            if (!m_Shown || m_Owner == null) return;
            Rectangle r = m_Rectangle;
            r.Inflate(2, 2);
            m_Owner.Invalidate(r);
            m_Owner.Update();
            m_Shown = false;
        }
    }
}
