/*
 * Gives the application frame one call for submitting messages under a fixed scope: main module
 * 211, sub-module 6 and the module name "Application Management". Because this class shares its
 * name with the library wrapper type, code inside this namespace that calls
 * MessageWrapper.SubmitMessage reaches this class.
 */
using System;
using torneTec.Common.MessageHandler.MessageWrapper;


namespace torneTec.HostCoreServer.ApplicationFrame
{
    [Serializable]
    static class MessageWrapper
    {
        //Core Application Management
        internal static int MainModuleNumber
        {
            get { return 211; }
        }

        internal static int SubModuleNumber
        {
            get { return 6; }
        }

        internal static string ModuleName
        {
            get { return "Application Management"; }
        }

        /// <summary>
        /// submit a message to the message handler
        /// </summary>
        /// <param name="message">message to be submitted</param>
        internal static void SubmitMessage(torneTec.Common.MessageHandler.BaseMessage message)
        {
            // The library type is fully qualified so that it is not confused with this class; the
            // using block disposes the scope as soon as the single message is submitted.
            using (torneTec.Common.MessageHandler.MessageWrapper.MessageWrapper wrapperscope = new torneTec.Common.MessageHandler.MessageWrapper.MessageWrapper(
                    MainModuleNumber, 
                    SubModuleNumber, 
                    ModuleName))
            {
                wrapperscope.Submit(message);
            }
        }        
    }
}
