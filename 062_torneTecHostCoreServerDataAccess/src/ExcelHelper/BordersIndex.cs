namespace torneTec.HostCoreServer.DataAccess.ExcelHelper
{
    /// <summary>
    /// Enum for the values for the border to draw of a range
    /// </summary>
    public enum BordersIndex
    {
        DiagonalDown = 5,
        DiagonalUp = 6,
        EdgeLeft = 7,
        EdgeTop = 8,
        EdgeBottom = 9,
        EdgeRight = 10,
        InsideVertical = 11,
        InsideHorizontal = 12
    }
}
