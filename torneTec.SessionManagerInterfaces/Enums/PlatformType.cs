namespace torneTec.SessionManagerInterfaces.Enums
{
    /// <summary>
    /// The platform an installation set is built for.
    /// </summary>
    public enum PlatformType
    {
        Unknown,
        Ppc,
        PpcX64
    }
}
