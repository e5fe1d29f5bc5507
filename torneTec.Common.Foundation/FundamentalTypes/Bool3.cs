/*
 * An immutable struct over the BoolValues enum. The bool constructor can only give True or False,
 * so Unknown comes only from the enum constructor.
 */
namespace torneTec.Common.Foundation.FundamentalTypes
{
    /// <summary>A three-valued truth value: true, false or not (yet) known.</summary>
    public struct Bool3
    {
        /// <summary>
        /// False is the first member, with value 0, so default(Bool3) and an unassigned Bool3 field
        /// read as False, not Unknown.
        /// </summary>
        public enum BoolValues { False, True, Unknown }

        private readonly BoolValues m_Value;

        public Bool3(bool value)
        {
            m_Value = value ? BoolValues.True : BoolValues.False;
        }

        public Bool3(BoolValues value)
        {
            m_Value = value;
        }

        public BoolValues Value { get { return m_Value; } }

        public bool IsTrue { get { return m_Value == BoolValues.True; } }

        public bool IsFalse { get { return m_Value == BoolValues.False; } }

        public bool IsUnknown { get { return m_Value == BoolValues.Unknown; } }

        public override string ToString()
        {
            // Gives the enum member's name: "False", "True" or "Unknown".
            return m_Value.ToString();
        }
    }
}
