/*
 * Holds one licence borrowed to this machine, with its borrow start and end set once in the
 * constructor and read-only after that, and supplies the fixed colours the borrowing grid falls
 * back to. The borrowing view models use EndDate as the expiration date and take the colours both
 * as starting values and when resetting.
 */
using System;
using System.Windows.Media;

namespace torneTec.SessionManagerGUI.LicenseBorrowing
{
    /// <summary>
    /// A licence borrowed to this machine and its borrow period.
    /// </summary>
    internal class LocalLicBInfo
    {
        internal LocalLicBInfo(string licenseName, DateTime startDate, DateTime endDate)
        {
            LicenseName = licenseName;
            StartDate = startDate;
            EndDate = endDate;
        }

        internal string LicenseName { get; private set; }

        internal DateTime StartDate { get; private set; }

        internal DateTime EndDate { get; private set; }
    }

    /// <summary>
    /// The factory colours of the borrowing grid.
    /// </summary>
    internal static class LicBorDefaultColorProvider
    {
        /// <summary>
        /// Each method returns a fixed WPF colour. BorrowConfigurationInfoViewModel uses these as
        /// its property initialisers and again in ResetColorsToDefault.
        /// </summary>
        internal static Color GetDefaultDisplayColor() { return Colors.Black; }

        internal static Color GetDefaultWarningColor() { return Colors.DarkOrange; }

        internal static Color GetDefaultExpiredColor() { return Colors.Red; }

        internal static Color GetDefaultModifiedColor() { return Colors.Blue; }

        internal static Color GetDefaultBorrowableLicNotEditable() { return Colors.LightGray; }

        internal static Color GetDefaultStandardGridCellBackground() { return Colors.White; }
    }
}
