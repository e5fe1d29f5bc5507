using System.Xml;

namespace torneTec.PlatformManagement.Configuration
{
    /// <summary>
    /// Configuration for tests
    /// </summary>
    public class TestConfigurationFileHelper : ConfigurationFileHelper
    {
        /// <summary>
        /// Xml content of the local configuration
        /// </summary>
        public static string Test_LocalPlatformConfiguration;

        /// <summary>
        /// Xml content of the global platform configuration
        /// </summary>
        public static string Test_GlobalPlatformConfiguration;

        /// <summary>
        /// Test context
        /// </summary>
        public const string TESTCTX = "_TEST_CTX_";
        
        public override XmlDocument GetLocalConfiguration()
        {
            // The static field is read at call time, so tests may set it after creating the
            // helper. The value is shared by every instance.
            return LoadConfig(Test_LocalPlatformConfiguration);
        }
        /// <summary>
        /// Resources is never used here; the global XML also comes only from the test-supplied
        /// static field.
        /// </summary>
        public override XmlDocument GetGlobalConfiguration()
        {
            return LoadConfig(Test_GlobalPlatformConfiguration);
        }
    }
}
