using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.FrameComponent;
using torneTec.ConfigurationDesk.ViewManager.Properties;

namespace torneTec.ConfigurationDesk.ViewManager
{
    /// <summary>
    /// Initializes the library
    /// </summary>
    public static class Init
    {
        /// <summary>
        /// Initializes the static values.
        /// </summary>
        public static void Apply()
        {
            // Runs the shared foundation setup first so the help request switch below is applied
            // on top of it rather than reset by it.
            torneTec.Common.FoundationInitialization.Initialization.BasicInitialization();
            torneTec.Common.Foundation.GUIDataStructures.Misc.HelpRequest.UseMFCHelpRequest = true;
        }
    }

    /// <summary>
    /// Sets the Commands
    /// </summary>
    internal static class Command
    {
        /// <summary>
        /// Gets the show start page command.
        /// </summary>
        /// <value>The show start page command.</value>
        internal static IFrameCommand ShowStartPage
        {
            get;
            private set;
        }

        /// <summary>
        /// Defines the commands.
        /// </summary>
        /// <param name="site">The site.</param>
        internal static void DefineCommands(IFrameComponentSite site)
        {
            // The same number is used as the command id and as the help id, so changing one
            // without the other breaks the help lookup for the command.
            ShowStartPage = site.GetCommand(55601);
            // Caption, tooltip, description and category all come from localized resources, so
            // they follow the resource culture in effect when this runs.
            ShowStartPage.Caption = FrameUIElementsResources.ShowStartPageCommandCaption;
            ShowStartPage.Tooltip = FrameUIElementsResources.ShowStartPageCommandTooltip;
            ShowStartPage.Description = FrameUIElementsResources.ShowStartPageCommandDescription;
            ShowStartPage.Category = FrameUIElementsResources.ShowStartPageCommandCategory;
            ShowStartPage.HelpID = 55601;
        }
    }
}
