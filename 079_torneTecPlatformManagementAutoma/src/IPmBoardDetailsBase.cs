/*
 * Declares board detail properties; only PortAddress has a setter, and ComVisible(false) hides the
 * interface from COM.
 */
using System.Runtime.InteropServices;

using System.ComponentModel;

namespace torneTec.PlatformManagement.Automation
{
	/// <summary>
	/// IPmBoardDetailsBase Interface
	/// </summary>
	[ComVisible(false)]
	[Description("IPmBoardDetailsBase Interface")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPmBoardDetailsBase
	{
		int PortAddress
		{
			get;
			set;
		}
		
		string ProcessorType
		{
			get;
		}
		
		/// <summary>
		/// ProcessorState gives On and Running both 1, so a value here equals either name.
		/// </summary>
		ProcessorState ProcessorState
		{
			get;
		}
		
		double ProcessorFrequency
		{
			get;
		}
		
		int SerialNumber
		{
			get;
		}
		
		string BoardVersion
		{
			get;
		}
		
		double BusFrequency
		{
			get;
		}
	}
}
