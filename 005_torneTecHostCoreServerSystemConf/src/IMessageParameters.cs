using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Describes an interface for passing parameters to an <see cref="ComparisonManager"/> instance.
    /// The methods for adding different ConsistencyValues to a message are implemented as Extension methods.
    /// </summary>
	[ComVisible(true), Guid("BF8689CE-4BCD-4664-A69B-4B44706E00E1")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IMessageParameters
	{
		/// <summary>Gets the parameters of this IMessage.</summary>
		ICollection Parameters
		{
			// Parameters is a non-generic collection, so elements come back as object and need a
			// cast by the caller.
			get;
		}

		/// <summary>Gets the message code.</summary>
		int MessageCode
		{
			// MessageCode identifies the message, and Parameters supplies the values that go with
			// it.
			get;
		}

	  /// <summary>Adds further parameters to the list of existing parameters.</summary>
	  void AddParamters(ICollection parameters);
	}
}
