/*
 * Holds what a license query returns for one license: its name, version, count, and the flex error
 * text and code. Count alone can be set after construction.
 */
namespace torneTec.SessionManagerGUI.LicenseBorrowing
{
    public class LicenseConfig
    {
        #region Constructors

        public LicenseConfig(string name, string version, int count, string flexError, int errorCode)
        {
            this.Name = name;
            this.Version = version;
            this.Count = count;
            this.FlexError = flexError;
            this.ErrorCode = errorCode;
        }

        #endregion Constructors

        #region Public Properties

        public string Name { get; private set; }

        public string Version { get; private set; }

        /// <summary>
        /// The fallback result sets this to DateTimeInvalid, so callers should check ErrorCode and
        /// FlexError before using it.
        /// </summary>
        public int Count { get; set; }

        public string FlexError { get; private set; }

        public int ErrorCode { get; private set; }

        #endregion Public Properties
    }
}
