/*
 * Checks a module's firmware versions against the versions a plugin requires. The plugin's
 * RequiredVersion is a '|'-separated list of key=version entries. CheckFirmware splits the list
 * and looks each key up in the module's properties. When the version found is lower than the one
 * required, it submits an OldFirmwareVersionFound message and marks both the module and its
 * topology as having old firmware. The "Info\\VariantVer" entry is skipped there.
 * IsVariantVersionSupported and CompareVariantVersion handle it instead, with an integer check
 * where a found value above the supported one fails.
 */
using System;
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Messages;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    class VersionCompareTask : ITask
    {
        private IHardwareObject module;
        private IVersionCompare plugin;

        internal VersionCompareTask(IVersionCompare plugin)
        {
            this.plugin = plugin;
        }

        public string FullName
        {
            get { return "Init.VersionCompare"; }
        }

        /// <summary>
        /// Gets or sets the hardware object.
        /// </summary>
        [Parameter("HardwareObject")]
        public IHardwareObject HardwareObject
        {
            get { return this.module; }
            set { this.module = value; }
        }

        /// <summary>
        /// Gets or sets the hardware access.
        /// </summary>
        [Parameter("HardwareAccess")]
        public IHardwareAccess HardwareAccess
        {
            get;
            set;
        }

        /// <summary>
        /// Returns false in every case.
        /// </summary>
        public bool Execute()
        {
            this.CheckFirmware();

            return false;
        }

        internal void CheckFirmware()
        {
            if (this.plugin != null)
            {
                string requiredVersion = plugin.RequiredVersion;
                if (!(string.IsNullOrEmpty(requiredVersion)))
                {
                    // Example: "KeyA=1.2|Info\\VariantVer=3" gives two entries. An entry that does
                    // not split into exactly two parts at '=' is skipped.
                    foreach (string oneVersion in requiredVersion.Split(new char[] { '|' }))
                    {
                        string[] nameAndVersion = oneVersion.Split(new char[] { '=' });
                        if (nameAndVersion.Length == 2)
                        {
                            this.CompareVersion(nameAndVersion);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares as integers. A found value of 4 against "Info\\VariantVer=3" is greater and
        /// returns false. A found value of 3 or less returns true, and so does an entry without
        /// exactly one '='. Non-numeric text makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private static bool CompareVariantVersion(IValue value, string variantVersionWithName, ModulePosition position, bool submitMessage)
        {
            string[] nameAndVersion = variantVersionWithName.Split(new char[] { '=' });
            if (nameAndVersion.Length == 2)
            {
                if (Convert.ToInt32(value.Value) > Convert.ToInt32(nameAndVersion[1].Trim()))
                {
                    if (submitMessage)
                    {
                        // The message is sent only when the caller asks for it. The return value
                        // is the same either way.
                        var msg = new UnsupportedVariantVersionFound(position.DSNumber.ToString(), nameAndVersion[1], value.Value);
                        MessageFactory.MessageManager.Submit(msg);
                    }

                    return false; // found version is greater than supported version.
                }
            }

            return true;
        }

        private void CompareVersion(string[] oneVersion)
        {
            IValue value;
            // Keys are trimmed before the lookup. A key missing from the properties is not
            // reported.
            if (((IFrameHardwareObject)module).Properties.TryGetValue(oneVersion[0].Trim(), out value))
            {
                string versionFound = value.Value.ToString();
                string versionRequired = oneVersion[1].Trim();

                // Variant versions are integers checked by the separate variant methods, so they
                // are left out of this version ordering.
                if (oneVersion[0].Trim() != "Info\\VariantVer")
                {
                    this.CompareVersionAndGenerateMessage(value, versionFound, versionRequired);
                }
            }
        }

        /// <summary>
        /// Ordering uses torneTecVersion's &lt; operator. Equal or newer firmware gives no message
        /// and no mark.
        /// </summary>
        private void CompareVersionAndGenerateMessage(IValue value, string versionFound, string versionRequired)
        {
            var messageVersionFound = new torneTecVersion(versionFound);
            var messageVersionRequired = new torneTecVersion(versionRequired);

            if (messageVersionFound < messageVersionRequired)
            {
                // The message goes out first. Then the module and its topology, which must both be
                // IFrameHardwareObject, are marked as having old firmware.
                MessageFactory.MessageManager.Submit(
                    new OldFirmwareVersionFound(this.module.Name, value.Value, versionFound, versionRequired));

                ((IFrameHardwareObject)this.module).SetOldFirmware();

                ((IFrameHardwareObject)this.module.HWTopology).SetOldFirmware();
            }
        }

        /// <summary>
        /// Returns true when the plugin or topology data is null, RequiredVersion is empty, or the
        /// topology has no "Info\\VariantVer" value. Otherwise the first entry starting with that
        /// key decides, through CompareVariantVersion.
        /// </summary>
        private static bool IsVariantVersionSupported(IVersionCompare plugin, INode topologyData, ModulePosition position, bool submitMessage)
        {
            bool result = true;
            if ((plugin != null) && (topologyData != null))
            {
                string requiredVersion = plugin.RequiredVersion;
                if (string.IsNullOrEmpty(requiredVersion))
                {
                    return true;
                }

                IValue value;
                if (topologyData.TryGetValue("Info\\VariantVer", out value))
                {
                    foreach (string oneVersion in requiredVersion.Split(new char[] { '|' }))
                    {
                        if (oneVersion.Trim().StartsWith("Info\\VariantVer"))
                        {
                            result = CompareVariantVersion(value, oneVersion, position, submitMessage);
                            break;
                        }
                    }
                }
            }

            return result;
        }

        private static string GetVersionDisplayName(IValue value)
        {
            return value.Name;
        }
    }
}
