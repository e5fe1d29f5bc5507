/*
 * Migrates licences from a CodeMeter dongle whose serial number starts with "2-" to one whose
 * serial number starts with "3-", and can then update the firmware of the resulting dongle.
 * Dongle2ToDongle3 checks both containers and calls PerformMigrationStep repeatedly. Each step
 * reads a remote context buffer from each dongle, sends both buffers to the gateway through
 * JsonCall, and writes back the ordered update buffers the gateway returns. The loop ends when the
 * gateway returns no updates, after which the old dongle's name moves to the new one.
 * ApplyFirmwareUpdate is a separate call for after the migration; it runs the CodeMeter command
 * line tool and blocks until the tool exits.
 */
using System;
using System.Diagnostics;
using System.Linq;
using torneTec.SessionManager.Licensing.Gateway;
using Process = System.Diagnostics.Process;

namespace torneTec.SessionManager.Licensing
{
    /// <summary>
    /// Provides methods to perform a dongle migration from dongle type 2 to dongle type 3.
    /// </summary>
    public static class DongleMigration
    {
        /// <summary>
        /// Performs one gateway round trip of the migration. It returns Ok with migrationFinished
        /// true only when the gateway sent no updates. It returns Ok with migrationFinished false
        /// when updates were written to the dongles, which means the caller must run another step
        /// so the gateway can see the new dongle state.
        /// </summary>
        private static CallResult PerformMigrationStep(CmContainer dongle2, CmContainer dongle3, uint firmCode,
            out bool migrationFinished)
        {
            SessionManagerLogging.WriteInfoLogEntry(
                "Method tornetec.SessionManager.Licensing.DongleMigration.PerformMigrationStep: Start.");
            SessionManagerLogging.WriteInfoLogEntry("Specified container: 'dongle2'=" + dongle2.SerialNumber +
                                                    ", 'dongle3'=" + dongle3.SerialNumber);
            // The out parameter is set before any check so that every early return leaves it
            // false.
            migrationFinished = false;

            // Rejects a container that is not a dongle or whose serial number does not start with
            // "2-"; for example, a serial number "3-1234" fails here. The caller repeats the same
            // checks before looping.
            if ((dongle2.Type != CmContainerType.CmDongle) || !(dongle2.SerialNumber.StartsWith("2-")))
            {
                SessionManagerLogging.WriteErrorLogEntry(
                    "The specified parameter 'dongle2' does not represent a container with the serial number '2-x'.");
                return new CallResult(CallResultType.ClientError,
                    "The specified parameter 'dongle2' does not represent a container with the serial number '2-x'.");
            }

            if ((dongle3.Type != CmContainerType.CmDongle) || !(dongle3.SerialNumber.StartsWith("3-")))
            {
                SessionManagerLogging.WriteErrorLogEntry(
                    "The specified parameter 'dongle3' does not represent a container with the serial number '3-x'.");
                return new CallResult(CallResultType.ClientError,
                    "The specified parameter 'dongle3' does not represent a container with the serial number '3-x'.");
            }

            CallResult callResult;
            string contextBufferD2;
            string contextBufferD3;

            // Both buffers are read with the same firm code. dongle2 is read first, and if that
            // read fails dongle3 is not read at all.
            callResult = dongle2.GetRemoteContextBuffer(firmCode, out contextBufferD2);
            if (callResult.Type != CallResultType.Ok)
            {
                SessionManagerLogging.WriteErrorLogEntry(
                    "An error occurred while trying to get a remote context buffer of the container '" +
                    dongle2.SerialNumber + "'.");
                return callResult;
            }

            callResult = dongle3.GetRemoteContextBuffer(firmCode, out contextBufferD3);
            if (callResult.Type != CallResultType.Ok)
            {
                SessionManagerLogging.WriteErrorLogEntry(
                    "An error occurred while trying to get a remote context buffer of the container '" +
                    dongle3.SerialNumber + "'.");
                return callResult;
            }

            // Do a call to the gateway service.
            var jsonCall = new JsonCall();
            JsonPerformDongleMigration jsonPerformDongleMigration;
            // Both context buffers go to the gateway in one call, and the response holds a list of
            // per-container updates.
            callResult = jsonCall.PerformDongleMigrationStep(contextBufferD2, contextBufferD3,
                out jsonPerformDongleMigration);
            if (callResult.Type != CallResultType.Ok)
            {
                SessionManagerLogging.WriteErrorLogEntry(
                    "An error occurred while trying to get update information/instructions for the dongles.");
                return callResult;
            }

            // A null list and an empty list both mean that no more updates are needed. In either
            // case the update loop below is skipped.
            migrationFinished = ((jsonPerformDongleMigration.Result.ContainerUpdates == null) ||
                                 (jsonPerformDongleMigration.Result.ContainerUpdates.Count == 0));
            // Updates are sorted ascending by OrderIndex and copied to a list before any of them
            // is applied. OrderBy is stable, so entries with equal indices keep the response
            // order. For example, indices 2, 0 and 1 are applied in the order 0, 1, 2.
            if (!migrationFinished)
            {
                // Apply the firm code updates one after each other according to the order.
                foreach (
                    JsonPerformDongleMigration.ContainerUpdate containerUpdate in
                    jsonPerformDongleMigration.Result.ContainerUpdates.OrderBy(x => x.OrderIndex).ToList())
                {
                    // The update's serial number must match a dongle's serial number exactly. An
                    // entry that matches neither dongle leaves this null and is skipped without a
                    // log entry.
                    CmContainer containerToUpdate = null;
                    if (string.Equals(containerUpdate.SerialNo, dongle2.SerialNumber, StringComparison.InvariantCulture))
                    {
                        containerToUpdate = dongle2;
                    }
                    else if (string.Equals(containerUpdate.SerialNo, dongle3.SerialNumber,
                        StringComparison.InvariantCulture))
                    {
                        containerToUpdate = dongle3;
                    }

                    if (containerToUpdate != null)
                    {
                        SessionManagerLogging.WriteInfoLogEntry(
                            "Method tornetec.SessionManager.Licensing.DongleMigration.PerformMigrationStep: Update of dongle '" +
                            containerToUpdate.SerialNumber + "': Start.");
                        // Apply the update to the dongle.
                        if (containerUpdate.UpdateContext != null)
                        {
                            // A failed write returns at once. Any updates already written earlier
                            // in this step stay on the dongles, and the remaining updates are not
                            // applied.
                            callResult = containerToUpdate.SetRemoteUpdateBuffer(containerUpdate.UpdateContext);
                            if (callResult.Type != CallResultType.Ok)
                            {
                                SessionManagerLogging.WriteErrorLogEntry(
                                    "An error occurred while trying to update the dongle '" +
                                    containerToUpdate.SerialNumber + "'.");
                                return callResult;
                            }
                        }
                        else
                        {
                            // An update entry without a context ends the step with
                            // ResponseFormatError. Updates already applied earlier in the list are
                            // not undone.
                            SessionManagerLogging.WriteErrorLogEntry(
                                "Unexpected value for property ContainerUpdate.UpdateContext. The property is null. No update context available.");
                            return new CallResult(CallResultType.ResponseFormatError, "An error occurred while trying to update the dongle '" + containerToUpdate.SerialNumber + "'.");
                        }

                        SessionManagerLogging.WriteInfoLogEntry(
                            "Method tornetec.SessionManager.Licensing.DongleMigration.PerformMigrationStep: Update of dongle '" +
                            containerToUpdate.SerialNumber +
                            "': End.");
                    }
                }
            }

            SessionManagerLogging.WriteInfoLogEntry(
                "Method tornetec.SessionManager.Licensing.DongleMigration.PerformMigrationStep: End.");
            // Ok is returned both when the migration is finished and when this step applied
            // updates, so the caller must check migrationFinished.
            return new CallResult(CallResultType.Ok);
        }

        /// <summary>
        /// Applies the firmware update to the specified argument/dongle <paramref name="dongle3"/>.
        /// This method must be called only if the dongle's firmware is not up-to-date. Use CmContainer.FirmwareUpdateRequired 
        /// to check for that. 
        /// This method must be called AFTER the dongle migration from dongle 2 to dongle 3 is complete and only for the resulting dongle 3. 
        /// The specified dongle3 must be a valid connected dongle.
        /// This method performs the same action as the CodeMeter tool <code>cmu32.exe --firmware-update --file "%programdata%\CodeMeter\dongle.fw"</code>.
        /// This method starts the CodeMeter tool and waits for its return (blocking).
        /// </summary>
        internal static CallResult ApplyFirmwareUpdate(CmContainer dongle3)
        {
            // Any exception thrown by the checks or by starting the process is caught below and
            // returned as a ClientError that carries the exception.
            try
            {
                SessionManagerLogging.WriteInfoLogEntry(
                    "Method tornetec.SessionManager.Licensing.DongleMigration.ApplyFirmwareUpdate: Start.");
                SessionManagerLogging.WriteInfoLogEntry("Specified container: '" + dongle3.SerialNumber + "'.");

                // Each precondition below returns ClientError. A caller cannot tell "nothing to
                // do" apart from a real failure by the result type alone.
                if (dongle3.Type != CmContainerType.CmDongle)
                {
                    SessionManagerLogging.WriteInfoLogEntry(
                        "Method tornetec.SessionManager.Licensing.DongleMigration.ApplyFirmwareUpdate: The specified CmContainer is not a CmDongle. Method does nothing.");
                    return new CallResult(CallResultType.ClientError,
                        "The specified CmContainer is not a CmDongle. No firmware upate possible.");
                }

                // Only dongles whose serial number starts with "3-" are accepted, even when they
                // are of type CmDongle.
                if (!(dongle3.SerialNumber.StartsWith("3-")))
                {
                    SessionManagerLogging.WriteInfoLogEntry(
                        "Method tornetec.SessionManager.Licensing.DongleMigration.ApplyFirmwareUpdate: The specified CmContainer is not supported for firmware update because it does not have the serial number '3-x'. Method does nothing.");
                    return new CallResult(CallResultType.ClientError,
                        "The specified CmContainer does not have the serial number '3-x'. No firmware upate possible.");
                }

                // When the dongle does not need an update, the method returns without running the
                // tool.
                if (!(dongle3.FirmwareUpdateRequired))
                {
                    SessionManagerLogging.WriteInfoLogEntry(
                        "Method tornetec.SessionManager.Licensing.DongleMigration.ApplyFirmwareUpdate: The specified CmContainer has a higher firmware version than the least required version. Method does nothing.");
                    return new CallResult(CallResultType.ClientError,
                        "The specified CmContainer has at least the least required firmware version. No firmware upate possible. Note: If a higher firmware version is available, you may want to use the CodeMeter Control Center for upgrade.");
                }

                // The tool path comes from Constants. A null or empty path stops the method before
                // any process is started.
                string cmuPath = Constants.CodeMeterCmuExecutablePath;
                if (string.IsNullOrEmpty(cmuPath))
                {
                    SessionManagerLogging.WriteInfoLogEntry(
                        "Method tornetec.SessionManager.Licensing.DongleMigration.ApplyFirmwareUpdate: The data of the registry value 'ExePath' is not a string as expected.");
                    return new CallResult(CallResultType.ClientError, "Could not find the required CodeMeter runtime tool to perform the firmware update. No firmware upate possible.");
                }

                // The tool runs with a hidden window. The file argument is taken from Constants
                // and appended after a single space.
                var processStartInfo = new ProcessStartInfo();
                processStartInfo.CreateNoWindow = true;
                processStartInfo.UseShellExecute = true;
                processStartInfo.FileName = cmuPath;
                processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                processStartInfo.Arguments = "--firmware-update --file " +
                                             Constants.CodeMeterDongleFirmwareUpdateFolder;

                // Stays 0 unless a started process reports its exit code, and only a non-zero
                // value is treated as a failure below.
                int cmuReturnCode = 0;
                using (Process process = Process.Start(processStartInfo))
                {
                    if (process != null)
                    {
                        // Blocks the calling thread with no timeout until the tool exits.
                        process.WaitForExit();
                        cmuReturnCode = process.ExitCode;
                    }
                }

                // Any non-zero exit code becomes a ClientError, and the code is written to both
                // the log and the message.
                if (cmuReturnCode != 0)
                {
                    SessionManagerLogging.WriteInfoLogEntry(
                        $"Method tornetec.SessionManager.Licensing.DongleMigration.ApplyFirmwareUpdate: An error occurred while trying to update the firmware. The CodeMeter tool 'cmu32.exe' returned with exit code '{cmuReturnCode}'.");
                    return new CallResult(CallResultType.ClientError,
                        $"An error occurred while trying to update the firmware on the CmContainer '{dongle3.SerialNumber}'. The CodeMeter tool 'cmu32.exe' reported an error with error code '{cmuReturnCode}'.");
                }

                SessionManagerLogging.WriteInfoLogEntry(
                    "Method tornetec.SessionManager.Licensing.DongleMigration.ApplyFirmwareUpdate: End.");
                return new CallResult(CallResultType.Ok);
            }
            catch (Exception ex)
            {
                // The serial number of dongle3 is read again here to build the message that is
                // logged and returned.
                string errorMessage = "An error occurred while trying to update the firmware of the CmContainer '" +
                                      dongle3.SerialNumber + "'.";
                SessionManagerLogging.WriteExceptionLogEntry(true, errorMessage, ex);
                return new CallResult(CallResultType.ClientError, errorMessage, ex);
            }
        }

        /// <summary>
        /// Migrates dongle2 to dongle3 by running up to four migration steps and then moving the
        /// dongle name. Exceptions are caught and returned as a ClientError.
        /// </summary>
        internal static CallResult Dongle2ToDongle3(CmContainer dongle2, CmContainer dongle3)
        {
            try
            {
                SessionManagerLogging.WriteInfoLogEntry(
                    "Method tornetec.SessionManager.Licensing.DongleMigration.Dongle2ToDongle3: Start.");
                SessionManagerLogging.WriteInfoLogEntry("Specified container: 'dongle2'=" + dongle2.SerialNumber +
                                                        ", 'dongle3'=" + dongle3.SerialNumber);

                // These checks are the same as the ones inside PerformMigrationStep. They reject
                // bad input here before the loop starts.
                if ((dongle2.Type != CmContainerType.CmDongle) || !(dongle2.SerialNumber.StartsWith("2-")))
                {
                    SessionManagerLogging.WriteErrorLogEntry(
                        "The specified parameter 'dongle2' does not represent a container with the serial number '2-x'.");
                    return new CallResult(CallResultType.ClientError,
                        "The specified parameter 'dongle2' does not represent a container with the serial number '2-x'.");
                }

                if ((dongle3.Type != CmContainerType.CmDongle) || !(dongle3.SerialNumber.StartsWith("3-")))
                {
                    SessionManagerLogging.WriteErrorLogEntry(
                        "The specified parameter 'dongle3' does not represent a container with the serial number '3-x'.");
                    return new CallResult(CallResultType.ClientError,
                        "The specified parameter 'dongle3' does not represent a container with the serial number '3-x'.");
                }

                // Set by each step. It stays false if the loop runs out of iterations before the
                // gateway reports that no updates remain.
                bool migrationFinished = false;
                // The migration procedure might require several iterations, so we loop here to the iterations. 
                for (int numberOfIterations = 0; ((numberOfIterations <= 3) && (!migrationFinished)); numberOfIterations++)
                {
                    // The counter runs from 0 to 3, so at most four steps are run, and the loop
                    // stops early once a step reports that the migration is finished. For example,
                    // if step one applies updates and step two gets an empty list, the loop ends
                    // after two calls. The firm code constant is passed as is to every step.
                    CallResult callResult = PerformMigrationStep(dongle2, dongle3, 102372u,
                        out migrationFinished);
                    // A failed step stops the migration at once and returns its result unchanged.
                    // The names are not touched in that case.
                    if (callResult.Type != CallResultType.Ok)
                    {
                        SessionManagerLogging.WriteErrorLogEntry(
                            "Method tornetec.SessionManager.Licensing.DongleMigration.Dongle2ToDongle3: An error occurred while trying to perform a step for a dongle migration.");
                        return callResult;
                    }
                }

                // Migration finished, so names needs to be set accordingly.
                if (migrationFinished)
                {
                    // The name of dongle2 is copied to dongle3 before dongle2's name is cleared,
                    // so the original name is read while it still exists. A failed rename is only
                    // logged and does not change the Ok result. If the loop ended without
                    // finishing, this block is skipped and both names stay as they were.
                    var callResult = dongle3.SetName(dongle2.Name);
                    if (callResult.Type != CallResultType.Ok)
                    {
                        SessionManagerLogging.WriteErrorLogEntry(
                            "Method tornetec.SessionManager.Licensing.DongleMigration.Dongle2ToDongle3: An error occurred while trying to set the name of the dongle '" +
                            dongle3.SerialNumber +
                            "'. This error will be ignored because all other steps of the migration succeeded.");
                    }

                    // Clears the name of the old dongle by setting it to an empty string.
                    callResult = dongle2.SetName(string.Empty);
                    if (callResult.Type != CallResultType.Ok)
                    {
                        SessionManagerLogging.WriteErrorLogEntry(
                            "Method tornetec.SessionManager.Licensing.DongleMigration.Dongle2ToDongle3: An error occurred while trying to set the name of the dongle '" +
                            dongle2.SerialNumber +
                            "'. This error will be ignored because all other steps of the migration succeeded.");
                    }
                }

                SessionManagerLogging.WriteInfoLogEntry(
                    "Method tornetec.SessionManager.Licensing.DongleMigration.Dongle2ToDongle3: End.");
                // Reached after every step succeeded, whether or not the rename calls succeeded.
                return new CallResult(CallResultType.Ok);
            }
            catch (Exception excep)
            {
                SessionManagerLogging.WriteExceptionLogEntry(true,
                    "An error occurred at method tornetec.SessionManager.Licensing.DongleMigration.Dongle2ToDongle3.",
                    excep);
                // The returned message names both serial numbers, and the caught exception is
                // attached to the result.
                return new CallResult(CallResultType.ClientError,
                    "An error occurred while trying to migrate dongle '" + dongle2.SerialNumber + "' to dongle '" +
                    dongle3.SerialNumber + "'.", excep);
            }
        }
    }
}
