namespace SYRALIO
{
    /// <summary>
    /// Holder of the library's GDI constants, imported by frm3D with 'using static'; frm3D
    /// names none of them, so none are declared.
    /// </summary>
    public static class GdiCostants
    {
    }
}
