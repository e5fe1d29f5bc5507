using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using torneTec.InstallationManager.Licensing.Models;
using torneTec.SessionManager.Licensing;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// One licence entry of a container as a row of the licence tables; the grouping and sorting
    /// names of the tables are its property names.
    /// </summary>
    public class LicenseViewModel : INotifyPropertyChanged
    {
        private bool isSelected;
        private bool isChecked;

        internal LicenseViewModel(CmLicenseEntry licenseEntry)
        {
            WrappedItem = licenseEntry;
        }

        internal CmLicenseEntry WrappedItem { get; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged();
            }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnPropertyChanged();
            }
        }

        public string Name => WrappedItem.Text;

        public uint ProductCode => WrappedItem.ProductCode;

        public string TicketIdentification => WrappedItem.TicketId;

        public string Accessibility => WrappedItem.IsLicenseHandleAccessible ? "Accessible" : "Not accessible";

        public string Borrowing => WrappedItem.BorrowType.ToString();

        public bool BorrowExpired => WrappedItem.BorrowExpired;

        public bool IsReturnableBorrowed => WrappedItem.IsReturnableBorrowed;

        internal CmContainer CmContainerInstance => WrappedItem.Container;

        public string CmContainer => CmContainerInstance.SerialNumber;

        public string CmContainerName => CmContainerInstance.Name;

        public string CmContainerType => CmContainerInstance.ContainerTypeName;

        public string Location => CmContainerInstance.Location.ToString();

        public string ServerName => CmContainerInstance.ServerName;

        public string Parent => WrappedItem.ModuleItemParent != null ? WrappedItem.ModuleItemParent.Text : string.Empty;

        public string BorrowSourceCmContainer => WrappedItem.BorrowSourceCmContainer;

        /// <summary>
        /// The container the licence was borrowed from, among the collected containers; null when it is not reachable.
        /// </summary>
        internal CmContainer BorrowSourceCmContainerInstance => LicenseContainers.Instance.AllContainers.FirstOrDefault(container => container.SerialNumber == BorrowSourceCmContainer);

        public string BorrowServerName => BorrowSourceCmContainerInstance != null ? BorrowSourceCmContainerInstance.ServerName : string.Empty;

        /// <summary>
        /// The server licence (same product code) in the borrow source container; null when the source is not reachable.
        /// </summary>
        internal CmLicenseEntry BorrowSourceLicense => BorrowSourceCmContainerInstance?.LicenseEntriesAccessibleOnly.FirstOrDefault(license => license.IsBorrowServer && license.ProductCode == ProductCode);

        public bool IsBorrowSourceAvailable => BorrowSourceLicense != null;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
