/*
 * Holds one license file path for display in a list. Path is set once in the constructor and
 * cannot change afterwards. The class raises PropertyChanged only when a caller invokes
 * OnPropertyChanged.
 */
using System.ComponentModel;

namespace torneTec.SessionManagerGUI.SessionManagerView
{
    /// <summary>
    /// Provides properties to a license file path to be displayed/used at UI.
    /// </summary>
    public class LicenseFileInfo : INotifyPropertyChanged
    {
        #region construction and destruction

        public LicenseFileInfo(string path)
        {
            this.Path = path;
        }
        #endregion construction and destruction
        #region properties

        public string Path { get; private set; }
        #endregion properties

        #region events

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion events

        #region methods

        /// <summary>
        /// Does nothing when no handler is subscribed; it is public so code outside this class can
        /// raise notifications.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion methods
    }
}
