namespace torneTec.HostCoreServer
{
    /// <summary>Texts of data-model elements as they are shown to the user.</summary>
    public static class DmDisplay
    {
        /// <summary>The element's name, or "" for none.</summary>
        public static string getName(IWorkingElement element)
        {
            return element == null ? string.Empty : element.Name;
        }
    }
}
