/*
 * Names the two FlexRay packet assignment types as a COM-visible enum, each member tagged with its
 * own LocalizableEnumDescription key.
 */
using System.ComponentModel;
using torneTec.Common.PropertyGrid;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
	[ComVisible(true)]
	[Description("Enumeration for FlexRay Packet Assignment Types")]
	public enum FlexRayPacketAssignmentType
	{
		/// <summary>
		/// Because it is 0, NOT_ALLOWED is what an unassigned field or
		/// default(FlexRayPacketAssignmentType) holds.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_FLEXRAY_PACKET_ASSIGNMENT_TYPE_NOT_ALLOWED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		NOT_ALLOWED = 0,
		[LocalizableEnumDescription("IDS_ENUM_FLEXRAY_PACKET_ASSIGNMENT_TYPE_FIXED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		FIXED = 1,
	}
}
