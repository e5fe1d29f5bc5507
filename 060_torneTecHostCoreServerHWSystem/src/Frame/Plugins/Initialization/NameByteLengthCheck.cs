using torneTec.Common.MessageHandler;
using torneTec.HostCoreServer.HWSystem.Messages;
using torneTec.HostCoreServer.HWSystem.Plugin.Messages;
using System;
using System.Text;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Initialization
{
    /// <summary>
    /// Check for the length of byte of a signal/module/bus name.
    /// </summary>
    [Serializable]
    public class NameByteLengthCheck : CheckBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NameByteLengthCheck"/> class.
        /// </summary>
        /// <param name="element">Element to be checked.</param>
        public NameByteLengthCheck(IConsistentElement element) : base(element)
        {
        }

        /// <summary>
        /// Performs the check.
        /// </summary>
        /// <param name="element">Element to be checked.</param>
        /// <returns>Code of the check result. If the byte count of the value property of the element is valid, "Ok" is returned.
        /// Otherwise "Information" is returned; if the byte count is too large, a message indicating the invalidity is submitted.</returns>
        public override CheckResultCode Check(IWorkingElement element)
        {
            // Elements that are not values, or whose value is not a string, fall through to
            // Information without submitting a message.
            IWorkingValue workingValue = element as IWorkingValue;
            if (workingValue != null)
            {
                string valueStr = workingValue.Value as string;
                if (valueStr != null)
                {
                    // The limit counts UTF-8 bytes, not characters, so a name of fewer characters
                    // than the limit can still fail when it holds multi-byte characters.
                    if (Encoding.UTF8.GetByteCount(valueStr) <= global::torneTec.HostCoreServer.HWSystem.RapidProPlugin.Initialization.NameByteCount)
                    {
                        return CheckResultCode.Ok;
                    }

                    // Over-long names still return Information rather than an error, so the check
                    // reports but does not block.
                    MessageHandlerFactory.CreateMessageHandler(211, 11, "RapidProPlugin").SubmitMessage(DefaultBaseMessage.Convert(new NameByteCountTooLong(element.Name)));
                }
            }

            return CheckResultCode.Information;
        }
    }
}
