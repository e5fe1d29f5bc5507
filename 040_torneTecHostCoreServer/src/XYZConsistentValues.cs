using System;

using torneTec.HostCoreServer.HWSystem.Plugin;

namespace torneTec.HostCoreServer
{
    namespace HWSystem.Plugin
    {
        /// <summary>
        /// Lets the plugin override a core value's value, read-only flag and name, bypassing normal
        /// consistency handling.
        /// </summary>
        public interface ICoreValue
        {
            /// <summary>
            /// Sets the value directly, outside the usual change handling.
            /// </summary>
            void ForceValue<ValueType>(ValueType newValue);

            /// <summary>
            /// The consistent value handling of 'normal' consistent values will be overwritten with [as need arrives] e.g. channel dependency
            /// For this purpose, and it might be additional ones, a method should exist, to allow a hard overwrite.
            /// </summary>
            /// <param name="flag"></param>
            void ForceReadOnlyFlag(bool flag);

            /// <summary>
            /// Overrides the displayed parameter name.
            /// </summary>
            void ForceName(string name);
        }

        /// <summary>
        /// Type information of a core parameter
        /// </summary>
        public interface ICoreParameterInformation
        {
            /// <summary>
            /// Type of the core value
            /// </summary>
            ConsistentCoreValueType ValueType { get; }
        }

        /// <summary>
        /// Consistent core value class
        /// </summary>
        /// <typeparam name="UserType">The type of the parameter in a pack modifier</typeparam>
        /// <typeparam name="HardwareType">The type of the parameter in a tidy modifier</typeparam>
        public interface IConsistentCoreValue<UserType, HardwareType> : IConsistentValue, ICoreMemoryAllocation, ICoreParameterInformation
        {
            /// <summary>
            /// Pack modifier
            /// </summary>
            ModifyMethod<UserType, HardwareType> PackModifier { get; }

            /// <summary>
            /// Tidy modifier
            /// </summary>
            ModifyMethod<HardwareType, UserType> TidyModifier { get; }
        }
        /// <summary>
        /// Definition of SignalInversion header files
        /// </summary>
        public enum PluginSignalSense
        {
            /// <summary>
            /// Signal kinds for which signal-inversion header files are described.
            /// </summary>
            DigIn,
            DigOut,
            Analog,
        }
        public interface IConsistentSignalInversionAccess : IConsistentValue
        {
            /// <summary>
            /// Slot of the inverted signal
            /// </summary>
            uint Slot { get; }

            /// <summary>
            /// Pin number of the inverted signal within its slot
            /// </summary>
            uint SlotPinNumber { get; }
        }

        /// <summary>
        /// Labels used to pick which string of a plugin item is meant.
        /// </summary>
        public enum PluginStringLabel 
        {
			HWT,
			Name,
            Desc
        };

        /// <summary>
        /// Called to apply a new range to a parameter and its working copy. The dependencies array
        /// carries whatever values the range depends on.
        /// </summary>
        public delegate void RangeUpdateMethod(IConsistentValue parameter, IWorkingValue workingParameter,
                IRange newRange, object[] dependencies);

        public interface IConsistentMapEntry : IConsistentValue
        {
            /// <summary>
            /// Identifies the specific channel identifier
            /// </summary>
            string Channel { get; }

            /// <summary>
            /// Channel specific name usage identifier. That is "short" or "long" name
            /// </summary>
            string Style { get; }
            /// <summary>
            /// Identifies if the map entry represents a self-generating channel
            /// </summary>
            bool AutoGenerate { get; }
        }
    }
}
