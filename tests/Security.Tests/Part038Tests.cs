/*
 * Exercises the licence alert settings and the licence entries built on the licensing library's
 * containers. The tests save and reload the alert window, check warning and expiry flags for
 * entries at set distances from now, query containers on a machine with none, and check a refused
 * dongle migration. The alert settings object is a shared singleton, so each test that changes it
 * restores the previous values in finally.
 */
using System;
using CodeMeter;
using torneTec.SessionManager;
using torneTec.SessionManager.Licensing;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Tests in the same named xUnit collection run one after another, so other test classes placed
    /// in this collection cannot change the shared alert settings at the same time.
    /// </summary>
    [Collection("LicenceAlertSettings")]
    public class Part038Tests
    {
        /// <summary>
        /// Builds a local box container from a box mask and a serial number only, so licence
        /// entries can be made without attached hardware.
        /// </summary>
        private static CmContainer Dongle(ushort boxMask, uint serial)
        {
            return new CmContainer(new CmContainerInfo(new CmBoxInfo { BoxMask = boxMask, SerialNumber = serial }, CmContainerType.Box, CmContainerLocation.Local));
        }

        [Fact]
        public void AlertSettingsAreWrittenAndReadBack()
        {
            LicenseAlerts alerts = LicenseAlerts.Instance;
            int before = alerts.NotifyExpirationDateDays;
            try
            {
                alerts.NotifyExpirationDateDays = 14;
                alerts.SaveSettings();
                // Changing the in-memory value after saving proves that the 14 read back comes
                // from the persisted settings, not from the object's current state.
                alerts.NotifyExpirationDateDays = 3;
                // Reload rereads the stored settings, so LoadSettings sees what SaveSettings
                // wrote.
                torneTec.SessionManager.Licensing.Properties.Settings.Default.Reload();
                alerts.LoadSettings();
                Assert.Equal(14, alerts.NotifyExpirationDateDays);
            }
            finally
            {
                alerts.NotifyExpirationDateDays = before;
                alerts.SaveSettings();
            }
        }

        [Fact]
        public void LicenceExpiringInsideTheAlertWindowWarnsAndAnExpiredOneIsUseless()
        {
            LicenseAlerts alerts = LicenseAlerts.Instance;
            bool notify = alerts.NotifyExpirationDate;
            int days = alerts.NotifyExpirationDateDays;
            try
            {
                alerts.NotifyExpirationDate = true;
                alerts.NotifyExpirationDateDays = 30;
                CmContainer container = Dongle(3, 1234567);
                // With a 30-day window, an expiry 10 days out is inside it and warns, one 40 days
                // out is outside it and does not, and one a day in the past has reached its expiry
                // time.
                var soon = new CmLicenseEntry(container, new CmBoxEntry2 { ExpirationTime = new CmTime(DateTime.UtcNow.AddDays(10)) }, null);
                var later = new CmLicenseEntry(container, new CmBoxEntry2 { ExpirationTime = new CmTime(DateTime.UtcNow.AddDays(40)) }, null);
                var expired = new CmLicenseEntry(container, new CmBoxEntry2 { ExpirationTime = new CmTime(DateTime.UtcNow.AddDays(-1)) }, null);

                Assert.True(soon.HasWarnUserNotification);
                Assert.False(later.HasWarnUserNotification);
                Assert.True(expired.ExpirationTimeReached);
                Assert.True(expired.IsUseLess);
                Assert.False(soon.IsUseLess);
            }
            finally
            {
                // Only the in-memory values are restored here, because this test never calls
                // SaveSettings.
                alerts.NotifyExpirationDate = notify;
                alerts.NotifyExpirationDateDays = days;
            }
        }

        [Fact]
        public void NoContainerIsFoundAndNoneIsCreated()
        {
            Assert.Empty(CmContainer.GetLocalDongles());
            Assert.Empty(CmContainer.GetLocalActContainers());
            Assert.Empty(CmContainer.GetLanDongles(null));
            Assert.Equal(string.Empty, CmContainer.CreateCmActContainer("2100"));
        }

        [Fact]
        public void DongleMigrationRefusesADongleWithoutSerialTwo()
        {
            // Both containers have box mask 3 and serials 1 and 2, and the migration is expected
            // to answer with a client error.
            CallResult result = DongleMigration.Dongle2ToDongle3(Dongle(3, 1), Dongle(3, 2));
            Assert.Equal(CallResultType.ClientError, result.Type);
        }
    }
}
