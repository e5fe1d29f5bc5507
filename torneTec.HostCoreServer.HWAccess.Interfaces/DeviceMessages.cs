/*
 * Carries what a device reports: an immutable struct with an error code and a time stamp kept as
 * two 32-bit words, an event argument that pairs those values with the identification of the
 * sending module, and an exception for a failed device communication. The struct and the event
 * argument are serializable, and the exception uses the standard constructor set.
 */
using System;

namespace torneTec.HostCoreServer
{
    /// <summary>The values of a diagnosis message a device sent: error code and time stamp.</summary>
    [Serializable]
    [CLSCompliant(false)]
    public struct DeviceMessageValues
    {
        /// <summary>
        /// All three fields are readonly, so a value's contents are fixed once the constructor has
        /// run.
        /// </summary>
        private readonly uint errorCodeLow;
        private readonly uint timestampHigh;
        private readonly uint timestampLow;

        public DeviceMessageValues(uint errorCodeLow, uint timestampHigh, uint timestampLow)
        {
            this.errorCodeLow = errorCodeLow;
            this.timestampHigh = timestampHigh;
            this.timestampLow = timestampLow;
        }

        public uint ErrorCodeLow
        {
            get { return this.errorCodeLow; }
        }

        public uint TimestampHigh
        {
            get { return this.timestampHigh; }
        }

        public uint TimestampLow
        {
            get { return this.timestampLow; }
        }
    }

    /// <summary>A diagnosis message of a RapidPro device: its values and the identification (position) of the module that sent it.</summary>
    [Serializable]
    [CLSCompliant(false)]
    public class RapidProDiagnosisEventArgs : EventArgs
    {
        private readonly DeviceMessageValues messageValues;
        private readonly uint[] messageIdentification;

        public RapidProDiagnosisEventArgs(DeviceMessageValues messageValues, uint[] messageIdentification)
        {
            this.messageValues = messageValues;
            this.messageIdentification = messageIdentification;
        }

        public DeviceMessageValues MessageValues
        {
            get { return this.messageValues; }
        }

        /// <summary>
        /// Returns the very array that was passed to the constructor, not a copy, so changes to it
        /// are seen by every holder of these arguments.
        /// </summary>
        public uint[] GetMessageIdentification()
        {
            return this.messageIdentification;
        }
    }

    /// <summary>The communication with a device failed.</summary>
    [Serializable]
    public class DeviceCommunicationException : Exception
    {
        public DeviceCommunicationException()
        {
        }

        public DeviceCommunicationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying failure as the inner exception, so the original cause stays
        /// available to handlers.
        /// </summary>
        public DeviceCommunicationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
