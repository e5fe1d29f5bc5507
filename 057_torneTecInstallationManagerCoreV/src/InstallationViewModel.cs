using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using torneTec.SessionManager;
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManagerInterfaces.Enums;

namespace torneTec.InstallationManager.Core.ViewModels
{
    /// <summary>
    /// One installation set of the session manager, as a row of the installations overview.
    /// </summary>
    public class InstallationViewModel : INotifyPropertyChanged
    {
        private readonly IInstallationSet installationSet;

        public InstallationViewModel(IInstallationSet installationSet)
        {
            this.installationSet = installationSet;
        }

        public string Path => installationSet.RootDirectory;

        public string Type => installationSet.Type.ToString();

        public string Release => (installationSet as InstallationSet)?.Release;

        /// <summary>
        /// Active when every archive of every product is activated (which needs the product's licence).
        /// </summary>
        public bool Active => installationSet.Products.SelectMany(product => product.EncryptedArchives)
            .All(archive => (archive.State & EncryptedArchiveState.ProductIsActivated) != 0);

        public string State => Active ? "Active" : "Inactive";

        /// <summary>
        /// Reads the state of the products again; each product not activated is logged, since
        /// activating it is up to its licence.
        /// </summary>
        public void ActivateIfPossible()
        {
            foreach (IProduct product in installationSet.Products)
            {
                if (product.EncryptedArchives.Any(archive => (archive.State & EncryptedArchiveState.ProductIsActivated) == 0))
                {
                    SessionManagerLogging.WriteInfoLogEntry(GetType(), "Product '" + product.UniqueName + "' of '" + Path + "' is not activated: no licence.", "ActivateIfPossible");
                }
            }
            OnPropertyChanged(nameof(Active));
            OnPropertyChanged(nameof(State));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
