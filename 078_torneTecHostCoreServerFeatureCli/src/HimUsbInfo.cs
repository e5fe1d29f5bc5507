using System;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Encapsulates HIM USB device information.
    /// </summary>
    public class HimUsbInfo : IBasicDeviceLinkInfo
    {
        private UInt32 serialNumber;


        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="serialNumber">Device serial number.</param>
        public HimUsbInfo(UInt32 serialNumber)
        {
            // The USB link is identified by its serial number alone.
            this.serialNumber = serialNumber;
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
        /// Gets the string representation of the data.
        /// </summary>
        /// <returns>The string representation of the data.</returns>
        public override string ToString()
        {
            return String.Format("{0} - SN:{1}", this.TypeName, this.SerialNumber.ToString());
        }

        /// <summary>
        /// Checks whether this object is equal to the supplied one.
        /// </summary>
        /// <param name="obj">Other object to be compared.</param>
        /// <returns>True if both objects are the same, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            HimUsbInfo info = obj as HimUsbInfo;
            if (info == null)
            {
                return false;
            }
            // Type name and serial number decide equality, so a USB link and an Ipv4 link with the
            // same serial number are never equal.
            return this.TypeName.Equals(info.TypeName) && this.serialNumber.Equals(info.serialNumber);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            return this.serialNumber.GetHashCode();
        }

        /// <summary>
        /// Gets the type name.
        /// </summary>
        public string TypeName
        {
            get
            {
                return "USB";
            }
        }
    }

}
