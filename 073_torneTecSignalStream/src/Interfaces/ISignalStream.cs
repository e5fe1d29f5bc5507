using System;
using torneTec.Common.DataTypes;

namespace torneTec.SignalStream.Interfaces
{
    public interface ISignalStreamConfiguration
    {
        string Name { get; }
        BaseType BaseType { get; }
        /// <summary>
        /// Sets the element type and the shape of one sample; numberOfDimensions must be 1 or 2.
        /// </summary>
        void Configure(BaseType baseType, uint numberOfDimensions, SignalDimensions dimensions);
    }

    public interface ISignalStreamEvents
    {
        void SignalStreamChanged(uint numberOfNewSamples, ISignalStream stream);
    }

    public interface ISignalStream : ISignalStreamConfiguration, IDisposable
    {
        /// <summary>
        /// Adds uncommitted samples; the values must hold exactly numberOfSamples samples.
        /// </summary>
        void AddSamples<T>(ulong numberOfSamples, ReadOnlySpan<T> values) where T : struct;
        void Advise(string clientName, ISignalStreamEvents callback, out ClientId cookie);
        void Unadvise(ClientId cookie);
    }
}
