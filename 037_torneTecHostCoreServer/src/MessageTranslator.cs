using System;
using System.IO;
using System.Threading;
using System.Globalization;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageResourceHandler;

namespace torneTec.HostCoreServer
{
    /// <summary>
    /// Provides functions for message text generation out of the text resources.
    /// </summary>
    internal static class MessageTranslator
    {
        #region ~~~ Private fields ~~~
        /// <summary>
        /// Created on first use and kept for the process lifetime.
        /// </summary>
        private static ITextResourceContainer resourceContainer = null;
        #endregion

        #region ~~~ Private methods ~~~

        /// <summary>
        /// Initializes the resource container.
        /// </summary>
        private static void InitResourceContainer()
        {
            // Lazy start without a lock; two threads on first use may each build a container, and
            // the last one assigned is kept.
            if (resourceContainer == null)
            {
                var applicationBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                resourceContainer = TextResourceContainerFactory.Create();
                // Only resource files directly in the application base directory are read;
                // subfolders are not searched.
                resourceContainer.AddResourcePath(applicationBaseDirectory, SearchOption.TopDirectoryOnly);
            }
        }
        #endregion

        #region ~~~ Public methods ~~~

        /// <summary>
        /// Returns the messagetext in the current UI language.
        /// </summary>
        /// <param name="baseMessage">The message to translate.</param>
        /// <returns>Translated message.</returns>
        internal static string GetMessageText(BaseMessage baseMessage)
        {
            // Initialize the resource handler.
            InitResourceContainer();

            // Load elementary values from message.
            var mainModuleNumber = baseMessage.MainModuleNumber;
            var subModuleNumber = baseMessage.SubModuleNumber;
            var messageCode = baseMessage.MessageCode;

            // Get the culture information for the current UILanguage.
            CultureInfo currentUILanguage = Thread.CurrentThread.CurrentUICulture;

            // The lookup keys are main module number, sub module number and message code, resolved
            // for the calling thread's UI culture, so the same message can give different text on
            // different threads.
            var messageFormatString = resourceContainer.GetMessageText(mainModuleNumber, subModuleNumber, messageCode, currentUILanguage);

            // The message's parameters are filled into the format string.
            return baseMessage.GetMessageText(messageFormatString);
        }
        #endregion
    }
}
