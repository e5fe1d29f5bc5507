using System;
using System.Globalization;

namespace torneTec.SessionManagerGUI.LicenseInfoView.LicenseBorrowing.TypeExtensions
{
    internal static class DateTimeExtensions
    {
        /// <summary>
        /// The date as the licence server expects it, e.g. "05-jan-2025".
        /// </summary>
        internal static string ShortDate2FlexFormatString(this DateTime date)
        {
            return date.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture).ToLowerInvariant();
        }
    }
}
