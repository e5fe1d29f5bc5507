namespace torneTec.SessionManagerInterfaces.Enums
{
    public enum InstallationSetKind
    {
        /// <summary>
        /// A set the user put together; its root is listed in CustomInstallationSets.xml.
        /// </summary>
        CustomUserInstallationSet,
        Classic,
        Realtime,
        M,
        TargetLink,
        Preconfigured,
        PythonExtension,
        Automation,
        Synect
    }
}
