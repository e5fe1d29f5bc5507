using System.Collections.Generic;
using System.Linq;
using CodeMeter;
using torneTec.SessionManagerInterfaces;
using WibuKey;

namespace torneTec.SessionManagerGUI.Dongles
{
    /// <summary>
    /// A dongle plugged into this machine: a CodeMeter stick or a WibuKey box.
    /// </summary>
    public class Dongle : IDongle
    {
        internal Dongle(uint licenseIdentificationNumber, uint serialHigh, uint serialLow, bool isCodeMeterDongle)
        {
            LicenseIdentificationNumber = licenseIdentificationNumber;
            SerialHigh = serialHigh;
            SerialLow = serialLow;
            IsCodeMeterDongle = isCodeMeterDongle;
        }

        public uint LicenseIdentificationNumber { get; private set; }

        public uint SerialHigh { get; private set; }

        public uint SerialLow { get; private set; }

        public bool IsCodeMeterDongle { get; private set; }
    }

    /// <summary>
    /// Lists the dongles the licence runtimes find on this machine: CodeMeter containers of the
    /// local runtime (serial = mask-number, licence id = serial number) and WibuKey boxes.
    /// </summary>
    public static class DongleContentProvider
    {
        private static List<Dongle> dongles = new List<Dongle>();

        public static IEnumerable<Dongle> Dongles
        {
            get { return dongles; }
        }

        public static void Refresh()
        {
            var found = new List<Dongle>();
            var api = new Api();
            HCMSysEntry handle = api.CmAccess2(CmAccessOption.Local, new CmAccess2());
            if (handle != null)
            {
                found.AddRange(api.CmGetBoxes(handle, CmGetBoxesOption.Dongle).Select(b => new Dongle(b.SerialNumber, b.BoxMask, b.SerialNumber, true)));
                api.CmRelease(handle);
            }
            found.AddRange(WkRuntime.ListBoxes().Select(b => new Dongle(b.LicenseId, b.SerialHigh, b.SerialLow, false)));
            dongles = found;
        }
    }
}
