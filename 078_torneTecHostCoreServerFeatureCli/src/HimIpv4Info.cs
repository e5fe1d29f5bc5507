using System;
using System.Text;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Encapsulates HIM IPv4 device information.
    /// </summary>
    public class HimIpv4Info : IBasicDeviceLinkInfo
    {
        /// <summary>
        /// The address is kept as the raw UInt32 that System.Net.IPAddress takes, so its byte order
        /// follows that constructor.
        /// </summary>
        private UInt32 ipAddress;
        private UInt32 serialNumber;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="ipAddress">Device IPv4 address.</param>
        /// <param name="serialNumber">Device serial number.</param>
        public HimIpv4Info(UInt32 ipAddress, UInt32 serialNumber)
        {            
            this.serialNumber = serialNumber;
            this.ipAddress = ipAddress;
        }

        /// <summary>
        /// Gets or sets the IPv4 address.
        /// </summary>
        public UInt32 IpAddress
        {
            get
            {
                return this.ipAddress;
            }
            set
            {
                this.ipAddress = value;
            }
        }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        public UInt32 SerialNumber
        {
            get
            {
                return this.serialNumber;
            }
            set
            {
                this.serialNumber = value;
            }
        }

        /// <summary>
        /// Creates an active filter matching this Ethernet device.
        /// </summary>
        /// <returns>The created filter.</returns>
        public IHimFilter CreateFilter()
        {
            IHimFilter result = AssemblyLoader.CreateObject<IHimFilter>(HcsClass.HimFilter);
            result.Active = true;
            result.Inverted = false;
            result.Add(new HimFilterParameter<Constants.HimDeviceInterfaceType>("InterfaceType", Constants.HimDeviceInterfaceType.Ethernet));
            result.Add(new HimFilterParameter<Constants.HimDeviceProtocolType>("ProtocolType", Constants.HimDeviceProtocolType.Ipv4));
            // IPAddress(long) reads the value in memory byte order, so on little-endian hosts the
            // low byte becomes the first octet.
            result.Add(new HimFilterParameter<string>("IpAddress", new System.Net.IPAddress(this.IpAddress).ToString()));
            result.Add(new HimFilterParameter<UInt32>("SerialNumber", this.SerialNumber));
            return result;
        }

        /// <summary>
        /// Gets the string representation of the data.
        /// </summary>
        /// <returns>The string representation of the data.</returns>
        public override string ToString()
        {
            return String.Format("{0} - IP:{1} SN:{2}", this.TypeName, GenerateAddressString(this.IpAddress), this.SerialNumber.ToString());
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            return this.serialNumber.GetHashCode() ^ this.ipAddress.GetHashCode();
        }

        /// <summary>
        /// Checks whether this object is equal to the supplied one.
        /// </summary>
        /// <param name="obj">Other object to be compared.</param>
        /// <returns>True if both objects are the same, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            HimIpv4Info info = obj as HimIpv4Info;
            if (info == null)
            {
                return false;
            }
            bool isSameSerialNumber = info.SerialNumber == this.SerialNumber;
            // The type name is always "Ipv4", so in practice only the IP address and serial number
            // decide equality.
            return this.TypeName.Equals(info.TypeName) &&  this.IpAddress.Equals(info.ipAddress) && isSameSerialNumber;
        }

        /// <summary>
        /// Gets the type name.
        /// </summary>
        public string TypeName
        {
            get
            {
                return "Ipv4";
            }
        }

        private string GenerateAddressString(UInt32 address)
        {
            StringBuilder sb = new StringBuilder();
            // GetBytes follows host byte order, the same order IPAddress uses, so both strings
            // show the octets alike.
            foreach (byte item in BitConverter.GetBytes(address))
            {
                sb.AppendFormat("{0:D3}.", item);
            }
            // This removes the trailing dot; the four bytes always make the builder non-empty.
            if (sb.Length > 0)
            {
                return sb.ToString(0, sb.Length - 1);
            }
            else
            {
                return "";
            }
        }
    }
}
