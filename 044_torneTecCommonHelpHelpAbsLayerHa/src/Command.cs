/*
 * Holds every value of one help request as settable properties. Three query methods read them:
 * HasErrors combines the five Error flags, while HasContextId and HasDomain test whether Context
 * and Domain hold text. Nothing here validates or links the properties, so IsValid, the Error
 * flags and the help destination fields only carry what callers assign.
 */
using torneTec.Common.Help.HelpAbsLayerHandler.Interfaces;
using torneTec.Common.Help.HelpAbsLayerHelper;
using torneTec.Common.Help.HelpAbsLayerHelper.Enums;

namespace torneTec.Common.Help.HelpAbsLayerHandler
{
    /// <summary>
    /// A help request: filled by the parser, completed by the mapping resolver.
    /// </summary>
    public class Command : ICommand
    {
        public string Caller { get; set; }
        public string ProductName { get; set; }
        public string ProductUniqueId { get; set; }
        public string ProductVersion { get; set; }
        public string ProductVersionMajor { get; set; }
        public string ProductVersionMinor { get; set; }
        public string Server { get; set; }
        public string AccessIdentifier { get; set; }
        public string Domain { get; set; }
        public CommandType CommandType { get; set; }
        public string Context { get; set; }
        /// <summary>
        /// Nullable, so an unset value (null) stays distinct from an explicit false.
        /// </summary>
        public bool? ShowNavigator { get; set; }
        public string SearchText { get; set; }
        public string Scope { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// HasErrors does not read IsValid, and IsValid is not derived from the Error flags here,
        /// so the two are set separately.
        /// </summary>
        public bool IsValid { get; set; }
        public InternalHelpDeskType InternalHelpDeskType { get; set; }
        public bool OpenMerged { get; set; }
        public string HelpFileName { get; set; }
        public string HelpFilePath { get; set; }
        public string HelpLocation { get; set; }
        public string HelpDocId { get; set; }
        public string HelpTopicTitle { get; set; }
        public bool Show { get; set; }
        public string Verb { get; set; }
        public string Url { get; set; }
        public string MasterHelpsetId { get; set; }
        public string HelpsetId { get; set; }
        public string ExternalId { get; set; }
        public string Anchor { get; set; }
        public bool OpenInNewWindow { get; set; }
        public string Release { get; set; }
        public string Language { get; set; }
        public bool ErrorProductFound { get; set; }
        public bool ErrorVersionNotFound { get; set; }
        public bool ErrorProductVersionNotUnique { get; set; }
        public bool ErrorDomainNotFound { get; set; }
        public bool ErrorSoftwareIdNotFound { get; set; }

        public bool HasErrors()
        {
            // True as soon as any one flag is set: with only ErrorDomainNotFound true the result
            // is true, and with all five false it is false.
            return ErrorProductFound || ErrorVersionNotFound || ErrorProductVersionNotUnique ||
                   ErrorDomainNotFound || ErrorSoftwareIdNotFound;
        }

        public bool HasContextId()
        {
            // Both null and "" count as no context, but a blank " " counts as one because
            // IsNullOrEmpty does not trim.
            return !string.IsNullOrEmpty(Context);
        }

        public bool HasDomain()
        {
            // Same test as HasContextId, with the same null, empty and whitespace cases, applied
            // to Domain.
            return !string.IsNullOrEmpty(Domain);
        }
    }
}
