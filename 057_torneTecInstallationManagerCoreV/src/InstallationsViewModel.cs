using System;
using System.Windows.Media.Imaging;
using torneTec.InstallationManager.Events;
using torneTec.InstallationManager.Interfaces;
using CommonServiceLocator;
using Prism;
using Prism.Events;

namespace torneTec.InstallationManager.Core.ViewModels
{
    /// <summary>
    /// This class provides the interface to activate the 'Installations' view of
    /// the application. (Parent ViewModel of InstallationsOverviewViewModel)
    /// </summary>
    [System.ComponentModel.Composition.Export()]
    public class InstallationsViewModel : IActiveAware
    {
        private bool isActive;

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Constructor
        /// </summary>
        public InstallationsViewModel()
        {
        }

        #region IActiveAware Members

        /// <summary>
        /// Get or set if the installations view is active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return this.isActive;
            }
            set
            {
                // Stored before the side effects so handlers of IsActiveChanged see the new value.
                this.isActive = value;
                if (!this.isActive)
                {
                    // Leaving the view clears the shared status bar.
                    ServiceLocator.Current.GetInstance<IStatusBar>().Clear();
                }
                else
                {
                    // Subscribers match on this exact region name.
                    ServiceLocator.Current.GetInstance<IEventAggregator>()
                        .GetEvent<ParentRegionActivated>()
                        .Publish("InstallationManager.MainView.Installations");
                }
                // Raised on every assignment, even when the value did not change.
                if (this.IsActiveChanged != null)
                {
                    this.IsActiveChanged(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Occurs when the installations view gets active or inactive.
        /// </summary>
        public event EventHandler IsActiveChanged;
        #endregion


        #region View

        /// <summary>
        /// Get the view title.
        /// </summary>
        public string Title
        {
            get
            {
                return "Installations";
            }
        }

        /// <summary>
        /// Get the image.
        /// </summary>
        public BitmapSource Image
        {
            get
            {
                // A new BitmapSource, built from a fresh GDI bitmap handle, is created on every
                // read.
                using (var bitmap = Properties.Resources.Setup_Install)
                {
                    IntPtr hBitmap = bitmap.GetHbitmap();
                    try
                    {
                        return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                                hBitmap,
                                IntPtr.Zero, System.Windows.Int32Rect.Empty,
                                BitmapSizeOptions.FromEmptyOptions());
                    }
                    finally
                    {
                        DeleteObject(hBitmap);
                    }
                }
            }
        }
        #endregion
    }
}
