using System;
using System.Collections;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Frame.Constraints
{
    /// <summary>Restricts a data event registration to values that live in hardware.</summary>
    public struct HardwareConstraint
    {
    }
}

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>The data model values (Frame.IValue) modified in one change.</summary>
    public class ValuesModifiedEventArgs : EventArgs, IEnumerable
    {
        private readonly IEnumerable values;

        public ValuesModifiedEventArgs(IEnumerable values)
        {
            this.values = values;
        }

        public IEnumerator GetEnumerator()
        {
            return this.values.GetEnumerator();
        }
    }

    /// <summary>Hands the modified data model values of a topology to the registered listeners.</summary>
    public class DataEventBroker
    {
        private readonly List<Action<ValuesModifiedEventArgs>> listeners = new List<Action<ValuesModifiedEventArgs>>();

        public void Register(Action<ValuesModifiedEventArgs> listener, Constraints.HardwareConstraint constraint)
        {
            lock (this.listeners)
            {
                this.listeners.Add(listener);
            }
        }

        public void OnValuesModified(ValuesModifiedEventArgs args)
        {
            Action<ValuesModifiedEventArgs>[] current;
            lock (this.listeners)
            {
                current = this.listeners.ToArray();
            }

            foreach (var listener in current)
            {
                listener(args);
            }
        }
    }
}
