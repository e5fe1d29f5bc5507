namespace torneTec.HostCoreServer.HWSystem.Messages
{
    /// <summary>
    /// Code 8: the firmware of a hardware object is older than its plugin requires; parameters: the
    /// object's name, the value found, the version found and the version required.
    /// </summary>
    public class OldFirmwareVersionFound : BaseMessage
    {
        public OldFirmwareVersionFound(object name, object value, object versionFound, object versionRequired)
            : base(Severity.Warning)
        {
            this.ModuleName = "HWSystem";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 10;
            this.MessageCode = 8;
            this.DialogFormat = DialogFormat.ErrorCodeDescription;
            this.AddParameter(name);
            this.AddParameter(value);
            this.AddParameter(versionFound);
            this.AddParameter(versionRequired);
        }
    }

    /// <summary>
    /// Code 9: the variant of a hardware object is newer than its plugin supports; parameters: the
    /// DS number, the supported variant and the variant found.
    /// </summary>
    public class UnsupportedVariantVersionFound : BaseMessage
    {
        public UnsupportedVariantVersionFound(object DSNumber, object supported, object found)
            : base(Severity.Error)
        {
            this.ModuleName = "HWSystem";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 10;
            this.MessageCode = 9;
            this.DialogFormat = DialogFormat.ErrorCodeDescription;
            this.AddParameter(DSNumber);
            this.AddParameter(supported);
            this.AddParameter(found);
        }
    }
}
