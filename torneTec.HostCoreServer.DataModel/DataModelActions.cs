using System;
using System.Reflection;

namespace torneTec.HostCoreServer.DataModelActions
{
    /// <summary>
    /// The kinds of actions a data-model element raises through its ActionEvent. A handler marked
    /// with <see cref="ActionAttribute"/> is called only for the targets it names.
    /// </summary>
    [Flags]
    public enum ActionTarget
    {
        None = 0,
        ValueSet = 1,
        ValueChanged = 2,
        /// <summary>The consistent value changed (same as <see cref="ValueChanged"/>).</summary>
        Change = ValueChanged,
        ValueChecked = 4,
        ValueCommitted = 8,
        ValueRead = 16,
        CustomAction = 32,
        WorkingCreated = 64,
        WorkingDestroyed = 128,
        WorkingPropertyChange = 256,
        PropertyOnly = 512,
        /// <summary>A value set from outside the model (a working value, that is the user).</summary>
        External = 1024,
        /// <summary>A value set from outside the model, for handlers attached at the root's nodes (same as <see cref="External"/>).</summary>
        RootParent = External,
        /// <summary>A working value changed (before it is committed).</summary>
        OnChange = 2048,
    }

    /// <summary>Names the action targets the marked ActionEvent handler wants; without targets it gets all.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class ActionAttribute : Attribute
    {
        public ActionAttribute()
        {
        }

        public ActionAttribute(ActionTarget target)
        {
            Target = target;
        }

        public ActionTarget Target { get; }
    }

    [Serializable]
    public class ActionEventArgs : EventArgs
    {
        public ActionEventArgs()
        {
        }

        public ActionEventArgs(ActionTarget target)
        {
            Target = target;
        }

        public ActionTarget Target { get; internal set; }
    }

    /// <summary>Arguments of a value set: the value before and after.</summary>
    [Serializable]
    public class ValueSetActionEventArgs : ActionEventArgs
    {
        public ValueSetActionEventArgs(ActionTarget target, object oldValue, object newValue)
            : base(target)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }
    }

    /// <summary>Arguments of an action fired by the model's owner through FireCustomAction.</summary>
    [Serializable]
    public class CustomActionEventArgs : ActionEventArgs
    {
        public CustomActionEventArgs()
            : base(ActionTarget.CustomAction)
        {
        }
    }

    internal static class ActionDispatch
    {
        /// <summary>
        /// Calls each handler whose <see cref="ActionAttribute"/> names one of the targets of
        /// <paramref name="e"/>; handlers without the attribute, or with no target, get every action.
        /// </summary>
        internal static void Raise(EventHandler<ActionEventArgs> handlers, object sender, ActionEventArgs e)
        {
            if (handlers == null)
            {
                return;
            }

            foreach (EventHandler<ActionEventArgs> handler in handlers.GetInvocationList())
            {
                var attribute = handler.Method.GetCustomAttribute<ActionAttribute>();
                if (attribute == null || attribute.Target == ActionTarget.None || (attribute.Target & e.Target) != 0)
                {
                    handler(sender, e);
                }
            }
        }
    }
}
