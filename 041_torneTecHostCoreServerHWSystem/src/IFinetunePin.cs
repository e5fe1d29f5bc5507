namespace torneTec.HostCoreServer.HWSystem
{
    /// <summary>A pin whose routing can be fine-tuned.</summary>
    public interface IFinetunePin
    {
    }
}
