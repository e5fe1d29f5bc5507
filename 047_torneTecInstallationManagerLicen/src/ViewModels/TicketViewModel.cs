/*
 * Presents one gateway ticket as a table row. The read-only columns are read from the wrapped
 * ticket on each access. IsSelected and IsChecked are row state kept here, and both raise
 * PropertyChanged for the view.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using torneTec.SessionManager.Licensing;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// A ticket of the gateway as a row of the ticket tables.
    /// </summary>
    public class TicketViewModel : INotifyPropertyChanged
    {
        private bool isSelected;
        private bool isChecked;

        internal TicketViewModel(CmTicket ticket)
        {
            WrappedItem = ticket;
        }

        internal CmTicket WrappedItem { get; }

        public string Identification => WrappedItem.Identification;

        /// <summary>
        /// A ticket without a main licence shows no product code and an empty licence name rather
        /// than failing.
        /// </summary>
        public uint? ProductCode => WrappedItem.MainLicense != null ? WrappedItem.MainLicense.ProductCode : null;

        public string LicenseName => WrappedItem.MainLicense != null ? WrappedItem.MainLicense.ProductName : string.Empty;

        /// <summary>
        /// The ticket computes the serial on every read; this class caches nothing.
        /// </summary>
        public string CurrentContainer => WrappedItem.GetCurrentContainerSerial();

        /// <summary>
        /// The column shows the ToString text of whatever GetConfirmationState returns.
        /// </summary>
        public string ConfirmationState => WrappedItem.GetConfirmationState().ToString();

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

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
