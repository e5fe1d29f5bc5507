using System;
using torneTec.PlatformManagement.Configuration;

// A product's part: asks the configuration helper for its platform configuration and prints the
// local and global documents; then the test context with documents it supplies itself.
internal static class Program
{
    private static void Main()
    {
        foreach (var product in new[] { "Automation", "AutomationDesk", "CalDesk", "ConfigurationDesk", "ModelDesk" })
        {
            var helper = ConfigurationFileHelper.GetConfigurationHelper(product);
            Console.WriteLine($"{product}: local {helper.GetLocalConfiguration().OuterXml}");
        }

        Console.WriteLine("global: " + ConfigurationFileHelper.GetConfigurationHelper("CalDesk").GetGlobalConfiguration().OuterXml);

        TestConfigurationFileHelper.Test_LocalPlatformConfiguration = "<Local Platform='DS1006'/>";
        TestConfigurationFileHelper.Test_GlobalPlatformConfiguration = "<Global/>";
        var test = ConfigurationFileHelper.GetConfigurationHelper(TestConfigurationFileHelper.TESTCTX);
        Console.WriteLine($"{TestConfigurationFileHelper.TESTCTX}: local {test.GetLocalConfiguration().OuterXml}, global {test.GetGlobalConfiguration().OuterXml}");

        try
        {
            ConfigurationFileHelper.GetConfigurationHelper("Unknown").GetLocalConfiguration();
        }
        catch (Exception exception)
        {
            Console.WriteLine("Unknown: " + exception.GetType().Name);
        }
    }
}
