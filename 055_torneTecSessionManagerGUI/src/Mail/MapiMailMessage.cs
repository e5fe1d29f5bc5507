using System;
using System.Collections.Generic;
using torneTec.SessionManagerGUI.OS;

namespace torneTec.SessionManagerGUI.Mail
{
    /// <summary>
    /// A mail prepared for the user: ShowDialog opens it in the user's mail program (mailto:).
    /// </summary>
    internal class MapiMailMessage
    {
        internal List<string> Recipients { get; } = new List<string>();

        internal string Subject { get; set; }

        internal string Body { get; set; }

        internal void ShowDialog()
        {
            SystemService.StartExternalProcess("mailto:" + string.Join(";", Recipients) + "?subject=" + Uri.EscapeDataString(Subject ?? string.Empty) + "&body=" + Uri.EscapeDataString(Body ?? string.Empty), string.Empty);
        }
    }
}
