using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Misc
{
    /// <summary>A pin direction whose flags are set one by one.</summary>
    public class PinDirection : IPinDirection
    {
        public bool IsIn { get; set; }

        public bool IsOut { get; set; }

        public bool IsReference { get; set; }

        /// <summary>The direction as a view column shows it.</summary>
        public override string ToString()
        {
            return IsReference ? "Reference" : IsIn && IsOut ? "In/Out" : IsIn ? "In" : IsOut ? "Out" : string.Empty;
        }
    }
}
