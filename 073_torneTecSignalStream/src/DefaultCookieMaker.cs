using System.Threading;
using torneTec.SignalStream.Interfaces;

namespace torneTec.SignalStream
{
    /// <summary>
    /// Hands out increasing cookies, starting at 1.
    /// </summary>
    public class DefaultCookieMaker : ICookieMaker
    {
        private int lastCookie;

        public ClientId NextCookie => new ClientId((uint)Interlocked.Increment(ref lastCookie));
    }
}
