using System;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.DataModelActions;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    #region ActionButton

    /// <summary>
    ///   Inserts an ActionButton value into an <b>IConsistentNode</b>.
    /// </summary>
    /// <remarks>
    ///   <p><b>Note:</b> Use <see cref="torneTec.HostCoreServer.HWSystem.Plugin.ActionButton.Insert(torneTec.HostCoreServer.IConsistentNode,string,System.EventHandler&lt;torneTec.HostCoreServer.DataModelActions.ActionEventArgs&gt;)"/> to add ActionButton instances to 
    ///      your <see cref="torneTec.HostCoreServer.IConsistentNode"/> instances.</p>
    /// </remarks>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "The code fragment belongs to a collection of patterns which help to create various modul plugins.")]
    class ActionButton
    {
        /// <summary>
        /// Only set by the event-type constructor; it stays null for buttons that run a supplied
        /// handler.
        /// </summary>
        HWSystemEnableDataModelEvents eventArguments;

        /// <summary>
        ///   Inserts the HWSystemDataModelEvents value into the <see cref="IConsistentNode"/> 
        ///   node using the specified string.
        ///   An EventHandler will be passed as parameter. The EventHandler should contain the data 
        ///   model action that should be executed.
        /// </summary>
        /// <param name="node">The node to add the value to.</param>
        /// <param name="buttonName">The <b>Name</b> for the value to insert.</param>
        /// <param name="OnButtonAction">EventHandler containing the DataModelAction for the button.</param>
        /// <returns>The node itself.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "The ActionButton enters itself into the datamodel node.")]
        public static IConsistentNode Insert(IConsistentNode node, string buttonName, EventHandler<ActionEventArgs> OnButtonAction)
        {
            // A null node returns null without creating a button, so callers can chain insertions
            // and get null back instead of an exception.
            if (node != null)
            {
                // The instance is discarded on purpose; the constructor adds the value to the node
                // itself.
                new ActionButton(node, buttonName, OnButtonAction);
                return node;
            }
            else
                return null;
        }

        /// <summary>
        ///   Inserts the HWSystemDataModelEvents value into the <see cref="IConsistentNode"/> 
        ///   node using the specified string.
        ///   The event type is passed on to the data model event that the button fires.
        /// </summary>
        /// <param name="node">The node to add the value to.</param>
        /// <param name="buttonName">The <b>Name</b> for the value to insert.</param>
        /// <param name="HWSystemDataModelEventType">string naming the data model event type</param>
        /// <param name="requiredProcessorState">ProcessorState at which the button is enabled</param>
        /// <returns>The node itself.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "The ActionButton enters itself into the datamodel node.")]
        public static IConsistentNode Insert(IConsistentNode node, string buttonName, String HWSystemDataModelEventType, ProcessorState requiredProcessorState)
        {
            if (node != null)
            {
                new ActionButton(node, buttonName, HWSystemDataModelEventType, requiredProcessorState);
                return node;
            }
            else
                return null;
        }

        private ActionButton(IConsistentNode node, string buttonName, EventHandler<ActionEventArgs> OnButtonAction)
        {
            // The value starts with an empty string and no further options beyond the flags shown;
            // only the name distinguishes buttons in the node.
            IConsistentValue button = new ConsistentValue(buttonName, "", true, false, false, null);
            
            button.ActionEvent +=new EventHandler<ActionEventArgs>(OnButtonAction);
            
            // Adding is skipped when the node already contains an equal value, so inserting the
            // same button twice leaves one entry; the handler attached above is then never reached
            // through the node.
            if (!node.Contains(button))
            {
                node.Add(button);
            }
        }
        
        private ActionButton(IConsistentNode node, string buttonName, String HWSystemDataModelEventType, ProcessorState requiredProcessorState)
        {
            // Built once per instance and reused on every press, so the event type and processor
            // state are fixed when the button is inserted.
            eventArguments = new HWSystemEnableDataModelEvents(HWSystemDataModelEventType, requiredProcessorState);
            
            IConsistentValue button = new ConsistentValue(buttonName, "", true, false, false, null);
              
            button.ActionEvent += new EventHandler<ActionEventArgs>(HandleButtonAction); 
            
            if (!node.Contains(button))
            {
                node.Add(button);
            }
        }
        
        /// <summary>
        /// Runs on every action event of the button, so it acts only when the value reads true;
        /// after firing, the value is reset to false, which re-arms the button for the next press.
        /// </summary>
        [Action(ActionTarget.None)]
        private void HandleButtonAction(object sender, ActionEventArgs e)
        {
            // A sender that is not an IWorkingValue is ignored, so nothing fires and the value is
            // left as it is.
            IWorkingValue button = sender as IWorkingValue;
            if (button != null)
            {
                if ((bool)button.Value)
                { 
                    // The custom action goes to the root of the tree, so the event carries the
                    // stored type and required processor state regardless of where the button
                    // sits.
                    button.Root.FireCustomAction(eventArguments);
                    button.Value = false;
                }
            }
        }
    }
    #endregion    
}
