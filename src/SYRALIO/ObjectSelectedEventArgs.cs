namespace SYRALIO
{
    using System;

    /// <summary>
    /// Raised when an object is picked: Index is its position in its collection. A handler
    /// sets Cancel to undo the pick (the panel then leaves the object as it was).
    /// </summary>
    public class ObjectSelectedEventArgs : EventArgs
    {
        private int m_Index;
        private bool m_Cancel = false;

        public ObjectSelectedEventArgs() { }

        public ObjectSelectedEventArgs(int index)
        {
            m_Index = index;
        }

        public int Index { get { return m_Index; } set { m_Index = value; } }
        public bool Cancel { get { return m_Cancel; } set { m_Cancel = value; } }
    }
}
