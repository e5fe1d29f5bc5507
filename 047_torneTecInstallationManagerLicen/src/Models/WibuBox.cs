/*
 * Wraps a physical dongle identified by its serial text and drives its remote-programming steps
 * against a JSON gateway reached through JsonCall. GetLocalDongles walks the library's subsystem
 * and box-entry cursors to build WibuBox instances, and Refresh reuses that scan to reload
 * LicenseId and LicenseIdDefined for one serial. The instance operations first read a context
 * buffer from the dongle through GenerateRemoteContextBuffer and send it to the gateway. Depending
 * on the method, they then store a flag, write a returned update buffer back to the dongle, or
 * confirm the result. Deactivate runs the whole chain: context, invalidation buffer, write,
 * Refresh, then receipt. The static overloads work only on context strings supplied by the caller
 * and touch no hardware. Failures are logged and returned as CallResult values rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using torneTec.SessionManager;
using torneTec.SessionManager.Licensing;
using torneTec.SessionManager.Licensing.Gateway;
using Constants = torneTec.SessionManager.Licensing.Constants;
using Interop.WIBUKeyLib;

namespace torneTec.InstallationManager.Licensing.Models
{
    /// <summary>
    /// Represents a WibuKey stick my its serial number and/or license ID.
    /// </summary>
    internal class WibuBox
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serialNumber">The serial number of the WibuBox.</param>
        public WibuBox(string serialNumber)
        {
            // Only the serial is stored here. LicenseId stays 0 and LicenseIdDefined false until
            // the object initializer in GetLocalDongles or a later Refresh sets them.
            this.serialNumber = serialNumber;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Compared with == against the library's SerialText in every lookup, so matching is exact
        /// and case-sensitive. It is also what ToString returns.
        /// </summary>
        private string serialNumber;
        /// <summary>
        /// The serial number of the WibuBox.
        /// </summary>
        internal string SerialNumber
        {
            get
            {
                return serialNumber;
            }
        }

        /// <summary>
        /// Holds the UserCode of the box entry that carries Constants.WibuKeyFirmCode, or 0 for a
        /// dongle without that entry. Only GetLocalDongles and Refresh write it, through the
        /// private setter.
        /// </summary>
        private int licenseId;
        /// <summary>
        /// The license ID of the WibuBox.
        /// Cannot be set when calling from InstallationManager, because already programmed info is never changed.
        /// </summary>
        public int LicenseId
        {
            get
            {
                return licenseId;
            }
            private set
            {
                licenseId = value;
            }
        }

        /// <summary>
        /// Set to true only when the scan found an entry with Constants.WibuKeyFirmCode on this
        /// serial. Deactivate reads it after Refresh to see whether that entry is gone.
        /// </summary>
        private bool licenseIdDefined;
        /// <summary>
        /// Indicates whether the WibuBox has been programmed by torneTec SessionManager.
        /// </summary>
        public bool LicenseIdDefined
        {
            get
            {
                return licenseIdDefined;
            }
            private set
            {
                licenseIdDefined = value;
            }
        }

        /// <summary>
        /// Three states: null means unknown. UpdateCanBeDeactivated resets it to null first and
        /// assigns it only after a successful gateway answer, so a failed call leaves null rather
        /// than false.
        /// </summary>
        private bool? canBeDeactivated;
        /// <summary>
        /// Indicates whether the WibuBox has been determined to be able to be deactivated.
        /// </summary>
        internal bool? CanBeDeactivated
        {
            get
            {
                return canBeDeactivated;
            }
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Rescans every attached dongle and copies LicenseId and LicenseIdDefined from the entry
        /// whose serial matches. If the dongle is no longer attached, nothing matches and the old
        /// values stay. Exceptions are only logged, so callers cannot tell a failed refresh from an
        /// unchanged one.
        /// </summary>
        private void Refresh()
        {
            try
            {
                SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "Start. (SerialNumber='" + SerialNumber + "').", MethodInfo.GetCurrentMethod().Name);

                // Both flags are false so that a dongle whose firm-code entry was just removed
                // still comes back, as a serial-only entry with LicenseIdDefined false. This also
                // keeps the scan from making a gateway call for each dongle.
                List<WibuBox> boxes = WibuBox.GetLocalDongles(false, false);

                foreach (WibuBox dongle in boxes)
                {
                    // GetLocalDongles adds each serial at most once, so this loop can match at
                    // most one dongle even without a break.
                    if (dongle.SerialNumber == SerialNumber)
                    {
                        this.LicenseId = dongle.LicenseId;
                        this.LicenseIdDefined = dongle.LicenseIdDefined;

                        SessionManagerLogging.WriteInfoLogEntry(this.GetType(), String.Format("Updated properties. New values: LicenseId='{0}', LicenseIdDefined='{1}'.", LicenseId, LicenseIdDefined), MethodInfo.GetCurrentMethod().Name);
                    }
                }

                SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "End. (SerialNumber='" + SerialNumber + "').", MethodInfo.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex, MethodInfo.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Generates a remote context buffer for the WibuKey identified by its <see cref="SerialNumber"/>.
        /// </summary>
        /// <param name="contextBuffer">Returns the generated remote context buffer, otherwise <see cref="string.Empty"/>.</param>
        /// <returns>An instance of <see cref="CallResult"/>. If type is <see cref="CallResultType.Success"/> the call succeeded and <see cref="contextBuffer"/> contains the context buffer.</returns>
        private CallResult GenerateRemoteContextBuffer(out string contextBuffer)
        {
            // Assigned before the try so the out parameter is set on every return path. On a
            // not-found result it remains empty.
            contextBuffer = String.Empty;

            try
            {
                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.GenerateRemoteContextBuffer: Start.");

                // Each call creates its own library object. No cursor state is shared with the
                // other methods, which is why TestActivate and Deactivate repeat the box search on
                // their own instance.
                Wibukey key = new WibukeyClass();
                key.WkBoxSimUsed = false;
                key.UsedSubsystem.MoveType = (int)eMoveType.mtMovePHY;
                Interop.WIBUKeyLib.WibuBox box = null;
                
                //foreach subsystem
                key.UsedSubsystem.MoveFirst();
                // Outer loop over subsystems, inner loop over boxes. The inner break only leaves
                // the inner loop, so the box != null check is needed to stop the outer loop.
                // Otherwise it would call MoveNext and move the cursors off the matching box.
                while (!key.UsedSubsystem.EOF)
                {
                    //foreach box
                    key.UsedWibuBox.MoveFirst();
                    while (!key.UsedWibuBox.EOF)
                    {
                        if (this.SerialNumber == key.UsedWibuBox.SerialText)
                        {
                            box = key.UsedWibuBox;
                            break;
                        }
                        key.UsedWibuBox.MoveNext();
                    }
                    if (box != null)
                    {
                        break;
                    }
                    key.UsedSubsystem.MoveNext();
                }
                
                // Reached when every subsystem was walked to EOF without a serial match. For
                // example, an unplugged dongle gives InterfaceError here with an empty
                // contextBuffer.
                if (box == null)
                {
                    SessionManagerLogging.WriteErrorLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.GenerateRemoteContextBuffer: Could not find a WibuBox with the SerialNumber '" + this.SerialNumber + "'.");
                    return new CallResult(CallResultType.InterfaceError, "Could not find a WibuKey dongle with the SerialNumber '" + this.SerialNumber + "'.");
                }
                
                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.GenerateRemoteContextBuffer: Found WibuBox '" + this.SerialNumber + "'.");

                // The remote-programming object is attached, ModifiedContextData is read, and it
                // is then detached and destroyed in that order. The string read in between is the
                // buffer sent to the gateway by the callers.
                key.UsedRemoteProgramming.AttachToWibuBox(1);
                contextBuffer = key.UsedRemoteProgramming.ModifiedContextData;
                key.UsedRemoteProgramming.Detach();
                key.UsedRemoteProgramming.Destroy();

                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.GenerateRemoteContextBuffer: Context buffer successfully generated.");
                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.GenerateRemoteContextBuffer: End.");
            }
            catch (Exception ex)
            {
                // If an exception is thrown after the context data was read, for example in
                // Detach, contextBuffer may already hold data even though the result is an error.
                // Callers check the result type, not the string.
                SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.WibuBox.GenerateRemoteContextBuffer. Method will return 'JsonReturnType.ClientError'.", ex);
                return new CallResult(CallResultType.InterfaceError, "An error occurred while trying to generate a remote context buffer for the WibuKey dongle '" + this.SerialNumber + "'.", ex);

            }

            // Reached only when the box was found and no call threw.
            return new CallResult(CallResultType.Success);
        }

        /// <summary>
        /// Updates the property <see cref="CanBeDeactivated"/> by making a call to SessionManager.Licensing.Gateway.
        /// </summary>
        /// <param name="result">Returns the result if the call succeeds, otherwise false.</param>
        /// <returns>Returns an instance of <see cref="CallResult"/>.</returns>
        internal CallResult UpdateCanBeDeactivated(out bool result)
        {
            // Both outputs are reset before any work, so every early return leaves
            // CanBeDeactivated null and result false.
            canBeDeactivated = null;
            result = false;

            try
            {
                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.CanBeDeactivated: Start.");

                string contextBuffer;

                //get the context buffer of the WibuKey
                CallResult getContextResult = this.GenerateRemoteContextBuffer(out contextBuffer);

                if (getContextResult.Type != CallResultType.Success)
                {
                    SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to get a remote context buffer of the WibuKey dongle '" + this.SerialNumber + "'.");
                    // Reuses the CallResult from GenerateRemoteContextBuffer and overwrites only
                    // its type and message. Anything else it carries, such as an attached
                    // exception, is passed on.
                    getContextResult.Type = CallResultType.InterfaceError;
                    getContextResult.Message = "Failed to to generate a context file for the WibuKey dongle '" + this.SerialNumber + "'.";
                    return getContextResult;
                }
               
                JsonCall jsonCall = new JsonCall();
                JsonGetInvalidationStatus jsonResult;

                //ask session manager whether the WibuKey can be deactivated
                CallResult jsonCallResult = jsonCall.GetInvalidationStatus(contextBuffer, out jsonResult);

                // A gateway failure leaves CanBeDeactivated null, because the assignment below is
                // never reached.
                if (jsonCallResult.Type != CallResultType.Success)
                {
                    SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to determine whether the WibuKey dongle '" + this.SerialNumber + "' can be deactivated.");
                    jsonCallResult.Type = CallResultType.InterfaceError;
                    jsonCallResult.Message = "Failed to determine whether the WibuKey dongle '" + this.SerialNumber + "' can be deactivated.";
                    return jsonCallResult;
                }

                // The gateway's answer is read only after a successful call. It is stored both in
                // the out parameter and in the field, so GetLocalDongles can drop the out value
                // and still keep it on the box.
                result = jsonResult.Result.CanInvalidate; 
                
                canBeDeactivated = result;

                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.CanBeDeactivated: End.");
                
                return new CallResult(CallResultType.Success);
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.WibuBox.CanBeDeactivated. Method will return 'JsonReturnType.ClientError'.", ex);
                return new CallResult(CallResultType.InterfaceError, "An error occurred while trying to determine whether the WibuKey dongle '" + this.SerialNumber + "' can be deactivated.", ex);
            }
        }

        /// <summary>
        /// Reads the dongle's context, checks the dongle is attached, asks the gateway for an
        /// update buffer through GetDummyWibuKeyEntry, and writes that buffer to the dongle with
        /// Modify. Any failure returns InterfaceError, and nothing is written to the dongle before
        /// the gateway call succeeds.
        /// </summary>
        internal CallResult TestActivate()
        {
            try
            {
                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.TestActivate: Start.");

                string contextBuffer;

                //get the context buffer of the WibuKey
                CallResult getContextResult = this.GenerateRemoteContextBuffer(out contextBuffer);

                if (getContextResult.Type != CallResultType.Success)
                {
                    SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to get a remote context buffer of the WibuBox '" + this.SerialNumber + "'.");
                    getContextResult.Type = CallResultType.InterfaceError;
                    getContextResult.Message = "Failed to activate the WibuKey dongle '" + this.SerialNumber + "'.";
                    return getContextResult;
                }

                //set the context buffer to WibuKey
                Wibukey key = new WibukeyClass();
                key.WkBoxSimUsed = false;
                key.UsedSubsystem.MoveType = (int)eMoveType.mtMovePHY;
                // Same subsystem and box search as in GenerateRemoteContextBuffer, repeated on
                // this method's own library object.
                Interop.WIBUKeyLib.WibuBox box = null;
                
                //foreach subsystem
                key.UsedSubsystem.MoveFirst();
                while (!key.UsedSubsystem.EOF)
                {
                    //foreach box
                    key.UsedWibuBox.MoveFirst();
                    while (!key.UsedWibuBox.EOF)
                    {
                        if (this.SerialNumber == key.UsedWibuBox.SerialText)
                        {
                            box = key.UsedWibuBox;
                            break;
                        }
                        key.UsedWibuBox.MoveNext();
                    }
                    if (box != null)
                    {
                        break;
                    }
                    key.UsedSubsystem.MoveNext();
                }
                
                if (box == null)
                {
                    SessionManagerLogging.WriteErrorLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.TestActivate: Could not find a WibuBox with the SerialNumber '" + this.SerialNumber + "'. Method will return 'JsonReturnType.ClientError'.");
                    // getContextResult held a Success result at this point. The same object is
                    // turned into the not-found error instead of creating a new one.
                    getContextResult.Type = CallResultType.InterfaceError;
                    getContextResult.Message = "Could not find a WibuKey dongle with the SerialNumber '" + this.SerialNumber + "'.";
                    return getContextResult;
                }
                
                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.TestActivate: Found WibuBox '" + this.SerialNumber + "'.");

                JsonCall jsonCall = new JsonCall();
                JsonGetWibuKeyUpdateContext jsonResult;

                //get the update buffer for he WibuKey
                CallResult jsonCallResult = jsonCall.GetDummyWibuKeyEntry(contextBuffer, out jsonResult);

                if (jsonCallResult.Type != CallResultType.Success)
                {
                    SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to get a remote update buffer for the WibuKey dongle '" + this.SerialNumber + "'.");
                    jsonCallResult.Type = CallResultType.InterfaceError;
                    jsonCallResult.Message = "Failed to activate the WibuKey dongle '" + this.SerialNumber + "'.";
                    return jsonCallResult;
                }

                // The update data must be assigned before Modify applies it. Detach and Destroy
                // then release the remote-programming object as in GenerateRemoteContextBuffer.
                key.UsedRemoteProgramming.ModifyUpdateData = jsonResult.Result.UpdateContext;
                key.UsedRemoteProgramming.Modify();
                key.UsedRemoteProgramming.Detach();
                key.UsedRemoteProgramming.Destroy();

                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.TestActivate: UpdateBuffer successfully activated for WibuBox '" + this.SerialNumber + "'.");
                
                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.TestActivate: End.");

                return new CallResult(CallResultType.Success);
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.WibuBox.TestActivate. Method will return 'JsonReturnType.ClientError'.", ex);
                return new CallResult(CallResultType.InterfaceError, "An error occurred while trying to activate the WibuKey dongle '" + this.SerialNumber + "'.", ex);
            }
       }

        /// <summary>
        /// Sends a request to confirm that a receipt has been read out and was correct.
        /// Without sending the confirmation, after a specified number of reads from the receipt, session manager will lockdown the WibuKey.
        /// </summary>
        /// <param name="contextStream"></param>
        /// <returns></returns>
        internal static CallResult SendReceipt(string contextStream)
        {
            // Confirms with the gateway using a context string supplied by the caller. No dongle
            // is opened, so it works for a context produced elsewhere. Handling of a null or empty
            // string is left to JsonCall.
            try
            {
                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.SendReceipt: Start.");

                JsonCall jsonCall = new JsonCall();
                JsonConfirmWibuKeyInvalidation jsonResult;

                //confirm the invalidation of the WibuKey
                CallResult jsonCallResult = jsonCall.ConfirmWibuKeyInvalidation(contextStream, out jsonResult);

                if (jsonCallResult.Type != CallResultType.Success)
                {
                    SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to send a receipt for a WibuKey dongle.");
                    jsonCallResult.Type = CallResultType.InterfaceError;
                    jsonCallResult.Message = "Failed to send a receipt for a WibuKey dongle.";
                    return jsonCallResult;
                }

                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.SendReceipt: End.");

                return new CallResult(CallResultType.Success);
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.WibuBox.SendReceipt. Method will return 'JsonReturnType.ClientError'.", ex);
                return new CallResult(CallResultType.InterfaceError, "An error occurred while trying to send a receipt for a WibuKey dongle.", ex);
            }
        }

        /// <summary>
        /// Static counterpart of the instance Deactivate. It only asks the gateway for the
        /// invalidation update buffer for a caller-supplied context and hands it back. Writing it
        /// to a dongle and sending the receipt are left to the caller.
        /// </summary>
        internal static CallResult Deactivate(string contextStream, out string updateStream)
        {
            // Set before the try so updateStream is empty on every failure path and holds the
            // gateway's UpdateContext only on success.
            updateStream = String.Empty;

            try
            {
                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.Deactivate: Start.");

                JsonCall jsonCall = new JsonCall();
                JsonGetWibuKeyUpdateContext jsonResult;

                //get a remote update buffer, that removes the firm code from the WibuKey
                CallResult jsonCallResult = jsonCall.GetInvalidatedWibuKeyContext(contextStream, out jsonResult);

                if (jsonCallResult.Type != CallResultType.Success)
                {
                    SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to get an update buffer for the specified context buffer.");
                    jsonCallResult.Type = CallResultType.InterfaceError;
                    jsonCallResult.Message = "Failed to generate an update buffer for the specified context buffer.";
                    return jsonCallResult;
                }

                updateStream = jsonResult.Result.UpdateContext;

                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.Deactivate: End.");

                return new CallResult(CallResultType.Success);
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.WibuBox.Deactivate. Method will return 'JsonReturnType.ClientError'.", ex);
                return new CallResult(CallResultType.InterfaceError, "An error occurred while trying to generate an update buffer for the specified context buffer.", ex);
            }
        }
        
        /// <summary>
        /// Sends a receipt that the update buffer was correctly processed.
        /// This method should be called after successfully updating (deactivating) the WibuKey.
        /// If this method is not called, the WibuKey will be locked down by SessionManager.
        /// </summary>
        /// <returns>Returns the call result.</returns>
        internal CallResult SendReceipt()
        {
            // Reads a fresh context buffer, which in Deactivate happens after the update was
            // written, so the confirmation carries the dongle state after the change. On success
            // the gateway's own CallResult object is returned rather than a new Success result.
            try
            {
                string contextBuffer;
                
                //get the context buffer of the WibuKey
                CallResult getContextResult = this.GenerateRemoteContextBuffer(out contextBuffer);

                if (getContextResult.Type != CallResultType.Success)
                {
                    SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to get a remote context buffer of the WibuBox '" + this.SerialNumber + "'.");
                    getContextResult.Type = CallResultType.InterfaceError;
                    getContextResult.Message = "Failed to create a remote context buffer for the WibuKey dongle '" + this.SerialNumber + "'.";
                    return getContextResult;
                }

                JsonCall jsonCall = new JsonCall();
                JsonConfirmWibuKeyInvalidation jsonResult;

                //confirm the invalidation of the WibuKey
                CallResult jsonCallResult = jsonCall.ConfirmWibuKeyInvalidation(contextBuffer, out jsonResult);

                if (jsonCallResult.Type != CallResultType.Success)
                {
                    SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to send a receipt for the WibuBox '" + this.SerialNumber + "'.");
                    jsonCallResult.Type = CallResultType.InterfaceError;
                    jsonCallResult.Message = "Failed to send a receipt for the WibuKey dongle '" + this.SerialNumber + "'.";
                    return jsonCallResult;
                }

                return jsonCallResult;
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.WibuBox.SendReceipt. Method will return 'JsonReturnType.ClientError'.", ex);
                return new CallResult(CallResultType.InterfaceError, "An error occurred while trying to send a receipt for WibuKey dongle '" + this.SerialNumber + "'.", ex);

            }
        }
        
        /// <summary>
        /// Runs the full deactivation. It reads the context, finds the dongle entry holding
        /// Constants.WibuKeyFirmCode, gets an invalidation buffer from the gateway, writes it, and
        /// re-reads the properties through Refresh. It then confirms with SendReceipt.
        /// </summary>
        internal CallResult Deactivate()
        {
            try
            {
                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.Deactivate: Start.");

                string contextBuffer;

                //get the context buffer of the WibuKey
                CallResult getContextResult = this.GenerateRemoteContextBuffer(out contextBuffer);

                if (getContextResult.Type != CallResultType.Success)
                {
                    SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to get a remote context buffer of the WibuBox '" + this.SerialNumber + "'.");
                    getContextResult.Type = CallResultType.InterfaceError;
                    getContextResult.Message = "Failed to deactivate the WibuKey dongle '" + this.SerialNumber + "'.";
                    return getContextResult;
                }

                //set the context buffer to WibuKey
                Wibukey key = new WibukeyClass();
                // FirmCode is set on the library object before the search, and the search itself
                // also checks each entry's FirmCode against the same constant.
                key.FirmCode = Constants.WibuKeyFirmCode;
                key.WkBoxSimUsed = false;
                key.UsedSubsystem.MoveType = (int)eMoveType.mtMovePHY;
                Interop.WIBUKeyLib.WibuBox box = null;

                //foreach subsystem
                key.UsedSubsystem.MoveFirst();
                while (!key.UsedSubsystem.EOF)
                {
                    // MoveType is set to physical again for each subsystem before its box entries
                    // are walked.
                    key.UsedSubsystem.MoveType = (int)eMoveType.mtMovePHY;
                    //foreach boxentry
                    key.UsedBoxEntry.MoveFirst();
                    // Walks box entries rather than boxes and requires both the serial and the
                    // firm code to match. An attached dongle that lacks the
                    // Constants.WibuKeyFirmCode entry is therefore reported as not found.
                    while (!key.UsedBoxEntry.EOF)
                    {
                        if (this.SerialNumber == key.UsedWibuBox.SerialText && key.UsedBoxEntry.FirmCode == Constants.WibuKeyFirmCode)
                        {
                            box = key.UsedWibuBox;
                            break;
                        }
                        key.UsedBoxEntry.MoveNext();
                    }
                    if (box != null)
                    {
                        break;
                    }
                    key.UsedSubsystem.MoveNext();
                }

                if (box == null)
                {
                    SessionManagerLogging.WriteErrorLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.Deactivate: Could not find a WibuBox with the SerialNumber '" + this.SerialNumber + "'. Method will return 'JsonReturnType.ClientError'.");
                    // As in TestActivate, the Success result from the context step is reused as
                    // the not-found error.
                    getContextResult.Type = CallResultType.InterfaceError;
                    getContextResult.Message = "Could not find a WibuKey dongle with the SerialNumber '" + this.SerialNumber + "'.";
                    return getContextResult;
                }

                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.Deactivate: Found a WibuBox '" + this.SerialNumber + "'.");

                JsonCall jsonCall = new JsonCall();
                JsonGetWibuKeyUpdateContext jsonResult;

                //get a remote update buffer, that removes the firm code from the WibuKey
                CallResult jsonCallResult = jsonCall.GetInvalidatedWibuKeyContext(contextBuffer, out jsonResult);

                // On this path the gateway's CallResult is passed back unchanged, keeping its own
                // type and message.
                if (jsonCallResult.Type != CallResultType.Success)
                {
                    SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to get a remote update buffer for the WibuKey dongle '" + this.SerialNumber + "'.");
                    return jsonCallResult;
                }

                key.UsedRemoteProgramming.ModifyUpdateData = jsonResult.Result.UpdateContext;
                key.UsedRemoteProgramming.Modify();
                key.UsedRemoteProgramming.Detach();
                key.UsedRemoteProgramming.Destroy();

                // Refresh must run after the write so LicenseIdDefined reflects the dongle as it
                // is now. With the firm-code entry removed, the scan lists the serial with
                // LicenseIdDefined false.
                this.Refresh();
                // A still-defined license is only logged with the library's last error code and
                // text. It does not stop the method, so the receipt below is sent in both cases.
                if (LicenseIdDefined == true)
                {
                    SessionManagerLogging.WriteErrorLogEntry(this.GetType(), String.Format("Deactivation failed. The property LicenseIdDefined has the unexpected value 'True'. WibuKey errors: WibuKey.LastErrorCode='{0}', WibuKey.LastErrorText='{1}'", key.LastErrorCode, key.LastErrorText), MethodInfo.GetCurrentMethod().Name);
                }
                else
                {
                    SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.Deactivate: Successfully deactivated WibuBox '" + this.SerialNumber + "'.");
                }

                //Ack
                getContextResult = this.SendReceipt();
                // If the receipt fails, that error is returned even though the update has already
                // been written to the dongle.
                if (getContextResult.Type != CallResultType.Success)
                {
                    return getContextResult;
                }

                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.Deactivate: End.");

                // Success here means the write and the receipt calls returned without error.
                // Whether LicenseIdDefined became false is recorded only in the log.
                return new CallResult(CallResultType.Success);
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.WibuBox.Deactivate. Method will return 'JsonReturnType.ClientError'.", ex);
                return new CallResult(CallResultType.InterfaceError, "An error occurred while trying to deactivate the WibuKey dongle '" + this.SerialNumber + "'.", ex);
            }
       }

        /// <summary>
        /// Determines which WibuBoxes are connected to the local machine.
        /// </summary>
        /// <returns>A list of WibuBoxes.</returns>
        internal static List<WibuBox> GetLocalDongles(bool onlyWithTornetecFirmCode = false, bool checkIfDeactivateable = false)
        {
            // Returns every attached physical dongle once. Dongles with the product firm code get
            // their user code as LicenseId and LicenseIdDefined true. With
            // onlyWithTornetecFirmCode false, the remaining dongles are appended with LicenseId 0
            // and LicenseIdDefined false.
            List<WibuBox> result = new List<WibuBox>();
            
            //avoid double entries
            List<string> foundSerialNumbersWithFirmCode = new List<string>();
            // Collects serials that have no entry with the firm code. They are turned into
            // serial-only WibuBox objects after the scan when onlyWithTornetecFirmCode is false.
            List<string> foundSerialNumbers = new List<string>();
            
            SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.GetLocalDongles: Start.");
            
            try
            {
                // Both the entry cursor and the subsystem cursor use physical moves, matching the
                // searches in the instance methods.
                Wibukey key = new WibukeyClass();
                key.WkBoxSimUsed = false;
                key.UsedBoxEntry.MoveType = (int)eMoveType.mtMovePHY;
                key.UsedSubsystem.MoveType = (int)eMoveType.mtMovePHY;

                key.UsedSubsystem.MoveFirst();
                key.UsedBoxEntry.MoveFirst();
                // Read once before the loop. After that it always holds the serial of the box
                // whose entries are being walked, and it is updated only when MoveNext crosses
                // into another box.
                string serialText = key.UsedWibuBox.SerialText;

                //iterate over all connected wibu keys
                //to aggreagte multiple firm codes of the same wibu box we cannot use "UsedBoxEntry.MovePHYBySerialText" at this point
                while (!key.UsedBoxEntry.EOF  &&  !String.IsNullOrEmpty(serialText))
                {
                    //if the WibuKey has already been added, do not add it twice
                    //only consider dongles with the right firm code for this product
                    //this firm code is no groups, so all local dongles without torneTec session licensing will be ignored
                    if (!foundSerialNumbersWithFirmCode.Contains(serialText)  &&  key.UsedBoxEntry.FirmCode == Constants.WibuKeyFirmCode)
                    {
                        // Recorded before the box is added, so a second entry with the same firm
                        // code on the same serial is skipped.
                        foundSerialNumbersWithFirmCode.Add(serialText);

                        WibuBox box = new WibuBox(serialText)
                        {
                            LicenseId = key.UsedBoxEntry.UserCode,
                            LicenseIdDefined = true
                        };

                        // When requested, each matching dongle triggers its own context read and
                        // gateway call. The returned CallResult and out value are dropped, and the
                        // outcome survives only in the box's CanBeDeactivated, which is null if
                        // that call failed.
                        if (checkIfDeactivateable == true)
                        {
                            bool deactivateResult; 
                            box.UpdateCanBeDeactivated(out deactivateResult);
                            
                        }

                        result.Add(box);
                    } 

                    // The cursor is advanced before the serial comparison. A changed SerialText
                    // therefore means the previous box has no more entries.
                    key.UsedBoxEntry.MoveNext();

                    //if there are no further boxes for the current wibu key
                    //we add it to the list of overall wibu keys
                    if (serialText != key.UsedWibuBox.SerialText)
                    {
                        if (!String.IsNullOrEmpty(serialText)  &&  !foundSerialNumbersWithFirmCode.Contains(serialText)  &&  !foundSerialNumbers.Contains(serialText))
                        {
                            foundSerialNumbers.Add(serialText);
                        }

                        serialText = key.UsedWibuBox.SerialText;
                    }
                }

                // Handles the last box, whose serial never changed before the loop ended at EOF.
                // In the example, B is added here and later returned with LicenseId 0 and
                // LicenseIdDefined false.
                if (!String.IsNullOrEmpty(serialText)  &&  !foundSerialNumbersWithFirmCode.Contains(serialText)  &&  !foundSerialNumbers.Contains(serialText))
                {
                    foundSerialNumbers.Add(serialText);
                }

                //handle case 'WibuKeys without firm codes'
                if (!onlyWithTornetecFirmCode)
                {
                    // The firm-code dongles come first in the result, followed by these
                    // serial-only dongles in scan order.
                    foreach (string serial in foundSerialNumbers)
                    {
                        if (!foundSerialNumbersWithFirmCode.Contains(serial))
                        {
                            WibuBox box = new WibuBox(serial)
                            {
                                LicenseId = 0,
                                LicenseIdDefined = false
                            };

                            result.Add(box);
                        }
                    }
                }

                SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.WibuBox.GetLocalDongles: End.");
                
                return result;
            }
            catch (Exception ex)
            {
                // On an exception, the dongles collected so far are returned instead of an error.
                // Serial-only dongles are appended only after the scan, so they are missing from
                // such a partial list.
                SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.WibuBox.GetLocalDongles. Method will return the current list of wibu boxes.", ex);
                return result;
            }
        }

        /// <summary>
        /// Returns the serial text, so a WibuBox shown through ToString, for example in a list,
        /// displays its serial number.
        /// </summary>
        public override string ToString()
        {
            return SerialNumber;
        }

        #endregion
    }
}
