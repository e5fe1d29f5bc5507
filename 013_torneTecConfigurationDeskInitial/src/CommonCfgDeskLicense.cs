using System;

namespace torneTec.ConfigurationDesk.Initialize
{
    /// <summary>
    /// Options for required licenses.
    /// </summary>
    [Flags]
    public enum OneOfRequiredLicenses
    {
        /// <summary>
        /// Indicates that the required license was not defined.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Indicates that no license is required.
        /// </summary>
        None = 1,
        /// <summary>
        /// Indicates that a configuration license is required.
        /// </summary>
        Configuration = 2,
        /// <summary>
        /// Indicates that an implementation license is required.
        /// </summary>
        Implementation = 4,
        /// <summary>
        /// Indicates that a configuration or an implementation license is required.
        /// </summary>
        ConfigurationImplementation = Configuration | Implementation,
    }

    /// <summary>
    /// Message types for license requests.
    /// </summary>
    public enum LicenseMessageRequest
    {
        /// <summary>
        /// Warning for undefined license.
        /// </summary>
        UndefinedLicenseWarning,
        /// <summary>
        /// Error for undefined license.
        /// </summary>
        UndefinedLicenseError,
        /// <summary>
        /// Warning for no license.
        /// </summary>
        NoneLicenseWarning,
        /// <summary>
        /// Error for no license.
        /// </summary>
        NoneLicenseError,
        
        /// <summary>
        /// Warning for no configuration license.
        /// </summary>
        ConfigurationLicenseNotAvailableWarning,
        /// <summary>
        /// Error for no configuration license.
        /// </summary>
        ConfigurationLicenseNotAvailableError,
        /// <summary>
        /// Warning for no implementation license.
        /// </summary>
        ImplementationLicenseNotAvailableWarning,
        /// <summary>
        /// Error for no implementation license.
        /// </summary>
        ImplementationLicenseNotAvailableError,
        /// <summary>
        /// Warning for missing configuration or implementation licenses.
        /// </summary>
        ConfigurationAndImplementationLicenseNotAvailableWarning,
        /// <summary>
        /// Error for missing configuration or implementation licenses.
        /// </summary>
        ConfigurationAndImplementationLicenseNotAvailableError,
        // The kinds the HCS provider tells apart; the licence set here reports no evaluation,
        // expiry or validity state, so these are never raised by this part.
        NoEvalLicenseMessageRequest,
        InvalidLicenseMessageRequest,
        EvalLicenseExpiredMessageRequest,
        LicenseErrorMessageRequest,
        // The HCS provider's names of the kinds above.
        NoLicenseDefinedMessageRequest = UndefinedLicenseWarning,
        NoLicenseMessageRequest = NoneLicenseError
    }
}
