using System.Xml;

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    /// <summary>
    /// Gives the platform-management configuration of a product: its local and the global document.
    /// </summary>
    public interface IConfigurationHelper
    {
        XmlDocument GetLocalConfiguration();

        XmlDocument GetGlobalConfiguration();
    }
}
