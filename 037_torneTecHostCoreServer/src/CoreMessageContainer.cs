using System;
using System.Collections.Generic;
using torneTec.Common.MessageResourceHandler;
using torneTec.Common.MessageHandler;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer
{
    /// <summary>
    /// A message container which contains the status of the message, the submitted message and the sub container.
    /// </summary>
    public class CoreMessageContainer :  ICoreMessageContainer
    {
        #region ~~~ Private fields ~~~
        /// <summary>
        /// Never null; the constructor rejects a null message.
        /// </summary>
        private readonly torneTec.Common.MessageHandler.BaseMessage baseMessage;
        private readonly CoreMessageStatus messageStatus;
        private string messageText;
        private bool isSubmitted = false;
        private IMessage submittedMessage = null;
        private List<ICoreMessageContainer> subContainers = new List<ICoreMessageContainer>();
        #endregion

        #region ~~~ Constructor ~~~
        /// <summary>
        /// Constructor of a Core message container.
        /// </summary>
        /// <param name="baseMessage">The added message.</param>
        public CoreMessageContainer(BaseMessage baseMessage)
        {
            if (baseMessage == null) { throw new ArgumentNullException("baseMessage"); }
            this.baseMessage = baseMessage;

            // Fixed once at construction: error maps to Error, warning to Warning, and every other
            // severity, including unknown values, to OK.
            switch (baseMessage.Severity)
            {
                case Severity.Error:
                    messageStatus = CoreMessageStatus.Error;
                    break;
                case Severity.Warning:
                    messageStatus = CoreMessageStatus.Warning;
                    break;
                case Severity.Info:
                case Severity.Success:
                    messageStatus = CoreMessageStatus.OK;
                    break;
                default:
                    messageStatus = CoreMessageStatus.OK;
                    break;
            }
        }
        #endregion

        #region ~~~ Submits ~~~
        /// <summary>
        /// Adds MessageBase with the corresponding parameters configured in MessageHandler to the system log.
        /// </summary>
        public IMessage SubmitToLog()
        {
            // send message only once.
            if (!this.isSubmitted)
            {
                // Get abstract values out of base message.
                var abstractMainModuleNumber = this.baseMessage.MainModuleNumber;
                // The wrapper takes module identity from the message itself, so each container
                // logs under its own module.
                var abstractSubModuleNumber = this.baseMessage.SubModuleNumber;
                var abstractModuleName = this.baseMessage.ModuleName;

                using (var abstractWrapper = new torneTec.Common.MessageHandler.MessageWrapper.MessageWrapper(
                                                                 abstractMainModuleNumber, abstractSubModuleNumber,
                                                                 abstractModuleName))
                {
                    // Sub containers are submitted while this context is open, so their messages
                    // are nested under this one and logged before it.
                    using (var abstractContext = abstractWrapper.CreateContext(this.baseMessage))
                    {
                        // Submit the sub containers within the context.
                        foreach (var item in this.subContainers)
                        {
                            // A sub container that is already submitted returns at once, so shared
                            // children are logged only once.
                            item.Submit();
                        }
                        // Read before the context is disposed.
                        submittedMessage = abstractContext.ContextMessage;
                    }

                    // Mark this container as submitted.
                    this.isSubmitted = true;

                    // Store generated log text.
                    this.messageText = this.submittedMessage.GetMessageText();
                }
            }

            // Repeated calls return the first result; before the first call it is null.
            return this.submittedMessage;
        }

        /// <summary>
        /// Gets the SDK message text.
        /// </summary>
        public string MessageText
        {
            get
            {
                // Lazy fallback: before submission the text is taken from the resources; after
                // submission it is replaced by the text of the logged message.
                if (messageText == null)
                {
                    // use internal log text.
                    this.messageText = MessageTranslator.GetMessageText(this.baseMessage);
                }
                return this.messageText;
            }
        }

        /// <summary>
        /// Gets the message status which has been derived from BaseMessage.Severity.
        /// </summary>
        public CoreMessageStatus Status
        {
            get
            {
                return this.messageStatus;
            }
        }

        /// <summary>
        /// Submit the belonging messages.
        /// </summary>
        public void Submit()
        {
            SubmitToLog();
        }

        /// <summary>
        /// True if the message has been already submitted.
        /// </summary>
        public bool IsSubmitted
        {
            get
            {
                return this.isSubmitted;
            }
        }
        #endregion

        #region ~~~ Sub container ~~~
        /// <summary>
        /// Adds a message subcontainer to this container. On submitt of this container the subcontainer will be submitted first.
        /// </summary>
        /// <param name="container">The subcontainer.</param>
        public void AddSubContainer(ICoreMessageContainer container)
        {
            // A null container is rejected first, so the cycle check never walks a null tree.
            if (container == null) { throw new ArgumentNullException("subContainer"); }
            // Either case would make submission recurse without end; IsSubContainerOf walks the
            // given container's whole subtree.
            if (this.IsSubContainerOf(container) || container == this)
            {
                throw new ArgumentException("Creation of cyclic container structures is prohibited.");
            }
            // Adding after submission would never log the child, because SubmitToLog runs only
            // once.
            if (container.IsSubmitted || this.isSubmitted)
            {
                throw new InvalidOperationException("Either this or the sub container has already been submitted.");
            }

            this.subContainers.Add(container);
        }

        /// <summary>
        /// The list of all subcontainers.
        /// </summary>
        public IEnumerable<ICoreMessageContainer> SubContainers
        {
            get
            {
                // The live list is returned; callers can see later additions.
                return this.subContainers;
            }
        }

        /// <summary>
        /// Checks if this container is a subcontainer of the given one.
        /// </summary>
        /// <param name="container">The container to be checked.</param>
        /// <returns>True if this container is contained in the given container's subcontainers.</returns>
        private bool IsSubContainerOf(ICoreMessageContainer container)
        {
            // Depth first search; the cost grows with the size of the given container's subtree.
            foreach (var item in container.SubContainers)
            {
                if (item == this) { return true; }
                // Safe to recurse only because AddSubContainer refuses cycles; a cycle built by
                // another ICoreMessageContainer implementation would recurse without end.
                if (IsSubContainerOf(item)) { return true; }
            }
            return false;
        }
        #endregion
    }
}
