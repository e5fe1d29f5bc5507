using System;
using System.Runtime.InteropServices;
using torneTec.Common.MessageHandlerInterfaces;

namespace torneTec.ConfigurationDesk.HcsProvider.EventHandlerInstaller
{

    /// <summary>
    /// Event handler installer
    /// </summary>
    [Guid("A1641601-6A69-481a-B0BD-528530F80A62")]
    [ComVisible(true)]
    public class EventHandlerInstaller : MarshalByRefObject
    {

        #region -> Public member functions

        /// <param name="sM">interface pointer to IShowMessage for message handling</param>
        public void Install(IShowMessage sM)
        {
        }
        #endregion

        #region -> Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public EventHandlerInstaller()
        {
        }

        #endregion

    }
}
