using torneTec.SignalStream.Coordinator;
using torneTec.SignalStream.Interfaces;

namespace torneTec.SignalStream
{
    /// <summary>
    /// The provides methods to create stream object
    /// </summary>
    public static class SignalStreamFactory
    {
        /// <summary>
        /// Creates a signalStream.
        /// On successful creation of the stream the provider object will be returned.
        /// </summary>
        /// <param name="name">The name of the stream</param>
        /// <returns>ISignalStream</returns>
        public static ISignalStream CreateStream(string name)
        {
            // Every stream gets its own DefaultCookieMaker; the name is assigned after
            // construction, so the constructor itself never sees it.
            return new SignalStream.Stream.SignalStream(new DefaultCookieMaker()) { Name = name };
        }
    }
}
