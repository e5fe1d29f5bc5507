/*
 * Wraps a CodeMeter container description together with its container type and location, and works
 * out a server name once when it is built. The constructor sets the name from the location and an
 * optional network address. Every other property either returns a stored field or reads straight
 * from the wrapped CodeMeter item.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;

namespace torneTec.SessionManager.Licensing
{
    /// <summary>
    /// Wrapps a container reference coming from calling libraries.
    /// </summary>
    [SuppressMessage("Major Bug", "S3242:Method parameters should be declared with base types", Justification = "Inside we are dealing directly with CodeMeter which we don't want to expose to library users.")]
    internal class CmContainerInfo
    {
        private readonly CodeMeter.CmBoxInfo wrappedItem;
        private readonly CmContainerType containerType;
        private readonly CmContainerLocation containerLocation;
        /// <summary>
        /// Stays empty when the location is not Local and no address is given, or when the address
        /// cannot be resolved.
        /// </summary>
        private readonly string serverName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the CmContainerInfo class.
        /// </summary>
        /// <param name="wrappedItem">Contained item.</param>
        /// <param name="containerType">Type of container.</param>
        /// <param name="containerLocation">Location of container.</param>
        /// <param name="serverAddress">Network address in case of CmContainerLocation.LocalOrNetwork.</param>
        internal CmContainerInfo(CodeMeter.CmBoxInfo wrappedItem, CmContainerType containerType, CmContainerLocation containerLocation, string serverAddress = "")
        {
            this.wrappedItem = wrappedItem;
            this.containerType = containerType;
            this.containerLocation = containerLocation;
            // "localhost" is set first, so a non-empty serverAddress still replaces it with the
            // resolved name, even for a Local container.
            if (this.containerLocation == CmContainerLocation.Local)
            {
                this.serverName = "localhost";
            }

            try
            {
                if (!string.IsNullOrEmpty(serverAddress))
                {
                    try
                    {
                        // The DNS lookup turns an address or alias into the host name that DNS
                        // reports, so an IP address passed in yields a computer name rather than
                        // the raw address.
                        this.serverName = Dns.GetHostEntry(serverAddress).HostName;
                    }
                    catch (Exception)
                    {
                        // A failed lookup clears the name, including a "localhost" set above, so
                        // ServerName ends up empty instead of falling back to serverAddress.
                        this.serverName = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is written to the session manager log, and the constructor then
                // returns normally.
                SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex);
            }
        }

        internal CodeMeter.CmBoxInfo WrappedItem
        {
            get { return this.wrappedItem; }
        }

        internal CmContainerType Type
        {
            get { return this.containerType; }
        }

        internal CmContainerLocation Location
        {
            get { return this.containerLocation; }
        }

        internal ushort BoxMask
        {
            // This value and the later serial number and version values are read from the wrapped
            // item on each access rather than copied when the object is built.
            get { return this.wrappedItem.BoxMask; }
        }

        internal uint SerialNumber
        {
            get { return this.wrappedItem.SerialNumber; }
        }

        /// <summary>
        /// Gets the computer networkname where the CmContainer is available.
        /// </summary>
        public string ServerName
        {
            get { return this.serverName; }
        }

        internal byte MajorVersion
        {
            get { return this.wrappedItem.MajorVersion; }
        }

        internal byte MinorVersion
        {
            get { return this.wrappedItem.MinorVersion; }
        }
    }
}
