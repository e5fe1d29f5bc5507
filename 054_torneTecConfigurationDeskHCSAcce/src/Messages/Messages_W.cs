/*
 * Defines three warning messages about renaming a working view, all on module 201, sub-module 9
 * with a Yes/No dialog and codes 1001 to 1003. Each passes the new name before the old name to
 * AddParameter, so the two names keep the same positions across all three messages.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.ConfigurationDesk.HCSAccess.Messages
{
    public class WorkingViewRenamedNameModifiedGeneral : BaseMessage
    {
        public WorkingViewRenamedNameModifiedGeneral(string NewName, string OldName, string Modified)
             :
            base(Severity.WARNING)
        {
            ModuleName = "ConfigurationManager";
            MainModuleNumber = 201;
            SubModuleNumber = 9;
            MessageCode = 1001;
            DialogFormat = DialogFormat.BTN_YES_NO;
            AddParameter(NewName);
            AddParameter(OldName);
            // The third parameter, Modified, follows the two names, so the first two positions
            // match the two-parameter messages below.
            AddParameter(Modified);
        }
    }

    public class WorkingViewRenamedFailedDuplicatedName : BaseMessage
    {
        public WorkingViewRenamedFailedDuplicatedName(string NewName, string OldName)
             :
            base(Severity.WARNING)
        {
            ModuleName = "ConfigurationManager";
            MainModuleNumber = 201;
            SubModuleNumber = 9;
            // Codes 1002 and 1003 take the same two parameters and differ only in code.
            MessageCode = 1002;
            DialogFormat = DialogFormat.BTN_YES_NO;
            AddParameter(NewName);
            AddParameter(OldName);
        }
    }

    public class WorkingViewRenamedFailedUnspecifiedError : BaseMessage
    {
        public WorkingViewRenamedFailedUnspecifiedError(string NewName, string OldName)
             :
            base(Severity.WARNING)
        {
            ModuleName = "ConfigurationManager";
            MainModuleNumber = 201;
            SubModuleNumber = 9;
            MessageCode = 1003;
            DialogFormat = DialogFormat.BTN_YES_NO;
            AddParameter(NewName);
            AddParameter(OldName);
        }
    }
}
