/*
 * Serves as the base for frame hardware objects: it extends the tree-item base and adds a module
 * position. The constructor wraps the given RapidProPosition in a ModulePositionWrapper. DSNumber
 * is read from that position, and VersionPlugin is null unless a subclass such as ComputationNode
 * or Connector overrides it.
 */
using System;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.HWSystem.Legacy;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Legacy
{
    using IVersionCompare = torneTec.HostCoreServer.HWSystem.Plugin.IVersionCompare;
    using VersionCompare = torneTec.HostCoreServer.HWSystem.Plugin.VersionCompare;

    internal class HardwareObject : AbstractTreeItem, HostCoreServer.HWSystem.IHardwareObject
    {
        #region Member variables

        HostCoreServer.HWSystem.ModulePosition position;

        #endregion //Member variables

        #region Constructor

        /// <summary>
        /// Derived constructors run after this one, so ComputationNode already has a valid
        /// ModulePosition when its plugin builds components and signals.
        /// </summary>
        public HardwareObject(RapidProPosition position)
        {

            this.position = new ModulePositionWrapper(position);
        }
        #endregion //Constructor


        #region IHardwareObject Members

        public uint DSNumber
        {
            // The value is read through the wrapped position on every call, not cached.
            get { return this.ModulePosition.DSNumber; }
        }

        public HostCoreServer.HWSystem.ITopology HWTopology
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public HostCoreServer.HWSystem.ModulePosition ModulePosition
        {
            get { return position; }
        }

        public bool UpdateRequired
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// This is virtual, unlike the other members here. ComputationNode's initialisation depends
        /// on this override to get its plugin back.
        /// </summary>
        public virtual IVersionCompare VersionPlugin
        {
            get { return null; }
        }

        public IDiagnosisHelper DiagnoseHelper
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public ISignal GetSignal(SignalPosition position)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }
}
