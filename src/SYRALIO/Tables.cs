namespace SYRALIO
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>The tables of a panel; Font and HeaderFont are given to tables added later.</summary>
    public partial class Tables : List<TableObject>
    {
        private Font m_Font = null;
        private Font m_HeaderFont = null;

        public Font Font { get { return m_Font; } set { m_Font = value; } }
        public Font HeaderFont { get { return m_HeaderFont; } set { m_HeaderFont = value; } }
    }
}
