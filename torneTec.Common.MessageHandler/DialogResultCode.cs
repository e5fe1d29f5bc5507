namespace torneTec.Common.MessageHandler
{
    /// <summary>The button with which a message dialog was answered.</summary>
    public enum DialogResultCode
    {
        NONE,
        OK,
        CANCEL,
        YES,
        NO,
    }
}
