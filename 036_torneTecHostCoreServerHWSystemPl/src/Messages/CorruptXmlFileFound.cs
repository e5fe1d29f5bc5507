/*
 * Defines an error message for the plugin module that carries one caller-supplied parameter and
 * offers OK and Cancel buttons.
 */
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandlerInterfaces.MessageBar;

namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    public class CorruptXmlFileFound: BaseMessage
    {
        public CorruptXmlFileFound(object DSNumber)
            : base(Severity.Error)
        {
            ModuleName = "Plugin";
            MainModuleNumber = 213;
            SubModuleNumber = 1;
            // Sibling messages in this namespace use codes 3 and 4 under the same module numbers.
            MessageCode = 1;
            DialogFormat = DialogFormat.OKCancel;   //Message Available Button type
            this.AddParameter(DSNumber);  // string parameter containing XML File ds Number
        }
    }
}
