namespace torneTec.HostCoreServer {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DS1637ResX {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DS1637ResX() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torneTec.HostCoreServer.DS1637ResX", typeof(DS1637ResX).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Channel_Desc_1_Idle {
            get {
                return ResourceManager.GetString("Channel_Desc_1_Idle", resourceCulture);
            }
        }
        
        internal static string Channel_Desc_2_Idle {
            get {
                return ResourceManager.GetString("Channel_Desc_2_Idle", resourceCulture);
            }
        }
        
        internal static string Channel_Desc_3_Idle {
            get {
                return ResourceManager.GetString("Channel_Desc_3_Idle", resourceCulture);
            }
        }
        
        internal static string Channel_Desc_4_Idle {
            get {
                return ResourceManager.GetString("Channel_Desc_4_Idle", resourceCulture);
            }
        }
        
        internal static string Channel_Desc_5_Idle {
            get {
                return ResourceManager.GetString("Channel_Desc_5_Idle", resourceCulture);
            }
        }
        
        internal static string Channel_Desc_6_Idle {
            get {
                return ResourceManager.GetString("Channel_Desc_6_Idle", resourceCulture);
            }
        }
        
        internal static string Channel_Name_1_Idle {
            get {
                return ResourceManager.GetString("Channel_Name_1_Idle", resourceCulture);
            }
        }
        
        internal static string Channel_Name_2_Idle {
            get {
                return ResourceManager.GetString("Channel_Name_2_Idle", resourceCulture);
            }
        }
        
        internal static string Channel_Name_3_Idle {
            get {
                return ResourceManager.GetString("Channel_Name_3_Idle", resourceCulture);
            }
        }
        
        internal static string Channel_Name_4_Idle {
            get {
                return ResourceManager.GetString("Channel_Name_4_Idle", resourceCulture);
            }
        }
        
        internal static string Channel_Name_5_Idle {
            get {
                return ResourceManager.GetString("Channel_Name_5_Idle", resourceCulture);
            }
        }
        
        internal static string Channel_Name_6_Idle {
            get {
                return ResourceManager.GetString("Channel_Name_6_Idle", resourceCulture);
            }
        }
        
        internal static string ModPinFront_Desc_9_Idle {
            get {
                return ResourceManager.GetString("ModPinFront_Desc_9_Idle", resourceCulture);
            }
        }
        
        internal static string ModPinFront_Name_9_Idle {
            get {
                return ResourceManager.GetString("ModPinFront_Name_9_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Desc_1_Idle {
            get {
                return ResourceManager.GetString("PinFront_Desc_1_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Desc_2_Idle {
            get {
                return ResourceManager.GetString("PinFront_Desc_2_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Desc_3_Idle {
            get {
                return ResourceManager.GetString("PinFront_Desc_3_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Desc_4_Idle {
            get {
                return ResourceManager.GetString("PinFront_Desc_4_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Desc_5_Idle {
            get {
                return ResourceManager.GetString("PinFront_Desc_5_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Desc_6_Idle {
            get {
                return ResourceManager.GetString("PinFront_Desc_6_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Desc_7_Idle {
            get {
                return ResourceManager.GetString("PinFront_Desc_7_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Desc_8_Idle {
            get {
                return ResourceManager.GetString("PinFront_Desc_8_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Name_1_Idle {
            get {
                return ResourceManager.GetString("PinFront_Name_1_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Name_2_Idle {
            get {
                return ResourceManager.GetString("PinFront_Name_2_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Name_3_Idle {
            get {
                return ResourceManager.GetString("PinFront_Name_3_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Name_4_Idle {
            get {
                return ResourceManager.GetString("PinFront_Name_4_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Name_5_Idle {
            get {
                return ResourceManager.GetString("PinFront_Name_5_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Name_6_Idle {
            get {
                return ResourceManager.GetString("PinFront_Name_6_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Name_7_Idle {
            get {
                return ResourceManager.GetString("PinFront_Name_7_Idle", resourceCulture);
            }
        }
        
        internal static string PinFront_Name_8_Idle {
            get {
                return ResourceManager.GetString("PinFront_Name_8_Idle", resourceCulture);
            }
        }
        
        internal static string SigRear_Desc_1_DigIn {
            get {
                return ResourceManager.GetString("SigRear_Desc_1_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_Desc_2_DigIn {
            get {
                return ResourceManager.GetString("SigRear_Desc_2_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_Desc_3_DigIn {
            get {
                return ResourceManager.GetString("SigRear_Desc_3_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_Desc_4_DigIn {
            get {
                return ResourceManager.GetString("SigRear_Desc_4_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_Desc_5_DigIn {
            get {
                return ResourceManager.GetString("SigRear_Desc_5_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_Desc_6_DigIn {
            get {
                return ResourceManager.GetString("SigRear_Desc_6_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_HWT_1_DigIn {
            get {
                return ResourceManager.GetString("SigRear_HWT_1_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_HWT_2_DigIn {
            get {
                return ResourceManager.GetString("SigRear_HWT_2_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_HWT_3_DigIn {
            get {
                return ResourceManager.GetString("SigRear_HWT_3_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_HWT_4_DigIn {
            get {
                return ResourceManager.GetString("SigRear_HWT_4_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_HWT_5_DigIn {
            get {
                return ResourceManager.GetString("SigRear_HWT_5_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_HWT_6_DigIn {
            get {
                return ResourceManager.GetString("SigRear_HWT_6_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_Name_1_DigIn {
            get {
                return ResourceManager.GetString("SigRear_Name_1_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_Name_2_DigIn {
            get {
                return ResourceManager.GetString("SigRear_Name_2_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_Name_3_DigIn {
            get {
                return ResourceManager.GetString("SigRear_Name_3_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_Name_4_DigIn {
            get {
                return ResourceManager.GetString("SigRear_Name_4_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_Name_5_DigIn {
            get {
                return ResourceManager.GetString("SigRear_Name_5_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRear_Name_6_DigIn {
            get {
                return ResourceManager.GetString("SigRear_Name_6_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRearSU_Desc_1_DigIn {
            get {
                return ResourceManager.GetString("SigRearSU_Desc_1_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRearSU_Desc_2_DigIn {
            get {
                return ResourceManager.GetString("SigRearSU_Desc_2_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRearSU_Desc_3_DigIn {
            get {
                return ResourceManager.GetString("SigRearSU_Desc_3_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRearSU_Desc_4_DigIn {
            get {
                return ResourceManager.GetString("SigRearSU_Desc_4_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRearSU_Desc_5_DigIn {
            get {
                return ResourceManager.GetString("SigRearSU_Desc_5_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRearSU_Desc_6_DigIn {
            get {
                return ResourceManager.GetString("SigRearSU_Desc_6_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRearSU_Name_1_DigIn {
            get {
                return ResourceManager.GetString("SigRearSU_Name_1_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRearSU_Name_2_DigIn {
            get {
                return ResourceManager.GetString("SigRearSU_Name_2_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRearSU_Name_3_DigIn {
            get {
                return ResourceManager.GetString("SigRearSU_Name_3_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRearSU_Name_4_DigIn {
            get {
                return ResourceManager.GetString("SigRearSU_Name_4_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRearSU_Name_5_DigIn {
            get {
                return ResourceManager.GetString("SigRearSU_Name_5_DigIn", resourceCulture);
            }
        }
        
        internal static string SigRearSU_Name_6_DigIn {
            get {
                return ResourceManager.GetString("SigRearSU_Name_6_DigIn", resourceCulture);
            }
        }
    }
}
