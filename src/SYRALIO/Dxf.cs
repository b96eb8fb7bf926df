namespace SYRALIO
{
    using System;

    /// <summary>DXF helpers.</summary>
    public static class Dxf
    {
        /// <summary>
        /// The index-th colour of the DXF colour cycle (red, yellow, green, cyan, blue, magenta),
        /// repeating after the last one.
        /// </summary>
        public static ColorEnum GetColor(int index)
        {
            Array colors = Enum.GetValues(typeof(ColorEnum));
            int n = colors.Length;
            return (ColorEnum)colors.GetValue(((index % n) + n) % n);
        }
    }
}
