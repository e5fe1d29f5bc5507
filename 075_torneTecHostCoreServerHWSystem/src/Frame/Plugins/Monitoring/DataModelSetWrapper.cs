/*
 * Wraps a data-model element so monitoring code can write a value without knowing whether it is a
 * consistent or a working element, and skips the write when the value is unchanged. Create returns
 * null for objects that expose neither writable interface, so callers can receive null.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Monitoring
{
    using System;
    using torneTec.HostCoreServer;
    using torneTec.HostCoreServer.HWSystem.DataStorage;

    internal class DataModelSetWrapper
    {
        private IConsistentValueInternal consistentInternal;
        private string name;
        private IWorkingValueInternal workingInternal;

        /// <summary>
        /// A working element without its own consistent interface borrows the one from its
        /// ConsistentElement, so writes then go to the consistent side. Name stays null if the
        /// object is neither element type.
        /// </summary>
        internal DataModelSetWrapper(Object o)
        {
            this.workingInternal = o as IWorkingValueInternal;
            this.consistentInternal = o as IConsistentValueInternal;
            var consistent = o as IConsistentElement;
            if (consistent != null)
            {
                this.name = consistent.Name;
            }
            else
            {
                IWorkingElement working = o as IWorkingElement;
                if (working != null)
                {
                    this.name = working.Name;
                    this.consistentInternal = working.ConsistentElement as IConsistentValueInternal;
                }
            }
        }

        internal string Name
        {
            get
            {
                return this.name;
            }
        }

        internal static DataModelSetWrapper Create(object o)
        {
            var result = new DataModelSetWrapper(o);
            if (result.consistentInternal == null && result.workingInternal == null)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// When both targets exist, the consistent one is used; with neither, the call does
        /// nothing.
        /// </summary>
        internal void SetValue(object value)
        {
            if (this.consistentInternal != null)
            {
                var interfaceValue = this.workingInternal as IConsistentValue;
                // Equality is tested on the working object viewed as IConsistentValue; when that
                // view is null, the value is written unconditionally.
                if (interfaceValue == null || !interfaceValue.Equals(value))
                {
                    this.consistentInternal.SetValue(value);
                }
            }
            else if (this.workingInternal != null)
            {
                var interfaceValue = this.workingInternal as IWorkingValue;
                if (interfaceValue == null || !interfaceValue.Equals(value))
                {
                    this.workingInternal.SetValue(value);
                }
            }
        }
    }
}
