namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// Box and boundary numbers of a component's alignment table (GeometryAlignmentTableData).
    /// </summary>
    public static class GeometryDivisionStatus
    {
        // Box number of the component's own geometry.
        public const int FixedGeometry = 1;

        // Boundary numbers within that box.
        public const int ComponentInner = 1;
        public const int ComponentLine = 2;
        public const int ElectrodePad = 3;
        public const int ComponentCap = 4;
    }
}
