/*
 * Defines the PlatformNavigator's messages for the MessageHandler library. Each class is a
 * BaseMessage whose constructor passes a severity to the base and then fixes the module name, the
 * main and sub module numbers, the message code and the dialog format. Constructor arguments go to
 * AddParameter in the order given and become the message's parameters; each class summary shows
 * where they appear in the text. Five classes use error severity and one uses information
 * severity. All share main module 6 and sub module 1303 and differ only in code, format and
 * parameters.
 */
using System;
using torneTec.Common.MessageHandler;

namespace torneTec.Common.PlatformNavigator.Messages
{
    // --- errors ---------------------------
    /// <summary>
    /// ErrorCode: 2043, MainModuleNumber: 6, SubModuleNumber: 1303.
    /// {0}
    /// </summary>
    public class IDS_FILE_OPEN_ERROR : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <param name="param1">Parameter 1 [string]: FileName</param>
        public IDS_FILE_OPEN_ERROR(object param1)
            : base(Severity.IDS_ERROR_ERROR)
        {
            // Code 2043 under modules 6 and 1303 identifies this error. The one argument is the
            // file name shown as {0}.
            ModuleName = "PlatformNavigator";
            MainModuleNumber = 6;
            SubModuleNumber = 1303;
            MessageCode = 2043;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.IDS_ERROR_THREEL;
            AddParameter(param1);
        }
    }

    /// <summary>
    /// ErrorCode: 2093, MainModuleNumber: 6, SubModuleNumber: 1303.
    /// {0}
    /// </summary>
    public class IDS_COULD_NOT_SAVE_MMF : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <param name="param1">Parameter 1 [string]: MMFFile</param>
        public IDS_COULD_NOT_SAVE_MMF(object param1)
            : base(Severity.IDS_ERROR_ERROR)
        {
            ModuleName = "PlatformNavigator";
            MainModuleNumber = 6;
            SubModuleNumber = 1303;
            MessageCode = 2093;
            // Uses the same THREEL format as the file-open error. The file name goes in as the
            // only parameter.
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.IDS_ERROR_THREEL;
            AddParameter(param1);
        }
    }

    /// <summary>
    /// ErrorCode: 5200, MainModuleNumber: 6, SubModuleNumber: 1303.
    /// {0} ({1})
    /// </summary>
    public class IDS_INVALID_PARENT : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <param name="deviceNode">Parameter 1 [object]: Device Node</param>
        /// <param name="parentId">Parameter 2 [object]: Parent Id</param>
        public IDS_INVALID_PARENT(object deviceNode, object parentId)
            : base(Severity.IDS_ERROR_ERROR)
        {
            ModuleName = "PlatformNavigator";
            MainModuleNumber = 6;
            SubModuleNumber = 1303;
            MessageCode = 5200;
            // Toast-only format, unlike the file errors above, which use THREEL.
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.IDS_ERROR_TOASTONLY;
            // Order matters: the device node is added first and the parent id second, matching the
            // {0} ({1}) layout of the text.
            AddParameter(deviceNode);
            AddParameter(parentId);
        }
    }

    /// <summary>
    /// ErrorCode: 5201, MainModuleNumber: 6, SubModuleNumber: 1303.
    /// Invalid context menu tool strip entry: {0}.
    /// </summary>
    public class IDS_INVALID_ENTRY : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <param name="menuEntry">Parameter 1 [object]: Menu Entry</param>
        public IDS_INVALID_ENTRY(object menuEntry)
            : base(Severity.IDS_ERROR_ERROR)
        {
            ModuleName = "PlatformNavigator";
            MainModuleNumber = 6;
            SubModuleNumber = 1303;
            MessageCode = 5201;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.IDS_ERROR_TOASTONLY;
            // The one parameter is the offending menu entry, placed inside the fixed sentence.
            AddParameter(menuEntry);
        }
    }

    /// <summary>
    /// ErrorCode: 7006, MainModuleNumber: 6, SubModuleNumber: 1303.
    /// {0}
    /// </summary>
    public class IDS_MH_INTERNAL : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <param name="param1">Parameter 1 [string]: Exception Message</param>
        public IDS_MH_INTERNAL(object param1)
            : base(Severity.IDS_ERROR_ERROR)
        {
            ModuleName = "PlatformNavigator";
            MainModuleNumber = 6;
            SubModuleNumber = 1303;
            MessageCode = 7006;
            // Carries an exception message as its single parameter, with the same THREEL format as
            // the file errors.
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.IDS_ERROR_THREEL;
            AddParameter(param1);
        }
    }

//--- infos   ---------------------------

    /// <summary>
    /// ErrorCode: 7007, MainModuleNumber: 6, SubModuleNumber: 1303.
    /// PlatformNavigator successfully created.
    /// </summary>
    public class INFO_PlatformNavigator_CreateSuccess : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// Takes no arguments and adds no parameters, because its text has no placeholders. Only
        /// its severity and toast-only format differ from the error classes.
        /// </summary>
        public INFO_PlatformNavigator_CreateSuccess()
            : base(Severity.IDS_ERROR_INFORMATION)
        {
            ModuleName = "PlatformNavigator";
            MainModuleNumber = 6;
            SubModuleNumber = 1303;
            MessageCode = 7007;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.IDS_ERROR_TOASTONLY;
        }
    }
}
