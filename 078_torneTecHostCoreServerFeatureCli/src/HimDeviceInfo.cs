using System;
using System.Text;
using System.Diagnostics;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Holds informations about a single device.
    /// </summary>
    [DebuggerDisplay("System:{SystemName} | DsNo.:{DsNumber} | LinkInfo.:{LinkInfo.ToString()}")]
    public class HimDeviceInfo : IComparable
    {
        /// <summary>
        /// Every member of this class is used by CompareTo, Equals and GetHashCode, so changing any
        /// property changes the instance's identity in sorted or hashed collections.
        /// </summary>
        private string boardName;
        private UInt32 dscnHimVersion;
        private UInt32 dsNumber;
        private UInt32 interfaceType;
        private IBasicDeviceLinkInfo linkInfo;
        private UInt32 serialNumber;
        private string systemName;

        /// <summary>
        /// Constructor for initializing the device info with its link information.
        /// </summary>
        /// <param name="systemName">Name of system</param>
        /// <param name="boardName">Name of board</param>
        /// <param name="dsNumber">DS number</param>
        /// <param name="serialNumber">Serial number</param>
        /// <param name="dscnHimVersion">DS CN HIM version</param>
        /// <param name="interfaceType">Interface type</param>
        /// <param name="linkInfo">Device link information</param>
        public HimDeviceInfo(string systemName, string boardName, UInt32 dsNumber, UInt32 serialNumber, UInt32 dscnHimVersion,
            UInt32 interfaceType, IBasicDeviceLinkInfo linkInfo)
        {
            this.systemName = systemName;
            this.boardName = boardName;
            this.dsNumber = dsNumber;
            this.serialNumber = serialNumber;
            this.dscnHimVersion = dscnHimVersion;
            this.interfaceType = interfaceType;
            this.linkInfo = linkInfo;
        }

        /// <summary>
        /// DS number
        /// </summary>
        public virtual UInt32 DsNumber
        {
            get
            {
                return this.dsNumber;
            }
            set
            {
                this.dsNumber = value;
            }
        }

        /// <summary>
        /// Serial number
        /// </summary>
        public virtual UInt32 SerialNumber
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
        /// Name of system
        /// </summary>
        public virtual string SystemName
        {
            get
            {
                return this.systemName;
            }
            set
            {
                this.systemName = value;
            }
        }

        /// <summary>
        /// Name of board
        /// </summary>
        public virtual string BoardName
        {
            get
            {
                return this.boardName;
            }
            set
            {
                this.boardName = value;
            }
        }

        /// <summary>
        /// DS CN HIM version
        /// </summary>
        public virtual UInt32 DscnHimVersion
        {
            get
            {
                return this.dscnHimVersion;
            }
            set
            {
                this.dscnHimVersion = value;
            }
        }

        /// <summary>
        /// Interface type
        /// </summary>
        public virtual UInt32 InterfaceType
        {
            get
            {
                return this.interfaceType;
            }
            set
            {
                this.interfaceType = value;
            }
        }

        /// <summary>
        /// Device link information
        /// </summary>
        public virtual IBasicDeviceLinkInfo LinkInfo
        {
            get
            {
                return this.linkInfo;
            }
            set
            {
                this.linkInfo = value;
            }
        }


        /// <summary>
        /// Gets the string representation of the data.
        /// </summary>
        /// <returns>The string representation of the data.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // SystemName, BoardName and LinkInfo are dereferenced, so a null in any of them makes
            // this throw.
            sb.AppendFormat("System Name:    {0}\n", this.SystemName.ToString());
            sb.AppendFormat("Board Name:     {0}\n", this.BoardName.ToString());
            sb.AppendFormat("DS Number:      {0}\n", this.DsNumber.ToString());
            sb.AppendFormat("Serial Number:  {0}\n", this.SerialNumber.ToString());
            sb.AppendFormat("DsCNHIMVersion: {0}\n", this.DscnHimVersion.ToString());
            sb.AppendFormat("Interface Type: {0}\n", this.InterfaceType.ToString());
            sb.AppendFormat("LinkInfo:       {0}", this.LinkInfo.ToString());            
            return sb.ToString();
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            // Only the link's type name goes into the hash, matching CompareTo, which also
            // compares just the type name and not the address.
            return systemName.GetHashCode() ^ boardName.GetHashCode() ^
                dsNumber.GetHashCode() ^ serialNumber.GetHashCode() ^
                dscnHimVersion.GetHashCode() ^ interfaceType.GetHashCode() ^
                linkInfo.TypeName.GetHashCode();
        }

        /// <summary>
        /// Checks whether this object is equal to the supplied one.
        /// </summary>
        /// <param name="other">Other object to be compared</param>
        /// <returns>True if both objects are the same, False otherwise</returns>
        public override bool Equals(object other)
        {
            HimDeviceInfo info = other as HimDeviceInfo;           
            if (info == null)
            {
                return false;
            }
            // Equality is defined as CompareTo returning zero, so both methods share the same
            // field set.
            return this.CompareTo(info) == 0;
        }

        
        /// <summary>
        /// Implements the interface IComparable.
        /// </summary>
        /// <param name="obj">Other object to compare this one to.</param>
        /// <returns>Negative value if this object is lesser than the other one.
        /// Zero if both objects are equal.
        /// Positive value if this object is greater than the other one.</returns>
        public int CompareTo(object obj)
        {
            HimDeviceInfo other = obj as HimDeviceInfo;
            if (other == null)
            {
                // A null or foreign object always sorts as greater than this one.
                return -1;
            }
            int serialNumberDifference = this.SerialNumber.CompareTo(other.serialNumber);
            int dsNumberDifference = this.DsNumber.CompareTo(other.DsNumber);
            int systemNameDifference = this.SystemName.CompareTo(other.SystemName);
            int boardNameDifference = this.BoardName.CompareTo(other.BoardName);
            int interfaceTypeDifference = this.InterfaceType.CompareTo(other.interfaceType);
            // All differences are computed first, so null names or a null LinkInfo throw even when
            // an earlier field already decides the order.
            int linkInfoTypeNameDifference = this.LinkInfo.TypeName.CompareTo(other.linkInfo.TypeName);            

            // Sort order is serial number, then DS number, system name, board name, interface
            // type, link type name, and finally HIM version.
            if (serialNumberDifference != 0)
            {
                return serialNumberDifference;
            }
            if (dsNumberDifference != 0)
            {
                return dsNumberDifference;
            }
            if (systemNameDifference != 0)
            {
                return systemNameDifference;
            }
            if (boardNameDifference != 0)
            {
                return boardNameDifference;
            }
            if (interfaceTypeDifference != 0)
            {
                return interfaceTypeDifference;
            }
            if (linkInfoTypeNameDifference != 0)
            {
                return linkInfoTypeNameDifference;
            }
            return this.DscnHimVersion.CompareTo(other.DscnHimVersion);
        }
    }
}
