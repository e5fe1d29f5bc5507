/*
 * Exports the hardware configuration to an Excel workbook by first writing a CSV through the
 * wrapped CsvFileExport and then driving Excel over COM to turn it into a wiring table. ExportFile
 * is the entry point: a null name is an error, an empty name only checks whether Excel can be
 * created, and any other name yields a sibling .csv path, a started Excel instance and a call to
 * CreateWiringTable. CreateWiringTable opens a macro workbook found under the TORNETEC_ROOT
 * environment variable, clears any existing target through DeleteExistingXLSFile, runs the
 * HWC2Excel macro and saves the result. Failures submit a message to the shared MessageWrapper and
 * return false.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Office.Interop.Excel;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.CoreFileExport.Messages;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace torneTec.HostCoreServer.CoreFileExport
{
	/// <summary>
	/// Holds one row of cells with its RowType and separator; the array starts with noElems null
	/// entries for the caller to fill.
	/// </summary>
	internal class Row
	{
		internal Row(int noElems, RowType myRowType, string mySeparator)
		{
			this.elems = new string[noElems];
			this.type = myRowType;
			this.separator = mySeparator;
		}
		internal string[] elems;
		internal RowType type;
		internal string separator;
	}

public class XlsFileExport : ICoreFileExport
{
	
	/// <summary>
	/// Writes the intermediate CSV file and supplies isSingleUnit, which chooses the configuration
	/// name passed to the macro.
	/// </summary>
	private CsvFileExport csvExport;
	/// <summary>
	/// Taken from MessageMgr at construction; every error path in this class submits its message
	/// through it.
	/// </summary>
	internal MessageWrapper mW;

	//----------------------XlsFileExport----------------------

	public XlsFileExport(ISystemConfigurationComponent hwTopologyRoot, bool isCompleteConfig)
	{
		mW = MessageMgr.MessageWrapperInstance;
		csvExport = new CsvFileExport(hwTopologyRoot, isCompleteConfig);
	}//XlsFileExport


	//----------------------ExportFile----------------------
	
	// Export the result to an xls-File
	public bool ExportFile(string fileName)
	{
		// Looks up the Excel COM class by its ProgID; when no type is registered it submits
		// ExcelNotInstalled and returns null, so ExportFile returns false.
		Application GetExcelApp ()
		{
	    System.Type type = ExcelInterop.ComRuntime.GetTypeFromProgID("Excel.Application");
	    if (type == null)
	    {
	        var message = new ExcelNotInstalled();
	        mW.Submit(message);
	        return null;
	    }
	    else
		{
	        return (Application) Activator.CreateInstance(type);
	    }
		}

		if (fileName == null)
		{
			FileNameEqualsNull message = new FileNameEqualsNull("XLS");
			mW.Submit(message);
			return false;
		}

		// An empty name performs no export and only reports whether Excel is available.
		if (fileName.Length == 0)
		{
			return CheckPossibleExport();
		}
		else
		{
			// Replaces the last three characters with csv, so C:\out\wiring.xls becomes
			// C:\out\wiring.csv; the name is expected to end in a three-letter extension.
			string csvName = fileName.Substring(0, fileName.Length - 3) + "csv";
			if (csvExport.ExportFile(csvName) == true)
			{
				// Start Excel and open the Excel-Sheet
				Application xl = GetExcelApp();
				if (xl == null)
					return false;
				// The thread culture is switched to Excel's UI language while the workbook is
				// built, and the saved culture ci is put back once CreateWiringTable returns.
				CultureInfo ci = Thread.CurrentThread.CurrentCulture;
				Thread.CurrentThread.CurrentCulture = new CultureInfo(xl.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI));
				bool res = CreateWiringTable(fileName, csvName, xl);
				Thread.CurrentThread.CurrentCulture = ci;
				ExcelInterop.ComRuntime.ReleaseComObject(xl);
				xl = null;
				return res;
			}
			else
			{
				return false;
			}
		}
	}//ExportFile


	//----------CheckPossibleExport-----------
	
	/*
	*	Check whether excel is installed
	*/
	private static bool CheckPossibleExport()
	{
		// Uses the same ProgID lookup as GetExcelApp, but starts no Excel instance and submits no
		// message.
		System.Type type = ExcelInterop.ComRuntime.GetTypeFromProgID("Excel.Application");
		if (type != null)
		{
			return true;
		}
		else
		{
			return false;
		}
	}//CheckPossibleExport


	//-------------------DeleteExistingXLSFile---------------
	
	/*
	*	Before writes the Results to the xls-File
	* the existing file must be deleted.
	* If file is ReadOnly
	*/
	private bool DeleteExistingXLSFile(string file)
	{
		// Slashes become backslashes so that the last separator splits the directory from the
		// name; for example, C:/out/t.xls gives the directory C:\out.
		file = file.Replace("/","\\");
		int pos = file.LastIndexOf("\\");
		// With no separator the name has no directory part, and true is returned without checking
		// for an existing file.
		if (pos != - 1)
		{
			string path =  file.Substring(0,pos);
			if (Directory.Exists(path) == false)
			{
				FilePathDoesNotExist message = new FilePathDoesNotExist("XLS",path);
				mW.Submit(message);
				return false;
			}
			else
			{
				try
				{
					if (File.Exists(file) == true)
					{
						// A read-only file is not deleted; the message names the file, and false
						// stops the export.
						if ((File.GetAttributes(file) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
						{
							FileIsReadOnly message = new FileIsReadOnly("XLS", file);
							mW.Submit(message);
							return false;
						}
						else
						{
							File.Delete(file);
							return true;
						}
					}
					else
					{
						return true;
					}
				}
				catch (SystemException ex)
				{
					// Only an IOException is reported, as the file being in use; other system
					// exceptions return false with no message.
					if (ex is IOException)
					{
						XLSFileInUse message = new XLSFileInUse(file);
						mW.Submit(message);
					}
					return false;
				}
			}//Directory.Exists
		}//if (pos != - 1)
		else
		{
			return true;
		}// no previous pathname
	}//DeleteExistingXLSFile


	//-------------StripFileName---------------
	private static string StripFileName(string fullQualPath)
	{
		// Returns the text after the last separator, so C:\out\wiring.xls gives wiring.xls; with
		// no separator pos is -1 and the whole string is returned.
		fullQualPath = fullQualPath.Replace("/","\\");
		int pos = fullQualPath.LastIndexOf("\\");
		return fullQualPath.Substring(pos+1, fullQualPath.Length - pos - 1);
	}//StripFileName


	//----------------------CreateWiringTable----------------------

	// Open xl macro and create wiring table
	private bool CreateWiringTable(string fileName, string csvName, Application app)
	{
		Workbooks workbooks = app.Workbooks;

		// Open Macro
		string macroName = System.Environment.GetEnvironmentVariable("TORNETEC_ROOT") + "\\ConfigurationDesk\\Configuration\\bin\\ExcelExport.xls";
		// If the macro workbook is missing, nothing is opened and ExportFile returns false.
		if (!System.IO.File.Exists(macroName))
		{
			ExcelMacroNotFound message = new ExcelMacroNotFound(macroName);
			mW.Submit(message);
			return false;
		}
		else
		{
			Workbook workbookMacro = workbooks.Open(macroName, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);

			// The macro workbook is already open here, so both branches below must release it.
			if (DeleteExistingXLSFile(fileName))
			{

				// The workbook the macro leaves open is looked up by this bare file name, so it
				// must match the name under which the macro's result is open.
				string csvTableName = StripFileName(fileName);
				string configName;
	            // The chosen name is passed to the macro as its second argument, after the
	            // TEXT;-prefixed CSV path and before the target file name.
	            if (csvExport.isSingleUnit)
					configName = "Single Unit";
	            else
	                configName = "Rack System";



				// Open xl sheet
				app.Run(	"HWC2Excel", 
					"TEXT;" + csvName, 
					configName,
					fileName, 
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing, 
					System.Type.Missing, 
					System.Type.Missing,
					System.Type.Missing, 
					System.Type.Missing, 
					System.Type.Missing, 
					System.Type.Missing,
					System.Type.Missing, 
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing );

				// Close xl and result file
				Workbook workbookResult = workbooks[csvTableName];
				// The result is saved to fileName before the macro workbook is closed without
				// saving, and each COM object is then handed to ReleaseComObject.
				workbookResult.Close(true, fileName, System.Type.Missing); //true: save changes
				ExcelInterop.ComRuntime.ReleaseComObject(workbookResult);
				workbookMacro.Close(false, System.Type.Missing, System.Type.Missing); //false: don't save changes
				ExcelInterop.ComRuntime.ReleaseComObject(workbookMacro);
				workbookMacro = null;
				ExcelInterop.ComRuntime.ReleaseComObject(workbooks);
				workbooks = null;
				return true;
			}
	        else
			{
				ExcelInterop.ComRuntime.ReleaseComObject(workbookMacro);
				workbookMacro = null;
				ExcelInterop.ComRuntime.ReleaseComObject(workbooks);
				workbooks = null;
				return false;
			}
		}//macro exists
	}//CreateWiringTable

}//public class XlsFileExport : ICoreFileExport
}
