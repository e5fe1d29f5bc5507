namespace torneTec {
    /// <summary>
    /// This class is generated from the resource file by the strongly typed resource builder, so
    /// hand edits are lost on regeneration; change the resources instead.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class HWSystemStrings {
        
        /// <summary>
        /// Created lazily on first access to ResourceManager and then reused for every lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default, which makes every lookup fall back to the calling thread's
        /// CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal HWSystemStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Two threads may both see null and each build a manager; either result is
                // equivalent, so the race only costs a duplicate instance.
                if ((resourceMan == null)) {
                    // The base name must match the embedded resource name in this assembly, or
                    // every GetString call returns null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torneTec.HWSystemStrings", typeof(HWSystemStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Setting this changes the culture of every later lookup through this class,
                // process-wide, not just for the calling thread.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Board.
        /// </summary>
        internal static string Board {
            get {
                return ResourceManager.GetString("Board", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ComputationNode.
        /// </summary>
        internal static string ComputationNode {
            get {
                return ResourceManager.GetString("ComputationNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connector.
        /// </summary>
        internal static string Connector {
            get {
                return ResourceManager.GetString("Connector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HardwareObject.
        /// </summary>
        internal static string HardwareObject {
            get {
                return ResourceManager.GetString("HardwareObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HWModule.
        /// </summary>
        internal static string HWModule {
            get {
                return ResourceManager.GetString("HWModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to torneTec.Hcs.HWSystem.dll.
        /// </summary>
        internal static string HWSystemFileName {
            get {
                // The value is a library file name, so translating it in a localized resource
                // would change which file is loaded.
                return ResourceManager.GetString("HWSystemFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to InventoryReader.
        /// </summary>
        internal static string InventoryReader {
            get {
                return ResourceManager.GetString("InventoryReader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to torneTec.Hcs.HWSystem.InventoryReader.dll.
        /// </summary>
        internal static string InventoryReaderFileName {
            get {
                return ResourceManager.GetString("InventoryReaderFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to torneTec.Hcs.HWSystem.Plugin.DS.
        /// </summary>
        internal static string PluginPrefix {
            get {
                // Concatenated with a DS number and PluginSuffix by BuildPluginString; changing it
                // renames every plugin file looked up.
                return ResourceManager.GetString("PluginPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .dll.
        /// </summary>
        internal static string PluginSuffix {
            get {
                // Appended after the DS number in BuildPluginString, so it must include the
                // leading dot.
                return ResourceManager.GetString("PluginSuffix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rack.
        /// </summary>
        internal static string Rack {
            get {
                return ResourceManager.GetString("Rack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Topology.
        /// </summary>
        internal static string Topology {
            get {
                return ResourceManager.GetString("Topology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TrxModule.
        /// </summary>
        internal static string TrxModule {
            get {
                return ResourceManager.GetString("TrxModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        internal static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
    }
}
