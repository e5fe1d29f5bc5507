using System;

namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin
{
    /// <summary>
    /// A RapidPro position and the hardware objects' position value (041) hold the same ten fields;
    /// these conversions carry one into the other.
    /// </summary>
    public partial class RapidProPosition
    {
        [CLSCompliant(false)]
        public static implicit operator HWSystem.ModulePosition(RapidProPosition position)
        {
            return new HWSystem.ModulePosition(position.System, position.Rack, position.Layer, position.Board, position.Slot,
                position.Address, position.DSNumber, position.Variant, position.BoardType, position.ModuleType);
        }

        [CLSCompliant(false)]
        public static explicit operator RapidProPosition(HWSystem.ModulePosition position)
        {
            return new RapidProPosition(position.System, position.Rack, position.Layer, position.Board, position.Slot,
                position.Address, position.DSNumber, position.Variant, position.BoardType, position.ModuleType);
        }
    }
}
