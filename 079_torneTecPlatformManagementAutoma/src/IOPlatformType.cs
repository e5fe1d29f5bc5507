/*
 * Lists the I/O platform types as a COM-visible enum with no explicit values, so each member's
 * number is its position, from Unknown at 0 through DS802 at 46.
 */
using System.ComponentModel;
using torneTec.Common.PropertyGrid;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
	/// <summary>
	/// COM clients see these members as integers, so appending new members at the end keeps every
	/// existing number, while inserting or reordering shifts all later ones.
	/// </summary>
	[ComVisible(true)]
	[Description("Enumeration for I/O platform type")]
	public enum IOPlatformType
	{
		/// <summary>
		/// Unknown comes first with no initializer, so it is 0, the value any unassigned
		/// IOPlatformType holds.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_UNKNOWN", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		Unknown,
		/// <summary>
		/// DS2001 takes 1; each member without an initializer is one more than the member above it.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2001", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2001,
		/// <summary>
		/// DS2002 is 2, and its key appends the member name to IDS_ENUM_IO_PLATFORM_TYPE_, as every
		/// key in this enum does, so renaming a member leaves its key unchanged.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2002", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2002,
		/// <summary>
		/// DS2003 is 3 by position alone.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2003", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2003,
		/// <summary>
		/// DS2004 is 4.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2004", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2004,
		/// <summary>
		/// DS2101 is 5; the numbers count positions, so they skip nothing even where the names jump
		/// from DS2004 to DS2101.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2101", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2101,
		/// <summary>
		/// DS2102 is 6.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2102", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2102,
		/// <summary>
		/// DS2103 is 7.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2103", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2103,
		/// <summary>
		/// DS2201 is 8.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2201", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2201,
		/// <summary>
		/// DS2202 is 9.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2202", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2202,
		/// <summary>
		/// DS2210 is 10.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2210", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2210,
		/// <summary>
		/// DS2211 is 11.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2211", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2211,
		/// <summary>
		/// DS2301 is 12.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2301", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2301,
		/// <summary>
		/// DS2302 is 13.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2302", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2302,
		/// <summary>
		/// DS2401 is 14.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2401", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2401,
		/// <summary>
		/// DS3001 is 15, and DS3002 right after it is 16.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS3001", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS3001,
		/// <summary>
		/// DS3002 is 16.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS3002", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS3002,
		/// <summary>
		/// DS4001 is 17; DS4004, though next in name order after DS4003, sits near the end and is
		/// 45.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4001", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4001,
		/// <summary>
		/// DS4002 is 18.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4002", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4002,
		/// <summary>
		/// DS4003 is 19.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4003", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4003,
		/// <summary>
		/// DS4101 is 20.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4101", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4101,
		/// <summary>
		/// DS4110 is 21.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4110", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4110,
		/// <summary>
		/// DS4120 is 22.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4120", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4120,
		/// <summary>
		/// DS4121 is 23.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4121", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4121,
		/// <summary>
		/// DS4201 is 24, a separate member from DS4201S, which is 38 and has its own key.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4201", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4201,
		/// <summary>
		/// DS4301 is 25.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4301", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4301,
		/// <summary>
		/// DS4302 is 26.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4302", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4302,
		/// <summary>
		/// DS4330 is 27.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4330", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4330,
		/// <summary>
		/// DS4401 is 28.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4401", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4401,
		/// <summary>
		/// DS4501 is 29; DS4502 and DS4503 follow as 30 and 31, but DS4504 and DS4505 come later as
		/// 36 and 37.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4501", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4501,
		/// <summary>
		/// DS4502 is 30.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4502", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4502,
		/// <summary>
		/// DS4503 is 31.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4503", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4503,
		/// <summary>
		/// DS5001 is 32.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS5001", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS5001,
		/// <summary>
		/// DS5101 is 33.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS5101", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS5101,
		/// <summary>
		/// DS5201 is 34.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS5201", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS5201,
		/// <summary>
		/// DS5202 is 35; from here on the members no longer follow name order.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS5202", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS5202,
		/// <summary>
		/// DS4504 is 36 because it is declared after DS5202, not beside DS4503; sorting these lines
		/// by name would renumber it and every member after it.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4504", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4504,
		/// <summary>
		/// DS4505 is 37.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4505", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4505,
		/// <summary>
		/// DS4201S is 38; the trailing S is part of both the member name and its resource key.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4201S", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4201S,
		/// <summary>
		/// DS2601 is 39.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2601", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2601,
		/// <summary>
		/// DS2621 is 40.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2621", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2621,
		/// <summary>
		/// DS2642 is 41.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2642", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2642,
		/// <summary>
		/// DS2671 is 42.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2671", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2671,
		/// <summary>
		/// DS2901 is 43.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS2901", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS2901,
		/// <summary>
		/// DS5203 is 44, declared well after DS5202 at 35.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS5203", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS5203,
		/// <summary>
		/// DS4004 is 45.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS4004", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS4004,
		/// <summary>
		/// DS802 is last at 46, so a member added after it takes 47 and leaves all existing numbers
		/// as they are; casting an int outside 0 to 46 still yields an IOPlatformType, just one
		/// with no named member.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_IO_PLATFORM_TYPE_DS802", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DS802,
	}
}
