namespace torneTec.HostCoreServer.HWSystem.Messages
{
    /// <summary>
    /// Error code 7: a diagnosis of a module or channel; its one parameter is the diagnosis text.
    /// A warning unless the sender raises or lowers it.
    /// </summary>
    public class Diag : BaseMessage
    {
        public Diag(object diagnosisText)
            : base(Severity.Warning)
        {
            this.ModuleName = "HWSystem";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 10;
            this.MessageCode = 7;
            this.DialogFormat = DialogFormat.ErrorCodeDescription;
            this.AddParameter(diagnosisText);
        }
    }
}
