namespace torneTec.SignalStream.Interfaces
{
    /// <summary>
    /// Extent of each dimension of one sample, e.g. { 1 } for a scalar or { 3 } for a vector of three.
    /// </summary>
    public class SignalDimensions
    {
        public SignalDimensions(uint[] extents)
        {
            Extents = extents;
        }

        public uint[] Extents { get; }
    }
}
