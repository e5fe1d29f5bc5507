using InstallationManager.UserNotification;
using Xunit;

namespace Security.Tests
{
    public class Part058Tests
    {
        [Fact]
        public void LicenceScanWithoutContainersFindsNothingToWarnAbout()
        {
            LicenseExpirationInfo.Initialize();
            Assert.False(LicenseExpirationInfo.WarnNotificationgRequired);
            Assert.False(LicenseExpirationInfo.MaintenanceEndInfoRequired);
        }
    }
}
