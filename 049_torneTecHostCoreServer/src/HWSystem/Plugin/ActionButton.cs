using System;
using System.Diagnostics.CodeAnalysis;
using torneTec.HostCoreServer.DataModelActions;
using torneTec.HostCoreServer.HWSystem;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "The code fragment belongs to a collection of patterns which help to create various modul plugins.")]
    internal class ActionButton
    {
        /// <summary>
        /// Set only by the request constructor; stays null for buttons that call a handler
        /// directly.
        /// </summary>
        HWSystemEnableDataModelEvents eventArguments;

        /// <summary>
        /// Inserts the given ActionButton into the given data model node.
        /// </summary>
        /// <param name="node">The parent node in the data model.</param>
        /// <param name="buttonName">The data model name of the new ActionButton.</param>
        /// <param name="OnButtonAction">The event handler, which is to be called when the given action button is pressed.</param>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "The ActionButton enters itself into the datamodel node.")]
        public static IConsistentNode Insert(IConsistentNode node, string buttonName, EventHandler<ActionEventArgs> OnButtonAction)
        {
            // A null node inserts nothing and returns null, so callers can chain Insert calls
            // without checking each result.
            if (node != null)
            {
                // The instance is discarded on purpose: the constructor registers the button with
                // the node, which keeps it alive through the event subscription.
                new ActionButton(node, buttonName, OnButtonAction);
                return node;
            }
            return null;
        }

        /// <summary>
        /// Inserts the given ActionButton into the given data model node.
        /// When the button is pressed, a custom action event is fired that carries a HWSystemEnable request
        /// with the given event type and the required processor state.
        /// </summary>
        /// <param name="node">The parent node in the data model.</param>
        /// <param name="buttonName">The data model name of the new ActionButton.</param>
        /// <param name="HWSystemDataModelEventType">The event type of the HWSystemEnable request fired when the button is pressed.</param>
        /// <param name="requiredProcessorState">The processor state required for the request.</param>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "The ActionButton enters itself into the datamodel node.")]
        public static IConsistentNode Insert(IConsistentNode node, string buttonName, string HWSystemDataModelEventType, ProcessorState requiredProcessorState)
        {
            // Same null rule as the handler overload; the returned node is the parent, not the new
            // button.
            if (node != null)
            {
                new ActionButton(node, buttonName, HWSystemDataModelEventType, requiredProcessorState);
                return node;
            }
            return null;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="ActionButton"/> class.
        /// </summary>
        /// <param name="node">Node, where a new action button will be added.</param>
        /// <param name="buttonName">Name of the action button.</param>
        /// <param name="OnButtonAction">A EventHandler notifying the module about the button press.</param>
        private ActionButton(IConsistentNode node, string buttonName, EventHandler<ActionEventArgs> OnButtonAction)
        {
            IConsistentValue button = new ConsistentValue(buttonName, "", true, false, false, null);
            // Binding Invoke captures the delegate now; a null handler fails here, at insertion,
            // rather than at the first press.
            button.ActionEvent += OnButtonAction.Invoke;

            // A button that the node already contains is not added again, and its handler is then
            // never reached from the tree.
            if (!node.Contains(button))
            {
                node.Add(button);
            }
        }
        /// <summary>
        /// Prevents a default instance of the <see cref="ActionButton"/> class.
        /// </summary>
        /// <param name="node">Node, where a new action button will be added.</param>
        /// <param name="buttonName">Name of the action button.</param>
        /// <param name="HWSystemDataModelEventType">The HWSystemDataModelEventType, that will be listed in custom action event.</param>
        /// <param name="requiredProcessorState">The required processor state that will be listed in custom action event.</param>
        private ActionButton(IConsistentNode node, string buttonName, string HWSystemDataModelEventType, ProcessorState requiredProcessorState)
        {
            // Built once per button and reused for every press, so all presses of this button send
            // the same event type and processor state.
            eventArguments = new HWSystemEnableDataModelEvents(HWSystemDataModelEventType, requiredProcessorState);

            // to add connect dependent requested buttons
            IConsistentValue button = new ConsistentValue(buttonName, "", true, false, false, null);
            button.ActionEvent += HandleButtonAction;

            if (!node.Contains(button))
            {
                node.Add(button);
            }
        }

        /// <summary>
        /// This method catches the ActionEvent of the ActionButton and fires a CustomActionEvent containing the HWSystemEnable request.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The action event arguments.</param>
        [ActionAttribute(ActionTarget.RootParent)]
        private void HandleButtonAction(object sender, ActionEventArgs e)
        {
            // Senders that are not working values are ignored.
            IWorkingValue button = sender as IWorkingValue;
            if (button != null)
            {
                // Acts only on a true value and then writes false back, so each press fires
                // exactly one request and the button returns to its released state; a write of
                // false never fires.
                if ((bool)button.Value == true)
                {
                    // The request is raised on the root of the tree, not on the button's own node.
                    button.Root.FireCustomAction(eventArguments);
                    button.Value = false;
                }
            }
        }
    }
}
