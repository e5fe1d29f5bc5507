namespace torneTec.HostCoreServer.DataAccess.ExcelHelper
{
    /// <summary>
    /// Enum for the values for the border line style
    /// </summary>
    public enum LineStyle
    {
        Continuous = 1,
        Dash = -4115,
        DashDot = 4,
        DashDotDot = 5,
        Dot = -4118,
        Double = -4119,
        SlantDashDot = 13,
        None = -4142
    }
}
