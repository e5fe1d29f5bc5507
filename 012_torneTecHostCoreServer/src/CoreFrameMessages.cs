/*
 * Declares two enums with identical members and values, each an error or status code as a 32-bit
 * HRESULT-style integer.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer
{
	[Guid("ad743a9f-e83b-416b-8ea6-94c45d4b4e50")]
	public enum CoreFrameErrors
	{
		/// <summary>
		/// unchecked is needed because 0x80040202 exceeds int.MaxValue, so the cast wraps it to a
		/// negative int with the failure bit set.
		/// </summary>
		COREFRAME_E_CANTLOADCOMPONENT = unchecked((int)0x80040202),
		COREFRAME_E_FAILEDTOLOADHCS	  = unchecked((int)0x80040203),
		COREFRAME_L_NOLICENSE         = unchecked((int)0x40040201),
	}

	public enum tagCoreFrameErrors
	{
		COREFRAME_E_CANTLOADCOMPONENT = unchecked((int)0x80040202),
		COREFRAME_E_FAILEDTOLOADHCS = unchecked((int)0x80040203),
		COREFRAME_L_NOLICENSE = unchecked((int)0x40040201),
	}
}
