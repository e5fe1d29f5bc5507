using System.Xml;
using torneTec.InterfaceDefinitions.PlatformManagement;
using System.Collections.Generic;
using torneTec.PlatformManagement.Configuration.Properties;

namespace torneTec.PlatformManagement.Configuration
{
    /// <summary>
    /// Configuration that uses a config file instead of settings
    /// </summary>
    public class ConfigurationFileHelper : IConfigurationHelper
    {
        /// <summary>
        /// Dictionary containing the configuration resources. 
        /// The key is the name of the client product
        /// </summary>
        static readonly Dictionary<string, string> configResources = Init();
        
        /// <summary>
        /// Holds the local configuration for given productContext 
        /// </summary>
        private string localConfig;

        /// <summary>
        /// Protected parameter-less constructor for make test class working 
        /// </summary>
        protected ConfigurationFileHelper()
        {
        }

        /// <summary>
        /// Product names match case-sensitively, so "automationdesk" finds no entry. An unknown
        /// name leaves localConfig null, and that null is passed on to LoadConfig. A null name
        /// makes TryGetValue throw ArgumentNullException.
        /// </summary>
        private ConfigurationFileHelper(string productName)
        {
            configResources.TryGetValue(productName, out localConfig);
        }
        /// <summary>
        /// Factory method that returns correct IConfigurationHelper instance for given productContext
        /// </summary>
        /// <param name="productContext"></param>
        /// <returns></returns>
        public static IConfigurationHelper GetConfigurationHelper(string productContext)
        {
            //---------------------------------------------------------
            // If _TEST_CTX_ was passed as productContext, create the
            // test configuration file helper. Otherwise create a new
            // instance of a configuration file helper and assign the
            // platform configuration file for the application
            //---------------------------------------------------------
            if (productContext == TestConfigurationFileHelper.TESTCTX)
            {
                return new TestConfigurationFileHelper();
            }
            // The test context is checked first, so "_TEST_CTX_" never reaches the dictionary
            // lookup.
            return new ConfigurationFileHelper(productContext);
        }

        /// <summary>
        /// Returns xml document with the local configuration
        /// </summary>
        /// <returns>Xml document containing the local configuration</returns>
        public virtual XmlDocument GetLocalConfiguration()
        {
            // Each call parses the XML again and returns a new document, so a caller can change
            // its copy without affecting other callers.
            return LoadConfig(localConfig);
        }

        /// <summary>
        /// Returns xml document with the global configuration
        /// </summary>
        /// <returns>Xml document containing the global configuration</returns>
        public virtual XmlDocument GetGlobalConfiguration()
        {
            // The global document is the same for every product context.
            return LoadConfig(Resources.GlobalPlatformConfiguration);
        }

        /// <summary>
        /// Initializes the static configResources Dictionary
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> Init()
        {
            // This runs once during type initialization. A duplicate key would throw there and
            // leave the whole class unusable.
            return new Dictionary<string, string>
                {
                    {"Automation", Resources.Automation_LocalPlatformConfiguration},
                    {"AutomationDesk", Resources.AutomationDesk_LocalPlatformConfiguration},
                    {"CalDesk", Resources.CalDesk_LocalPlatformConfiguration},
                    {"ConfigurationDesk", Resources.ConfigurationDesk_LocalPlatformConfiguration},
                    {"ModelDesk", Resources.ModelDesk_LocalPlatformConfiguration}
                };
        }

        /// <summary>
        /// Loads the config 
        /// </summary>
        /// <param name="cfgRes">config string</param>
        /// <returns>Xml document holding the configuration</returns>
        protected static XmlDocument LoadConfig(string cfgRes)
        {
            var doc = new XmlDocument();
            // LoadXml treats the string as XML content, not a file path. Malformed content throws
            // XmlException.
            doc.LoadXml(cfgRes);
            return doc;
        }
    }
}
