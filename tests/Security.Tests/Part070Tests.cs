/*
 * Checks that the application id taken from an object compares equal for the same object and
 * unequal for two distinct objects.
 */
using torneTec.HostCoreServer;
using Xunit;

namespace Security.Tests
{
    public class Part070Tests
    {
        [Fact]
        public void ApplicationIdIsIdentityOfTheApplication()
        {
            object a = new object(), b = new object();
            Assert.True(CfgDeskApplicationId.GetId(a) == CfgDeskApplicationId.GetId(a));
            Assert.False(CfgDeskApplicationId.GetId(a) == CfgDeskApplicationId.GetId(b));
        }
    }
}
