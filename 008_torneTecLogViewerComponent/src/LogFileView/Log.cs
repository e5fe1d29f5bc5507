using System;
using System.Runtime.InteropServices;

using MessageHandler = torneTec.Common.MessageHandler;
using Logging = torneTec.Common.Automation.Logging;

namespace torneTec.LogViewerComponent.LogFileView
{
	/// <summary> Implements the log file script object </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class Log : Logging.ILoLog
    {
		/// <summary> Checks the connection status </summary>
		private static T EnsureConnected<T>(T obj) where T : class
		{
			// A null here means the component or its message handler is gone, which is reported to
			// the client as a disconnected COM object.
			if (obj == null)
			{
				// 0x80010108 is the COM RPC_E_DISCONNECTED HRESULT, so automation clients see a
				// disconnected object rather than a generic failure.
				int ErrorCodeDisconnected = unchecked((int)0x80010108);
				throw new COMException(torneTec.Common.ManagedResources.Resource.Invalidobject, ErrorCodeDisconnected);
			}
			return obj;
		}
#region STA Thread Invoker

		private Common.Automation.STAInvoker m_STAInvoker = new Common.Automation.STAInvoker();

#endregion STAThreadInvoker


		#region Constructor

		/// <summary> Creates a script object </summary>
		internal Log()
		{
		}

		#endregion Constructor


		#region Script object methods and properties

		#region method implementation helper functions
		/// <summary> Writes an error message in the message viewer </summary>
		/// <param name="message"> Message entry </param>
		private void WriteError(string message)
		{
			this.WriteMessage(Logging.LogMessageSeverity.Error, message);
		}

		/// <summary> Writes a warning message in the message viewer </summary>
		/// <param name="message"> Message entry </param>
		private void WriteWarning(string message)
		{
			this.WriteMessage(Logging.LogMessageSeverity.Warning, message);
		}

		/// <summary> Writes an information message in the message viewer </summary>
		/// <param name="message">Message entry </param>
		private void WriteInformation(string message)
		{
			this.WriteMessage(Logging.LogMessageSeverity.Information, message);
		}

		/// <summary> Method used to write messages in the browser </summary>
		/// <param name="severity"> LogMessageSeverity enumeration value </param>
		/// <param name="message"> Message entry </param>
		/// <exception cref="ArgumentException"> 
		/// 	<para> Message severity is out of range: The parameter you have entered is not a </para> 
		///		<para> member of LogMessageSeverity enumeration </para>
		/// </exception>
		private void WriteMessage(Logging.LogMessageSeverity severity, string message)
		{
			// The cast only works while Logging.LogMessageSeverity and MessageHandler.Severity
			// keep the same numeric values; changing either enum silently changes the mapping.
			MessageHandler.Severity severityValue = (MessageHandler.Severity)severity;	// use equal enum values and cast instead of a switch-case statement which may be easier to understand
			// A COM client can pass any integer, so a value outside the enum is rejected here
			// before a message is built.
			if (!Enum.IsDefined(typeof(MessageHandler.Severity), severityValue))
			{
				throw new ArgumentException("severity");
			}

			Messages.AutomationMessage messageDialog = new Messages.AutomationMessage(message);
			// The constructor always creates an Error message, so without this line every entry
			// would show as an error.
			messageDialog.Severity = severityValue;		// setting severity here overrides the default severity of the message
 			
			// The component is checked on every call rather than cached, so a client holding this
			// object after shutdown gets the disconnected error instead of a stale reference.
			LogViewerComponent component = EnsureConnected(LogViewerComponent.Instance);
			MessageHandler.IMessageHandler messageHandler = EnsureConnected(component.MessageHandler);
			messageHandler.SubmitMessage(messageDialog);
		}

		/// <summary> Cleans the message viewer </summary>
		private void ClearMessages()
		{
			LogViewerComponent component = EnsureConnected(LogViewerComponent.Instance);
			component.ClearBrowserMessages();
		}
		#endregion method implementation helper functions

		#region Logging.ILoLog Members

		void Logging.ILoLog.WriteError(string Message)
		{
			if (this.m_STAInvoker.InvokeRequired)
			{
				// The method name must match the explicit interface implementation exactly,
				// because CreateDelegate binds by name and renaming the interface or method breaks
				// this at run time.
				var myMethod = (Common.Automation.STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(typeof(Common.Automation.STAInvoker.STACallWrapperVoid<string>), this, @"torneTec.Common.Automation.Logging.ILoLog.WriteError");
				// Calls from a non-STA thread are re-entered through the invoker, which then takes
				// the else branch below on the STA thread.
				this.m_STAInvoker.Call<string>(myMethod, Message);
			}
			else
				using (new Common.Automation.AutomationFlag(true))
					this.WriteError(Message);
		}

		void Logging.ILoLog.WriteWarning(string Message)
		{
			if (this.m_STAInvoker.InvokeRequired)
			{
				var myMethod = (Common.Automation.STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(typeof(Common.Automation.STAInvoker.STACallWrapperVoid<string>), this, @"torneTec.Common.Automation.Logging.ILoLog.WriteWarning");
				this.m_STAInvoker.Call<string>(myMethod, Message);
			}
			else
				using (new Common.Automation.AutomationFlag(true))
					this.WriteWarning(Message);
		}

		void Logging.ILoLog.WriteInformation(string Message)
		{
			if (this.m_STAInvoker.InvokeRequired)
			{
				var myMethod = (Common.Automation.STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(typeof(Common.Automation.STAInvoker.STACallWrapperVoid<string>), this, @"torneTec.Common.Automation.Logging.ILoLog.WriteInformation");
				this.m_STAInvoker.Call<string>(myMethod, Message);
			}
			else
				using (new Common.Automation.AutomationFlag(true))
					this.WriteInformation(Message);
		}

		void Logging.ILoLog.WriteMessage(Logging.LogMessageSeverity Severity, string Message)
		{
			if (this.m_STAInvoker.InvokeRequired)
			{
				// This delegate type takes two arguments, unlike the single-string wrapper used by
				// the other methods.
				var myMethod = (Common.Automation.STAInvoker.STACallWrapperVoid<Logging.LogMessageSeverity, string>)Delegate.CreateDelegate(typeof(Common.Automation.STAInvoker.STACallWrapperVoid<Logging.LogMessageSeverity, string>), this, @"torneTec.Common.Automation.Logging.ILoLog.WriteMessage");
				this.m_STAInvoker.Call<Logging.LogMessageSeverity, string>(myMethod, Severity, Message);
			}
			else
				using (new Common.Automation.AutomationFlag(true))
					this.WriteMessage(Severity, Message);
		}

		void Logging.ILoLog.ClearMessages()
		{
			if (this.m_STAInvoker.InvokeRequired)
			{
				// The parameterless wrapper is used because clearing takes no arguments.
				var myMethod = (Common.Automation.STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(Common.Automation.STAInvoker.STACallWrapperVoid), this, @"torneTec.Common.Automation.Logging.ILoLog.ClearMessages");
				this.m_STAInvoker.Call(myMethod);
			}
			else
				using (new Common.Automation.AutomationFlag(true))
					this.ClearMessages();
		}
		#endregion
		#endregion
	}
}
