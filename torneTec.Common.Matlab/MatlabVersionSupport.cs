namespace torneTec.Common.Matlab
{
    /// <summary>
    /// How far a MATLAB release is supported by an installation set.
    /// </summary>
    public enum MatlabVersionSupport
    {
        NotSupported,
        Supported,
        OfficiallySupported
    }
}
