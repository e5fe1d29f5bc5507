using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandlerInterfaces.MessageBar;

namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    /// <summary>
    /// Message is thrown when a parameter of a module related parameter group exceeds
    /// the valid range.
    /// </summary>
    public class ErrorModuleRelatedParameters : BaseMessage
    {
        /// <summary>
        /// Determined parameter of the current module related parameter group.
        /// </summary>
        /// <param name="parameter1">Name of the parameter which exceeds the valid range.</param>
        /// <param name="parameter2">Value of the parameter which exceeds the valid range.</param>
        /// <param name="moduleName">Name of the belonging module.</param>
        /// <param name="constraint">Type/range of the valid parameter.</param>
        public ErrorModuleRelatedParameters(string parameter1, string parameter2, string moduleName, string constraint)
            : base(Severity.Error)
        {
            // Module name, main and sub-module numbers match the other plugin messages; message
            // code 3 identifies this one.
            ModuleName = "Plugin";
            MainModuleNumber = 213;
            SubModuleNumber = 1;
            MessageCode = 3;
            DialogFormat = DialogFormat.OKCancel;   //Message Available Button type
            // Parameters are added in constructor order: name, value, module, constraint; the
            // message text relies on this order.
            AddParameter(parameter1);
            AddParameter(parameter2);
            AddParameter(moduleName);
            AddParameter(constraint);
        }
    }
}
