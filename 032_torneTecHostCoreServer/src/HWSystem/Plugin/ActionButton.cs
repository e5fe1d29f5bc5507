namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using torneTec.HostCoreServer;
    using torneTec.HostCoreServer.DataModelActions;
    using torneTec.HostCoreServer.HWSystem;

    #region ActionButton

    /// <summary>
    /// Provides a method to add an action button to the datamodel.
    /// </summary>
    [SuppressMessage("Microsoft.Performance",
                     "CA1812:AvoidUninstantiatedInternalClasses",
                     Justification = "The code fragment belongs to a collection of patterns which help to create various modul plugins.")]
    internal class ActionButton
    {
        #region fields

        private HWSystemEnableDataModelEvents eventArguments;

        #endregion

        #region API

        /// <summary>
        /// Adds an action button to the root node.
        /// </summary>
        /// <param name="node">The root node to which the action button should be added.</param>
        /// <param name="buttonName">The action buttons name.</param>
        /// <param name="OnButtonAction">OnButtonAction delegate, called when the action button is pressed.
        /// In this case all implementation has to be implemented in the OnButtonAction delegate.</param>
        /// <returns>The root node, containing the action button.</returns>
        [SuppressMessage("Microsoft.Usage",
                        "CA1806:DoNotIgnoreMethodResults",
                        Justification = "The ActionButton enters itself into the datamodel node.")]
        public static IConsistentNode Insert(IConsistentNode node, string buttonName, EventHandler<ActionEventArgs> OnButtonAction)
        {
            // A null node adds nothing and returns null, so callers can chain without checking
            // first.
            if (node != null)
            {
                // The instance is discarded because the constructor itself puts the button into
                // the node.
                _ = new ActionButton(node, buttonName, OnButtonAction);
                return node;
            }
            return null;
        }

        /// <summary>
        /// Adds an action button to the root node.
        /// </summary>
        /// <param name="node">The root node to which the action button should be added.</param>
        /// <param name="buttonName">The action buttons name.</param>
        /// <param name="HWSystemDataModelEventType">String of the used HWSystems DataModelEvent.
        /// Can be fetched via hwSystem.DataModelEvents.DataModelEventType.ToString()</param>
        /// <param name="requiredProcessorState">This processorstate must be reached
        /// in order for the EventHandler to become active.
        /// Can be fetched via hwSystem.DataModelEvents.RequiredProcessorState</param>
        /// <returns>The root node, containing the action button.</returns>
        [SuppressMessage("Microsoft.Usage",
                        "CA1806:DoNotIgnoreMethodResults",
                        Justification = "The ActionButton enters itself into the datamodel node.")]
        public static IConsistentNode Insert(IConsistentNode node, string buttonName, string HWSystemDataModelEventType, ProcessorState requiredProcessorState)
        {
            if (node != null)
            {
                _ = new ActionButton(node, buttonName, HWSystemDataModelEventType, requiredProcessorState);
                return node;
            }
            return null;
        }
        #endregion

        #region private methods

        private ActionButton(IConsistentNode node, string buttonName, EventHandler<ActionEventArgs> OnButtonAction)
        {
            IConsistentValue cmdButton = new ConsistentValue(buttonName, "", true, false, false);
            // Subscribes with Invoke on the delegate, so a null OnButtonAction throws here before
            // the button is added to the node.
            cmdButton.ActionEvent += OnButtonAction.Invoke;
            // The button is added only if the node does not already contain it. The handler is
            // still attached to the new value, which then never reaches the node.
            if (!node.Contains(cmdButton))
            {
                node.Add(cmdButton);
            }
        }

        private ActionButton(IConsistentNode node, string buttonName, string HWSystemDataModelEventType, ProcessorState requiredProcessorState)
        {
            // Built once per button and reused for every press, so all presses of this button send
            // the same event type and processor state.
            eventArguments = new HWSystemEnableDataModelEvents(HWSystemDataModelEventType, requiredProcessorState);
            IConsistentValue cmdButton = new ConsistentValue(buttonName, "", true, false, false);
            cmdButton.ActionEvent += HandleButtonAction;
            if (!node.Contains(cmdButton))
            {
                node.Add(cmdButton);
            }
        }

        /// <summary>
        /// Runs when the button raises ActionEvent. It fires the custom action only while the value
        /// reads true, then writes false back. A later press can then fire again, and a value that
        /// is already false is ignored.
        /// </summary>
        [Action(ActionTarget.External)]
        private void HandleButtonAction(object sender, ActionEventArgs e)
        {
            IWorkingValue actionButton = sender as IWorkingValue;
            if (actionButton != null && (bool)actionButton.Value)
            {
                // The event type and required processor state go with the action, so the custom
                // action runs only once the processor reaches that state.
                actionButton.Root.FireCustomAction(eventArguments);
                actionButton.Value = false;
            }
        }
        #endregion
    }
    #endregion

}
