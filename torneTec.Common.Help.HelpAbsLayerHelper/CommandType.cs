namespace torneTec.Common.Help.HelpAbsLayerHelper
{
    /// <summary>
    /// Kind of a help request, taken from the path segment of the help URL.
    /// </summary>
    public enum CommandType
    {
        Unknown,
        Open,
        Search,
        OpenMedia,
        // The parser names a media request OpenMedia, the resolver OpenMediaCollection: one command.
        OpenMediaCollection = OpenMedia,
        Close
    }
}
