namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// The DS1635 plugin found a corrupt XML file.
    /// The message carries the DS number as parameter.
    /// </summary>
    public class CorruptXmlFileFound : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the CorruptXmlFileFound class.
        /// </summary>
        /// <param name="DSNumber">the DS Number</param>
        public CorruptXmlFileFound(object DSNumber)
            : base(Severity.Error)
        {
            // All plugin messages share module name, main number and sub number. Only MessageCode
            // tells them apart, so each class needs a distinct code.
            this.ModuleName = "Plugin";
            this.MainModuleNumber = 0xD5;
            this.SubModuleNumber = 1;
            this.MessageCode = 1;
            this.DialogFormat = DialogFormat.ExtendedIndex;
            // The DS number is the only parameter, so it fills the first placeholder of the
            // message text.
            this.AddParameter(DSNumber);
        }
    }

    /// <summary>
    /// Error while converting a Plugin related input parameter
    /// </summary>
    public class ErrorModuleRelatedParameters : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the ErrorModuleRelatedParameters class.
        /// </summary>
        /// <param name="parameter1">the first incorrect parameter</param>
        /// <param name="parameter2">the second incorrect parameter</param>
        /// <param name="moduleName">the moduleName</param>
        /// <param name="constraint">the constraint</param>
        public ErrorModuleRelatedParameters(string parameter1, string parameter2,
            string moduleName, string constraint)
            : base(Severity.Error)
        {
            this.ModuleName = "Plugin";
            this.MainModuleNumber = 0xD5;
            this.SubModuleNumber = 1;
            this.MessageCode = 3;
            this.DialogFormat = DialogFormat.ExtendedIndex;
            // Parameters are added in the order of the message placeholders, so changing this
            // order changes the text that is shown.
            this.AddParameter(parameter1);
            this.AddParameter(parameter2);
            this.AddParameter(moduleName);
            this.AddParameter(constraint);
        }
    }

    /// <summary>
    /// Error while converting a Plugin related input parameter
    /// </summary>
    public class ErrorChannelRelatedParameters : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the ErrorChannelRelatedParameters class.
        /// </summary>
        /// <param name="parameter1">the first incorrect parameter</param>
        /// <param name="parameter2">the second incorrect parameter</param>
        /// <param name="channelName">the channel</param>
        /// <param name="moduleName">the moduleName</param>
        /// <param name="constraint">the constraint</param>
        public ErrorChannelRelatedParameters(string parameter1, string parameter2,
            string channelName, string moduleName, string constraint)
            : base(Severity.Error)
        {
            this.ModuleName = "Plugin";
            this.MainModuleNumber = 0xD5;
            this.SubModuleNumber = 1;
            this.MessageCode = 4;
            // Unlike the other messages, this one uses the simple dialog format.
            this.DialogFormat = DialogFormat.Simple;
            // Five parameters are added in a fixed order. The channel comes before the module,
            // matching the placeholders of message code 4.
            this.AddParameter(parameter1);
            this.AddParameter(parameter2);
            this.AddParameter(channelName);
            this.AddParameter(moduleName);
            this.AddParameter(constraint);
        }
    }
}
