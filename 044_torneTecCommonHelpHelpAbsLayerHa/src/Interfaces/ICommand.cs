/*
 * Describes the mutable state of one help request as it is parsed and resolved: caller and product
 * identity, version parts, target server and domain, the command kind with its context, search and
 * navigation options, the resolved help location and document, and a set of error flags.
 * ProtocolParser fills it in place from a request URI. It writes the same caller value into
 * Caller, ProductName and ProductUniqueId, and takes Server and AccessIdentifier from the URI's
 * host and user info. Every property is read-write, so any stage holding the reference can change
 * it.
 */
using torneTec.Common.Help.HelpAbsLayerHelper;
using torneTec.Common.Help.HelpAbsLayerHelper.Enums;

namespace torneTec.Common.Help.HelpAbsLayerHandler.Interfaces
{
    public interface ICommand
    {
        string Caller
        {
            get; set;
        }

        string ProductName
        {
            get; set;
        }

        string ProductUniqueId
        {
            get; set;
        }

        string ProductVersion
        {
            get; set;
        }

        string ProductVersionMajor
        {
            get; set;
        }

        string ProductVersionMinor
        {
            get; set;
        }

        string Server
        {
            get; set;
        }

        string AccessIdentifier
        {
            get; set;
        }

        string Domain
        {
            get; set;
        }

        /// <summary>
        /// ProtocolParser leaves this unchanged when no path segment names a known command, so it
        /// keeps whatever value the object already had.
        /// </summary>
        CommandType CommandType
        {
            get; set;
        }

        string Context
        {
            get; set;
        }

        /// <summary>
        /// Nullable so a request can leave it unset; ProtocolParser sets null both when the value
        /// is missing and when it is not a boolean.
        /// </summary>
        bool? ShowNavigator
        {
            get; set;
        }

        string SearchText
        {
            get; set;
        }

        string Scope
        {
            get; set;
        }

        string Type
        {
            get; set;
        }

        bool IsValid
        {
            get; set;
        }

        InternalHelpDeskType InternalHelpDeskType
        {
            get; set;
        }

        bool OpenMerged
        {
            get; set;
        }

        string HelpFileName
        {
            get; set;
        }

        string HelpFilePath
        {
            get; set;
        }

        string HelpLocation
        {
            get; set;
        }

        string HelpDocId
        {
            get; set;
        }

        string HelpTopicTitle
        {
            get; set;
        }

        bool Show
        {
            get; set;
        }

        string Verb
        {
            get; set;
        }

        string Url
        {
            get; set;
        }

        string MasterHelpsetId
        {
            get; set;
        }

        string HelpsetId
        {
            get; set;
        }

        string ExternalId
        {
            get; set;
        }

        string Anchor
        {
            get; set;
        }

        bool OpenInNewWindow
        {
            get; set;
        }

        string Release
        {
            get; set;
        }

        string Language
        {
            get; set;
        }

        bool ErrorProductFound
        {
            get; set;
        }

        bool ErrorVersionNotFound
        {
            get; set;
        }

        bool ErrorProductVersionNotUnique
        {
            get; set;
        }

        bool ErrorDomainNotFound
        {
            get; set;
        }

        bool ErrorSoftwareIdNotFound
        {
            get; set;
        }

        bool HasErrors();
        bool HasContextId();
        bool HasDomain();
    }
}
