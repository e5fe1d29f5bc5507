using System;
using System.Collections.Generic;
using System.Reflection;

namespace torneTec.HostCoreServer.AssemblyLoad
{
    /// <summary>One step the hardware system runs for a module; its parameters are the properties
    /// marked with <see cref="ParameterAttribute"/>, set by the runner before <see cref="Execute"/>.</summary>
    public interface ITask
    {
        /// <summary>Dotted name of the step, e.g. "Init.Name".</summary>
        string FullName { get; }

        bool Execute();
    }

    /// <summary>Marks the plugin loader of one hardware system; found by <see cref="Attribute.Match"/> on <see cref="System"/>.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class PluginLoaderAttribute : Attribute
    {
        public string System { get; set; }

        public override bool Match(object obj)
        {
            PluginLoaderAttribute other = obj as PluginLoaderAttribute;
            return other != null && string.Equals(other.System, this.System, StringComparison.Ordinal);
        }
    }

    /// <summary>Names the value a task property receives; <see cref="Required"/> tasks are run only when the value exists.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ParameterAttribute : Attribute
    {
        public ParameterAttribute(string name)
        {
            this.Name = name;
            this.Required = true;
        }

        public string Name { get; private set; }

        public bool Required { get; set; }
    }

    /// <summary>Runs the tasks of a task list that carry one name or a name below it ("Init" runs "Init.Routing").</summary>
    public static class TaskRunner
    {
        /// <summary>Hands each task of the name the values its <see cref="ParameterAttribute"/> properties name, then
        /// executes it; a task that lacks a required value is passed over, and one whose <see cref="ITask.Execute"/>
        /// answers true ends the run. Returns the number of tasks executed.</summary>
        public static int Run(IEnumerable<ITask> tasks, string name, IDictionary<string, object> parameters)
        {
            return Run(tasks, parameters, name);
        }

        /// <summary>Runs the tasks that carry one of the names or a name below one, in the order of the task list.</summary>
        public static int Run(IEnumerable<ITask> tasks, IDictionary<string, object> parameters, params string[] names)
        {
            int executed = 0;
            foreach (ITask task in tasks)
            {
                string fullName = task.FullName;
                if (Array.Exists(names, name => fullName == name || fullName.StartsWith(name + ".", StringComparison.Ordinal)) && SetParameters(task, parameters))
                {
                    executed++;
                    if (task.Execute())
                    {
                        break;
                    }
                }
            }
            return executed;
        }

        private static bool SetParameters(ITask task, IDictionary<string, object> parameters)
        {
            foreach (PropertyInfo property in task.GetType().GetProperties())
            {
                foreach (ParameterAttribute parameter in property.GetCustomAttributes(typeof(ParameterAttribute), true))
                {
                    object value;
                    if (parameters.TryGetValue(parameter.Name, out value) && property.PropertyType.IsInstanceOfType(value))
                    {
                        property.SetValue(task, value, null);
                    }
                    else if (parameter.Required)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}

namespace torneTec.HostCoreServer.AssemblyLoad.ParameterCreator
{
    /// <summary>Builds a set of named parameters: <c>Create.Add("Name", x).Add("Desc", y).Finish</c>.</summary>
    public static class Create
    {
        public static Parameters Add(string name, object value)
        {
            return new Parameters().Add(name, value);
        }
    }

    public sealed class Parameters
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Parameters Add(string name, object value)
        {
            this.values[name] = value;
            return this;
        }

        public IDictionary<string, object> Finish
        {
            get { return this.values; }
        }
    }
}
