/*
 * Records a hardware plugin's version on a hardware object. Execute calls SetPluginVersion, which
 * reads the HWSystemPluginAttribute from the plugin object. It writes the attribute's version as
 * text to the "Version\\PluginVersion" property, either updating an existing value or adding a new
 * one. With no plugin or no attribute, nothing changes.
 */
using System;
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    class SetPluginVersionTask : ITask
    {
        private IVersionCompare plugin;
        private IHardwareObject hardwareObject;
        internal SetPluginVersionTask(IVersionCompare plugin)
        {
            this.plugin = plugin;
        }

        public System.Collections.Generic.ICollection<string> DependsOn
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Gets the full name of the hardware access.
        /// </summary>
        public string FullName
        {
            get { return "Init.SetVersion"; }
        }

        /// <summary>
        /// Gets or sets the hardware object.
        /// </summary>
        [Parameter("HardwareObject")]
        public IHardwareObject HardwareObject
        {
            get { return this.hardwareObject; }
            set { this.hardwareObject = value; }
        }

        /// <summary>
        /// Returns false in every case. The hardware object must be set and must be an
        /// IFrameHardwareObject, or the cast throws.
        /// </summary>
        public bool Execute()
        {
            this.SetPluginVersion(hardwareObject);

            return false;
        }

        private void SetPluginVersion(IHardwareObject module)
        {
            if (this.plugin != null)
            {
                HWSystemPluginAttribute pluginAttribute = AssemblyLoader.GetAttributeForObject<HWSystemPluginAttribute>(this.plugin);
                if (pluginAttribute != null)
                {
                    IValue value;
                    // Looking the key up first means a second run overwrites the value instead of
                    // adding the key again.
                    if (((IFrameHardwareObject)module).Properties.TryGetValue("Version\\PluginVersion", out value))
                    {
                        value.SetValue(pluginAttribute.Version.ToString());
                    }
                    else
                    {
                        ((IFrameHardwareObject)module).Properties.AddValue("Version\\PluginVersion", pluginAttribute.Version.ToString());
                    }
                }
            }
        }
    }
}
