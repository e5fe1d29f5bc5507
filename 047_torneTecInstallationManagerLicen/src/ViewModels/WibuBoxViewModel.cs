using System.ComponentModel;
using System.Runtime.CompilerServices;
using torneTec.InstallationManager.Licensing.Misc;
using torneTec.InstallationManager.Licensing.Models;
using torneTec.InstallationManager.Licensing.Properties;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// ViewModel for the WibuBox class
    /// </summary>
    public class WibuBoxViewModel : INotifyPropertyChanged
    {
        #region Fields

        private readonly WibuBox wrappedItem;

        private bool isSelected;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WibuBoxViewModel"/> class.
        /// </summary>
        /// <param name="wrappedItem">The wrapped item.</param>
        internal WibuBoxViewModel(WibuBox wrappedItem)
        {
            this.wrappedItem = wrappedItem;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Serial, LicenseIdAsString and LicenseId fall back to "n/a" or 0 when no item is wrapped;
        /// LicenseIdAsString also shows "n/a" while the license ID is not defined.
        /// </summary>
        public string Serial => wrappedItem != null ? wrappedItem.SerialNumber : "n/a";
        public string LicenseIdAsString => wrappedItem != null && wrappedItem.LicenseIdDefined ? wrappedItem.GetLicenseIdAsString() : "n/a";

        public int LicenseId => wrappedItem?.LicenseId ?? 0;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="WibuBoxViewModel"/> is selected.
        /// </summary>
        /// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                // Raised on every set, even when the new value equals the old one.
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Gets the wrapped item.
        /// </summary>
        /// <value>The wrapped item.</value>
        internal WibuBox WrappedItem
        {
            get { return wrappedItem; }
        }

        public string InfoWibuBoxDeactivation
        {
            get
            {
                // The text is empty exactly when CanBeDeactivated is true; otherwise a defined
                // license ID gives the cannot-be-disabled text and no ID gives the
                // already-disabled text.
                if (!CanBeDeactivated)
                {
                    if (wrappedItem.LicenseIdDefined)
                        return Resources.WibuBoxViewModel_WibuBoxCanNotBeDisabled;
                    return Resources.WibuBoxViewModel_WibuBoxIsAlreadyDisabled;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// A null CanBeDeactivated on the model counts as false.
        /// </summary>
        public bool CanBeDeactivated => wrappedItem.CanBeDeactivated ?? false;


        public string InfoWibuBoxToUfcMigration
        {
            get
            {
                // Same rule and texts as InfoWibuBoxDeactivation, so this is non-empty whenever
                // CanBeDeactivated is false, whatever SupportsWibuBoxToUfcMigration returns.
                if (!CanBeDeactivated)
                {
                    if (wrappedItem.LicenseIdDefined)
                        return Resources.WibuBoxViewModel_WibuBoxCanNotBeDisabled;
                    return Resources.WibuBoxViewModel_WibuBoxIsAlreadyDisabled;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Migration is refused only when a license ID is defined and the box cannot be
        /// deactivated; a box without a license ID, or one that can be deactivated, qualifies.
        /// </summary>
        public bool SupportsWibuBoxToUfcMigration => !WrappedItem.LicenseIdDefined || CanBeDeactivated;

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Supports the emit mechanism for sending notifications about changes of property values.
        /// </summary>
        /// <param name="propertyName">The name of the property which did change.
        /// For C#-compilers, this argument must be omitted.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
