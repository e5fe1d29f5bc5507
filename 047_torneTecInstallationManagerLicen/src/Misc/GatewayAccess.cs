/*
 * Runs license operations against the gateway, CmContainers, WibuBoxes and tickets in the
 * background and passes the outcome back to a completion handler supplied by the caller. Each
 * asynchronous entry point puts that RunWorkerCompletedEventHandler in slot 0 of an object array,
 * adds its inputs, and starts a DoWork/Completed pair through BackgroundOperationLauncher. The
 * DoWork handler makes the calls and stores a new positional object[] in args.Result. The matching
 * Completed handler reads that array back by index, usually shows a message when the CallResult is
 * not Ok, and then calls the client's handler. Slot positions are the only contract within each
 * pair, and exceptions are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using torneTec.InstallationManager.Licensing.Models;
using torneTec.InstallationManager.Licensing.ViewModels;
using torneTec.SessionManager;
using torneTec.SessionManager.Licensing;
using torneTec.SessionManager.Licensing.Gateway;
using Constants = torneTec.SessionManager.Licensing.Constants;

namespace torneTec.InstallationManager.Licensing.Misc
{
  /// <summary>
  /// Declares no fields, so each operation's state travels only inside its argument and result
  /// arrays. Separate operations share nothing here except the launcher singleton and the static
  /// Constants and ApplicationSettings values they read.
  /// </summary>
  static class GatewayAccess
  {
    // Since this class contains static methods only, the class does not have to be instantiated.
    #region Private methods

    #region DoWork-, Progress- and Completed handlers

    private static void VerifyConnectionToTornetecServerDoWork(object sender, DoWorkEventArgs args)
    {
      // Expects exactly three slots: the client handler and the two interaction flags from the
      // asynchronous VerifyConnectionToTornetecServer overload. Any other shape leaves args.Result
      // unset.
      try
      {
        object[] argumentArray = args.Argument as object[];
        if (argumentArray != null && argumentArray.Length == 3)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1], argumentArray[2] };

          // Call service.
          CallResult operationResult = new JsonCall().GetServiceStatus(out var serviceResult);


          // Slot 3 holds the transport outcome of the status call and slot 4 the parsed status.
          // The Completed handler needs both, because a call that returns Ok can still carry
          // service flags that are false.
          args.Result = new object[] { arguments[0], arguments[1], arguments[2], operationResult, serviceResult };
        }
      }
      catch (Exception ex)
      {
        // After an exception args.Result is still null, so
        // VerifyConnectionToTornetecServerCompleted fails its length check and the client's
        // handler is not reached.
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"VerifyConnectionToTornetecServerDoWork");
      }
    }

    /// <summary>
    /// Works out overall success from the status payload and reports it to the client as a boolean
    /// Result. Which dialogs, if any, were shown has no effect on that value.
    /// </summary>
    private static void VerifyConnectionToTornetecServerCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        // The length of five is the contract with VerifyConnectionToTornetecServerDoWork. Any
        // other shape, including a null Result left by a DoWork exception, skips the client's
        // handler.
        object[] resultArray = args.Result as object[];
        if (resultArray != null && resultArray.Length == 5)
        {
          // ... Restore arguments.
          RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
          bool interactWithUserOnSuccess = (bool)resultArray[1];
          bool interactWithUserOnFailure = (bool)resultArray[2];
          CallResult serviceCallResult = (CallResult)resultArray[3];
          JsonGetServiceStatus serviceResult = (JsonGetServiceStatus)resultArray[4];
          // Success needs a non-null status with a non-null Result and all four service flags
          // true. For example, three true flags and one false give false, and that false reaches
          // the client even though the call itself returned Ok.
          bool success = ((serviceResult != null) && (serviceResult.Result != null)) &&
                         (serviceResult.Result.WibuBoxInvalidationService && serviceResult.Result.ActivationNoService &&
                          serviceResult.Result.TicketService && serviceResult.Result.torneTecLicenseGateway);


          // The transport failure is checked first, so its message takes precedence over the
          // partial-service message. The two user flags only control dialogs and never change the
          // value passed on.
          if (serviceCallResult.Type != CallResultType.Ok)
          {
            if (interactWithUserOnFailure)
              UserInteraction.ShowMessageToUser(true, serviceCallResult, MessageBoxButton.OK, "It is currently not possible to connect to the torneTec License Central. License administration is not possible.");
          }
          else
          {
            if (!success)
            {
              if (interactWithUserOnFailure)
                UserInteraction.ShowMessageToUser(true, serviceCallResult, MessageBoxButton.OK, "The torneTec License Central is currently not working properly. License administration is not possible.");
            }
            else
            {
              if (interactWithUserOnSuccess)
                UserInteraction.ShowMessageBox(@"Succeeded to connect to the torneTec server. License administration is possible.", @"Success", MessageBoxButton.OK, MessageBoxImage.Information);
            }
          }


          // ... Call client's completed method.
          RunWorkerCompletedEventArgs newArgs = new RunWorkerCompletedEventArgs(success, null, false);
          // The client receives a fresh RunWorkerCompletedEventArgs that carries only success, so
          // it sees neither the CallResult nor the status object. Error is null and Cancelled is
          // false whatever the worker itself reported.
          runWorkerCompletedEventHandler(sender, newArgs);
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"VerifyConnectionToTornetecServerCompleted");
      }
    }

    /// <summary>
    /// Background half of the CmContainer overload of ActivateLicenses. Slot 1 is the container and
    /// slot 2 the ticket list, and all tickets go to LicenseTransfer.ActivateLicenses in one call
    /// with its flag false.
    /// </summary>
    private static void ActivateLicensesDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] argumentArray = args.Argument as object[];
        // Requires the three slots built by ActivateLicenses(CmContainer, ...). Any other shape
        // leaves Result unset, and ActivateLicensesCompleted then does nothing.
        if (argumentArray != null && argumentArray.Length == 3)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1], argumentArray[2] };
          // These direct casts throw if the caller placed other types in slots 1 and 2. The
          // exception is logged below, and the client is never called back.
          CmContainer container = (CmContainer)arguments[1];
          List<CmTicket> tickets = (List<CmTicket>)arguments[2];

          // Call service.
          CallResult result = LicenseTransfer.ActivateLicenses(container, tickets, false);

          // ... Prepare return value.
          args.Result = new[] { arguments[0], arguments[1], arguments[2], result };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"ActivateLicensesDoWork");
      }
    }

    /// <summary>
    /// Reads the CallResult from slot 3 and the container from slot 1, which it uses to name the
    /// container in the error text. It then forwards the untouched args, so the client must read
    /// the same four-slot array: handler, container, tickets, result.
    /// </summary>
    private static void ActivateLicensesCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = args.Result as object[];
        if (resultArray != null && resultArray.Length == 4)
        {
          // ... Restore arguments.
          CmContainer container = (CmContainer)resultArray[1];
          RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
          CallResult result = (CallResult)resultArray[3];
          if (result.Type != CallResultType.Ok)
          {
            // The failure message is shown before the client's handler runs. The client is called
            // back on success and failure alike.
            UserInteraction.ShowMessageToUser(true, result, MessageBoxButton.OK, @"An error occurred while trying to activate licenses on CmContainer '" + container.SerialNumber + "'.");
          }

          // ... Call client's completed method.
          runWorkerCompletedEventHandler(sender, args);
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"ActivateLicensesCompleted");
      }
    }

    /// <summary>
    /// Shared by the string overloads of ActivateLicenses and UpdateLicenses; both pass four slots.
    /// Slot 3 is null for activation and holds the finish command for update. Unlike most DoWork
    /// handlers here it casts without a length check, so a non-array or shorter argument throws and
    /// ends in the catch with Result unset.
    /// </summary>
    private static void ActivateOrUpdateLicensesForContextDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] arguments = (object[])args.Argument;
        string contextFileContent = (string)arguments[1];
        // The final argument to LicenseTransfer.ActivateOrUpdateLicenses is true here, whereas
        // ActivateProductCodeTornetecDoWork passes false. The generated response content is
        // returned in slot 4, and slot 3 of the input moves to slot 5.
        List<CmTicket> tickets = (List<CmTicket>)arguments[2];

        // Call service.
        CallResult result = LicenseTransfer.ActivateOrUpdateLicenses(contextFileContent, tickets, out var responseFileContent, true);

        // ... Prepare return value.
        args.Result = new[] { arguments[0], arguments[1], arguments[2], result, responseFileContent, arguments[3] };
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"ActivateOrUpdateLicensesForContextDoWork");
      }
    }

    /// <summary>
    /// Shows a message when slot 3 is not Ok and then forwards the six-slot array unchanged:
    /// handler, context, tickets, result, response content and the slot-3 input. The client reads
    /// the generated response content from slot 4.
    /// </summary>
    private static void ActivateOrUpdateLicensesForContextCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        // A null Result, left by a DoWork exception, makes the indexing below throw. That
        // exception is logged, and the client is not called back.
        object[] resultArray = (object[])args.Result;
        // ... Restore arguments.
        RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
        CallResult result = (CallResult)resultArray[3];
        if (result.Type != CallResultType.Ok)
        {
          UserInteraction.ShowMessageToUser(true, result, MessageBoxButton.OK, @"An error occurred while trying to generate a WibuCmRaU file. The file could not be generated.");
        }

        // ... Call client's completed method.
        runWorkerCompletedEventHandler(sender, args);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"ActivateOrUpdateLicensesForContextCompleted");
      }
    }

    /// <summary>
    /// Expects the four-slot array built by ActivateProductCodeTornetecDoWork. The CallResult sits
    /// in slot 2 because that DoWork's input has only two slots, and the response content the
    /// client needs is in slot 3.
    /// </summary>
    private static void ActivateProductCodeTornetecCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = args.Result as object[];
        if (resultArray != null && resultArray.Length == 4)
        {
          // ... Restore arguments.
          RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
          CallResult result = (CallResult)resultArray[2];
          if (result.Type != CallResultType.Ok)
          {
            UserInteraction.ShowMessageToUser(true, result, MessageBoxButton.OK, @"An error occurred while trying to generate a WibuCmRaU file. The file could not be generated.");
          }

          // ... Call client's completed method.
          runWorkerCompletedEventHandler(sender, args);
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"ActivateProductCodeTornetecCompleted");
      }
    }

    /// <summary>
    /// Chains three steps, each of which runs only when the previous one returned usable data.
    /// First it resolves a ticket number for the context, then it fetches that ticket's details,
    /// and finally it activates the ticket against the same context. The CallResult of the last
    /// step that ran is the one returned.
    /// </summary>
    private static void ActivateProductCodeTornetecDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] argumentArray = args.Argument as object[];
        if (argumentArray != null && argumentArray.Length == 2)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1] };
          string contextFileContent = (string)arguments[1];
          // Starts empty, so a failure in either lookup step still returns a non-null string in
          // slot 3.
          string responseFileContent = String.Empty;

          JsonCall jsonCall = new JsonCall();
          // Get torneTec license id.
          CallResult result = jsonCall.GetTicketForIdTornetec(contextFileContent, out var ticketIdTornetecResult);

          // The lookup counts as failed when the call is not Ok or when the wrapper or its Result
          // is null. The next step reads TicketNo from Result, so it needs both to be present.
          if (result.Type != CallResultType.Ok || ticketIdTornetecResult == null || ticketIdTornetecResult.Result == null)
          {
            SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), @"An error occurred while trying to get a ticket id to activate product code 3.", @"ActivateProductCodeTornetecDoWork");
          }
          else
          {
            // Get ticket.
            result = jsonCall.GetTicketInformation(ticketIdTornetecResult.Result.TicketNo, out var ticketInformationResult);
            // A failed detail fetch is only logged. That failing CallResult is what gets returned,
            // and no activation is attempted.
            if (result.Type != CallResultType.Ok)
            {
              SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), @"An error occurred while trying to get a ticket for ticket id '" + ticketIdTornetecResult.Result.TicketNo + "'.", @"ActivateProductCodeTornetecDoWork");
            }
            else
            {
              // Activate product code 3.
              CmTicket ticket = new CmTicket(ticketInformationResult);
              // The single fetched ticket is wrapped in a one-element list because
              // ActivateOrUpdateLicenses takes a list. This call is the only place that fills
              // responseFileContent.
              result = LicenseTransfer.ActivateOrUpdateLicenses(contextFileContent, new List<CmTicket> { ticket }, out responseFileContent, false);
            }
          }

          // ... Prepare return value.
          args.Result = new object[] { arguments[0], arguments[1], result, responseFileContent };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"ActivateProductCodeTornetecDoWork");
      }
    }

    /// <summary>
    /// Deactivates license entries one container at a time. Entries are grouped by Container, each
    /// group's tickets go to LicenseTransfer.DeactivateLicenses in one call, and the loop stops at
    /// the first group that fails. Groups completed before the failure stay deactivated, and the
    /// returned CallResult belongs to the last group attempted.
    /// </summary>
    private static void DeactivateLicensesDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] argumentArray = args.Argument as object[];
        if (argumentArray != null && argumentArray.Length == 3)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1], argumentArray[2] };
          List<CmLicenseEntry> licenses = (List<CmLicenseEntry>)arguments[1];
          // Starts as Ok, so an empty license list returns Ok without any gateway call and without
          // reporting progress.
          CallResult result = new CallResult(CallResultType.Ok);

          // Call service.
          int licenseCount = licenses.Count;
          int numDeactivated = 0;

          // GroupBy yields groups in the order each container first appears. Progress and the
          // point where the loop stops therefore follow the input order, not the container order.
          foreach (IGrouping<CmContainer, CmLicenseEntry> container in licenses
                                                                       .GroupBy(license => license.Container)
                                                                       .Select(newGroup => newGroup))
          {
            List<CmTicket> tickets = new List<CmTicket>();
            foreach (CmLicenseEntry license in container)
            {
              // An entry without a resolved ticket makes its TicketDeterminationInfo the result.
              // If that is not Ok, the check below stops the whole operation, and this group is
              // not sent at all.
              if (license.Ticket == null)
              {
                result = license.TicketDeterminationInfo;
                break;
              }
              tickets.Add(license.Ticket);
            }

            if (result.Type != CallResultType.Ok)
            {
              break;
            }

            // The count is taken before the call so that progress adds exactly this group's
            // tickets.
            int numTicketsToDeactivate = tickets.Count;
            result = LicenseTransfer.DeactivateLicenses(container.Key, tickets);

            if (result.Type != CallResultType.Ok)
            {
              break;
            }

            numDeactivated += numTicketsToDeactivate;
            if (sender is BackgroundWorker backgroundWorker)
            {
              // Integer percentage of entries handled so far. For example, with 7 entries split
              // into groups of 3 and 4, the first group reports 300 / 7 = 42 and the second 700 /
              // 7 = 100. licenseCount cannot be zero here, because a group only exists when the
              // list has entries.
              backgroundWorker.ReportProgress((numDeactivated * 100) / licenseCount);
            }
          }

          // ... Prepare return value.
          args.Result = new[] { arguments[0], arguments[1], result, arguments[2] };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"DeactivateLicensesDoWork");
      }
    }

    private static void DeactivateLicensesProgressChanged(object sender, ProgressChangedEventArgs args)
    {
    }

    /// <summary>
    /// Expects handler, licenses, result and finish command in slots 0 to 3. It shows a message on
    /// failure and passes the original args to the client.
    /// </summary>
    private static void DeactivateLicensesCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = args.Result as object[];
        if (resultArray != null && resultArray.Length == 4)
        {
          // ... Restore arguments.
          RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
          CallResult result = (CallResult)resultArray[2];
          if (result.Type != CallResultType.Ok)
          {
            UserInteraction.ShowMessageToUser(true, result, MessageBoxButton.OK, @"An error occurred during license deactivation.");
          }

          // ... Call client's completed method.
          runWorkerCompletedEventHandler(sender, args);
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"DeactivateLicensesCompleted");
      }
    }

    /// <summary>
    /// Uses the same grouping, stop-at-first-failure and progress scheme as
    /// DeactivateLicensesDoWork but calls LicenseTransfer.UpdateLicenses for each container. It
    /// casts the argument array without a length check.
    /// </summary>
    private static void UpdateLicensesDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] arguments = (object[])args.Argument;
        // Starts as Ok, so an empty list completes as Ok with no update call.
        CallResult result = new CallResult(CallResultType.Ok);
        List<CmLicenseEntry> licenses = (List<CmLicenseEntry>)arguments[1];

        // Call service.
        int licenseCount = licenses.Count;
        int numUpdated = 0;

        foreach (IGrouping<CmContainer, CmLicenseEntry> container in licenses
                                                                     .GroupBy(license => license.Container)
                                                                     .Select(newGroup => newGroup))
        {
          List<CmTicket> tickets = new List<CmTicket>();
          foreach (CmLicenseEntry license in container)
          {
            // A missing ticket ends the update with that entry's TicketDeterminationInfo, as on
            // the deactivation path.
            if (license.Ticket == null)
            {
              result = license.TicketDeterminationInfo;
              break;
            }
            tickets.Add(license.Ticket);
          }

          if (result.Type != CallResultType.Ok)
          {
            break;
          }

          int numTicketsToUpdate = tickets.Count;
          result = LicenseTransfer.UpdateLicenses(container.Key, tickets);

          if (result.Type != CallResultType.Ok)
          {
            break;
          }

          numUpdated += numTicketsToUpdate;
          if (sender is BackgroundWorker backgroundWorker)
          {
            // With 10 entries in groups of 4, 4 and 2, the reported values are 40, 80 and 100.
            backgroundWorker.ReportProgress((numUpdated * 100) / licenseCount);
          }
        }

        // ... Prepare return value.
        args.Result = new[] { arguments[0], arguments[1], result, arguments[2] };
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"UpdateLicensesDoWork");
      }
    }

    private static void UpdateLicensesProgressChanged(object sender, ProgressChangedEventArgs args)
    {
    }

    /// <summary>
    /// Reads the CallResult from slot 2 of the four-slot array built by UpdateLicensesDoWork and
    /// forwards args unchanged. A null Result makes the indexing throw, so the client is not called
    /// back.
    /// </summary>
    private static void UpdateLicensesCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = (object[])args.Result;
        // ... Restore arguments.
        RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
        CallResult result = (CallResult)resultArray[2];
        if (result.Type != CallResultType.Ok)
        {
          UserInteraction.ShowMessageToUser(true, result, MessageBoxButton.OK, @"An error occurred during license update.");
        }

        // ... Call client's completed method.
        runWorkerCompletedEventHandler(sender, args);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"UpdateLicensesCompleted");
      }
    }

    /// <summary>
    /// Analyzes a context's content in two stages: first it reads firm code, usage and serial, then
    /// it finds the tickets tied to the context. It also flags whether any of those tickets
    /// currently points to another container while still waiting for a receipt.
    /// </summary>
    private static void GetTicketsForContextDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] argumentArray = args.Argument as object[];
        if (argumentArray != null && argumentArray.Length == 2)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1] };
          string contextFileContent = (string)arguments[1];
          // These defaults mean that a failed first stage still returns an empty ticket list and a
          // false flag rather than null values.
          List<CmTicket> associatedTickets = new List<CmTicket>();
          bool containerUsedByOtherSystem = false;

          // Call service

          CallResult result = CmContainer.GetContextInformation(contextFileContent, out var containerFirmcode, out var containerUsage, out var containerSerial);
          if (result.Type == CallResultType.Ok)
          {
            // Runs only when the context information was read successfully, so containerSerial is
            // valid for the comparison below.
            result = CmContainer.FindRelevantTickets(contextFileContent, out associatedTickets, out var remoteActivationRequestId);

            if (result.Type == CallResultType.Ok)
            {
              // Check if this container is used somewhere else.
              foreach (CmTicket ticket in associatedTickets)
              {
                // A ticket counts as used elsewhere when its current container serial differs from
                // this context's serial and its confirmation state is ReceiptRequired. One such
                // ticket is enough, so the loop stops at the first match.
                if (ticket.GetCurrentContainerSerial() != containerSerial && ticket.GetConfirmationState() == ConfirmationState.ReceiptRequired)
                {
                  containerUsedByOtherSystem = true;
                  break;
                }
              }
            }
          }

          // ... Prepare return value.
          args.Result = new object[] { arguments[0], arguments[1], result, associatedTickets, containerFirmcode, containerSerial, containerUsage, containerUsedByOtherSystem };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetTicketsForContextDoWork");
      }
    }

    /// <summary>
    /// Shows no message itself. It drops the handler and the original context and gives the client
    /// a six-slot Result in this order: CallResult, tickets, firm code, serial, usage and the
    /// used-elsewhere flag.
    /// </summary>
    private static void GetTicketsForContextCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = args.Result as object[];
        // Eight slots is the exact shape written by GetTicketsForContextDoWork. Anything else,
        // including null, skips the client's handler.
        if (resultArray != null && resultArray.Length == 8)
        {
          // ... Restore arguments.
          RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];

          RunWorkerCompletedEventArgs newArgs = new RunWorkerCompletedEventArgs(new object[] { resultArray[2], resultArray[3], resultArray[4], resultArray[5], resultArray[6], resultArray[7] }, null, false);

          // ... Call client's completed method.
          runWorkerCompletedEventHandler(sender, newArgs);
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetTicketsForContextCompleted");
      }
    }

    /// <summary>
    /// Looks up tickets for every container view model, carries on past failures, and stores the
    /// found tickets on each view model as a side effect. The outcome for each container is
    /// collected as a (view model, container buffer, CallResult) tuple, in input order.
    /// </summary>
    private static void GetTicketsForContainersDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] argumentArray = args.Argument as object[];
        if (argumentArray != null && argumentArray.Length == 3)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1], argumentArray[2] };
          // The view models are modified in place from this background handler through their
          // AssociatedTickets setter.
          List<ContainerViewModel> containers = (List<ContainerViewModel>)arguments[1];
          List<Tuple<ContainerViewModel, string, CallResult>> resultTuples = new List<Tuple<ContainerViewModel, string, CallResult>>();

          // Call service.
          foreach (ContainerViewModel containerViewModel in containers)
          {
            CallResult result = containerViewModel.WrappedItem.FindRelevantTickets(out var associatedTickets, out var containerBuffer);
            containerViewModel.AssociatedTickets = associatedTickets; /* Even if the calling of WrappedItem.FindRelevantTicket(...) failed, the returned associatedTickets parameter is never null but an empty list. */
            resultTuples.Add(new Tuple<ContainerViewModel, string, CallResult>(containerViewModel, containerBuffer, result));

            // Failures are only logged here. GetTicketsForContainersCompleted shows nothing, so
            // the client has to inspect the CallResult in each tuple itself.
            if (result.Type != CallResultType.Ok)
            {
              SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), @"An error occurred while trying to get ticket information for the CmContainer '" + containerViewModel.Serial + @"'. The following message was received by a Gateway call: '" + result.Message + @"'.", @"GetTicketsForContainersDoWork");
            }
          }

          // ... Prepare return value.
          args.Result = new object[] { arguments[0], resultTuples, arguments[2] };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetTicketsForContainersDoWork");
      }
    }

    /// <summary>
    /// Forwards args unchanged. The client reads the tuple list from slot 1 and its finish command
    /// from slot 2.
    /// </summary>
    private static void GetTicketsForContainersCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = (object[])args.Result;
        // ... Restore arguments.
        RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];

        // ... Call client's completed method.
        runWorkerCompletedEventHandler(sender, args);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetTicketsForContainersCompleted");
      }
    }

    /// <summary>
    /// Single-container form of the lookup above. It casts without a length check, sets
    /// AssociatedTickets on the view model, and returns handler, view model, container buffer,
    /// CallResult and finish command in slots 0 to 4.
    /// </summary>
    private static void GetTicketsForContainerDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] arguments = (object[])args.Argument;
        ContainerViewModel container = (ContainerViewModel)arguments[1];

        // Call service.
        CallResult result = container.WrappedItem.FindRelevantTickets(out var associatedTickets, out var containerBuffer);
        container.AssociatedTickets = associatedTickets; /* Even if the calling of WrappedItem.FindRelevantTicket(...) failed, the returned associatedTickets parameter is never null but an empty list. */
        if (result.Type != CallResultType.Ok)
        {
          SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), @"An error occurred while trying to get ticket information for the CmContainer '" + container.Serial + @"'. The following message was received by a Gateway call: '" + result.Message + @"'.", @"GetTicketsForContainerDoWork");
        }

        // ... Prepare return value.
        args.Result = new object[] { arguments[0], arguments[1], containerBuffer, result, arguments[2] };
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetTicketsForContainerDoWork");
      }
    }

    /// <summary>
    /// Unlike the multi-container version, this handler shows a message when slot 3 is not Ok
    /// before forwarding the original args.
    /// </summary>
    private static void GetTicketsForContainerCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = (object[])args.Result;
        // ... Restore arguments.
        RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
        CallResult result = (CallResult)resultArray[3];
        if (result.Type != CallResultType.Ok)
        {
          UserInteraction.ShowMessageToUser(true, result, MessageBoxButton.OK, @"An error occurred while trying to get ticket information for a CmContainer.");
        }

        // ... Call client's completed method.
        runWorkerCompletedEventHandler(sender, args);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetTicketsForContainerCompleted");
      }
    }

    /// <summary>
    /// Produces a deactivation response for one context's content with a single
    /// LicenseTransfer.DeactivateLicenses call. The returned array drops the context and the
    /// tickets and keeps handler, CallResult, response content and finish command in slots 0 to 3.
    /// </summary>
    private static void DeactivateLicensesForContextDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] argumentArray = args.Argument as object[];
        // Four slots are required here, because the finish command in slot 3 is passed through to
        // the client.
        if (argumentArray != null && argumentArray.Length == 4)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1], argumentArray[2], argumentArray[3] };
          string contextFileContent = (string)arguments[1];
          List<CmTicket> tickets = (List<CmTicket>)arguments[2];

          // Call service.
          CallResult result = LicenseTransfer.DeactivateLicenses(contextFileContent, tickets, out var resultContent);

          // ... Prepare return value.
          args.Result = new[] { arguments[0], result, resultContent, arguments[3] };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"DeactivateLicensesForContextDoWork");
      }
    }

    private static void DeactivateLicensesForContextProgressChanged(object sender, ProgressChangedEventArgs args)
    {
    }

    /// <summary>
    /// Shows a message on failure and then gives the client a three-slot Result: CallResult,
    /// response content and finish command. The client never sees the handler slot.
    /// </summary>
    private static void DeactivateLicensesForContextCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = args.Result as object[];
        if (resultArray != null && resultArray.Length == 4)
        {
          // ... Restore arguments.
          RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
          CallResult result = (CallResult)resultArray[1];
          string resultContent = (string)resultArray[2];
          if (result.Type != CallResultType.Ok)
          {
            UserInteraction.ShowMessageToUser(true, result, MessageBoxButton.OK, @"An error occurred during license deactivation.");
          }

          RunWorkerCompletedEventArgs newArgs = new RunWorkerCompletedEventArgs(new object[] { result, resultContent, resultArray[3] }, null, false);

          // ... Call client's completed method.
          runWorkerCompletedEventHandler(sender, newArgs);
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"DeactivateLicensesForContextCompleted");
      }
    }

    /// <summary>
    /// Handles each (serial, context buffer, tickets) tuple on its own, carrying on past failures,
    /// and records a (serial, response content, CallResult) tuple for each. Errors are only logged,
    /// and DeactivateLicensesForContextsCompleted shows no message.
    /// </summary>
    private static void DeactivateLicensesForContextsDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] argumentArray = args.Argument as object[];
        if (argumentArray != null && argumentArray.Length == 3)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1], argumentArray[2] };
          List<Tuple<string, string, List<CmTicket>>> argumentTuples = (List<Tuple<string, string, List<CmTicket>>>)arguments[1];
          List<Tuple<string, string, CallResult>> resultTuples = new List<Tuple<string, string, CallResult>>();

          // Call service.
          foreach (Tuple<string, string, List<CmTicket>> argumentTuple in argumentTuples)
          {
            string containerSerial = argumentTuple.Item1;
            string containerBuffer = argumentTuple.Item2;
            List<CmTicket> ticketsToDeactivate = argumentTuple.Item3;

            // Only the buffer and tickets go to the call. The serial just labels the result tuple
            // and the log line.
            CallResult result = LicenseTransfer.DeactivateLicenses(containerBuffer, ticketsToDeactivate, out var responseFileContent);
            resultTuples.Add(new Tuple<string, string, CallResult>(containerSerial, responseFileContent, result));

            if (result.Type != CallResultType.Ok)
            {
              SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), @"An error occurred while trying to generate an update file to deactivate licenses from CmContainer '" + containerSerial + @"'. The following message was received by a Gateway call: '" + result.Message + @"'.", @"DeactivateLicensesForContextsDoWork");
            }
          }

          // ... Prepare return value.
          args.Result = new object[] { arguments[0], resultTuples, arguments[2] };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"DeactivateLicensesForContextsDoWork");
      }
    }

    /// <summary>
    /// Forwards the three-slot array as it is: handler, list of result tuples, finish command.
    /// </summary>
    private static void DeactivateLicensesForContextsCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = (object[])args.Result;
        // ... Restore arguments.
        RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];

        // ... Call client's completed method.
        runWorkerCompletedEventHandler(sender, args);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"DeactivateLicensesForContextsCompleted");
      }
    }

    /// <summary>
    /// Same per-tuple loop that carries on past failures as the deactivation counterpart. It
    /// generates update responses through ActivateOrUpdateLicenses with the final argument true,
    /// the same form ActivateOrUpdateLicensesForContextDoWork uses.
    /// </summary>
    private static void UpdateLicensesForContextsDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] argumentArray = args.Argument as object[];
        if (argumentArray != null && argumentArray.Length == 3)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1], argumentArray[2] };
          List<Tuple<string, string, List<CmTicket>>> argumentTuples = (List<Tuple<string, string, List<CmTicket>>>)arguments[1];
          List<Tuple<string, string, CallResult>> resultTuples = new List<Tuple<string, string, CallResult>>();

          // Call service.
          foreach (Tuple<string, string, List<CmTicket>> argumentTuple in argumentTuples)
          {
            string containerSerial = argumentTuple.Item1;
            string containerBuffer = argumentTuple.Item2;
            List<CmTicket> associatedTickets = argumentTuple.Item3;

            CallResult result = LicenseTransfer.ActivateOrUpdateLicenses(containerBuffer, associatedTickets, out var responseFileContent, true);
            resultTuples.Add(new Tuple<string, string, CallResult>(containerSerial, responseFileContent, result));

            if (result.Type != CallResultType.Ok)
            {
              SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), @"An error occurred while trying to generate an update file to update licenses from CmContainer '" + containerSerial + @"'. The following message was received by a Gateway call: '" + result.Message + @"'.", @"UpdateLicensesForContextsDoWork");
            }
          }

          // ... Prepare return value.
          args.Result = new object[] { arguments[0], resultTuples, arguments[2] };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"UpdateLicensesForContextsDoWork");
      }
    }

    /// <summary>
    /// Forwards args unchanged and shows nothing, so failures for individual containers reach the
    /// user only if the client reports the tuples.
    /// </summary>
    private static void UpdateLicensesForContextsCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = (object[])args.Result;
        // ... Restore arguments.
        RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];

        // ... Call client's completed method.
        runWorkerCompletedEventHandler(sender, args);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"UpdateLicensesForContextsCompleted");
      }
    }

    /// <summary>
    /// Sends a confirmation for a context to the gateway and refreshes the tickets concerned when
    /// it succeeds. Slot 1 may hold either a context string or a CmContainer, matching the two
    /// PerformConfirmation overloads.
    /// </summary>
    private static void PerformConfirmationDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] argumentArray = args.Argument as object[];
        if (argumentArray != null && argumentArray.Length == 2)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1] };
          // The 'as string' cast yields null when slot 1 is a CmContainer. In that case the
          // container's remote context buffer replaces the value on the next lines.
          string contextFileContent = arguments[1] as string;
          if (arguments[1] is CmContainer)
          {
            (arguments[1] as CmContainer).GetRemoteContextBuffer(out contextFileContent);
          }

          // Call service.
          CallResult result = CmContainer.FindRelevantTickets(contextFileContent, out var tickets, out var containerSerial);
          // The confirmation is sent only when tickets were found for this context. Their
          // activation license ids are combined into one string by GetSemicolonSeparatedValues and
          // sent with the context.
          if (result.Type == CallResultType.Ok)
          {
            string activationIds = tickets.GetTicketLicenseIdsForActivation().GetSemicolonSeparatedValues();
            result = new JsonCall().ConfirmLicenseUpdate(contextFileContent, activationIds, out _);
            if (result.Type != CallResultType.Ok)
            {
              SessionManagerLogging.WriteErrorLogEntry(@"An error occurred while trying to send a receipt for the container '" + containerSerial + @"'.");
            }
            else
            {
              // Tickets are refreshed only after the confirmation succeeded, and the same list is
              // returned in slot 2.
              foreach (CmTicket ticket in tickets)
              {
                ticket.Refresh();
              }
            }
          }

          // ... Prepare return value.
          args.Result = new[] { arguments[0], result, tickets, containerSerial };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"PerformConfirmationDoWork");
      }
    }

    /// <summary>
    /// Shows a message on failure and then passes the client a three-slot Result: CallResult,
    /// tickets and container serial.
    /// </summary>
    private static void PerformConfirmationCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = args.Result as object[];
        if (resultArray != null && resultArray.Length == 4)
        {
          // ... Restore arguments.
          RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
          CallResult result = (CallResult)resultArray[1];
          if (result.Type != CallResultType.Ok)
          {
            UserInteraction.ShowMessageToUser(true, result, MessageBoxButton.OK, @"An error occurred during license confirmation.");
          }

          RunWorkerCompletedEventArgs newArgs = new RunWorkerCompletedEventArgs(new[] { result, resultArray[2], resultArray[3] }, null, false);

          // ... Call client's completed method.
          runWorkerCompletedEventHandler(sender, newArgs);
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"PerformConfirmationCompleted");
      }
    }

    /// <summary>
    /// Asks the gateway to produce the update for one ticket again. The ticket is identified by its
    /// Identification and the serial of its latest transfer, and the method returns the update
    /// context text.
    /// </summary>
    private static void GetUpdateFileAgainDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        // Set first so that a malformed argument array still leaves a non-null Result. Because
        // that value is a string rather than an array, the Completed handler then skips the client
        // call.
        args.Result = string.Empty;
        object[] argumentArray = args.Argument as object[];
        if (argumentArray != null && argumentArray.Length == 2)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1] };

          string contextFileContent = string.Empty;
          CmTicket ticket = (CmTicket)arguments[1];

          // Call service.
          CallResult result = new JsonCall().GetLicenseUpdateAgain(ticket.Identification, ticket.GetSerialForLatestTransfer(),
            out var jsonGetLicenseUpdateAgainResult);
          // Only a non-empty UpdateContext replaces the empty default. The client therefore gets
          // an empty string in slot 2 whenever any part of the response is missing, even if the
          // call itself returned Ok.
          if (result.Type == CallResultType.Ok && jsonGetLicenseUpdateAgainResult != null && jsonGetLicenseUpdateAgainResult.Result != null && !string.IsNullOrEmpty(jsonGetLicenseUpdateAgainResult.Result.UpdateContext))
          {
            contextFileContent = jsonGetLicenseUpdateAgainResult.Result.UpdateContext;
          }

          // ... Prepare return value.
          args.Result = new[] { arguments[0], result, contextFileContent };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetUpdateFileAgainDoWork");
      }
    }

    /// <summary>
    /// Expects handler, CallResult and update context in slots 0 to 2 and forwards args unchanged.
    /// </summary>
    private static void GetUpdateFileAgainCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = args.Result as object[];
        if (resultArray != null && resultArray.Length == 3)
        {
          // ... Restore arguments.
          RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
          CallResult failureResult = (CallResult)resultArray[1];
          if (failureResult.Type != CallResultType.Ok)
          {
            UserInteraction.ShowMessageToUser(true, failureResult, MessageBoxButton.OK, @"An error occurred while trying to generate a WibuCmRaU file. The file could not be generated.");
          }

          // ... Call client's completed method.
          runWorkerCompletedEventHandler(sender, args);
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetUpdateFileAgainCompleted");
      }
    }

    /// <summary>
    /// Reads seven slots: handler, optional WibuBox, container, migration ticket, CallResult and
    /// two boolean flags. When the call succeeded but both flags are false, it turns the result
    /// into an error saying the container needs no migration and shows it.
    /// </summary>
    private static void MigrateWibuBoxToCmDongleCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = args.Result as object[];
        if (resultArray != null && resultArray.Length == 7)
        {
          // ... Restore arguments.
          RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
          WibuBox wibuBox = resultArray[1] as WibuBox;
          CmContainer cmContainer = (CmContainer)resultArray[2];
          CallResult failureResult = (CallResult)resultArray[4];
          bool doesNotHaveUfcWibuKeyId = (bool)resultArray[5];
          bool doesNotHavePreUfcWibuKeyIdWithoutUsagePeriod = (bool)resultArray[6];

          if (failureResult.Type != CallResultType.Ok)
          {
            // The WibuBox may be null, so a placeholder text stands in for its serial in the
            // message.
            string wibuBoxSerial = wibuBox != null ? wibuBox.SerialNumber : "n/a";
            UserInteraction.ShowMessageToUser(true, failureResult, MessageBoxButton.OK, @"An error occurred while trying to migrate WibuBox '" + wibuBoxSerial + @"' to CmDongle '" + cmContainer.SerialNumber + "'.");
          }
          else if (!doesNotHaveUfcWibuKeyId && !doesNotHavePreUfcWibuKeyIdWithoutUsagePeriod)
          {
            // Migration might not be necessary since there is an update file that was already created for migration.
            // Container has ufc wibu key id with and without usage period so it looks like there are two migration codes that have been used in the past but no update file for this without usage period has been done yet.
            // Show info text to user from here since migration is currently only called for one container independently.
            failureResult.Type = CallResultType.Error;
            // This changes the CallResult object held in the array. The client receives the same
            // args and so also sees Type Error and this message.
            failureResult.Message = "The CmContainer '" + cmContainer.SerialNumber + "' does not need to be migrated. Maybe it has already been migrated earlier.";
            UserInteraction.ShowMessageToUser(false, failureResult, MessageBoxButton.OK, string.Empty);
          }

          // ... Call client's completed method.
          runWorkerCompletedEventHandler(sender, args);
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"MigrateWibuBoxToCmDongleCompleted");
      }
    }

    /// <summary>
    /// Migrates licenses from an optional WibuBox to a CmContainer, and does nothing when the
    /// container already has the pre-UFC WibuKeyId entry without usage period. Otherwise it
    /// activates the migration ticket if its main license allows it, then sends a receipt for the
    /// WibuBox. It deactivates the box when UpdateCanBeDeactivated allows it, and finally retries
    /// the activation until that entry appears or the retry count is used up.
    /// </summary>
    private static void MigrateWibuBoxToCmDongleDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] argumentArray = args.Argument as object[];
        if (argumentArray != null && argumentArray.Length == 4)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1], argumentArray[2], argumentArray[3] };
          WibuBox wibuBox = arguments[1] as WibuBox;
          CmContainer cmContainer = (CmContainer)arguments[2];
          CmTicket migrationTicket = (CmTicket)arguments[3];

          // The running outcome: each later step overwrites it, so the value returned comes from
          // the last step that ran.
          CallResult result = new CallResult();

          // Do we need to migrate to a marginal update license?
          bool doesNotHaveUfcWibuKeyId = !cmContainer.HasUfcWibuKeyId();
          // Do we need to migrate to a magrinal update license without usage period?
          bool doesNotHavePreUfcWibuKeyIdWithoutUsagePeriod = !cmContainer.HasPreUfcWibuKeyIdWithoutUsagePeriod();
          // When the container already has the entry, nothing else runs, and the freshly created
          // CallResult is returned with both flags.
          if (!doesNotHavePreUfcWibuKeyIdWithoutUsagePeriod)
          {
            SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"The CmContainer '" + cmContainer.SerialNumber + "' already has a pre ufc wibukeyid without a usage period. So this CmContainer can not be migrated from a WibuBox.", @"MigrateWibuBoxToCmDongleDoWork");
          }
          else
          {
            // Picks the product code passed to the activation calls from the configured
            // Constants.FirmCode: one value of FirmCode selects the first literal, and any other
            // value selects the second.
            uint updateProductCodeInWibuKeyIdEntry = Constants.FirmCode == 6000107u ? 102372u : 10u;

            JsonGetTicketInformation.JsonGetTicketInformationResult.JsonTicketLicense mainLicense = migrationTicket.GetMainLicense();
            // If update license is just a marginal update license, we can skip activation and go on directly with receipt handling.
            if (mainLicense != null && mainLicense.CanBeActivated)
            {
              SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), "Ticket '" + migrationTicket.Identification + "' will now be activated on '" + cmContainer.SerialNumber + "'.", @"MigrateWibuBoxToCmDongleDoWork");
              // The container is refreshed straight after this call so that the receipt and retry
              // steps below work on its updated state.
              result = LicenseTransfer.ActivateOrUpdateLicense(cmContainer, migrationTicket, updateProductCodeInWibuKeyIdEntry, false);
              // Refresh cm container so that other operations have a container with an updated firmcode for further operations (e.g. sent receipt with right firmcode and update context buffer).
              cmContainer.Refresh(0);
            }

            // Activation finished successfully? => Let's send a receipt if possible.
            if (wibuBox != null && result.Type == CallResultType.Ok)
            {
              // A failed receipt is only logged. The next call overwrites result, so that failure
              // does not stop the deactivation check.
              result = wibuBox.SendReceipt();
              if (result.Type != CallResultType.Ok)
              {
                SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), CallResult.GenerateMessageString(result, @"An error occurred while trying to send a receipt for the WibuBox '" + wibuBox.SerialNumber + @"'.", false), @"MigrateWibuBoxToCmDongleDoWork");
              }

              // Do we really need to deactivate the WibuBox? Just deactivate if we are allowed to do it.
              result = wibuBox.UpdateCanBeDeactivated(out var deactivateWibuBox);

              // When the check fails, the box stays active, and result keeps the failing check's
              // outcome, which also skips the retry loop below.
              if (result.Type != CallResultType.Ok)
              {
                SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Could not determine whether the WibuBox '" + wibuBox.SerialNumber + @"' can be deactivated.", @"MigrateWibuBoxToCmDongleDoWork");
              }
              else
              {
                if (deactivateWibuBox)
                {
                  SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"The WibuBox '" + wibuBox.SerialNumber + @"' will now be deactivated.", @"MigrateWibuBoxToCmDongleDoWork");
                  // Deactivate's outcome becomes the result, so a failed deactivation also
                  // prevents the retry loop.
                  result = wibuBox.Deactivate();
                  if (result.Type != CallResultType.Ok)
                  {
                    SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), CallResult.GenerateMessageString(result, @"An error occurred while trying to deactivate WibuBox '" + wibuBox.SerialNumber + @"'.", false), @"MigrateWibuBoxToCmDongleDoWork");
                  }
                }
                else
                {
                  SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"The WibuBox '" + wibuBox.SerialNumber + @"' can not be deactivated.", @"MigrateWibuBoxToCmDongleDoWork");
                }
              }
            }

            // Right after activation, there is often no ticket with '1EDE8465-926E2F69' as wibu key id in the container.
            // So, let's implement the hack that we do the following until there is a ticket with this wibu key id.
            // This must retry automatism must be done here (and not in the activation routine) because currently the other activation calls (except of the migration per WibuBox) have already been finished so I assume that they won't call the activation function repeatedly while we sleep here.
            if (result.Type == CallResultType.Ok && !cmContainer.HasPreUfcWibuKeyIdWithoutUsagePeriod())
            {
              SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"The CmContainer '" + cmContainer.SerialNumber + @"' has no wibu key id without usage period.", @"MigrateWibuBoxToCmDongleDoWork");
              // The loop sleeps before every attempt, so the first retry starts 5 s after the
              // check above. Because retry runs from 0 to retryMax inclusive, a setting of 3
              // allows up to 4 attempts and 4 × 5000 ms = 20 s of sleeping on this background
              // thread.
              int retryDelayInMs = 5000;
              int retryMax = ApplicationSettings.WibuKeyIdMigrationMaxCount;
              SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), $@"InstallationManager will repeatedly (max {retryMax} times every {retryDelayInMs / 1000} seconds) try to make the container have wibu key id entry without usage period.", @"MigrateWibuBoxToCmDongleDoWork");
              for (int retry = 0; retry <= retryMax; retry++)
              {
                System.Threading.Thread.Sleep(retryDelayInMs);

                // Since we already have activated the migration ticket for a temporary ufc firmcode and since we have sent a receipt for the WibuBox ticket on 20.12.2018, there is no need to retry if the container already has the magrinal license.
                // This especially is true when the container comes from the production process.
                // Refreshing the cmContainer is necessary.
                // Otherwise, the activation will be done again and again.
                migrationTicket.Refresh();
                result = LicenseTransfer.ActivateOrUpdateLicense(cmContainer, migrationTicket, updateProductCodeInWibuKeyIdEntry
                  , false);
                // Refresh cm container so that other operations have a container with an updated firmcode for further operations (e.g. sent receipt with right firmcode and update context buffer).
                cmContainer.Refresh(0);

                // Only the container's state ends the loop early; a failed activation does not.
                // The CallResult of the last attempt is what the check below logs and what the
                // client receives.
                if (cmContainer.HasPreUfcWibuKeyIdWithoutUsagePeriod())
                {
                  break;
                }
                SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"The CmContainer '" + cmContainer.SerialNumber + @"' still has no wibu key id entry without usage period.", @"MigrateWibuBoxToCmDongleDoWork");
              }

              // This runs after the loop whether or not the entry appeared, so it logs only when
              // the final activation call itself failed.
              if (result.Type != CallResultType.Ok)
              {
                SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), CallResult.GenerateMessageString(result, @"An error occuured while trying to update the wibu key id entry to remove the usage period.", false), @"MigrateWibuBoxToCmDongleDoWork");
              }
            }
          }

          // ... Prepare return value.
          args.Result = new[] { arguments[0], arguments[1], arguments[2], arguments[3], result, doesNotHavePreUfcWibuKeyIdWithoutUsagePeriod, doesNotHaveUfcWibuKeyId };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"MigrateWibuBoxToCmDongleDoWork");
      }
    }

    /// <summary>
    /// Shows a message naming the box when the result is not Ok, then gives the client only the
    /// CallResult as Result.
    /// </summary>
    private static void DeactivateWibuBoxCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = args.Result as object[];
        if (resultArray != null && resultArray.Length == 3)
        {
          // ... Restore arguments.
          WibuBox wibuBox = (WibuBox)resultArray[1];
          RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
          CallResult operationResult = (CallResult)resultArray[2];
          if (operationResult.Type != CallResultType.Ok)
          {
            UserInteraction.ShowMessageToUser(true, operationResult, MessageBoxButton.OK, @"An error occurred while trying to deactivate WibuBox '" + wibuBox.SerialNumber + @"'.");
          }

          RunWorkerCompletedEventArgs runWorkerCompletedEventArgs = new RunWorkerCompletedEventArgs(operationResult, null, false);

          // ... Call client's completed method.
          runWorkerCompletedEventHandler(sender, runWorkerCompletedEventArgs);
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"DeactivateWibuBoxCompleted");
      }
    }

    /// <summary>
    /// Deactivates the WibuBox in slot 1 with a single call and returns handler, box and
    /// CallResult.
    /// </summary>
    private static void DeactivateWibuBoxDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] argumentArray = args.Argument as object[];
        if (argumentArray != null && argumentArray.Length == 2)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1] };
          WibuBox wibuBox = (WibuBox)arguments[1];
          CallResult result = wibuBox.Deactivate();

          // ... Prepare return value.
          args.Result = new[] { arguments[0], arguments[1], result };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"DeactivateWibuBoxDoWork");
      }
    }

    /// <summary>
    /// Reads handler, container and CallResult from three slots, shows a message naming the
    /// container on failure, and forwards args unchanged.
    /// </summary>
    private static void MigrateToUfcCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = args.Result as object[];
        if (resultArray != null && resultArray.Length == 3)
        {
          // ... Restore arguments.
          CmContainer cmContainer = (CmContainer)resultArray[1];
          RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
          CallResult result = resultArray[2] as CallResult;

          if (result.Type != CallResultType.Ok)
          {
            UserInteraction.ShowMessageToUser(true, result, MessageBoxButton.OK, @"An error occurred while trying to migrate CmDongle '" + cmContainer.SerialNumber + @"'.");
          }

          // ... Call client's completed method.
          runWorkerCompletedEventHandler(sender, args);
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"MigrateToUfcCompleted");
      }
    }

    /// <summary>
    /// Moves a container from a non-UFC firm code to a UFC firm code in dependent steps. It reads
    /// the remote context for each firm code, asks the gateway for a migration ticket number with
    /// both contexts, fetches that ticket, and activates it on the container. Each step runs only
    /// if the previous one was Ok, each failure is logged with its step, and the last CallResult
    /// reached is returned.
    /// </summary>
    private static void MigrateToUfcDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] argumentArray = args.Argument as object[];
        if (argumentArray != null && argumentArray.Length == 2)
        {
          // ... Get some arguments from the array.
          // Note: This is important for clients because at the end of this function you must be able to restore them based on the result before calling the client's method for additional actions.
          object[] arguments = { argumentArray[0], argumentArray[1] };

          // Get context for non UFC firmcode.
          uint nonUfcFirmCode = Constants.FirmCode == 6000107u ? 102372u : 10u;
          // Get context for UFC firmcode.
          uint ufcFirmCode = Constants.FirmCode == 6000107u ? 6000107u : 6000010u;

          // Both firm codes follow from Constants.FirmCode. For one particular value the UFC code
          // equals FirmCode itself, and otherwise fixed literals are used. The non-UFC choice is
          // the same expression as the product code in MigrateWibuBoxToCmDongleDoWork.
          SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), $@"Relevant FirmCodes: Non-UFC '{nonUfcFirmCode}', UFC '{ufcFirmCode}'.", @"MigrateToUfcDoWork");

          CmContainer cmContainer = (CmContainer)arguments[1];
          CallResult result = cmContainer.GetRemoteContextBuffer(nonUfcFirmCode, out var nonUfcContextFileContent);
          if (result.Type == CallResultType.Ok)
          {
            result = cmContainer.GetRemoteContextBuffer(ufcFirmCode, out var ufcContextFileContent);
            if (result.Type == CallResultType.Ok)
            {
              JsonCall jsonCall = new JsonCall();

              // Migrate to ufc firmcode.
              result = jsonCall.MigrateToUfc(nonUfcContextFileContent, ufcContextFileContent, out var jsonMigrateToUfcResult);
              // jsonMigrateToUfcResult.Result is read without a null check, so an Ok call without
              // a Result throws and ends in the outer catch with Result unset.
              if (result.Type == CallResultType.Ok)
              {
                // Get migration ticket.
                result = jsonCall.GetTicketInformation(jsonMigrateToUfcResult.Result.TicketNo, out var jsonGetTicketInformation);
                if (result.Type == CallResultType.Ok)
                {
                  // Activate migration ticket for old context buffer.
                  CmTicket ticket = new CmTicket(jsonGetTicketInformation);
                  // Activates directly on the container with the LicenseTransfer flag set to true,
                  // whereas ActivateLicensesDoWork passes false.
                  result = LicenseTransfer.ActivateLicenses(cmContainer, new List<CmTicket> { ticket }, true);
                  if (result.Type != CallResultType.Ok)
                  {
                    SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess),
                      CallResult.GenerateMessageString(result,
                        @"An error occurred while trying to activate '" + ticket.Identification + @"' on '" + cmContainer.SerialNumber + @"'.",
                        false), @"MigrateToUfcDoWork");
                  }
                }
                else
                {
                  SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess),
                    CallResult.GenerateMessageString(result,
                      @"An error occurred while trying to get a ticket for the migration.",
                      false), @"MigrateToUfcDoWork");
                }
              }
              else
              {
                SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess),
                  CallResult.GenerateMessageString(result,
                    @"An error occurred while trying to get a ticket id for the migration.",
                    false), @"MigrateToUfcDoWork");
              }
            }
            else
            {
              SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess),
                CallResult.GenerateMessageString(result,
                  $@"An error occurred while trying to get a context for firmcode '{ufcFirmCode}'.",
                  false), @"MigrateToUfcDoWork");
            }
          }
          else
          {
            SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess),
              CallResult.GenerateMessageString(result,
                $@"An error occurred while trying to get a context for firmcode '{nonUfcFirmCode}'.",
                false), @"MigrateToUfcDoWork");
          }

          // ... Prepare return value.
          args.Result = new[] { arguments[0], arguments[1], result };
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"MigrateToUfcDoWork");
      }
    }

    /// <summary>
    /// Summarizes ticket lookup failures after UpdateTicketsForLicenseEntriesDoWork and passes the
    /// list of license entries to the client as Result.
    /// </summary>
    private static void UpdateTicketsForLicenseEntriesCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = (object[])args.Result;
        // ... Restore arguments.
        RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
        List<CmLicenseEntry> licenseEntries = (List<CmLicenseEntry>)resultArray[1];

        // Entries whose product code is in Constants.HiddenProductCodes never trigger the message,
        // even when their lookup failed.
        List<uint> hiddenProductCodes = Constants.HiddenProductCodes;
        CallResult resultThatMightBeShown = new CallResult();
        bool mustShowResult = false;
        string affectedTicketIDs = string.Empty;
        foreach (CmLicenseEntry licenseEntry in licenseEntries)
        {
          if (!hiddenProductCodes.Contains(licenseEntry.ProductCode))
          {
            // A missing TicketDeterminationInfo counts as a failure, just like one that is not Ok.
            if (licenseEntry.TicketDeterminationInfo == null || licenseEntry.TicketDeterminationInfo.Type != CallResultType.Ok)
            {
              mustShowResult = true;
              resultThatMightBeShown = licenseEntry.TicketDeterminationInfo;
              // IDs are appended with a trailing comma, so failures for tickets A and B produce
              // 'A,B,'. Only the CallResult of the last failing entry is kept for the dialog.
              affectedTicketIDs += licenseEntry.TicketId + @",";
            }
          }
        }

        if (mustShowResult)
        {
          UserInteraction.ShowMessageToUser(true, resultThatMightBeShown, MessageBoxButton.OK, @"Errors occurred while trying to get license information from the torneTec Gateway for the following tickets: " + affectedTicketIDs);
        }

        RunWorkerCompletedEventArgs runWorkerCompletedEventArgs = new RunWorkerCompletedEventArgs(licenseEntries, null, false);

        // ... Call client's completed method.
        runWorkerCompletedEventHandler(sender, runWorkerCompletedEventArgs);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"UpdateTicketsForLicenseEntriesCompleted");
      }
    }

    /// <summary>
    /// Runs the synchronous UpdateTicketsForLicenseEntries overload on the list in slot 1. The
    /// result array then hands on that same list reference for the Completed handler to inspect.
    /// </summary>
    private static void UpdateTicketsForLicenseEntriesDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] arguments = (object[])args.Argument;
        UpdateTicketsForLicenseEntries((List<CmLicenseEntry>)arguments[1]);

        // ... Prepare return value.
        args.Result = new[] { arguments[0], arguments[1] };
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"UpdateTicketsForLicenseEntriesDoWork");
      }
    }

    /// <summary>
    /// The client receives an empty RunWorkerCompletedEventArgs with a null Result, so it must keep
    /// its own reference to the tickets it asked to refresh.
    /// </summary>
    private static void RefreshTicketsCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = (object[])args.Result;
        // ... Restore arguments.
        RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];

        RunWorkerCompletedEventArgs runWorkerCompletedEventArgs = new RunWorkerCompletedEventArgs(null, null, false);

        // ... Call client's completed method.
        runWorkerCompletedEventHandler(sender, runWorkerCompletedEventArgs);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"RefreshTicketsCompleted");
      }
    }

    /// <summary>
    /// Refreshes each ticket in slot 1 in turn. An exception in one ticket stops the rest and
    /// leaves Result unset, so RefreshTicketsCompleted throws on indexing and the client's handler
    /// is not reached.
    /// </summary>
    private static void RefreshTicketsDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] arguments = (object[])args.Argument;
        List<CmTicket> tickets = (List<CmTicket>)arguments[1];
        foreach (CmTicket ticket in tickets)
        {
          ticket.Refresh();
        }

        // ... Prepare return value.
        args.Result = new[] { arguments[0], arguments[1] };
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"RefreshTicketsDoWork");
      }
    }

    /// <summary>
    /// Expects the five-slot array built by SendReceiptDoWork: handler, container, tickets,
    /// CallResult and finish command.
    /// </summary>
    private static void SendReceiptCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = (object[])args.Result;
        // ... Restore arguments.
        RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
        CmContainer container = (CmContainer)resultArray[1];
        CallResult result = (CallResult)resultArray[3];
        if (result.Type != CallResultType.Ok)
        {
          UserInteraction.ShowMessageToUser(true, result, MessageBoxButton.OK, @"An error occurred while trying to send a receipt for CmContainer '" + container.SerialNumber + @"'.");
        }

        // ... Call client's completed method.
        runWorkerCompletedEventHandler(sender, args);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"SendReceiptCompleted");
      }
    }

    /// <summary>
    /// Synchronous core shared by SendReceiptDoWork and SendReceiptsDoWork. It reads the
    /// container's remote context buffer and confirms the tickets' activation license ids against
    /// it through ConfirmLicenseUpdate.
    /// </summary>
    private static CallResult SendReceipt(CmContainer container, List<CmTicket> tickets)
    {
      // Starts as Error, so an exception thrown before the first call still returns a failure.
      CallResult result = new CallResult(CallResultType.Error);

      try
      {
        result = container.GetRemoteContextBuffer(out var contextFileContent);
        if (result.Type == CallResultType.Ok)
        {
          // Same confirmation call as PerformConfirmationDoWork, but the tickets come from the
          // caller instead of being looked up from the context, and no ticket is refreshed
          // afterwards.
          string activationIds = tickets.GetTicketLicenseIdsForActivation().GetSemicolonSeparatedValues();
          result = new JsonCall().ConfirmLicenseUpdate(contextFileContent, activationIds, out _);
          if (result.Type != CallResultType.Ok)
          {
            SessionManagerLogging.WriteErrorLogEntry(@"An error occurred while trying to send a receipt for the container '" + container.SerialNumber + @"'.");
          }
        }
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"SendReceipt");
      }

      return result;
    }

    /// <summary>
    /// Sends one receipt through SendReceipt and places the CallResult in slot 3, between the
    /// tickets and the finish command, where SendReceiptCompleted reads it.
    /// </summary>
    private static void SendReceiptDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] arguments = (object[])args.Argument;
        CmContainer container = (CmContainer)arguments[1];
        List<CmTicket> tickets = (List<CmTicket>)arguments[2];
        ICommand executeCommand = (ICommand)arguments[3];

        CallResult result = SendReceipt(container, tickets);

        // ... Prepare return value.
        args.Result = new[] { arguments[0], container, tickets, result, executeCommand };
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"SendReceiptDoWork");
      }
    }

    /// <summary>
    /// Forwards the three-slot array unchanged and shows nothing. The client reads the list of
    /// (serial, CallResult) pairs from slot 1.
    /// </summary>
    private static void SendReceiptsCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = (object[])args.Result;
        // ... Restore arguments.
        RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];

        // ... Call client's completed method.
        runWorkerCompletedEventHandler(sender, args);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(BackgroundOperations), true, ex, @"SendReceiptsCompleted");
      }
    }

    /// <summary>
    /// Sends one receipt for each (container, tickets) tuple, carrying on past failures, and
    /// collects (container serial, CallResult) pairs in input order for the client.
    /// </summary>
    private static void SendReceiptsDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] arguments = (object[])args.Argument;
        List<Tuple<CmContainer, List<CmTicket>>> argumentTuples = (List<Tuple<CmContainer, List<CmTicket>>>)arguments[1];
        List<Tuple<string, CallResult>> resultTuples = new List<Tuple<string, CallResult>>();

        // Call service.
        foreach (Tuple<CmContainer, List<CmTicket>> argumentTuple in argumentTuples)
        {
          // The SendReceipt helper catches exceptions inside its own body and returns a CallResult
          // instead, so a failing container does not end the loop.
          CallResult result = SendReceipt(argumentTuple.Item1, argumentTuple.Item2);
          resultTuples.Add(new Tuple<string, CallResult>(argumentTuple.Item1.SerialNumber, result));

          if (result.Type != CallResultType.Ok)
          {
            SessionManagerLogging.WriteErrorLogEntry(typeof(BackgroundOperations), @"An error occurred while trying to send a receipt for CmContainer '" + argumentTuple.Item1.SerialNumber + @"'. The following message was received: '" + result.Message + @"'.", @"SendReceiptsDoWork");
          }
        }

        // ... Prepare return value.
        args.Result = new object[] { arguments[0], resultTuples, arguments[2] };
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"SendReceiptsDoWork");
      }
    }

    /// <summary>
    /// Uses the path in slot 1 to name the file in the error message, then forwards the six-slot
    /// array: handler, path, CallResult, firm code, usage and serial.
    /// </summary>
    private static void GetContextInformationCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = (object[])args.Result;
        // ... Restore arguments.
        RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];
        string contextFilePath = (string)resultArray[1];
        CallResult operationResult = (CallResult)resultArray[2];
        if (operationResult.Type != CallResultType.Ok)
        {
          UserInteraction.ShowMessageToUser(true, operationResult, MessageBoxButton.OK, @"An error occurred while trying to analyze context file '" + contextFilePath + @"'.");
        }

        // ... Call client's completed method.
        runWorkerCompletedEventHandler(sender, args);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetContextInformationCompleted");
      }
    }

    /// <summary>
    /// Reads a context file from disk and extracts firm code, container usage and serial from its
    /// text.
    /// </summary>
    private static void GetContextInformationDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] arguments = (object[])args.Argument;
        string contextFilePath = (string)arguments[1];
        uint firmCode = 0;
        uint cmContainerUsage = 0;
        string cmContainerSerial = string.Empty;
        string contextFileContent = null;
        // Starts as Error, with zero codes and an empty serial. The client gets exactly these
        // values when the file cannot be read or is empty, because the analysis is then skipped.
        CallResult result = new CallResult(CallResultType.Error);

        // Call service.
        try
        {
          // The inner try keeps a read failure, such as a missing file or denied access, from
          // skipping the return value. An exception reaching the outer catch would leave Result
          // unset.
          contextFileContent = System.IO.File.ReadAllText(contextFilePath);
        }
        catch (Exception ex)
        {
          SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetContextInformationDoWork");
        }

        if (!string.IsNullOrEmpty(contextFileContent))
        {
          result = CmContainer.GetContextInformation(contextFileContent, out firmCode, out cmContainerUsage, out cmContainerSerial);
          if (result.Type != CallResultType.Ok)
          {
            SessionManagerLogging.WriteErrorLogEntry(@"An error occurred while trying to analyze context file '" + contextFilePath + @"'.");
          }
        }

        // ... Prepare return value.
        args.Result = new object[] { arguments[0], arguments[1], result, firmCode, cmContainerUsage, cmContainerSerial };
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetContextInformationDoWork");
      }
    }

    /// <summary>
    /// Forwards the seven-slot array unchanged. The client reads the CallResult from slot 3 and the
    /// two file contents from slots 4 and 5.
    /// </summary>
    private static void GenerateLegacyInstallationFilesCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] resultArray = (object[])args.Result;
        // ... Restore arguments.
        RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = (RunWorkerCompletedEventHandler)resultArray[0];

        // ... Call client's completed method.
        runWorkerCompletedEventHandler(sender, args);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GenerateLegacyInstallationFilesCompleted");
      }
    }

    /// <summary>
    /// Requests the keys and license file contents for the given product codes and target release
    /// from the gateway and returns them as objects, which stay null when missing.
    /// </summary>
    private static void GenerateLegacyInstallationFilesDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] arguments = (object[])args.Argument;
        List<uint> productCodes = (List<uint>)arguments[1];
        string targetRelease = (string)arguments[2];
        object keysFileContent = null;
        object licensesFileContent = null;
        CallResult result = CallResult.Ok;

        // Call service.
        try
        {
          result = new JsonCall().GetLegacyInstallationFiles(productCodes, targetRelease, out var getLegacyInstallationFilesResult);
          if (result.Type != CallResultType.Ok || getLegacyInstallationFilesResult == null || getLegacyInstallationFilesResult.Result == null)
          {
            SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), @"An error occurred while trying to get legacy installation files.", @"GenerateLegacyInstallationFilesDoWork");
          }
          else
          {
            // Both contents come from the decoded properties. A null in either is logged but does
            // not change result, so the client must check the contents as well as the CallResult.
            keysFileContent = getLegacyInstallationFilesResult.Result.KeysDecoded;
            licensesFileContent = getLegacyInstallationFilesResult.Result.LicenseDecoded;
            if (keysFileContent == null)
            {
              SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), @"The received content for keys.dsp is null or an empty string.", @"GenerateLegacyInstallationFilesDoWork");
            }
            if (licensesFileContent == null)
            {
              SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), @"The received content for license.dsp is null or an empty string.", @"GenerateLegacyInstallationFilesDoWork");
            }
          }
        }
        catch (Exception ex)
        {
          SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GenerateLegacyInstallationFilesDoWork");
        }

        // ... Prepare return value.
        args.Result = new[] { arguments[0], arguments[1], arguments[2], result, keysFileContent, licensesFileContent, arguments[3] };
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GenerateLegacyInstallationFilesDoWork");
      }
    }

    #endregion

    #endregion

    #region Internal methods

    /// <summary>
    /// Synchronous check that only looks at whether the status call itself returned Ok. Unlike the
    /// asynchronous overload, it ignores the individual service flags.
    /// </summary>
    internal static bool VerifyConnectionToTornetecServer(bool showDialogOnSuccess, bool showDialogOnFailure)
    {
      try
      {
        CallResult operationResult = new JsonCall().GetServiceStatus(out var _);
        if (operationResult.Type != CallResultType.Ok)
        {
          if (showDialogOnFailure)
            UserInteraction.ShowMessageToUser(true, operationResult, MessageBoxButton.OK, "It is currently not possible to connect to the torneTec License Central. License activation is not possible.");
          // Returns false only when the status call fails. A working call is treated as success
          // whatever service flags it carries.
          return false;
        }
        if (showDialogOnSuccess)
          UserInteraction.ShowMessageBox(@"Succeeded to connect to the torneTec server. License administration is possible.", @"Success", MessageBoxButton.OK, MessageBoxImage.Information);

      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"VerifyConnectionToTornetecServer");
      }

      return true;
    }

    /// <summary>
    /// Hands the check to the launcher. The outcome arrives later as a boolean Result in the
    /// client's handler, not as a return value.
    /// </summary>
    internal static void VerifyConnectionToTornetecServer(bool interactWithUserOnSuccess, bool interactWithUserOnFailure, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"VerifyConnectionToTornetecServer");

      try
      {
        // Slot order must match what VerifyConnectionToTornetecServerCompleted casts: handler,
        // success flag, failure flag.
        object[] arguments = { runWorkerCompletedEventHandler, interactWithUserOnSuccess, interactWithUserOnFailure };
        // No progress handler is passed. Only the license-list deactivation and update and the
        // single-context deactivation supply one here.
        BackgroundOperationLauncher.Instance.StartOperation(@"Connecting to the torneTec License Central...", true, true, VerifyConnectionToTornetecServerDoWork, null, VerifyConnectionToTornetecServerCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"VerifyConnectionToTornetecServer");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"VerifyConnectionToTornetecServer");
    }

    /// <summary>
    /// Container overload: all tickets are activated directly on the given CmContainer. The status
    /// text reads the ticket count and the container serial, so a null argument throws here, is
    /// only logged, and no operation starts.
    /// </summary>
    internal static void ActivateLicenses(CmContainer container, List<CmTicket> tickets, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"ActivateLicenses");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, container, tickets };
        BackgroundOperationLauncher.Instance.StartOperation(@"Activating " + tickets.Count + @" license(s) on CmContainer '" + container.SerialNumber + @"'. Please wait...", true, true, ActivateLicensesDoWork, null, ActivateLicensesCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"ActivateLicenses");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"ActivateLicenses");
    }

    /// <summary>
    /// Context overload: produces a response file for a context's content instead of writing to a
    /// container. It shares its DoWork/Completed pair with UpdateLicenses(string, ...), and the
    /// null fourth slot sits where that overload puts its finish command.
    /// </summary>
    internal static void ActivateLicenses(string contextFileContent, List<CmTicket> tickets, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"ActivateLicenses");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, contextFileContent, tickets, null };
        BackgroundOperationLauncher.Instance.StartOperation(@"Generating WibuCmRaU file to activate " + tickets.Count + @" licenses. Please wait...", true, true, ActivateOrUpdateLicensesForContextDoWork, null, ActivateOrUpdateLicensesForContextCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"ActivateLicenses");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"ActivateLicenses");
    }

    /// <summary>
    /// Starts the three-step lookup and activation in ActivateProductCodeTornetecDoWork for one
    /// context. The client gets the response content in slot 3 of the forwarded array.
    /// </summary>
    internal static void ActivateProductCodeTornetec(string contextFileContent, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"ActivateProductCodeTornetec");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, contextFileContent };
        BackgroundOperationLauncher.Instance.StartOperation(@"Generating WibuCmRaU file. Please wait...", true, true, ActivateProductCodeTornetecDoWork, null, ActivateProductCodeTornetecCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"ActivateProductCodeTornetec");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"ActivateProductCodeTornetec");
    }

    /// <summary>
    /// Starts regenerating a ticket's update context, which the client receives in slot 2 of the
    /// forwarded array.
    /// </summary>
    internal static void GetUpdateFileAgain(CmTicket ticket, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"GetUpdateFileAgain");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, ticket };
        BackgroundOperationLauncher.Instance.StartOperation(@"Generating WibuCmRaU file. Please wait...", true, true, GetUpdateFileAgainDoWork, null, GetUpdateFileAgainCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetUpdateFileAgain");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"GetUpdateFileAgain");
    }

    /// <summary>
    /// Starts deactivation of license entries, grouped and run one container at a time, with
    /// progress reporting through DeactivateLicensesProgressChanged.
    /// </summary>
    internal static void DeactivateLicenses(List<CmLicenseEntry> licenses, ICommand executeCommandWhenFinished, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"DeactivateLicenses");

      try
      {
        // executeCommandWhenFinished only travels through the arrays back to the client. Nothing
        // in these handlers executes it.
        object[] arguments = { runWorkerCompletedEventHandler, licenses, executeCommandWhenFinished };
        BackgroundOperationLauncher.Instance.StartOperation(@"Deactivating " + licenses.Count + @" license(s). Please wait...", true, true, DeactivateLicensesDoWork, DeactivateLicensesProgressChanged, DeactivateLicensesCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"DeactivateLicenses");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"DeactivateLicenses");
    }

    /// <summary>
    /// Deactivation for a single context's content. The client gets CallResult, response content
    /// and finish command as a three-slot Result.
    /// </summary>
    internal static void DeactivateLicenses(string contextFileContent, List<CmTicket> tickets, ICommand executeCommandWhenFinished, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"DeactivateLicenses");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, contextFileContent, tickets, executeCommandWhenFinished };
        BackgroundOperationLauncher.Instance.StartOperation(@"Deactivating " + tickets.Count + @" license(s). Please wait...", true, true, DeactivateLicensesForContextDoWork, DeactivateLicensesForContextProgressChanged, DeactivateLicensesForContextCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"DeactivateLicenses");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"DeactivateLicenses");
    }

    /// <summary>
    /// Deactivation for several contexts. The status text uses the total of all tuples' ticket
    /// lists; for example, tuples with 2 and 3 tickets show 'Deactivating 5 license(s)'.
    /// </summary>
    internal static void DeactivateLicenses(List<Tuple<string, string, List<CmTicket>>> contextsWithTickets, ICommand executeCommandWhenFinished, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"DeactivateLicenses");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, contextsWithTickets, executeCommandWhenFinished };
        int numberOfTickets = 0;
        foreach (Tuple<string, string, List<CmTicket>> tickets in contextsWithTickets)
        {
          numberOfTickets += tickets.Item3.Count;
        }

        BackgroundOperationLauncher.Instance.StartOperation(@"Deactivating " + numberOfTickets + @" license(s). Please wait...", true, true, DeactivateLicensesForContextsDoWork, null, DeactivateLicensesForContextsCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"DeactivateLicenses");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"DeactivateLicenses");
    }

    /// <summary>
    /// Update counterpart for several contexts, counting tickets in the same way. Each tuple is
    /// (container serial, context buffer, tickets).
    /// </summary>
    internal static void UpdateLicenses(List<Tuple<string, string, List<CmTicket>>> contextsWithTickets, ICommand executeCommandWhenFinished, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"UpdateLicenses");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, contextsWithTickets, executeCommandWhenFinished };
        int numberOfTickets = 0;
        foreach (Tuple<string, string, List<CmTicket>> tickets in contextsWithTickets)
        {
          numberOfTickets += tickets.Item3.Count;
        }

        BackgroundOperationLauncher.Instance.StartOperation(@"Updating " + numberOfTickets + @" license(s). Please wait...", true, true, UpdateLicensesForContextsDoWork, null, UpdateLicensesForContextsCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"UpdateLicenses");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"UpdateLicenses");
    }

    /// <summary>
    /// Starts the update of license entries, grouped and run one container at a time, handled by
    /// UpdateLicensesDoWork with progress reporting.
    /// </summary>
    internal static void UpdateLicenses(List<CmLicenseEntry> licenses, ICommand executeCommandWhenFinished, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"UpdateLicenses");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, licenses, executeCommandWhenFinished };
        BackgroundOperationLauncher.Instance.StartOperation(@"Updating " + licenses.Count + @" license(s). Please wait...", true, true, UpdateLicensesDoWork, UpdateLicensesProgressChanged, UpdateLicensesCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"UpdateLicenses");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"UpdateLicenses");
    }

    /// <summary>
    /// The context update shares ActivateOrUpdateLicensesForContextDoWork with the context
    /// activation overload; here slot 3 carries the finish command.
    /// </summary>
    internal static void UpdateLicenses(string contextFileContent, List<CmTicket> tickets, ICommand executeCommandWhenFinished, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"UpdateLicenses");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, contextFileContent, tickets, executeCommandWhenFinished };
        BackgroundOperationLauncher.Instance.StartOperation(@"Generating WibuCmRaU file to update " + tickets.Count + @" licenses. Please wait...", true, true, ActivateOrUpdateLicensesForContextDoWork, null, ActivateOrUpdateLicensesForContextCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"UpdateLicenses");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"UpdateLicenses");
    }

    /// <summary>
    /// Starts analysis of a context's content. The client receives the six-slot Result built by
    /// GetTicketsForContextCompleted.
    /// </summary>
    internal static void GetTicketsForContext(string contextFileContent, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"GetTicketsForContext");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, contextFileContent };
        BackgroundOperationLauncher.Instance.StartOperation(@"Getting information for *.WibuCmRaC file. Please wait...", true, true, GetTicketsForContextDoWork, null, GetTicketsForContextCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetTicketsForContext");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"GetTicketsForContext");
    }

    /// <summary>
    /// Starts ticket lookups for several containers. The client receives the tuple list in slot 1,
    /// and the tickets are also set on each view model.
    /// </summary>
    internal static void GetTicketsForContainers(List<ContainerViewModel> containers, ICommand executeCommandWhenFinished, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"GetTicketsForContainers");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, containers, executeCommandWhenFinished };
        BackgroundOperationLauncher.Instance.StartOperation(@"Getting ticket information for CmContainer(s). Please wait...", true, true, GetTicketsForContainersDoWork, null, GetTicketsForContainersCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetTicketsForContainers");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"GetTicketsForContainers");
    }

    /// <summary>
    /// Single-container ticket lookup, with any error shown to the user by
    /// GetTicketsForContainerCompleted.
    /// </summary>
    internal static void GetTicketsForContainer(ContainerViewModel container, ICommand executeCommandWhenFinished, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"GetTicketsForContainer");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, container, executeCommandWhenFinished };
        BackgroundOperationLauncher.Instance.StartOperation(@"Getting information for CmContainer. Please wait...", true, true, GetTicketsForContainerDoWork, null, GetTicketsForContainerCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetTicketsForContainer");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"GetTicketsForContainer");
    }

    /// <summary>
    /// Confirmation that starts from the content string of a context.
    /// </summary>
    internal static void PerformConfirmation(string contextFileContent, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"PerformConfirmation");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, contextFileContent };
        BackgroundOperationLauncher.Instance.StartOperation(@"Performing license confirmation. Please wait...", true, true, PerformConfirmationDoWork, null, PerformConfirmationCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"PerformConfirmation");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"PerformConfirmation");
    }

    /// <summary>
    /// Confirmation that starts from a container. PerformConfirmationDoWork fetches the container's
    /// remote context buffer, so both overloads share one DoWork/Completed pair.
    /// </summary>
    internal static void PerformConfirmation(CmContainer container, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"PerformConfirmation");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, container };
        BackgroundOperationLauncher.Instance.StartOperation(@"Performing license confirmation. Please wait...", true, true, PerformConfirmationDoWork, null, PerformConfirmationCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"PerformConfirmation");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"PerformConfirmation");
    }

    /// <summary>
    /// Requires a non-null box: its serial is read before the try, so a null box throws to the
    /// caller instead of being logged.
    /// </summary>
    internal static void DeactivateWibuBox(WibuBox wibuBox, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start deactivating WibuBox '" + wibuBox.SerialNumber + @"'. (Further actions will be performed in a separate thread.)", @"DeactivateWibuBox");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, wibuBox };
        BackgroundOperationLauncher.Instance.StartOperation(@"Deactivating WibuBox '" + wibuBox.SerialNumber + @"'. Please wait...", true, true, DeactivateWibuBoxDoWork, null, DeactivateWibuBoxCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"DeactivateWibuBox");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"DeactivateWibuBox");
    }

    /// <summary>
    /// The start log entry sits inside the try, so a null container is logged rather than thrown.
    /// The client receives handler, container and CallResult in the forwarded array.
    /// </summary>
    internal static void MigrateToUfc(CmContainer cmContainer, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      try
      {
        SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start migrating CmContainer '" + cmContainer.SerialNumber + @"'. (Further actions will be performed in a separate thread.)", @"MigrateToUfc");

        object[] arguments = { runWorkerCompletedEventHandler, cmContainer };
        BackgroundOperationLauncher.Instance.StartOperation(@"Migrating CmDongle '" + cmContainer.SerialNumber + @"'. Please wait...", true, true, MigrateToUfcDoWork, null, MigrateToUfcCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"MigrateToUfc");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"MigrateToUfc");
    }

    /// <summary>
    /// The WibuBox may be null, hence the placeholder serial, but cmContainer is read before the
    /// try and must not be null.
    /// </summary>
    internal static void MigrateWibuBoxToCmDongle(WibuBox wibuBox, CmContainer cmContainer, CmTicket migrationTicket, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      string wibuBoxSerial = wibuBox != null ? wibuBox.SerialNumber : "n/a";
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start migrating WibuBox '" + wibuBoxSerial + @"' to CmDongle '" + cmContainer.SerialNumber + @"'.. (Further actions will be performed in a separate thread.)", @"MigrateWibuBoxToCmDongle");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, wibuBox, cmContainer, migrationTicket };
        BackgroundOperationLauncher.Instance.StartOperation(@"Migrating WibuBox '" + wibuBoxSerial + @"' to CmDongle '" + cmContainer.SerialNumber + @"'. Please wait...", true, true, MigrateWibuBoxToCmDongleDoWork, null, MigrateWibuBoxToCmDongleCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"MigrateWibuBoxToCmDongle");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"MigrateWibuBoxToCmDongle");
    }

    /// <summary>
    /// Collects the license entries of all containers synchronously before starting, then resolves
    /// each entry's ticket in the background.
    /// </summary>
    internal static void UpdateTicketsForLicenseEntries(List<CmContainer> containers, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"UpdateTicketsForLicenseEntries");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, CmContainer.GetLicenseEntries(containers) };
        BackgroundOperationLauncher.Instance.StartOperation(@"Retrieving ticket information from the torneTec License Central...", true, true, UpdateTicketsForLicenseEntriesDoWork, null, UpdateTicketsForLicenseEntriesCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"UpdateTicketsForLicenseEntries");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"UpdateTicketsForLicenseEntries");
    }


    /// <summary>
    /// Synchronous ticket collection for each entry, also used by
    /// UpdateTicketsForLicenseEntriesDoWork. A null list does nothing, and each failed or null
    /// CallResult is logged with the entry's ticket id while the loop carries on.
    /// </summary>
    internal static void UpdateTicketsForLicenseEntries(List<CmLicenseEntry> licenseEntries)
    {
      if (licenseEntries != null)
      {
        foreach (CmLicenseEntry licenseEntry in licenseEntries)
        {
          CallResult result = licenseEntry.CollectTicket();
          if (result == null || result.Type != CallResultType.Ok)
          {
            // A null result logs an empty message instead of stopping the loop.
            string resultMessage = result != null ? result.Message : string.Empty;
            SessionManagerLogging.WriteErrorLogEntry(typeof(GatewayAccess), @"An error occurred while trying to get ticket information for the ticket id '" + licenseEntry.TicketId + @"'. The following message was received by a Gateway call: '" + resultMessage + @"'.", @"UpdateTicketsForLicenseEntries");
          }
        }
      }
    }

    /// <summary>
    /// Refreshes tickets in the background. The client gets a null Result and must work from its
    /// own ticket list afterwards.
    /// </summary>
    internal static void RefreshTickets(List<CmTicket> tickets, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"RefreshTickets");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, tickets };
        BackgroundOperationLauncher.Instance.StartOperation(@"Retrieving ticket information from the torneTec License Central...", true, true, RefreshTicketsDoWork, null, RefreshTicketsCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"RefreshTickets");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"RefreshTickets");
    }

    /// <summary>
    /// Starts a receipt for one container's tickets through the SendReceipt helper.
    /// </summary>
    internal static void SendReceipt(CmContainer container, List<CmTicket> tickets, ICommand executeCommandWhenFinished, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"SendReceipt");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, container, tickets, executeCommandWhenFinished };
        BackgroundOperationLauncher.Instance.StartOperation(@"Sending receipt for CmContainer '" + container.SerialNumber + @"'. Please wait...", true, true, SendReceiptDoWork, null, SendReceiptCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"SendReceipt");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"SendReceipt");
    }

    /// <summary>
    /// Starts receipts for several containers. The status text counts containers, not tickets.
    /// </summary>
    internal static void SendReceipts(List<Tuple<CmContainer, List<CmTicket>>> receiptInfos, ICommand executeCommandWhenFinished, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"SendReceipts");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, receiptInfos, executeCommandWhenFinished };
        BackgroundOperationLauncher.Instance.StartOperation(@"Sending receipt(s) for " + receiptInfos.Count + @" CmContainer(s). Please wait...", true, true, SendReceiptsDoWork, null, SendReceiptsCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"SendReceipts");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"SendReceipts");
    }

    /// <summary>
    /// Takes a file path, not content; GetContextInformationDoWork reads the file itself.
    /// </summary>
    internal static void GetContextInformation(string contextFilePath, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"GetContextInformation");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, contextFilePath };
        BackgroundOperationLauncher.Instance.StartOperation(@"Retrieving information for the specified context file...", true, true, GetContextInformationDoWork, null, GetContextInformationCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GetContextInformation");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"GetContextInformation");
    }

    /// <summary>
    /// Starts retrieval of the legacy installation file contents, which the client reads from slots
    /// 4 and 5 of the forwarded array.
    /// </summary>
    internal static void GenerateLegacyInstallationFiles(List<uint> productCodes, string targetRelease, ICommand executeCommandWhenFinished, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
    {
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"Start. (Further actions will be performed in a separate thread.)", @"GenerateLegacyInstallationFiles");

      try
      {
        object[] arguments = { runWorkerCompletedEventHandler, productCodes, targetRelease, executeCommandWhenFinished };
        BackgroundOperationLauncher.Instance.StartOperation(@"Generating legacy installation files...", true, true, GenerateLegacyInstallationFilesDoWork, null, GenerateLegacyInstallationFilesCompleted, arguments);
      }
      catch (Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(typeof(GatewayAccess), true, ex, @"GenerateLegacyInstallationFiles");
      }
      SessionManagerLogging.WriteInfoLogEntry(typeof(GatewayAccess), @"End.", @"GenerateLegacyInstallationFiles");
    }

    #endregion
  }
}
