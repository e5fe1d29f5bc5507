using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>What diagnosis a module or channel offers (the HW system's IDiagnosisInfo, seen from the frame).</summary>
    public interface IDiagnosisInfo : torneTec.HostCoreServer.HWSystem.IDiagnosisInfo
    {
    }

    /// <summary>Hands out the diagnosis helpers of the hardware objects of one topology.</summary>
    public interface IDiagnosisHandler
    {
        IDiagnosisHelper GetModuleHandler(IHardwareObject obj);

        void Init();
    }

    /// <summary>Marks a diagnosis handler; the name tells which module family it serves (e.g. "RapidPro").</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class DiagnoseHandlerAttribute : Attribute
    {
        public DiagnoseHandlerAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }
}
