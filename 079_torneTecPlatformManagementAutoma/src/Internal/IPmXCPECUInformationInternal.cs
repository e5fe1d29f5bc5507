/*
 * Declares read-only ECU status for XCP, named IPmXCPECUInformation with
 * IPmECUInformationBaseInternal as its listed base, and itself listed as a base of
 * IPmXCPonCANPlatformInternal. Scalar values such as EPK_ECU, PageConcept and the transport layer
 * version sit beside four nested objects. Those objects' public names match the slave
 * identification, session state, resource protection and resource interfaces declared here.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPECUInformation", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfacesAttribute("IPmECUInformationBaseInternal")]
    public interface IPmXCPECUInformationInternal
    {
        string EPK_ECU
        {
            [Description("")]
            get;
        }

        PageConcept PageConcept
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Returns the IPmXCPSlaveIdentifications collection, not a single entry, even though the
        /// property name is singular.
        /// </summary>
        IPmXCPSlaveIdentifications SlaveIdentification
        {
            [Description("")]
            get;
        }

        string TransportLayerVersion
        {
            [Description("")]
            get;
        }

        IPmXCPSessionStates SessionStates
        {
            [Description("")]
            get;
        }

        IPmXCPResourceProtectionStates ResourceProtectionStates
        {
            [Description("")]
            get;
        }

        IPmXCPResources Resources
        {
            [Description("")]
            get;
        }
    }
}
