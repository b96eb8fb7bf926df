namespace SYRALIO
{
    using System;

    /// <summary>Raised after an object is drawn: Index is its position in its collection.</summary>
    public class ObjectDrawnEventArgs : EventArgs
    {
        private int m_Index;

        public ObjectDrawnEventArgs() { }

        public ObjectDrawnEventArgs(int index)
        {
            m_Index = index;
        }

        public int Index { get { return m_Index; } set { m_Index = value; } }
    }
}
