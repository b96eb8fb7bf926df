namespace SYRALIO
{
    using System;

    /// <summary>Raised when a panel's location or size has been fixed after a move or resize; it carries no data.</summary>
    public class PanelFixedEventArgs : EventArgs
    {
    }
}
