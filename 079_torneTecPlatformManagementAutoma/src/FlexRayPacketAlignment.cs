/*
 * Defines three FlexRay packet alignment choices for COM clients, numbered 0 to 2 by position
 * rather than by the numbers in their names.
 */
using System.ComponentModel;
using torneTec.Common.PropertyGrid;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
	[ComVisible(true)]
	[Description("Enumeration for FlexRay packet alignment")]
	public enum FlexRayPacketAlignment
	{
		[LocalizableEnumDescription("IDS_ENUM_FLEXRAY_PACKET_ALIGNMENT_8", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		PACKET_ALIGNMENT_8 = 0,
		/// <summary>
		/// The stored value is 1, not 16, so code that needs the number 16 must map each member
		/// rather than cast it to int.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_FLEXRAY_PACKET_ALIGNMENT_16", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		PACKET_ALIGNMENT_16 = 1,
		[LocalizableEnumDescription("IDS_ENUM_FLEXRAY_PACKET_ALIGNMENT_32", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		PACKET_ALIGNMENT_32 = 2,
	}
}
