using System;

namespace torneTec.Common.Help.HelpAbsLayerHelper.Communication
{
    /// <summary>
    /// Text one connection sent to the listener.
    /// </summary>
    public class ReceivedDataEventArgs : EventArgs
    {
        public ReceivedDataEventArgs(string data)
        {
            Data = data;
        }

        public string Data
        {
            get;
        }
    }
}
