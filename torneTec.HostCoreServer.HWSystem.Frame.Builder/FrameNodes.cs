using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>A connector as the frame's tasks fill it: inventory values and pins added by its plugin.</summary>
    [System.CLSCompliant(false)]
    public interface IConnector : HWSystem.IConnector
    {
        void Add(string name, object value);

        Builder.IConnectorPinCreator GetConnectorPinCreator();

        ISignal GetSignal(IPinPosition position);
    }

    /// <summary>A computation node (MC) as the frame's tasks fill it: components, channels and signals.</summary>
    [System.CLSCompliant(false)]
    public interface IIONode : HWSystem.IHardwareObject
    {
        new INode Properties { get; }

        Builder.IIOComponentCreator GetComponentCreator();
    }
}

namespace torneTec.HostCoreServer.HWSystem.Frame.Builder
{
    /// <summary>Adds the pins of a connector.</summary>
    public interface IConnectorPinCreator
    {
        void AddSignal(SignalPosition position, IDictionary<string, object> parameters);
    }

    /// <summary>Adds the components of a computation node.</summary>
    public interface IIOComponentCreator
    {
        IIOComponent AddComponent();
    }

    public interface IIOComponent
    {
        IIOChannelCreator GetChannelCreator();
    }

    [System.CLSCompliant(false)]
    public interface IIOChannelCreator
    {
        IIOChannel AddChannel(uint channelNumber);
    }

    public interface IIOChannel
    {
        IIOSignalCreator GetSignalCreator();
    }

    /// <summary>Adds the signals of a channel.</summary>
    public interface IIOSignalCreator
    {
        void AddSignal(SignalPosition position, IDictionary<string, object> parameters);
    }
}
