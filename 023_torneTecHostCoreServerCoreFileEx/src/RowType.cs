namespace torneTec.HostCoreServer.CoreFileExport
{
	/// <summary>
	/// Each value tells how a row is carried into the sheet.
	/// </summary>
	internal enum RowType
	{
		data = 0,
		comment = 1,
		direct = 2,		// directly copy to xls sheet without any markup
		emptyline = 3  //creates an empty line in tables
	}//enum RowType
}//namespace torneTec.HostCoreServer.CoreFileExport
