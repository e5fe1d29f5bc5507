/*
 * Defines warning-severity message classes for module 201, sub-module 9, each fixing its code
 * between 1004 and 1008 and a Yes/No dialog in its constructor. Callers pass the values to show as
 * constructor arguments, and each is handed to AddParameter in argument order, so the sequence of
 * calls fixes which value comes first.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.ConfigurationDesk.HCSAccess.Messages
{
    /// <summary>
    /// Carries WARNING severity and no parameters; only the code 1004 sets it apart from the other
    /// classes here.
    /// </summary>
    public class ErrorMdlInterfaceGenerationFailed : BaseMessage
    {
        public ErrorMdlInterfaceGenerationFailed()
              :
            base(Severity.WARNING)
        {
            ModuleName = "ConfigurationManager";
            MainModuleNumber = 201;
            SubModuleNumber = 9;
            MessageCode = 1004;
            DialogFormat = DialogFormat.BTN_YES_NO;
        }

    }

    public class ErrorNewElementsNumberNotValid : BaseMessage
    {
        public ErrorNewElementsNumberNotValid(string EnteredValue)
              :
            base(Severity.WARNING)
        {
            ModuleName = "ConfigurationManager";
            MainModuleNumber = 201;
            SubModuleNumber = 9;
            MessageCode = 1005;
            DialogFormat = DialogFormat.BTN_YES_NO;
            AddParameter(EnteredValue);
        }

    }

    public class ErrorNewElementsNumberExceedsMinimum : BaseMessage
    {
        public ErrorNewElementsNumberExceedsMinimum(string EnteredValue, int MinValue)
              :
            base(Severity.WARNING)
        {
            ModuleName = "ConfigurationManager";
            MainModuleNumber = 201;
            SubModuleNumber = 9;
            MessageCode = 1006;
            DialogFormat = DialogFormat.BTN_YES_NO;
            // The entered value is attached as text while the limit is attached as an int, so the
            // two parameters differ in type.
            AddParameter(EnteredValue);
            AddParameter(MinValue);
        }

    }

    public class ErrorNewElementsNumberExceedsMaximum : BaseMessage
    {
        public ErrorNewElementsNumberExceedsMaximum(string EnteredValue, int MaxNumber)
              :
            base(Severity.WARNING)
        {
            ModuleName = "ConfigurationManager";
            MainModuleNumber = 201;
            SubModuleNumber = 9;
            MessageCode = 1007;
            DialogFormat = DialogFormat.BTN_YES_NO;
            AddParameter(EnteredValue);
            AddParameter(MaxNumber);
        }

    }

    public class ErrorCreatingNewElements : BaseMessage
    {
        public ErrorCreatingNewElements(string ActionType, int NotCreated, int AllRequested, string Elementtype)
              :
            base(Severity.WARNING)
        {
            ModuleName = "ConfigurationManager";
            MainModuleNumber = 201;
            SubModuleNumber = 9;
            MessageCode = 1008;
            DialogFormat = DialogFormat.BTN_YES_NO;
            // Attaches four values in this order: action type, number not created, number
            // requested, element type; reordering these calls reorders the parameters the base
            // message holds.
            AddParameter(ActionType);
            AddParameter(NotCreated);
            AddParameter(AllRequested);
            AddParameter(Elementtype);
        }

    }
}
