using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.Common.Configuration
{
    /// <summary>Reads the user settings of the program, by section and name.</summary>
    [Guid("43be0824-2b06-455c-a7cc-c46e549ee186")]
    public interface IReadSettings
    {
        string ReadString(string section, string name, string defaultValue);
    }

    /// <summary>Writes the user settings of the program, by section and name.</summary>
    [Guid("a7e5b5d1-5335-49c0-8726-39eb030ae03e")]
    public interface IWriteSettings
    {
        void WriteString(string section, string name, string value);
    }

    /// <summary>
    /// Access to the user settings of the running program. Every accessor reads and writes the
    /// same settings, held for the life of the process.
    /// </summary>
    public class EnvironmentAccessor
    {
        private static readonly Settings settings = new Settings();

        public IReadSettings ReadSettings { get { return settings; } }
        public IWriteSettings WriteSettings { get { return settings; } }

        private sealed class Settings : IReadSettings, IWriteSettings
        {
            private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            public string ReadString(string section, string name, string defaultValue)
            {
                lock (values)
                {
                    string value;
                    return values.TryGetValue(section + "\\" + name, out value) ? value : defaultValue;
                }
            }

            public void WriteString(string section, string name, string value)
            {
                lock (values)
                {
                    values[section + "\\" + name] = value;
                }
            }
        }
    }
}
