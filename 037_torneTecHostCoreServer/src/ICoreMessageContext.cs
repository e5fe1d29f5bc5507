namespace torneTec.HostCoreServer
{
    /// <summary>
    /// A message context of the core message wrapper, as CoreMessageWrapper.CreateContext hands it
    /// out; no caller uses members of it.
    /// </summary>
    public interface ICoreMessageContext
    {
    }
}
