// Stand-in for the frame program's ProjectExperiment coclass (the project manager object a
// component creates with no arguments): the stand-in frame's project manager over the current folder,
// with no core projects behind it.
using System;

namespace torneTec.XDeskFrameLib2
{
    public class ProjectExperimentClass : FrameProjectManager
    {
        public ProjectExperimentClass()
            : base(null, Environment.CurrentDirectory)
        {
        }
    }
}
