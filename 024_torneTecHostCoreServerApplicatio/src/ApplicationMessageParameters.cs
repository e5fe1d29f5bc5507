using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.ApplicationFrame.CoreApplicationManagement.Messages;
using torneTec.Common.MessageHandler;
using System;
using System.Collections;

namespace torneTec.HostCoreServer.ApplicationFrame
{
    /// <summary>
    /// Class which attachs core parameters like 'messageCode' to a basemessage.Pass this used IMessageParameters object to 
    /// presentationlayer that will handle it.
    /// </summary>
    [Serializable]
    public struct ApplicationMessageParameters : IMessageParameters
    {
        /// <summary>
        /// Select a basemessage and contain membervariables which represent 'messageCode', 'Parameterlist', 'moduleName'
        ///</summary>
        internal ApplicationMessageParameters(torneTec.Common.MessageHandler.BaseMessage message)
        {
            // Module number, name and submodule number are copied but have no getters, so only
            // MessageCode and Parameters can be read from outside.
            this.mainModuleNumber = message.MainModuleNumber;
            this.messageCode = message.MessageCode;
            this.moduleName = message.ModuleName;
            this.subModuleNumber = message.SubModuleNumber;
            // The cast throws InvalidCastException if message.Parameters does not implement
            // ICollection.
            this.parameters = (ICollection)message.Parameters;
        }

        /// <summary>
        /// Add parameterlist which contains some parameters thats should be supplemented by presentalayer
        /// </summary>
        /// <param name="parameters"></param>
        public void AddParamters(ICollection parameters)
        {
            // Replaces the parameter list instead of adding to it. Because this is a struct, the
            // change only affects the copy it is called on.
            this.parameters = parameters;
        }

        /// <summary>
        /// Get message messagecode
        /// </summary>
        public int MessageCode
        {
            get { return messageCode; }
        }

        /// <summary>
        /// Get message parameterslist
        /// </summary>
        public ICollection Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// List which contains parameter messages
        /// </summary>
        private ICollection parameters;
        private int mainModuleNumber;
        private int messageCode;
        private string moduleName;
        private int subModuleNumber;
    }
}
