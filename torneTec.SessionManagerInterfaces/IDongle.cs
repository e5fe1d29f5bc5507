namespace torneTec.SessionManagerInterfaces
{
    /// <summary>
    /// A licence dongle plugged into this machine.
    /// </summary>
    public interface IDongle
    {
        uint LicenseIdentificationNumber { get; }

        uint SerialHigh { get; }

        uint SerialLow { get; }

        bool IsCodeMeterDongle { get; }
    }
}
