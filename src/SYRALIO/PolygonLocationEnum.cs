namespace SYRALIO
{
    /// <summary>Where a line lies with respect to a polygon.</summary>
    public enum PolygonLocationEnum
    {
        InPolygon,
        OutPolygon,
        /// <summary>Runs along a side only in part.</summary>
        InsideOnPolygonCoundary,
        /// <summary>Lies wholly on the boundary.</summary>
        OnPolygonCoundary,
        Left,
        Right,
        Top,
        Bottom,
    }
}
