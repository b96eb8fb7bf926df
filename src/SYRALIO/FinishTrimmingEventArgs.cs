namespace SYRALIO
{
    using System;

    /// <summary>Raised when a trim is finished: Line1 is the line that was cut.</summary>
    public class FinishTrimmingEventArgs : EventArgs
    {
        private LineObject m_Line1;

        public FinishTrimmingEventArgs() { }

        public FinishTrimmingEventArgs(LineObject line1)
        {
            m_Line1 = line1;
        }

        public LineObject Line1 { get { return m_Line1; } set { m_Line1 = value; } }
    }
}
