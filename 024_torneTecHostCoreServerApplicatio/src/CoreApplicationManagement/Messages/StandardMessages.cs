/*
 * Defines the fixed catalogue of Application Management messages, one BaseMessage subclass per
 * condition, each built entirely in its constructor. Every class here passes a severity to the
 * base constructor and then stamps the same module name, main module 211 and sub-module 6, plus
 * its own message code and dialog format. Any arguments are appended with AddParameter in
 * constructor order, which is the order ApplicationMessageParameters later exposes through
 * Parameters. FileHandling submits several of these through MessageWrapper.SubmitMessage when a
 * file or folder operation fails, while InfoApplication throws one inside a MessageException
 * instead.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer.ApplicationFrame.CoreApplicationManagement.Messages
{
    /// <summary>
    /// Takes no arguments and is one of the few messages here shown as a modal dialog with an OK
    /// button rather than modelessly.
    /// </summary>
    public class COREAPPLMANAGEMENT_W_NEWCONFIGURATION : BaseMessage
    {
        public COREAPPLMANAGEMENT_W_NEWCONFIGURATION() : base(Severity.Warning)
        {
        this.ModuleName = "Application Management";
        // The triple of main module, sub-module and message code identifies the message, for
        // example 211, 6, 1 for this class; 211 and 6 match the scope values in MessageWrapper.
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 1;
        this.DialogFormat = DialogFormat.ModalOk;
        }
    }
    
    /// <summary>
    /// Typed as object, so callers pass either a bare name or a full path: FileHandling.RemoveFiles
    /// passes file.Name, while CheckForReadOnlyFlag passes info.FullName for a read-only entry.
    /// </summary>
    public class COREAPPLMANAGEMENT_W_DELETEOLDBUILDRESULT : BaseMessage
    {
        public COREAPPLMANAGEMENT_W_DELETEOLDBUILDRESULT(object BuildResultFile) : base(Severity.Warning)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 2;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(BuildResultFile);
        }
    }
    
    public class COREAPPLMANAGEMENT_I_GENRESULTSTO : BaseMessage
    {
        public COREAPPLMANAGEMENT_I_GENRESULTSTO(object ListOfPaths) : base(Severity.Info)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 3;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(ListOfPaths);
        }
    }
    
    /// <summary>
    /// Raised by FileHandling.MoveFiles for a failed move of either a file or a subdirectory, so
    /// the first argument may name a folder.
    /// </summary>
    public class COREAPPLMANAGEMENT_E_MOVEFILE : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_MOVEFILE(string FileName, string DestinationDir, string ErrorMessage) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 4;
        this.DialogFormat = DialogFormat.Modeless;
        // Kept in the order file name, destination directory, exception text; reordering these
        // calls changes the position of each value in Parameters.
        this.AddParameter(FileName);
        this.AddParameter(DestinationDir);
        this.AddParameter(ErrorMessage);
        }
    }
    
    /// <summary>
    /// Raised by FileHandling.CopyFiles once per file whose copy throws; copying continues with the
    /// next file afterwards.
    /// </summary>
    public class COREAPPLMANAGEMENT_E_COPYFILE : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_COPYFILE(string FileName, string DestinationDir, string ErrorMessage) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 5;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(FileName);
        this.AddParameter(DestinationDir);
        this.AddParameter(ErrorMessage);
        }
    }
    
    /// <summary>
    /// Raised by FileHandling.CreateFolder with the requested path and the text of the exception
    /// that Directory.CreateDirectory threw.
    /// </summary>
    public class COREAPPLMANAGEMENT_E_CREATEFOLDER : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_CREATEFOLDER(string FullFolderName, string ErrorMessage) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 6;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(FullFolderName);
        this.AddParameter(ErrorMessage);
        }
    }
    
    /// <summary>
    /// Raised by FileHandling.RemoveFolder, where the path may point to a single file rather than a
    /// directory.
    /// </summary>
    public class COREAPPLMANAGEMENT_E_REMOVEFOLDER : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_REMOVEFOLDER(string FullFolderName, string ErrorMessage) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 7;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(FullFolderName);
        this.AddParameter(ErrorMessage);
        }
    }
    
    public class COREAPPLMANAGEMENT_E_CREATIONFAILED : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_CREATIONFAILED(object ComponentName) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 8;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(ComponentName);
        }
    }
    
    /// <summary>
    /// The folder list is passed as one object, so a caller can hand over a single joined string
    /// such as the one RemoveFolderAndGetList builds.
    /// </summary>
    public class COREAPPLMANAGEMENT_W_CREATETMPBUILFOLDERS : BaseMessage
    {
        public COREAPPLMANAGEMENT_W_CREATETMPBUILFOLDERS(object ListOfFolders) : base(Severity.Warning)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 9;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(ListOfFolders);
        }
    }
    
    public class COREAPPLMANAGEMENT_E_PUBLISHBUILDRESULTS : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_PUBLISHBUILDRESULTS(object ListOfBuildResultsFolders) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 10;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(ListOfBuildResultsFolders);
        }
    }
    
    public class COREAPPLMANAGEMENT_W_TMPBUILDFOLDERSREADONLY : BaseMessage
    {
        public COREAPPLMANAGEMENT_W_TMPBUILDFOLDERSREADONLY(object ListOfTmpBuildResultFolders) : base(Severity.Warning)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 11;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(ListOfTmpBuildResultFolders);
        }
    }
    
    /// <summary>
    /// The only message in this set created with Severity.LicenseError instead of Info, Warning or
    /// Error.
    /// </summary>
    public class COREAPPLICATIONMANAGEMENT_E_LEVELCHECK : BaseMessage
    {
        public COREAPPLICATIONMANAGEMENT_E_LEVELCHECK(string licenseType) : base(Severity.LicenseError)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 12;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(licenseType);
        }
    }
    
    /// <summary>
    /// Raised by FileHandling.CopyFiles for each subdirectory found in the source, which it does
    /// not copy; the subfolder name comes before the directory it was found in.
    /// </summary>
    public class COREAPPLMANAGEMENT_W_UNEXPECTEDFOLDER : BaseMessage
    {
        public COREAPPLMANAGEMENT_W_UNEXPECTEDFOLDER(string SubfolderName, string BuildDir) : base(Severity.Warning)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 13;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(SubfolderName);
        this.AddParameter(BuildDir);
        }
    }
    
    public class COREAPPLMANAGEMENT_E_SAVECONFIGURATION : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_SAVECONFIGURATION(string ConfigurationFileName) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 14;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(ConfigurationFileName);
        }
    }
    
    /// <summary>
    /// Warning counterpart of COREAPPLMANAGEMENT_E_UNSUPPORTEDHARDWARE; the two carry no parameters
    /// and differ in severity and in message code, 15 here against 16.
    /// </summary>
    public class COREAPPLMANAGEMENT_W_UNSUPPORTEDHARDWARE : BaseMessage
    {
        public COREAPPLMANAGEMENT_W_UNSUPPORTEDHARDWARE() : base(Severity.Warning)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 15;
        this.DialogFormat = DialogFormat.Modeless;
        }
    }
    
    public class COREAPPLMANAGEMENT_E_UNSUPPORTEDHARDWARE : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_UNSUPPORTEDHARDWARE() : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 16;
        this.DialogFormat = DialogFormat.Modeless;
        }
    }
    
    /// <summary>
    /// InfoApplication wraps this message in a MessageException and throws it rather than
    /// submitting it, passing the full output path and the exception text.
    /// </summary>
    public class COREAPPLMANAGEMENT_E_SDFGENFAILED : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_SDFGENFAILED(string SDFFileName, string errorMessage) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 17;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(SDFFileName);
        this.AddParameter(errorMessage);
        }
    }
    
    public class COREAPPLMANAGEMENT_I_GENSDFFILE : BaseMessage
    {
        public COREAPPLMANAGEMENT_I_GENSDFFILE(string SDFFileName) : base(Severity.Info)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 18;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(SDFFileName);
        }
    }
    
    public class COREAPPLMANAGEMENT_E_CREATEAPPL : BaseMessage
    {
        /// <summary>
        /// The constructor argument named ModuleName hides nothing here, because this.ModuleName
        /// below is the inherited property, so the module name stays fixed and the argument is only
        /// stored as the first parameter.
        /// </summary>
        public COREAPPLMANAGEMENT_E_CREATEAPPL(string ModuleName, string ExceptionString) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 20;
        this.DialogFormat = DialogFormat.ModalOk;
        this.AddParameter(ModuleName);
        this.AddParameter(ExceptionString);
        }
    }
    
    public class COREAPPLMANAGEMENT_E_NOHWCONNECTED : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_NOHWCONNECTED() : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 21;
        this.DialogFormat = DialogFormat.Modeless;
        }
    }
    
    public class COREAPPLMANAGEMENT_E_RUNNINGAPPLICATION : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_RUNNINGAPPLICATION(string ApplicationFileName) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 22;
        this.DialogFormat = DialogFormat.Modeless;
        this.AddParameter(ApplicationFileName);
        }
    }
    
    public class COREAPPLMANAGEMENT_E_CLEANUP : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_CLEANUP(string component, string exceptionString) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 23;
        // Shown modally with an OK button, like the other load, save, create and cleanup failures
        // here.
        this.DialogFormat = DialogFormat.ModalOk;
        this.AddParameter(component);
        this.AddParameter(exceptionString);
        }
    }
    
    public class COREAPPLMANAGEMENT_E_SAVEAPPL : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_SAVEAPPL(string ExceptionString) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 24;
        this.DialogFormat = DialogFormat.ModalOk;
        this.AddParameter(ExceptionString);
        }
    }
    
    public class COREAPPLMANAGEMENT_E_LOADINGCONFIGURATION : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_LOADINGCONFIGURATION(string ConfigurationFilePath, string ExceptionString) : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 25;
        this.DialogFormat = DialogFormat.ModalOk;
        this.AddParameter(ConfigurationFilePath);
        this.AddParameter(ExceptionString);
        }
    }
    
    public class COREAPPLMANAGEMENT_E_NOHARDWARETOPOLOGY : BaseMessage
    {
        public COREAPPLMANAGEMENT_E_NOHARDWARETOPOLOGY() : base(Severity.Error)
        {
        this.ModuleName = "Application Management";
        this.MainModuleNumber = 211;
        this.SubModuleNumber = 6;
        this.MessageCode = 26;
        this.DialogFormat = DialogFormat.Modeless;
        }
    }
}
