/*
 * Integer identifiers, numbered consecutively, for the backstage tabs Open, Save As, Recently Used
 * and New.
 */
namespace torneTec.ConfigurationDesk.ViewManager
{
    static class BackstageTabID
    {
        internal const int BackstageOpen = 55190;
        internal const int BackstageSaveAs = 55191;
        internal const int BackstageRecentlyUsed = 55192;
        internal const int BackstageNew = 55193;
    }
}
