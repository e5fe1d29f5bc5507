namespace torneTec.ConfigurationDesk.HCSAccess.ChangeData
{
    /// <summary>
    /// Contains constants used in ChangeDataExtension Library.
    /// </summary>
    public static class ChangeDataConstants
    {
        /// <summary>
        /// From legacy source. No public documentation. Don't change!
        /// </summary>
        public static readonly int MessageMainModule = 201;
        /// <summary>
        /// From legacy source. No public documentation. Don't change!
        /// </summary>
        public static readonly int MessageSubModule = 9;
        /// <summary>
        /// From legacy source. No public documentation. Don't change!
        /// </summary>
        public static readonly string MessageModuleName = "Configuration Manager";
        /// <summary>
        /// Minimum of the generic NumericInputUpDown
        /// </summary>
        public static readonly int NewElementsDialogMinimum = 1;
        /// <summary>
        /// Maximum of the generic NumericInputUpDown
        /// </summary>
        public static readonly int NewElementsDialogMaximum = 500;
    }
}
