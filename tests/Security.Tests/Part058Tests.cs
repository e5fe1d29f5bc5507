using InstallationManager.UserNotification;
using Xunit;

namespace Security.Tests
{
    [Collection("LicenceAlertSettings")]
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
