namespace torneTec.HostCoreServer.HWSystem.Messages
{
    // The HW-system frame messages: module "HWSystem", main module 211, sub module 10.

    /// <summary>
    /// Error code 1: the mounting parameters could not be written to a module.
    /// </summary>
    public class WriteMountingFailed : BaseMessage
    {
        public WriteMountingFailed(object DSNumber, object layer, object slot)
            : base(Severity.Error)
        {
            this.ModuleName = "HWSystem";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 10;
            this.MessageCode = 1;
            this.DialogFormat = DialogFormat.ErrorCodeDescription;
            this.AddParameter(DSNumber);
            this.AddParameter(layer);
            this.AddParameter(slot);
        }
    }

    /// <summary>
    /// Error code 2: the configuration could not be written to a module.
    /// </summary>
    public class WriteConfigurationFailed : BaseMessage
    {
        public WriteConfigurationFailed(object DSNumber, object layer, object slot)
            : base(Severity.Error)
        {
            this.ModuleName = "HWSystem";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 10;
            this.MessageCode = 2;
            this.DialogFormat = DialogFormat.ErrorCodeDescription;
            this.AddParameter(DSNumber);
            this.AddParameter(layer);
            this.AddParameter(slot);
        }
    }

    /// <summary>
    /// Error code 3: the mounting parameters could not be read from a module.
    /// </summary>
    public class ReadMountingFailed : BaseMessage
    {
        public ReadMountingFailed(object DSNumber, object layer, object slot)
            : base(Severity.Error)
        {
            this.ModuleName = "HWSystem";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 10;
            this.MessageCode = 3;
            this.DialogFormat = DialogFormat.ErrorCodeDescription;
            this.AddParameter(DSNumber);
            this.AddParameter(layer);
            this.AddParameter(slot);
        }
    }

    /// <summary>
    /// Error code 4: the configuration could not be read from a module.
    /// </summary>
    public class ReadConfigurationFailed : BaseMessage
    {
        public ReadConfigurationFailed(object DSNumber, object layer, object slot)
            : base(Severity.Error)
        {
            this.ModuleName = "HWSystem";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 10;
            this.MessageCode = 4;
            this.DialogFormat = DialogFormat.ErrorCodeDescription;
            this.AddParameter(DSNumber);
            this.AddParameter(layer);
            this.AddParameter(slot);
        }
    }

    /// <summary>
    /// Error code 5: a module could not be reset.
    /// </summary>
    public class ResetModule : BaseMessage
    {
        public ResetModule(object moduleName, object layer, object slot)
            : base(Severity.Error)
        {
            this.ModuleName = "HWSystem";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 10;
            this.MessageCode = 5;
            this.DialogFormat = DialogFormat.ErrorCodeDescription;
            this.AddParameter(moduleName);
            this.AddParameter(layer);
            this.AddParameter(slot);
        }
    }

    /// <summary>
    /// Error code 6: a module could not be reset because the device communication failed.
    /// </summary>
    public class ResetModuleIOException : BaseMessage
    {
        public ResetModuleIOException(object moduleName, object layer, object slot, object exceptionText)
            : base(Severity.Error)
        {
            this.ModuleName = "HWSystem";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 10;
            this.MessageCode = 6;
            this.DialogFormat = DialogFormat.ErrorCodeDescription;
            this.AddParameter(moduleName);
            this.AddParameter(layer);
            this.AddParameter(slot);
            this.AddParameter(exceptionText);
        }
    }
}
