namespace SYRALIO
{
    using System;

    /// <summary>Raised when a measurement is finished: Result is the measured distance or angle.</summary>
    public class FinishMeasuringEventArgs : EventArgs
    {
        private float m_Result;

        public FinishMeasuringEventArgs() { }

        public FinishMeasuringEventArgs(float result)
        {
            m_Result = result;
        }

        public float Result { get { return m_Result; } set { m_Result = value; } }
    }
}
