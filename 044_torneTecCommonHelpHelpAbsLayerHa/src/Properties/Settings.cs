/*
 * Holds user-scoped application settings for the handler: a sleep time, a default port, a wait
 * timeout, a server name, and an event-log name and source. Each setting has a default value that
 * is used until a user value is stored.
 */
namespace torneTec.Common.Help.HelpAbsLayerHandler.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Wrapped by SettingsBase.Synchronized, so the single shared instance can be read and
        /// written from several threads at once.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// User-scoped, so a changed value belongs to the current user and is persisted only after
        /// Save is called on the instance; until a value is stored, the indexer returns the default
        /// 500.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public int TimeSleep
        {
            get
            {
                return ((int)(this["TimeSleep"]));
            }
            set
            {
                this["TimeSleep"] = value;
            }
        }

        /// <summary>
        /// Defaults to 11000 when no user value is stored; the setter does no range check, so any
        /// int can be assigned.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("11000")]
        public int DefaultPort
        {
            get
            {
                return ((int)(this["DefaultPort"]));
            }
            set
            {
                this["DefaultPort"] = value;
            }
        }

        /// <summary>
        /// Defaults to 10000; like the other settings it is read through the base indexer by its
        /// property name, so the string key must match that name exactly.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public int WaitTimeout
        {
            get
            {
                return ((int)(this["WaitTimeout"]));
            }
            set
            {
                this["WaitTimeout"] = value;
            }
        }

        /// <summary>
        /// Defaults to localhost.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("localhost")]
        public string Server
        {
            get
            {
                return ((string)(this["Server"]));
            }
            set
            {
                this["Server"] = value;
            }
        }

        /// <summary>
        /// Name and source both default to the same text; the setters store any string given to
        /// them.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("torneTec GR HelpDesk")]
        public string EventLogName
        {
            get
            {
                return ((string)(this["EventLogName"]));
            }
            set
            {
                this["EventLogName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("torneTec GR HelpDesk")]
        public string EventLogSource
        {
            get
            {
                return ((string)(this["EventLogSource"]));
            }
            set
            {
                this["EventLogSource"] = value;
            }
        }
    }
}
