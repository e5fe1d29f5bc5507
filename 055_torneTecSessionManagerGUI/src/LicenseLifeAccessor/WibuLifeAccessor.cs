/*
 * Keeps a lazily created single instance that maps each dongle's license identification number, as
 * a string, to the dongle reported by DongleContentProvider. Refresh reloads the provider and
 * rebuilds the map, and Initialize only calls Refresh. IsAvailable reads only the map, so its
 * answer reflects the last Refresh rather than the current hardware.
 */
using System;
using System.Collections.Generic;
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManagerGUI.Dongles;
using torneTec.SessionManagerGUI.UserMessages;
using torneTec.SessionManagerGUI.LicenseInfoView;

namespace torneTec.SessionManagerGUI.LicenseLifeAccessor
{
    public class WibuLifeAccessor
    {
        private static WibuLifeAccessor theInstance = null;

        /// <summary>
        /// Keys are LicenseIdentificationNumber.ToString(), and IsAvailable looks them up with
        /// License.DongleNumber, so both must produce the same text.
        /// </summary>
        private Dictionary<string, IDongle> map = new Dictionary<string, IDongle>();

        private WibuLifeAccessor()
        {

        }

        public static WibuLifeAccessor Instance
        {
            get
            {
                if (theInstance == null)
                {
                    theInstance = new WibuLifeAccessor();
                }
                return theInstance;
            }
        }

        public void Initialize()
        {
            this.Refresh();
        }

        public void Refresh()
        {
            DongleContentProvider.Refresh();
            // The map is cleared only after the provider refresh. When two dongles share an id,
            // the first one enumerated is kept and each later one is logged and ignored.
            map.Clear();

            foreach (IDongle dongle in DongleContentProvider.Dongles)
            {
                string licenseIdNumber = dongle.LicenseIdentificationNumber.ToString();
                if (!map.ContainsKey(licenseIdNumber))
                {
                    map[licenseIdNumber] = dongle;
                }
                else
                {
                    MessageHandler.Instance.WriteToLog(
                        String.Format("Found duplicate dongle with id: {0} - ignoring second: first: {1} second {2}", 
                        licenseIdNumber,
                        map[licenseIdNumber].SerialLow + map[licenseIdNumber].SerialHigh,
                        dongle.SerialLow + dongle.SerialHigh), false);
                }
            }

        }

        /// <summary>
        /// Used to check live license availability
        /// </summary>
        public bool IsAvailable(RuntimeLicenseViewModel runtimeLicense, out string annotation)
        {
            bool ok = true;
            annotation = string.Empty;
            // A missing dongle number gives false and sets the annotation; otherwise the result is
            // true with an empty annotation.
            if (!map.ContainsKey(runtimeLicense.License.DongleNumber))
            {
                annotation = "WIBU execution key not found or invalid.";
                ok = false;
            }
            return ok;
        }
    }
}
