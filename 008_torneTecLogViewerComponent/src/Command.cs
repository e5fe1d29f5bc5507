/*
 * Holds the component's three frame commands in static properties. DefineCommands fills them from
 * the site's command table and sets a caption, tooltip and description on each from resources. The
 * properties stay null until DefineCommands runs, so any binding built on them must come after
 * that call.
 */
using torneTec.Common.FrameComponent;
using torneTec.LogViewerComponent.Properties;

namespace torneTec.LogViewerComponent
{
    internal static class Command
    {
        internal static IFrameCommand OpenLogWindow { get; private set; }
        internal static IFrameCommand ShowMessageViewer { get; private set; }
        internal static IFrameCommand ShowFilterPanel { get; private set; }

        /// <summary>
        /// Each call fetches all three commands again and replaces the stored references.
        /// </summary>
        internal static void DefineCommands(IFrameComponentSite site)
        {
            OpenLogWindow = site.GetCommand(Id.Command.OpenLogWindow);
            OpenLogWindow.Caption = Resources.OpenLogWindowCommandCaption;
            OpenLogWindow.Tooltip = Resources.OpenLogWindowCommandTooltip;
            OpenLogWindow.Description = Resources.OpenLogWindowCommandDescription;

            ShowMessageViewer = site.GetCommand(Id.Command.ShowMessageViewer);
            ShowMessageViewer.Caption = Resources.ShowMessageViewerCommandCaption;
            ShowMessageViewer.Tooltip = Resources.ShowMessageViewerCommandTooltip;
            ShowMessageViewer.Description = Resources.ShowMessageViewerCommandDescription;

            ShowFilterPanel = site.GetCommand(Id.Command.ShowFilterPanel);
            ShowFilterPanel.Caption = Resources.ShowFilterPanelCaption;
            ShowFilterPanel.Tooltip = Resources.ShowFilterPanelTooltip;
            ShowFilterPanel.Description = Resources.ShowFilterPanelDescription;
        }
    }
}
