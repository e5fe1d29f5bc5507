namespace torneTec.Common.Help.HelpAbsLayerHelper.Enums
{
    /// <summary>
    /// Help format a request is served in: a CHM file, the Cobrili help server or online help.
    /// </summary>
    public enum InternalHelpDeskType
    {
        Chm,
        Cobrili,
        Online
    }
}
