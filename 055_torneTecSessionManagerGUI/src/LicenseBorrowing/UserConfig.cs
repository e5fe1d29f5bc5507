/*
 * Holds one row of server usage: which user on which host holds which license, from when until
 * when, plus any flex error text. It is filled from the accessor's usage list and cannot change
 * after construction.
 */
using System;

namespace torneTec.SessionManagerGUI.LicenseBorrowing
{
    internal class UserConfig
    {
        #region Constructors

        public UserConfig(string userName, string host, string licenseName, DateTime startDate, DateTime endDate, string flexError)
        {
            this.UserName = userName;
            this.Host = host;
            this.LicenseName = licenseName;
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.FlexError = flexError;
        }

        #endregion Constructors

        #region Public Properties

        public string UserName { get; private set; }

        public string Host { get; private set; }

        public string LicenseName { get; private set; }

        /// <summary>
        /// Both dates are copied as given from the accessor's usage entry, with no conversion or
        /// validation.
        /// </summary>
        public DateTime StartDate { get; private set; }

        public DateTime EndDate { get; private set; }

        public string FlexError { get; private set; }

        #endregion Public Properties
    }
}
