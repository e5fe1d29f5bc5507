/*
 * Wraps a license set behind a lazily built singleton. The set is created once through the service
 * provider's ILicenseSetFactory, with the CFD_CONFIGURATION license added. Its checks report
 * either the Configuration license or none. SubmitMessage turns a required-license value into a
 * message kind and raises LicenseMessage with the current and required licenses. Init's menu
 * checks call GetCurrentLicenseEnum and SubmitMessage through LicenseHelper.
 */
using System;

using torneTec.Common.LicenseSet;

using torneTec.Common.ServiceProvider;
namespace torneTec.ConfigurationDesk.Initialize
{
    /// <summary>
    /// Values are single bits (1, 2, 4) so Init can test a license with a bitwise AND, e.g. (4
    /// &amp; current) == 4 for Implementation.
    /// </summary>
    public enum CfgDeskLicense
    {
        None = 0,
        Loader = 1,
        Configuration = 2,
        Implementation = 4,

    }


    public class HcsProviderLicenseHelper : IDisposable
    {
        public event EventHandler<LicenseMessageEventArgs> LicenseMessage;

        private bool m_isDisposed = false;

        #region Singleton

        HcsProviderLicenseHelper()
        {
            ServiceProvider serviceProvider = new ServiceProvider();
            ILicenseSetFactory licenseSetFactory = null;
            object serviceObj = serviceProvider.GetService(typeof(ILicenseSetFactory).GUID);
            if ( serviceObj != null )
            {
                licenseSetFactory = serviceObj as ILicenseSetFactory;
            }
      
            licenseSet = licenseSetFactory.Create();
            licenseSet.AddLicense("CFD_CONFIGURATION", 25397);
        }

        private static HcsProviderLicenseHelper s_instanceLicenseHelper = null;
        public static HcsProviderLicenseHelper LicenseHelper
        {
            get
            {
                // Singleton pattern for instance of this class!
                if (s_instanceLicenseHelper == null)
                {
                    // If the constructor throws, the field stays null and the next access tries
                    // again.
                    try
                    {
                        s_instanceLicenseHelper = new HcsProviderLicenseHelper();
                    }
                    catch (System.Exception)
                    {
                        throw;
                    }
                }
                return s_instanceLicenseHelper;
            }
        }
        #endregion Singleton


        private torneTec.Common.LicenseSet.ILicenseSet licenseSet = null;

        public CfgDeskLicense CurrentLicense
        {
            get
            {
              
                // CheckLicenses is asked on each read, so the answer follows the license state at
                // that moment; no path here yields Loader or Implementation.
                if (licenseSet.CheckLicenses())
                {
                    return CfgDeskLicense.Configuration;
                }

                return CfgDeskLicense.None;
            }
        }

        public bool IsDisposed
        {
            get
            {
                return m_isDisposed;
            }
            set
            {
                m_isDisposed = value;
            }
        }

        public void SubmitMessage(OneOfRequiredLicenses rl, string menuText)
        {
            // The handler is copied first, so an unsubscribe between the null check and the call
            // cannot leave a null delegate to invoke.
            EventHandler<LicenseMessageEventArgs> handler = LicenseMessage;
            LicenseMessageRequest msgRequest = LicenseMessageRequest.NoneLicenseError;
            OneOfRequiredLicenses ct = GetCurrentLicenseEnum();
            // Only the four listed values pick an error or warning; None or any other value keeps
            // NoneLicenseError.
            switch (rl)
            {
                case OneOfRequiredLicenses.Undefined:
                    msgRequest = LicenseMessageRequest.UndefinedLicenseWarning;
                    break;
                case OneOfRequiredLicenses.Configuration:
                    msgRequest = LicenseMessageRequest.ConfigurationLicenseNotAvailableError;
                    break;
                case OneOfRequiredLicenses.Implementation:
                    msgRequest = LicenseMessageRequest.ImplementationLicenseNotAvailableError;
                    break;
                case OneOfRequiredLicenses.ConfigurationImplementation:
                    msgRequest = LicenseMessageRequest.ConfigurationAndImplementationLicenseNotAvailableError;
                    break;
            }
            if (handler != null)
            {
                handler(this, new LicenseMessageEventArgs(ct, rl, msgRequest, menuText));
            }
        }

        
        public OneOfRequiredLicenses GetCurrentLicenseEnum()
        {
            if (licenseSet.CheckLicenses())
            {
                return OneOfRequiredLicenses.Configuration;
            }

            return OneOfRequiredLicenses.None;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposed flag is recorded; the finalizer passes false and Dispose passes true,
        /// with no difference in effect.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
            }
            IsDisposed = true;
        }

        ~HcsProviderLicenseHelper()
        {
            Dispose(false);
        }
    };
}
