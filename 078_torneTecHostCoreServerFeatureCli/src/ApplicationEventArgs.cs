using System;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// This class represents the event arguments for application events.
    /// </summary>
    public class ApplicationEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are set only by the constructor, so an instance never changes after it is
        /// raised.
        /// </summary>
        private UInt32 applicationId;
        private ApplicationState applicationState;

        /// <summary>
        /// The default constructor.
        /// </summary>
        /// <param name="applicationId">The id of the application which the event is related to.</param>
        /// <param name="applicationState">The state of this application.</param>
        public ApplicationEventArgs(UInt32 applicationId, ApplicationState applicationState)
        {
            this.applicationId = applicationId;
            this.applicationState = applicationState;
        }

        /// <summary>
        /// Gets the id of the application which the event is related to.
        /// </summary>
        public UInt32 ApplicationId
        {
            get
            {
                return this.applicationId;
            }
        }

        /// <summary>
        /// Gets the state of this application.
        /// </summary>
        public ApplicationState ApplicationState
        {
            get
            {
                return this.applicationState;
            }
        }
    }
}
