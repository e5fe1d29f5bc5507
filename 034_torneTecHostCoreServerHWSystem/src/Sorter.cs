/*
 * Orders module positions for GetDirectSubelements, first by a rank derived from the module type
 * and then by system, rack, layer, board, slot and channel, each compared as int.
 */
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
    using ModulePosition = Frame.ModulePosition;

    internal class Sorter : IComparer<ModulePosition>
    {
        #region IComparer<ModulePosition> Members

        /// <summary>
        /// DSNumber is not compared, so positions that differ only there compare equal. For
        /// example, PS at rack 2 against COM at rack 1 gives -1, since rank 1 is below 10 before
        /// racks are looked at.
        /// </summary>
        public int Compare(ModulePosition x, ModulePosition y)
        {
            int comp = GetStringId(x.ModuleType).CompareTo(GetStringId(y.ModuleType));
            if (comp != 0) return comp;
            comp = ((int)x.System).CompareTo((int)y.System);
            if (comp != 0) return comp;
            comp = ((int)x.Rack).CompareTo((int)y.Rack);
            if (comp != 0) return comp;
            comp = ((int)x.Layer).CompareTo((int)y.Layer);
            if (comp != 0) return comp;
            comp = ((int)x.Board).CompareTo((int)y.Board);
            if (comp != 0) return comp;
            comp = ((int)x.Slot).CompareTo((int)y.Slot);
            if (comp != 0) return comp;
            comp = ((int)x.Channel).CompareTo((int)y.Channel);
            if (comp != 0) return comp;

            return 0;
        }
        #endregion

        /// <summary>
        /// PS, SC and TRX share rank 1, so among them the coordinates decide the order; COM, SUP,
        /// CON and MC follow at 10 to 40. Any other type ranks 0 and sorts first.
        /// </summary>
        private int GetStringId(string type)
        {
            int tempId = 0;
            switch (type)
            {
                case "PS":
                case "SC":
                case "TRX":
                    {
                        tempId = 1;
                        break;
                    }
                case "COM":
                    {
                        tempId = 10;
                        break;
                    }
                case "SUP":
                    {
                        tempId = 20;
                        break;
                    }
                case "CON":
                    {
                        tempId = 30;
                        break;
                    }
                case "MC":
                    {
                        tempId = 40;
                        break;
                    }
            }

            return tempId;
        }
    }
}
