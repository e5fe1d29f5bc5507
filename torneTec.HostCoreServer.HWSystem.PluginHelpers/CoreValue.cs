using System;
using System.Reflection;
using torneTec.HostCoreServer.Helpers;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// A plugin parameter: a consistent value with its place in the module memory (slot, region,
    /// start, CellBatch bytes), its accessibility, and the Pack/Tidy methods that turn the user
    /// value into those bytes and back.
    /// </summary>
    [Serializable]
    public abstract class CoreValueBase : ConsistentValue, IConsistentElement, IConsistentValue, ICoreMemoryAllocation, ICoreParameterInformation, ICoreValue
    {
        private string forcedName;
        private bool? forcedReadOnly;

        protected CoreValueBase(string name, string unit, bool readOnly, object value, IRange range)
            : base(name, unit, true, readOnly, value, range)
        {
        }

        public RapidProMemoryBlockLocation Location { get; set; }

        public uint CellBatch { get; set; }

        public ParameterAccessibility Accessibility { get; set; }

        public ConsistentCoreValueType CoreValueType { get; set; }

        ConsistentCoreValueType ICoreParameterInformation.ValueType
        {
            get { return CoreValueType; }
        }

        string IConsistentElement.Name
        {
            get { return forcedName ?? Name; }
        }

        bool IConsistentValue.ReadOnly
        {
            get { return forcedReadOnly ?? ReadOnly; }
        }

        /// <summary>The bytes of the present value, as they are written to the module.</summary>
        public abstract byte[] Pack();

        /// <summary>Sets the value from the bytes read from the module.</summary>
        public abstract void Tidy(byte[] memory);

        public void ForceValue<TValue>(TValue newValue)
        {
            ((IConsistentValueInternal)this).SetValue(newValue);
        }

        public void ForceReadOnlyFlag(bool flag)
        {
            forcedReadOnly = flag;
        }

        public void ForceName(string name)
        {
            forcedName = name;
        }

        public ICoreMemoryAllocation Duplicate()
        {
            return Duplicate(0);
        }

        /// <summary>A copy of the parameter placed <paramref name="relativePlacement"/> bytes further on.</summary>
        public ICoreMemoryAllocation Duplicate(int relativePlacement)
        {
            CoreValueBase copy = Create(forcedName ?? Name);
            copy.Location = new RapidProMemoryBlockLocation(Location.Slot, Location.Region, (uint)(Location.Start + relativePlacement));
            return copy;
        }

        public ICoreMemoryAllocation ShallowCopy()
        {
            CoreValueBase copy = Create(forcedName ?? Name);
            copy.Location = Location;
            return copy;
        }

        /// <summary>A new parameter of the same kind, modifiers, range and value.</summary>
        protected abstract CoreValueBase Create(string name);

        protected void CopyTo(CoreValueBase copy)
        {
            copy.CellBatch = CellBatch;
            copy.Accessibility = Accessibility;
            copy.CoreValueType = CoreValueType;
            copy.Enabled = Enabled;
            copy.forcedReadOnly = forcedReadOnly;
        }
    }

    /// <summary>A plugin parameter of user type <typeparamref name="TUser"/> kept in memory as <typeparamref name="THardware"/> (byte or byte[]).</summary>
    [Serializable]
    public class CoreValue<TUser, THardware> : CoreValueBase, IConsistentCoreValue<TUser, THardware>
    {
        public CoreValue(string name, string unit, bool readOnly, TUser value, IRange range, ModifyMethod<TUser, THardware> pack, ModifyMethod<THardware, TUser> tidy)
            : base(name, unit, readOnly, value, range)
        {
            PackModifier = pack;
            TidyModifier = tidy;
        }

        public ModifyMethod<TUser, THardware> PackModifier { get; }

        public ModifyMethod<THardware, TUser> TidyModifier { get; }

        public override byte[] Pack()
        {
            if (PackModifier == null)
            {
                return MemoryPacking.Pack(Value, (int)CellBatch, Range);
            }

            THardware output = default(THardware);
            PackModifier((TUser)Value, ref output, this);
            byte[] bytes = output as byte[] ?? new[] { (byte)(object)output };
            Array.Resize(ref bytes, (int)CellBatch);
            return bytes;
        }

        public override void Tidy(byte[] memory)
        {
            if (TidyModifier == null)
            {
                ((IConsistentValueInternal)this).SetValue(MemoryPacking.Unpack(memory, typeof(TUser), Range, Value));
                return;
            }

            THardware input = typeof(THardware) == typeof(byte) ? (THardware)(object)memory[0] : (THardware)(object)memory;
            TUser output = Value is TUser present ? present : default(TUser);
            TidyModifier(input, ref output, this);
            ((IConsistentValueInternal)this).SetValue(output);
        }

        protected override CoreValueBase Create(string name)
        {
            var copy = new CoreValue<TUser, THardware>(name, Unit, ReadOnly, Value is TUser v ? v : default(TUser), Range, PackModifier, TidyModifier);
            CopyTo(copy);
            return copy;
        }

        /// <summary>Makes a modifier of the public static method: its second parameter may be ref or out.</summary>
        internal static ModifyMethod<TIn, TOut> Bind<TIn, TOut>(MethodInfo method)
        {
            if (method == null)
            {
                return null;
            }

            return (TIn input, ref TOut output, IConsistentValue actualValue) =>
            {
                object[] arguments = { input, output, actualValue };
                try
                {
                    method.Invoke(null, arguments);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }

                output = (TOut)arguments[1];
            };
        }
    }
}
