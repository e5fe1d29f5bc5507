using torneTec.InstallationManager.ViewModels;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// Column visibility of the licence overview: the ticket columns and the licence's expiry columns.
    /// </summary>
    public class LicenseVisisbilityViewModel : TicketVisisbilityBaseViewModel
    {
        public LicenseVisisbilityViewModel()
        {
            ExpirationTime = new BoolPropertyViewModel("ExpirationTime", true, "Expiration Time");
            PropertyItems.Add(ExpirationTime);

            UsagePeriodEnd = new BoolPropertyViewModel("UsagePeriodEnd", true, "Usage Period End");
            PropertyItems.Add(UsagePeriodEnd);

            BorrowExpirationTime = new BoolPropertyViewModel("BorrowExpirationTime", true, "Borrow Expiration Time");
            PropertyItems.Add(BorrowExpirationTime);
        }

        public BoolPropertyViewModel ExpirationTime { get; }

        public BoolPropertyViewModel UsagePeriodEnd { get; }

        public BoolPropertyViewModel BorrowExpirationTime { get; }

        /// <summary>
        /// Shows every column again.
        /// </summary>
        protected override void Reset()
        {
            foreach (BoolPropertyViewModel item in PropertyItems)
            {
                item.Value = true;
            }
        }
    }

    /// <summary>
    /// Column visibility of the renew borrowed licences table.
    /// </summary>
    public class RenewBorrowedLicenseVisisbilityViewModel : LicenseVisisbilityViewModel
    {
    }
}
