/*
 * Exercises the configuration helper factory. A known product context string gives a helper whose
 * local document names that product. The test context gives the test helper, which reads its
 * documents from static XML strings. A context that matches nothing fails only when its local
 * configuration is asked for.
 */
using System;
using torneTec.PlatformManagement.Configuration;
using Xunit;

namespace Security.Tests
{
    public class Part072Tests
    {
        [Fact]
        public void ProductContextGivesItsLocalConfiguration()
        {
            var helper = ConfigurationFileHelper.GetConfigurationHelper("AutomationDesk");
            Assert.Equal("AutomationDesk", helper.GetLocalConfiguration().DocumentElement.GetAttribute("Product"));
            Assert.Equal("GlobalPlatformConfiguration", helper.GetGlobalConfiguration().DocumentElement.Name);
        }

        [Fact]
        public void TestContextGivesTestConfiguration()
        {
            // These statics are process-wide state, so both strings are set before the helper is
            // requested.
            TestConfigurationFileHelper.Test_LocalPlatformConfiguration = "<a/>";
            TestConfigurationFileHelper.Test_GlobalPlatformConfiguration = "<g/>";
            var helper = ConfigurationFileHelper.GetConfigurationHelper(TestConfigurationFileHelper.TESTCTX);
            Assert.IsType<TestConfigurationFileHelper>(helper);
            Assert.Equal("a", helper.GetLocalConfiguration().DocumentElement.Name);
            Assert.Equal("g", helper.GetGlobalConfiguration().DocumentElement.Name);
        }

        [Fact]
        public void UnknownProductContextHasNoLocalConfiguration()
        {
            // Differs from the working context only in letter case, so the lookup is
            // case-sensitive; ThrowsAny also accepts exceptions derived from ArgumentException.
            var helper = ConfigurationFileHelper.GetConfigurationHelper("automationdesk");
            Assert.ThrowsAny<ArgumentException>(() => helper.GetLocalConfiguration());
        }
    }
}
