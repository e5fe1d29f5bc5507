using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.HWSystem.Plugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Legacy
{
    using IPinPosition = torneTec.HostCoreServer.HWSystem.Plugin.IPinPosition;

    /// <summary>
    /// This comparer is able to compare signals in order to determine whether two signals are identical.
    /// </summary>
    internal class PinPositionComparer : Comparer<IPinPosition>
    {
        /// <summary>
        /// Compares two signals.
        /// </summary>
        /// <param name="x">The first <see cref="IPinPosition"/>.</param>
        /// <param name="y">The second <see cref="IPinPosition"/>.</param>
        /// <returns>-1, if the first position is less than the second one, 1 if the first one is greater than the second one, 0 if they are equal.</returns>
        public override int Compare(IPinPosition x, IPinPosition y)
        {
            // Nulls sort after all non-null positions, and two nulls compare equal.
            if (x == null && y == null)
                return 0;
            if (x == null)
                return 1;
            if (y == null)
                return -1;
            // Order of keys: type, pin number, slot, board, layer, rack, system. Position fields
            // break ties only after type and pin number.
            int result = x.Type.CompareTo(y.Type);
            if (result != 0)
                return result;
            result = x.PinNumber.CompareTo(y.PinNumber);
            if (result != 0)
                return result;
            result = x.Slot.CompareTo(y.Slot);
            if (result != 0)
                return result;
            result = x.Board.CompareTo(y.Board);
            if (result != 0)
                return result;
            result = x.Layer.CompareTo(y.Layer);
            if (result != 0)
                return result;
            result = x.Rack.CompareTo(y.Rack);
            if (result != 0)
                return result;
            result = x.System.CompareTo(y.System);
            if (result != 0)
                return result;
            else
                return 0;
        }
    }
}
