namespace torneTec.Common.MessageHandler
{
    /// <summary>
    /// How a message is presented to the user. The parts name the same format in several ways;
    /// each spelling is an alias of one format.
    /// </summary>
    public enum DialogFormat
    {
        None = 0,
        OK = 1,
        Standard = OK,
        OkOnly = OK,
        OkButton = OK,
        OnlyButtonOk = OK,
        ShowOnlyButtonOk = OK,
        BTN_OK = OK,
        Show_OnlyLastOccur_OnlyInputDeviceOk_Exclamation = 2,
        Show_OnlyLastOccur_OnlyInputDeviceOk_Stop = 3,
        CancelIgnoreWarningProposalText = 4,
        Yes_No_DoNotCareAboutWarnings_and_HintAboutDisablingTheseWarnings = 5,
        YesNo = Yes_No_DoNotCareAboutWarnings_and_HintAboutDisablingTheseWarnings,
        OnlyEvents = 6,
        PropertyGrid = 7,
        Popup = OK,
        PopupTimedDismissAppModal = 8,
        PopupTimedDismissSystemModal = 9,
        ModalOk = OK,
        Modeless = 10,
        /// <summary>A popup with the message, its details and its help (three levels).</summary>
        IDS_ERROR_THREEL = OK,
        /// <summary>Only a short notification, no dialog.</summary>
        IDS_ERROR_TOASTONLY = 11,
        /// <summary>Only an entry in the message pane, no dialog.</summary>
        CollectionPane = 12,
        BTN_YES_NO = YesNo,
        BTN_OK_CANCEL = 13,
        // names the board plugins give
        OKCancel = BTN_OK_CANCEL, DefaultFormat = OK, Format1 = 20, Format12 = 21, IgnoreMultiply = 22,
        // names the module plugins give (a form, or parts of a dialog combined with |)
        ErrorLog = 14, Dialog = 15, Message = OK, Simple = OK, ExtendedIndex = 16, AbortRetryIgnore = 17, CountdownNoCancel = 18, Error = 19,
        Title = 32, Description = 64, AdditionalButton = 128, AdditionalText = 256,
        Messagebox = OK,
        RedBar = CollectionPane,
    }
}
