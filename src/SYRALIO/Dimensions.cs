namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.Drawing;

    /// <summary>
    /// The dimensions of a panel (DimensionObject items). StartSize, EndSize and Font are what
    /// the panel gives newly drawn dimensions.
    /// </summary>
    public partial class Dimensions : ArrayList
    {
        private SizeF m_StartSize = SizeF.Empty;
        private SizeF m_EndSize = SizeF.Empty;
        private Font m_Font = null;

        public SizeF StartSize { get { return m_StartSize; } set { m_StartSize = value; } }
        public SizeF EndSize { get { return m_EndSize; } set { m_EndSize = value; } }
        public Font Font { get { return m_Font; } set { m_Font = value; } }
    }
}
