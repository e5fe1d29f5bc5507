using System.Drawing;

namespace torneTec.HostCoreServer.DataAccess.ExcelHelper
{
    /// <summary>
    /// Enum for the colours of cells and borders; the values are those of <see cref="KnownColor"/>
    /// </summary>
    public enum ColorCode
    {
        Black = KnownColor.Black,
        White = KnownColor.White,
        Red = KnownColor.Red,
        Green = KnownColor.Green,
        Blue = KnownColor.Blue,
        Yellow = KnownColor.Yellow,
        Gray = KnownColor.Gray,
        LightGray = KnownColor.LightGray,
        LightBlue = KnownColor.LightBlue,
        LightGreen = KnownColor.LightGreen
    }
}
