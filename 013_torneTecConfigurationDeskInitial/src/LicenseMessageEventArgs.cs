/*
 * Carries the data of one license message: the current license, the required one, the kind of
 * message and the menu text. HcsProviderLicenseHelper.SubmitMessage creates it when raising
 * LicenseMessage. All values are fixed in the constructor and exposed only through read-only
 * properties.
 */
using System;

namespace torneTec.ConfigurationDesk.Initialize
{
    public class LicenseMessageEventArgs : EventArgs
    {
        private OneOfRequiredLicenses m_CurrentLicense;
        private OneOfRequiredLicenses m_RequiredLicense;
        private LicenseMessageRequest m_RequestedMessage;
        private string m_MenuText = null;

        /// <summary>
        /// Arguments are stored in order: current license, required license, message kind, menu
        /// text.
        /// </summary>
        public LicenseMessageEventArgs(OneOfRequiredLicenses cl, OneOfRequiredLicenses rl, LicenseMessageRequest rm, string mt)
        {
            m_CurrentLicense = cl;
            m_RequiredLicense = rl;
            m_RequestedMessage = rm;
            m_MenuText = mt;
        }

        public OneOfRequiredLicenses CurrentLicense
        {
            get
            {
                return m_CurrentLicense;
            }
        }

        public OneOfRequiredLicenses RequiredLicense
        {
            get
            {
                return m_RequiredLicense;
            }
        }

        public LicenseMessageRequest RequestedMessage
        {
            get
            {
                return m_RequestedMessage;
            }
        }

        public string MenuText
        {
            get
            {
                return m_MenuText;
            }
        }
    }
};
