namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    using torneTec.HostCoreServer.AssemblyLoad;
    using torneTec.HostCoreServer.HWSystem.Frame;

    /// <summary>
    /// Starts the diagnosis of a hardware object anew: the diagnosis helper its topology hands out
    /// resets the module. Objects without a diagnosis helper are left as they are.
    /// </summary>
    [OnlineAttribute]
    internal class DianoseTask : ITask
    {
        public string FullName
        {
            get { return "Init.Diagnose"; }
        }

        [ParameterAttribute("HardwareObject")]
        public IHardwareObject HardwareObject { get; set; }

        public bool Execute()
        {
            IDiagnosisHelper helper = this.HardwareObject.DiagnoseHelper;
            if (helper != null)
            {
                helper.ResetModule();
            }

            return false;
        }
    }
}
