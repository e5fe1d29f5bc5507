/*
 * Writes a module's mounting parameters to the hardware through a module plugin. Execute calls
 * WriteMountingParameters, which skips the module when there is no plugin, the position is null,
 * or the first address is 0. It then looks in the module's properties for the node named by
 * ReadMountingTask.MountingParameters. Only if that node exists does the plugin convert it into
 * memory blocks, which are written through HardwareAccess. Any exception becomes a write-mounting
 * message.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    class WriteMountingTask : ITask
    {
        private readonly IHWModulePlugin plugin;
        private IHardwareAccess hardwareAccess;
        private IHWModule module;

        internal WriteMountingTask(IHWModulePlugin plugin)
        {
            this.plugin = plugin;
        }

        public ICollection<string> DependsOn
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Gets the full name of the hardware access.
        /// </summary>
        public string FullName
        {
            get { return "Write.Mounting"; }
        }

        /// <summary>
        /// Gets or sets the hardware access.
        /// </summary>
        [Parameter("HardwareAccess")]
        public IHardwareAccess HardwareAccess
        {
            get { return hardwareAccess; }
            set { hardwareAccess = value; }
        }

        /// <summary>
        /// Gets or sets the hardware object.
        /// </summary>
        [Parameter("HardwareObject")]
        public IHWModule HardwareObject
        {
            get { return this.module; }
            set { this.module = value; }
        }

        /// <summary>
        /// Returns false in every case.
        /// </summary>
        public bool Execute()
        {
            this.WriteMountingParameters(this.module);
            return false;
        }

        private void WriteMountingParameters(IHardwareObject module)
        {
            try
            {
                if (this.plugin != null)
                {
                    // A position that is not a RapidProPosition throws InvalidCastException, which
                    // the catch reports.
                    RapidProPosition position = (RapidProPosition)module.ModulePosition;

                    if ((position == null) || (position.Address[0] == 0))
                    {
                        return;
                    }

                    RapidProMemoryBlock[] memory = this.plugin.GetMountingParameterMemory(DataHelper.Convert(((IFrameHardwareObject)module).Properties));
                    INode params_node;
                    // Without the node, nothing is written and no message is sent. The module must
                    // be an IFrameHardwareObject, or the cast throws.
                    if (((IFrameHardwareObject)module).Properties.TryGetNode(ReadMountingTask.MountingParameters, out params_node))
                    {
                        // The blocks that are written come only from this node's parameters.
                        memory = this.plugin.ConvertMountingParametersToModuleMem(DataHelper.Convert(params_node));
                        hardwareAccess.WriteToHardware(module, RapidProMemoryWrapper.Convert(memory));
                    }
                }
            }
            catch (System.IO.IOException)
            {
                MessageHelper.CommitWriteMountingMessage(module);
            }
            catch (System.Exception)
            {
                MessageHelper.CommitWriteMountingMessage(module);
            }
        }
    }
}
