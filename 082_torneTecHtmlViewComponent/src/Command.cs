/*
 * Gets the refresh-document command from the frame site and sets its caption, tooltip and
 * description from resources. DefineCommands must run before any window binds
 * Command.RefreshDocument, which stays null until then.
 */
using torneTec.Common.FrameComponent;
using torneTec.HtmlViewComponent.Properties;

namespace torneTec.HtmlViewComponent
{
    static class Command
    {
        internal static IFrameCommand RefreshDocument { get; private set; }

        internal static void DefineCommands(IFrameComponentSite site)
        {
            RefreshDocument = site.GetCommand(Id.Command.RefreshDocument);
            RefreshDocument.Caption = Resources.RefreshDocumentCommandCaption;
            RefreshDocument.Tooltip = Resources.RefreshDocumentCommandTooltip;
            RefreshDocument.Description = Resources.RefreshDocumentCommandDescription;
        }
    }
}
