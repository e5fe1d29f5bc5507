using System;
using torneTec.HostCoreServer.DataModel;
using torneTec.HostCoreServer.HWSystem.DataStorage;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using LoggerFactory = torneTec.HostCoreServer.HWSystem.Log.LoggerFactory;

namespace torneTec.HostCoreServer.HWSystem.Diagnose
{
    using IHWModule = torneTec.HostCoreServer.HWSystem.Frame.IHWModule;
    using IModuleChannel = torneTec.HostCoreServer.HWSystem.Frame.IModuleChannel;

    /// <summary>
    /// The DiagnosisInfo implementation for RapidPro.
    /// An instance is telling about diagnosis abilities and settings.
    /// </summary>
    [Serializable]
    public class HWDiagnosisInfo : MarshalByRefObject, IDiagnosisInfo
    {
        private readonly uint channelNo;
        private readonly IHWModule module;
        private readonly bool prio1Possible;
        private readonly bool prio2Possible;

        internal HWDiagnosisInfo(uint channelNo, IHWModule module)
        {
            this.channelNo = channelNo;
            this.module = module;
            // Bit 0 of the mask allows prio 1 and bit 1 allows prio 2; with no mask both stay
            // false.
            object diagInfoMask = ((IInventoryInfo)module).GetInventoryData("DiagInfoMask");
            if (diagInfoMask != null)
            {
                int flags = Convert.ToInt32(diagInfoMask);
                this.prio1Possible = (flags & 0x01) != 0;
                this.prio2Possible = (flags & 0x02) != 0;
            }
        }

        /// <summary>
        /// A diagnosis check is possible if any pattern for diagnosis is existing.
        /// </summary>
        public bool DiagnosePossible
        {
            get
            {
                // While the topology needs an update, no diagnosis is reported as possible for any
                // channel.
                if (((ITopologyGetter)module).HWTopology.UpdateRequired)
                    return false;

                bool result = false;
                // Channel 0 is the module itself and uses the global pattern; other channels share
                // the channel pattern.
                if (channelNo == 0)
                {
                    result = CheckIfDiagnosisIsPossible("GlobalErrorPattern");
                }
                else
                {
                    result = CheckIfDiagnosisIsPossible("ChannelErrorPattern");
                }

                return result;
            }
        }

        /// <summary>
        /// Check the inventory if prio1 diagnosis is possible.
        /// </summary>
        public bool Prio1Possible
        {
            get
            {
                return prio1Possible;
            }
        }

        /// <summary>
        /// Check the configuration data if prio2 diagnosis is disabled.
        /// </summary>
        public bool Prio2Disabled
        {
            get
            {
                // Channel 0, a missing configuration or a missing Diagnose value all report prio 2
                // as disabled.
                if (channelNo != 0)
                { 
                    IModuleConfiguration conf = module.ExistingBlock as IModuleConfiguration;
                    if (conf != null)
                    {
                        // Channel numbers are 1-based here; the configuration list is 0-based.
                        IModuleChannel channel = conf.Channels[(int)channelNo-1];
                        IValue value = null;
                        if (channel != null && channel.ConfigData.TryGetValue(string.Join(@"\", "Configuration", "GlobalConfiguration", "Diagnose"), out value))
                            return !(bool)value.Value;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Check the inventory if prio2 diagnosis is possible.
        /// </summary>
        public bool Prio2Possible
        {
            get
            {
                return prio2Possible;
            }
        }

        /// <summary>
        /// Do not create a sponsor for object leases
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // A null lease keeps the remoted object alive for the life of the process.
            return null;
        }

        private bool CheckIfDiagnosisIsPossible(string moduleOrChannel)
        {
            bool possible = false;

            try
            {
                IValue value;

                // get the diagnostic mask from the corresponding property
                if (module.Properties.TryGetValue(moduleOrChannel, out value))
                {
                    // convert the value into multiple bits and test them
                    foreach (string s in value.Value.ToString().Trim().Split(new char[]{' '}))
                    {
                        if (Convert.ToInt32(s) != 0)
                        {
                            possible = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
                // ignore conversion errors, because they may occur if a value contains an unexpected value
            }

            return possible;
        }
    }
}
