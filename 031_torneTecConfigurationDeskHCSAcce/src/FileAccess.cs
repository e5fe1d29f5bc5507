namespace torneTec.ConfigurationDesk.HCSAccess.DataModelAccess
{
    /// <summary>
    /// This enum defines the actions that can be applied to a file in the 
    /// SerializeHelper methods.
    /// </summary>
    public enum FileAccess
    {
        /// <summary>
        /// When applying a SerializeObject operation, the new data are appended to an existing file.
        /// </summary>
        faAppendIfExists,

        /// <summary>
        /// When applying a SerializeObject operation, if the file exists an error is returned. Only create a new file when the file does not exist.
        /// </summary>
        faCreateNewIfExists
    };

}
