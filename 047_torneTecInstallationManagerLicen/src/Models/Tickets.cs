/*
 * Wraps gateway ticket lookups in background operations that share one completion path. Each
 * public method supplies a call that returns a two-slot array holding the CallResult and the
 * converted payload. Start runs that call in the background, shows a message on failure if asked
 * to, and then invokes the client's handler with new event args whose Result is only the payload.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using torneTec.InstallationManager.Licensing.Misc;
using torneTec.SessionManager;
using torneTec.SessionManager.Licensing;
using torneTec.SessionManager.Licensing.Gateway;

namespace torneTec.InstallationManager.Licensing.Models
{
    /// <summary>
    /// Fetches tickets from the gateway on a background operation. The client's handler receives
    /// the CmTicket (GetTicket) or the List&lt;CmTicket&gt; (null when the gateway call failed).
    /// </summary>
    internal static class Tickets
    {
        internal static void GetTicket(string ticketId, bool interactWithUserOnFailure, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
        {
            Start("Getting ticket " + ticketId + "...", interactWithUserOnFailure, runWorkerCompletedEventHandler, () =>
            {
                CallResult result = new JsonCall().GetTicketInformation(ticketId, out JsonGetTicketInformation information);
                // The payload is null unless the call returned Ok, so the information is converted
                // only on success.
                return new object[] { result, result.Type == CallResultType.Ok ? new CmTicket(information) : null };
            });
        }

        internal static void GetTickets(List<string> ticketIds, bool interactWithUserOnFailure, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
        {
            Start("Getting tickets...", interactWithUserOnFailure, runWorkerCompletedEventHandler, () =>
            {
                CallResult result = new JsonCall().GetTicketInformation(ticketIds.ToArray(), out JsonGetTicketsInformation information);
                // Each gateway entry of the result becomes its own CmTicket, in the order
                // returned.
                return new object[] { result, result.Type == CallResultType.Ok ? information.Result.Select(ticket => new CmTicket(ticket)).ToList() : null };
            });
        }

        internal static void GetTicketsForTicketGroup(string ticketGroupId, bool interactWithUserOnFailure, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
        {
            Start("Getting tickets of ticket group " + ticketGroupId + "...", interactWithUserOnFailure, runWorkerCompletedEventHandler, () =>
            {
                CallResult result = new JsonCall().GetTicketGroupInformation(ticketGroupId, out JsonGetTicketsInformation information);
                return new object[] { result, result.Type == CallResultType.Ok ? information.Result.Select(ticket => new CmTicket(ticket)).ToList() : null };
            });
        }

        private static void Start(string description, bool interactWithUserOnFailure, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler, System.Func<object[]> call)
        {
            // The client's handler is not the launcher's completion callback; the lambda below
            // wraps it, so the CallResult never reaches the client.
            BackgroundOperationLauncher.Instance.StartOperation(description, false, false, (sender, args) => args.Result = call(), null, (sender, args) =>
            {
                object[] results = (object[])args.Result;
                CallResult result = (CallResult)results[0];
                if (result.Type != CallResultType.Ok && interactWithUserOnFailure)
                {
                    UserInteraction.ShowMessageToUser(true, result, MessageBoxButton.OK, "Could not get the ticket information from the torneTec License Central.");
                }

                // The new args carry results[1] with no error and no cancellation, so on failure
                // the client sees a null Result instead of a CallResult. The handler must not be
                // null, since it is invoked without a check.
                runWorkerCompletedEventHandler(sender, new RunWorkerCompletedEventArgs(results[1], null, false));
            }, null);
        }
    }
}
