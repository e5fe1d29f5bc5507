/*
 * Serves the PSSC context by delegating all four IModulePositionCompare members to a
 * ModulePositionCompare built from the embedded PSSCApplication.xml rules. The inner comparer is
 * created on the first call rather than in the constructor, so every member calls Init before
 * forwarding.
 */
using torneTec.HostCoreServer.HWSystem.Frame;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.PSSC
{
    using ModulePosition = Frame.ModulePosition;

    [Frame.ModulePositionCompare(Context = "PSSC")]
    public class PsscComparer : Frame.IModulePositionCompare
    {
        /// <summary>
        /// Null until Init runs, and afterwards reused for every call on this instance.
        /// </summary>
        private Frame.IModulePositionCompare comparer;
        #region Implementation of IModulePositionCompare

        public System.Collections.Generic.ICollection<ModulePosition> 
            GetCompleteTreePart(System.Collections.Generic.IEnumerable<ModulePosition> realModules, ModulePosition child)
        {
            Init();
            return comparer.GetCompleteTreePart(realModules, child);
        }

        public System.Collections.Generic.IList<ModulePosition> GetDirectSubelements(System.Collections.Generic.IEnumerable<ModulePosition> modules, ModulePosition parent)
        {
            Init();
            return comparer.GetDirectSubelements(modules, parent);
        }

        public Frame.ModulePosition GetParent(System.Collections.Generic.IEnumerable<ModulePosition> modules, ModulePosition child)
        {
            Init();
            return comparer.GetParent(modules, child);
        }

        public Frame.ModulePosition GetParentOrDummy(System.Collections.Generic.IEnumerable<ModulePosition> realModules, ModulePosition child)
        {
            Init();
            return comparer.GetParentOrDummy(realModules, child);
        }

        #endregion

        /// <summary>
        /// Builds the inner comparer only on the first call. Its constructor reads the XML
        /// resource, so that cost falls on the first forwarded member.
        /// </summary>
        protected void Init()
        {
            if(comparer == null)
            {
                comparer = new HWSystem.ModulePositionCompare("torneTec.HostCoreServer.HWSystem.PSSCApplication.xml");
            }
        }
    }
}
