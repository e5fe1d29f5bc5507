/*
 * Wraps one renewed borrow for display. The name comes from the source licence row, the container
 * serial from the borrow info, and the expiry from the new borrowed entry.
 */
using System;
using torneTec.SessionManager.Licensing;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// The result row of a renewed borrow: the borrow source licence, the borrow and the new borrowed entry.
    /// </summary>
    public class BorrowedLicenseViewModel
    {
        internal BorrowedLicenseViewModel(LicenseViewModel sourceLicense, CmBorrowedLicenseInfo borrowedLicenseInfo, CmLicenseEntry borrowedLicense)
        {
            SourceLicense = sourceLicense;
            BorrowedLicenseInfo = borrowedLicenseInfo;
            BorrowedLicense = borrowedLicense;
        }

        public LicenseViewModel SourceLicense { get; }

        internal CmBorrowedLicenseInfo BorrowedLicenseInfo { get; }

        internal CmLicenseEntry BorrowedLicense { get; }

        public string Name => SourceLicense.Name;

        /// <summary>
        /// The serial is empty when no borrow info was passed. A null borrowed entry likewise gives
        /// a null expiry below.
        /// </summary>
        public string CmContainer => BorrowedLicenseInfo != null ? BorrowedLicenseInfo.SerialNumber : string.Empty;

        public DateTime? BorrowExpirationTime => BorrowedLicense != null ? BorrowedLicense.BorrowExpirationTime : (DateTime?)null;
    }
}
