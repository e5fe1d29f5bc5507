namespace torneTec.Common.Foundation.GUIDataStructures.Misc
{
    /// <summary>How the controls of the foundation ask for help.</summary>
    public static class HelpRequest
    {
        /// <summary>True: help goes through the frame's (MFC) help request instead of the control's own.</summary>
        public static bool UseMFCHelpRequest { get; set; }
    }
}
