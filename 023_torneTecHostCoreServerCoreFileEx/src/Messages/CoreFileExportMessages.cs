/*
 * Defines the error messages the XLS export submits through its message wrapper. Each class is a
 * serializable BaseMessage created with ERR severity. Its constructor sets the module name, the
 * 211/21 module pair and its own message code, picks how the message is shown, and appends its
 * arguments as parameters in order. The comment above each class spells the same triple, so
 * 211::021::003 matches FileIsReadOnly with code 3. Codes run from 1 to 6 without gaps, one per
 * class.
 */
using System;
using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer.CoreFileExport.Messages
{

	//--------------------------------------------------------------
	// 211::021::001
	[Serializable]
	public class FileNameEqualsNull : BaseMessage
	{
		/// <summary>
		/// The file type is the only parameter; the XLS export passes the string XLS when it is
		/// given a null file name.
		/// </summary>
		public FileNameEqualsNull(object FileType)
						: base(Severity.ERR)
		{	
			this.ModuleName = "CoreFileExport";
			this.MainModuleNumber = 211;
			this.SubModuleNumber = 21;
			this.MessageCode = 1;
			// A message box is used here and for ExcelMacroNotFound, while the path, read-only,
			// in-use and not-installed errors use the red bar format.
			this.DialogFormat = DialogFormat.Messagebox;
			this.AddParameter( FileType );
		}//Constructor
	}

	//--------------------------------------------------------------
	// 211::021::002
	[Serializable]
	public class FilePathDoesNotExist : BaseMessage
	{
		public FilePathDoesNotExist(object fileType, object fileName)
						: base(Severity.ERR)
		{		
			this.ModuleName = "CoreFileExport";
			this.MainModuleNumber = 211;
			this.SubModuleNumber = 21;
			this.MessageCode = 2;
			this.DialogFormat = DialogFormat.RedBar;
			// Parameters are added in argument order, type first and then name; the XLS export
			// passes the missing directory, not the full file path, as the name.
			this.AddParameter( fileType );
			this.AddParameter( fileName );
		}//Constructor
	}

	//--------------------------------------------------------------
	// 211::021::003
	[Serializable]
	public class FileIsReadOnly : BaseMessage
	{
		public FileIsReadOnly(object fileType, object fileName)
						: base(Severity.ERR)
		{		
			this.ModuleName = "CoreFileExport";
			this.MainModuleNumber = 211;
			this.SubModuleNumber = 21;
			this.MessageCode = 3;
			this.DialogFormat = DialogFormat.RedBar;
			// The XLS export passes the full target path, after slashes have been turned into
			// backslashes.
			this.AddParameter( fileType );
			this.AddParameter( fileName );
		}//Constructor
	}

	//--------------------------------------------------------------
	// 211::021::004
	[Serializable]
	public class ExcelMacroNotFound : BaseMessage
	{
		public ExcelMacroNotFound(object fileName)
						: base(Severity.ERR)
		{		
			this.ModuleName = "CoreFileExport";
			this.MainModuleNumber = 211;
			this.SubModuleNumber = 21;
			this.MessageCode = 4;
			this.DialogFormat = DialogFormat.Messagebox;
			this.AddParameter( fileName );
		}//Constructor
	}

	//--------------------------------------------------------------
	// 211::021::005
	[Serializable]
	public class XLSFileInUse : BaseMessage
	{
		public XLSFileInUse(object fileName)
						: base(Severity.ERR)
		{		
			this.ModuleName = "CoreFileExport";
			this.MainModuleNumber = 211;
			this.SubModuleNumber = 21;
			this.MessageCode = 5;
			this.DialogFormat = DialogFormat.RedBar;
			this.AddParameter( fileName );
		}//Constructor
	}

	//--------------------------------------------------------------
	// 211::021::006
	[Serializable]
	public class ExcelNotInstalled : BaseMessage
	{
		/// <summary>
		/// Takes no arguments, so this message carries no parameters.
		/// </summary>
		public ExcelNotInstalled()
						: base(Severity.ERR)
		{		
			this.ModuleName = "CoreFileExport";
			this.MainModuleNumber = 211;
			this.SubModuleNumber = 21;
			this.MessageCode = 6;
			this.DialogFormat = DialogFormat.RedBar;
		}//Constructor
	}

}//torneTec.HostCoreServer.CoreFileExport.Messages
