/*
 * Gives the three GMEState values, numbered 0 to 2, as a COM-visible enum whose members each carry
 * a LocalizableEnumDescription key.
 */
using System.ComponentModel;
using torneTec.Common.PropertyGrid;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
	[ComVisible(true)]
	[Description("Enumeration for GME State")]
	public enum GMEState
	{
		/// <summary>
		/// Off is 0, so it is the default of any unset GMEState; GSIState uses the same numbers but
		/// is a distinct type and needs a cast.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_GME_STATE_OFF", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		Off = 0,
		[LocalizableEnumDescription("IDS_ENUM_GME_STATE_ON", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		On = 1,
		[LocalizableEnumDescription("IDS_ENUM_GME_STATE_DISCONNECTED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		Disconnected = 2,
	}
}
