namespace SYRALIO
{
    /// <summary>DXF (AutoCAD colour index) colours; the value is the index written to DXF.</summary>
    public enum ColorEnum
    {
        RED = 1,
        YELLOW = 2,
        GREEN = 3,
        CYAN = 4,
        BLUE = 5,
        MAGENTA = 6,
    }
}
