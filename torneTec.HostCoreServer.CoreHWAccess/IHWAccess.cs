using System;

namespace torneTec.HostCoreServer
{
    /// <summary>A hardware access module: it finds the devices of one kind and announces each new one.</summary>
    public interface IHWAccess
    {
        /// <summary>Raised with the new device's handle as sender.</summary>
        event EventHandler<CoreHWAccessNewDeviceEventArgs> OnNewDevice;
    }

    /// <summary>Arguments of a new device: the parent the access module was created for.</summary>
    public class CoreHWAccessNewDeviceEventArgs : EventArgs
    {
        private readonly object parent;

        public CoreHWAccessNewDeviceEventArgs(object parent)
        {
            this.parent = parent;
        }

        public object Parent
        {
            get { return this.parent; }
        }
    }

    /// <summary>An info string a device sent.</summary>
    public class RapidProInfoStringEventArgs : EventArgs
    {
        private readonly string infoString;

        public RapidProInfoStringEventArgs(string infoString)
        {
            this.infoString = infoString;
        }

        public string InfoString
        {
            get { return this.infoString; }
        }
    }

    /// <summary>The plugin of one device type, created for each new device of that type.</summary>
    public interface IHWPlugin
    {
        event EventHandler<HWProgressEventArgs> ProgressBar;

        void PostInit();
    }

    /// <summary>Progress of a device plugin.</summary>
    public class HWProgressEventArgs : EventArgs
    {
        private readonly int progress;

        public HWProgressEventArgs(int progress)
        {
            this.progress = progress;
        }

        public int Progress
        {
            get { return this.progress; }
        }
    }

    /// <summary>Progress of connecting the hardware, as the platform manager relays it.</summary>
    public class HWConnectedProgressEventArgs : EventArgs
    {
        private readonly int progress;

        public HWConnectedProgressEventArgs(int progress)
        {
            this.progress = progress;
        }

        public int Progress
        {
            get { return this.progress; }
        }
    }

    public delegate void HWConnectedEventHandler(object sender, HWConnectedProgressEventArgs e);

    /// <summary>The events of the hardware periphery manager.</summary>
    public interface IPlatformManagerEvents
    {
        event EventHandler OnNewDevice;

        event HWConnectedEventHandler ProgressBar;
    }
}
